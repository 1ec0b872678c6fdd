/*
 * Lets the user restart the drive from a small dialog: Reset pauses MainForm's polling through
 * bEnableSwReset and sends a three-byte 0x0F frame, and ResetDone, called through Callback,
 * re-enables the button and resumes polling. Closing the window resumes polling as well.
 */
using System;
using System.Windows.Forms;

namespace EtherCATACServoDriver
{
    /// <summary>
    /// Restarts the drive. Reset pauses MainForm's polling (bEnableSwReset) and sends 0x0F; the reply
    /// arrives through Callback once the drive has restarted, and polling resumes.
    /// </summary>
    public class Software_Reset : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbStatus;
        private Button btnReset;
        private Button btnClose;

        public Software_Reset()
        {
            InitializeComponent();
            Callback = new GetMsg(ResetDone);
        }

        public delegate void GetMsg(String[] Buffer);
        public GetMsg Callback;

        private void btnReset_Click(object sender, EventArgs e)
        {
            // The flag is set before sending so polling is already paused when the reset frame
            // goes out.
            MainForm.bEnableSwReset = true;
            MainForm.Buffer[0] = 0x0F;
            MainForm.Buffer[1] = 0x01;
            MainForm.Buffer[2] = 0x00;
            if (MainForm.SerialPortSendData(MainForm.Buffer, 3))
            {
                lbStatus.Text = "Resetting the drive ...";
                btnReset.Enabled = false;
            }
            else
            {
                // A failed send clears the flag again so polling is not left paused.
                MainForm.bEnableSwReset = false;
            }
        }

        void ResetDone(String[] Buffer)
        {
            // Only a reply whose Buffer[2] is 1 finishes the reset; any other reply leaves the
            // button disabled and polling paused.
            if (Buffer[2] == "1")
            {
                lbStatus.Text = "Software reset is done.";
                btnReset.Enabled = true;
                MainForm.bEnableSwReset = false;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        // A reply that comes after the window has closed is dropped, so polling resumes here.
        private void Software_Reset_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cleared even when the reset reply has already done so.
            MainForm.bEnableSwReset = false;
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
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(12, 12);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(300, 40);
            this.lbStatus.Text = "Click Reset to restart the drive.";
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(156, 60);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 30);
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(237, 60);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 30);
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // Software_Reset
            // 
            this.ClientSize = new System.Drawing.Size(324, 102);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Software_Reset";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Software Reset";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Software_Reset_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
