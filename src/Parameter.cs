/*
 * Lets the user edit the drive's driver parameters (whole numbers) and motor parameters (floating
 * point) in two grids filled from MainForm's arrays when the window loads. Write copies the grid
 * values into those arrays and sends one 0x01 frame for each index that differs from MainForm's
 * previous copy. It then clears MainForm's read flag of each changed set and starts timer1. Every
 * 300 ms timer1 sends a 0x02 read request for one unfinished set, driver first, until MainForm
 * reports both read. Grid rows follow enum order, so a row's index is also its index into
 * MainForm's arrays, and every frame is built in the shared MainForm.Buffer.
 */
using System;
using System.Windows.Forms;

namespace EtherCATACServoDriver
{
    /// <summary>
    /// Edits the driver and motor parameter sets that MainForm reads at start-up. Write sends every
    /// value that differs from the last read (0x01) and then reads the set again (0x02); the reply
    /// refreshes the grid through Callback.
    /// </summary>
    public class Parameter : Form
    {
        /// <summary>
        /// Member order is the parameter index on the drive, and the member count is the read size.
        /// </summary>
        public enum DriverParameter
        {
            POSITION_USER_UNIT_NUMERATOR,
            POSITION_USER_UNIT_DENOMINATOR,
            VELOCITY_USER_UNIT_NUMERATOR,
            VELOCITY_USER_UNIT_DENOMINATOR,
            ACCELERATION_USER_UNIT_NUMERATOR,
            ACCELERATION_USER_UNIT_DENOMINATOR,
            POSITION_DEVIATION_OVERFLOW_LEVEL,
            POSITION_LOOP_GAIN,
            SPEED_LOOP_GAIN,
            SPEED_INTEGRAL_TIME,
            TORQUE_FILTER_TIME,
        }

        /// <summary>
        /// Member order gives the motor grid's row and its index into MainForm.MotorParameter,
        /// which holds floating-point values.
        /// </summary>
        public enum MotorParamter
        {
            POLE_PAIRS,
            RATED_CURRENT,
            PEAK_CURRENT,
            RATED_SPEED,
            MAX_SPEED,
            TORQUE_CONSTANT,
            ROTOR_INERTIA,
            ENCODER_RESOLUTION,
        }

        private System.ComponentModel.IContainer components = null;
        private DataGridView GView_DriverParameter;
        private DataGridView GView_MotorParameter;
        private Button btnWrite;
        private Timer timer1;
        private Label label1;
        private Label label2;

        // Set by Write; timer1 re-sends the read of that set until MainForm reports it read.
        bool bReadDriver = false;
        bool bReadMotor = false;

        public Parameter()
        {
            InitializeComponent();
            Callback = new GetMsg(ShowParameter);
        }

        public delegate void GetMsg(String[] Buffer);
        public GetMsg Callback;

        private void Parameter_Load(object sender, EventArgs e)
        {
            // Rows are added in enum order, so row.Index equals (int)p; ShowParameter and
            // btnWrite_Click index MainForm's arrays by row.Index and depend on this.
            foreach (DriverParameter p in Enum.GetValues(typeof(DriverParameter)))
            {
                GView_DriverParameter.Rows.Add(new object[] { (int)p, p.ToString(), MainForm.DriverParameter[(int)p] });
            }
            foreach (MotorParamter p in Enum.GetValues(typeof(MotorParamter)))
            {
                GView_MotorParameter.Rows.Add(new object[] { (int)p, p.ToString(), MainForm.MotorParameter[(int)p] });
            }
        }

        /// <summary>
        /// Buffer[2] is the set of a 0x02 reply (1 driver, 2 motor); MainForm has already stored its
        /// values, so the grid of that set is filled again from MainForm's arrays.
        /// </summary>
        void ShowParameter(String[] Buffer)
        {
            // Any other set value leaves both grids as they are.
            if (Buffer[2] == "1")
            {
                foreach (DataGridViewRow row in GView_DriverParameter.Rows)
                {
                    row.Cells[2].Value = MainForm.DriverParameter[row.Index];
                }
            }
            else if (Buffer[2] == "2")
            {
                foreach (DataGridViewRow row in GView_MotorParameter.Rows)
                {
                    row.Cells[2].Value = MainForm.MotorParameter[row.Index];
                }
            }
        }

