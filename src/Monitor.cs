using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace VelriTra.PopEnhance
{
    /// <summary>
    /// The base class for all monitor, or custom form popups. 
    /// </summary>
    public abstract class Monitor
    {
        /// <summary>
        /// Starts null and nothing here sets it, so a monitor has no process until a caller assigns
        /// one.
        /// </summary>
        private PopulousProcess mProcess = null;

        /// <summary>
        /// Gets the name of the monitor.
        /// </summary>
        [Description("The name of the monitor.")]
        [Category("Information")]
        public abstract string Name
        {
            get;
        }

        /// <summary>
        /// Gets the author of the monitor.
        /// </summary>
        [Category("Information")]
        [Description("The author of the monitor.")]
        public abstract string Author
        {
            get;
        }

        /// <summary>
        /// Gets the version of the monitor
        /// </summary>
        [Description("The version of the monitor")]
        [Category("Information")]
        public abstract Version Version
        {
            get;
        }

        /// <summary>
        /// Gets the description of the monitor.
        /// </summary>
        [Browsable(false)]
        public abstract string Description
        {
            // Browsable(false) keeps this longer text out of property grids, unlike Name, Author
            // and Version.
            get;
        }

        /// <summary>
        /// Gets a value indicating whether or not this monitor can be used on the
        /// software rendered version of the game.
        /// </summary>
        [Category("Supports")]
        [Description("Whether or not the monitor can be used on the software rendered version of the game.")]
        [DisplayName("Software")]
        public abstract bool SoftwareSupported
        {
            // The two Supports flags are independent; this class does not require either to be
            // true.
            get;
        }

        /// <summary>
        /// Gets a value indicating whether or not this monitor can be used on the
        /// hardware rendered version of the game.
        /// </summary>
        [DisplayName("Hardware")]
        [Category("Supports")]
        [Description("Whether or not the monitor can be used on the hardware rendered version of the game.")]
        public abstract bool HardwareSupported
        {
            get;
        }

        /// <summary>
        /// Gets or sets the process of the monitor.
        /// </summary>
        public PopulousProcess Process
        {
            // Plain field access with no checks: null is accepted and the monitor is not told when
            // the process changes.
            get { return mProcess; }
            set { mProcess = value; }
        }

        /// <summary>
        /// When derived in a class allows the monitor to open a form or do some other action.
        /// </summary>
        public abstract void Show();
    }
}
