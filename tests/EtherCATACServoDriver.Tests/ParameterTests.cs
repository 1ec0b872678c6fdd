/*
 * Tests the Parameter window. It must show the driver and motor values MainForm read at start-up.
 * Write sends edited values to the drive and reads them back. A cell that is not a number stops
 * the whole write with a message.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EtherCATACServoDriver.Tests
{
    public class ParameterTests
    {
        [Fact]
        public void ShowsTheValuesReadAtStartUp()
        {
            // The driver grid has 11 rows. Row 8, SPEED_LOOP_GAIN, must show the 55 placed on the
            // drive before start-up.
            using (Session s = new Session(setup: d => d.DriverParameters[8] = 55))
            {
                s.Menu("parameterToolStripMenuItem");
                Parameter parameter = s.Tool<Parameter>("fParameter");
                DataGridView driver = Session.Field<DataGridView>(parameter, "GView_DriverParameter");
                Assert.Equal(11, driver.Rows.Count);
                Assert.Equal("SPEED_LOOP_GAIN", driver.Rows[8].Cells[1].Value);
                Assert.Equal("55", driver.Rows[8].Cells[2].Value.ToString());
                DataGridView motor = Session.Field<DataGridView>(parameter, "GView_MotorParameter");
                Assert.Equal("MAX_SPEED", motor.Rows[4].Cells[1].Value);
                Assert.Equal("6000", motor.Rows[4].Cells[2].Value.ToString());
            }
        }

        [Fact]
        public void WriteSendsOnlyChangedValuesAndReadsThemBack()
        {
            using (Session s = new Session())
            {
                s.Menu("parameterToolStripMenuItem");
                Parameter parameter = s.Tool<Parameter>("fParameter");
                // The values are assigned to the cells, then the test waits until MainForm's Prev
                // copies hold the new values, showing they were read back from the drive.
                Session.Field<DataGridView>(parameter, "GView_DriverParameter").Rows[8].Cells[2].Value = "60";
                Session.Field<DataGridView>(parameter, "GView_MotorParameter").Rows[3].Cells[2].Value = "2500";
                Session.Click(parameter, "btnWrite");
                s.Until(() => MainForm.PrevDriverParameter[8] == 60 && MainForm.PrevMotorParameter[3] == 2500);
                Assert.Equal(60, s.Drive.DriverParameters[8]);
                Assert.Equal(2500, s.Drive.MotorParameters[3]);
                // Exactly two entries equal to 0x01 must reach the drive for the two edited cells,
                // and an untouched parameter such as 7 keeps 40.
                Assert.Equal(2, s.Drive.Received.Count(c => c == 0x01));
                Assert.Equal(40, s.Drive.DriverParameters[7]);
            }
        }

        [Fact]
        public void WriteRefusesAValueThatIsNotANumberAndSendsNothing()
        {
            using (Session s = new Session())
            {
                s.Menu("parameterToolStripMenuItem");
                Parameter parameter = s.Tool<Parameter>("fParameter");
                DataGridView driver = Session.Field<DataGridView>(parameter, "GView_DriverParameter");
                // A valid motor edit is made alongside the bad one, so the test shows the bad cell
                // blocks the entire write: motor 3 stays 3000 and no 0x01 is sent.
                Session.Field<DataGridView>(parameter, "GView_MotorParameter").Rows[3].Cells[2].Value = "2500";
                // "abc" is typed into the cell's editor while the cell is in edit mode, as a user
                // would, instead of being assigned to Value.
                driver.CurrentCell = driver.Rows[8].Cells[2];
                driver.BeginEdit(true);
                driver.EditingControl.Text = "abc";
                s.Answer("OK");
                Session.Click(parameter, "btnWrite");
                s.Pump(500);
                Assert.Equal(new[] { "Parameter values must be numbers." }, s.Messages);
                Assert.DoesNotContain(s.Drive.Received, c => c == 0x01);
                Assert.Equal(3000, s.Drive.MotorParameters[3]);
            }
        }
    }
}
