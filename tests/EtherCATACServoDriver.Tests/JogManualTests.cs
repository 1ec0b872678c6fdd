using System;
using System.Windows.Forms;
using Xunit;

namespace EtherCATACServoDriver.Tests
{
    public class JogManualTests
    {
        static JogManual Open(Session s)
        {
            // Jog shows a warning before opening, and "OK" accepts it.
            s.Answer("OK");
            s.Menu("jogManualToolStripMenuItem");
            return s.Tool<JogManual>("fJogManual");
        }

        [Fact]
        public void JogsForwardAndReverseThenStops()
        {
            using (Session s = new Session())
            {
                JogManual jog = Open(s);
                Session.Click(jog, "btnForward");
                Assert.True(jog.bJOGManualStart);
                // No speed is entered, so the jog runs at the form's 500 default. Reverse runs at
                // -500.
                s.Until(() => s.Speed() == 500);
                // Cell 4 of the status monitor reads 1 going forward and 2 in reverse.
                Assert.Equal("1", s.Monitor("GView_StatusMonitor", 4).ToString());
                Assert.Equal("1", s.Monitor("GView_StatusMonitor", 2).ToString());
                Assert.Equal("Motor Runing (RUN)", s.Tool<Label>("lb_AppState").Text);

                Session.Click(jog, "btnReverse");
                s.Until(() => s.Speed() == -500);
                Assert.Equal("2", s.Monitor("GView_StatusMonitor", 4).ToString());

                Session.Click(jog, "btnStop");
                Assert.False(jog.bJOGManualStart);
                s.Until(() => s.Speed() == 0);
            }
        }

        [Fact]
        public void ClosingTheWindowStopsTheJog()
        {
            using (Session s = new Session())
            {
                JogManual jog = Open(s);
                Session.Click(jog, "btnForward");
                s.Until(() => s.Speed() == 500);
                jog.Close();
                s.Until(() => s.Speed() == 0);
                // Closing the window also removes the tool from the session.
                Assert.Null(s.Tool<JogManual>("fJogManual"));
            }
        }

        [Fact]
        public void CancelOnTheWarningOpensNothing()
        {
            using (Session s = new Session())
            {
                s.Answer("Cancel");
                s.Menu("jogManualToolStripMenuItem");
                Assert.Null(s.Tool<JogManual>("fJogManual"));
            }
        }

        [Fact]
        public void RefusedWhileAnotherToolIsOpenOrAnAlarmIsActive()
        {
            using (Session s = new Session())
            {
                // Each blocking tool is closed before the next is opened, so each message has a
                // single cause. Messages are indexed in the order they appear.
                s.Menu("gainTuningToolStripMenuItem");
                s.Answer("OK");
                s.Menu("jogManualToolStripMenuItem");
                Assert.Equal("Tuning Program is openning.\r\nPlease stop Tuning Program and open Jog Program again", s.Messages[0]);
                s.Tool<Tuning>("fTuning").Close();

                s.Menu("frequencyResponseToolStripMenuItem");
                s.Answer("OK");
                s.Menu("jogManualToolStripMenuItem");
                Assert.Equal("Mechanical Analysis Program is openning.\r\nPlease stop Mechanical Analysis Program and open Jog Program again", s.Messages[1]);
                s.Tool<FFT>("fFFT").Close();

                s.Menu("bandwidthEvaluateToolStripMenuItem");
                s.Answer("OK");
                s.Menu("jogManualToolStripMenuItem");
                Assert.Equal("Bandwidth Evaluate Program is openning.\r\nPlease stop Bandwidth Evaluate Program and open Jog Program again", s.Messages[2]);
                s.Tool<Bandwidth_Evaluate>("fBWEvaluate").Close();

                // The test waits until polling has carried the drive's alarm into
                // MainForm.ErrorCode before trying to open jog.
                s.Drive.RaiseAlarm(0xFF05);
                s.Until(() => MainForm.ErrorCode == 0xFF05);
                s.Answer("OK");
                s.Menu("jogManualToolStripMenuItem");
                Assert.Equal("An alarm has occurred.\r\nPlease reset the alarm and open Jog Program again.", s.Messages[3]);
                Assert.Null(s.Tool<JogManual>("fJogManual"));
            }
        }

