/*
 * Shows servo-drive alarm data in this form and sends the alarm-related serial commands. Each
 * button handler or tab change writes a three-byte command into the shared MainForm.Buffer and
 * passes it to MainForm.SerialPortSendData. Replies come back through the public Callback delegate
 * as an array of strings, and ShowAlarm chooses what to update from the function number in element
 * 2. The grids are filled with fixed rows in Alarms_Load, and ShowAlarm writes to those rows by
 * index, so it depends on Load having run first. MainForm.ErrorCode and MainForm.bErrorQuery are
 * static state shared with MainForm, and this form both reads and writes them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace EtherCATACServoDriver
{
    public partial class Alarms : Form
    {
        /// <summary>
        /// Builds the designer controls, then binds Callback to ShowAlarm so that code holding a
        /// reference to the form can pass it reply fields.
        /// </summary>
        public Alarms()
        {
            InitializeComponent();

            // ShowAlarm writes straight into WinForms controls, so whatever invokes Callback must
            // do so on the form's UI thread, for example through Control.Invoke.
            Callback = new GetMessage(ShowAlarm);
        }

        /// <summary>
        /// Signature of a reply handler: one string per reply field, and element 2 holds the
        /// function number ShowAlarm checks.
        /// </summary>
        public delegate void GetMessage(string[] Buffer);
        /// <summary>
        /// Public and assigned once in the constructor; if it is replaced, replies no longer reach
        /// ShowAlarm.
        /// </summary>
        public GetMessage Callback;

        /// <summary>
        /// Creates the fixed rows that ShowAlarm later updates by index, and sets the reset button
        /// from the current error state.
        /// </summary>
        private void Alarms_Load(object sender, EventArgs e)
        {
            // Row order matters, because ShowAlarm writes Buffer[k + 4] into row k, so row 0 gets
            // the time and row 11 gets Buffer[15]. Reordering or inserting rows here shifts which
            // value lands under which name and unit.
            GView_AlarmMonitor.Rows.Add(new string[] { "Accumulation time", "0", "h:m:s.ms" });
            GView_AlarmMonitor.Rows.Add(new string[] { "Torque reference", "0", "0.1%" });
            GView_AlarmMonitor.Rows.Add(new string[] { "Feedback speed", "0", "RPM" });
            GView_AlarmMonitor.Rows.Add(new string[] { "Position reference speed", "0", "RPM" });
            GView_AlarmMonitor.Rows.Add(new string[] { "Position deviation", "0", "Pulses" });
            GView_AlarmMonitor.Rows.Add(new string[] { "Motor position", "0", "Pulses" });
            GView_AlarmMonitor.Rows.Add(new string[] { "Main circuit bus voltage", "0", "Volts" });
            GView_AlarmMonitor.Rows.Add(new string[] { "Driver temperature", "0", "Degree" });
            GView_AlarmMonitor.Rows.Add(new string[] { "Current Phase U", "0", "-" });
            GView_AlarmMonitor.Rows.Add(new string[] { "Current Phase V", "0", "-" });
            GView_AlarmMonitor.Rows.Add(new string[] { "Current Offset U", "0", "-" });
            GView_AlarmMonitor.Rows.Add(new string[] { "Current Offset V", "0", "-" });

            // Exactly ten history rows are added because ShowAlarm's history, clear and debug
            // branches loop j from 0 to 9 and index Rows[j] directly. Fewer rows would throw
            // there.
            GView_AlarmHistory.Rows.Add(new string[] { "01", "Normal", "0" });
            GView_AlarmHistory.Rows.Add(new string[] { "02", "Normal", "0" });
            GView_AlarmHistory.Rows.Add(new string[] { "03", "Normal", "0" });
            GView_AlarmHistory.Rows.Add(new string[] { "04", "Normal", "0" });
            GView_AlarmHistory.Rows.Add(new string[] { "05", "Normal", "0" });
            GView_AlarmHistory.Rows.Add(new string[] { "06", "Normal", "0" });
            GView_AlarmHistory.Rows.Add(new string[] { "07", "Normal", "0" });
            GView_AlarmHistory.Rows.Add(new string[] { "08", "Normal", "0" });
            GView_AlarmHistory.Rows.Add(new string[] { "09", "Normal", "0" });
            GView_AlarmHistory.Rows.Add(new string[] { "10", "Normal", "0" });

            // With no active error code there is nothing to reset, so the button starts disabled.
            // ShowAlarm enables it again when a monitor reply arrives while ErrorCode is nonzero.
            if (MainForm.ErrorCode == 0)
            {
                btnResetError.Enabled = false;
            }
        }

        /// <summary>
        /// Sends the reset command and clears the three diagnosis boxes at once. The alarm row, the
        /// monitor values and ErrorCode are only cleared later, when ShowAlarm receives the reply
        /// with function number "2".
        /// </summary>
        private void btnResetError_Click(object sender, EventArgs e)
        {
            // The second byte, 0x02, is the same number that ShowAlarm's reset branch tests for in
            // Buffer[2]. The other handlers follow the same pattern with 0x03, 0x04 and 0x05.
            MainForm.Buffer[0] = 0x08;
            MainForm.Buffer[1] = 0x02;
            MainForm.Buffer[2] = 0x00;

            // Only the first three bytes of the shared buffer are sent, whatever else it holds.
            MainForm.SerialPortSendData(MainForm.Buffer, 3);

            txtErrorCause.Text = "";
            txtCorAct.Text = "";
            txtInvAct.Text = "";
        }

        /// <summary>
        /// Dispatches on Buffer[2]: "1" fills the monitor grid and the alarm diagnosis, "2" clears
        /// them, "3" fills the history, "4" blanks the history, and "5" appends debug values. Any
        /// other value changes nothing. Every branch reads its fields by fixed position, starting
        /// at Buffer[4].
        /// </summary>
        void ShowAlarm(string[] Buffer)
        {
            int i = 0;
            TimeSpan t;
            string txtTime;

            // Reply layout: Buffer[4] is the accumulated time in milliseconds and Buffer[5] to
            // Buffer[15] are the other eleven monitor values, shown as they are received.
            if (Buffer[2] == "1")     // Monitor alarm function
            {
                // The time string is parsed as an unsigned 32-bit count of milliseconds. Example:
                // "3723004" gives 1 h 2 min 3 s 4 ms.
                t = TimeSpan.FromMilliseconds(Convert.ToUInt32(Buffer[4]));
                // Hours come from TotalHours cast to int, so they keep counting past 24 instead of
                // wrapping into days, padded to four digits. 3723004 ms gives "0001:02:03.004",
                // and 90000000 ms gives "0025:00:00.000".
                txtTime = string.Format("{0:D4}:{1:D2}:{2:D2}.{3:D3}", (int)t.TotalHours, t.Minutes, t.Seconds, t.Milliseconds);

                // Any exception while filling the monitor cells is swallowed, so the alarm code
                // handling below still runs even if the reply is short.
                try
                {
                    GView_AlarmMonitor.Rows[0].Cells[1].Value = txtTime;
                    GView_AlarmMonitor.Rows[1].Cells[1].Value = Buffer[5];
                    GView_AlarmMonitor.Rows[2].Cells[1].Value = Buffer[6];
                    GView_AlarmMonitor.Rows[3].Cells[1].Value = Buffer[7];
                    GView_AlarmMonitor.Rows[4].Cells[1].Value = Buffer[8];
                    GView_AlarmMonitor.Rows[5].Cells[1].Value = Buffer[9];
                    GView_AlarmMonitor.Rows[6].Cells[1].Value = Buffer[10];
                    GView_AlarmMonitor.Rows[7].Cells[1].Value = Buffer[11];
                    GView_AlarmMonitor.Rows[8].Cells[1].Value = Buffer[12];
                    GView_AlarmMonitor.Rows[9].Cells[1].Value = Buffer[13];
                    GView_AlarmMonitor.Rows[10].Cells[1].Value = Buffer[14];
                    GView_AlarmMonitor.Rows[11].Cells[1].Value = Buffer[15];
                }
                catch (Exception)
                {
                }

                // Only the low byte of the error code indexes MainForm.sErrorCode. For example,
                // 0xFF05 gives i = 5, and sErrorCode[5, 0] and sErrorCode[5, 1] fill the Code and
                // Alarm columns.
                i = (MainForm.ErrorCode & 0x00FF);

                // A zero code means no alarm: no row is added, the reset button is disabled, and
                // the diagnosis boxes keep whatever they held.
                if (MainForm.ErrorCode != 0)
                {                                    
                    // A new row is added on each monitor reply with a nonzero code. The reset
                    // branch later removes only row 0.
                    GView_Alarm.Rows.Add(new string[] { MainForm.sErrorCode[i, 0], MainForm.sErrorCode[i, 1] });
                   
                    // Reset is offered only while a nonzero code is known. This matches the check
                    // made in Alarms_Load.
                    btnResetError.Enabled = true;

                    // The switch matches the full 16-bit code, not the low byte. If a code is not
                    // listed, the three text boxes are cleared, so no earlier alarm's text stays.
                    switch (MainForm.ErrorCode)
                    {
                        // Each case sets all three boxes, starting each with "=" and then
                        // appending with "+=", so text from an earlier alarm is replaced rather
                        // than extended.
                        case 0xFF01:
                            txtErrorCause.Text = "- The power supply voltage suddenly dropped\r\n";
                            txtErrorCause.Text += "- The power supply was shut OFF while writing parameter settings\r\n";
                            txtErrorCause.Text += "- A malfunction was caused by noise from the main DC power supply, ground, static electricity, or other source\r\n";
                            txtErrorCause.Text += "- Gas, water drops, or cutting oil entered the Servo Drive and caused failure of the internal components\r\n";
                            txtErrorCause.Text += "- A failure occurred in the Servo Drive";

                            txtInvAct.Text = "- Measure the control power supply voltage\r\n";
                            txtInvAct.Text += "- Turn the control power supply to the Servo Drive OFF and ON again. If the alarm still occurs, noise may be the causer\r\n";
                            txtInvAct.Text += "- Check the installation conditions\r\n";
                            txtInvAct.Text += "- Turn the power supply to the Servo Drive OFF and ON again. If the alarm still occurs, the Servo Drive may have failed";

                            txtCorAct.Text = "- Set the power supply voltage within the specified range, and initialize the parameter settings\r\n";
                            txtCorAct.Text += "- Initialize the parameter settings and then set the parameters again\r\n";
                            txtCorAct.Text += "- Implement countermeasures against noise\r\n";
                            txtCorAct.Text += "- The Servo Drive may be faulty. Replace the Servo Drive\r\n";
                            break;
                        case 0xFF03:
                            txtErrorCause.Text = "- A malfunction was caused by noise or not stable\r\n";
                            txtErrorCause.Text += "- A failure occurred in the Servo Drive\r\n";
                            txtErrorCause.Text += "- The position unit is outside of the setting range\r\n";
                            txtErrorCause.Text += "- The speed unit is outside of the setting range\r\n";
                            txtErrorCause.Text += "- The acceleration unit is outside of the setting range\r\n";
                            txtErrorCause.Text += "- Another parameter setting is outside of the setting range\r\n";
                            txtErrorCause.Text += "- A failure occurred in the Servo Drive\r\n";

                            txtInvAct.Text = "- Turn the control power supply to the Servo Drive OFF and ON again. If the alarm still occurs, noise may be the cause\r\n";
                            txtInvAct.Text += "- Turn the power supply to the Servo Drive OFF and ON again. If the alarm still occurs, the Servo Drive may have failed\r\n";
                            txtInvAct.Text += "- Make sure it is within the following range. 1/4096 < Numerator (2701h:1)/Denominator (2701h:2) < 65536\r\n";
                            txtInvAct.Text += "- Make sure it is within the following range. 1/128 ≤ Numerator (2702h:1)/Denominator (2702h: 2)≤ 8388608\r\n";
                            txtInvAct.Text += "- Make sure it is within the following range. 1/128 ≤ Numerator (2703h:1)/Denominator (2703h: 2) ≤ 262144\r\n";
                            txtInvAct.Text += "- Check the setting ranges of the parameters that have been changed";

                            txtCorAct.Text = "- Implement countermeasures against noise\r\n";
                            txtCorAct.Text += "- The Servo Drive may be faulty. Replace the Servo Drive\r\n";
                            txtCorAct.Text += "- Correct the setting of position user unit (2701h)\r\n";
                            txtCorAct.Text += "- Correct the setting of velocity user unit (2702h)\r\n";
                            txtCorAct.Text += "- Correct the setting of acceleration user unit (2703h)\r\n";
                            txtCorAct.Text += "- Set the parameters to values within the setting ranges\r\n";
                            txtCorAct.Text += "- The Servo Drive may be faulty. Replace the Servo Drive";
                            break;
                        // This case has no investigation text, so txtInvAct is cleared.
                        case 0xFF04:
                            txtErrorCause.Text = "- The Servo ON command (Enable Operation command) was sent from the host controller after a utility function that turns ON the Servomotor was executed";

                            txtInvAct.Text = "";

                            txtCorAct.Text = "- Turn the power supply to the Servo Drive OFF and ON again. Or, execute a software reset";
                            break;
                        case 0xFF05:
                            txtErrorCause.Text = "- The Main Circuit Cable is not wired correctly or there is faulty contact\r\n";
                            txtErrorCause.Text += "- There is a short-circuit or ground fault in a Main Circuit Cable\r\n";
                            txtErrorCause.Text += "- There is a short circuit or ground fault inside the Servomotor\r\n";
                            txtErrorCause.Text += "- A heavy load was applied while the Servomotor was stopped or running at a low speed\r\n";
                            txtErrorCause.Text += "- A malfunction was caused by noise\r\n";
                            txtErrorCause.Text += "- A failure occurred in the Servo Drive";

                            txtInvAct.Text = "- Check the wiring\r\n";
                            txtInvAct.Text += "- Check for short-circuits across Servomotor phases U, V, and W, or between the ground and Servomotor phases U, V and W\r\n";
                            txtInvAct.Text += "- Check for short-circuits across the Servomotor connection terminals U, V and W on Servo Drive, or between the ground and terminals U, V, or W\r\n";
                            txtInvAct.Text += "- Check to see if the operating conditions exceed Servo Drive specifications\r\n";
                            txtInvAct.Text += "- Improve the noise environment, e.g. by improving the wiring or installation conditions, and check to see if the alarm still occurs\r\n";

                            txtCorAct.Text = "- Correct the wiring\r\n";
                            txtCorAct.Text += "- The cable may be shortcircuited. Replace the cable\r\n";
                            txtCorAct.Text += "- Reduce the load applied to the Servomotor. Or, increase the operating speed\r\n";
                            txtCorAct.Text += "- Implement countermeasures against noise, such as correct wiring of the FG. Use an FG wire size equivalent to the Servo Drive’s main circuit wire size\r\n";
                            txtCorAct.Text += "- Turn the power supply to the Servo Drive OFF and ON again. If an alarm still occurs, the Servo Drive may be faulty. Replace the Servo Drive";
                            break;
                        case 0xFF07:
                            txtErrorCause.Text = "- The DC power supply voltage exceeded the specified range\r\n";
                            txtErrorCause.Text += "- The power supply is not stable or was influenced by a lightning surge\r\n";
                            txtErrorCause.Text += "- The voltage for DC power supply was too high during acceleration or deceleration\r\n";
                            txtErrorCause.Text += "- A failure occurred in the Servo Drive";

                            txtInvAct.Text = "- Measure the power supply voltage\r\n";
                            txtInvAct.Text += "- Check the power supply voltage and the speed and torque during operation";

                            txtCorAct.Text = "- Set the DC power supply voltage within the specified range\r\n";
                            txtCorAct.Text += "- Improve the power supply conditions, install a surge absorber, and then turn the power supply OFF and ON again. If an alarm still occurs, the Servo Drive may be faulty. Replace the Servo Drive\r\n";
                            break;
                        case 0xFF08:
                            txtErrorCause.Text = "- The power supply voltage went below the specified range\r\n";
                            txtErrorCause.Text += "- The power supply voltager dropped during operation\r\n";
                            txtErrorCause.Text += "- The Servo Drive fuse is blown out\r\n";
                            txtErrorCause.Text += "- A failure occurred in the Servo Drive";

                            txtInvAct.Text = "- Measure the power supply voltage\r\n";

                            txtCorAct.Text = "- Set the power supply voltage within the specified range\r\n";
                            txtCorAct.Text += "- Increase the power supply capacity\r\n";
                            txtCorAct.Text += "- The Servo Drive may be faulty. Replace the Servo Drive\r\n";
                            break;
                        case 0xFF09:
                            txtErrorCause.Text = "- The order of phases U, V, and W in the motor wiring is not correct\r\n";
                            txtErrorCause.Text += "- A reference value that exceeded the overspeed detection level was input\r\n";
                            txtErrorCause.Text += "- The motor exceeded the maximum speed\r\n";
                            txtErrorCause.Text += "- A failure occurred in the Servo Drive";

                            txtInvAct.Text = "- Check the wiring of the Servomotor\r\n";
                            txtInvAct.Text += "- Check the input reference\r\n";
                            txtInvAct.Text += "- Check the waveform of the motor speed";

                            txtCorAct.Text = "- Make sure that the Servomotor is correctly wired\r\n";
                            txtCorAct.Text += "- Reduce the reference value. Or, adjust the gain\r\n";
                            txtCorAct.Text += "- Reconsider the operating conditions\r\n";
                            txtCorAct.Text += "- The Servo Drive may be faulty. Replace the Servo Drive";
                            break;
                        // Both codes share one set of cause, investigation and corrective texts.
                        // Because the first label has no statements of its own, it falls through
                        // to this shared block.
                        case 0xFF0B:
                        case 0xFF0C:
                            txtErrorCause.Text = "- The wiring is not correct or there is a faulty contact in the motor or encoder wiring\r\n";
                            txtErrorCause.Text += "- Operation was performed that exceeded the overload protection characteristics\r\n";
                            txtErrorCause.Text += "- An excessive load was applied during operation because the Servomotor was not driven due to mechanical problems\r\n";
                            txtErrorCause.Text += "- A failure occurred in the Servo Drive";

                            txtInvAct.Text = "- Check the wiring\r\n";
                            txtInvAct.Text += "- Check the motor overload characteristics and Run command\r\n";
                            txtInvAct.Text += "- Check the operation reference and motor speed";

                            txtCorAct.Text = "- Make sure that the Servomotor and encoder are correctly wired\r\n";
                            txtCorAct.Text += "- Reconsider the load and operating conditions. Or, increase the motor capacity\r\n";
                            txtCorAct.Text += "- Correct the mechanical problem\r\n";
                            txtCorAct.Text += "- The Servo Drive may be faulty. Replace the Servo Drive";
                            break;
                        case 0xFF0D:
                            txtErrorCause.Text = "- The surrounding temperature is too high\r\n";
                            txtErrorCause.Text += "- An overload alarm was reset by turning OFF the power supply too many times\r\n";
                            txtErrorCause.Text += "- The Servo Drive installation orientation is not correct or there is insufficient space around the Servo Drive\r\n";
                            txtErrorCause.Text += "- A failure occurred in the Servo Drive";

                            txtInvAct.Text = "- Check the surrounding temperature of Servo Drive installation environment\r\n";
                            txtInvAct.Text += "- Check the alarm display to see if there is an overload alarm\r\n";
                            txtInvAct.Text += "- Check the Servo Drive installation conditions\r\n";

                            txtCorAct.Text = "- Decrease the surrounding temperature by improving the Servo Drive installation conditions\r\n";
                            txtCorAct.Text += "- Change the method for resetting the alarm\r\n";
                            txtCorAct.Text += "- Install the Servo Drive according to specifications\r\n";
                            txtCorAct.Text += "- The Servo Drive may be faulty. Replace the Servo Drive";
                            break;
                        case 0xFF0E:
                            txtErrorCause.Text = "- The fan inside the Servo Drive stopped";

                            txtInvAct.Text = "- Check for foreign matter inside the Servo Drive";

                            txtCorAct.Text = "- Remove foreign matter from the Servo Drive. If an alarm still occurs, the Servo Drive may be faulty. Replace the Servo Drive";
                            break;
                        case 0xFF0F:
                            txtErrorCause.Text = "- The surrounding temperature is too high\r\n";
                            txtErrorCause.Text += "- Operation was performed under an excessive load\r\n";
                            txtErrorCause.Text += "- The Servo Drive installation orientation is not correct or there is insufficient space around the Servo Drive\r\n";
                            txtErrorCause.Text += "- A failure occurred in the Servo Drive";

                            txtInvAct.Text = "- Check the surrounding temperature using a thermostat\r\n";
                            txtInvAct.Text += "- Check the load during operation\r\n";
                            txtInvAct.Text += "- Check the Servo Drive installation conditions\r\n";

                            txtCorAct.Text = "- Lower the surrounding temperature by improving the installation conditions of the machine\r\n";
                            txtCorAct.Text += "- Reconsider the load and operating conditions\r\n";
                            txtCorAct.Text += "- Install the Servo Drive according to specifications\r\n";
                            txtCorAct.Text += "- The Servo Drive may be faulty. Replace the Servo Drive";
                            break;
                        case 0xFF10:
                            txtErrorCause.Text = "- The order of phases U, V, and W in the motor wiring is not correct\r\n";
                            txtErrorCause.Text += "- A failure occurred in the encoder\r\n";
                            txtErrorCause.Text += "- A failure occurred in the Servo Drive";

                            txtInvAct.Text = "- Check the Servomotor wiring";

                            txtCorAct.Text = "- Make sure that the Servomotor is correctly wired\r\n";
                            txtCorAct.Text += "- If the motor wiring is correct and an alarm still occurs after turning the power supply OFF and ON again, the Servomotor may be faulty. Replace the Servomotor\r\n";
                            txtCorAct.Text += "- Turn the power supply to the Servo Drive OFF and ON again. If an alarm still occurs, the Servo Drive may be faulty. Replace the Servo Drive\r\n";
                            break;
                        case 0xFF11:
                            txtErrorCause.Text = "- The Servomotor U, V, and W wiring is not correct\r\n";
                            txtErrorCause.Text += "- The position command speed is too fast\r\n";
                            txtErrorCause.Text += "- The acceleration of the position reference is too high\r\n";
                            txtErrorCause.Text += "- The setting of Position Deviation Overflow Alarm Level is too low for the operating conditions\r\n";
                            txtErrorCause.Text += "- A failure occurred in the Servo Drive";

                            txtInvAct.Text = "- Check the wiring of the Servomotor’s Main Circuit Cables\r\n";
                            txtInvAct.Text += "- Reduce the position command speed and try operating the Servo Drive\r\n";
                            txtInvAct.Text += "- Reduce the reference acceleration and try operating the Servo Drive\r\n";
                            txtInvAct.Text += "- Check the setting of 2520h to see if it is appropriate";

                            txtCorAct.Text = "- Make sure that there are no faulty contacts in the wiring for the Servomotor and encoder\r\n";
                            txtCorAct.Text += "- Reduce the position reference speed or the reference acceleration rate, or reconsider the electronic gear ratio\r\n";
                            txtCorAct.Text += "- Optimize the setting of 2520h\r\n";
                            txtCorAct.Text += "- Turn the power supply to the Servo Drive OFF and ON again. If an alarm still occurs, the Servo Drive may be faulty. Replace the Servo Drive\r\n";
                            break;
                        case 0xFF16:
                            txtErrorCause.Text = "- There is a faulty contact in the connector or the connector is not wired correctly for the encoder\r\n";
                            txtErrorCause.Text += "- There is a cable disconnection or shortcircuit in the encoder. Or, the cable impedance is outside the specified values\r\n";
                            txtErrorCause.Text += "- One of the following has occurred: corrosion caused by improper temperature, humidity, or gas, a short-circuit caused by entry of water drops or cutting oil, or faulty contact in connector caused by vibration\r\n";
                            txtErrorCause.Text += "- A malfunction was caused by noise\r\n";
                            txtErrorCause.Text += "- A failure occurred in the Servo Drive\r\n";

                            txtInvAct.Text = "- Check the condition of the encoder connector\r\n";
                            txtInvAct.Text += "- Check the condition of the Encoder Cable\r\n";

                            txtCorAct.Text = "- Reconnect the encoder connector and check the encoder wiring\r\n";
                            txtCorAct.Text += "- Improve the operating environmental, and replace the cable. If the alarm still occurs, replace the Servo Driver\r\n";
                            txtCorAct.Text += "- Correct the wiring around the encoder by separating the Encoder Cable from the Servomotor Main Circuit Cable or by grounding the encoder\r\n";
                            break;
                        default:
                            txtErrorCause.Text = txtInvAct.Text = txtCorAct.Text = "";
                            break;
                    }
                }
                else
                {
                    // Also covers the case where the error cleared since the last monitor reply,
                    // so the reset button does not stay enabled.
                    btnResetError.Enabled = false;
                }

                // Set after every monitor reply, with or without an alarm. The reset reply sets it
                // back to false.
                MainForm.bErrorQuery = true;
            }
            else if (Buffer[2] == "2")      // Reset alarm function
            {
                // Zeros the value column of all twelve monitor rows. Integer 0 is stored rather
                // than a string, and the grid displays it the same way.
                GView_AlarmMonitor.Rows[0].Cells[1].Value = 0;
                GView_AlarmMonitor.Rows[1].Cells[1].Value = 0;
                GView_AlarmMonitor.Rows[2].Cells[1].Value = 0;
                GView_AlarmMonitor.Rows[3].Cells[1].Value = 0;
                GView_AlarmMonitor.Rows[4].Cells[1].Value = 0;
                GView_AlarmMonitor.Rows[5].Cells[1].Value = 0;
                GView_AlarmMonitor.Rows[6].Cells[1].Value = 0;
                GView_AlarmMonitor.Rows[7].Cells[1].Value = 0;
                GView_AlarmMonitor.Rows[8].Cells[1].Value = 0;
                GView_AlarmMonitor.Rows[9].Cells[1].Value = 0;
                GView_AlarmMonitor.Rows[10].Cells[1].Value = 0;
                GView_AlarmMonitor.Rows[11].Cells[1].Value = 0;

                // The Count check keeps Rows[0] from throwing when no alarm row was ever added.
                // Because ErrorCode is set to 0 just below, a second reset reply removes nothing.
                if (MainForm.ErrorCode != 0 && GView_Alarm.Rows.Count != 0)
                {
                    GView_Alarm.Rows.Remove(GView_Alarm.Rows[0]);
                }               

                // These three lines return the shared error state to its idle values, the same
                // state Alarms_Load treats as "no error".
                MainForm.bErrorQuery = false;
                MainForm.ErrorCode = 0;
                btnResetError.Enabled = false;
            }
            else if (Buffer[2] == "3")      // Alarm history function
            {
                // Reads ten pairs of fields, code then time, so the reply must have at least 24
                // elements: j = 0 uses Buffer[4] and Buffer[5], and j = 9 uses Buffer[22] and
                // Buffer[23].
                for (int j = 0; j < 10; j++)
                {                    
                    // As in the monitor branch, only the low byte of each history code selects the
                    // sErrorCode row. For example, "65291" (0xFF0B) gives index 11.
                    i = Convert.ToUInt16(Buffer[2 * j + 4]) & 0xFF;
                    GView_AlarmHistory.Rows[j].Cells[1].Value = "[" + MainForm.sErrorCode[i, 0] + "]: " + MainForm.sErrorCode[i, 1];                   
                    
                    // The time is parsed the same way as the monitor time, as milliseconds in an
                    // unsigned 32-bit value.
                    t = TimeSpan.FromMilliseconds(Convert.ToUInt32(Buffer[2 * j + 5]));
                    // Unlike the monitor row, hours are padded to two digits here. 3723004 ms
                    // gives "01:02:03.004", and 100 hours or more simply widens the field.
                    txtTime = string.Format("{0:D2}:{1:D2}:{2:D2}.{3:D3}", (int)t.TotalHours, t.Minutes, t.Seconds, t.Milliseconds);
                    GView_AlarmHistory.Rows[j].Cells[2].Value = txtTime;                    
                }
            }
            else if (Buffer[2] == "4")      // Clear history function
            {
                // Puts all ten history rows back to the sErrorCode row 0 text with time 0, without
                // reading any reply fields beyond Buffer[2].
                for (int j = 0; j < 10; j++)
                {
                    // The cell text has the form "[code]: name", the same format as the history
                    // branch, so cleared rows look like entries for code index 0.
                    GView_AlarmHistory.Rows[j].Cells[1].Value = "[" + MainForm.sErrorCode[0, 0] + "]: " + MainForm.sErrorCode[0, 1];
                    GView_AlarmHistory.Rows[j].Cells[2].Value = 0;
                }
            }
            else if (Buffer[2] == "5")      // Debug error
            {
                // Appends one line per pair without clearing first. btnGetError_Click empties
                // txtError, so after a single request the box shows just these ten lines.
                for (int j = 0; j < 10; j++)
                {                   
                    // Values are shown as raw strings with no low-byte masking or time formatting,
                    // unlike the history branch that reads the same positions.
                    txtError.Text += "Error value: " + Buffer[2 * j + 4] + ", Time: " + Buffer[2 * j + 5] + "ms" + "\r\n";                    
                }                
            }
        }       

        /// <summary>
        /// Asks the drive to clear its history with function 0x04. The grid is only blanked when
        /// the matching "4" reply reaches ShowAlarm.
        /// </summary>
        private void btnClearHistory_Click(object sender, EventArgs e)
        {
            MainForm.Buffer[0] = 0x08;
            MainForm.Buffer[1] = 0x04;
            MainForm.Buffer[2] = 0x00;

            MainForm.SerialPortSendData(MainForm.Buffer, 3);
        }

        /// <summary>
        /// Index 1 is the "Alarm History" page, so selecting it sends a history request (0x03) each
        /// time. ShowAlarm fills the grid when the "3" reply arrives.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 1)
            {
                MainForm.Buffer[0] = 0x08;
                MainForm.Buffer[1] = 0x03;
                MainForm.Buffer[2] = 0x00;

                MainForm.SerialPortSendData(MainForm.Buffer, 3);
            }
        }

        /// <summary>
        /// Sends the debug request (0x05) and empties txtError, so the lines appended by the "5"
        /// branch of ShowAlarm do not add to an earlier dump.
        /// </summary>
        private void btnGetError_Click(object sender, EventArgs e)
        {
            MainForm.Buffer[0] = 0x08;
            MainForm.Buffer[1] = 0x05;
            MainForm.Buffer[2] = 0x00;

            MainForm.SerialPortSendData(MainForm.Buffer, 3);

            txtError.Text = "";
        }
    }
}
