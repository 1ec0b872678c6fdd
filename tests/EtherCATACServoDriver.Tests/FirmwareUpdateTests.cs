using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EtherCATACServoDriver.Tests
{
    public class FirmwareUpdateTests
    {
        /// <summary>
        /// A programming file in the layout btnBrowser_Click reads; each checksum is the two's
        /// complement of its image's byte sum, plus checksumError.
        /// </summary>
        static string ProgrammingFile(byte[] mcu, byte[] logic, string kind = "ECAT AC Servo Driver Programming File", int checksumError = 0)
        {
            // The checksum wraps to one byte so that image sum plus checksum is 0 mod 256. For
            // example, bytes 0x10 and 0x20 sum to 0x30 and give "D0"; a checksumError of 1 gives
            // "D1".
            Func<byte[], string> checksum = image => ((byte)(-image.Sum(b => b) + checksumError)).ToString("X2");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".spf");
            // Sizes are unpadded hex, for example 300 bytes gives "Size:12C". Data is hex with the
            // dashes removed.
            File.WriteAllLines(file, new[] {
                "FileType:" + kind, "Version:2.01", "MCU",
                "Size:" + mcu.Length.ToString("X"), BitConverter.ToString(mcu).Replace("-", ""), "Checksum:" + checksum(mcu),
                "PAL",
                "Size:" + logic.Length.ToString("X"), BitConverter.ToString(logic).Replace("-", ""), "Checksum:" + checksum(logic) });
            return file;
        }

        /// <summary>
        /// Seeded, so a failing run can be reproduced byte for byte.
        /// </summary>
        static byte[] Image(int length, int seed)
        {
            byte[] image = new byte[length];
            new Random(seed).NextBytes(image);
            return image;
        }

        [Fact]
        public void DownloadWritesBothImagesToTheDrive()
        {
            byte[] mcu = Image(300, 1), logic = Image(528, 2);
            string file = ProgrammingFile(mcu, logic);
            using (Session s = new Session())
            {
                // Read inside the callback while the dialog is still open, and asserted only after
                // the menu call returns.
                string version = null, status = null;
                bool download = false;
                s.OnDialog(f =>
                {
                    s.ChooseFile(file);
                    Session.Click(f, "btnBrowser");
                    version = Session.Field<TextBox>(f, "txtFwVersion").Text;
                    download = Session.Field<Button>(f, "btnStartUpdate").Enabled;
                    Session.Click(f, "btnStartUpdate");
                    Label label = Session.Field<Label>(f, "lbUpdateStatus");
                    s.Until(() => label.Text == "Firmware Update successfully, Please reboot the drive", 60);
                    status = label.Text + " " + Session.Field<Label>(f, "lbUpdatePercent").Text;
                    Session.Click(f, "btnFinish");
                });
                s.Menu("firmwareUpdateToolStripMenuItem1");
                Assert.Equal("2.01", version);
                Assert.True(download);
                // The success text and "100%" must both be showing at the end.
                Assert.Equal("Firmware Update successfully, Please reboot the drive 100%", status);
                Assert.Equal(mcu, s.Drive.McuImage);
                Assert.Equal(logic, s.Drive.LogicImage);
                // Closing the dialog clears the update flag, and the monitor grid shows the polled
                // value again.
                Assert.False(MainForm.ExecuteFWUpdate);
                Assert.Equal("310", s.Monitor("GView_MotionMonitor", 0).ToString());
            }
            File.Delete(file);
        }

        /// <summary>
        /// Loads a programming file, presses Download, runs meddle on the dialog while the update
        /// runs, waits for it to succeed and checks that the drive holds both images whole.
        /// </summary>
        static void DownloadWhole(int seed, Action<Session, Firmware_Update, Label> meddle)
        {
            // Consecutive seeds make the two images differ, so a swapped or mixed write would fail
            // the comparison.
            byte[] mcu = Image(300, seed), logic = Image(528, seed + 1);
            string file = ProgrammingFile(mcu, logic);
            using (Session s = new Session())
            {
                s.OnDialog(f =>
                {
                    s.ChooseFile(file);
                    Session.Click(f, "btnBrowser");
                    Session.Click(f, "btnStartUpdate");
                    Label label = Session.Field<Label>(f, "lbUpdateStatus");
                    meddle(s, (Firmware_Update)f, label);
                    s.Until(() => label.Text == "Firmware Update successfully, Please reboot the drive", 60);
                    Session.Click(f, "btnFinish");
                });
                s.Menu("firmwareUpdateToolStripMenuItem1");
                Assert.Equal(mcu, s.Drive.McuImage);
                Assert.Equal(logic, s.Drive.LogicImage);
            }
            File.Delete(file);
        }

        [Fact]
        public void ARepeatedReplyCountsOnce()
        {
            // Every reply is handled twice, as when the timer re-sends a request before its reply
            // has arrived and the drive answers both; the first tick has not run yet.
            DownloadWhole(3, (s, update, label) => update.GMessage += update.GMessage);
        }

        [Fact]
        public void DownloadAgainAfterALostPortStartsOver()
        {
            // The port is lost part way through the logic image. Pressing Download again must
            // still leave both images whole on the drive, so the second attempt starts over.
            DownloadWhole(5, (s, update, label) =>
            {
                s.Until(() => s.Drive.LogicImage.Length > 0, 60);
                // The lost port is expected to raise two message boxes; both are answered in
                // advance.
                s.Answer("OK");
                s.Answer("OK");
                SerialPortComunicator.SerialPort.Close();
                s.Until(() => label.Text == "Firmware Update Error");
                // Download is pressed again only once the port is open.
                s.Until(() => SerialPortComunicator.SerialPort.IsOpen);
                Session.Click(update, "btnStartUpdate");
            });
        }

        [Fact]
        public void AFileOfAnotherKindOrWithABadChecksumIsRefused()
        {
            // The good file is loaded first, so the refusals must clear the version and disable
            // Download, not merely leave them unset.
            string good = ProgrammingFile(Image(10, 1), Image(10, 2));
            string other = ProgrammingFile(Image(10, 3), Image(10, 4), "Some Other Device File");
            string corrupt = ProgrammingFile(Image(10, 3), Image(10, 4), checksumError: 1);
            using (Session s = new Session())
            {
                string log = null, version = null;
                bool download = true, polling = true;
                s.OnDialog(f =>
                {
                    // The update flag is set while the dialog is open.
                    polling = MainForm.ExecuteFWUpdate;
                    s.ChooseFile(good);
                    Session.Click(f, "btnBrowser");
                    s.ChooseFile(other);
                    // Only the incompatible file raises a message box. The checksum error appears
                    // only in the status log.
                    s.Answer("OK");
                    Session.Click(f, "btnBrowser");
                    s.ChooseFile(corrupt);
                    Session.Click(f, "btnBrowser");
                    log = Session.Field<RichTextBox>(f, "rtbxStatus").Text;
                    version = Session.Field<TextBox>(f, "txtFwVersion").Text;
                    download = Session.Field<Button>(f, "btnStartUpdate").Enabled;
                    f.Close();
                });
                s.Menu("firmwareUpdateToolStripMenuItem1");
                Assert.True(polling);
                Assert.Equal("Programing File is not compatible", s.Messages[0]);
                // The log shows the earlier successful load followed by the checksum error.
                Assert.EndsWith("successfully\r\n-> Firmware Checksum Error", log);
                Assert.Equal("", version);
                Assert.False(download);
                Assert.False(MainForm.ExecuteFWUpdate);
                Assert.Equal("310", s.Monitor("GView_MotionMonitor", 0).ToString());
            }
            File.Delete(good);
            File.Delete(other);
            File.Delete(corrupt);
        }
    }
}
