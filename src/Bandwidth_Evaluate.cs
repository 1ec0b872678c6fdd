/*
 * Measures, shows and stores the frequency response of a servo drive's current loop or speed loop
 * as a two-pane Bode chart. Start and Stop send short command frames through
 * MainForm.SerialPortSendData. Each reply passed to Callback, which is bound to DrawChart, adds
 * five input and five output values at an index it gives. When the last batch of a sweep arrives,
 * DrawChart turns the complex pairs into magnitude in dB and phase in degrees, plots them, and
 * marks the point nearest -3 dB as the bandwidth. The Bode arrays, BodeDataSize and BWfrequency
 * are shared by DrawChart, the .bmr save and open handlers and the PNG capture, so a finished or
 * reloaded sweep can be saved again.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace EtherCATACServoDriver
{
    public partial class Bandwidth_Evaluate : Form
    {
        /// <summary>
        /// Interleaved complex values, real part at 2k and imaginary part at 2k+1 for frequency
        /// point k. 200 slots hold the 100-point current-loop sweep; the 50-point speed sweep uses
        /// the first 100.
        /// </summary>
        double[] CplxIn = new double[200];
        double[] CplxOut = new double[200];
        /// <summary>
        /// Magnitude of each complex pair, used only as a scratch step in DrawChart for the dB
        /// ratio.
        /// </summary>
        double[] MagIn = new double[100];
        double[] MagOut = new double[100];
        /// <summary>
        /// Frequency of the point whose magnitude is closest to -3 dB; it is written as the last
        /// line of a saved file.
        /// </summary>
        double BWfrequency;
        /// <summary>
        /// Count of valid entries in the Bode arrays: 100 after a current-loop sweep, 50 after a
        /// speed sweep, or the size header of an opened file. The save, open and plot loops all
        /// stop at this count.
        /// </summary>
        int BodeDataSize;
        public float[] BodeFrequency = new float[256];
        public float[] BodeMagnitude = new float[256];
        public float[] BodePhase = new float[256];

        /// <summary>
        /// Current-loop sweep frequencies, 100 points spaced evenly on a log scale from 10 Hz to
        /// 4000 Hz; each value is about 1.0624 times the one before, since 400^(1/99) ≈ 1.0624.
        /// Entry i labels complex pair i.
        /// </summary>
        float[] FrequencyRef = new float[100] { 10, 10.6239f, 11.2867f, 11.9909f, 12.738f, 13.5337f, 14.3781f, 15.2751f, 16.2281f, 17.2405f, 18.3162f,
            19.4589f, 20.673f, 21.9626f, 23.3329f, 24.7886f, 26.3351f, 27.9781f, 29.7236f, 31.578f, 33.5482f, 35.6412f, 37.8648f, 40.2271f, 42.7368f,
            45.4031f, 48.2358f, 51.2451f, 54.4423f, 57.8388f, 61.4473f, 65.281f, 69.3537f, 73.6806f, 78.2775f, 83.1611f, 88.3494f, 93.8614f, 99.7173f,
            105.9385f, 112.5479f, 119.5696f, 127.0294f, 134.9546f, 143.3742f, 152.3192f, 161.8222f, 171.918f, 182.6438f, 194.0387f, 206.1445f, 219.0056f,
            232.669f, 247.1849f, 262.6065f, 278.9902f, 296.396f, 314.8877f, 334.5332f, 355.4043f, 377.5775f, 401.134f, 426.1602f, 452.7478f, 480.9941f,
            511.0027f, 542.8835f, 576.7533f, 612.7362f, 650.964f, 691.5768f, 734.7233f, 780.5618f, 829.26f, 880.9964f, 935.9606f, 994.354f, 1056.3904f,
            1122.2972f, 1192.3158f, 1266.7028f, 1345.7307f, 1429.6891f, 1518.8855f, 1613.6469f, 1714.3201f, 1821.2742f, 1934.9011f, 2055.6172f,
            2183.8643f, 2320.1128f, 2464.8616f, 2618.6409f, 2782.0144f, 2955.5808f, 3139.9756f, 3335.8745f, 3543.995f, 3765.1003f, 4000
        };

        /// <summary>
        /// Speed-loop sweep frequencies, 50 log-spaced points from 10 Hz to 1000 Hz; each value is
        /// about 1.0985 times the one before, since 100^(1/49) ≈ 1.0985.
        /// </summary>
        float[] Speed_FRef = new float[50] { 10, 10.9854f, 12.0679f, 13.2571f, 14.5635f, 15.9986f, 17.5751f, 19.307f, 21.2095f, 23.2995f, 25.5955f,
            28.1177f, 30.8884f, 33.9322f, 37.2759f, 40.9492f, 44.9843f, 49.4171f, 54.2868f, 59.6362f, 65.5129f, 71.9686f, 79.0604f, 86.8511f, 95.4095f,
            104.8113f, 115.1395f, 126.4855f, 138.9495f, 152.6418f, 167.6833f, 184.207f, 202.359f, 222.2996f, 244.2053f, 268.2696f, 294.7052f, 323.7458f,
            355.648f, 390.694f, 429.1934f, 471.4866f, 517.9475f, 568.9866f, 625.0552f, 686.6488f, 754.312f, 828.6428f, 910.2982f, 1000 };

        public Bandwidth_Evaluate()
        {
            InitializeComponent();
            // Code that receives drive replies can pass each split message to this delegate, and
            // the fields are then drawn by DrawChart.
            Callback = new GetMsg(DrawChart);
        }
        /// <summary>
        /// The message is handed over already split into fields; DrawChart reads fields 2, 4 and 5
        /// to 14.
        /// </summary>
        public delegate void GetMsg(String[] Buffer);
        public GetMsg Callback;

        /// <summary>
        /// Smallest |magnitude + 3| found so far in the bandwidth search. It starts at 100, so the
        /// first point less than 100 dB from -3 dB is taken, and it is reset before each new
        /// search.
        /// </summary>
        double dTempMin = 100;
        private void btnBWEOpen_Click(object sender, EventArgs e)
        {
            int k = 0;
            // Sentinel extremes so the first value read replaces each of them.
            double lymax = -1000;
            double lymin = 1000;
            double magmax = -1000;
            double magmin = 1000;
            dTempMin = 100;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Bandwidth Measurement Results File(*.bmr)|*.bmr";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string[] FileLines = System.IO.File.ReadAllLines(ofd.FileName);
                // Field 1 of the first line must equal the tag that the save handler writes;
                // anything else is refused before the chart is cleared.
                if (FileLines[0].Split(',')[1] != "Bandwidth Measurement Results File")
                {
                    MessageBox.Show("Cannot read this file" + "\r\n" + "It may be created by another application.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                this.BodeChart.Series[0].Points.Clear();
                this.BodeChart.Series[1].Points.Clear();
                BodeDataSize = Convert.ToInt16(FileLines[3].Split(',')[1]);
                k = 4;
                // Only N/10 full rows of ten values are read, so a size that is a multiple of ten,
                // as both sweep sizes are, comes back in full. Column 0 of each row is the label,
                // so the values start at field 1.
                for (ushort i = 0; i < (BodeDataSize / 10); i++)
                {
                    string[] BV = FileLines[i + k].Split(',');
                    for (ushort j = 0; j < 10; j++)
                    {
                        BodeFrequency[10 * i + j] = float.Parse(BV[j + 1]);
                    }
                }
                // Skip the rows just read plus the size line that heads the next block.
                k = k + BodeDataSize / 10 + 1;
                for (ushort i = 0; i < (BodeDataSize / 10); i++)
                {
                    string[] BV = FileLines[i + k].Split(',');
                    for (ushort j = 0; j < 10; j++)
                    {
                        BodeMagnitude[10 * i + j] = float.Parse(BV[j + 1]);
                        if (magmax < BodeMagnitude[10 * i + j])
                            magmax = BodeMagnitude[10 * i + j];
                        if (magmin > BodeMagnitude[10 * i + j])
                            magmin = BodeMagnitude[10 * i + j];
                    }
                }
                k = k + BodeDataSize / 10 + 1;
                for (ushort i = 0; i < (BodeDataSize / 10); i++)
                {
                    string[] BV = FileLines[i + k].Split(',');
                    for (ushort j = 0; j < 10; j++)
                    {
                        BodePhase[10 * i + j] = float.Parse(BV[j + 1]);
                        if (lymax < BodePhase[10 * i + j])
                            lymax = BodePhase[10 * i + j];
                        if (lymin > BodePhase[10 * i + j])
                            lymin = BodePhase[10 * i + j];
                    }
                }
                // Rounds the range outward to whole tens with one spare decade. Magmax 2.3 gives
                // (int)0.23 = 0, so the maximum is 10. Magmin -23.7 gives (int)-2.37 = -2, which
                // truncates toward zero, so the minimum is -30.
                this.BodeChart.ChartAreas[0].AxisY.Maximum = 10 * ((int)(magmax / 10) + 1);
                this.BodeChart.ChartAreas[0].AxisY.Minimum = 10 * ((int)(magmin / 10) - 1);

                this.BodeChart.ChartAreas[1].AxisY.Maximum = 10 * ((int)(lymax / 10) + 1);
                this.BodeChart.ChartAreas[1].AxisY.Minimum = 10 * ((int)(lymin / 10) - 1);

                // More than 50 points means a current-loop sweep reaching 4000 Hz, so the axis
                // runs to 5000. Otherwise it is a speed sweep ending at 1000 Hz.
                if (BodeDataSize > 50)
                {
                    this.BodeChart.ChartAreas[0].AxisX.Maximum = 5000;
                    this.BodeChart.ChartAreas[1].AxisX.Maximum = 5000;
                }
                else
                {
                    this.BodeChart.ChartAreas[0].AxisX.Maximum = 1000;
                    this.BodeChart.ChartAreas[1].AxisX.Maximum = 1000;
                }
                for (int i = 0; i < BodeDataSize; i++)
                {
                    this.BodeChart.Series[0].Points.AddXY(BodeFrequency[i], BodeMagnitude[i]);
                    this.BodeChart.Series[1].Points.AddXY(BodeFrequency[i], BodePhase[i]);
                }
                for (int i = 0; i < BodeDataSize; i++)
                {
                    // The point nearest -3 dB, as DrawChart finds it, so a reloaded sweep shows the
                    // bandwidth it was saved with.
                    float funGetMin = Math.Abs(BodeMagnitude[i] + 3);
                    // Strict less-than keeps the lowest-frequency point when two are equally close
                    // to -3 dB.
                    if (funGetMin < dTempMin)
                    {
                        dTempMin = funGetMin;
                        BWfrequency = BodeFrequency[i];
                        this.txtBwMagnitude.Text = String.Format("{0:0.0000}", BodeMagnitude[i]);
                        this.txtBwFrequency.Text = String.Format("{0:0.0000}", BWfrequency);
                        // The X axis is logarithmic, so the cursor takes log10 of the frequency;
                        // BodeChart_Click turns it back with a power of ten.
                        this.BodeChart.ChartAreas[0].CursorX.Position = Math.Log10(BWfrequency);
                        this.BodeChart.ChartAreas[0].CursorY.Position = BodeMagnitude[i];
                    }
                }
            }
        }

        /// <summary>
        /// Writes the current Bode arrays as comma-separated text. Four header lines are followed
        /// by three blocks (frequency, magnitude, phase), each made of a size line and then rows of
        /// up to ten values to three decimals. Each row label carries the index of its first value,
        /// so N = 50 gives the labels Data[000] to Data[040].
        /// </summary>
        private void btnBWESave_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Bandwidth Measurement Results File(*.bmr)|*.bmr";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                System.IO.TextWriter writer = new System.IO.StreamWriter(sfd.FileName);
                // The open handler checks field 1 of this line and reads the size from the fourth
                // line, so the number and order of header lines must stay as they are.
                writer.WriteLine("FileType,Bandwidth Measurement Results File");
                writer.WriteLine("DateTime," + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                writer.WriteLine("Created by, Alex Sample - Sample Works - RevE.001");
                writer.WriteLine("Frequency Data size," + BodeDataSize.ToString());
                for (int i = 0; i < BodeDataSize; i = i + 10)
                {
                    writer.Write("Frequency Data - Data[" + String.Format("{0:000}", i) + ']');
                    for (int j = 0; j < 10; j++)
                    {
                        // The last row of a block is cut short when the size is not a multiple of
                        // ten.
                        if ((i + j) < BodeDataSize) writer.Write("," + String.Format("{0:0.000}", BodeFrequency[i + j]));
                    }
                    writer.WriteLine("");
                }
                writer.WriteLine("Magnitude Data size," + BodeDataSize.ToString());
                for (int i = 0; i < BodeDataSize; i = i + 10)
                {
                    writer.Write("Magnitude Data - Data[" + String.Format("{0:000}", i) + ']');
                    for (int j = 0; j < 10; j++)
                    {
                        if ((i + j) < BodeDataSize) writer.Write("," + String.Format("{0:0.000}", BodeMagnitude[i + j]));
                    }
                    writer.WriteLine("");
                }
                writer.WriteLine("Phase Data size," + BodeDataSize.ToString());
                for (int i = 0; i < BodeDataSize; i = i + 10)
                {
                    writer.Write("Phase Data - Data[" + String.Format("{0:000}", i) + ']');
                    for (int j = 0; j < 10; j++)
                    {
                        if ((i + j) < BodeDataSize) writer.Write("," + String.Format("{0:0.000}", BodePhase[i + j]));
                    }
                    writer.WriteLine("");
                }
                // The open handler does not read this line; it works out the bandwidth again from
                // the magnitude rows.
                writer.WriteLine("Bandwidth Frequency (Hz):" + BWfrequency);
                writer.Close();
                MessageBox.Show("Save sucessfully");
            }
        }

        private void btnBWECapture_Click(object sender, EventArgs e)
        {
            SaveFileDialog save = new SaveFileDialog();
            save.Filter = "PNG(*.PNG)|*.png";
            // The default name is the current time down to the second, so repeated captures get
            // different names.
            save.FileName = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            if (save.ShowDialog() == DialogResult.OK)
                this.BodeChart.SaveImage(save.FileName, System.Drawing.Imaging.ImageFormat.Png);
        }

        /// <summary>
        /// The three zoom toggles exclude each other. The others are unchecked first, and their
        /// handlers turn off selection on their axes; only then is selection turned on here, so
        /// those handlers cannot undo it.
        /// </summary>
        private void cbBWEZoomIn_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbBWEZoomIn.CheckState == CheckState.Checked)
            {
                this.cbBWEZoomInHorizontal.Checked = false;
                this.cbBWEZoomInVertical.Checked = false;

                this.BodeChart.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
                this.BodeChart.ChartAreas[0].CursorY.IsUserSelectionEnabled = true;
                this.BodeChart.ChartAreas[1].CursorX.IsUserSelectionEnabled = true;
                this.BodeChart.ChartAreas[1].CursorY.IsUserSelectionEnabled = true;
            }
            else
            {
                this.BodeChart.ChartAreas[0].CursorX.IsUserSelectionEnabled = false;
                this.BodeChart.ChartAreas[0].CursorY.IsUserSelectionEnabled = false;
                this.BodeChart.ChartAreas[1].CursorX.IsUserSelectionEnabled = false;
                this.BodeChart.ChartAreas[1].CursorY.IsUserSelectionEnabled = false;
            }
        }

        /// <summary>
        /// Zooms on frequency only. Unchecking the full-zoom toggle first turns off both cursors,
        /// and then only X selection is turned back on.
        /// </summary>
        private void cbBWEZoomInHorizontal_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbBWEZoomInHorizontal.CheckState == CheckState.Checked)
            {
                this.cbBWEZoomIn.Checked = false;
                this.cbBWEZoomInVertical.Checked = false;
                this.BodeChart.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
                this.BodeChart.ChartAreas[1].CursorX.IsUserSelectionEnabled = true;
            }
            else
            {
                this.BodeChart.ChartAreas[0].CursorX.IsUserSelectionEnabled = false;
                this.BodeChart.ChartAreas[1].CursorX.IsUserSelectionEnabled = false;
            }
        }

        /// <summary>
        /// Zooms on the value axis only, following the same order as the horizontal toggle.
        /// </summary>
        private void cbBWEZoomInVertical_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbBWEZoomInVertical.CheckState == CheckState.Checked)
            {
                this.cbBWEZoomIn.Checked = false;
                this.cbBWEZoomInHorizontal.Checked = false;
                this.BodeChart.ChartAreas[0].CursorY.IsUserSelectionEnabled = true;
                this.BodeChart.ChartAreas[1].CursorY.IsUserSelectionEnabled = true;
            }
            else
            {
                this.BodeChart.ChartAreas[0].CursorY.IsUserSelectionEnabled = false;
                this.BodeChart.ChartAreas[1].CursorY.IsUserSelectionEnabled = false;
            }
        }

        /// <summary>
        /// Resets both axes of both panes to the limits set by the last load or sweep.
        /// </summary>
        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            this.BodeChart.ChartAreas[0].AxisX.ScaleView.ZoomReset();
            this.BodeChart.ChartAreas[0].AxisY.ScaleView.ZoomReset();
            this.BodeChart.ChartAreas[1].AxisX.ScaleView.ZoomReset();
            this.BodeChart.ChartAreas[1].AxisY.ScaleView.ZoomReset();
        }

        private void btnZoomOutHorizontal_Click(object sender, EventArgs e)
        {
            this.BodeChart.ChartAreas[0].AxisX.ScaleView.ZoomReset();
            this.BodeChart.ChartAreas[1].AxisX.ScaleView.ZoomReset();
        }

        private void btnZoomOutVertical_Click(object sender, EventArgs e)
        {
            this.BodeChart.ChartAreas[0].AxisY.ScaleView.ZoomReset();
            this.BodeChart.ChartAreas[1].AxisY.ScaleView.ZoomReset();
        }

        /// <summary>
        /// The button text serves as the run state and changes only when the send reports success.
        /// Start sends five bytes: 0x0C, then the loop type (1 for current, 2 for speed), then
        /// 0x02, then amplitude and perturbance as bytes. Convert.ToByte throws on text that is not
        /// a whole number from 0 to 255, before anything is sent. Stop sends the three bytes 0x0C,
        /// 0, 0.
        /// </summary>
        private void btn_FRF_Evaluate_Click(object sender, EventArgs e)
        {
            if (btn_FRF_Evaluate.Text == "Start")
            {
                MainForm.Buffer[0] = 0x0C;
                if (rbtnCurrentLoopBW.Checked == true)
                {
                    MainForm.Buffer[1] = 0x01;      //type = current loop
                }
                else if (rbtnSpeedLoopBW.Checked == true)
                {
                    MainForm.Buffer[1] = 0x02;      //type = speed loop
                }
                MainForm.Buffer[2] = 0x02;
                MainForm.Buffer[3] = Convert.ToByte(txtBWEAmplitude.Text);
                MainForm.Buffer[4] = Convert.ToByte(txtBWEperturb.Text);
                if ((MainForm.SerialPortSendData(MainForm.Buffer, 5)))
                {
                    btn_FRF_Evaluate.Text = "Stop";
                }
            }
            else if (btn_FRF_Evaluate.Text == "Stop")
            {
                MainForm.Buffer[0] = 0x0C;
                MainForm.Buffer[1] = 0x00;
                MainForm.Buffer[2] = 0x00;
                if ((MainForm.SerialPortSendData(MainForm.Buffer, 3)))
                {
                    btn_FRF_Evaluate.Text = "Start";
                }
            }
        }
        /// <summary>
        /// Field 2 picks the sweep (1 for current, 2 for speed) and field 4 gives the start index
        /// inx. Fields 5 to 14 alternate, going in order to CplxIn[inx], CplxOut[inx],
        /// CplxIn[inx+1] and so on, so every message fills five slots of each array.
        /// </summary>
        private void DrawChart(String[] Buffer)
        {
            int inx;
            double lymax = -1000;
            double lymin = 1000;
            double magmax = -1000;
            double magmin = 1000;
            if (Convert.ToInt16(Buffer[2]) == 1)
            {
                // inx = 195 fills slots 195 to 199, the last of the 200, and this starts the
                // computation below.
                inx = Convert.ToInt32(Buffer[4]);
                for (int i = 0; i < 5; i++)
                {
                    CplxIn[i + inx] = Convert.ToDouble(Buffer[2 * i + 5]);
                    CplxOut[i + inx] = Convert.ToDouble(Buffer[2 * i + 6]);
                }
                if (inx >= 195)
                {
                    BodeDataSize = 100;
                    this.BodeChart.Series[0].Points.Clear();
                    this.BodeChart.Series[1].Points.Clear();
                    for (int i = 0; i < 100; i++)
                    {
                        MagIn[i] = Math.Sqrt(CplxIn[2 * i] * CplxIn[2 * i] + CplxIn[2 * i + 1] * CplxIn[2 * i + 1]);
                        MagOut[i] = Math.Sqrt(CplxOut[2 * i] * CplxOut[2 * i] + CplxOut[2 * i + 1] * CplxOut[2 * i + 1]);
                        // Gain in dB from the ratio of output to input magnitude. With |In| = 100
                        // and |Out| = 70.8 the ratio is 0.708, which gives about -3.0 dB.
                        BodeMagnitude[i] = (float)(20 * Math.Log10(MagOut[i] / MagIn[i]));
                        if (magmax < BodeMagnitude[i])
                            magmax = BodeMagnitude[i];
                        if (magmin > BodeMagnitude[i])
                            magmin = BodeMagnitude[i];
                        // These are the real and imaginary parts of Out times the conjugate of In,
                        // so Atan2 gives the phase of Out/In in radians. For In = (1,0) and Out =
                        // (0,-1), real is 0 and imag is -1, which gives -90 degrees.
                        double realpart = CplxOut[2 * i] * CplxIn[2 * i] + CplxOut[2 * i + 1] * CplxIn[2 * i + 1];
                        double impart = CplxOut[2 * i + 1] * CplxIn[2 * i] - CplxOut[2 * i] * CplxIn[2 * i + 1];
                        BodePhase[i] = (float)(Math.Atan2(impart, realpart));
                        BodePhase[i] = (float)(BodePhase[i] * 180 / Math.PI);
                        if (lymax < BodePhase[i])
                            lymax = BodePhase[i];
                        if (lymin > BodePhase[i])
                            lymin = BodePhase[i];

                        float funGetMin = Math.Abs(BodeMagnitude[i] + 3);
                        if (funGetMin < dTempMin)
                        {
                            dTempMin = funGetMin;
                            BWfrequency = FrequencyRef[i];
                            this.txtBwMagnitude.Text = String.Format("{0:0.0000}", BodeMagnitude[i]);
                            this.txtBwFrequency.Text = String.Format("{0:0.0000}", BWfrequency);
                            this.BodeChart.ChartAreas[0].CursorX.Position = Math.Log10(BWfrequency);
                            this.BodeChart.ChartAreas[0].CursorY.Position = BodeMagnitude[i];
                        }

                        // Set on every point, so the limits after the final point cover the whole
                        // sweep; the rounding is the same as in the open handler.
                        this.BodeChart.ChartAreas[0].AxisY.Maximum = 10 * ((int)(magmax / 10) + 1);
                        this.BodeChart.ChartAreas[0].AxisY.Minimum = 10 * ((int)(magmin / 10) - 1);

                        this.BodeChart.ChartAreas[1].AxisY.Maximum = 10 * ((int)(lymax / 10) + 1);
                        this.BodeChart.ChartAreas[1].AxisY.Minimum = 10 * ((int)(lymin / 10) - 1);

                        this.BodeChart.ChartAreas[0].AxisX.Maximum = 5000;
                        this.BodeChart.ChartAreas[1].AxisX.Maximum = 5000;

                        this.BodeChart.Series[0].Points.AddXY(FrequencyRef[i], BodeMagnitude[i]);
                        this.BodeChart.Series[1].Points.AddXY(FrequencyRef[i], BodePhase[i]);
                    }
                    // A finished sweep puts the button back to Start without sending a stop frame.
                    this.btn_FRF_Evaluate.Text = "Start";
                }
                // Reset after every message, so the next completed sweep begins its -3 dB search
                // fresh.
                dTempMin = 100;
                // BodeFrequency gets the frequencies of the plotted points, so the save handler
                // writes each magnitude with its own frequency.
                for (int i = 0; i < BodeDataSize; i++)
                {
                    BodeFrequency[i] = FrequencyRef[i];
                }
            }
            else if (Convert.ToInt16(Buffer[2]) == 2)
            {
                inx = Convert.ToInt32(Buffer[4]);
                for (int i = 0; i < 5; i++)
                {
                    // Speed-loop values go through Convert.ToInt32, so they must be integer text,
                    // unlike the current-loop values, which are parsed as doubles.
                    CplxIn[i + inx] = Convert.ToInt32(Buffer[2 * i + 5]);
                    CplxOut[i + inx] = Convert.ToInt32(Buffer[2 * i + 6]);
                }
                // inx = 95 fills slots 95 to 99, which completes the 100 values that make up 50
                // complex pairs.
                if (inx >= 95)
                {
                    BodeDataSize = 50;
                    this.BodeChart.Series[0].Points.Clear();
                    this.BodeChart.Series[1].Points.Clear();
                    for (int i = 0; i < 50; i++)
                    {
                        MagIn[i] = Math.Sqrt(CplxIn[2 * i] * CplxIn[2 * i] + CplxIn[2 * i + 1] * CplxIn[2 * i + 1]);
                        MagOut[i] = Math.Sqrt(CplxOut[2 * i] * CplxOut[2 * i] + CplxOut[2 * i + 1] * CplxOut[2 * i + 1]);
                        BodeMagnitude[i] = (float)(20 * Math.Log10(MagOut[i] / MagIn[i]));
                        if (magmax < BodeMagnitude[i])
                            magmax = BodeMagnitude[i];
                        if (magmin > BodeMagnitude[i])
                            magmin = BodeMagnitude[i];
                        double realpart = CplxOut[2 * i] * CplxIn[2 * i] + CplxOut[2 * i + 1] * CplxIn[2 * i + 1];
                        double impart = CplxOut[2 * i + 1] * CplxIn[2 * i] - CplxOut[2 * i] * CplxIn[2 * i + 1];
                        BodePhase[i] = (float)(Math.Atan2(impart, realpart));
                        BodePhase[i] = (float)(BodePhase[i] * 180 / Math.PI);
                        if (lymax < BodePhase[i])
                            lymax = BodePhase[i];
                        if (lymin > BodePhase[i])
                            lymin = BodePhase[i];

                        float funGetMin = Math.Abs(BodeMagnitude[i] + 3);
                        if (funGetMin < dTempMin)
                        {
                            dTempMin = funGetMin;
                            BWfrequency = Speed_FRef[i];
                            this.txtBwMagnitude.Text = String.Format("{0:0.0000}", BodeMagnitude[i]);
                            this.txtBwFrequency.Text = String.Format("{0:0.0000}", BWfrequency);
                            this.BodeChart.ChartAreas[0].CursorX.Position = Math.Log10(BWfrequency);
                            this.BodeChart.ChartAreas[0].CursorY.Position = BodeMagnitude[i];
                        }

                        this.BodeChart.ChartAreas[0].AxisY.Maximum = 10 * ((int)(magmax / 10) + 1);
                        this.BodeChart.ChartAreas[0].AxisY.Minimum = 10 * ((int)(magmin / 10) - 1);

                        this.BodeChart.ChartAreas[1].AxisY.Maximum = 10 * ((int)(lymax / 10) + 1);
                        this.BodeChart.ChartAreas[1].AxisY.Minimum = 10 * ((int)(lymin / 10) - 1);

                        // The speed sweep ends at 1000 Hz, so the frequency axis is cut to 1000
                        // here instead of 5000.
                        this.BodeChart.ChartAreas[0].AxisX.Maximum = 1000;
                        this.BodeChart.ChartAreas[1].AxisX.Maximum = 1000;

                        this.BodeChart.Series[0].Points.AddXY(Speed_FRef[i], BodeMagnitude[i]);
                        this.BodeChart.Series[1].Points.AddXY(Speed_FRef[i], BodePhase[i]);
                    }
                    this.btn_FRF_Evaluate.Text = "Start";
                    for (int i = 0; i < BodeDataSize; i++)
                    {
                        BodeFrequency[i] = Speed_FRef[i];
                    }
                }
                dTempMin = 100;
            }

        }

        /// <summary>
        /// Turns on the cursors in both panes and sets the starting ranges before any data exists:
        /// magnitude from -15 to 5 dB, phase from -180 to 10 degrees. The placeholder point (1,1)
        /// in each series lies below the 10 Hz axis minimum.
        /// </summary>
        private void Bandwidth_Evaluate_Load(object sender, EventArgs e)
        {
            this.BodeChart.ChartAreas[0].CursorY.IsUserEnabled = true;
            this.BodeChart.ChartAreas[0].CursorX.IsUserEnabled = true;
            this.BodeChart.ChartAreas[1].CursorX.IsUserEnabled = true;
            this.BodeChart.ChartAreas[1].CursorY.IsUserEnabled = true;
            this.BodeChart.Series[0].Points.AddXY(1, 1);
            this.BodeChart.Series[1].Points.AddXY(1, 1);
            this.BodeChart.ChartAreas[0].AxisX.Minimum = 10;
            this.BodeChart.ChartAreas[1].AxisX.Minimum = 10;
            this.BodeChart.ChartAreas[0].AxisY.Maximum = 5;
            this.BodeChart.ChartAreas[0].AxisY.Minimum = -15;

            this.BodeChart.ChartAreas[1].AxisY.Maximum = 10;
            this.BodeChart.ChartAreas[1].AxisY.Minimum = -180;
        }
        private void BodeChart_Click(object sender, EventArgs e)
        {
            // CursorX.Position is in log10 units on the logarithmic axis, so a position of 2 shows
            // 100 Hz. Only the frequency box changes; the magnitude box keeps its value.
            this.txtBwFrequency.Text = Math.Pow(10, this.BodeChart.ChartAreas[0].CursorX.Position).ToString();
        }
    }
}
