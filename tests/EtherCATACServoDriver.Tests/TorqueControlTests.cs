/*
 * Drives the Torque Control window through a Session and checks how the motor responds. Each test
 * opens the window from the main menu, gets it by its field name, then clicks its buttons or edits
 * the torque field. It then waits with Until for the measured speed to pass a threshold or reach
 * zero. Refusals are checked through the recorded message box texts, and a refused start is also
 * checked against the bytes the drive received.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace EtherCATACServoDriver.Tests
{
    public class TorqueControlTests
    {
        [Fact]
        public void TorqueTurnsTheMotorEachWayAndStopStopsIt()
        {
            using (Session s = new Session())
            {
                s.Menu("torqueControlToolStripMenuItem");
                Torque_Control torque = s.Tool<Torque_Control>("fTorqueCtrl");
                Session.Click(torque, "btnStart");
                // Only a threshold is awaited, since the test sets a torque and not a speed.
                s.Until(() => s.Speed() > 100);
                // Column 8 of the motion monitor is expected to echo the torque reference, here
                // with the field left as the window opened it.
                Assert.Equal("10", s.Monitor("GView_MotionMonitor", 8).ToString());
                Assert.Equal("1", s.Monitor("GView_StatusMonitor", 4).ToString());

                // Starting again with a negative reference while the motor is running must reverse
                // it without a Stop first.
                Session.Field<TextBox>(torque, "txtTorque").Text = "-20";
                Session.Click(torque, "btnStart");
                s.Until(() => s.Speed() < -100);
                Assert.Equal("-20", s.Monitor("GView_MotionMonitor", 8).ToString());

                Session.Click(torque, "btnStop");
                s.Until(() => s.Speed() == 0);
                Assert.Equal("0", s.Monitor("GView_StatusMonitor", 2).ToString());
            }
        }

        [Fact]
        public void ATorqueTheRequestCannotCarryIsRefused()
        {
            using (Session s = new Session())
            {
                s.Menu("torqueControlToolStripMenuItem");
                Torque_Control torque = s.Tool<Torque_Control>("fTorqueCtrl");
                // 5000 lies outside the -3276.7 to 3276.7 range quoted in the expected message.
                Session.Field<TextBox>(torque, "txtTorque").Text = "5000";
                // Answer is set up before the click that is expected to show the message box.
                s.Answer("OK");
                Session.Click(torque, "btnStart");
                Assert.Equal(new[] { "Torque reference must be -3276.7 - 3276.7 %." }, s.Messages);
                // Pump gives the window time to send anything it would, and only then is it
                // checked that the byte 0x0B never reached the drive.
                s.Pump(300);
                Assert.DoesNotContain(s.Drive.Received, c => c == 0x0B);
            }
        }

        [Fact]
        public void ClosingTheWindowStopsTheMotor()
        {
            using (Session s = new Session())
            {
                s.Menu("torqueControlToolStripMenuItem");
                Torque_Control torque = s.Tool<Torque_Control>("fTorqueCtrl");
                Session.Click(torque, "btnStart");
                s.Until(() => s.Speed() > 100);
                // Closing the form, with no Stop click, must be enough to bring the motor to rest.
                torque.Close();
                s.Until(() => s.Speed() == 0);
            }
        }

        [Fact]
        public void RefusedWhileTuningOrAJogIsOpen()
        {
            using (Session s = new Session())
            {
                s.Menu("gainTuningToolStripMenuItem");
                // The next menu click is refused because Tuning is open, and Tuning is closed
                // afterwards so the jog part starts with no tool open.
                s.Answer("OK");
                s.Menu("torqueControlToolStripMenuItem");
                Assert.Equal("Tuning Program is openning.\r\nPlease stop Tuning Program and open Torque Control Program again", s.Messages[0]);
                s.Tool<Tuning>("fTuning").Close();

                s.Answer("OK");
                s.Menu("jogManualToolStripMenuItem");
                s.Answer("OK");
                s.Menu("torqueControlToolStripMenuItem");
                Assert.Equal("JOG Program is openning.\r\nPlease stop JOG Program and open Torque Control Program again", s.Messages[1]);
                // After both refusals no Torque Control window may exist.
                Assert.Null(s.Tool<Torque_Control>("fTorqueCtrl"));
            }
        }
    }
}
