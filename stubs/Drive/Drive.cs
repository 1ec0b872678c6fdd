// Stand-in for the EtherCAT AC servo drive, which is a device. It opens a pseudo-terminal, prints
// the path of its serial end, and serves the drive's serial protocol there:
// binary requests "cmd, sub, len, data, checksum" in, one text reply line per request out. Replies
// are computed from a plain motor model and from what it was sent. Mono's SerialPort opens the
// pseudo-terminal with the help of ../ptyshim (LD_PRELOAD).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace DriveStandIn
{
    public class Drive : IDisposable
    {
        const int UnitsPerRevolution = 10000;   // reference units of one motor revolution
        const int MAX_SPEED = 4, RATED_SPEED = 3;   // motor parameter indexes

        public readonly string PortName;
        public readonly int[] DriverParameters = { 1, 1, 1, 1, 1, 1, 100000, 40, 40, 20, 100 };
        public readonly int[] MotorParameters = { 5, 28, 84, 3000, 6000, 45, 26, 1048576 };
        public long OperatingTimeOffset;        // ms the drive had run before this start
        public int Inputs = 0;
        public int EtherCATState = 1;           // 1 INIT: no EtherCAT master here
        public int ElectricalAngleOffset = 72;
        public string Model = "ECAT-SERVO-STANDIN", SerialNumber = "SN-000001", FirmwareVersion = "1.00", HardwareVersion = "A1";
        public byte[] McuImage = new byte[0];
        public byte[] LogicImage = new byte[0];
        readonly List<byte> received = new List<byte>();

        readonly int master, slave;
        readonly Thread reader;
        readonly Stopwatch clock = Stopwatch.StartNew();
        readonly object sync = new object();
        double lastUpdate;

        // Motor model: mode 0 stopped, 1 manual jog, 2 program jog, 3 torque control.
        int mode;
        double speedRef, speed, torque, cmdPos, actPos;
        double programOrigin, programDistance, programSpeed;
        int programMovesLeft;
        int alarm;
        int[] alarmMonitor = new int[12];
        readonly List<int[]> history = new List<int[]>();
        IEnumerator<string> measurement;

        // Firmware update state.
        byte[] mcuBlock = new byte[0];
        byte[] pageBuffer = new byte[264];
        int pageLength;
        double eraseStart = double.NaN;

        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] static extern int read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern int write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);

        public Drive()
        {
            const int O_RDWR = 2, O_NOCTTY = 0x100;
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
            {
                throw new InvalidOperationException("cannot open a pseudo-terminal");
            }
            PortName = Marshal.PtrToStringAnsi(ptsname(master));
            // The drive keeps the serial end open itself, raw, so the port survives the program's
            // Close and Open.
            slave = open(PortName, O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            tcgetattr(slave, termios);
            cfmakeraw(termios);
            tcsetattr(slave, 0, termios);
            reader = new Thread(Serve) { IsBackground = true };
            reader.Start();
        }

        public static void Main(string[] args)
        {
            Drive drive = new Drive();
            Console.WriteLine(drive.PortName);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Dispose()
        {
            close(slave);
            close(master);
        }

        public int Alarm
        {
            get { lock (sync) return alarm; }
        }

        // The command codes of the requests received so far, in order.
        public List<byte> Received
        {
            get { lock (sync) return received.ToList(); }
        }

        public List<int[]> History
        {
            get { lock (sync) return history.ToList(); }
        }

        void Serve()
        {
            byte[] chunk = new byte[1024];
            List<byte> pending = new List<byte>();
            while (true)
            {
                int n = read(master, chunk, (IntPtr)chunk.Length);
                if (n <= 0)
                {
                    if (Marshal.GetLastWin32Error() == 4 /* EINTR */) continue;
                    return;
                }
                pending.AddRange(chunk.Take(n));
                // A frame is cmd, sub, len, len data bytes and the checksum.
                while (pending.Count >= 4 && pending.Count >= pending[2] + 4)
                {
                    byte[] frame = pending.Take(pending[2] + 4).ToArray();
                    pending.RemoveRange(0, frame.Length);
                    string reply;
                    lock (sync)
                    {
                        received.Add(frame[0]);
                        reply = Handle(frame);
                    }
                    byte[] line = Encoding.ASCII.GetBytes(reply + "\n");
                    write(master, line, (IntPtr)line.Length);
                }
            }
        }

        /// <summary>
        /// "ACK,cmd,sub,count,data...,checksum", the checksum being the low byte of the sum of the
        /// fields from cmd to the last data field.
        /// </summary>
        static string Ack(int cmd, int sub, params long[] data)
        {
            long sum = cmd + sub + data.Length + data.Sum();
            return "ACK," + cmd + "," + sub + "," + data.Length + (data.Length > 0 ? "," + string.Join(",", data) : "") + "," + (sum & 0xFF);
        }

        static int BigEndian(byte[] frame, int start, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                value = (value << 8) | frame[start + i];
            }
            return value;
        }

        static byte[] Store(byte[] image, int offset, byte[] data)
        {
            if (image.Length < offset + data.Length)
            {
                Array.Resize(ref image, offset + data.Length);
            }
            Array.Copy(data, 0, image, offset, data.Length);
            return image;
        }

        string Handle(byte[] f)
        {
            int cmd = f[0], sub = f[1], len = f[2];
            int sum = 0;
            for (int i = 0; i < len + 3; i++)
            {
                sum += f[i];
            }
            if ((sum & 0xFF) != f[len + 3])
            {
                return "NAK," + cmd + ",0,0," + cmd;
            }
            // While a measurement runs, a monitor poll leaves the model to the trace blocks, which
            // step it themselves over the time since the last block.
            if (cmd != 0x03 || measurement == null)
            {
                Advance();
            }
            switch (cmd)
            {
                case 0x01:
                    (sub == 1 ? DriverParameters : MotorParameters)[f[3]] = BigEndian(f, 4, 4);
                    return Ack(1, sub, f[3], BigEndian(f, 4, 4));
                case 0x02:
                    int[] set = sub == 1 ? DriverParameters : MotorParameters;
                    return Ack(2, sub, Enumerable.Range(0, Math.Min(f[3], set.Length)).SelectMany(i => new long[] { i, set[i] }).ToArray());
                case 0x03:
                    if (measurement != null && measurement.MoveNext())
                    {
                        return measurement.Current;
                    }
                    measurement = null;
                    return Ack(3, 0, Monitor());
                case 0x04:
                    measurement = sub == 1 ? TraceBlocks() : null;
                    return Ack(4, 0);
                case 0x05:
                    Jog(f);
                    return Ack(5, sub);
                case 0x07:
                    return Ack(7, 4, ElectricalAngleOffset);
                case 0x08:
                    return Alarms(sub);
                case 0x09:
                    return "ACK,9,0,4," + string.Join(",", Model, SerialNumber, FirmwareVersion, HardwareVersion) + ",9";
                case 0x0A:
                    bool inPosition = InPosition();
                    return Ack(10, 1, Inputs, (alarm == 0 ? 1 : 2) | (inPosition ? 4 : 0) | (mode != 0 ? 8 : 0));
                case 0x0B:
                    mode = sub == 1 ? 3 : 0;
                    torque = sub == 1 ? (short)BigEndian(f, 3, 2) : 0;
                    speed = sub == 1 ? speed : 0;
                    speedRef = 0;
                    return Ack(11, sub);
                case 0x0C:
                    measurement = sub == 0 ? null : BandwidthBlocks(sub, f[3]);
                    return Ack(12, 0);
                case 0x0D:
                    return FirmwareUpdate(sub, f);
                case 0x0E:
                    measurement = sub == 1 ? ResonanceBlocks(f[3]) : null;
                    return Ack(14, 0);
                case 0x0F:
                    Thread.Sleep(500);      // the restart takes a while; the reply comes after it
                    mode = 0;
                    speed = speedRef = torque = 0;
                    alarm = 0;
                    measurement = null;
                    return Ack(15, 1);
            }
            return "NAK," + cmd + ",0,0," + cmd;
        }

        double Elapsed()
        {
            double now = clock.Elapsed.TotalSeconds;
            double dt = now - lastUpdate;
            lastUpdate = now;
            return dt;
        }

        void Advance()
        {
            Step(Elapsed());
        }

        bool InPosition()
        {
            return mode == 0 || (mode == 2 && speed == 0);
        }

        /// <summary>
        /// Moves the motor model on by dt seconds.
        /// </summary>
        void Step(double dt)
        {
            if (mode == 1)
            {
                speed = speedRef;
                cmdPos += speed / 60 * UnitsPerRevolution * dt;
            }
            else if (mode == 2)
            {
                double target = programMovesLeft % 2 == 0 ? programOrigin + programDistance : programOrigin;
                double move = programSpeed / 60 * UnitsPerRevolution * dt;
                speed = speedRef = target > cmdPos ? programSpeed : -programSpeed;
                if (Math.Abs(target - cmdPos) <= move)
                {
                    cmdPos = target;
                    if (--programMovesLeft == 0)
                    {
                        mode = 0;
                    }
                }
                else
                {
                    cmdPos += Math.Sign(target - cmdPos) * move;
                }
            }
            else if (mode == 3)
            {
                // 100 % torque accelerates the motor by 30000 RPM/s, up to the rated speed.
                int rated = MotorParameters[RATED_SPEED];
                speed = Math.Max(-rated, Math.Min(rated, speed + torque / 1000 * 30000 * dt));
                cmdPos += speed / 60 * UnitsPerRevolution * dt;
            }
            if (mode == 0)
            {
                speed = speedRef = 0;
                torque = 0;
            }
            else if (mode != 3)
            {
                torque = Math.Sign(speed) * 50;      // friction, 5 %
            }
            actPos = cmdPos;
        }

        long OperatingTime()
        {
            return OperatingTimeOffset + (long)clock.Elapsed.TotalMilliseconds;
        }

        long[] Monitor()
        {
            double power = Math.Abs(torque) / 1000 * 1.27 * Math.Abs(speed) * 2 * Math.PI / 60;
            return new long[] { 310, 35, (long)Math.Round(speedRef), (long)Math.Round(speed), (long)Math.Round(cmdPos), (long)Math.Round(actPos),
                (long)Math.Round(torque), (long)Math.Round(power), OperatingTime(), EtherCATState, 1, mode != 0 ? 1 : 0, mode != 0 ? 0 : 1,
                speed > 0 ? 1 : speed < 0 ? 2 : 0, InPosition() ? 1 : 0, alarm };
        }

        void Jog(byte[] f)
        {
            mode = 0;
            if (f[1] == 1)
            {
                mode = 1;
                speedRef = (f[3] == 0 ? 1 : -1) * BigEndian(f, 4, 2);
            }
            else if (f[1] == 2)
            {
                programOrigin = cmdPos;
                programDistance = BigEndian(f, 3, 4);
                programSpeed = BigEndian(f, 7, 2);
                programMovesLeft = 2 * f[9];
                mode = programMovesLeft > 0 ? 2 : 0;
            }
            Step(0);
            if (Math.Abs(speedRef) > MotorParameters[MAX_SPEED])
            {
                Raise(0xFF09);
            }
        }

        /// <summary>
        /// Keeps the monitor at this moment, stops the motor and enters the alarm into the history.
        /// </summary>
        public void RaiseAlarm(int code)
        {
            lock (sync)
            {
                Raise(code);
            }
        }

        void Raise(int code)
        {
            alarm = code;
            alarmMonitor = new int[] { (int)OperatingTime(), (int)torque, (int)speed, (int)speedRef, (int)(cmdPos - actPos), (int)actPos, 310, 35, 0, 0, 0, 0 };
            history.Insert(0, new[] { code, (int)OperatingTime() });
            if (history.Count > 10)
            {
                history.RemoveAt(10);
            }
            mode = 0;
            Step(0);
        }

        string Alarms(int sub)
        {
            switch (sub)
            {
                case 0:
                case 2:
                    alarm = 0;
                    return Ack(8, sub);
                case 1:
                    return Ack(8, 1, alarmMonitor.Select(v => (long)v).ToArray());
                case 4:
                    history.Clear();
                    return Ack(8, 4);
                default:
                    long[] pairs = new long[20];
                    for (int i = 0; i < history.Count; i++)
                    {
                        pairs[2 * i] = history[i][0];
                        pairs[2 * i + 1] = history[i][1];
                    }
                    return Ack(8, sub, pairs);
            }
        }

        /// <summary>
        /// Ten samples of motor speed (RPM) and torque reference (0.1 %) a block, taken evenly over
        /// the time since the last request.
        /// </summary>
        IEnumerator<string> TraceBlocks()
        {
            for (int index = 0; ; index += 10)
            {
                double dt = Elapsed() / 10;
                long[] data = new long[21];
                data[0] = index;
                for (int i = 0; i < 10; i++)
                {
                    Step(dt);
                    data[2 * i + 1] = (long)Math.Round(speed);
                    data[2 * i + 2] = (long)Math.Round(torque);
                }
                yield return Ack(4, 1, data);
            }
        }

        /// <summary>
        /// A second-order loop with natural frequency fn and damping 0.3, measured at the sweep's
        /// log-spaced frequencies (current loop: 100 from 10 to 4000 Hz, speed loop: 50 from 10 to
        /// 1000 Hz) with an input of the amplitude sent; five interleaved re/im slots a block.
        /// </summary>
        IEnumerator<string> BandwidthBlocks(int type, int amplitude)
        {
            int points = type == 1 ? 100 : 50;
            double top = type == 1 ? 4000 : 1000, fn = type == 1 ? 800 : 150, zeta = 0.3;
            long[] input = new long[2 * points], output = new long[2 * points];
            for (int k = 0; k < points; k++)
            {
                double r = 10 * Math.Pow(top / 10, (double)k / (points - 1)) / fn;
                double dre = 1 - r * r, dim = 2 * zeta * r, den = dre * dre + dim * dim;
                double inRe = amplitude * 100;
                input[2 * k] = (long)inRe;
                output[2 * k] = (long)Math.Round(inRe * dre / den);
                output[2 * k + 1] = (long)Math.Round(-inRe * dim / den);
            }
            for (int index = 0; index < 2 * points; index += 5)
            {
                long[] data = new long[11];
                data[0] = index;
                for (int i = 0; i < 5; i++)
                {
                    data[2 * i + 1] = input[index + i];
                    data[2 * i + 2] = output[index + i];
                }
                yield return Ack(12, type, data);
            }
        }

        /// <summary>
        /// Motor speed of a mechanism with one resonance (250 Hz, damping 0.05) driven by a
        /// pseudo-random torque of the given amplitude, sampled at 2000 Hz: 200 samples, ten a block.
        /// </summary>
        IEnumerator<string> ResonanceBlocks(int amplitude)
        {
            const int samples = 200, warmUp = 200, subSteps = 20;
            double w = 2 * Math.PI * 250, zeta = 0.05, h = 1.0 / 2000 / subSteps;
            double x = 0, v = 0;
            Random random = new Random(amplitude);
            long[] speeds = new long[samples];
            for (int n = 0; n < warmUp + samples; n++)
            {
                double u = (random.Next(2) * 2 - 1) * amplitude * 1000.0;
                for (int s = 0; s < subSteps; s++)
                {
                    v += (u - 2 * zeta * w * v - w * w * x) * h;
                    x += v * h;
                }
                if (n >= warmUp)
                {
                    speeds[n - warmUp] = (long)Math.Round(v);
                }
            }
            for (int index = 0; index < samples; index += 10)
            {
                yield return Ack(14, 1, new[] { (long)index }.Concat(speeds.Skip(index).Take(10)).ToArray());
            }
        }

        string FirmwareUpdate(int step, byte[] f)
        {
            switch (step)
            {
                case 3:
                case 4:
                    if (step == 4)
                    {
                        McuImage = new byte[0];
                    }
                    return Ack(13, step, 1);
                case 5:
                    mcuBlock = f.Skip(4).Take(f[3]).ToArray();
                    return Ack(13, 5, mcuBlock.Length);
                case 6:
                    McuImage = Store(McuImage, BigEndian(f, 3, 4), mcuBlock);
                    return Ack(13, 6, BigEndian(f, 3, 4));
                case 9:
                    eraseStart = clock.Elapsed.TotalMilliseconds;
                    LogicImage = new byte[0];
                    return Ack(13, 9);
                case 10:
                    long elapsed = (long)(clock.Elapsed.TotalMilliseconds - eraseStart);
                    return Ack(13, 10, elapsed >= 1500 ? 1 : 0, elapsed);
                case 11:
                    Array.Copy(f, 5, pageBuffer, f[3], f[4]);
                    pageLength = Math.Max(pageLength, f[3] + f[4]);
                    return Ack(13, 11, f[3] + f[4] >= 264 ? 1 : 0);
                case 12:
                    LogicImage = Store(LogicImage, 264 * BigEndian(f, 3, 2), pageBuffer.Take(pageLength).ToArray());
                    pageLength = 0;
                    return Ack(13, 12, BigEndian(f, 3, 2));
            }
            return Ack(13, step);
        }
    }
}
