/*
 * Updates a servo drive's firmware from a dialog, using a programming file that holds two byte
 * images: one for the MCU, and one named PAL in the fields and FPGA in the step names. The Load
 * handler parses and checksums the file and enables Download, which resets the state and starts a
 * 20 ms timer. Each tick acts on ExecuteStep, usually resending the current step's request.
 * UpdateFlag, reached through the GMessage delegate with a reply already split into string fields,
 * sets the flags or moves ExecuteStep that the next tick reads. The MCU image goes in 128-byte
 * chunks, each followed by a flash write at its offset. The second image goes in 132-byte halves,
 * two per 264-byte page, each page followed by a flash write.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Management;
using System.IO;

namespace EtherCATACServoDriver
{
    /// <summary>
    /// Keeps all update state in instance fields shared by timer1_Tick and UpdateFlag. The outgoing
    /// frame is built in MainForm.Buffer and sent through MainForm or SerialPortComunicator
    /// statics, so this dialog assumes the main form's serial port is already set up.
    /// </summary>
    public class Firmware_Update : Form
    {
        #region Firmware Update

        /// <summary>
        /// The numbers run from IDLE = 0 upward by one. UpdateFlag matches a reply's third field
        /// against them, and STOP_DEVICE sends its own number as the request code, so inserting or
        /// reordering members changes what is sent and which replies are recognised.
        /// </summary>
        public enum FIRMWARE_UPDATE_STEP : int
        {
            IDLE = 0,
            STOP_DEVICE,
            RESET_DRIVER,
            CHECK_DRIVER_STATUS,
            CLEAR_APPLICATION_PROGRAM,
            DOWNLOAD_MCU_FIRMWARE,
            WRITE_MCU_DATA_TO_FLASH,
            CLEAR_MCU_UPDATE_FLAG,
            WRITE_MCU_FINISH,
            EREASE_FPGA_SPI_FLASH,
            CHECK_FPGA_SPI_FLASH_IS_CLEAR,
            SEND_FPGA_PAGE_DATA,
            WRITE_FPGA_PAGE_DATA_TO_SPI_FLASH,
            FINISH,
        }

        /// <summary>
        /// Takes one reply as string fields. UpdateFlag reads field 1 as the command, field 2 as
        /// the step number, and fields 3 to 5 as step-specific values.
        /// </summary>
        public delegate void GetMsg(String[] Code);

        int[] MemoryData;
        /// <summary>
        /// Holds the current FIRMWARE_UPDATE_STEP as a ushort. timer1_Tick reads it every tick;
        /// both timer1_Tick and UpdateFlag write it.
        /// </summary>
        ushort ExecuteStep = 0;

        /// <summary>
        /// These four flags are set by UpdateFlag when the matching reply arrives and read by the
        /// next tick. btnStartUpdate_Click clears them so an earlier run's replies carry no weight.
        /// </summary>
        bool DeviceStopped = false;
        bool ProgramCleared = false;
        bool FirmwareCleared = false;
        bool DeviceIsInBootMode = false;

        /// <summary>
        /// Both are filled by btnBrowser_Click from the file's hex lines and replaced on each load.
        /// </summary>
        byte[] nMCUMemoryBuffer;
        byte[] nPALMemoryBuffer;

        int nMCUMemSize = 0;
        int nPALMemSize = 0;

        /// <summary>
        /// Set by UpdateFlag when the erase-status reply reports "1"; until then
        /// CHECK_FPGA_SPI_FLASH_IS_CLEAR keeps polling.
        /// </summary>
        bool FlashIsCleared = false;
        bool MCUIsUpdate = false;
        bool PALIsUpdate = false;

        /// <summary>
        /// Count of whole 264-byte pages, used only to scale the progress bar; for a 600-byte image
        /// it is 2.
        /// </summary>
        int PALTotalPages;
        /// <summary>
        /// Number of the next 264-byte page to write; it advances only when the drive echoes the
        /// page just written.
        /// </summary>
        int PALPageWrite = 0;
        /// <summary>
        /// PALOffset1 is 0 or 132 and marks which half of the page is being sent. PALOffset2 counts
        /// the acknowledged 132-byte halves, so it is also the index of the next half in
        /// nPALMemoryBuffer.
        /// </summary>
        int PALOffset1 = 0;
        int PALOffset2 = 0;
        /// <summary>
        /// Count of whole 132-byte halves in the image (length / 132); a 600-byte image gives 4,
        /// and its last 72 bytes go as a shorter remainder.
        /// </summary>
        int PALOffsetLength;

        /// <summary>
        /// Number of bytes in the last MCU chunk sent; UpdateFlag compares the drive's echo against
        /// it before the flash write.
        /// </summary>
        int MCUDatasLength = 0;
        /// <summary>
        /// Last erase-progress value from the drive. It is shown as a percentage of 5000, capped at
        /// 100.
        /// </summary>
        int Delayms = 0;

        /// <summary>
        /// Start of the current 128-byte MCU chunk within nMCUMemoryBuffer. It is also sent as the
        /// flash-write address and must be echoed back.
        /// </summary>
        int MCUAddressOffset = 0;
        private System.ComponentModel.IContainer components = null;
        private Button btnBrowser;
        private ProgressBar PBarUpdate;
        private Button btnStartUpdate;
        private Label lbUpdateStatus;
        private Label lbUpdatePercent;
        private Timer timer1;
        private RichTextBox rtbxStatus;
        private Button btnFinish;
        /// <summary>
        /// Bound to UpdateFlag in the constructor; replies reach the state machine by invoking it.
        /// </summary>
        public Firmware_Update.GetMsg GMessage;
        private Label label1;
        private TextBox txtFwVersion;
        private Label label2;
        /// <summary>
        /// Tick counter that spaces requests in RESET_DRIVER and CHECK_DRIVER_STATUS; cleared by
        /// btnStartUpdate_Click.
        /// </summary>
        private int nDelayCycle = 0;

        #endregion
        /// <summary>
        /// Builds the controls and binds GMessage to UpdateFlag so replies can reach this form
        /// before any update starts.
        /// </summary>
        public Firmware_Update()
        {
            InitializeComponent();
            // Allocates 1024 * 128 = 131072 ints.
            MemoryData = new int[1024 * 128];
            GMessage = new GetMsg(UpdateFlag);

        }

        private void btnBrowser_Click(object sender, EventArgs e)
        {
            byte MCUCheckSum = 0;
            byte PALCheckSum = 0;

            OpenFileDialog ofdOpenFile = new OpenFileDialog();

            ofdOpenFile.Filter = "Programming file (*.spf)|*.spf";

            if (ofdOpenFile.ShowDialog() == DialogResult.OK)
            {
                // A file too short or not in the expected layout is refused like a file of another
                // kind; the buffers may already hold part of it, so Download is disabled as after a
                // checksum error.
                try
                {
                    String[] FileLines = File.ReadAllLines(ofdOpenFile.FileName);

                    // Split(':')[1] takes only the text between the first and second colon. A line
                    // with no colon throws, and that lands in the catch below.
                    if(FileLines[0].Split(':')[1] != "ECAT AC Servo Driver Programming File")
                    {
                        MessageBox.Show("Programing File is not compatible", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Sizes are hexadecimal byte counts; "1A0" gives 416.
                    nMCUMemSize = Convert.ToInt32(FileLines[3].Split(':')[1], 16);
                    nPALMemSize = Convert.ToInt32(FileLines[7].Split(':')[1], 16);

                    nMCUMemoryBuffer = new byte[nMCUMemSize];
                    nPALMemoryBuffer = new byte[nPALMemSize];

                    for (int i = 0; i < nMCUMemSize; i++)
                    {
                        // Each byte is two hex characters at position 2*i. A data line shorter
                        // than twice the stated size throws ArgumentOutOfRangeException, which the
                        // catch turns into the incompatible-file message.
                        nMCUMemoryBuffer[i] = Convert.ToByte(FileLines[4].Substring(2*i, 2), 16);
                        MCUCheckSum += nMCUMemoryBuffer[i];
                    }

                    for (int i = 0; i < nPALMemSize; i++)
                    {
                        nPALMemoryBuffer[i] = Convert.ToByte(FileLines[8].Substring(2*i, 2), 16);
                        PALCheckSum += nPALMemoryBuffer[i];
                    }

                    // The byte sum wraps modulo 256 and is then negated in two's complement. For
                    // bytes 0x10 and 0x20 the sum is 0x30, and (byte)(~0x30 + 1) is 0xD0, which
                    // must equal the hex value stored after the colon.
                    MCUCheckSum = (byte)(~MCUCheckSum + 1);
                    PALCheckSum = (byte)(~PALCheckSum + 1);

                    // Either image failing its checksum aborts the load and disables the Download
                    // button, as the buffers now hold the refused file.
                    if ((MCUCheckSum != Convert.ToByte(FileLines[5].Split(':')[1], 16)) || (PALCheckSum != Convert.ToByte(FileLines[9].Split(':')[1], 16)))
                    {
                        rtbxStatus.Text += "-> Firmware Checksum Error";
                        txtFwVersion.Text = "";
                        btnStartUpdate.Enabled = false;
                        return;
                    }

                    // Integer division drops any partial page or half. For 600 bytes this gives 2
                    // pages and 4 halves, and the 72-byte tail is handled by the remainder branch
                    // of SEND_FPGA_PAGE_DATA.
                    PALTotalPages = nPALMemoryBuffer.Length / 264;
                    PALOffsetLength = nPALMemoryBuffer.Length / 132;

                    rtbxStatus.Text += "-> Load Programming File: " + ofdOpenFile.FileName + " successfully\r\n";

                    txtFwVersion.Text = FileLines[1].Split(':')[1];

                    btnStartUpdate.Enabled = true;
                }
                catch (Exception)
                {
                    MessageBox.Show("Programing File is not compatible", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtFwVersion.Text = "";
                    btnStartUpdate.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Starts the sequence at STOP_DEVICE; only reachable after a file passed its checksums in
        /// btnBrowser_Click. Every step starts afresh, also after an update cancelled midway.
        /// </summary>
        private void btnStartUpdate_Click(object sender, EventArgs e)
        {
            // Clears every reply flag and counter that the tick and UpdateFlag share, so only
            // replies to this run can advance it. MCUDatasLength is not reset here;
            // DOWNLOAD_MCU_FIRMWARE sets it before it is compared.
            DeviceStopped = ProgramCleared = DeviceIsInBootMode = FirmwareCleared = FlashIsCleared = false;
            MCUAddressOffset = PALOffset1 = PALOffset2 = PALPageWrite = Delayms = nDelayCycle = 0;
            // Starting the timer is what runs the sequence; Load and Download stay disabled until
            // it ends or fails.
            timer1.Enabled = true;
            btnStartUpdate.Enabled = false;
            btnBrowser.Enabled = false;
            ExecuteStep = (ushort)Firmware_Update.FIRMWARE_UPDATE_STEP.STOP_DEVICE;
            btnFinish.Enabled = false;
        }

        /// <summary>
        /// Runs once per 20 ms tick and acts on ExecuteStep. Most steps resend their request every
        /// tick until UpdateFlag records the reply, so repeated replies are expected and UpdateFlag
        /// guards against them. A failed SerialPortSendData stops the timer and re-enables
        /// Download, and from the second image's erase onward it also resets progress and enables
        /// Close.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            switch (ExecuteStep)
            {
                case (ushort)FIRMWARE_UPDATE_STEP.IDLE: break;
                case (ushort)FIRMWARE_UPDATE_STEP.STOP_DEVICE:
                    {
                        if (DeviceStopped == false)
                        {
                            // Sends ExecuteStep itself (1 for STOP_DEVICE) as the request code
                            // with an empty payload, repeating each tick until DeviceStopped is
                            // set.
                            MainForm.Buffer[0] = (byte)MainForm.Command.SEND_DATA;
                            MainForm.Buffer[1] = Convert.ToByte(ExecuteStep);
                            MainForm.Buffer[2] = 0;
                            if (!MainForm.SerialPortSendData(MainForm.Buffer, 3))
                            {
                                btnStartUpdate.Enabled = true;
                                timer1.Enabled = false;
                                rtbxStatus.Text += "-> Error Communication, update canceled\r\n";
                                return;
                            }
                            lbUpdateStatus.Text = "Clearing Program";
                        }
                        else
                        {
                            ExecuteStep = (ushort)Firmware_Update.FIRMWARE_UPDATE_STEP.RESET_DRIVER;
                            rtbxStatus.Text += "-> Program Stopped\r\n";
                            // Marks the main form's drive and motor parameters as not yet read,
                            // since the drive is about to be reset and reflashed.
                            MainForm.bDriverParametersIsRead = false;
                            MainForm.bMotorParameterIsRead = false;
                        }
                    } 
                    break;
                case (ushort)FIRMWARE_UPDATE_STEP.RESET_DRIVER:
                    {
                        if (nDelayCycle % 20 == 0)
                        {
                            // ProgramCleared is set by any reply whose step field is RESET_DRIVER;
                            // until then the reset request is sent again.
                            if (ProgramCleared)
                            {
                                ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.CHECK_DRIVER_STATUS;
                            }
                            else
                            {
                                // While the port is closed nothing is sent and the step stays, so
                                // the sequence waits here without an error.
                                if (SerialPortComunicator.SerialPort.IsOpen)
                                {
                                    MainForm.Buffer[0] = (byte)MainForm.Command.SEND_DATA;
                                    MainForm.Buffer[1] = (byte)MainForm.Data.RESET_REQUEST;
                                    MainForm.Buffer[2] = 1;
                                    MainForm.Buffer[3] = 1;
                                    MainForm.Buffer[4] = 17;
                                    try
                                    {
                                        // Writes straight to the port instead of going through
                                        // SerialPortSendData. A throw only ends this tick, leaving
                                        // the step unchanged for a later retry, and does not
                                        // cancel the update.
                                        SerialPortComunicator.SerialPort.Write(MainForm.Buffer, 0, 5);
                                        MainForm.ClearBuffer(MainForm.Buffer);
                                    }
                                    catch (Exception)
                                    {
                                        break;
                                    }
                                    lbUpdateStatus.Text = "Resetting Device";
                                }
                            }
                        }
                        else
                            nDelayCycle++;
                    }
                    break;
                case (ushort)FIRMWARE_UPDATE_STEP.CHECK_DRIVER_STATUS:
                    {
                        // Polls status every tenth tick (about 200 ms at the 20 ms interval); the
                        // count restarts at 1 after each poll, so the next poll is ten ticks later.
                        if(nDelayCycle % 10 == 0)
                        {
                            try
                            {
                                if (SerialPortComunicator.SerialPort.IsOpen)
                                {
                                    // DeviceIsInBootMode is set by any reply carrying the
                                    // CHECK_DRIVER_STATUS step number; the reply's contents are
                                    // not examined.
                                    if (!DeviceIsInBootMode)
                                    {
                                        MainForm.Buffer[0] = (byte)MainForm.Command.SEND_DATA;
                                        MainForm.Buffer[1] = (byte)MainForm.Data.CHECK_DRIVER_STATUS;
                                        MainForm.Buffer[2] = 0;
                                        MainForm.Buffer[3] = 16;
                                        SerialPortComunicator.SerialPort.Write(MainForm.Buffer, 0, 4);
                                        MainForm.ClearBuffer(MainForm.Buffer);
                                    }
                                    else
                                    {
                                        rtbxStatus.Text += "-> Device In Boot Mode\r\n";
                                        ExecuteStep = (ushort)Firmware_Update.FIRMWARE_UPDATE_STEP.CLEAR_APPLICATION_PROGRAM;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Leaving here skips nDelayCycle = 1, so the count stays a
                                // multiple of ten and the poll is retried on the next tick.
                                break;
                            }
                             
                            nDelayCycle = 1;
                        }
                        else
                        {
                            nDelayCycle++;
                        }
                        
                    }
                    break;
                case (ushort)FIRMWARE_UPDATE_STEP.CLEAR_APPLICATION_PROGRAM:
                    {
                        // FirmwareCleared becomes true only when the reply's field 4 is "1"; any
                        // other reply leaves it false, so the erase request is sent again.
                        if (FirmwareCleared == false)
                        {
                            btnBrowser.Enabled = false;
                            MainForm.Buffer[0] = (byte)MainForm.Command.SEND_DATA;
                            MainForm.Buffer[1] = (byte)MainForm.Data.CLEAR_APPLICATION_PROGRAM;
                            MainForm.Buffer[2] = 0;
                            if (!MainForm.SerialPortSendData(MainForm.Buffer, 3))
                            {
                                btnBrowser.Enabled = true;
                                timer1.Enabled = false;
                                btnStartUpdate.Enabled = true;
                                lbUpdateStatus.Text = "Firmware Update Error";
                                rtbxStatus.Text += "-> Error Communication, update canceled\r\n";
                                return;
                            }
                        }
                        else
                        {
                            rtbxStatus.Text += "-> MCU Program is Erased\r\n";
                            // Returning right after the switch to the MCU download means its first
                            // chunk goes out on the next tick.
                            ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.DOWNLOAD_MCU_FIRMWARE;
                            return;
                        }
                        
                    }
                    break;
                case (ushort)FIRMWARE_UPDATE_STEP.DOWNLOAD_MCU_FIRMWARE:
                    {
                        btnBrowser.Enabled = false;
                        MainForm.Buffer[0] = (byte)MainForm.Command.SEND_DATA;
                        MainForm.Buffer[1] = (byte)MainForm.Data.DOWNLOAD_BOOTBLOCK_DATA;

                        // Copies up to 128 bytes starting at MCUAddressOffset into the frame from
                        // index 4. For a 300-byte image the chunk at offset 256 copies 44 bytes,
                        // and MCUDatasLength ends at 44.
                        for (int i = 0; i < 128; i++)
                        {
                            if((MCUAddressOffset + i) < nMCUMemoryBuffer.Length)
                            {
                                MainForm.Buffer[4 + i] = nMCUMemoryBuffer[MCUAddressOffset + i];
                                MCUDatasLength = i + 1;
                            }
                        }

                        // The frame is command, code, payload length, data length, then data. The
                        // payload length counts the data-length byte, so a 128-byte chunk gives
                        // 129 and a frame of 132 bytes.
                        MainForm.Buffer[3] = Convert.ToByte(MCUDatasLength);
                        MainForm.Buffer[2] = Convert.ToByte(MCUDatasLength + 1);

                        // The chunk is resent every tick until UpdateFlag sees MCUDatasLength
                        // echoed and switches to WRITE_MCU_DATA_TO_FLASH.
                        if (!MainForm.SerialPortSendData(MainForm.Buffer, MCUDatasLength + 4))
                        {
                            btnBrowser.Enabled = true;
                            btnStartUpdate.Enabled = true;
                            timer1.Enabled = false;
                            lbUpdateStatus.Text = "Firmware Update Error";
                            rtbxStatus.Text += "-> Error Communication, update canceled\r\n";
                            return;
                        }
                    }
                    break;
                case (ushort)FIRMWARE_UPDATE_STEP.WRITE_MCU_DATA_TO_FLASH:
                    {
                        MainForm.Buffer[0] = (byte)MainForm.Command.SEND_DATA;
                        MainForm.Buffer[1] = (byte)MainForm.Data.WRITE_MCU_DATA_TO_FLASH;
                        MainForm.Buffer[2] = 4;
                        // The offset goes as four bytes, most significant first, so offset 256 is
                        // sent as 00 00 01 00.
                        MainForm.Buffer[3] = Convert.ToByte((MCUAddressOffset >> 24) & 0xFF);
                        MainForm.Buffer[4] = Convert.ToByte((MCUAddressOffset >> 16) & 0xFF);
                        MainForm.Buffer[5] = Convert.ToByte((MCUAddressOffset >> 8) & 0xFF);
                        MainForm.Buffer[6] = Convert.ToByte(MCUAddressOffset & 0xFF);

                        if (!MainForm.SerialPortSendData(MainForm.Buffer, 7))
                        {
                            btnBrowser.Enabled = true;
                            btnStartUpdate.Enabled = true;
                            timer1.Enabled = false;
                            lbUpdateStatus.Text = "Firmware Update Error";
                            rtbxStatus.Text += "-> Error Communication, update canceled\r\n";
                            return;
                        }

                        // Progress is the share of the image before the current chunk. For 300
                        // bytes the offsets 0, 128 and 256 show 0%, 42% and 85%.
                        PBarUpdate.Value = (100 * MCUAddressOffset) / nMCUMemoryBuffer.Length;
                        lbUpdatePercent.Text = PBarUpdate.Value.ToString() + "%";
                        lbUpdateStatus.Text = "Downloading MCU Program";
                    }
                    break;
                case (ushort)FIRMWARE_UPDATE_STEP.CLEAR_MCU_UPDATE_FLAG:
                    {
                        btnBrowser.Enabled = false;
                        MainForm.Buffer[0] = (byte)MainForm.Command.SEND_DATA;
                        MainForm.Buffer[1] = (byte)MainForm.Data.CLEAR_MCU_UPDATE_FLAG;
                        MainForm.Buffer[2] = 1;
                        MainForm.Buffer[3] = 0;

                        // Repeats each tick until a reply whose field 3 is 0 moves the step to
                        // WRITE_MCU_FINISH.
                        if (!MainForm.SerialPortSendData(MainForm.Buffer, 4))
                        {
                            btnBrowser.Enabled = true;
                            btnStartUpdate.Enabled = true;
                            timer1.Enabled = false;
                            lbUpdateStatus.Text = "Firmware Update Error";
                            rtbxStatus.Text += "-> Error Communication, update canceled\r\n";
                            return;
                        }
                    }
                    break;
                case (ushort)FIRMWARE_UPDATE_STEP.WRITE_MCU_FINISH:
                    {
                        // Runs for a single tick and goes straight on to the second image's erase,
                        // without any request.
                        lbUpdateStatus.Text = "MCU Update successfully";
                        rtbxStatus.Text += "-> MCU is Updated\r\n";
                        ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.EREASE_FPGA_SPI_FLASH;
                        MCUIsUpdate = true;
                    }
                    break;
                case (ushort)FIRMWARE_UPDATE_STEP.EREASE_FPGA_SPI_FLASH:
                    {
                        // Stops the main form's own periodic traffic so it does not interleave
                        // with the logic-chip transfer; FINISH turns it back on, and so does
                        // closing the dialog after an error exit here.
                        MainForm.EnableSendDataInTimer = false;

                        MainForm.Buffer[0] = (byte)MainForm.Command.SEND_DATA;
                        MainForm.Buffer[1] = (byte)MainForm.Data.EREASE_FPGA_SPI_FLASH;
                        MainForm.Buffer[2] = 0;

                        if (!MainForm.SerialPortSendData(MainForm.Buffer, 3))
                        {
                            btnStartUpdate.Enabled = true;
                            timer1.Enabled = false;
                            rtbxStatus.Text += "-> Communication Error, update canceled\r\n";
                            PBarUpdate.Value = 0;
                            lbUpdatePercent.Text = "0%";
                            lbUpdateStatus.Text = "Firmware Update Error";
                            MessageBox.Show("Problem in communication.\nPlease check COM Port!", "Warning",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            btnFinish.Enabled = true;
                            return;
                        }

                        // Moves on without waiting for a reply to the erase request.
                        // CHECK_FPGA_SPI_FLASH_IS_CLEAR then polls until the drive reports the
                        // erase done.
                        ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.CHECK_FPGA_SPI_FLASH_IS_CLEAR;
                    }
                    break;
                case (ushort)FIRMWARE_UPDATE_STEP.CHECK_FPGA_SPI_FLASH_IS_CLEAR:
                    {
                        if (FlashIsCleared == false)
                        {
                            MainForm.Buffer[0] = (byte)MainForm.Command.SEND_DATA;
                            MainForm.Buffer[1] = (byte)MainForm.Data.CHECK_FPGA_SPI_ERASE_STATUS;
                            MainForm.Buffer[2] = 0;

                            if (!MainForm.SerialPortSendData(MainForm.Buffer, 3))
                            {
                                btnStartUpdate.Enabled = true;
                                timer1.Enabled = false;
                                rtbxStatus.Text += "-> Communication Error, update canceled\r\n";
                                PBarUpdate.Value = 0;
                                lbUpdatePercent.Text = "0%";
                                lbUpdateStatus.Text = "Firmware Update Error";
                                MessageBox.Show("Problem in communication.\nPlease check COM Port!", "Warning",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                btnFinish.Enabled = true;
                                return;
                            }

                            lbUpdateStatus.Text = "Clearing the PAL Program";

                            // Scales the drive's last erase value against 5000 and caps it at 100,
                            // because ProgressBar.Value rejects values above its maximum. A value
                            // of 2500 shows 50%, and 7000 shows 100%.
                            if ((100 * Delayms )/5000 > 100)
                            {
                                PBarUpdate.Value = 100;
                            }
                            else
                            {
                                PBarUpdate.Value = (100 * Delayms) / 5000;
                            }

                            lbUpdatePercent.Text = PBarUpdate.Value.ToString() + "%";
                        }
                        else
                        {
                            rtbxStatus.Text += "-> PAL Program is Erased\r\n";
                            PBarUpdate.Value = 0;
                            lbUpdatePercent.Text = "0%";
                            ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.SEND_FPGA_PAGE_DATA;
                        }
                            
                    }
                    break;
                case (ushort)FIRMWARE_UPDATE_STEP.SEND_FPGA_PAGE_DATA:
                    {
                        int PALPageLength = 0;

                        MainForm.Buffer[0] = (byte)MainForm.Command.SEND_DATA;
                        MainForm.Buffer[1] = (byte)MainForm.Data.SEND_FPGA_DATA_BUFFER;
                        
                        // Tells the drive which half of its page buffer the data fills: 0 for the
                        // first half, 132 for the second.
                        MainForm.Buffer[3] = Convert.ToByte(PALOffset1 & 0xFF);

                        // Full 132-byte halves are sent until PALOffsetLength; after that the
                        // remainder, length minus 132 * PALOffset2, is sent, which is zero when
                        // the image ends with a first half (an odd multiple of 132); an image of
                        // whole pages ends with its last page write.
                        if (PALOffset2 < PALOffsetLength)
                        {
                            MainForm.Buffer[4] = 132;
                            for (short i = 0; i < 132; i++)
                            {
                                MainForm.Buffer[5 + i] = nPALMemoryBuffer[(132 * PALOffset2) + (i)];
                            }
                            PALPageLength = 132;
                        }
                        else
                        {
                            PALPageLength = nPALMemoryBuffer.Length - 132*(PALOffset2);
                            MainForm.Buffer[4] = Convert.ToByte(PALPageLength);
                            for (short i = 0; i < PALPageLength; i++)
                            {
                                MainForm.Buffer[5 + i] = nPALMemoryBuffer[(132 * PALOffset2) + (i)];
                            }
                        }

                        // The payload length covers the offset byte, the length byte and the data,
                        // so a full half gives 134 and a 137-byte frame.
                        MainForm.Buffer[2] = Convert.ToByte(PALPageLength + 2);

                        // The same half is resent each tick until UpdateFlag counts its reply,
                        // which is why UpdateFlag has to ignore repeated replies.
                        if (!MainForm.SerialPortSendData(MainForm.Buffer, PALPageLength + 5))
                        {
                            btnStartUpdate.Enabled = true;
                            timer1.Enabled = false;
                            rtbxStatus.Text += "-> Communication Error, update canceled\r\n";
                            PBarUpdate.Value = 0;
                            lbUpdatePercent.Text = "0%";
                            lbUpdateStatus.Text = "Firmware Update Error";
                            MessageBox.Show("Problem in communication.\nPlease check COM Port!", "Warning",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            btnFinish.Enabled = true;
                            return;
                        }
                    }
                    break;
                case (ushort)FIRMWARE_UPDATE_STEP.WRITE_FPGA_PAGE_DATA_TO_SPI_FLASH:
                    {
                        MainForm.Buffer[0] = (byte)MainForm.Command.SEND_DATA;
                        MainForm.Buffer[1] = (byte)MainForm.Data.WRITE_FPGA_BUFFER_TO_SPI_FLASH;
                        MainForm.Buffer[2] = 2;
                        // The page number goes as two bytes, most significant first, so page 300
                        // is sent as 0x01 0x2C.
                        MainForm.Buffer[3] = Convert.ToByte((PALPageWrite >> 8) & 0xFF);
                        MainForm.Buffer[4] = Convert.ToByte(PALPageWrite & 0xFF);

                        if (!MainForm.SerialPortSendData(MainForm.Buffer, 5))
                        {
                            btnStartUpdate.Enabled = true;
                            timer1.Enabled = false;
                            rtbxStatus.Text += "-> Communication Error, update canceled\r\n";
                            PBarUpdate.Value = 0;
                            lbUpdatePercent.Text = "0%";
                            lbUpdateStatus.Text = "Firmware Update Error";
                            MessageBox.Show("Problem in communication.\nPlease check COM Port!", "Warning",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            btnFinish.Enabled = true;
                            return;
                        }
                        // Progress is pages written over whole pages. For a 600-byte image, page 2
                        // is the 72-byte tail and already shows 100%.
                        PBarUpdate.Value = 100 * PALPageWrite / PALTotalPages;
                        lbUpdateStatus.Text = "Downloading PAL Program";
                        lbUpdatePercent.Text = PBarUpdate.Value.ToString() + "%";
                    }
                    break;
                case (ushort)FIRMWARE_UPDATE_STEP.FINISH:
                    {
                        // Ends the sequence: the main form's periodic sending resumes, the timer
                        // stops and Close is enabled. The drive is expected to be rebooted by the
                        // user.
                        MainForm.EnableSendDataInTimer = true;
                        timer1.Enabled = false;
                        ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.IDLE;
                        lbUpdateStatus.Text = "Firmware Update successfully, Please reboot the drive";
                        PBarUpdate.Value = 100;
                        lbUpdatePercent.Text = "100%";
                        rtbxStatus.Text += "-> PAL is Updated\r\n";
                        btnFinish.Enabled = true;
                        PALIsUpdate = true;
                    }
                     break;
                default: break;
            }
        }

        /// <summary>
        /// Takes one reply as string fields and acts only on replies whose command field is
        /// SEND_DATA, selecting by the step number in field 2. For some steps it just sets a flag
        /// that the next tick reads. For the download steps it checks an echoed value and moves
        /// ExecuteStep itself. It does not check that the reply's step is the current one.
        /// </summary>
        private void UpdateFlag(String[] Buffer)
        {
            // Fields are parsed with Convert as decimal text, so a field that is not a number
            // throws from here.
            if (Convert.ToInt16(Buffer[1]) == (byte)MainForm.Command.SEND_DATA)
            {
                switch (Convert.ToUInt16(Buffer[2]))
                {
                    case (ushort)FIRMWARE_UPDATE_STEP.STOP_DEVICE:
                        {
                            DeviceStopped = true;
                        }
                        break;
                    case (ushort)FIRMWARE_UPDATE_STEP.RESET_DRIVER:
                        {
                            ProgramCleared = true;
                        }
                        break;
                    case (ushort)FIRMWARE_UPDATE_STEP.CHECK_DRIVER_STATUS:
                        {
                            DeviceIsInBootMode = true;
                        }
                        break;
                    case (ushort)FIRMWARE_UPDATE_STEP.CLEAR_APPLICATION_PROGRAM:
                        {
                            if (Buffer[4] == "1")
                            {
                                FirmwareCleared = true;
                            }
                            else
                            {
                                FirmwareCleared = false;
                            }
                        }
                        break;
                    case (ushort)FIRMWARE_UPDATE_STEP.DOWNLOAD_MCU_FIRMWARE:
                        {
                            // Only a reply echoing the exact chunk length counts; any other value
                            // leaves the step at DOWNLOAD_MCU_FIRMWARE, so the chunk is sent
                            // again.
                            if (MCUDatasLength == Convert.ToInt32(Buffer[4]))
                            {
                                ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.WRITE_MCU_DATA_TO_FLASH;
                            }

                        }
                        break;
                    case (ushort)FIRMWARE_UPDATE_STEP.WRITE_MCU_DATA_TO_FLASH:
                        {
                            // The echo must equal the full offset just written; a stale reply for
                            // an earlier offset is ignored.
                            if (Convert.ToInt32(Buffer[4]) == MCUAddressOffset)
                            {
                                if(MCUAddressOffset < nMCUMemoryBuffer.Length)
                                {
                                    // Advances by 128 while more than one chunk remains. For 300
                                    // bytes, offset 0 (300 left) goes to 128 and 128 (172 left)
                                    // goes to 256. At 256 only 44 are left, so the last chunk has
                                    // just been written and the MCU flag is cleared next.
                                    if((nMCUMemoryBuffer.Length - MCUAddressOffset) > 128)
                                    {
                                        ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.DOWNLOAD_MCU_FIRMWARE;
                                        MCUAddressOffset += 128;
                                    }
                                    else
                                    {
                                        ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.CLEAR_MCU_UPDATE_FLAG; 
                                    }
                                }
                            }

                        }
                        break;
                    case (ushort)FIRMWARE_UPDATE_STEP.CLEAR_MCU_UPDATE_FLAG:
                        {
                            // Unlike the other steps this checks field 3, and only a 0 there
                            // finishes the MCU part.
                            if (Convert.ToInt16(Buffer[3]) == 0)
                            {
                                ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.WRITE_MCU_FINISH;
                            }
                        }
                         break;
                    case (ushort)FIRMWARE_UPDATE_STEP.CHECK_FPGA_SPI_FLASH_IS_CLEAR:
                        {
                            // A "1" in field 4 means the erase is done. PALPageWrite restarts at 0
                            // so the first page written is page 0.
                            if (Buffer[4] == "1")
                            {
                                FlashIsCleared = true;
                                PALPageWrite = 0;
                            }
                            else
                            {
                                // While the erase is running, field 5 carries the progress value
                                // shown by CHECK_FPGA_SPI_FLASH_IS_CLEAR.
                                Delayms = Convert.ToInt32(Buffer[5]);
                            }

                        }
                        break;
                    case (ushort)FIRMWARE_UPDATE_STEP.SEND_FPGA_PAGE_DATA:
                        {
                            // Each acknowledged half advances PALOffset2; a reply of 0 means the
                            // drive wants the second half of the page, and any other value means
                            // the page buffer is full and should be written to flash. A reply that
                            // does not fit the half just sent (first half: 0, second half: not 0)
                            // repeats one already counted, as the timer re-sends until it is
                            // answered, and is ignored.
                            if (PALOffset2 < PALOffsetLength)
                            {
                                bool bWantSecondHalf = Convert.ToInt32(Buffer[4]) == 0;
                                if (bWantSecondHalf != (PALOffset1 == 0))
                                {
                                    break;
                                }
                                PALOffset2++;
                                if (bWantSecondHalf)
                                {
                                    PALOffset1 = 132;
                                }
                                else
                                {
                                    PALOffset1 = 0;
                                    ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.WRITE_FPGA_PAGE_DATA_TO_SPI_FLASH;
                                }
                            }
                            else
                            {
                                // For the remainder half, any reply is taken as acknowledgement,
                                // and its page is written next.
                                ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.WRITE_FPGA_PAGE_DATA_TO_SPI_FLASH;
                            }
                           
                        }
                        break;
                    case (ushort)FIRMWARE_UPDATE_STEP.WRITE_FPGA_PAGE_DATA_TO_SPI_FLASH:
                        {
                            // Only a reply that echoes the page just written counts; a repeated
                            // reply for a page already counted is ignored. The next page follows
                            // while image bytes remain past the pages written, else FINISH.
                            if (PALPageWrite == Convert.ToInt32(Buffer[4]))
                            {
                                // A 600-byte image has PALPageWrite go 1 (264 < 600, more data)
                                // then 2 (528 < 600, the tail), and finally 3, where 792 ≥ 600
                                // ends the sequence.
                                PALPageWrite++;
                                if (264 * PALPageWrite < nPALMemoryBuffer.Length)
                                {
                                    ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.SEND_FPGA_PAGE_DATA;
                                }
                                else
                                {
                                    ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.FINISH;
                                }
                            }
                            
                        }
                        break;
                    default: break;
                }
            }
        }
        /// <summary>
        /// Sets IDLE and stops the timer before closing; FormClosing then restores the main form's
        /// flags.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.IDLE;
            timer1.Enabled = false;
            this.Close();
        }

        /// <summary>
        /// Stops the state machine, clears the main form's update flag and lets its polling send
        /// again, so both are reset however the dialog is closed.
        /// </summary>
        private void Firmware_Update_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer1.Enabled = false;
            ExecuteStep = (ushort)FIRMWARE_UPDATE_STEP.IDLE;
            MainForm.ExecuteFWUpdate = false;
            MainForm.EnableSendDataInTimer = true;
        }

        /// <summary>
        /// Disposes the designer's component container, which owns timer1, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed-size dialog. Download and Close start disabled, so the only way forward
        /// is loading a valid file. The timer is created stopped with a 20 ms interval, and the
        /// form's closing event is wired to Firmware_Update_FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnBrowser = new System.Windows.Forms.Button();
            this.PBarUpdate = new System.Windows.Forms.ProgressBar();
            this.btnStartUpdate = new System.Windows.Forms.Button();
            this.lbUpdateStatus = new System.Windows.Forms.Label();
            this.lbUpdatePercent = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.rtbxStatus = new System.Windows.Forms.RichTextBox();
            this.btnFinish = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFwVersion = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnBrowser
            // 
            this.btnBrowser.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowser.Location = new System.Drawing.Point(397, 12);
            this.btnBrowser.Name = "btnBrowser";
            this.btnBrowser.Size = new System.Drawing.Size(75, 30);
            this.btnBrowser.TabIndex = 0;
            this.btnBrowser.Text = "Load";
            this.btnBrowser.UseVisualStyleBackColor = true;
            this.btnBrowser.Click += new System.EventHandler(this.btnBrowser_Click);
            // 
            // PBarUpdate
            // 
            this.PBarUpdate.Location = new System.Drawing.Point(10, 70);
            this.PBarUpdate.Name = "PBarUpdate";
            this.PBarUpdate.Size = new System.Drawing.Size(380, 20);
            this.PBarUpdate.Step = 1;
            this.PBarUpdate.TabIndex = 1;
            this.PBarUpdate.Value = 1;
            // 
            // btnStartUpdate
            // 
            this.btnStartUpdate.Enabled = false;
            this.btnStartUpdate.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartUpdate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnStartUpdate.Location = new System.Drawing.Point(397, 65);
            this.btnStartUpdate.Name = "btnStartUpdate";
            this.btnStartUpdate.Size = new System.Drawing.Size(75, 30);
            this.btnStartUpdate.TabIndex = 2;
            this.btnStartUpdate.Text = "Download";
            this.btnStartUpdate.UseVisualStyleBackColor = true;
            this.btnStartUpdate.Click += new System.EventHandler(this.btnStartUpdate_Click);
            // 
            // lbUpdateStatus
            // 
            this.lbUpdateStatus.AutoSize = true;
            this.lbUpdateStatus.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbUpdateStatus.Location = new System.Drawing.Point(10, 50);
            this.lbUpdateStatus.Name = "lbUpdateStatus";
            this.lbUpdateStatus.Size = new System.Drawing.Size(147, 13);
            this.lbUpdateStatus.TabIndex = 3;
            this.lbUpdateStatus.Text = "Click the Download button";
            // 
            // lbUpdatePercent
            // 
            this.lbUpdatePercent.AutoSize = true;
            this.lbUpdatePercent.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbUpdatePercent.Location = new System.Drawing.Point(362, 50);
            this.lbUpdatePercent.Name = "lbUpdatePercent";
            this.lbUpdatePercent.Size = new System.Drawing.Size(16, 13);
            this.lbUpdatePercent.TabIndex = 4;
            this.lbUpdatePercent.Text = "%";
            // 
            // timer1
            // 
            this.timer1.Interval = 20;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // rtbxStatus
            // 
            this.rtbxStatus.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbxStatus.Location = new System.Drawing.Point(10, 120);
            this.rtbxStatus.Name = "rtbxStatus";
            this.rtbxStatus.ReadOnly = true;
            this.rtbxStatus.Size = new System.Drawing.Size(380, 179);
            this.rtbxStatus.TabIndex = 5;
            this.rtbxStatus.Text = "";
            // 
            // btnFinish
            // 
            this.btnFinish.Enabled = false;
            this.btnFinish.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFinish.Location = new System.Drawing.Point(397, 269);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(75, 30);
            this.btnFinish.TabIndex = 6;
            this.btnFinish.Text = "Close";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(10, 100);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Update Status";
            // 
            // txtFwVersion
            // 
            this.txtFwVersion.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFwVersion.Location = new System.Drawing.Point(114, 17);
            this.txtFwVersion.Name = "txtFwVersion";
            this.txtFwVersion.ReadOnly = true;
            this.txtFwVersion.Size = new System.Drawing.Size(276, 22);
            this.txtFwVersion.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(10, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Firmware Version:";
            // 
            // Firmware_Update
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 311);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtFwVersion);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.rtbxStatus);
            this.Controls.Add(this.lbUpdatePercent);
            this.Controls.Add(this.lbUpdateStatus);
            this.Controls.Add(this.btnStartUpdate);
            this.Controls.Add(this.PBarUpdate);
            this.Controls.Add(this.btnBrowser);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Firmware_Update";
            this.Text = "Download Firmware";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Firmware_Update_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