        /// <summary>
        /// Sends 0x01, set, 0x05, index, then the value as four bytes, most significant first.
        /// </summary>
        static void WriteParameter(byte Set, int Index, int Value)
        {
            // Every write shares MainForm.Buffer. Example: Value 1000 (0x000003E8) gives bytes 00
            // 00 03 E8, and -1 gives FF FF FF FF, since the shifts keep the two's complement bits.
            MainForm.Buffer[0] = 0x01;
            MainForm.Buffer[1] = Set;
            MainForm.Buffer[2] = 0x05;
            // Convert.ToByte throws OverflowException for an index outside 0 to 255.
            MainForm.Buffer[3] = Convert.ToByte(Index);
            MainForm.Buffer[4] = (byte)((Value >> 24) & 0xFF);
            MainForm.Buffer[5] = (byte)((Value >> 16) & 0xFF);
            MainForm.Buffer[6] = (byte)((Value >> 8) & 0xFF);
            MainForm.Buffer[7] = (byte)(Value & 0xFF);
            MainForm.SerialPortSendData(MainForm.Buffer, 8);
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            try
            {
                // A cell whose text does not parse to the type of its value stays in edit mode.
                if (!GView_DriverParameter.EndEdit() || !GView_MotorParameter.EndEdit())
                {
                    // Thrown so the catch below shows the same message as a failed conversion.
                    throw new FormatException();
                }
                foreach (DataGridViewRow row in GView_DriverParameter.Rows)
                {
                    // A value that Convert.ToInt32 can't turn into an int throws and ends in the
                    // catch below, which shows the message and returns before any frame is sent.
                    MainForm.DriverParameter[row.Index] = Convert.ToInt32(row.Cells[2].Value);
                }
                foreach (DataGridViewRow row in GView_MotorParameter.Rows)
                {
                    MainForm.MotorParameter[row.Index] = Convert.ToSingle(row.Cells[2].Value);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Parameter values must be numbers.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Only the indexes whose value differs from the last read are sent.
            for (int i = 0; i < GView_DriverParameter.Rows.Count; i++)
            {
                // Only indexes that differ go out, so an unchanged grid sends no frame and sets
                // neither read flag.
                if (MainForm.DriverParameter[i] != MainForm.PrevDriverParameter[i])
                {
                    WriteParameter(0x01, i, MainForm.DriverParameter[i]);
                    bReadDriver = true;
                }
            }
            for (int i = 0; i < GView_MotorParameter.Rows.Count; i++)
            {
                if (MainForm.MotorParameter[i] != MainForm.PrevMotorParameter[i])
                {
                    // The cast truncates toward zero, so a motor value of 2.9 is sent as 2 and
                    // -2.9 as -2.
                    WriteParameter(0x02, i, (int)MainForm.MotorParameter[i]);
                    bReadMotor = true;
                }
            }
            // MainForm marks a set read again once the reply with its last index arrives.
            if (bReadDriver)
            {
                // With its flag cleared, a set keeps being requested on each timer tick until
                // MainForm marks it read again.
                MainForm.bDriverParametersIsRead = false;
            }
            if (bReadMotor)
            {
                MainForm.bMotorParameterIsRead = false;
            }
            // The timer starts even when nothing was sent; its first tick then finds both flags
            // false and stops it.
            timer1.Start();
        }


        /// <summary>
        /// Reads one set per tick until both are read, as MainForm's start-up read does: 0x02, set, 0x01, set size.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Flags are checked before sending so a set MainForm has already read is not requested
            // again.
            if (bReadDriver && MainForm.bDriverParametersIsRead)
            {
                bReadDriver = false;
            }
            if (bReadMotor && MainForm.bMotorParameterIsRead)
            {
                bReadMotor = false;
            }
            // Only one request goes out per tick and the driver set comes first, so with both sets
            // changed the motor set is requested only after MainForm has read the driver set.
            MainForm.Buffer[0] = 0x02;
            MainForm.Buffer[2] = 0x01;
            if (bReadDriver)
            {
                MainForm.Buffer[1] = 0x01;
                // Convert.ToByte throws OverflowException if the size is above 255.
                MainForm.Buffer[3] = Convert.ToByte(MainForm.nDriverParameterSize);
                MainForm.SerialPortSendData(MainForm.Buffer, 4);
            }
            else if (bReadMotor)
            {
                MainForm.Buffer[1] = 0x02;
                MainForm.Buffer[3] = Convert.ToByte(MainForm.nMotorParameterSize);
                MainForm.SerialPortSendData(MainForm.Buffer, 4);
            }
            else
            {
                timer1.Stop();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rows can't be added or deleted and only the Value column is editable, which keeps each
        /// grid's row count and order equal to its enum.
        /// </summary>
        private static DataGridView NewGrid(System.Drawing.Point Location)
        {
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.ColumnCount = 3;
            grid.Columns[0].HeaderText = "No.";
            grid.Columns[0].ReadOnly = true;
            grid.Columns[0].Width = 40;
            grid.Columns[1].HeaderText = "Name";
            grid.Columns[1].ReadOnly = true;
            grid.Columns[1].Width = 260;
            grid.Columns[2].HeaderText = "Value";
            grid.Location = Location;
            grid.RowHeadersVisible = false;
            grid.Size = new System.Drawing.Size(430, 200);
            return grid;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.GView_DriverParameter = NewGrid(new System.Drawing.Point(12, 30));
            this.GView_MotorParameter = NewGrid(new System.Drawing.Point(12, 260));
            this.btnWrite = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.GView_DriverParameter.Name = "GView_DriverParameter";
            this.GView_MotorParameter.Name = "GView_MotorParameter";
            // 
            // label1, label2
            // 
            this.label1.Location = new System.Drawing.Point(12, 8);
            this.label1.Size = new System.Drawing.Size(200, 20);
            this.label1.Text = "Driver Parameters";
            this.label2.Location = new System.Drawing.Point(12, 238);
            this.label2.Size = new System.Drawing.Size(200, 20);
            this.label2.Text = "Motor Parameters";
            // 
            // btnWrite
            // 
            this.btnWrite.Location = new System.Drawing.Point(367, 470);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(75, 30);
            this.btnWrite.Text = "Write";
            this.btnWrite.UseVisualStyleBackColor = true;
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 300;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Parameter
            // 
            this.ClientSize = new System.Drawing.Size(454, 512);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.GView_DriverParameter);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.GView_MotorParameter);
            this.Controls.Add(this.btnWrite);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Parameter";
            this.Text = "Edit Parameters";
            this.Load += new System.EventHandler(this.Parameter_Load);
            this.ResumeLayout(false);
        }
    }
}
