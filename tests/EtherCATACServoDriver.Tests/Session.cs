using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DriveStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EtherCATACServoDriver.Tests
{
    /// <summary>
    /// One run of the configurator against a fresh drive stand-in: the main window is started as
    /// Program does, its events are pumped on the test's thread, and modal dialogs are answered by
    /// the responders a test queues (Answer, OpenFile, SaveFile); each message box text is kept.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public readonly Drive Drive = new Drive();
        public MainForm Main;
        public readonly List<string> Messages = new List<string>();
        readonly Queue<Action<Form>> responders = new Queue<Action<Form>>();
        readonly HashSet<Form> answered = new HashSet<Form>();
        readonly System.Windows.Forms.Timer dialogs = new System.Windows.Forms.Timer { Interval = 50 };

        static Session()
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
        }

        /// <summary>
        /// Starts the main window; answers are the captions to click on the dialogs it shows while
        /// it starts.
        /// </summary>
        public Session(bool connect = true, Action<Drive> setup = null, params string[] answers)
        {
            MainForm.RequestDriverInfo = MainForm.bGetCommutation = MainForm.ExecuteFWUpdate = false;
            MainForm.bDriverParametersIsRead = MainForm.bMotorParameterIsRead = false;
            MainForm.bEnableSwReset = MainForm.bErrorQuery = false;
            MainForm.ErrorCode = 0;
            MainForm.EtherCATStm = 0;
            if (setup != null)
            {
                setup(Drive);
            }
            Plug(connect);
            SerialPortComunicator.SerialPort = new SerialPort();
            foreach (string caption in answers)
            {
                Answer(caption);
            }
            dialogs.Tick += AnswerDialogs;
            dialogs.Start();
            Main = new MainForm();
            Main.Show();
            if (connect)
            {
                WaitReady();
            }
        }

        /// <summary>
        /// Makes the drive's port visible to WMI, or hides it.
        /// </summary>
        public void Plug(bool plugged)
        {
            Environment.SetEnvironmentVariable("WIN32_SERIALPORT", plugged ? Drive.PortName + "|USB\\VID_044C&PID_5740\\0001|USB Serial Device" : "");
        }

        public void WaitReady()
        {
            Until(() => Status == "Ready" && Field<ToolStripMenuItem>(Main, "testRunToolStripMenuItem").Enabled);
        }

        public string Status
        {
            get { return Field<ToolStripStatusLabel>(Main, "toolStripStatusLabel1").Text; }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public T Tool<T>(string name)
        {
            return Field<T>(Main, name);
        }

        public void Menu(string name)
        {
            Field<ToolStripMenuItem>(Main, name).PerformClick();
            Pump(100);
        }

        public static void Click(Form form, string button)
        {
            Field<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// A real mouse click (or drag, when to is given) on the control, through the X server.
        /// </summary>
        public void Mouse(Control control, Point from, Point? to = null)
        {
            Point a = control.PointToScreen(from);
            Point b = control.PointToScreen(to ?? from);
            Process.Start("xdotool", string.Format("mousemove {0} {1} mousedown 1 mousemove {2} {3} mousemove {4} {5} mouseup 1",
                a.X, a.Y, (a.X + b.X) / 2, (a.Y + b.Y) / 2, b.X, b.Y)).WaitForExit();
            Pump(300);
        }

        public void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public void Until(Func<bool> condition, int seconds = 20)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out; messages: " + string.Join(" | ", Messages));
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// The value cell of a row of the main window's motion (or status) monitor, after ticking
        /// its Show box and waiting for the next monitor reply.
        /// </summary>
        public object Monitor(string grid, int row)
        {
            DataGridView view = Field<DataGridView>(Main, grid);
            view.Rows[row].Cells[0].Value = true;
            view.Rows[row].Cells[2].Value = "-";
            Until(() => !"-".Equals(view.Rows[row].Cells[2].Value));
            return view.Rows[row].Cells[2].Value;
        }

        public int Speed()
        {
            return Convert.ToInt32(Monitor("GView_MotionMonitor", 3));
        }

        static IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        public static void Press(Form form, string caption)
        {
            Descendants(form).OfType<Button>().First(b => b.Text.Replace("&", "") == caption).PerformClick();
        }

        /// <summary>
        /// Waits until the next monitor poll has been answered. MainForm reads one reply line at a
        /// time and drops what else is waiting, so a request whose reply matters is sent just after
        /// a poll, as it is not answered together with the next one.
        /// </summary>
        public void AfterPoll()
        {
            int count = Drive.Received.Count;
            Until(() => Drive.Received.Count > count);
            Pump(30);
        }

        // Hands the next modal dialog to the action, which must close it.
        public void OnDialog(Action<Form> action)
        {
            responders.Enqueue(action);
        }

        // Answers the next modal dialog by clicking the button with this caption.
        public void Answer(string caption)
        {
            responders.Enqueue(f => Press(f, caption));
        }

        // Answers the next modal dialog, a file dialog, with this file.
        public void ChooseFile(string path)
        {
            responders.Enqueue(f =>
            {
                Descendants(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
                Descendants(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save").PerformClick();
            });
        }

        void AnswerDialogs(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Modal || !form.Visible || answered.Contains(form))
                {
                    continue;
                }
                answered.Add(form);
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    Messages.Add((string)text.GetValue(form));
                }
                if (responders.Count == 0)
                {
                    Messages.Add("unexpected dialog " + form.Text);
                    form.Close();
                    continue;
                }
                // Run outside the tick: Mono does not fire a timer again while its tick runs, and a
                // responder may open a further dialog that the next tick must answer.
                // A responder that fails closes its dialog, so that the test ends and reports it.
                Action<Form> responder = responders.Dequeue();
                form.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        responder(form);
                    }
                    catch (Exception ex)
                    {
                        Messages.Add("unexpected dialog: its responder failed: " + ex.Message);
                        form.Close();
                    }
                }));
            }
        }

        public void Dispose()
        {
            dialogs.Stop();
            try
            {
                Main.Dispose();
            }
            finally
            {
                SerialPortComunicator.SerialPort.Close();
                Drive.Dispose();
            }
            Assert.DoesNotContain(Messages, m => m.StartsWith("unexpected dialog"));
            Assert.Empty(responders);
        }
    }
}
