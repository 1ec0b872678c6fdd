/*
 * Tests two read-only windows. Product Information shows the drive's model, serial number,
 * firmware and hardware versions. IO Signal has pin rows that follow the drive's inputs, jog
 * motion and alarms.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace EtherCATACServoDriver.Tests
{
    public class ProductInformationTests
    {
        [Fact]
        public void ShowsTheDrivesFourFields()
        {
            using (Session s = new Session(setup: d => { d.Model = "SV-200"; d.SerialNumber = "S123"; d.FirmwareVersion = "2.5"; d.HardwareVersion = "B3"; }))
            {
                s.Menu("productInformationToolStripMenuItem");
                Product_Information info = s.Tool<Product_Information>("fProductInfo");
                s.Until(() => Session.Field<TextBox>(info, "txtModel").Text == "SV-200");
                Assert.Equal("S123", Session.Field<TextBox>(info, "txtSerialNumber").Text);
                Assert.Equal("2.5", Session.Field<TextBox>(info, "txtFwVersion").Text);
                Assert.Equal("B3", Session.Field<TextBox>(info, "txtHwVersion").Text);
                // Once the fields are filled, the request flag must be back to false.
                Assert.False(MainForm.RequestDriverInfo);
            }
        }

        [Fact]
        public void IOSignalsFollowTheDrivesState()
        {
            // Inputs 0x05 has bits 0 and 2 set, matching rows 0 to 3 reading ON, OFF, ON, OFF.
            using (Session s = new Session(setup: d => d.Inputs = 0x05))
            {
                s.Menu("iOSignalAllocationToolStripMenuItem");
                DataGridView io = Session.Field<DataGridView>(s.Tool<IO_Signal>("fIOSignal"), "GView_IOSignal");
                Func<int, object> pin = row => io.Rows[row].Cells[2].Value;
                // Row 8 turning ON marks the first reply, and by then rows 9 to 11 must read OFF,
                // ON, OFF.
                s.Until(() => "ON".Equals(pin(8)));
                Assert.Equal(new object[] { "ON", "OFF", "ON", "OFF" }, new[] { pin(0), pin(1), pin(2), pin(3) });
                Assert.Equal(new object[] { "OFF", "ON", "OFF" }, new[] { pin(9), pin(10), pin(11) });

                s.Answer("OK");
                s.Menu("jogManualToolStripMenuItem");
                // A forward jog must turn row 11 on and row 10 off. A later alarm turns row 9 on
                // and rows 8 and 11 off.
                Session.Click(s.Tool<JogManual>("fJogManual"), "btnForward");
                s.Until(() => "ON".Equals(pin(11)) && "OFF".Equals(pin(10)));

                s.Drive.RaiseAlarm(0xFF05);
                s.Until(() => "ON".Equals(pin(9)) && "OFF".Equals(pin(8)) && "OFF".Equals(pin(11)));
            }
        }
    }
}
