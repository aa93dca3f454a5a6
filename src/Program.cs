using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Starts the launcher.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateMainForm());
        }

        /// <summary>
        /// Loads the patches and monitors, built-in ones first and then those from the patches
        /// folder, hands the patches to the settings, reads the settings and makes the main window.
        /// </summary>
        public static MainForm CreateMainForm()
        {
            PluginLoader loader = new PluginLoader();
            Patch[] patches = loader.CreateInstances(typeof(Patch)).Cast<Patch>().ToArray();
            Monitor[] monitors = loader.CreateInstances(typeof(Monitor)).Cast<Monitor>().ToArray();
            Settings.Patches = patches;
            Settings.ReadConfig();
            return new MainForm(patches, monitors);
        }

        /// <summary>
        /// Gets the program's icon.
        /// </summary>
        public static Icon GetOrcaIcon()
        {
            return new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("VelriTra.PopEnhance.Orca.ico"));
        }
    }
}
