/*
 * Covers the main window's own life cycle. Start-up reads the driver and motor parameters and
 * enables the menus. Further tests check starting without a drive, and connecting, disconnecting
 * and refreshing the port. The rest cover the monitor rows, exit confirmation, alarm reset and the
 * About box. Each Session starts the window against a drive that setup lambdas can change
 * beforehand, and pumps its events.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EtherCATACServoDriver.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartReadsBothParameterSetsThenPolls()
        {
            // The setup runs before MainForm is created, so 12345 can only arrive through the
            // start-up parameter read. Without any setup, motor parameter 4 is expected to read
            // 6000.
            using (Session s = new Session(setup: d => d.DriverParameters[6] = 12345))
            {
                Assert.Equal(12345, MainForm.DriverParameter[6]);
                Assert.Equal(6000, MainForm.MotorParameter[4]);
                // Once both sets are read, Tuning and Alarms are enabled and Connect is disabled.
                Assert.True(s.Tool<ToolStripMenuItem>("tuningToolStripMenuItem").Enabled);
                Assert.True(s.Tool<ToolStripMenuItem>("alarmsToolStripMenuItem").Enabled);
                Assert.False(s.Tool<ToolStripMenuItem>("connectToolStripMenuItem").Enabled);
            }
        }

        [Fact]
        public void StartWithoutDriveSaysSoAndConnectConnectsLater()
        {
            // Passing false hides the port and skips WaitReady, and the queued OK answers the
            // not-found message shown during start-up.
            using (Session s = new Session(false, null, "OK"))
            {
                Assert.Equal(new[] { "Cannot found device !" }, s.Messages);
                Assert.True(s.Tool<ToolStripMenuItem>("connectToolStripMenuItem").Enabled);
                // A listed port that is gone fails to open: that is said, and Connect stays offered.
                Environment.SetEnvironmentVariable("WIN32_SERIALPORT", "/dev/gone|USB\\VID_044C&PID_5740\\0001|USB Serial Device");
                s.Answer("OK");
                s.Menu("connectToolStripMenuItem");
                Assert.StartsWith("Cannot open /dev/gone !", s.Messages.Last());
                Assert.True(s.Tool<ToolStripMenuItem>("connectToolStripMenuItem").Enabled);
                // Once the port is visible again, Connect must bring the window all the way to
                // Ready.
                s.Plug(true);
                s.Menu("connectToolStripMenuItem");
                s.WaitReady();
            }
        }

        [Fact]
        public void ShowFillsAMonitorRowAndUntickingBlanksIt()
        {
            // 25 h 1 min 1.5 s of operating time: the hours must not wrap at 24.
            using (Session s = new Session(setup: d => d.OperatingTimeOffset = 90061500))
            {
                DataGridView grid = s.Tool<DataGridView>("GView_MotionMonitor");
                Assert.Equal("310", s.Monitor("GView_MotionMonitor", 0).ToString());
                Assert.StartsWith("0025:01:0", s.Monitor("GView_MotionMonitor", 10).ToString());
                Assert.Equal("INIT", s.Monitor("GView_StatusMonitor", 0));
                Assert.Equal("Motor base blocked (BB)", s.Tool<Label>("lb_AppState").Text);

                // A real click in the middle of row 0's Show cell unticks it. The value cell must
                // then read "-" and still read "-" after another 500 ms of polling.
                Rectangle box = grid.GetCellDisplayRectangle(0, 0, false);
                s.Mouse(grid, new Point(box.X + box.Width / 2, box.Y + box.Height / 2));
                Assert.Equal("-", grid.Rows[0].Cells[2].Value);
                s.Pump(500);
                Assert.Equal("-", grid.Rows[0].Cells[2].Value);
            }
        }

        [Fact]
        public void DisconnectThenConnectReadsTheParametersAgain()
        {
            using (Session s = new Session())
            {
                s.Menu("disconnectToolStripMenuItem");
                Assert.Equal("Disconnected !", s.Status);
                Assert.False(SerialPortComunicator.SerialPort.IsOpen);
                // Changing the drive's value while disconnected shows that Connect reads the
                // parameters again instead of keeping the earlier ones.
                s.Drive.DriverParameters[7] = 77;
                s.Menu("connectToolStripMenuItem");
                // On the way back to Ready, the status passes through "Get Motor Parameter".
                s.Until(() => s.Status == "Get Motor Parameter");
                s.WaitReady();
                Assert.Equal(77, MainForm.DriverParameter[7]);
            }
        }

        [Fact]
        public void RefreshComPortConnectsAgainWhenTheDriveIsThere()
        {
            using (Session s = new Session())
            {
                s.Menu("disconnectToolStripMenuItem");
                s.Plug(false);
                s.Answer("OK");
                // With the port hidden, Refresh shows the not-found message once and leaves the
                // port closed. After the drive is plugged in, Refresh alone reconnects.
                s.Menu("refreshComportToolStripMenuItem");
                Assert.Equal(new[] { "Cannot found device !" }, s.Messages);
                Assert.False(SerialPortComunicator.SerialPort.IsOpen);
                s.Plug(true);
                s.Menu("refreshComportToolStripMenuItem");
                s.WaitReady();
            }
        }

        [Fact]
        public void ExitAsksAndNoKeepsPolling()
        {
            using (Session s = new Session())
            {
                s.Answer("No");
                s.Menu("exitToolStripMenuItem");
                Assert.Equal("Do you want to exit Application ?", s.Messages.Last());
                // Answering No keeps the window open. Within one second the drive must receive
                // more than two further requests, which shows that polling goes on.
                int polls = s.Drive.Received.Count;
                s.Pump(1000);
                Assert.True(s.Drive.Received.Count > polls + 2);

                s.Answer("Yes");
                s.Menu("exitToolStripMenuItem");
                Assert.False(s.Main.Visible);
                Assert.False(SerialPortComunicator.SerialPort.IsOpen);
            }
        }

        [Fact]
        public void ResetAlarmClearsTheDrivesAlarm()
        {
            using (Session s = new Session())
            {
                Label state = s.Tool<Label>("lb_AppState");
                s.Drive.RaiseAlarm(0xFF05);
                // Alarm 0xFF05 appears in the state label with its name, and Reset Error must
                // return the label to base blocked and the drive's alarm to 0.
                s.Until(() => state.Text == "ERROR [0xFF05]: OVER_CURRENT");
                s.Tool<Button>("btnResetError").PerformClick();
                s.Until(() => state.Text == "Motor base blocked (BB)");
                Assert.Equal(0, s.Drive.Alarm);
            }
        }

        [Fact]
        public void AboutShowsTheProgramAndItsVersion()
        {
            using (Session s = new Session())
            {
                string text = null;
                Size fits = Size.Empty;
                s.OnDialog(f =>
                {
                    Label label = Session.Field<Label>(f, "lbProduct");
                    text = label.Text;
                    // The responder measures the label while the dialog is still open, wrapping
                    // the text at the label's width. A negative width or height in fits means the
                    // text overflows the label.
                    fits = label.Size - TextRenderer.MeasureText(text, label.Font, new Size(label.Width, int.MaxValue), TextFormatFlags.WordBreak);
                    Session.Press(f, "OK");
                });
                s.Menu("aboutToolStripMenuItem");
                // The label's text must split on CRLF into exactly three lines: a second line
                // starting "Version " and the product name last.
                string[] lines = text.Split(new[] { "\r\n" }, StringSplitOptions.None);
                Assert.Equal(3, lines.Length);
                Assert.StartsWith("Version ", lines[1]);
                Assert.Equal("EtherCAT AC Servo Driver", lines[2]);
                Assert.True(fits.Width >= 0 && fits.Height >= 0, "the label is too small for its text");
            }
        }
    }
}
