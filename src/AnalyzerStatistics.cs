/*
 * Builds a read-only table with one row per traced signal. The rows are computed once, in the
 * constructor, from the sample lists held by Trace, so the table shows only the samples present
 * when the form was created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace EtherCATACServoDriver
{
    /// <summary>
    /// Maximum, minimum, average and RMS of each signal that Trace has collected.
    /// </summary>
    public class AnalyzerStatistics : Form
    {
        private System.ComponentModel.IContainer components = null;
        private DataGridView GView_Statistics;

        public AnalyzerStatistics()
        {
            InitializeComponent();
            AddRow("Motor Speed (RPM)", Trace.MotorSpeed);
            AddRow("Torque Reference (%)", Trace.TorqueReference);
        }

        void AddRow(string Name, List<double> Samples)
        {
            // An empty list gets dashes, because Max, Min and Average throw on an empty sequence
            // and the RMS would divide by zero.
            if (Samples.Count == 0)
            {
                GView_Statistics.Rows.Add(new object[] { Name, "-", "-", "-", "-" });
                return;
            }
            // RMS is the square root of the mean of squares. For samples 3 and -4 it is sqrt((9 +
            // 16) / 2), about 3.54, while the average is -0.5.
            GView_Statistics.Rows.Add(new object[] { Name,
                Math.Round(Samples.Max(), 2),
                Math.Round(Samples.Min(), 2),
                Math.Round(Samples.Average(), 2),
                Math.Round(Math.Sqrt(Samples.Sum(v => v * v) / Samples.Count), 2) });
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
            this.GView_Statistics = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.GView_Statistics)).BeginInit();
            this.SuspendLayout();
            // 
            // GView_Statistics
            // 
            this.GView_Statistics.AllowUserToAddRows = false;
            this.GView_Statistics.AllowUserToDeleteRows = false;
            this.GView_Statistics.ColumnCount = 5;
            this.GView_Statistics.Columns[0].HeaderText = "Signal";
            this.GView_Statistics.Columns[0].Width = 150;
            this.GView_Statistics.Columns[1].HeaderText = "Maximum";
            this.GView_Statistics.Columns[2].HeaderText = "Minimum";
            this.GView_Statistics.Columns[3].HeaderText = "Average";
            this.GView_Statistics.Columns[4].HeaderText = "RMS";
            this.GView_Statistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GView_Statistics.Name = "GView_Statistics";
            this.GView_Statistics.ReadOnly = true;
            this.GView_Statistics.RowHeadersVisible = false;
            // 
            // AnalyzerStatistics
            // 
            this.ClientSize = new System.Drawing.Size(560, 100);
            this.Controls.Add(this.GView_Statistics);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AnalyzerStatistics";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Analyze - Statistics";
            ((System.ComponentModel.ISupportInitialize)(this.GView_Statistics)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