        [Fact]
        public void OverspeedAlarmStopsTheJogAndIsShownInAlarms()
        {
            using (Session s = new Session())
            {
                JogManual jog = Open(s);
                // A speed of 7000 trips the overspeed alarm on the simulated drive.
                Session.Field<TextBox>(jog, "txtJogSpeed").Text = "7000";
                Session.Click(jog, "btnForward");
                s.Until(() => s.Tool<Label>("lb_AppState").Text == "ERROR [0xFF09]: MOTOR_OVERSPEED");
                s.Until(() => !jog.bJOGManualStart);
                Assert.Equal("Stopped by alarm [0xFF09]: MOTOR_OVERSPEED", Session.Field<Label>(jog, "lbStatus").Text);
                Assert.Equal(0, s.Speed());

                s.Menu("alarmsToolStripMenuItem");
                Alarms alarms = s.Tool<Alarms>("fAlarm");
                DataGridView alarm = Session.Field<DataGridView>(alarms, "GView_Alarm");
                s.Until(() => alarm.Rows.Count > 0);
                Assert.Equal("MOTOR_OVERSPEED", alarm.Rows[0].Cells[1].Value);
                // Row 2 of the alarm monitor records the commanded 7000 at the moment of the
                // alarm.
                Assert.Equal("7000", Session.Field<DataGridView>(alarms, "GView_AlarmMonitor").Rows[2].Cells[1].Value);
                Assert.NotEmpty(Session.Field<TextBox>(alarms, "txtErrorCause").Text);
                Assert.NotEmpty(Session.Field<TextBox>(alarms, "txtCorAct").Text);

                Session.Click(alarms, "btnResetError");
                // The reset must clear the alarm both in the application and on the drive.
                s.Until(() => MainForm.ErrorCode == 0 && s.Drive.Alarm == 0);
                s.Until(() => s.Tool<Label>("lb_AppState").Text == "Motor base blocked (BB)");
            }
        }

        [Fact]
        public void AlarmHistoryListsClearsAndDebugShowsRawRecords()
        {
            // The alarm is raised in setup, before the application starts, so it is already in the
            // history when the window opens.
            using (Session s = new Session(setup: d => d.RaiseAlarm(0xFF09)))
            {
                s.Menu("alarmsToolStripMenuItem");
                Alarms alarms = s.Tool<Alarms>("fAlarm");
                DataGridView history = Session.Field<DataGridView>(alarms, "GView_AlarmHistory");
                TabControl tabs = Session.Field<TabControl>(alarms, "tabControl1");
                s.AfterPoll();
                tabs.SelectedIndex = 1;
                s.Until(() => "[0xFF09]: MOTOR_OVERSPEED".Equals(history.Rows[0].Cells[1].Value));
                Assert.StartsWith("00:00:0", history.Rows[0].Cells[2].Value.ToString());
                // The row after the alarm is NO_ERROR, so the history holds just that one alarm.
                Assert.Equal("[0x0000]: NO_ERROR", history.Rows[1].Cells[1].Value);

                tabs.SelectedIndex = 2;
                s.AfterPoll();
                Session.Click(alarms, "btnGetError");
                TextBox raw = Session.Field<TextBox>(alarms, "txtError");
                // 65289 is 0xFF09 in decimal: 0xFF00 = 65280, plus 9.
                s.Until(() => raw.Text.StartsWith("Error value: 65289, Time: "));

                tabs.SelectedIndex = 1;
                // The history is refilled before clearing, so NO_ERROR at the top can only come
                // from the clear.
                s.Until(() => "[0xFF09]: MOTOR_OVERSPEED".Equals(history.Rows[0].Cells[1].Value));
                s.AfterPoll();
                Session.Click(alarms, "btnClearHistory");
                s.Until(() => "[0x0000]: NO_ERROR".Equals(history.Rows[0].Cells[1].Value));
                // Clearing empties the drive's history, not just the grid.
                Assert.Empty(s.Drive.History);
            }
        }
    }
}
