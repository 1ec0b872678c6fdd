/*
 * Tests the frequency-response (FFT) tool. A full run must plot a spectrum with its peak at the
 * drive's resonance, and Stop must end a run early with monitoring resumed. The tool must be
 * refused while Jog Manual is open or while the drive is under EtherCAT control.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace EtherCATACServoDriver.Tests
{
    public class MechanicalAnalysisTests
    {
        [Fact]
        public void RunPlotsTheSpectrumWithThePeakAtTheResonance()
        {
            using (Session s = new Session())
            {
                s.Menu("frequencyResponseToolStripMenuItem");
                FFT fft = s.Tool<FFT>("fFFT");
                Button start = Session.Field<Button>(fft, "btnFFTStart");
                // Start is clicked just after a poll reply, as AfterPoll describes, so the run's
                // request is not answered together with the next poll.
                s.AfterPoll();
                start.PerformClick();
                // The same button reads Stop during a run, and its caption returning to Start
                // marks the end of the run.
                Assert.Equal("Stop", start.Text);
                s.Until(() => start.Text == "Start");
                // The run must report a resonance of 250 and plot 99 points in the first series.
                Assert.Equal("250", Session.Field<TextBox>(fft, "txtResonance").Text);
                Assert.Equal(99, Session.Field<Chart>(fft, "FFTChart").Series[0].Points.Count);
            }
        }

        [Fact]
        public void StopEndsTheRunAndTheMonitorResumes()
        {
            using (Session s = new Session())
            {
                s.Menu("frequencyResponseToolStripMenuItem");
                FFT fft = s.Tool<FFT>("fFFT");
                Button start = Session.Field<Button>(fft, "btnFFTStart");
                start.PerformClick();
                s.Pump(500);
                // The second click, 500 ms later, stops the run. Row 0 then reads 310 from a fresh
                // reply and no resonance is shown.
                start.PerformClick();
                Assert.Equal("Start", start.Text);
                Assert.Equal("310", s.Monitor("GView_MotionMonitor", 0).ToString());
                Assert.Equal("", Session.Field<TextBox>(fft, "txtResonance").Text);
            }
        }

        [Fact]
        public void RefusedUnderEtherCATControlOrWhileAJogIsOpen()
        {
            using (Session s = new Session())
            {
                s.Answer("OK");
                s.Menu("jogManualToolStripMenuItem");
                s.Answer("OK");
                // With Jog Manual open, the menu shows the refusal message and opens nothing, and
                // that message is answered by the second OK.
                s.Menu("frequencyResponseToolStripMenuItem");
                Assert.Equal("JOG Program is openning.\r\nPlease stop JOG Program and open Mechanical Analysis Program again", s.Messages[0]);
                s.Tool<JogManual>("fJogManual").Close();

                // The EtherCAT state is set on the drive, so MainForm only learns of it through
                // polling; the test waits for that before trying the menu.
                s.Drive.EtherCATState = 8;
                s.Until(() => MainForm.EtherCATStm == 8);
                s.Answer("OK");
                s.Menu("frequencyResponseToolStripMenuItem");
                Assert.Equal("The Driver is controlled by EtherCAT.\r\nCan not open this Program.", s.Messages[1]);
                Assert.Null(s.Tool<FFT>("fFFT"));
            }
        }
    }
}
