using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VelriTra.PopEnhance
{
    /// <summary>
    /// The launcher's window: lists the patches, launches or attaches to the game and applies the
    /// selected patches, and opens the monitors and the settings.
    /// </summary>
    partial class MainForm : Form
    {
        private PopulousProcess mProcess = new PopulousProcess();
        private MessageAdapter mMessageAdapter;
        private Patch[] mPatches;

        /// <summary>
        /// Each patch goes into the group named by its category; the item's Tag holds the patch,
        /// and the check box starts from its saved choice.
        /// </summary>
        public MainForm(Patch[] patches, Monitor[] monitors)
        {
            InitializeComponent();
            Icon = Program.GetOrcaIcon();
            mPatches = patches;
            mMessageAdapter = new MessageAdapter(mProcess);

            foreach (Patch patch in patches)
            {
                // The key indexer returns null for an unknown key, so a group is created only the
                // first time its category appears.
                ListViewGroup group = lvwPatches.Groups[patch.Category];
                if (group == null)
                {
                    group = lvwPatches.Groups.Add(patch.Category, patch.Category);
                }
                ListViewItem item = new ListViewItem(patch.Name, group);
                item.Tag = patch;
                item.Checked = patch.Selected;
                lvwPatches.Items.Add(item);
            }

            cboMonitors.Items.AddRange(monitors);
            // With no monitors nothing is selected, and btnShowMonitor_Click then finds a null
            // item and does nothing.
            if (cboMonitors.Items.Count > 0)
            {
                cboMonitors.SelectedIndex = 0;
            }
        }

        private bool IsSupported(bool software, bool hardware)
        {
            // Any mode other than Software takes the hardware flag.
            return mProcess.RenderingMode == RenderingMode.Software ? software : hardware;
        }

        /// <summary>
        /// Activates the patch unless it is active already or the game's mode excludes it.
        /// </summary>
        /// <returns>False if the game's mode excludes the patch.</returns>
        private bool ActivatePatch(Patch patch)
        {
            if (!IsSupported(patch.SoftwareSupported, patch.HardwareSupported))
                return false;
            if (!patch.Active)
            {
                patch.Activate(mProcess);
                // Active is set only after Activate returns, so a patch whose Activate throws is
                // never deactivated later.
                patch.Active = true;
            }
            return true;
        }

        private void DeactivatePatch(Patch patch)
        {
            if (patch.Active)
            {
                patch.Deactivate(mProcess);
                patch.Active = false;
            }
        }

        /// <summary>
        /// Undoes the message adapter and the active patches, newest first.
        /// </summary>
        private void DeactivateAll()
        {
            // The adapter was activated after the patches, so it is undone before them; reversing
            // the order lets a later patch that wrote over an earlier one's bytes restore first.
            mMessageAdapter.Deactivate();
            foreach (Patch patch in mPatches.Reverse())
            {
                DeactivatePatch(patch);
            }
        }

        private string NotSupported(IEnumerable<string> names)
        {
            return String.Format("Not supported in {0} mode, not applied: {1}.", mProcess.RenderingMode, String.Join(", ", names));
        }

        private void lvwPatches_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This also fires when the selection is cleared; the description and grid then keep
            // the last patch.
            if (lvwPatches.SelectedItems.Count == 0)
                return;
            Patch patch = (Patch)lvwPatches.SelectedItems[0].Tag;
            txtDescription.Text = patch.Description;
            pgdPatch.SelectedObject = patch;
        }

        private void lvwPatches_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            Patch patch = (Patch)e.Item.Tag;
            // The choice is kept even without a game, so the next launch applies it and closing
            // saves it.
            patch.Selected = e.Item.Checked;
            if (!mProcess.HasProcess)
                return;

            // While the game runs the choice takes effect at once.
            mProcess.SuspendProcess();
            if (!patch.Selected)
            {
                DeactivatePatch(patch);
            }
            else if (!ActivatePatch(patch))
            {
                lblStatus.Text = NotSupported(new[] { patch.Name });
            }
            mProcess.ResumeProcess();
        }

        private void btnLaunch_Click(object sender, EventArgs e)
        {
            // When the game is already attached, a second click only applies newly selected
            // patches, because ActivatePatch skips active ones.
            if (!mProcess.HasProcess)
            {
                // What is still active belongs to a game that has ended.
                DeactivateAll();
                mProcess.CloseProcess();
                // Attaching to a running game wins over starting one, and the mode then comes from
                // that game rather than Settings.RenderMode.
                if (PopulousProcess.IsRunning)
                {
                    mProcess.OpenProcess();
                }
                else
                {
                    mProcess.StartProcess(Settings.RenderMode);
                }
                if (!mProcess.HasProcess)
                {
                    lblStatus.Text = "Populous is not running.";
                    return;
                }
            }

            List<string> skipped = new List<string>();
            mProcess.SuspendProcess();
            // Array order here is what DeactivateAll reverses.
            foreach (Patch patch in mPatches)
            {
                if (patch.Selected && !ActivatePatch(patch))
                {
                    skipped.Add(patch.Name);
                }
            }
            // The process stays suspended until the patches and the adapter are all in place.
            mMessageAdapter.Activate();
            mProcess.ResumeProcess();

            int active = mPatches.Count(patch => patch.Active);
            mMessageAdapter.PostMessage(String.Format("{0} patches active", active));
            lblStatus.Text = String.Format("Populous ({0}): {1} patches active.", mProcess.RenderingMode, active);
            if (skipped.Count > 0)
            {
                lblStatus.Text += " " + NotSupported(skipped);
            }
        }

        private void btnShowMonitor_Click(object sender, EventArgs e)
        {
            Monitor monitor = (Monitor)cboMonitors.SelectedItem;
            if (monitor == null)
                return;
            if (!mProcess.HasProcess)
            {
                lblStatus.Text = "Launch Populous before opening a monitor.";
            }
            else if (!IsSupported(monitor.SoftwareSupported, monitor.HardwareSupported))
            {
                lblStatus.Text = String.Format("{0} does not support {1} mode.", monitor.Name, mProcess.RenderingMode);
            }
            else
            {
                // The monitor gets the current process each time it is shown.
                monitor.Process = mProcess;
                monitor.Show();
            }
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            using (SettingsForm form = new SettingsForm())
            {
                form.ShowDialog(this);
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing undoes the patches before the handle is released, and writes the choices
            // even when no game was attached.
            mProcess.SuspendProcess();
            DeactivateAll();
            mProcess.ResumeProcess();
            mProcess.CloseProcess();
            Settings.WriteConfig();
        }
    }
}
