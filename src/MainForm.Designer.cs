namespace VelriTra.PopEnhance
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvwPatches = new System.Windows.Forms.ListView();
            this.colPatch = new System.Windows.Forms.ColumnHeader();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.pgdPatch = new System.Windows.Forms.PropertyGrid();
            this.cboMonitors = new System.Windows.Forms.ComboBox();
            this.btnShowMonitor = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.btnLaunch = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lvwPatches
            // 
            this.lvwPatches.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lvwPatches.CheckBoxes = true;
            this.lvwPatches.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPatch});
            this.lvwPatches.FullRowSelect = true;
            this.lvwPatches.HideSelection = false;
            this.lvwPatches.Location = new System.Drawing.Point(12, 12);
            this.lvwPatches.MultiSelect = false;
            this.lvwPatches.Name = "lvwPatches";
            this.lvwPatches.Size = new System.Drawing.Size(260, 220);
            this.lvwPatches.TabIndex = 0;
            this.lvwPatches.UseCompatibleStateImageBehavior = false;
            this.lvwPatches.View = System.Windows.Forms.View.Details;
            this.lvwPatches.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvwPatches_ItemChecked);
            this.lvwPatches.SelectedIndexChanged += new System.EventHandler(this.lvwPatches_SelectedIndexChanged);
            // 
            // colPatch
            // 
            this.colPatch.Text = "Patch";
            this.colPatch.Width = 230;
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtDescription.Location = new System.Drawing.Point(12, 238);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            this.txtDescription.Size = new System.Drawing.Size(260, 60);
            this.txtDescription.TabIndex = 1;
            // 
            // pgdPatch
            // 
            this.pgdPatch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgdPatch.Location = new System.Drawing.Point(278, 12);
            this.pgdPatch.Name = "pgdPatch";
            this.pgdPatch.Size = new System.Drawing.Size(270, 286);
            this.pgdPatch.TabIndex = 2;
            this.pgdPatch.ToolbarVisible = false;
            // 
            // cboMonitors
            // 
            this.cboMonitors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cboMonitors.DisplayMember = "Name";
            this.cboMonitors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMonitors.Location = new System.Drawing.Point(12, 311);
            this.cboMonitors.Name = "cboMonitors";
            this.cboMonitors.Size = new System.Drawing.Size(179, 21);
            this.cboMonitors.TabIndex = 3;
            // 
            // btnShowMonitor
            // 
            this.btnShowMonitor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnShowMonitor.Location = new System.Drawing.Point(197, 310);
            this.btnShowMonitor.Name = "btnShowMonitor";
            this.btnShowMonitor.Size = new System.Drawing.Size(75, 23);
            this.btnShowMonitor.TabIndex = 4;
            this.btnShowMonitor.Text = "Monitor";
            this.btnShowMonitor.UseVisualStyleBackColor = true;
            this.btnShowMonitor.Click += new System.EventHandler(this.btnShowMonitor_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettings.Location = new System.Drawing.Point(392, 310);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(75, 23);
            this.btnSettings.TabIndex = 5;
            this.btnSettings.Text = "Settings...";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // btnLaunch
            // 
            this.btnLaunch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLaunch.Location = new System.Drawing.Point(473, 310);
            this.btnLaunch.Name = "btnLaunch";
            this.btnLaunch.Size = new System.Drawing.Size(75, 23);
            this.btnLaunch.TabIndex = 6;
            this.btnLaunch.Text = "Launch";
            this.btnLaunch.UseVisualStyleBackColor = true;
            this.btnLaunch.Click += new System.EventHandler(this.btnLaunch_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.Location = new System.Drawing.Point(12, 342);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(536, 40);
            this.lblStatus.TabIndex = 7;
            // 
            // MainForm
            // 
            this.AcceptButton = this.btnLaunch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 391);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnLaunch);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.btnShowMonitor);
            this.Controls.Add(this.cboMonitors);
            this.Controls.Add(this.pgdPatch);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lvwPatches);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PopEnhance";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView lvwPatches;
        private System.Windows.Forms.ColumnHeader colPatch;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.PropertyGrid pgdPatch;
        private System.Windows.Forms.ComboBox cboMonitors;
        private System.Windows.Forms.Button btnShowMonitor;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Button btnLaunch;
        private System.Windows.Forms.Label lblStatus;
    }
}
