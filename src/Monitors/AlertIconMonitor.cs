/*
 * Reads fixed-size alert icon records out of the game's memory for a monitor window that supports
 * only hardware rendering. Show opens the form and hands it this monitor. GetAlertIcon copies one
 * 45-byte record and wraps it in an AlertIcon, which reads a few fields at fixed offsets.
 */
using System;
using System.Text;

namespace VelriTra.PopEnhance.Monitors
{
    public class AlertIconMonitor : Monitor
    {
        public override string Name
        {
            get { return "Alert Icons";  }
        }

        public override string Author
        {
            get { return "Sam Rivers"; }
        }

        public override Version Version
        {
            get { return new Version(1, 0); }
        }

        public override string Description
        {
            get { return String.Empty; }
        }

        public override bool SoftwareSupported
        {
            get { return false; }
        }

        public override bool HardwareSupported
        {
            get { return true; }
        }

        public override void Show()
        {
            AlertIconMonitorForm form = new AlertIconMonitorForm(this);
            form.Show();
        }

        public AlertIcon GetAlertIcon(int idx)
        {
            // Records are packed back to back 45 bytes apart, so index 2 starts 90 bytes past the
            // table base.
            byte[] data = Process.GetBytes(0x683B92 + (idx * 45), 45);
            return new AlertIcon(data);
        }
    }

    public class AlertIcon
    {
        /// <summary>
        /// Holds the array exactly as passed to the constructor, and Data returns this same array.
        /// </summary>
        private byte[] mData;

        public AlertIcon(byte[] data)
        {
            mData = data;
        }

        public int FF
        {
            // Bytes 0 to 3 are read as one 32-bit integer; X and Y follow at offsets 4 and 5, and
            // Icon sits much further in at offset 32.
            get { return BitConverter.ToInt32(mData, 0); }
        }

        public byte X
        {
            get { return mData[4]; }
        }

        public byte Y
        {
            get { return mData[5]; }
        }

        public byte Icon
        {
            get { return mData[32]; }
        }

        public byte[] Data
        {
            get { return mData; }
        }
    }
}
