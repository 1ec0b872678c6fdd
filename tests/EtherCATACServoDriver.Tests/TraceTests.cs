/*
 * Checks the Trace window against a running jog, and the statistics dialog built from the samples
 * Trace collected. Both tests start a forward jog at 500 RPM and open Trace from the menu. They
 * click btnTraceStart once to start sampling and once to stop it, and in between they wait on the
 * chart points or on the static Trace.MotorSpeed list. The first test reads the chart series
 * directly. The second reads the statistics grid through an OnDialog handler and checks that the
 * statistics menu item is enabled only while Trace is open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace EtherCATACServoDriver.Tests
{
    public class TraceTests
    {
        [Fact]
        public void TraceOfAJogPlotsSpeedAndTorqueUntilStopped()
        {
            using (Session s = new Session())
            {
                s.Answer("OK");
                s.Menu("jogManualToolStripMenuItem");
                JogManual jog = s.Tool<JogManual>("fJogManual");
                Session.Click(jog, "btnForward");
                // Speed 500 is awaited before tracing, so every plotted sample is taken at steady
                // speed.
                s.Until(() => s.Speed() == 500);

                s.Menu("traceToolStripMenuItem1");
                Trace trace = s.Tool<Trace>("fTrace");
                Chart chart = Session.Field<Chart>(trace, "TraceChart");
                Session.Click(trace, "btnTraceStart");
                s.Until(() => chart.Series[0].Points.Count >= 30);
                // A second click on the same button stops sampling, and its caption goes back to
                // Start.
                Session.Click(trace, "btnTraceStart");
                Assert.Equal("Start", Session.Field<Button>(trace, "btnTraceStart").Text);
                // Series 0 holds speed and series 1 torque, and the torque check compares to three
                // decimal places.
                Assert.All(chart.Series[0].Points, p => Assert.Equal(500, p.YValues[0]));
                Assert.All(chart.Series[1].Points, p => Assert.Equal(5.0, p.YValues[0], 3));

                // The count is taken, the motion monitor is read to show polling still runs, and
                // the count is checked again to show the stopped trace added no points.
                int count = chart.Series[0].Points.Count;
                Assert.Equal("310", s.Monitor("GView_MotionMonitor", 0).ToString());
                Assert.Equal(count, chart.Series[0].Points.Count);
            }
        }

        [Fact]
        public void StatisticsOfTheTracedSamplesOnlyWhileTraceIsOpen()
        {
            using (Session s = new Session())
            {
                ToolStripMenuItem statistics = s.Tool<ToolStripMenuItem>("analyzeStatisticsToolStripMenuItem");
                Assert.False(statistics.Enabled);
                s.Answer("OK");
                s.Menu("jogManualToolStripMenuItem");
                JogManual jog = s.Tool<JogManual>("fJogManual");
                Session.Click(jog, "btnForward");
                s.Until(() => s.Speed() == 500);

                s.Menu("traceToolStripMenuItem1");
                Assert.True(statistics.Enabled);
                Trace trace = s.Tool<Trace>("fTrace");
                Session.Click(trace, "btnTraceStart");
                // Trace.MotorSpeed is static, so it is read without the form, and 20 forward
                // samples are collected before reversing.
                s.Until(() => Trace.MotorSpeed.Count >= 20);
                Session.Click(jog, "btnReverse");
                // Waiting for at least 20 samples at -500 as well gives the statistics both a 500
                // maximum and a -500 minimum.
                s.Until(() => Trace.MotorSpeed.Last() == -500 && Trace.MotorSpeed.Count(v => v == -500) >= 20);
                Session.Click(trace, "btnTraceStart");
                s.Pump(300);

                object[] speed = null, torque = null;
                // The handler is registered before the menu click that opens the statistics
                // dialog. It copies both grid rows as plain objects and then closes the form.
                s.OnDialog(f =>
                {
                    DataGridView grid = Session.Field<DataGridView>(f, "GView_Statistics");
                    speed = grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray();
                    torque = grid.Rows[1].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray();
                    f.Close();
                });
                s.Menu("analyzeStatisticsToolStripMenuItem");
                // The expected average is computed from the same samples and rounded to 2 places;
                // for example, 20 samples at 500 and 25 at -500 give -2500 / 45, which rounds to
                // -55.56.
                double average = Math.Round(Trace.MotorSpeed.Average(), 2);
                Assert.Equal(new object[] { "Motor Speed (RPM)", 500.0, -500.0, average, 500.0 }, speed);
                // For torque the label cell is skipped, and the values are compared to two decimal
                // places.
                Assert.Equal(5.0, (double)torque[1], 2);
                Assert.Equal(-5.0, (double)torque[2], 2);
                Assert.Equal(5.0, (double)torque[4], 2);
                // A mean other than 500 proves that both directions were sampled.
                Assert.NotEqual(500.0, average);

                // After Trace is closed and pending messages are pumped, the statistics item must
                // be disabled again.
                trace.Close();
                s.Pump(100);
                Assert.False(statistics.Enabled);
            }
        }
    }
}
