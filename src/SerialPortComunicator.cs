using System;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace EtherCATACServoDriver
{
    /// <summary>
    /// Holds the one serial port that MainForm and the tool windows share with the drive.
    /// </summary>
    public static class SerialPortComunicator
    {
        public static SerialPort SerialPort = new SerialPort();

        /// <summary>
        /// Mono's SerialPort never raises DataReceived, so under Mono a background thread raises it
        /// whenever bytes are waiting, one handler call at a time, as the framework's event thread does.
        /// </summary>
        static SerialPortComunicator()
        {
            if (Type.GetType("Mono.Runtime") == null)
            {
                return;
            }
            MethodInfo raise = typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(SerialDataReceivedEventArgs) }, null);
            object args = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { SerialData.Chars }, null);
            Thread pump = new Thread(() =>
            {
                while (true)
                {
                    SerialPort port = SerialPort;
                    try
                    {
                        if (port.IsOpen && port.BytesToRead > 0)
                        {
                            raise.Invoke(port, new object[] { args });
                        }
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(2);
                }
            });
            pump.IsBackground = true;
            pump.Start();
        }
    }
}
