namespace VelriTra.PopEnhance
{
    partial class SettingsForm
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
            this.grpRenderMode = new System.Windows.Forms.GroupBox();
            this.rdoHardware = new System.Windows.Forms.RadioButton();
            this.rdoSoftware = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpPopulousDirectory = new System.Windows.Forms.GroupBox();
            this.txtPopulousDirectory = new System.Windows.Forms.TextBox();
            this.btnPopulousDirectoryBrowse = new System.Windows.Forms.Button();
            this.btnPopulousDirectoryAutoDetect = new System.Windows.Forms.Button();
            this.btnPopulousDirectoryDefault = new System.Windows.Forms.Button();
            this.grpRenderMode.SuspendLayout();
            this.grpPopulousDirectory.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpRenderMode
            // 
            this.grpRenderMode.Controls.Add(this.rdoHardware);
            this.grpRenderMode.Controls.Add(this.rdoSoftware);
            this.grpRenderMode.Location = new System.Drawing.Point(12, 93);
            this.grpRenderMode.Name = "grpRenderMode";
            this.grpRenderMode.Size = new System.Drawing.Size(131, 68);
            this.grpRenderMode.TabIndex = 3;
            this.grpRenderMode.TabStop = false;
            this.grpRenderMode.Text = "Renderer Mode";
            // 
            // rdoHardware
            // 
            this.rdoHardware.AutoSize = true;
            this.rdoHardware.Location = new System.Drawing.Point(6, 42);
            this.rdoHardware.Name = "rdoHardware";
            this.rdoHardware.Size = new System.Drawing.Size(71, 17);
            this.rdoHardware.TabIndex = 1;
            this.rdoHardware.Text = "Hardware";
            this.rdoHardware.UseVisualStyleBackColor = true;
            // 
            // rdoSoftware
            // 
            this.rdoSoftware.AutoSize = true;
            this.rdoSoftware.Location = new System.Drawing.Point(6, 19);
            this.rdoSoftware.Name = "rdoSoftware";
            this.rdoSoftware.Size = new System.Drawing.Size(67, 17);
            this.rdoSoftware.TabIndex = 0;
            this.rdoSoftware.TabStop = true;
            this.rdoSoftware.Text = "Software";
            this.rdoSoftware.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(208, 173);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(289, 173);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grpPopulousDirectory
            // 
            this.grpPopulousDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpPopulousDirectory.Controls.Add(this.btnPopulousDirectoryDefault);
            this.grpPopulousDirectory.Controls.Add(this.btnPopulousDirectoryAutoDetect);
            this.grpPopulousDirectory.Controls.Add(this.btnPopulousDirectoryBrowse);
            this.grpPopulousDirectory.Controls.Add(this.txtPopulousDirectory);
            this.grpPopulousDirectory.Location = new System.Drawing.Point(12, 12);
            this.grpPopulousDirectory.Name = "grpPopulousDirectory";
            this.grpPopulousDirectory.Size = new System.Drawing.Size(352, 75);
            this.grpPopulousDirectory.TabIndex = 6;
            this.grpPopulousDirectory.TabStop = false;
            this.grpPopulousDirectory.Text = "Populous Directory";
            // 
            // txtPopulousDirectory
            // 
            this.txtPopulousDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPopulousDirectory.Location = new System.Drawing.Point(6, 19);
            this.txtPopulousDirectory.Name = "txtPopulousDirectory";
            this.txtPopulousDirectory.Size = new System.Drawing.Size(340, 20);
            this.txtPopulousDirectory.TabIndex = 0;
            this.txtPopulousDirectory.TextChanged += new System.EventHandler(this.txtPopulousDirectory_TextChanged);
            // 
            // btnPopulousDirectoryBrowse
            // 
            this.btnPopulousDirectoryBrowse.Location = new System.Drawing.Point(168, 46);
            this.btnPopulousDirectoryBrowse.Name = "btnPopulousDirectoryBrowse";
            this.btnPopulousDirectoryBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnPopulousDirectoryBrowse.TabIndex = 1;
            this.btnPopulousDirectoryBrowse.Text = "Browse...";
            this.btnPopulousDirectoryBrowse.UseVisualStyleBackColor = true;
            this.btnPopulousDirectoryBrowse.Click += new System.EventHandler(this.btnPopulousDirectoryBrowse_Click);
            // 
            // btnPopulousDirectoryAutoDetect
            // 
            this.btnPopulousDirectoryAutoDetect.Location = new System.Drawing.Point(87, 46);
            this.btnPopulousDirectoryAutoDetect.Name = "btnPopulousDirectoryAutoDetect";
            this.btnPopulousDirectoryAutoDetect.Size = new System.Drawing.Size(75, 23);
            this.btnPopulousDirectoryAutoDetect.TabIndex = 2;
            this.btnPopulousDirectoryAutoDetect.Text = "Auto detect";
            this.btnPopulousDirectoryAutoDetect.UseVisualStyleBackColor = true;
            this.btnPopulousDirectoryAutoDetect.Click += new System.EventHandler(this.btnPopulousDirectoryAutoDetect_Click);
            // 
            // btnPopulousDirectoryDefault
            // 
            this.btnPopulousDirectoryDefault.Location = new System.Drawing.Point(6, 45);
            this.btnPopulousDirectoryDefault.Name = "btnPopulousDirectoryDefault";
            this.btnPopulousDirectoryDefault.Size = new System.Drawing.Size(75, 23);
            this.btnPopulousDirectoryDefault.TabIndex = 3;
            this.btnPopulousDirectoryDefault.Text = "Default";
            this.btnPopulousDirectoryDefault.UseVisualStyleBackColor = true;
            this.btnPopulousDirectoryDefault.Click += new System.EventHandler(this.btnPopulousDirectoryDefault_Click);
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(376, 208);
            this.Controls.Add(this.grpPopulousDirectory);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpRenderMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.grpRenderMode.ResumeLayout(false);
            this.grpRenderMode.PerformLayout();
            this.grpPopulousDirectory.ResumeLayout(false);
            this.grpPopulousDirectory.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpRenderMode;
        private System.Windows.Forms.RadioButton rdoHardware;
        private System.Windows.Forms.RadioButton rdoSoftware;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpPopulousDirectory;
        private System.Windows.Forms.TextBox txtPopulousDirectory;
        private System.Windows.Forms.Button btnPopulousDirectoryAutoDetect;
        private System.Windows.Forms.Button btnPopulousDirectoryBrowse;
        private System.Windows.Forms.Button btnPopulousDirectoryDefault;
    }
}
