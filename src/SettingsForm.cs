using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelriTra.PopEnhance
{
    partial class SettingsForm : Form
    {
        /// <summary>
        /// Any mode other than Hardware is shown as Software, so exactly one button is always
        /// checked.
        /// </summary>
        public SettingsForm()
        {
            InitializeComponent();
            Icon = Program.GetOrcaIcon();
            
            txtPopulousDirectory.Text = Settings.PopulousDirectory;
            switch (Settings.RenderMode)
            {
                case RenderingMode.Hardware:
                    rdoHardware.Checked = true;
                    break;
                default:
                    rdoSoftware.Checked = true;
                    break;
            }
        }

        private void txtPopulousDirectory_TextChanged(object sender, EventArgs e)
        {
            // This only sets the colour. A folder that does not exist is still accepted and saved
            // by OK.
            if (System.IO.Directory.Exists(txtPopulousDirectory.Text))
            {
                txtPopulousDirectory.ForeColor = Color.Blue;
            }
            else
            {
                txtPopulousDirectory.ForeColor = Color.Red;
            }
        }

        private void btnPopulousDirectoryDefault_Click(object sender, EventArgs e)
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
            string defaultDir = System.IO.Path.Combine(folder, @"Bullfrog\Populous");
            txtPopulousDirectory.Text = defaultDir;
        }

        private void btnPopulousDirectoryAutoDetect_Click(object sender, EventArgs e)
        {
            string directory = Settings.AutoDetectDirectory();
            // A null or empty result leaves the current text as it is rather than clearing it.
            if (!String.IsNullOrEmpty(directory))
            {
                txtPopulousDirectory.Text = directory;
            }
        }

        private void btnPopulousDirectoryBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    txtPopulousDirectory.Text = dlg.SelectedPath;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only OK writes the settings and saves the config. Cancel closes without touching
            // Settings.
            Settings.PopulousDirectory = txtPopulousDirectory.Text;
            if (rdoHardware.Checked)
            {
                Settings.RenderMode = RenderingMode.Hardware;
            }
            else
            {
                Settings.RenderMode = RenderingMode.Software;
            }
            Settings.WriteConfig();

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
