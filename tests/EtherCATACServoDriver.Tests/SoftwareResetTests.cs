/*
 * Tests the Software Reset dialog, which opens from the menu after a warning box. A finished reset
 * must clear the drive's alarm and let polling resume, and closing mid-reset must resume polling
 * too. Cancel on the warning sends no 0x0F, and the tool is refused while mechanical analysis is
 * open.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace EtherCATACServoDriver.Tests
{
    public class SoftwareResetTests
    {
        [Fact]
        public void ResetRestartsTheDriveAndPollingResumes()
        {
            // The alarm is raised before the window starts, and the test waits until polling has
            // put it into ErrorCode.
            using (Session s = new Session(setup: d => d.RaiseAlarm(0xFF05)))
            {
                s.Until(() => MainForm.ErrorCode == 0xFF05);
                string status = null;
                // Two dialogs come in order: the warning takes the OK, then the reset dialog goes
                // to the action, which must close it. Until inside the action keeps events flowing
                // while the dialog is modal.
                s.Answer("OK");
                s.OnDialog(f =>
                {
                    Session.Click(f, "btnReset");
                    Label label = Session.Field<Label>(f, "lbStatus");
                    s.Until(() => label.Text == "Software reset is done.");
                    status = label.Text;
                    Session.Click(f, "btnClose");
                });
                s.Menu("softwareResetToolStripMenuItem");
                // The status is captured inside the action because the dialog is gone once Menu
                // returns.
                Assert.Equal("Software reset is done.", status);
                Assert.False(MainForm.bEnableSwReset);
                // After the reset the alarm is cleared, the state returns to base blocked and the
                // main window no longer holds the dialog.
                Assert.Equal(0, s.Drive.Alarm);
                s.Until(() => s.Tool<Label>("lb_AppState").Text == "Motor base blocked (BB)");
                Assert.Null(s.Tool<Software_Reset>("fSReset"));
            }
        }

        [Fact]
        public void ClosingDuringAResetResumesPolling()
        {
            using (Session s = new Session())
            {
                s.Answer("OK");
                s.OnDialog(f =>
                {
                    Session.Click(f, "btnReset");
                    // Closing straight after Reset must still clear the reset flag, and a fresh
                    // monitor reply of 310 shows that polling has resumed.
                    Session.Click(f, "btnClose");
                });
                s.Menu("softwareResetToolStripMenuItem");
                Assert.False(MainForm.bEnableSwReset);
                Assert.Equal("310", s.Monitor("GView_MotionMonitor", 0).ToString());
            }
        }

        [Fact]
        public void CancelOnTheWarningOpensNothing()
        {
            using (Session s = new Session())
            {
                s.Answer("Cancel");
                s.Menu("softwareResetToolStripMenuItem");
                // Cancel on the warning opens no reset dialog, and no 0x0F reaches the drive.
                Assert.DoesNotContain(s.Drive.Received, c => c == 0x0F);
            }
        }

        [Fact]
        public void RefusedWhileMechanicalAnalysisIsOpen()
        {
            using (Session s = new Session())
            {
                // The tool opens with no answer queued, so it shows no dialog. The OK then answers
                // the refusal message from Software Reset.
                s.Menu("frequencyResponseToolStripMenuItem");
                s.Answer("OK");
                s.Menu("softwareResetToolStripMenuItem");
                Assert.Equal("Mechanical Analysis Program is openning.\r\nPlease stop Mechanical Analysis Program and open Software Reset again", s.Messages[0]);
            }
        }
    }
}
