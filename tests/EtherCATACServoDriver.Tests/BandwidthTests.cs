using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace EtherCATACServoDriver.Tests
{
    public class BandwidthTests
    {
        /// <summary>
        /// Opens the tool through its menu item and returns the window the session finds under the
        /// name "fBWEvaluate".
        /// </summary>
        static Bandwidth_Evaluate Open(Session s)
        {
            s.Menu("bandwidthEvaluateToolStripMenuItem");
            return s.Tool<Bandwidth_Evaluate>("fBWEvaluate");
        }

        /// <summary>
        /// Runs one full sweep and returns the bandwidth frequency the form reports. The button
        /// caption is the running state: "Stop" while sweeping, "Start" again once the sweep is
        /// over.
        /// </summary>
        static double Sweep(Session s, Bandwidth_Evaluate bwe)
        {
            Button start = Session.Field<Button>(bwe, "btn_FRF_Evaluate");
            s.AfterPoll();
            start.PerformClick();
            Assert.Equal("Stop", start.Text);
            // Results are read only after the caption turns back, or the text boxes could still
            // hold partial values.
            s.Until(() => start.Text == "Start", 30);
            // The reported point lies on the sweep's grid, so its magnitude is checked as -3 dB
            // give or take 1 dB, not exactly.
            Assert.InRange(double.Parse(Session.Field<TextBox>(bwe, "txtBwMagnitude").Text), -4, -2);
            return double.Parse(Session.Field<TextBox>(bwe, "txtBwFrequency").Text);
        }

        [Fact]
        public void CurrentLoopSweepFindsTheMinus3dBPoint()
        {
            using (Session s = new Session())
            {
                Bandwidth_Evaluate bwe = Open(s);
                // The current loop sweeps 100 frequencies, and every series gets one point per
                // frequency.
                Assert.InRange(Sweep(s, bwe), 1100, 1250);
                Chart chart = Session.Field<Chart>(bwe, "BodeChart");
                Assert.Equal(100, chart.Series[0].Points.Count);
                Assert.Equal(100, chart.Series[1].Points.Count);
                // The frequency axis of the first chart area ends at 5000 Hz.
                Assert.Equal(5000, chart.ChartAreas[0].AxisX.Maximum);
            }
        }

        [Fact]
        public void SpeedLoopSweepFindsTheMinus3dBPoint()
        {
            using (Session s = new Session())
            {
                Bandwidth_Evaluate bwe = Open(s);
                // Selecting the speed loop before starting gives a 50-point sweep and a lower,
                // narrower expected band.
                Session.Field<RadioButton>(bwe, "rbtnSpeedLoopBW").Checked = true;
                Assert.InRange(Sweep(s, bwe), 200, 240);
                Assert.Equal(50, Session.Field<Chart>(bwe, "BodeChart").Series[0].Points.Count);
            }
        }

        [Fact]
        public void StopEndsTheSweepAndTheMonitorResumes()
        {
            using (Session s = new Session())
            {
                Bandwidth_Evaluate bwe = Open(s);
                Button start = Session.Field<Button>(bwe, "btn_FRF_Evaluate");
                start.PerformClick();
                // Pumping for a while lets the sweep get under way, so the second click stops it
                // part way.
                s.Pump(600);
                start.PerformClick();
                Assert.Equal("Start", start.Text);
                // The monitor grid showing the polled value again proves polling restarted after
                // the stop.
                Assert.Equal("310", s.Monitor("GView_MotionMonitor", 0).ToString());
                // After a stop the chart keeps a single point.
                Assert.Single(Session.Field<Chart>(bwe, "BodeChart").Series[0].Points);
            }
        }

        [Fact]
        public void SavedSweepOpensWithTheSameBandwidth()
        {
            // A unique temp name keeps parallel runs apart. The file is deleted only after the
            // session is disposed.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmr");
            using (Session s = new Session())
            {
                Bandwidth_Evaluate bwe = Open(s);
                double bandwidth = Sweep(s, bwe);
                // The file dialog and the confirmation box are answered ahead of the click that
                // raises them.
                s.ChooseFile(file);
                s.Answer("OK");
                Session.Click(bwe, "btnBWESave");
                // Must match the form's message letter for letter.
                Assert.Equal("Save sucessfully", s.Messages[0]);

                // Cleared so the value checked after Open can only have come from the file.
                Session.Field<TextBox>(bwe, "txtBwFrequency").Text = "";
                s.ChooseFile(file);
                Session.Click(bwe, "btnBWEOpen");
                // Compared to 2 decimal places, so formatting on save may round the value.
                Assert.Equal(bandwidth, double.Parse(Session.Field<TextBox>(bwe, "txtBwFrequency").Text), 2);
                Assert.Equal(100, Session.Field<Chart>(bwe, "BodeChart").Series[0].Points.Count);
            }
            File.Delete(file);
        }

        [Fact]
        public void OpenRefusesAFileOfAnotherKind()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmr");
            // The first line names another file type, which Open must refuse.
            File.WriteAllText(file, "FileType,Something else\r\n");
            using (Session s = new Session())
            {
                Bandwidth_Evaluate bwe = Open(s);
                s.ChooseFile(file);
                s.Answer("OK");
                Session.Click(bwe, "btnBWEOpen");
                Assert.Equal("Cannot read this file\r\nIt may be created by another application.", s.Messages[0]);
            }
            File.Delete(file);
        }

        [Fact]
        public void CaptureWritesAPng()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            using (Session s = new Session())
            {
                Bandwidth_Evaluate bwe = Open(s);
                s.ChooseFile(file);
                Session.Click(bwe, "btnBWECapture");
                using (Image image = Image.FromFile(file))
                {
                    // The capture is the chart at its on-screen width.
                    Assert.Equal(Session.Field<Chart>(bwe, "BodeChart").Width, image.Width);
                }
            }
            File.Delete(file);
        }

        [Fact]
        public void DragZoomsTheCheckedAxesAndZoomOutResets()
        {
            using (Session s = new Session())
            {
                Bandwidth_Evaluate bwe = Open(s);
                Chart chart = Session.Field<Chart>(bwe, "BodeChart");
                ChartArea magnitude = chart.ChartAreas[0];
                Session.Field<CheckBox>(bwe, "cbBWEZoomInHorizontal").Checked = true;
                s.Mouse(chart, new Point(200, 80), new Point(300, 150));
                Assert.True(magnitude.AxisX.ScaleView.IsZoomed);
                // With only the horizontal box checked, a drag zooms X and leaves Y alone.
                Assert.False(magnitude.AxisY.ScaleView.IsZoomed);

                Session.Field<CheckBox>(bwe, "cbBWEZoomIn").Checked = true;
                // The two zoom modes exclude each other: checking one unchecks the other.
                Assert.False(Session.Field<CheckBox>(bwe, "cbBWEZoomInHorizontal").Checked);
                s.Mouse(chart, new Point(200, 80), new Point(300, 150));
                Assert.True(magnitude.AxisY.ScaleView.IsZoomed);

                // The horizontal zoom-out resets only X. The plain zoom-out is needed to reset Y.
                Session.Click(bwe, "btnZoomOutHorizontal");
                Assert.False(magnitude.AxisX.ScaleView.IsZoomed);
                Assert.True(magnitude.AxisY.ScaleView.IsZoomed);
                Session.Click(bwe, "btnZoomOut");
                Assert.False(magnitude.AxisY.ScaleView.IsZoomed);
            }
        }

        [Fact]
        public void ClickShowsTheFrequencyAtTheCursor()
        {
            using (Session s = new Session())
            {
                Bandwidth_Evaluate bwe = Open(s);
                Chart chart = Session.Field<Chart>(bwe, "BodeChart");
                // The middle of the magnitude plot: halfway between 10 Hz and 5000 Hz on a log axis.
                s.Mouse(chart, new Point((int)(chart.Width * 0.56), chart.Height / 4));
                // The log midpoint is √(10·5000) ≈ 224 Hz. The wide range allows for where the
                // plot area sits inside the chart.
                Assert.InRange(double.Parse(Session.Field<TextBox>(bwe, "txtBwFrequency").Text), 170, 280);
            }
        }
    }
}
