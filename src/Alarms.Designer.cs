namespace EtherCATACServoDriver
{
    partial class Alarms
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnResetError = new System.Windows.Forms.Button();
            this.GView_Alarm = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.txtCorAct = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtInvAct = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.GView_AlarmMonitor = new System.Windows.Forms.DataGridView();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.txtErrorCause = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnClearHistory = new System.Windows.Forms.Button();
            this.GView_AlarmHistory = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.txtError = new System.Windows.Forms.TextBox();
            this.btnGetError = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GView_Alarm)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GView_AlarmMonitor)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GView_AlarmHistory)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnResetError);
            this.groupBox1.Controls.Add(this.GView_Alarm);
            this.groupBox1.Location = new System.Drawing.Point(9, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(417, 114);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Alarm";
            // 
            // btnResetError
            // 
            this.btnResetError.Location = new System.Drawing.Point(321, 14);
            this.btnResetError.Name = "btnResetError";
            this.btnResetError.Size = new System.Drawing.Size(90, 30);
            this.btnResetError.TabIndex = 1;
            this.btnResetError.Text = "Reset Alarm";
            this.btnResetError.UseVisualStyleBackColor = true;
            this.btnResetError.Click += new System.EventHandler(this.btnResetError_Click);
            // 
            // GView_Alarm
            // 
            this.GView_Alarm.AllowUserToAddRows = false;
            this.GView_Alarm.AllowUserToDeleteRows = false;
            this.GView_Alarm.BackgroundColor = System.Drawing.SystemColors.Control;
            this.GView_Alarm.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GView_Alarm.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.GView_Alarm.EnableHeadersVisualStyles = false;
            this.GView_Alarm.Location = new System.Drawing.Point(6, 50);
            this.GView_Alarm.Name = "GView_Alarm";
            this.GView_Alarm.RowHeadersVisible = false;
            this.GView_Alarm.Size = new System.Drawing.Size(405, 58);
            this.GView_Alarm.TabIndex = 0;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Code";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Alarm";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column2.Width = 300;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(9, 125);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(417, 480);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.txtCorAct);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.txtInvAct);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.GView_AlarmMonitor);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.txtErrorCause);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(409, 452);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Alarm Diagnosis";
            // 
            // txtCorAct
            // 
            this.txtCorAct.Location = new System.Drawing.Point(5, 189);
            this.txtCorAct.Multiline = true;
            this.txtCorAct.Name = "txtCorAct";
            this.txtCorAct.ReadOnly = true;
            this.txtCorAct.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtCorAct.Size = new System.Drawing.Size(400, 60);
            this.txtCorAct.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 170);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(102, 15);
            this.label4.TabIndex = 6;
            this.label4.Text = "Corrective actions";
            // 
            // txtInvAct
            // 
            this.txtInvAct.Location = new System.Drawing.Point(5, 106);
            this.txtInvAct.Multiline = true;
            this.txtInvAct.Name = "txtInvAct";
            this.txtInvAct.ReadOnly = true;
            this.txtInvAct.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtInvAct.Size = new System.Drawing.Size(400, 60);
            this.txtInvAct.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 89);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 15);
            this.label3.TabIndex = 4;
            this.label3.Text = "Investigated actions";
            // 
            // GView_AlarmMonitor
            // 
            this.GView_AlarmMonitor.AllowUserToAddRows = false;
            this.GView_AlarmMonitor.AllowUserToDeleteRows = false;
            this.GView_AlarmMonitor.AllowUserToResizeRows = false;
            this.GView_AlarmMonitor.BackgroundColor = System.Drawing.SystemColors.Control;
            this.GView_AlarmMonitor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GView_AlarmMonitor.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column3,
            this.Column4,
            this.Column5});
            this.GView_AlarmMonitor.EnableHeadersVisualStyles = false;
            this.GView_AlarmMonitor.Location = new System.Drawing.Point(5, 271);
            this.GView_AlarmMonitor.Name = "GView_AlarmMonitor";
            this.GView_AlarmMonitor.RowHeadersVisible = false;
            this.GView_AlarmMonitor.Size = new System.Drawing.Size(398, 176);
            this.GView_AlarmMonitor.TabIndex = 3;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Name";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 200;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "Value";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "Unit";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Width = 80;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 253);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(172, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "Monitor at occurrence of alarm";
            // 
            // txtErrorCause
            // 
            this.txtErrorCause.Location = new System.Drawing.Point(5, 25);
            this.txtErrorCause.Multiline = true;
            this.txtErrorCause.Name = "txtErrorCause";
            this.txtErrorCause.ReadOnly = true;
            this.txtErrorCause.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtErrorCause.Size = new System.Drawing.Size(400, 60);
            this.txtErrorCause.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Cause";
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.btnClearHistory);
            this.tabPage2.Controls.Add(this.GView_AlarmHistory);
            this.tabPage2.Location = new System.Drawing.Point(4, 24);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(409, 452);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Alarm History";
            // 
            // btnClearHistory
            // 
            this.btnClearHistory.Location = new System.Drawing.Point(294, 19);
            this.btnClearHistory.Name = "btnClearHistory";
            this.btnClearHistory.Size = new System.Drawing.Size(100, 30);
            this.btnClearHistory.TabIndex = 5;
            this.btnClearHistory.Text = "Clear History";
            this.btnClearHistory.UseVisualStyleBackColor = true;
            this.btnClearHistory.Click += new System.EventHandler(this.btnClearHistory_Click);
            // 
            // GView_AlarmHistory
            // 
            this.GView_AlarmHistory.AllowUserToAddRows = false;
            this.GView_AlarmHistory.AllowUserToDeleteRows = false;
            this.GView_AlarmHistory.AllowUserToResizeRows = false;
            this.GView_AlarmHistory.BackgroundColor = System.Drawing.SystemColors.Control;
            this.GView_AlarmHistory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GView_AlarmHistory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3});
            this.GView_AlarmHistory.EnableHeadersVisualStyles = false;
            this.GView_AlarmHistory.Location = new System.Drawing.Point(5, 69);
            this.GView_AlarmHistory.Name = "GView_AlarmHistory";
            this.GView_AlarmHistory.RowHeadersVisible = false;
            this.GView_AlarmHistory.Size = new System.Drawing.Size(398, 377);
            this.GView_AlarmHistory.TabIndex = 4;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "No.";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 40;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Name";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 250;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Accumulated time";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.txtError);
            this.tabPage3.Controls.Add(this.btnGetError);
            this.tabPage3.Location = new System.Drawing.Point(4, 24);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(409, 452);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Debug Error";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // txtError
            // 
            this.txtError.Location = new System.Drawing.Point(23, 20);
            this.txtError.Multiline = true;
            this.txtError.Name = "txtError";
            this.txtError.ReadOnly = true;
            this.txtError.Size = new System.Drawing.Size(272, 411);
            this.txtError.TabIndex = 3;
            // 
            // btnGetError
            // 
            this.btnGetError.Location = new System.Drawing.Point(317, 19);
            this.btnGetError.Name = "btnGetError";
            this.btnGetError.Size = new System.Drawing.Size(75, 23);
            this.btnGetError.TabIndex = 2;
            this.btnGetError.Text = "Get Error";
            this.btnGetError.UseVisualStyleBackColor = true;
            this.btnGetError.Click += new System.EventHandler(this.btnGetError_Click);
            // 
            // Alarms
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 611);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Alarms";
            this.Text = "Alarm Display";
            this.Load += new System.EventHandler(this.Alarms_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GView_Alarm)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GView_AlarmMonitor)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GView_AlarmHistory)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView GView_Alarm;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridView GView_AlarmMonitor;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtErrorCause;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnResetError;
        private System.Windows.Forms.Button btnClearHistory;
        private System.Windows.Forms.DataGridView GView_AlarmHistory;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.TextBox txtInvAct;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtCorAct;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TextBox txtError;
        private System.Windows.Forms.Button btnGetError;
    }
}
