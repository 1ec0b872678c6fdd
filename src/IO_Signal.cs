/*
 * Builds a fixed table of eight input rows followed by four output rows. After that, each time
 * MainForm passes a reply to Callback, which is bound to ShowSignal, only the State column is
 * updated.
 */
using System;
using System.Windows.Forms;

namespace EtherCATACServoDriver
{
    /// <summary>
    /// Shows the drive's digital inputs and outputs. MainForm polls 0x0A while this form is open and
    /// hands each reply to Callback: Buffer[4] holds the input bits, Buffer[5] the output bits, with
    /// bit i for pin i + 1.
    /// </summary>
    public class IO_Signal : Form
    {
        private System.ComponentModel.IContainer components = null;
        private DataGridView GView_IOSignal;

        const int nInputs = 8;
        /// <summary>
        /// This array's length sets the number of output rows, so adding a name adds both a row and
        /// one more output bit that ShowSignal reads.
        /// </summary>
        string[] sOutputs = { "Servo Ready", "Alarm", "In Position", "Brake Released" };

        public IO_Signal()
        {
            InitializeComponent();
            Callback = new GetMsg(ShowSignal);
            // Input rows come first, then output rows, in pin order, because ShowSignal writes by row index.
            for (int i = 0; i < nInputs; i++)
            {
                GView_IOSignal.Rows.Add(new string[] { "IN" + (i + 1), "General Input", "-" });
            }
            for (int i = 0; i < sOutputs.Length; i++)
            {
                GView_IOSignal.Rows.Add(new string[] { "OUT" + (i + 1), sOutputs[i], "-" });
            }
        }

        public delegate void GetMsg(String[] Buffer);
        public GetMsg Callback;

        void ShowSignal(String[] Buffer)
        {
            int nInput = Convert.ToInt32(Buffer[4]);
            int nOutput = Convert.ToInt32(Buffer[5]);
            for (int i = 0; i < nInputs; i++)
            {
                // With Buffer[4] = 5 (binary 101), IN1 and IN3 read ON and the other inputs OFF;
                // bits above bit 7 are never read.
                GView_IOSignal.Rows[i].Cells[2].Value = ((nInput >> i) & 1) == 1 ? "ON" : "OFF";
            }
            for (int i = 0; i < sOutputs.Length; i++)
            {
                // Output rows are offset by nInputs, so OUT1 sits at row 8 and is driven by bit 0
                // of Buffer[5].
                GView_IOSignal.Rows[nInputs + i].Cells[2].Value = ((nOutput >> i) & 1) == 1 ? "ON" : "OFF";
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
            this.GView_IOSignal = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.GView_IOSignal)).BeginInit();
            this.SuspendLayout();
            // 
            // GView_IOSignal
            // 
            this.GView_IOSignal.AllowUserToAddRows = false;
            this.GView_IOSignal.AllowUserToDeleteRows = false;
            this.GView_IOSignal.ColumnCount = 3;
            this.GView_IOSignal.Columns[0].HeaderText = "Pin";
            this.GView_IOSignal.Columns[1].HeaderText = "Signal";
            this.GView_IOSignal.Columns[1].Width = 160;
            this.GView_IOSignal.Columns[2].HeaderText = "State";
            this.GView_IOSignal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GView_IOSignal.Name = "GView_IOSignal";
            this.GView_IOSignal.ReadOnly = true;
            this.GView_IOSignal.RowHeadersVisible = false;
            // 
            // IO_Signal
            // 
            this.ClientSize = new System.Drawing.Size(400, 320);
            this.Controls.Add(this.GView_IOSignal);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "IO_Signal";
            this.Text = "I/O Signal Allocation";
            ((System.ComponentModel.ISupportInitialize)(this.GView_IOSignal)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
