/*
 * Shows the motor's commutation angle on request. The button clears the box and raises the shared
 * static flag MainForm.bGetCommutation. ShowTuning can only be reached through the public Callback
 * delegate, and it takes one reply already split into string fields.
 */
using System;
using System.Windows.Forms;

namespace EtherCATACServoDriver
{
    /// <summary>
    /// Motor configuration. Get Commutation raises MainForm.bGetCommutation, so MainForm sends
    /// 0x07 0x04 0x00 ahead of the monitor until the reply clears it again through Callback.
    /// </summary>
    public class Tuning : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txtCommutation;
        private Button btnGetCommutation;

        public Tuning()
        {
            InitializeComponent();
            // Callback is assigned after InitializeComponent because ShowTuning writes to
            // txtCommutation, which must already exist.
            Callback = new GetMsg(ShowTuning);
        }

        public delegate void GetMsg(String[] Buffer);
        public GetMsg Callback;

        private void btnGetCommutation_Click(object sender, EventArgs e)
        {
            // The box stays blank until a matching reply arrives, so an angle from an earlier
            // request is not left on screen.
            txtCommutation.Text = "";
            MainForm.bGetCommutation = true;
        }

        /// <summary>
        /// Reply 0x07 sub 4 carries the commutation angle in electrical degrees at Buffer[4].
        /// </summary>
        void ShowTuning(String[] Buffer)
        {
            // Buffer needs at least five fields when this matches, or Buffer[4] throws. Any other
            // reply leaves both the box and the flag as they are.
            if (Buffer[1] == "7" && Buffer[2] == "4")
            {
                txtCommutation.Text = Buffer[4];
                MainForm.bGetCommutation = false;
            }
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
            this.label1 = new System.Windows.Forms.Label();
            this.txtCommutation = new System.Windows.Forms.TextBox();
            this.btnGetCommutation = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Size = new System.Drawing.Size(170, 20);
            this.label1.Text = "Commutation Angle (degree):";
            // 
            // txtCommutation
            // 
            this.txtCommutation.Location = new System.Drawing.Point(190, 15);
            this.txtCommutation.Name = "txtCommutation";
            this.txtCommutation.ReadOnly = true;
            this.txtCommutation.Size = new System.Drawing.Size(100, 22);
            // 
            // btnGetCommutation
            // 
            this.btnGetCommutation.Location = new System.Drawing.Point(190, 50);
            this.btnGetCommutation.Name = "btnGetCommutation";
            this.btnGetCommutation.Size = new System.Drawing.Size(120, 30);
            this.btnGetCommutation.Text = "Get Commutation";
            this.btnGetCommutation.UseVisualStyleBackColor = true;
            this.btnGetCommutation.Click += new System.EventHandler(this.btnGetCommutation_Click);
            // 
            // Tuning
            // 
            this.ClientSize = new System.Drawing.Size(330, 100);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtCommutation);
            this.Controls.Add(this.btnGetCommutation);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Tuning";
            this.Text = "Motor Configuration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
