/*
 * Sends a torque reference to the drive from a text box and stops it on request or when the window
 * closes. bTorqueControlStart records whether a start frame was sent successfully, so closing
 * sends a stop only after one.
 */
using System;
using System.Windows.Forms;

namespace EtherCATACServoDriver
{
    /// <summary>
    /// Torque control: Start sends 0x0B sub 1 with the torque reference in 0.1 % as a signed
    /// two-byte value, Stop sends 0x0B sub 0. Closing the window stops the motor.
    /// </summary>
    public class Torque_Control : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txtTorque;
        private Button btnStart;
        private Button btnStop;
        private Label lbStatus;

        bool bTorqueControlStart = false;

        public Torque_Control()
        {
            InitializeComponent();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            double torque;
            // The reference goes out as a signed 16-bit count of 0.1 %.
            if (!double.TryParse(txtTorque.Text, out torque) || Math.Abs(torque) > 3276.7)
            {
                MessageBox.Show("Torque reference must be -3276.7 - 3276.7 %.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Math.Round rounds halves to even: 12.34 % gives 123 (bytes 00 7B), -5 % gives -50
            // (FF CE) and 0.25 % gives 2.
            Int16 reference = (Int16)Math.Round(torque * 10);
            MainForm.Buffer[0] = 0x0B;
            MainForm.Buffer[1] = 0x01;
            MainForm.Buffer[2] = 0x02;
            MainForm.Buffer[3] = (byte)((reference >> 8) & 0xFF);
            MainForm.Buffer[4] = (byte)(reference & 0xFF);
            if (MainForm.SerialPortSendData(MainForm.Buffer, 5))
            {
                // The running flag and status change only when the frame was sent.
                bTorqueControlStart = true;
                lbStatus.Text = "Running at " + torque + " %";
            }
        }

        void StopTorque()
        {
            MainForm.Buffer[0] = 0x0B;
            MainForm.Buffer[1] = 0x00;
            MainForm.Buffer[2] = 0x00;
            MainForm.SerialPortSendData(MainForm.Buffer, 3);
            // The flag clears and the status reads Stopped whatever SerialPortSendData returns.
            bTorqueControlStart = false;
            lbStatus.Text = "Stopped";
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            StopTorque();
        }

        private void Torque_Control_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bTorqueControlStart)
            {
                StopTorque();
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
            this.txtTorque = new System.Windows.Forms.TextBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.lbStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Size = new System.Drawing.Size(140, 20);
            this.label1.Text = "Torque Reference (%):";
            // 
            // txtTorque
            // 
            this.txtTorque.Location = new System.Drawing.Point(160, 15);
            this.txtTorque.Name = "txtTorque";
            this.txtTorque.Size = new System.Drawing.Size(80, 22);
            this.txtTorque.Text = "10";
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(84, 50);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 30);
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(165, 50);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 30);
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(12, 90);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(300, 20);
            this.lbStatus.Text = "Stopped";
            // 
            // Torque_Control
            // 
            this.ClientSize = new System.Drawing.Size(324, 120);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtTorque);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.lbStatus);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Torque_Control";
            this.Text = "Torque Control";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Torque_Control_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
