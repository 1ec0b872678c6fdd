/*
 * Runs the JOG Program tool window through a Session. Each test opens the tool from the main menu,
 * fills in distance, speed and repeat, and clicks Start. It then reads the main window's motion
 * monitor until the run is over. The runs checked are a full out-and-back run, an early Stop,
 * exclusion with Jog Manual, and an alarm during motion.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace EtherCATACServoDriver.Tests
{
    public class JogProgramTests
    {
        static JogProgram Open(Session s, string distance, string speed, string repeat)
        {
            // The OK is queued before the menu click because opening the tool shows a modal dialog
            // first, and Session's Dispose fails the test if a queued answer is left unused.
            s.Answer("OK");
            s.Menu("jOGProgramToolStripMenuItem");
            JogProgram jog = s.Tool<JogProgram>("fJogProgram");
            // The text boxes are set directly rather than typed into, and they must be filled
            // before Start is clicked.
            Session.Field<TextBox>(jog, "txtDistance").Text = distance;
            Session.Field<TextBox>(jog, "txtSpeed").Text = speed;
            Session.Field<TextBox>(jog, "txtRepeat").Text = repeat;
            return jog;
        }

        static int Position(Session s)
        {
            // Row 5 of the motion monitor is read as the position. Monitor ticks the row and waits
            // for a fresh reply, so each call costs at least one poll.
            return Convert.ToInt32(s.Monitor("GView_MotionMonitor", 5));
        }

        [Fact]
        public void RunsOutAndBackTheGivenTimesAndEndsInPosition()
        {
            using (Session s = new Session())
            {
                // 30000 units at 300 RPM (50000 units/s): 0.6 s a way, 2.4 s for two round trips.
                JogProgram jog = Open(s, "30000", "300", "2");
                Session.Click(jog, "btnStart");
                Assert.True(jog.bJOGProgramStart);
                int outward = 0, returns = 0, last = 0;
                // Each polled speed is compared with the previous one. A change from zero or
                // negative to positive counts an outward leg, and a change from zero or positive
                // to negative counts a return. For example, the speeds 0, 300, -300, 300, -300, 0
                // give two of each, and the loop stops at the first zero that comes after an
                // outward move.
                s.Until(() =>
                {
                    int speed = s.Speed();
                    outward += speed > 0 && last <= 0 ? 1 : 0;
                    returns += speed < 0 && last >= 0 ? 1 : 0;
                    last = speed;
                    return speed == 0 && outward > 0;
                });
                Assert.Equal(2, outward);
                Assert.Equal(2, returns);
                Assert.Equal(0, Position(s));
                // After the run finishes, row 5 of the status monitor must read 1.
                Assert.Equal("1", s.Monitor("GView_StatusMonitor", 5).ToString());
            }
        }

        [Fact]
        public void StopEndsTheRunEarly()
        {
            using (Session s = new Session())
            {
                // A distance of 1000000 keeps the motor moving long after Stop, so the final
                // position must lie strictly between the start and the target.
                JogProgram jog = Open(s, "1000000", "300", "1");
                Session.Click(jog, "btnStart");
                // Reaching 300 confirms that the motion is under way before Stop is pressed.
                s.Until(() => s.Speed() == 300);
                Session.Click(jog, "btnStop");
                Assert.False(jog.bJOGProgramStart);
                s.Until(() => s.Speed() == 0);
                Assert.InRange(Position(s), 1, 999999);
            }
        }

        [Fact]
        public void JogManualAndProgramJogExcludeEachOther()
        {
            using (Session s = new Session())
            {
                Open(s, "1000", "300", "1");
                // While the program tool is open, Jog Manual must open no form and show no dialog,
                // because no answer is queued for it.
                s.Menu("jogManualToolStripMenuItem");
                Assert.Null(s.Tool<JogManual>("fJogManual"));
                s.Tool<JogProgram>("fJogProgram").Close();

                // This OK is taken by Jog Manual's own dialog. The JOG Program click that follows
                // must show none, since Dispose counts any extra dialog as unexpected.
                s.Answer("OK");
                s.Menu("jogManualToolStripMenuItem");
                s.Menu("jOGProgramToolStripMenuItem");
                Assert.Null(s.Tool<JogProgram>("fJogProgram"));
            }
        }

        [Fact]
        public void AnAlarmDuringTheRunStopsIt()
        {
            using (Session s = new Session())
            {
                JogProgram jog = Open(s, "1000000", "300", "1");
                Session.Click(jog, "btnStart");
                s.Until(() => s.Speed() == 300);
                // The alarm is raised on the drive while it moves, and the tool has to notice it
                // through polling and clear its running flag by itself.
                s.Drive.RaiseAlarm(0xFF11);
                s.Until(() => !jog.bJOGProgramStart);
                Assert.Equal("Stopped by alarm [0xFF11]: ERROR_POSITION_DEVIATION_OVERFLOW", Session.Field<Label>(jog, "lbStatus").Text);
            }
        }
    }
}
