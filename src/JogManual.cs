/*
 * Each button builds a command in MainForm's shared Buffer and sends it with SerialPortSendData.
 * bJOGManualStart records whether a jog is running: StartJog sets it only after a successful send,
 * and StopJog clears it whether or not the stop was sent. Closing the form during a jog sends a
 * stop first. StopByAlarm stops the jog and shows the alarm's code and text.
 */
using System;
using System.Windows.Forms;

namespace EtherCATACServoDriver
{
    /// <summary>
    /// Manual jog: Forward and Reverse send 0x05 sub 1 (direction, speed in RPM), Stop sends 0x05
    /// sub 0. MainForm passes an active alarm to Callback each tick while bJOGManualStart is set.
    /// </summary>
    public class JogManual : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txtJogSpeed;
        private Button btnForward;
        private Button btnReverse;
        private Button btnStop;
        private Label lbStatus;

        public bool bJOGManualStart = false;

        public JogManual()
        {
            InitializeComponent();
            Callback = new GetMsg(StopByAlarm);
        }

        public delegate void GetMsg(UInt16 ErrorCode);
        public GetMsg Callback;

        /// <summary>
        /// Sends 0x05, 0x01, 0x03, direction (0 forward, 1 reverse), then the speed in two bytes.
        /// </summary>
        void StartJog(byte Direction)
        {
            UInt16 speed;
            // TryParse rejects negatives, values above 65535 and non-numbers, so nothing is sent
            // and the running state is unchanged.
            if (!UInt16.TryParse(txtJogSpeed.Text, out speed))
            {
                MessageBox.Show("JOG speed must be 0 - 65535 RPM.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MainForm.Buffer[0] = 0x05;
            MainForm.Buffer[1] = 0x01;
            MainForm.Buffer[2] = 0x03;
            MainForm.Buffer[3] = Direction;
            // The speed is split high byte first: 500 RPM is sent as 0x01, 0xF4.
            MainForm.Buffer[4] = (byte)(speed >> 8);
            MainForm.Buffer[5] = (byte)(speed & 0xFF);
            if (MainForm.SerialPortSendData(MainForm.Buffer, 6))
            {
                bJOGManualStart = true;
                lbStatus.Text = (Direction == 0 ? "Forward" : "Reverse") + " JOG at " + speed + " RPM";
            }
        }

        void StopJog()
        {
            MainForm.Buffer[0] = 0x05;
            MainForm.Buffer[1] = 0x00;
            MainForm.Buffer[2] = 0x00;
            MainForm.SerialPortSendData(MainForm.Buffer, 3);
            // Cleared even if the send failed, which ends the per-tick alarm calls from MainForm.
            bJOGManualStart = false;
        }

        private void btnForward_Click(object sender, EventArgs e)
        {
            StartJog(0);
        }

        private void btnReverse_Click(object sender, EventArgs e)
        {
            StartJog(1);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            StopJog();
            lbStatus.Text = "Stopped";
        }

        void StopByAlarm(UInt16 ErrorCode)
        {
            StopJog();
            // Only the low byte of the error code indexes sErrorCode, column 0 giving the shown
            // code and column 1 its text; error code 0x0123 uses row 0x23.
            lbStatus.Text = "Stopped by alarm [" + MainForm.sErrorCode[ErrorCode & 0x00FF, 0] + "]: " + MainForm.sErrorCode[ErrorCode & 0x00FF, 1];
        }

        private void JogManual_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a running jog is stopped, so closing an idle form sends nothing.
            if (bJOGManualStart)
            {
                StopJog();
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
            this.txtJogSpeed = new System.Windows.Forms.TextBox();
            this.btnForward = new System.Windows.Forms.Button();
            this.btnReverse = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.lbStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Size = new System.Drawing.Size(110, 20);
            this.label1.Text = "JOG Speed (RPM):";
            // 
            // txtJogSpeed
            // 
            this.txtJogSpeed.Location = new System.Drawing.Point(130, 15);
            this.txtJogSpeed.Name = "txtJogSpeed";
            this.txtJogSpeed.Size = new System.Drawing.Size(80, 22);
            this.txtJogSpeed.Text = "500";
            // 
            // btnForward
            // 
            this.btnForward.Location = new System.Drawing.Point(12, 50);
            this.btnForward.Name = "btnForward";
            this.btnForward.Size = new System.Drawing.Size(80, 30);
            this.btnForward.Text = "Forward";
            this.btnForward.UseVisualStyleBackColor = true;
            this.btnForward.Click += new System.EventHandler(this.btnForward_Click);
            // 
            // btnReverse
            // 
            this.btnReverse.Location = new System.Drawing.Point(98, 50);
            this.btnReverse.Name = "btnReverse";
            this.btnReverse.Size = new System.Drawing.Size(80, 30);
            this.btnReverse.Text = "Reverse";
            this.btnReverse.UseVisualStyleBackColor = true;
            this.btnReverse.Click += new System.EventHandler(this.btnReverse_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(184, 50);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(80, 30);
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(12, 90);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(320, 20);
            this.lbStatus.Text = "Stopped";
            // 
            // JogManual
            // 
            this.ClientSize = new System.Drawing.Size(344, 120);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtJogSpeed);
            this.Controls.Add(this.btnForward);
            this.Controls.Add(this.btnReverse);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.lbStatus);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "JogManual";
            this.Text = "JOG Manual";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JogManual_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
