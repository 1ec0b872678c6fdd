/*
 * Plots motor speed and torque reference in two chart areas while a trace runs, with one button
 * whose caption holds the running state. DrawTrace, called through Callback, appends each
 * ten-sample block to the chart and to the static lists, which are emptied on every Start and keep
 * their samples after Stop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace EtherCATACServoDriver
{
    /// <summary>
    /// Data trace: Start sends 0x04 sub 1 and the drive then answers each monitor poll with a block
    /// of ten samples, which Callback plots; Stop sends 0x04 sub 0. The samples stay in MotorSpeed
    /// and TorqueReference for AnalyzerStatistics.
    /// </summary>
    public class Trace : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Chart TraceChart;
        private Button btnTraceStart;

        /// <summary>
        /// Static, so every Trace window shares the same samples, and they outlive the window.
        /// </summary>
        public static List<double> MotorSpeed = new List<double>();
        public static List<double> TorqueReference = new List<double>();

        public Trace()
        {
            InitializeComponent();
            Callback = new GetMsg(DrawTrace);
        }

        public delegate void GetMsg(String[] Buffer);
        public GetMsg Callback;

        private void btnTraceStart_Click(object sender, EventArgs e)
        {
            // The caption is the running state, as in Bandwidth_Evaluate.
            MainForm.Buffer[0] = 0x04;
            // A Start caption sends sub 1 and a Stop caption sub 0.
            MainForm.Buffer[1] = (byte)(btnTraceStart.Text == "Start" ? 0x01 : 0x00);
            MainForm.Buffer[2] = 0x00;
            if (btnTraceStart.Text == "Start")
            {
                // Data is cleared only on Start, so the samples of the last run remain after Stop.
                MotorSpeed.Clear();
                TorqueReference.Clear();
                TraceChart.Series[0].Points.Clear();
                TraceChart.Series[1].Points.Clear();
            }
            if (MainForm.SerialPortSendData(MainForm.Buffer, 3))
            {
                // The caption flips only after a successful send, so a failed Stop leaves the
                // trace shown as running.
                btnTraceStart.Text = (btnTraceStart.Text == "Start") ? "Stop" : "Start";
            }
        }

        /// <summary>
        /// Buffer[4] is the index of the block's first sample, then ten pairs of motor speed (RPM)
        /// and torque reference (0.1 %).
        /// </summary>
        void DrawTrace(String[] Buffer)
        {
            // Blocks arriving while the caption is not Stop are dropped.
            if (btnTraceStart.Text != "Stop")
            {
                return;
            }
            // Example: Buffer[4] of 20 places samples at x 20 to 29, reading Buffer[5] and
            // Buffer[6] for the first and Buffer[23] and Buffer[24] for the last; a torque field
            // of 125 plots as 12.5 %.
            int inx = Convert.ToInt32(Buffer[4]);
            for (int i = 0; i < 10; i++)
            {
                double speed = Convert.ToDouble(Buffer[2 * i + 5]);
                double torque = 0.1 * Convert.ToDouble(Buffer[2 * i + 6]);
                MotorSpeed.Add(speed);
                TorqueReference.Add(torque);
                TraceChart.Series[0].Points.AddXY(inx + i, speed);
                TraceChart.Series[1].Points.AddXY(inx + i, torque);
            }
        }

        private void Trace_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (btnTraceStart.Text == "Stop")
            {
                // Reuses the click handler to send the stop frame.
                btnTraceStart_Click(sender, e);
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
            ChartArea chartArea1 = new ChartArea();
            ChartArea chartArea2 = new ChartArea();
            Series series1 = new Series();
            Series series2 = new Series();
            this.TraceChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.btnTraceStart = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.TraceChart)).BeginInit();
            this.SuspendLayout();
            // 
            // TraceChart
            // 
            chartArea1.AxisX.Title = "Sample";
            chartArea1.AxisY.Title = "Motor Speed (RPM)";
            chartArea1.Name = "Speed";
            chartArea2.AxisX.Title = "Sample";
            chartArea2.AxisY.Title = "Torque Reference (%)";
            chartArea2.AxisY.LabelStyle.Format = "0.0";
            chartArea2.Name = "Torque";
            this.TraceChart.ChartAreas.Add(chartArea1);
            this.TraceChart.ChartAreas.Add(chartArea2);
            series1.ChartArea = "Speed";
            series1.ChartType = SeriesChartType.Line;
            series1.Name = "Motor Speed";
            series2.ChartArea = "Torque";
            series2.ChartType = SeriesChartType.Line;
            series2.Color = System.Drawing.Color.OrangeRed;
            series2.Name = "Torque Reference";
            this.TraceChart.Series.Add(series1);
            this.TraceChart.Series.Add(series2);
            this.TraceChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TraceChart.Location = new System.Drawing.Point(12, 12);
            this.TraceChart.Name = "TraceChart";
            this.TraceChart.Size = new System.Drawing.Size(600, 460);
            // 
            // btnTraceStart
            // 
            this.btnTraceStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTraceStart.Location = new System.Drawing.Point(622, 12);
            this.btnTraceStart.Name = "btnTraceStart";
            this.btnTraceStart.Size = new System.Drawing.Size(100, 40);
            this.btnTraceStart.Text = "Start";
            this.btnTraceStart.UseVisualStyleBackColor = true;
            this.btnTraceStart.Click += new System.EventHandler(this.btnTraceStart_Click);
            // 
            // Trace
            // 
            this.ClientSize = new System.Drawing.Size(734, 484);
            this.Controls.Add(this.TraceChart);
            this.Controls.Add(this.btnTraceStart);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Trace";
            this.Text = "Data Trace";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Trace_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.TraceChart)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
