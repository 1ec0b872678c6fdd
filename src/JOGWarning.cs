/*
 * A fixed-size modal warning dialog with OK and Cancel buttons. Enter acts as OK and Escape as
 * Cancel, because the two buttons are set as AcceptButton and CancelButton.
 */
using System;
using System.Windows.Forms;

namespace EtherCATACServoDriver
{
    /// <summary>
    /// Modal warning shown before a tool that moves the motor opens; OK returns DialogResult.OK and
    /// Cancel returns DialogResult.Cancel.
    /// </summary>
    public class JOGWarning : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Protected rather than private, so a derived form can change the warning text.
        /// </summary>
        protected Label lbWarning;
        private Button btnOK;
        private Button btnCancel;

        public JOGWarning()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbWarning = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbWarning
            // 
            this.lbWarning.Location = new System.Drawing.Point(12, 12);
            this.lbWarning.Name = "lbWarning";
            this.lbWarning.Size = new System.Drawing.Size(360, 60);
            this.lbWarning.Text = "The motor will rotate during this operation.\r\nMake sure that the machine can move safely, then click OK.";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(216, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 28);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 80);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 28);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // JOGWarning
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 120);
            this.Controls.Add(this.lbWarning);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JOGWarning";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Warning";
            this.ResumeLayout(false);
        }
    }
}
