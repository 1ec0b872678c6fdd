/*
 * Runs a mechanical-analysis measurement. The Start/Stop button writes the start or stop command
 * into MainForm's shared Buffer and sends it. MainForm hands each monitor reply to Callback, which
 * is bound to DrawSpectrum. DrawSpectrum stores each block of ten speed samples in Samples at the
 * index the drive gives. When the last block arrives it computes the spectrum with
 * MagnitudeSpectrum, plots it, marks the peak and sets the caption back to Start.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace EtherCATACServoDriver
{
    /// <summary>
    /// Mechanical analysis: Start sends 0x0E sub 1 with the excitation amplitude; the drive then
    /// answers each monitor poll with ten motor speed samples until 200 have come (2000 Hz sampling).
    /// Their magnitude spectrum is plotted and its peak is shown as the resonance frequency.
    /// </summary>
    public class FFT : Form
    {
        /// <summary>
        /// 200 samples at 2000 Hz cover 0.1 s, so bins are 2000 / 200 = 10 Hz apart and the highest
        /// plotted bin, 99, lies at 990 Hz.
        /// </summary>
        const int nSamples = 200;
        const double SampleRate = 2000;

        private System.ComponentModel.IContainer components = null;
        private Chart FFTChart;
        private Label label1;
        private Label label2;
        private TextBox txtAmplitude;
        private TextBox txtResonance;
        private Button btnFFTStart;

        /// <summary>
        /// Written by DrawSpectrum at the indices the drive sends; each block fits only if its
        /// index + 10 is at most nSamples.
        /// </summary>
        double[] Samples = new double[nSamples];

        public FFT()
        {
            InitializeComponent();
            Callback = new GetMsg(DrawSpectrum);
        }

        public delegate void GetMsg(String[] Buffer);
        public GetMsg Callback;

        private void btnFFTStart_Click(object sender, EventArgs e)
        {
            // The caption is the running state, as in Bandwidth_Evaluate.
            if (btnFFTStart.Text == "Start")
            {
                MainForm.Buffer[0] = 0x0E;
                MainForm.Buffer[1] = 0x01;
                MainForm.Buffer[2] = 0x01;
                // Convert.ToByte throws on text that is not a whole number from 0 to 255, though
                // the label asks for 0 - 100.
                MainForm.Buffer[3] = Convert.ToByte(txtAmplitude.Text);
                // The caption changes only when the send reports success, so a failed send leaves
                // the running state as it was.
                if (MainForm.SerialPortSendData(MainForm.Buffer, 4))
                {
                    btnFFTStart.Text = "Stop";
                }
            }
            else if (btnFFTStart.Text == "Stop")
            {
                MainForm.Buffer[0] = 0x0E;
                MainForm.Buffer[1] = 0x00;
                MainForm.Buffer[2] = 0x00;
                if (MainForm.SerialPortSendData(MainForm.Buffer, 3))
                {
                    btnFFTStart.Text = "Start";
                }
            }
        }

        /// <summary>
        /// Magnitude in dB of bins 1 to N/2 - 1 of the discrete Fourier transform of the samples,
        /// their mean removed first; bin k lies at k * SampleRate / N Hz.
        /// </summary>
        static double[] MagnitudeSpectrum(double[] Data)
        {
            int n = Data.Length;
            double mean = 0;
            foreach (double v in Data)
            {
                mean += v / n;
            }
            double[] magnitude = new double[n / 2];
            // Bin 0 is skipped and left at 0, since the mean has been removed. This direct
            // transform sums 99 bins × 200 samples = 19,800 terms per call.
            for (int k = 1; k < n / 2; k++)
            {
                double re = 0, im = 0;
                for (int t = 0; t < n; t++)
                {
                    re += (Data[t] - mean) * Math.Cos(2 * Math.PI * k * t / n);
                    im -= (Data[t] - mean) * Math.Sin(2 * Math.PI * k * t / n);
                }
                // Dividing by n scales the sum to the samples' amplitude, and adding 1e-9 keeps
                // Log10 finite for a bin that is exactly zero. A bin whose sum magnitude / n is
                // 0.1 gives -20 dB.
                magnitude[k] = 20 * Math.Log10(Math.Sqrt(re * re + im * im) / n + 1e-9);
            }
            return magnitude;
        }

        /// <summary>
        /// Buffer[4] is the index of the block's first sample and Buffer[5..14] its ten speed samples;
        /// the block holding the last sample completes the measurement.
        /// </summary>
        void DrawSpectrum(String[] Buffer)
        {
            // Only replies whose third field is "1" carry analysis samples; every other reply is
            // ignored.
            if (Buffer[2] != "1")
            {
                return;
            }
            int inx = Convert.ToInt32(Buffer[4]);
            for (int i = 0; i < 10; i++)
            {
                Samples[inx + i] = Convert.ToDouble(Buffer[i + 5]);
            }
            // The block starting at 190 fills indices 190 to 199 and triggers the analysis. Blocks
            // may arrive in any order, but only one reaching the end starts the analysis.
            if (inx + 10 >= nSamples)
            {
                double[] magnitude = MagnitudeSpectrum(Samples);
                // Starting at bin 1 and comparing with a strict greater-than means a tie keeps the
                // lower frequency.
                int peak = 1;
                FFTChart.Series[0].Points.Clear();
                for (int k = 1; k < magnitude.Length; k++)
                {
                    FFTChart.Series[0].Points.AddXY(k * SampleRate / nSamples, magnitude[k]);
                    if (magnitude[k] > magnitude[peak])
                    {
                        peak = k;
                    }
                }
                // A peak in bin 12 reads as 12 * 2000 / 200 = 120 Hz.
                txtResonance.Text = (peak * SampleRate / nSamples).ToString();
                FFTChart.ChartAreas[0].CursorX.Position = peak * SampleRate / nSamples;
                // The caption goes back to Start here without any stop command being sent.
                btnFFTStart.Text = "Start";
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
            Series series1 = new Series();
            this.FFTChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtAmplitude = new System.Windows.Forms.TextBox();
            this.txtResonance = new System.Windows.Forms.TextBox();
            this.btnFFTStart = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.FFTChart)).BeginInit();
            this.SuspendLayout();
            // 
            // FFTChart
            // 
            chartArea1.AxisX.Minimum = 0D;
            chartArea1.AxisX.Maximum = 1000D;
            chartArea1.AxisX.Title = "Frequency (Hz)";
            chartArea1.AxisY.LabelStyle.Format = "0";
            chartArea1.AxisY.Title = "Magnitude (DB)";
            chartArea1.Name = "Spectrum";
            this.FFTChart.ChartAreas.Add(chartArea1);
            series1.ChartArea = "Spectrum";
            series1.ChartType = SeriesChartType.Line;
            series1.Name = "Series1";
            this.FFTChart.Series.Add(series1);
            this.FFTChart.Location = new System.Drawing.Point(12, 12);
            this.FFTChart.Name = "FFTChart";
            this.FFTChart.Size = new System.Drawing.Size(553, 400);
            // 
            // label1, label2
            // 
            this.label1.Location = new System.Drawing.Point(575, 18);
            this.label1.Size = new System.Drawing.Size(140, 20);
            this.label1.Text = "Amplitude (0 - 100%):";
            this.label2.Location = new System.Drawing.Point(575, 100);
            this.label2.Size = new System.Drawing.Size(140, 34);
            this.label2.Text = "Resonance Frequency (Hz):";
            // 
            // txtAmplitude, txtResonance
            // 
            this.txtAmplitude.Location = new System.Drawing.Point(720, 15);
            this.txtAmplitude.Name = "txtAmplitude";
            this.txtAmplitude.Size = new System.Drawing.Size(80, 22);
            this.txtAmplitude.Text = "30";
            this.txtResonance.Location = new System.Drawing.Point(720, 105);
            this.txtResonance.Name = "txtResonance";
            this.txtResonance.ReadOnly = true;
            this.txtResonance.Size = new System.Drawing.Size(80, 22);
            // 
            // btnFFTStart
            // 
            this.btnFFTStart.Location = new System.Drawing.Point(575, 50);
            this.btnFFTStart.Name = "btnFFTStart";
            this.btnFFTStart.Size = new System.Drawing.Size(225, 40);
            this.btnFFTStart.Text = "Start";
            this.btnFFTStart.UseVisualStyleBackColor = true;
            this.btnFFTStart.Click += new System.EventHandler(this.btnFFTStart_Click);
            // 
            // FFT
            // 
            this.ClientSize = new System.Drawing.Size(814, 424);
            this.Controls.Add(this.FFTChart);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtAmplitude);
            this.Controls.Add(this.txtResonance);
            this.Controls.Add(this.btnFFTStart);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FFT";
            this.Text = "Mechanical Analysis";
            ((System.ComponentModel.ISupportInitialize)(this.FFTChart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
