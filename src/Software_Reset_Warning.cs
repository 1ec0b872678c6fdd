using System;
using System.Windows.Forms;

namespace EtherCATACServoDriver
{
    /// <summary>
    /// Modal warning shown before Software Reset opens, with the same OK / Cancel as JOGWarning.
    /// </summary>
    public class Software_Reset_Warning : JOGWarning
    {
        public Software_Reset_Warning()
        {
            this.lbWarning.Text = "The drive will restart and the motor will stop.\r\nClick OK to continue.";
            this.Name = "Software_Reset_Warning";
        }
    }
}
