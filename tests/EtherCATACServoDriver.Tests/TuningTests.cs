/*
 * Checks the Tuning window's commutation read and the cases in which the main menu refuses to open
 * it. The first test seeds the drive with an electrical angle offset of 123 through the Session
 * setup callback and waits for that value to appear in the window. The second opens a conflicting
 * tool first and compares the exact refusal texts.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace EtherCATACServoDriver.Tests
{
    public class TuningTests
    {
        [Fact]
        public void GetCommutationShowsTheAngleAndPollingResumes()
        {
            using (Session s = new Session(setup: d => d.ElectricalAngleOffset = 123))
            {
                s.Menu("gainTuningToolStripMenuItem");
                Tuning tuning = s.Tool<Tuning>("fTuning");
                Session.Click(tuning, "btnGetCommutation");
                TextBox angle = Session.Field<TextBox>(tuning, "txtCommutation");
                s.Until(() => angle.Text == "123");
                // Afterwards the static MainForm.bGetCommutation flag must be false again and the
                // motion monitor must show 310, which the test takes as polling having resumed.
                Assert.False(MainForm.bGetCommutation);
                Assert.Equal("310", s.Monitor("GView_MotionMonitor", 0).ToString());
            }
        }

        [Fact]
        public void RefusedWhileAJogOrBandwidthEvaluateIsOpen()
        {
            using (Session s = new Session())
            {
                s.Menu("bandwidthEvaluateToolStripMenuItem");
                s.Answer("OK");
                s.Menu("gainTuningToolStripMenuItem");
                Assert.Equal("Bandwidth Evaluate Program is openning.\r\nPlease stop Bandwidth Evaluate Program and open Tuning Program again", s.Messages[0]);
                s.Tool<Bandwidth_Evaluate>("fBWEvaluate").Close();

                s.Answer("OK");
                s.Menu("jogManualToolStripMenuItem");
                s.Answer("OK");
                s.Menu("gainTuningToolStripMenuItem");
                Assert.Equal("JOG Program is openning.\r\nPlease stop JOG Program and open Tuning Program again", s.Messages[1]);
                // Neither refusal may leave a Tuning window open.
                Assert.Null(s.Tool<Tuning>("fTuning"));
            }
        }
    }
}
