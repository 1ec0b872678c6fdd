/*
 * btnStart_Click checks all three fields, then builds the command in MainForm's shared Buffer and
 * sets bJOGProgramStart only when the send succeeds. StopJog clears the flag whether or not the
 * stop was sent. The Stop button, StopByAlarm and the FormClosing handler all share this stop
 * path, and the FormClosing handler stops only a running program.
 */
using System;
using System.Windows.Forms;

namespace EtherCATACServoDriver
{
    /// <summary>
    /// Program JOG: the motor moves forward by the distance and back again, the given number of
    /// times. Start sends 0x05 sub 2, Stop sends 0x05 sub 0. MainForm passes an active alarm to
    /// Callback each tick while bJOGProgramStart is set.
    /// </summary>
    public class JogProgram : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox txtDistance;
        private TextBox txtSpeed;
        private TextBox txtRepeat;
        private Button btnStart;
        private Button btnStop;
        private Label lbStatus;

        public bool bJOGProgramStart = false;

        public JogProgram()
        {
            InitializeComponent();
            Callback = new GetMsg(StopByAlarm);
        }

        public delegate void GetMsg(UInt16 ErrorCode);
        public GetMsg Callback;

        /// <summary>
        /// Sends 0x05, 0x02, 0x07, the distance in four bytes, the speed in two, then the repeat count;
        /// multi-byte values go most significant byte first.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            Int32 distance;
            UInt16 speed;
            byte repeat;
            // All three fields are parsed before anything is written to Buffer, so one bad field
            // sends nothing. Distance may be negative; speed and repeat may not.
            if (!Int32.TryParse(txtDistance.Text, out distance) || !UInt16.TryParse(txtSpeed.Text, out speed) || !byte.TryParse(txtRepeat.Text, out repeat))
            {
                MessageBox.Show("Distance, speed (0 - 65535 RPM) and repeat count (0 - 255) must be numbers.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MainForm.Buffer[0] = 0x05;
            MainForm.Buffer[1] = 0x02;
            MainForm.Buffer[2] = 0x07;
            // Split as two's complement: 10000 goes out as 0x00, 0x00, 0x27, 0x10 and -1 as four
            // 0xFF bytes.
            MainForm.Buffer[3] = (byte)((distance >> 24) & 0xFF);
            MainForm.Buffer[4] = (byte)((distance >> 16) & 0xFF);
            MainForm.Buffer[5] = (byte)((distance >> 8) & 0xFF);
            MainForm.Buffer[6] = (byte)(distance & 0xFF);
            MainForm.Buffer[7] = (byte)(speed >> 8);
            MainForm.Buffer[8] = (byte)(speed & 0xFF);
            // A repeat count of 0 passes the check and is sent as it is.
            MainForm.Buffer[9] = repeat;
            if (MainForm.SerialPortSendData(MainForm.Buffer, 10))
            {
                bJOGProgramStart = true;
                lbStatus.Text = "Running " + repeat + " times " + distance + " units at " + speed + " RPM";
            }
        }

        void StopJog()
        {
            MainForm.Buffer[0] = 0x05;
            MainForm.Buffer[1] = 0x00;
            MainForm.Buffer[2] = 0x00;
            MainForm.SerialPortSendData(MainForm.Buffer, 3);
            // Cleared even when the send fails, which ends the per-tick alarm calls from MainForm.
            bJOGProgramStart = false;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            StopJog();
            lbStatus.Text = "Stopped";
        }

        void StopByAlarm(UInt16 ErrorCode)
        {
            StopJog();
            // Only the low byte of the error code indexes sErrorCode, so error code 0x0123 shows
            // row 0x23's code and text.
            lbStatus.Text = "Stopped by alarm [" + MainForm.sErrorCode[ErrorCode & 0x00FF, 0] + "]: " + MainForm.sErrorCode[ErrorCode & 0x00FF, 1];
        }

        private void JogProgram_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bJOGProgramStart)
            {
                // The stop is sent only while a program is running; closing an idle form sends
                // nothing.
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
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtDistance = new System.Windows.Forms.TextBox();
            this.txtSpeed = new System.Windows.Forms.TextBox();
            this.txtRepeat = new System.Windows.Forms.TextBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.lbStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labels
            // 
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Size = new System.Drawing.Size(160, 20);
            this.label1.Text = "Distance (Reference units):";
            this.label2.Location = new System.Drawing.Point(12, 48);
            this.label2.Size = new System.Drawing.Size(160, 20);
            this.label2.Text = "Speed (RPM):";
            this.label3.Location = new System.Drawing.Point(12, 78);
            this.label3.Size = new System.Drawing.Size(160, 20);
            this.label3.Text = "Number of times:";
            // 
            // text boxes
            // 
            this.txtDistance.Location = new System.Drawing.Point(180, 15);
            this.txtDistance.Name = "txtDistance";
            this.txtDistance.Size = new System.Drawing.Size(100, 22);
            this.txtDistance.Text = "10000";
            this.txtSpeed.Location = new System.Drawing.Point(180, 45);
            this.txtSpeed.Name = "txtSpeed";
            this.txtSpeed.Size = new System.Drawing.Size(100, 22);
            this.txtSpeed.Text = "500";
            this.txtRepeat.Location = new System.Drawing.Point(180, 75);
            this.txtRepeat.Name = "txtRepeat";
            this.txtRepeat.Size = new System.Drawing.Size(100, 22);
            this.txtRepeat.Text = "1";
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(124, 110);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 30);
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(205, 110);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 30);
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(12, 150);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(320, 20);
            this.lbStatus.Text = "Stopped";
            // 
            // JogProgram
            // 
            this.ClientSize = new System.Drawing.Size(344, 180);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtDistance);
            this.Controls.Add(this.txtSpeed);
            this.Controls.Add(this.txtRepeat);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.lbStatus);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "JogProgram";
            this.Text = "Program JOG Operation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JogProgram_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
