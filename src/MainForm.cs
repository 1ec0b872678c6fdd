/*
 * Main window of a serial configurator for a servo drive. It finds the drive's USB serial port by
 * its VID and PID, opens it, and sends every request through one shared 256-byte buffer, driven by
 * a 200 ms timer. Each tick sends at most one request: first it reads the motor parameter table,
 * then the driver parameter table, and after that it polls monitor, alarm, I/O or info data.
 * Replies arrive as comma-separated text lines on the port's worker thread and are marshalled to
 * the UI thread and checksum-checked. They are then shown in the two monitor grids or handed to
 * whichever tool window is open. Menu handlers open those tool windows, keep conflicting ones from
 * running together, and null each window's field when it closes.
 */
#region Using directive
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows.Forms;

#endregion

namespace EtherCATACServoDriver
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// References to the tool windows opened from the menus. Each is null while its window is
        /// closed: a menu handler creates it only when null, and the matching FormClosed handler
        /// sets it back to null. The null checks throughout therefore act as "is this tool open"
        /// tests, both for the exclusion rules and for routing replies in SetText.
        /// </summary>
        private JogManual       fJogManual;      
        private Trace           fTrace;         
        private JogProgram      fJogProgram;     
        private Tuning          fTuning;         
        private Parameter       fParameter;        

        private FFT                 fFFT;            
        private Software_Reset      fSReset;          
        private Firmware_Update     fFUpdate;           

        private Product_Information fProductInfo;              
        private IO_Signal           fIOSignal;             
        private Bandwidth_Evaluate  fBWEvaluate;       
        /// <summary>
        /// Created fresh for each jog request as a modal confirmation; only an OK result lets a jog
        /// window open.
        /// </summary>
        private JOGWarning          fJOGWarning;          
        private AnalyzerStatistics  fAnalyzerStatstic;          
        private Alarms              fAlarm;                 
        /// <summary>
        /// Created fresh for each software reset request; only an OK result opens the reset dialog.
        /// </summary>
        private Software_Reset_Warning fSWResetWrning;            
        private Torque_Control  fTorqueCtrl;            
        /// <summary>
        /// Replaced by a new instance on every About click.
        /// </summary>
        private About           fAbout;         

        #region Define Global Variable      

        /// <summary>
        /// While true, the polling timer sends the 0x09 product-information request on every tick,
        /// ahead of all other polling. SetText clears it when a 0x09 reply arrives, whether or not
        /// the product window is open.
        /// </summary>
        public static bool  RequestDriverInfo       = false;    
        /// <summary>
        /// While true, every polling tick sends the 0x07/0x04 request instead of the monitor
        /// request, because it is checked right after RequestDriverInfo.
        /// </summary>
        public static bool  bGetCommutation         = false;      
        /// <summary>
        /// Set by the firmware menu handler before the update dialog opens; while true the timer
        /// sends no requests.
        /// </summary>
        public static bool  ExecuteFWUpdate         = false;      
        public static bool  bJOGProgramIsOpen       = false;       
        public static int   PreAxisNo               = 0;     
        public static int   AxisNo                  = 0;    
        public static UInt32 EncoderResolution      = 0;      
        /// <summary>
        /// Gate for the timer's requests. SerialPortSendData clears it during a write and sets it
        /// true again afterwards, including after a failed write, and a successful Connect_COM_Port
        /// also sets it true.
        /// </summary>
        public static bool  EnableSendDataInTimer   = false;      
        /// <summary>
        /// Shared outgoing frame. Callers fill the first bytes, and SerialPortSendData stores the
        /// checksum at index Size, writes the frame, then refills all 256 bytes with 0xFF. A frame
        /// must therefore be built completely just before each send.
        /// </summary>
        public static byte[] Buffer                 = new byte[256];     
        /// <summary>
        /// Set by the timer after three ticks in a row with the port closed; on such a tick the
        /// timer tries to reopen the port.
        /// </summary>
        public static bool  TimeOutError            = false;     

        /// <summary>
        /// Parameter tables indexed by the parameter number carried in 0x02 replies. SetText writes
        /// each received value into both the current and the Prev array, so after a read the two
        /// start out equal.
        /// </summary>
        public static int[]     DriverParameter = new int[256];           
        public static int[]     PrevDriverParameter = new int[256];          
        public static float[]   MotorParameter = new float[48];           
        public static float[]   PrevMotorParameter = new float[48];           
        /// <summary>
        /// Set by SetText when the reply carrying a table's last index (size minus one) arrives.
        /// The timer uses these flags to move from reading motor parameters to reading driver
        /// parameters and then to normal polling. Disconnecting, or a failed reconnect, clears them
        /// so both tables are read again.
        /// </summary>
        public static bool      bDriverParametersIsRead = false;              
        public static bool      bMotorParameterIsRead = false;        

        /// <summary>
        /// True until the matching table has been read; together with tick1 these make up the
        /// start-up read sequence in timer1_Tick.
        /// </summary>
        private bool     bReadMotorParameters = true;     
        private bool     bReadDriverParameters = true;      
        /// <summary>
        /// While true, the timer sends no requests.
        /// </summary>
        public static bool     bEnableSwReset = false;         
        /// <summary>
        /// Counts consecutive ticks with the port closed; reset to 0 on every tick that finds the
        /// port open.
        /// </summary>
        int     timeOutcounter = 0;  
        /// <summary>
        /// Latest values from the 0x03 motion monitor reply. They keep their last value between
        /// replies, and the timer colours the status lamps from them even when their grid rows are
        /// hidden.
        /// </summary>
        float   Vdc;            
        float   Temperature;            
        float   CmdSpeed;           
        float   ActSpeed;           
        float   TorqueRef;          
        float   MotorPower;         
        int     Actpos;         
        int     CmdPos;         
        /// <summary>
        /// Alternation flag while the I/O window is open. A monitor request sets it, and the next
        /// tick sends the digital I/O request and clears it, so the two requests take turns.
        /// </summary>
        private bool   bGetDigitalIO;           
        private string ParamReceive;
        private byte[] ByteBuffer = new byte[4096];

        /// <summary>
        /// Drive status from the last 0x03 reply. An ErrorCode of 0 means no alarm. Any other value
        /// blocks the jog windows, turns the state label red and is forwarded to running jog
        /// windows.
        /// </summary>
        public static byte    bMotorPowerOn;           
        public static byte    bMainCircuit;                 
        public static byte    bInPosition;          
        public static byte    bDynamicBrake;     
        public static UInt16  ErrorCode;           
        /// <summary>
        /// Low nibble of the state field in the monitor reply. The values 2, 3, 4 and 8 (shown as
        /// PREOP, BOOTSTRAP, SAFE-OP and OP) disable the trial-run, tuning, download, reset and
        /// torque menus and block the analysis, bandwidth and firmware tools.
        /// </summary>
        public static UInt16  EtherCATStm;           
        /// <summary>
        /// Alarm table where row i holds the code whose low byte is i, so the timer looks a code up
        /// by ErrorCode &amp; 0xFF. Example: 0xFF0B selects row 11 and is shown as "ERROR [0xFF0B]:
        /// INSTANTANEOUS_OVERLOAD".
        /// </summary>
        public static string[,] sErrorCode =
        {
            {"0x0000", "NO_ERROR"},
            {"0xFF01", "PARAMETER_CHECKSUM_ERROR"},
            {"0xFF02", "DRIVER_INITIALIZE_FAIL"},
            {"0xFF03", "PARAMETER_SETTING_ERROR"},
            {"0xFF04", "INVALID_SERVOON_COMMAND"},
            {"0xFF05", "OVER_CURRENT"},
            {"0xFF06", "IPM_PROTECTION_FAULT"},
            {"0xFF07", "MAIN_OVER_VOLTAGE"},
            {"0xFF08", "MAIN_UNDER_VOLTAGE"},
            {"0xFF09", "MOTOR_OVERSPEED"},
            {"0xFF0A", "MAXIMUM_SPEED_SETTING_ERROR"},
            {"0xFF0B", "INSTANTANEOUS_OVERLOAD"},
            {"0xFF0C", "CONTINUOUS_OVERLOAD"},
            {"0xFF0D", "INTERNAL_TEMPERATURE_ERROR"},
            {"0xFF0E", "SERVO_DRIVE_BUILT_IN_FAN_STOP"},
            {"0xFF0F", "SERVO_DRIVE_OVER_HEAT"},
            {"0xFF10", "SERVO_MOTOR_OUT_OF_CONTROL"},
            {"0xFF11", "ERROR_POSITION_DEVIATION_OVERFLOW"},
            {"0xFF12", "POSITION_DEVIATION_OVERFLOW_AT_SERVO_ON"},
            {"0xFF13", "CURRENT_DETECTION_1_FAULT"},
            {"0xFF14", "CURRENT_DETECTION_2_FAULT"},
            {"0xFF15", "CONTROL_VOLTAGE_FAULT"},
            {"0xFF16", "ENCODER_COMMUNICATION_ERROR"},
            {"0xFF17", "ENCODER_OVERSPEED"},
            {"0xFF18", "ENCODER_FULL_ABSOLUTE_STATUS"},
            {"0xFF19", "ENCODER_COUNTING_ERROR"},
            {"0xFF1A", "ENCODER_COUNTER_OVERFLOW"},
            {"0xFF1B", "ENCODER_OVERHEAT"},
            {"0xFF1C", "ENCODER_MULTI_TURN_ERROR"},
            {"0xFF1D", "ENCODER_BATTERRY_ERROR"},
            {"0xFF1E", "ENCODER_BATTERRY_ALARM"},
            {"0xFF1F", "SOFTWARE_ERROR"},
            {"0xFF20", "ESM_REQUIREMENTS_DURING_OPERATION"},
            {"0xFF21", "UNSPECIFIED ERROR"}
        };

        /// <summary>
        /// Milliseconds of drive operating time from the monitor reply.
        /// </summary>
        UInt32    TotalOperatingTime;           
        /// <summary>
        /// From the monitor reply; any nonzero value lights the Motor Running lamp.
        /// </summary>
        int       nRotationDirection;        
        /// <summary>
        /// Entry counts of the Parameter.DriverParameter and Parameter.MotorParamter enums, set by
        /// the timer just before each table read request. SetText uses them to recognise the last
        /// entry and to scale the progress bar.
        /// </summary>
        public static int       nDriverParameterSize;                
        public static int       nMotorParameterSize;              
        /// <summary>
        /// While false, with the Alarms window open and an alarm active, the timer sends the
        /// alarm-information request. Closing the Alarms window resets it to false.
        /// </summary>
        public static bool      bErrorQuery;                



        /////////Regex//////////

        //constants
        private const string vidPattern = @"VID_([0-9A-F]{4})";     
        /// <summary>
        /// Together with vidPattern, captures the four hex digits after PID_ in a device ID. For an
        /// ID containing "VID_1234&amp;PID_ABCD" the two groups give "1234" and "ABCD". Matching
        /// ignores case, but the captured text keeps the case it had.
        /// </summary>
        private const string pidPattern = @"PID_([0-9A-F]{4})";    

        //structures
        struct ComPort
        {
            /// <summary>
            /// A struct, so List.FindLast returns a default value with a null name when no port
            /// matches, and Connect_COM_Port relies on that. pid stays null when the device ID has
            /// no PID_ part.
            /// </summary>
            public string name, vid, pid, description;
        }

        // Command codes, the first byte of a request and field 1 of its reply.
        public enum Command : byte
        {
            SEND_DATA = 0x0D,       // firmware update
        }

        // Firmware update steps, the second byte of a 0x0D request; the drive echoes them back as
        // the FIRMWARE_UPDATE_STEP values of Firmware_Update.
        public enum Data : byte
        {
            RESET_REQUEST = 2,
            CHECK_DRIVER_STATUS = 3,
            CLEAR_APPLICATION_PROGRAM = 4,
            DOWNLOAD_BOOTBLOCK_DATA = 5,
            WRITE_MCU_DATA_TO_FLASH = 6,
            CLEAR_MCU_UPDATE_FLAG = 7,
            EREASE_FPGA_SPI_FLASH = 9,
            CHECK_FPGA_SPI_ERASE_STATUS = 10,
            SEND_FPGA_DATA_BUFFER = 11,
            WRITE_FPGA_BUFFER_TO_SPI_FLASH = 12,
        }


        #endregion

        #region Define Public Methods
        /// <summary>
        /// Only builds the designer controls; the grid rows, the serial handler and the first
        /// connection attempt are set up in MainForm_Load.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Appends a one-byte additive checksum and writes the request. Example: a monitor request
        /// 0x03,0x00,0x00 with Size 3 sums to 3, so Buffer[3] becomes 0x03 and four bytes are sent.
        /// A motor-parameter read 0x02,0x02,0x01,N gets 5+N, masked to 8 bits. The array passed in
        /// needs room for Size+1 bytes. The write itself sends MainForm.Buffer, which is the array
        /// every caller in this class passes.
        /// </summary>
        public static bool SerialPortSendData(byte[] Buffer, int Size)
        {
            int sum = 0;
            //Calculate Checksum
            for (int i = 0; i < Size; i++)
            {
                sum = sum + Convert.ToInt32(Buffer[i]);
            }
            // Keeps the low 8 bits, so a sum of 0x1F4 becomes 0xF4.
            sum = sum & 0xff;
            Buffer[Size] = Convert.ToByte(sum);
            try
            {
                if (SerialPortComunicator.SerialPort.IsOpen)
                {
                    // Dropping the gate during the write and raising it afterwards means a send
                    // from a menu handler also turns timer polling on, even if it was off before.
                    EnableSendDataInTimer = false;
                    SerialPortComunicator.SerialPort.Write(MainForm.Buffer, 0, Size + 1);
                    // After a successful write the whole shared buffer is refilled with 0xFF, so
                    // bytes left from this frame cannot carry into the next, shorter one.
                    ClearBuffer(MainForm.Buffer);
                    EnableSendDataInTimer = true;
                    return true;
                }
                else
                {
                    MessageBox.Show("Problem with in communication.\nPlease check COM Port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

            }
            catch (Exception Ex)
            {
                // Any write failure is reported only as a false return, with no message shown;
                // polling is allowed again, as after a write that went out.
                EnableSendDataInTimer = true;
                return false;
            }
        }

        /// <summary>
        /// Fills every byte with 0xFF, the value that unused positions of the shared request buffer
        /// hold between sends.
        /// </summary>
        public static void ClearBuffer(byte[] Buffer)
        {
            for (UInt16 i = 0; i < Buffer.Length; i++)
            {
                Buffer[i] = 0xFF;
            }
        }

        /// <summary>
        /// Order matters here. The grid rows must exist before any reply reaches SetText, which
        /// indexes them by position. The DataReceived handler is attached before Connect_COM_Port
        /// opens the port, so the first replies are not missed.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            InitParameter();
            SerialPortComunicator.SerialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort1_DataReceived);
            ClearBuffer(Buffer);
            lb_AppState.Text = "COM port not connect";
            Connect_COM_Port();
            toolStripStatusLabel1.Text = "Initialize";
            toolStripProgressBar1.Visible = false;

        }

        /// <summary>
        /// Creates the fixed rows whose positions SetText relies on: motion rows 0 to 10 and status
        /// rows 0 to 6. Each Show box starts unticked (null displays as false) and each value
        /// starts as "-". Reordering or inserting rows here needs the same change in SetText.
        /// </summary>
        private void InitParameter()
        {
            GView_MotionMonitor.Rows.Add(new string[] { null, "DC input voltage", "-","Volt" });
            GView_MotionMonitor.Rows.Add(new string[] { null, "Temperature", "-", "Degree celsius" });
            GView_MotionMonitor.Rows.Add(new string[] { null, "Speed Reference", "-", "RPM" });
            GView_MotionMonitor.Rows.Add(new string[] { null, "Motor Speed", "-", "RPM" });
            GView_MotionMonitor.Rows.Add(new string[] { null, "Position Command", "-", "Reference units" });
            GView_MotionMonitor.Rows.Add(new string[] { null, "Actual Position", "-", "Reference units" });
            GView_MotionMonitor.Rows.Add(new string[] { null, "Position Error", "-", "Reference units" });
            GView_MotionMonitor.Rows.Add(new string[] { null, "Speed Error", "-", "RPM" });
            GView_MotionMonitor.Rows.Add(new string[] { null, "Torque reference", "-", "%" });
            GView_MotionMonitor.Rows.Add(new string[] { null, "Motor Power", "-", "Watt" });
            GView_MotionMonitor.Rows.Add(new string[] { null, "Total Operating Time", "-", "h:m:s.ms" });

            // Turning sorting off keeps the row order fixed, because SetText addresses rows by
            // index.
            foreach (DataGridViewColumn dgvc in GView_MotionMonitor.Columns)
            {
                dgvc.SortMode = DataGridViewColumnSortMode.NotSortable;
            }


            GView_StatusMonitor.Rows.Add(new string[] { null, "EtherCAT State Machine", "-", "" });
            GView_StatusMonitor.Rows.Add(new string[] { null, "Main Circuit", "-", "" });
            GView_StatusMonitor.Rows.Add(new string[] { null, "Motor Power ON", "-", "" });
            GView_StatusMonitor.Rows.Add(new string[] { null, "Dynamic Brake (DB)", "-", "" });
            GView_StatusMonitor.Rows.Add(new string[] { null, "Rotation Direction", "-", "" });
            GView_StatusMonitor.Rows.Add(new string[] { null, "InPosition", "-", "" });
            GView_StatusMonitor.Rows.Add(new string[] { null, "Alarm Code", "-", "-" });
            // Same for the status grid.
            foreach (DataGridViewColumn dgvc in GView_StatusMonitor.Columns)
            {
                dgvc.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Lists the serial ports known to WMI's Win32_SerialPort class, with the port name
        /// (DeviceID, such as COM3), the PNP device ID and the caption. vid first holds the whole
        /// PNP device ID. The Select step then replaces it with the captured VID digits and fills
        /// pid, leaving vid unchanged when no VID_ is present.
        /// </summary>
        List<ComPort> GetSerialPorts()
        {
            // The searcher is disposed only after the query results have been copied into the list
            // by ToList.
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM WIN32_SerialPort"))
            {
                return (from p in searcher.Get().Cast<ManagementBaseObject>().ToList()
                        select new ComPort {
                            name = p.GetPropertyValue("DeviceID").ToString(),
                            vid = p.GetPropertyValue("PNPDeviceID").ToString(),
                            description = p.GetPropertyValue("Caption").ToString()
                        }).Select(c =>
                        {
                            Match matchVid = Regex.Match(c.vid, vidPattern, RegexOptions.IgnoreCase);
                            Match matchPid = Regex.Match(c.vid, pidPattern, RegexOptions.IgnoreCase);

                            if (matchVid.Success) { c.vid = matchVid.Groups[1].Value; }
                            if (matchPid.Success) { c.pid = matchPid.Groups[1].Value; }

                            return c;
                        })
                    .ToList();
            }
        }

        /// <summary>
        /// Picks the last listed port whose VID is 044C and PID is 5740, sets it to 256000 baud
        /// with a 1024-byte receive buffer, and opens it. On success, polling starts: the timer
        /// runs and the File menu offers Disconnect instead of Connect. When no port matches or the
        /// open fails, Connect stays enabled so the user can retry.
        /// </summary>
        public void Connect_COM_Port()
        {
            // c.vid is compared first, so a port with a different VID is rejected without its pid
            // being touched.
            ComPort tmp = GetSerialPorts().FindLast(delegate (ComPort c) { return c.vid.Equals("044C") && c.pid.Equals("5740"); });
            if (tmp.name != null)
            {
                SerialPortComunicator.SerialPort.PortName = tmp.name;
                SerialPortComunicator.SerialPort.BaudRate = 256000;
                SerialPortComunicator.SerialPort.ReadBufferSize = 1024;
                // A port in use by another program, or gone since it was listed, fails to open;
                // that is shown, and the port stays closed.
                try
                {
                    SerialPortComunicator.SerialPort.Open();
                    // Drops any bytes that arrived before this point, so the first line read
                    // belongs to this program's exchange.
                    SerialPortComunicator.SerialPort.DiscardInBuffer();
                }
                catch (Exception Ex)
                {
                    MessageBox.Show("Cannot open " + tmp.name + " !\n" + Ex.Message, "Notice", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // IsOpen, not the catch block, decides the menu state, so the success and failure
                // paths end in one check.
                if (SerialPortComunicator.SerialPort.IsOpen)
                {
                    timer1.Start();
                    connectToolStripMenuItem.Enabled = false;
                    disconnectToolStripMenuItem.Enabled = true;
                    EnableSendDataInTimer = true;
                }
                else
                {
                    connectToolStripMenuItem.Enabled = true;
                    disconnectToolStripMenuItem.Enabled = false;
                }
            }
            else 
            {
                MessageBox.Show("Cannot found device !", "Notice", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                connectToolStripMenuItem.Enabled = true;
                disconnectToolStripMenuItem.Enabled = false;
            }

        }

        /// <summary>
        /// Answering No cancels the close and leaves the port and timer as they were. Yes closes
        /// the port and stops the timer, so the timer's closed-port branch does not try to reopen
        /// it during shutdown.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (MessageBox.Show("Do you want to exit Application ?", "Application Name",
            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                e.Cancel = true;
            }
            else
            {
                if (SerialPortComunicator.SerialPort.IsOpen)
                {
                    SerialPortComunicator.SerialPort.Close();
                }
                timer1.Stop();
            }
        }


        /// <summary>
        /// Runs on the serial port's worker thread. It reads one newline-terminated reply and
        /// queues SetText on the UI thread with BeginInvoke, so the reply can touch controls
        /// without this thread waiting. It then discards whatever else is already buffered, so one
        /// line per event is processed. Read errors, such as the port closing mid-read, are
        /// swallowed and the event simply ends.
        /// </summary>
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            string strBuffer = "";
            try
            {
                strBuffer = SerialPortComunicator.SerialPort.ReadLine();
                this.BeginInvoke(new SetTextCallback(SetText), new object[] { strBuffer });
                SerialPortComunicator.SerialPort.DiscardInBuffer();

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Signature used to marshal a received line to SetText through BeginInvoke.
        /// </summary>
        private delegate void SetTextCallback(string Param);
        /// <summary>
        /// Parses one reply line of comma-separated decimal fields. Field 0 is ACK or NAK, field 1
        /// is the command code and the last field is a checksum; the fields in between depend on
        /// the command. Valid replies either update the monitor grids and shared parameter tables
        /// or are passed whole to the open tool window for that command. Lines starting with
        /// anything else are ignored.
        /// </summary>
        private void SetText(string strBuffer)
        {
            #region General Setting
            string[] sFields = strBuffer.Split(',');
            int nParameterNo = 0;
            UInt32 ReadDataSize = 0;
            int Checksum = 0;
            #endregion

            if (sFields[0] == "NAK")
            {
                lb_AppState.Text = "Communication Error";
            }
            else if (sFields[0] == "ACK")
            {
                #region CheckSum The Received Data

                // The checksum is the low byte of the sum of fields 1 through the second-to-last,
                // compared with the last field. Example: "ACK,8,1,0,9" sums 8+1+0 = 9, which
                // matches. For command 9 the expected value is fixed at 9, so a
                // product-information reply passes only when its last field is 9, whatever the
                // fields in between.
                if (Convert.ToInt32(sFields[1]) != 9)
                {
                    for (int i = 1; i < (sFields.Length - 1); i++)
                    {
                        Checksum = Checksum + Convert.ToInt32(sFields[i]);
                    }
                }
                else
                {
                    Checksum = 9;
                }

                // A mismatch stops processing, so nothing in the grids or tables changes for that
                // line.
                if ((Checksum & 255) != Convert.ToInt32(sFields[(sFields.Length - 1)]))
                {
                    lb_AppState.Text = "Data Checksum Error";
                    return;
                }
                #endregion

                #region Receive data from Driver

                switch (Convert.ToInt32(sFields[1]))
                {
                    #region Receive Parameter from EEPROM
                    // Parameter read reply. Field 2 selects the table (1 for driver, 2 for motor)
                    // and field 3 is the number of values that follow. From field 4 onward come
                    // pairs of parameter number and value. Example: "ACK,2,1,4,10,500,11,-3,cs"
                    // gives two pairs and stores 500 at index 10 and -3 at index 11.
                    case 0x02:
                        if (sFields[2] == "1")
                        {
                            ReadDataSize = Convert.ToUInt32(sFields[3]) / 2;
                            for (int i = 0; i < ReadDataSize; i++)
                            {
                                nParameterNo = int.Parse(sFields[(2 * i) + 4]);
                                int temppara = int.Parse(sFields[(i * 2) + 5]);
                                PrevDriverParameter[nParameterNo] = temppara;
                                DriverParameter[nParameterNo] = temppara;
                                // The table counts as read once its last index arrives, and the
                                // timer then moves on to the next phase.
                                if (nParameterNo == (nDriverParameterSize - 1))
                                {
                                    bDriverParametersIsRead = true;
                                }
                            }
                            toolStripStatusLabel1.Text = "Get Driver Parameter";
                            // Progress is the last received index as a percentage of the last
                            // possible index. Example: index 31 of a 64-entry table gives
                            // 100*31/63 = 49.
                            toolStripProgressBar1.Value = (100 * nParameterNo)/(nDriverParameterSize - 1);
                            toolStripProgressBar1.Visible = true;
                        }
                        else if (sFields[2] == "2")
                        {
                            ReadDataSize = Convert.ToUInt32(sFields[3]) / 2;
                            for (int i = 0; i < ReadDataSize; i++)
                            {
                                nParameterNo = int.Parse(sFields[(2 * i) + 4]);
                                // Motor values arrive as integers and are stored as floats.
                                float tempValue = int.Parse(sFields[(2 * i) + 5]);
                                PrevMotorParameter[nParameterNo] = tempValue;
                                MotorParameter[nParameterNo] = tempValue;
                                if (nParameterNo == (nMotorParameterSize - 1))
                                {
                                    bMotorParameterIsRead = true;
                                }
                            }
                            toolStripStatusLabel1.Text = "Get Motor Parameter";
                            toolStripProgressBar1.Value = (100 * nParameterNo) / (nMotorParameterSize - 1);
                            toolStripProgressBar1.Visible = true;
                        }
                        // The raw fields also go to the parameter window when it is open, after
                        // the shared tables have been updated.
                        if (fParameter != null)
                        {
                            fParameter.Callback(sFields);
                        }
                        break;
                    #endregion

                    #region Receive Motion Monitor from Driver
                    // Motion monitor reply. Fields 4 to 19 carry voltage, temperature, speeds,
                    // positions, torque, power, operating time and status flags. Every value is
                    // stored even when its row is hidden, because the timer reads ErrorCode,
                    // bMotorPowerOn, CmdSpeed and the others.
                    case 0x03:
                        Vdc = float.Parse(sFields[4]);
                        Temperature = float.Parse(sFields[5]);
                        // Speeds and power are parsed as int and then cast to Int16, so a field of
                        // 65535 becomes -1 and 32768 becomes -32768.
                        CmdSpeed = (Int16)int.Parse(sFields[6]);
                        ActSpeed = (Int16)int.Parse(sFields[7]);
                        CmdPos = int.Parse(sFields[8]);
                        Actpos = int.Parse(sFields[9]);
                        // Torque arrives in tenths: a field of 1234 gives 123.4, which the grid
                        // shows rounded to 123.
                        TorqueRef = 0.1f * float.Parse(sFields[10]);
                        MotorPower = (Int16)int.Parse(sFields[11]);
                        TotalOperatingTime = UInt32.Parse(sFields[12]);
                        // Operating time arrives in milliseconds. Example: 3723004 ms is shown as
                        // "0001:02:03.004". Total hours are shown, so the hours do not wrap at 24.
                        TimeSpan time = TimeSpan.FromMilliseconds(TotalOperatingTime);
                        string TotalOperatingTime_value = string.Format("{0:D4}:{1:D2}:{2:D2}.{3:D3}",
                                                        (int)time.TotalHours,
                                                        time.Minutes,
                                                        time.Seconds,
                                                        time.Milliseconds);
                        // Only the low four bits are kept. For example, a field of 18 (0x12)
                        // yields 2, which the status grid shows as PREOP.
                        EtherCATStm = Convert.ToUInt16(Int32.Parse(sFields[13]) & 0x0F);
                        bMainCircuit = byte.Parse(sFields[14]);
                        bMotorPowerOn = byte.Parse(sFields[15]);
                        bDynamicBrake = byte.Parse(sFields[16]);
                        nRotationDirection = int.Parse(sFields[17]);
                        bInPosition = byte.Parse(sFields[18]);
                        ErrorCode = UInt16.Parse(sFields[19]);
                        //Monitor data
                        if (GView_MotionMonitor.Rows[0].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            // Each row is refreshed only while its Show box is ticked.
                            // EditedFormattedValue reflects the box as currently displayed,
                            // including a click not yet committed, so ticking or unticking takes
                            // effect on the next reply.
                            GView_MotionMonitor.Rows[0].Cells[2].Value = Math.Round(Vdc,2);
                        }

                        if (GView_MotionMonitor.Rows[1].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            GView_MotionMonitor.Rows[1].Cells[2].Value = Temperature;
                        }

                        if (GView_MotionMonitor.Rows[2].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            GView_MotionMonitor.Rows[2].Cells[2].Value = CmdSpeed;
                        }

                        if (GView_MotionMonitor.Rows[3].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            GView_MotionMonitor.Rows[3].Cells[2].Value = ActSpeed;
                        }

                        if (GView_MotionMonitor.Rows[4].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            GView_MotionMonitor.Rows[4].Cells[2].Value = CmdPos;
                        }

                        if (GView_MotionMonitor.Rows[5].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            GView_MotionMonitor.Rows[5].Cells[2].Value = Actpos;
                        }

                        if (GView_MotionMonitor.Rows[6].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            // Position error is command minus actual: a command of 1000 with an
                            // actual of 990 shows 10.
                            GView_MotionMonitor.Rows[6].Cells[2].Value = (CmdPos - Actpos);
                        }

                        if (GView_MotionMonitor.Rows[7].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            // Speed error is computed the same way: a reference of 1500 with an
                            // actual of 1498 shows 2.
                            GView_MotionMonitor.Rows[7].Cells[2].Value = (CmdSpeed - ActSpeed);
                        }

                        if (GView_MotionMonitor.Rows[8].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            GView_MotionMonitor.Rows[8].Cells[2].Value = Math.Round(TorqueRef);
                        }

                        if (GView_MotionMonitor.Rows[9].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            GView_MotionMonitor.Rows[9].Cells[2].Value = MotorPower;
                        }

                        if (GView_MotionMonitor.Rows[10].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            GView_MotionMonitor.Rows[10].Cells[2].Value = TotalOperatingTime_value;
                        }

                        //I/O monitor
                        if (GView_StatusMonitor.Rows[0].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            // Codes other than 1, 2, 3, 4 and 8 leave the previous text in the
                            // cell.
                            switch (EtherCATStm)
                            {
                                case 1:
                                    GView_StatusMonitor.Rows[0].Cells[2].Value = "INIT";
                                    break;
                                case 2:
                                    GView_StatusMonitor.Rows[0].Cells[2].Value = "PREOP";
                                    break;
                                case 3:
                                    GView_StatusMonitor.Rows[0].Cells[2].Value = "BOOTSTRAP";
                                    break;
                                case 4:
                                    GView_StatusMonitor.Rows[0].Cells[2].Value = "SAFE-OP";
                                    break;
                                case 8:
                                    GView_StatusMonitor.Rows[0].Cells[2].Value = "OP";
                                    break;
                            }
                        }

                        if (GView_StatusMonitor.Rows[1].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            GView_StatusMonitor.Rows[1].Cells[2].Value = bMainCircuit;
                        }

                        if (GView_StatusMonitor.Rows[2].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            GView_StatusMonitor.Rows[2].Cells[2].Value = bMotorPowerOn;
                        }

                        if (GView_StatusMonitor.Rows[3].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            GView_StatusMonitor.Rows[3].Cells[2].Value = bDynamicBrake;
                        }

                        if (GView_StatusMonitor.Rows[4].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            GView_StatusMonitor.Rows[4].Cells[2].Value = nRotationDirection;
                        }

                        if (GView_StatusMonitor.Rows[5].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            GView_StatusMonitor.Rows[5].Cells[2].Value = bInPosition;
                        }

                        if (GView_StatusMonitor.Rows[6].Cells[0].EditedFormattedValue.Equals(true))
                        {
                            // Shown in lowercase hex without padding, so 0xFF05 appears as
                            // "0xff05" and 0 as "0x0".
                            GView_StatusMonitor.Rows[6].Cells[2].Value = "0x" + Convert.ToString(ErrorCode, 16);
                        }
                        // Any monitor reply resets the status bar and hides the progress bar left
                        // over from parameter reads.
                        toolStripStatusLabel1.Text = "Ready";
                        toolStripProgressBar1.Visible = false;
                        break;
                    #endregion

                    #region Receive Trace data from Driver
                    // Trace data is forwarded only when field 2 is 1.
                    case 0x04:
                        if ((sFields[2] == "1") && fTrace != null)
                        {
                            fTrace.Callback(sFields);
                        }
                        break;
                    #endregion

                    #region Receive Tuning data from Driver
                    // Both 0x06 and 0x07 replies, including answers to the timer's 0x07
                    // commutation request, go to the tuning window.
                    case 0x06:
                    case 0x07:
                        if (fTuning != null)
                        {
                            fTuning.Callback(sFields);
                        }
                        break;
                    #endregion

                    #region Receive alarm information from Driver
                    // All 0x08 replies go to the Alarms window when it is open, whether they
                    // answer the timer's information request or the reset button.
                    case 0x08:
                        if (fAlarm != null)
                        {
                            fAlarm.Callback(sFields);
                        }
                        break;
                    #endregion

                    #region Receive product information from Driver
                    case 0x09:
                        if (fProductInfo != null)
                        {
                            fProductInfo.Callback(sFields);
                        }
                        // Cleared even when the window is closed, which stops the timer from
                        // repeating the request.
                        RequestDriverInfo = false;
                        break;
                    #endregion

                    #region Receive DIO information from Driver
                    // Replies to the timer's 0x0A digital I/O request.
                    case 0x0A:
                        if (fIOSignal != null)
                        {
                            fIOSignal.Callback(sFields);
                        }
                        break;
                    #endregion

                    #region Receive Bandwidth Evaluate data from Driver
                    case 0x0C:
                        if (fBWEvaluate != null)
                        {
                            fBWEvaluate.Callback(sFields);
                        }
                        break;
                    #endregion

                    #region Receive FW Update Respone from Driver
                    // Firmware update replies reach the update dialog through GMessage rather than
                    // Callback.
                    case 0x0D:
                        if (fFUpdate != null)
                        {
                            fFUpdate.GMessage(sFields);
                        }
                        break;
                    #endregion

                    #region Receive FFT data from Driver
                    case 0X0E:
                        if (fFFT != null)
                        {
                            fFFT.Callback(sFields);
                        }
                        break;
                    #endregion

                    #region Receive SW Reset Respone from Driver
                    case 0x0F:
                        if (fSReset != null)
                        {
                            fSReset.Callback(sFields);
                        }
                        break;
                    #endregion

                    // Command codes not listed are dropped after passing the checksum.
                    default:

                        break;
                }
                #endregion
            }
        }

        /// <summary>
        /// Runs on a click in any cell's content. Every row whose Show cell is selected and now
        /// unticked has its value reset to "-". Because SetText skips unticked rows, the dash stays
        /// until the box is ticked again.
        /// </summary>
        private void GView_MotionMonitor_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            foreach (DataGridViewRow tmpRow in GView_MotionMonitor.Rows)
            {
                if (tmpRow.Cells[0].Selected & (tmpRow.Cells[0].EditedFormattedValue.Equals(false)))
                {
                    tmpRow.Cells[2].Value = "-";
                }
            }
        }

        /// <summary>
        /// Same rule for the status grid.
        /// </summary>
        private void GView_StatusMonitor_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            foreach (DataGridViewRow tmpRow in GView_StatusMonitor.Rows)
            {
                if (tmpRow.Cells[0].Selected & (tmpRow.Cells[0].EditedFormattedValue.Equals(false)))
                {
                    tmpRow.Cells[2].Value = "-";
                }
            }
        }

        private void btn_RefreshComPort_Click(object sender, EventArgs e)
        {
            Refresh_Form();
        }

        /// <summary>
        /// Reconnects only when the port is closed, so a live connection is left alone.
        /// </summary>
        private void Refresh_Form()
        {
            if (!SerialPortComunicator.SerialPort.IsOpen)
            {
                Connect_COM_Port();
            }
        }

        /// <summary>
        /// Opens the manual jog window only if no tuning, mechanical analysis or bandwidth window
        /// is open and no alarm code is active, checked in that order. Manual and program jog
        /// exclude each other: while the program jog window is open, nothing happens. The user must
        /// confirm the warning dialog with OK before the window is created.
        /// </summary>
        private void jogManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fTuning != null)
            {
                MessageBox.Show("Tuning Program is openning.\r\nPlease stop Tuning Program and open Jog Program again", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (fFFT != null)
            {
                MessageBox.Show("Mechanical Analysis Program is openning.\r\nPlease stop Mechanical Analysis Program and open Jog Program again", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (fBWEvaluate != null)
            {
                MessageBox.Show("Bandwidth Evaluate Program is openning.\r\nPlease stop Bandwidth Evaluate Program and open Jog Program again", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (ErrorCode != 0)
            {
                MessageBox.Show("An alarm has occurred.\r\nPlease reset the alarm and open Jog Program again.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (fJogProgram == null)
                {
                    if (fJogManual == null)
                    {
                        fJOGWarning = new JOGWarning();
                        if (fJOGWarning.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // Owned, top-level and kept out of the taskbar, so it stays above the
                            // main window and closes with it while the main window remains usable.
                            fJogManual = new JogManual();
                            fJogManual.ShowInTaskbar = false;
                            fJogManual.TopLevel = true;
                            // The FormClosed handler nulls the field, which the checks here and in
                            // the other menu handlers rely on.
                            fJogManual.FormClosed += new FormClosedEventHandler(fJogManual_FormClosed);
                            fJogManual.Owner = this;
                            fJogManual.Show();
                        }
                    }
                    else
                    {
                        // A second click brings the existing window forward instead of creating
                        // another.
                        fJogManual.BringToFront();
                    }
                }
            }

        }

        private void fJogManual_FormClosed(object sender, FormClosedEventArgs e)
        {
            fJogManual = null;
        }

        /// <summary>
        /// Mirrors the manual jog handler with the roles swapped: the same checks and warning
        /// dialog apply, and nothing happens while the manual jog window is open.
        /// </summary>
        private void jOGProgramToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fTuning != null)
            {
                MessageBox.Show("Tuning Program is openning.\r\nPlease stop Tuning Program and open Jog Program again", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (fFFT != null)
            {
                MessageBox.Show("Mechanical Analysis Program is openning.\r\nPlease stop Mechanical Analysis Program and open Jog Program again", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (fBWEvaluate != null)
            {
                MessageBox.Show("Bandwidth Evaluate Program is openning.\r\nPlease stop Bandwidth Evaluate Program and open Jog Program again", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (ErrorCode != 0)
            {
                MessageBox.Show("An alarm has occurred.\r\nPlease reset the alarm and open Jog Program again.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (fJogManual == null)
                {
                    if (fJogProgram == null)
                    {
                        fJOGWarning = new JOGWarning();
                        if (fJOGWarning.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            fJogProgram = new JogProgram();
                            fJogProgram.ShowInTaskbar = false;
                            fJogProgram.TopLevel = true;
                            fJogProgram.FormClosed += new FormClosedEventHandler(fJogProgram_FormClosed);
                            fJogProgram.Owner = this;
                            fJogProgram.Show();
                        }
                    }
                    else
                    {
                        fJogProgram.BringToFront();
                    }
                }
            }
        }

        private void fJogProgram_FormClosed(object sender, FormClosedEventArgs e)
        {
            fJogProgram = null;
        }

        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Connect_COM_Port();
        }

        /// <summary>
        /// Closes the port and stops the timer, so the closed-port reconnect logic in timer1_Tick
        /// does not run. Tools that need the drive are disabled. tick1 and the read flags are
        /// reset, so the next connection reads the motor and driver tables again before polling
        /// resumes.
        /// </summary>
        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            lb_AppState.Text = "COM port not connect";
            SerialPortComunicator.SerialPort.Close();
            timer1.Stop();
            connectToolStripMenuItem.Enabled = true;
            disconnectToolStripMenuItem.Enabled = false;
            softwareResetToolStripMenuItem.Enabled = false;
            tuningToolStripMenuItem.Enabled = false;
            productInformationToolStripMenuItem.Enabled = false;
            iOSignalAllocationToolStripMenuItem.Enabled = false;
            testRunToolStripMenuItem.Enabled = false;
            firmwareUpdateToolStripMenuItem.Enabled = false;
            tick1 = 0;
            bDriverParametersIsRead = false;
            bMotorParameterIsRead = false;
            bReadDriverParameters = true;
            bReadMotorParameters = true;
            toolStripStatusLabel1.Text = "Disconnected !";
        }

        /// <summary>
        /// After a reconnect attempt, any stale input is discarded so the next ReadLine starts on
        /// fresh data.
        /// </summary>
        private void refreshComportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Refresh_Form();
            if (SerialPortComunicator.SerialPort.IsOpen)
            {
                SerialPortComunicator.SerialPort.DiscardInBuffer();
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // MainForm_FormClosing stops timer1 once the exit is confirmed, so answering No keeps polling.
            this.Close();
        }

        /// <summary>
        /// Opens the tuning tool inside the right-hand panel unless a jog, mechanical analysis or
        /// bandwidth tool is already open. TopLevel must be false before the form is added to the
        /// panel's Controls, because a top-level form cannot be a child control. A second click
        /// while it is open does nothing.
        /// </summary>
        private void gainTuningToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fJogManual != null || fJogProgram != null)
            {
                MessageBox.Show("JOG Program is openning.\r\nPlease stop JOG Program and open Tuning Program again");
            }
            else if (fFFT != null)
            {
                MessageBox.Show("Mechanical Analysis Program is openning.\r\nPlease stop Mechanical Analysis Program and open Tuning Program again");
            }
            else if (fBWEvaluate != null)
            {
                MessageBox.Show("Bandwidth Evaluate Program is openning.\r\nPlease stop Bandwidth Evaluate Program and open Tuning Program again");
            }
            else
            {
                if (fTuning == null)
                {
                    fTuning = new Tuning();
                    fTuning.FormClosed += new FormClosedEventHandler(fTuning_FormClosed);
                    fTuning.TopLevel = false;
                    splitContainer1.Panel2.Controls.Add(fTuning);
                    fTuning.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    fTuning.Show();
                }
            }

        }

        private void fTuning_FormClosed(object sender, FormClosedEventArgs e)
        {
            fTuning = null;
        }

        /// <summary>
        /// Opens the trace window, owned and kept out of the taskbar, and enables Analyze -
        /// Statistics. FTrace_FormClosed disables that entry again, and the statistics handler also
        /// checks fTrace.
        /// </summary>
        private void traceToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (fTrace == null)
            {
                fTrace = new Trace();
                fTrace.FormClosed += new FormClosedEventHandler(FTrace_FormClosed);
                fTrace.ShowInTaskbar = false;
                fTrace.Owner = this;
                fTrace.Show();
                analyzeStatisticsToolStripMenuItem.Enabled = true;
            }
        }

        private void FTrace_FormClosed(object sender, FormClosedEventArgs e)
        {
            fTrace = null;
            analyzeStatisticsToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// tick1 is the start-up phase: 0 reads motor parameters, 1 reads driver parameters and 2
        /// is normal polling. tick2 counts ticks within phases 0 and 1, so a read request or phase
        /// change happens on every fourth tick, which is 800 ms at the 200 ms interval.
        /// </summary>
        int tick1 = 0;
        int tick2 = 0;

        /// <summary>
        /// Every tick sends at most one request, refreshes the lamps and state label from the last
        /// monitor reply, and enables or disables menus. When the port is found closed, it closes
        /// the drive tools and, after three such ticks, tries to reopen the port. All of this runs
        /// on the UI thread, so it never overlaps SetText.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (SerialPortComunicator.SerialPort.IsOpen)
            {

                #region Send request data to drivers
                // An open port clears the timeout state, so TimeOutError can be true only on ticks
                // where the port was closed.
                TimeOutError = false;
                timeOutcounter = 0;
                // No requests are sent during a firmware update or software reset, or while
                // EnableSendDataInTimer is false.
                if (EnableSendDataInTimer && !ExecuteFWUpdate && !bEnableSwReset)
                {
                    if (tick1 == 0)
                    {
                        tick2++;
                        // Phase 0 acts on every fourth tick. If the motor table is complete, it
                        // moves to phase 1; otherwise it sends the read request again, so a lost
                        // reply is retried 800 ms later.
                        if (tick2 == 4)
                        {
                            tick2 = 0;
                            if (bReadMotorParameters)
                            {
                                if (bMotorParameterIsRead)
                                {
                                    tick1 = 1;
                                    bReadMotorParameters = false;
                                }
                                else
                                {
                                    Buffer[0] = 0x02;    //Read parameter command
                                    Buffer[1] = 0x02;    //Motor parameter
                                    Buffer[2] = 0x01;    //0x01: RAM 0x02: EEPRPM
                                    // The size sent is the enum's entry count, kept so SetText can
                                    // recognise the last index; only its low byte goes into the
                                    // frame.
                                    nMotorParameterSize = Enum.GetNames(typeof(Parameter.MotorParamter)).Length;
                                    Buffer[3] = Convert.ToByte((nMotorParameterSize) & 0xFF);    //Data size
                                    MainForm.SerialPortSendData(Buffer , 4);
                                }
                            }

                        }

                    }
                    else if (tick1 == 1)
                    {
                        tick2++;
                        if (tick2 == 4)
                        {
                            tick2 = 0;
                            // Phase 1 does the same for the driver table and moves to phase 2 once
                            // that table is complete.
                            if (bReadDriverParameters)
                            {
                                if (bDriverParametersIsRead)
                                {
                                    tick1 = 2;
                                    bReadDriverParameters = false;
                                }
                                else
                                {
                                    Buffer[0] = 0x02;    //Read parameter command
                                    Buffer[1] = 0x01;    //Driver parameter
                                    Buffer[2] = 0x01;    //0x01: RAM 0x02: EEPRPM
                                    nDriverParameterSize = Enum.GetNames(typeof(Parameter.DriverParameter)).Length;
                                    Buffer[3] = Convert.ToByte((nDriverParameterSize) & 0xFF);    //Data size
                                    MainForm.SerialPortSendData(Buffer , 4);
                                }
                            }
                        }
                    }

                    else if (tick1 == 2) {
                        #region Commands for the test operation screen
                        // Phase 2 sends exactly one request per tick, chosen in order of priority:
                        // product information, then commutation, then the I/O branch, then alarm
                        // information, and finally the motion monitor.
                        if (RequestDriverInfo)
                        {
                            Buffer[0] = 0x09;    //Read request command information
                            Buffer[1] = 0x00;
                            Buffer[2] = 0x00;
                        }
                        ////////////////////////////////////////////////////////////////////////////
                        else if (bGetCommutation)
                        {
                            Buffer[0] = 0x07;    //Get Commutation
                            Buffer[1] = 0x04;
                            Buffer[2] = 0x00;
                        }
                        //////////////////////////////////////////////////////////////////////////
                        else if (fIOSignal != null)
                        {
                            // With the I/O window open, DIO and monitor requests take turns. For
                            // example, one tick sends the monitor request and sets bGetDigitalIO,
                            // and the next tick sends DIO and clears it. When an alarm query is
                            // due, it takes the monitor's turn, and the DIO turn waits until the
                            // query is no longer due.
                            if (bGetDigitalIO)
                            {
                                Buffer[0] = 0x0A;    /*read request command*/
                                Buffer[1] = 0x01;    /*read DIO*/
                                Buffer[2] = 0x00;
                                bGetDigitalIO = false;
                            }
                            else
                            {
                                if (fAlarm != null && !bErrorQuery && ErrorCode != 0)
                                {
                                    Buffer[0] = 0x08;    /*read request command*/
                                    Buffer[1] = 0x01;    /*read alarm information*/
                                    Buffer[2] = 0x00;
                                }
                                else
                                {
                                    bGetDigitalIO = true;
                                    Buffer[0] = 0x03;    /*read motion monitor*/
                                    Buffer[1] = 0x00;
                                    Buffer[2] = 0x00;
                                }
                            }
                        }
                        ///////////////////////////////////////////////////////////////////////////
                        else if (fAlarm != null && !bErrorQuery && ErrorCode != 0)
                        {
                            // Alarm details are requested only while the Alarms window is open, an
                            // alarm is active and bErrorQuery is still false.
                            Buffer[0] = 0x08;    /*read request command*/
                            Buffer[1] = 0x01;    /*read alarm information*/
                            Buffer[2] = 0x00;
                        }
                        ////////////////////////////////////////////////////////////////////////
                        else
                        {
                            Buffer[0] = 0x03;    /*read motion monitor*/
                            Buffer[1] = 0x00;
                            Buffer[2] = 0x00;
                        }
                        #endregion
                        // Three-byte frame plus checksum; bytes 1 and 2 are zero except in the
                        // DIO, commutation and alarm-information requests.
                        MainForm.SerialPortSendData(Buffer, 3);
                    }
                }
                #endregion

                // The lamps reflect the last monitor reply, which is stored even when its grid
                // rows are hidden.
                if (nRotationDirection != 0)
                {
                    lb_MotorRunning.BackColor = Color.YellowGreen;
                }
                else
                {
                    lb_MotorRunning.BackColor = Color.Silver;
                }

                // A magnitude above 0.1 counts as a nonzero speed reference; since CmdSpeed holds
                // whole numbers, this means any nonzero value.
                if (Math.Abs(CmdSpeed) > 0.1)
                {
                    lb_SpeedReference.BackColor = Color.YellowGreen;
                }
                else
                {
                    lb_SpeedReference.BackColor = Color.Silver;
                }


                if (bMotorPowerOn == 1)
                {
                    lb_MotorPowerOn.BackColor = Color.YellowGreen;
                }
                else
                {
                    lb_MotorPowerOn.BackColor = Color.Silver;
                }


                // With no alarm, the label shows RUN or BB depending on motor power. With an
                // alarm, it shows the code and name from sErrorCode.
                if (ErrorCode == 0)
                {
                    if (bMotorPowerOn == 1)
                    {
                        lb_AppState.Text = "Motor Runing (RUN)";
                    }
                    else
                    {
                        lb_AppState.Text = "Motor base blocked (BB)";
                    }
                    lb_AppState.BackColor = Color.LightSalmon;
                }
                else
                {
                    lb_AppState.BackColor = Color.Tomato;
                    lb_AppState.Text = "ERROR [" + sErrorCode[ErrorCode & 0x00FF, 0] + "]: " + sErrorCode[ErrorCode & 0x00FF, 1];
                }

                // Drive tools become usable only after both parameter tables have been read.
                if (tick1==2)
                {
                    testRunToolStripMenuItem.Enabled = true;
                    tuningToolStripMenuItem.Enabled = true;
                    productInformationToolStripMenuItem.Enabled = true;
                    firmwareUpdateToolStripMenuItem.Enabled = true;
                    softwareResetToolStripMenuItem.Enabled = true;
                    iOSignalAllocationToolStripMenuItem.Enabled = true;
                    softwareResetToolStripMenuItem.Enabled = true;
                    torqueControlToolStripMenuItem.Enabled = true;
                    alarmsToolStripMenuItem.Enabled = true;
                    torqueControlToolStripMenuItem.Enabled = true;
                }
                // Running jog windows are told about an alarm on every tick for as long as it
                // lasts.
                if (ErrorCode != 0)
                {
                    if (fJogManual != null && fJogManual.bJOGManualStart)
                    {
                        fJogManual.Callback(ErrorCode);
                    }
                    if (fJogProgram != null && fJogProgram.bJOGProgramStart)
                    {
                        fJogProgram.Callback(ErrorCode);
                    }
                }
            }
            else
            {
                // With the port closed, ticks are counted. On the third, TimeOutError is set and
                // the counter drops back to 1, so later attempts come every second tick. At 200 ms
                // this gives a first attempt after 600 ms and then one every 400 ms.
                timeOutcounter++;
                if(timeOutcounter >= 3)
                {
                    TimeOutError = true;
                    timeOutcounter = 1;
                }
                else
                {
                    TimeOutError = false;
                }

                // Drive tools are disabled, and any open jog, tuning, alarm, statistics, product,
                // I/O, parameter, mechanical analysis or bandwidth window is closed. Their
                // FormClosed handlers null the fields, so later ticks skip them.
                testRunToolStripMenuItem.Enabled = false;
                tuningToolStripMenuItem.Enabled = false;
                productInformationToolStripMenuItem.Enabled = false;
                firmwareUpdateToolStripMenuItem.Enabled = false;
                softwareResetToolStripMenuItem .Enabled = false;
                iOSignalAllocationToolStripMenuItem.Enabled = false;
                torqueControlToolStripMenuItem.Enabled = false;
                alarmsToolStripMenuItem.Enabled = false;

                if (fJogManual != null)
                {
                    fJogManual.Close();
                }
                if (fJogProgram != null)
                {
                    fJogProgram.Close();
                }
                if (fTuning != null)
                {
                    fTuning.Close();
                }
                if (fAlarm != null)
                {
                    fAlarm.Close();
                }
                if (fAnalyzerStatstic != null)
                {
                    fAnalyzerStatstic.Close();
                }
                if (fProductInfo != null)
                {
                    fProductInfo.Close();
                }
                if (fIOSignal != null)
                {
                    fIOSignal.Close();
                }
                if (fParameter != null)
                {
                    fParameter.Close();
                }
                if (fFFT != null)
                {
                    fFFT.Close();
                }
                if (fBWEvaluate != null)
                {
                    fBWEvaluate.Close();
                }

                lb_MotorPowerOn.BackColor = Color.Silver;
                lb_SpeedReference.BackColor = Color.Silver;
                lb_MotorRunning.BackColor = Color.Silver;

            }

            // Reached only on a closed-port tick, and reopens the same port. If that fails, the
            // start-up sequence is reset so both tables are read again after the next successful
            // open. If it succeeds, the next tick takes the open-port path.
            if (TimeOutError)
            {
                try
                {
                    SerialPortComunicator.SerialPort.Open();
                }
                catch (Exception ex)
                {
                    lb_AppState.Text = "Timeout Error (Communication Error)";
                    EnableSendDataInTimer = true;
                    tick1 = 0;
                    bReadDriverParameters = true;
                    bReadMotorParameters = true;
                    bDriverParametersIsRead = false;
                    bMotorParameterIsRead = false;
                    toolStripStatusLabel1.Text = "Connection Fail";
                }

            }


            // This check runs last in the tick so that, in EtherCAT states 2, 3, 4 and 8, it
            // overrides the enabling done earlier in the same tick.
            if ((EtherCATStm == 2) || (EtherCATStm == 3) || (EtherCATStm == 4) || (EtherCATStm == 8))
            {
                testRunToolStripMenuItem.Enabled = false;
                tuningToolStripMenuItem.Enabled = false;
                firmwareUpdateToolStripMenuItem.Enabled = false;
                softwareResetToolStripMenuItem.Enabled = false;
                torqueControlToolStripMenuItem.Enabled = false;
                
            }
        }

        /// <summary>
        /// Sends 0x08 with sub-code 0, which differs from the timer's alarm-information request
        /// only in the second byte; its checksum is 0x08. It is sent at once, bypassing the timer's
        /// gate, and a closed port brings up the warning box.
        /// </summary>
        private void btnResetError_Click(object sender, EventArgs e)
        {
            Buffer[0] = 0x08;
            Buffer[1] = 0x00;
            Buffer[2] = 0x00;
            MainForm.SerialPortSendData(Buffer, 3);
        }

        /// <summary>
        /// Embeds the parameter window in the right-hand panel, with no exclusion checks. Its data
        /// arrives through SetText's 0x02 case after the shared tables have been updated.
        /// </summary>
        private void parameterToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (fParameter == null)
            {
                fParameter = new Parameter();
                fParameter.TopLevel = false;
                splitContainer1.Panel2.Controls.Add(fParameter);
                fParameter.FormClosed += new FormClosedEventHandler(FParameters_FormClosed);
                fParameter.Show();
            }
        }

        private void FParameters_FormClosed(object sender, FormClosedEventArgs e)
        {
            fParameter = null;
        }

        /// <summary>
        /// Mechanical analysis is refused under EtherCAT control and while a jog, tuning or
        /// bandwidth tool is open; otherwise it is embedded in the right-hand panel.
        /// </summary>
        private void frequencyResponseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((EtherCATStm == 2) || (EtherCATStm == 3) || (EtherCATStm == 4) || (EtherCATStm == 8))
            {
                MessageBox.Show("The Driver is controlled by EtherCAT.\r\nCan not open this Program.");
            }
            else if (fJogManual != null || fJogProgram != null)
            {
                MessageBox.Show("JOG Program is openning.\r\nPlease stop JOG Program and open Mechanical Analysis Program again");
            }
            else if (fTuning != null)
            {
                MessageBox.Show("Tuning Program is openning.\r\nPlease stop Tuning Program and open Mechanical Analysis Program again");
            }
            else if (fBWEvaluate != null)
            {
                MessageBox.Show("Bandwidth Evaluate Program is openning.\r\nPlease stop Bandwidth Evaluate Program and open Mechanical Analysis Program again");
            }
            else
            {
                if (fFFT == null)
                {
                    fFFT = new FFT();
                    fFFT.TopLevel = false;
                    splitContainer1.Panel2.Controls.Add(fFFT);
                    fFFT.FormClosed += new FormClosedEventHandler(fFFT_FormClosed);
                    fFFT.Show();
                }
            }
        }

        private void fFFT_FormClosed(object sender, FormClosedEventArgs e)
        {
            fFFT = null;
        }

        /// <summary>
        /// After the same exclusion checks, the user must confirm a warning dialog before the reset
        /// dialog opens modally. The timer keeps ticking during the modal dialog but sends nothing
        /// while bEnableSwReset is set.
        /// </summary>
        private void softwareResetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fJogManual != null || fJogProgram != null)
            {
                MessageBox.Show("JOG Program is openning.\r\nPlease stop JOG Program and open Software Reset again");
            }
            else if (fTuning != null)
            {
                MessageBox.Show("Tuning Program is openning.\r\nPlease stop Tuning Program and open Software Reset again");
            }
            else if (fBWEvaluate != null)
            {
                MessageBox.Show("Bandwidth Evaluate Program is openning.\r\nPlease stop Bandwidth Evaluate Program and open Software Reset again");
            }
            else if (fFFT != null)
            {
                MessageBox.Show("Mechanical Analysis Program is openning.\r\nPlease stop Mechanical Analysis Program and open Software Reset again");
            }
            else
            {
                if (fSReset == null)
                {
                    fSWResetWrning = new Software_Reset_Warning();
                    if (fSWResetWrning.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        fSReset = new Software_Reset();
                        fSReset.FormClosed += new FormClosedEventHandler(fSReset_FormClosed);
                        fSReset.ShowDialog();
                    }
                }
            }
        }

        private void fSReset_FormClosed(object sender, FormClosedEventArgs e)
        {
            fSReset = null;
        }

        /// <summary>
        /// Refused under EtherCAT control and while jog, tuning, bandwidth or analysis tools are
        /// open. ExecuteFWUpdate is set before the modal dialog opens, so timer requests do not mix
        /// with the update exchange.
        /// </summary>
        private void firmwareUpdateToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if ((EtherCATStm == 2) || (EtherCATStm == 3) || (EtherCATStm == 4) || (EtherCATStm == 8))
            {
                MessageBox.Show("The Driver is controlled by EtherCAT.\r\nCan not open this Program.");
            }
            else if (fJogManual != null || fJogProgram != null)
            {
                MessageBox.Show("JOG Program is openning.\r\nPlease stop JOG Program and open Firmware Update again");
            }
            else if (fTuning != null)
            {
                MessageBox.Show("Tuning Program is openning.\r\nPlease stop Tuning Program and open Firmware Update again");
            }
            else if (fBWEvaluate != null)
            {
                MessageBox.Show("Bandwidth Evaluate Program is openning.\r\nPlease stop Bandwidth Evaluate Program and open Firmware Update again");
            }
            else if (fFFT != null)
            {
                MessageBox.Show("Mechanical Analysis Program is openning.\r\nPlease stop Mechanical Analysis Program and open Firmware Update again");
            }
            else
            {
                if (fFUpdate == null)
                {
                    ExecuteFWUpdate = true;
                    fFUpdate = new Firmware_Update();
                    fFUpdate.FormClosed += new FormClosedEventHandler(fFUpdate_FormClosed);
                    fFUpdate.ShowDialog();
                }
            }
        }

        private void fFUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            fFUpdate = null;
        }

        /// <summary>
        /// Embedded in the right-hand panel. Its data comes from the 0x09 reply, which the timer
        /// requests while RequestDriverInfo is set.
        /// </summary>
        private void productInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fProductInfo == null)
            {
                fProductInfo = new Product_Information();
                fProductInfo.TopLevel = false;
                splitContainer1.Panel2.Controls.Add(fProductInfo);
                fProductInfo.FormClosed += new FormClosedEventHandler(fProductInfo_FormClosed);
                fProductInfo.Show();
            }
        }

        private void fProductInfo_FormClosed(object sender, FormClosedEventArgs e)
        {
            fProductInfo = null;
        }

        /// <summary>
        /// Embedded in the right-hand panel; while it is open, the timer alternates DIO and monitor
        /// requests.
        /// </summary>
        private void iOSignalAllocationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fIOSignal == null)
            {
                fIOSignal = new IO_Signal();
                fIOSignal.TopLevel = false;
                splitContainer1.Panel2.Controls.Add(fIOSignal);
                fIOSignal.FormClosed += new FormClosedEventHandler(fIOSignal_FormClosed);
                fIOSignal.Show();
            }
        }

        private void fIOSignal_FormClosed(object sender, FormClosedEventArgs e)
        {
            fIOSignal = null;
        }

        /// <summary>
        /// Refused under EtherCAT control and while jog, tuning or mechanical analysis tools are
        /// open; otherwise embedded in the right-hand panel.
        /// </summary>
        private void bandwidthEvaluateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((EtherCATStm == 2) || (EtherCATStm == 3) || (EtherCATStm == 4) || (EtherCATStm == 8))
            {
                MessageBox.Show("The Driver is controlled by EtherCAT.\r\nCan not open this Program.");
            }
            else if (fJogManual != null || fJogProgram != null)
            {
                MessageBox.Show("JOG Program is openning.\r\nPlease stop JOG Program and open Bandwidth Evaluate Program again");
            }
            else if (fTuning != null)
            {
                MessageBox.Show("Tuning Program is openning.\r\nPlease stop Tuning Program and open Bandwidth Evaluate Program again");
            }
            else if (fFFT != null)
            {
                MessageBox.Show("Mechanical Analysis Program is openning.\r\nPlease stop Mechanical Analysis Program and open Bandwidth Evaluate Program again");
            }
            else
            {
                if (fBWEvaluate == null)
                {
                    fBWEvaluate = new Bandwidth_Evaluate();
                    fBWEvaluate.TopLevel = false;
                    splitContainer1.Panel2.Controls.Add(fBWEvaluate);
                    fBWEvaluate.FormClosed += new FormClosedEventHandler(fBWEvaluate_FormClosed);
                    fBWEvaluate.Show();
                }
            }
        }

        private void fBWEvaluate_FormClosed(object sender, FormClosedEventArgs e)
        {
            fBWEvaluate = null;
        }

        /// <summary>
        /// Opens modally, and only while the trace window is open.
        /// </summary>
        private void analyzeStatisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fTrace != null)
            {
                if (fAnalyzerStatstic == null)
                {
                    fAnalyzerStatstic = new AnalyzerStatistics();
                    fAnalyzerStatstic.FormClosed += new FormClosedEventHandler(fAnalyzerStatstic_FormClosed);
                    fAnalyzerStatstic.ShowDialog();
                }
            }
        }

        private void fAnalyzerStatstic_FormClosed(object sender, FormClosedEventArgs e)
        {
            fAnalyzerStatstic = null;
        }

        /// <summary>
        /// Top-level owned window. While it is open and an alarm is active, the timer requests
        /// alarm details for as long as bErrorQuery stays false.
        /// </summary>
        private void alarmsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fAlarm == null)
            {
                fAlarm = new Alarms();
                fAlarm.TopLevel = true;
                fAlarm.FormClosed += new FormClosedEventHandler(fAlarm_FormClosed);
                fAlarm.ShowInTaskbar = false;
                fAlarm.Owner = this;
                fAlarm.Show();
            }
        }

        /// <summary>
        /// Resetting bErrorQuery lets the next Alarms window request details again.
        /// </summary>
        private void fAlarm_FormClosed(object sender, FormClosedEventArgs e)
        {
            fAlarm = null;
            bErrorQuery = false;
        }

        /// <summary>
        /// Blocked by the same tools as the others, checked in the order tuning, mechanical
        /// analysis, bandwidth, then jog. No alarm check is made here; the timer disables this menu
        /// entry in EtherCAT states 2, 3, 4 and 8.
        /// </summary>
        private void torqueControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fTuning != null)
            {
                MessageBox.Show("Tuning Program is openning.\r\nPlease stop Tuning Program and open Torque Control Program again");
            }
            else if (fFFT != null)
            {
                MessageBox.Show("Mechanical Analysis Program is openning.\r\nPlease stop Mechanical Analysis Program and open Torque Control Program again");
            }
            else if (fBWEvaluate != null)
            {
                MessageBox.Show("Bandwidth Evaluate Program is openning.\r\nPlease stop Bandwidth Evaluate Program and open Torque Control Program again");
            }
            else if (fJogManual != null || fJogProgram != null)
            {
                MessageBox.Show("JOG Program is openning.\r\nPlease stop JOG Program and open Torque Control Program again");
            }
            else 
            {
                if (fTorqueCtrl == null)
                {
                    fTorqueCtrl = new Torque_Control();
                    fTorqueCtrl.TopLevel = true;
                    fTorqueCtrl.FormClosed += new FormClosedEventHandler(fTorqueCtrl_FormClosed);
                    fTorqueCtrl.ShowInTaskbar = false;
                    fTorqueCtrl.Owner = this;
                    fTorqueCtrl.Show();
                }
            }

        }

        private void fTorqueCtrl_FormClosed(object sender, FormClosedEventArgs e)
        {
            fTorqueCtrl = null;
        }

            
        /// <summary>
        /// Shows a new About dialog modally on each click.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fAbout = new About();
            fAbout.ShowDialog();
        }

        #endregion
    }
}
