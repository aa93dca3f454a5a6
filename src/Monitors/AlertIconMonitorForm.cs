/*
 * Shows one alert record as text. The constructor builds the controls and does a first read. Each
 * change of the index spinner reads the record again through the monitor's GetAlertIcon and
 * rewrites the read-only box. The OK button only closes the form.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace VelriTra.PopEnhance.Monitors
{
    /// <summary>
    /// Dialog for picking an alert index from 0 to 31 and showing its decoded fields.
    /// </summary>
    class AlertIconMonitorForm : Form
    {
        /// <summary>
        /// Supplies every record read; it is set once by the constructor.
        /// </summary>
        private AlertIconMonitor mMonitor;

        private System.ComponentModel.IContainer components;
        private NumericUpDown nudIDX;
        private Label lblIDX;
        private GroupBox grpAlertIcon;
        private Button btnOK;
        private Label lblIcon;
        private TextBox txtInfo;

        protected override void Dispose(bool disposing)
        {
            // The designer container is released only when disposing from code, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            nudIDX = new NumericUpDown();
            lblIDX = new Label();
            grpAlertIcon = new GroupBox();
            lblIcon = new Label();
            btnOK = new Button();
            txtInfo = new TextBox();
            ((System.ComponentModel.ISupportInitialize)(nudIDX)).BeginInit();
            grpAlertIcon.SuspendLayout();
            SuspendLayout();
            // nudIDX
            nudIDX.Location = new System.Drawing.Point(15, 25);
            nudIDX.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            nudIDX.Name = "nudIDX";
            nudIDX.Size = new System.Drawing.Size(83, 20);
            nudIDX.TabIndex = 0;
            nudIDX.ValueChanged += new EventHandler(nudIDX_ValueChanged);
            // lblIDX
            lblIDX.AutoSize = true;
            lblIDX.Location = new System.Drawing.Point(12, 9);
            lblIDX.Name = "lblIDX";
            lblIDX.Size = new System.Drawing.Size(28, 13);
            lblIDX.TabIndex = 1;
            lblIDX.Text = "IDX:";
            // grpAlertIcon
            grpAlertIcon.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            grpAlertIcon.Controls.Add(txtInfo);
            grpAlertIcon.Controls.Add(lblIcon);
            grpAlertIcon.Location = new System.Drawing.Point(15, 51);
            grpAlertIcon.Name = "grpAlertIcon";
            grpAlertIcon.Size = new System.Drawing.Size(329, 186);
            grpAlertIcon.TabIndex = 2;
            grpAlertIcon.TabStop = false;
            grpAlertIcon.Text = "Alert Icon";
            // lblIcon
            lblIcon.AutoSize = true;
            lblIcon.Location = new System.Drawing.Point(261, 16);
            lblIcon.Name = "lblIcon";
            lblIcon.Size = new System.Drawing.Size(31, 13);
            lblIcon.TabIndex = 0;
            lblIcon.Text = "Icon:";
            // btnOK
            btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnOK.Location = new System.Drawing.Point(269, 243);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 3;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);
            // txtInfo
            txtInfo.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            txtInfo.Location = new System.Drawing.Point(6, 19);
            txtInfo.Multiline = true;
            txtInfo.Name = "txtInfo";
            txtInfo.ReadOnly = true;
            txtInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            txtInfo.Size = new System.Drawing.Size(183, 161);
            txtInfo.TabIndex = 1;
            // AlertIconMonitorForm
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(356, 278);
            Controls.Add(btnOK);
            Controls.Add(grpAlertIcon);
            Controls.Add(lblIDX);
            Controls.Add(nudIDX);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AlertIconMonitorForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Alert Icon Monitor";
            ((System.ComponentModel.ISupportInitialize)(nudIDX)).EndInit();
            grpAlertIcon.ResumeLayout(false);
            grpAlertIcon.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Must run after InitializeComponent so nudIDX exists when the first refresh reads it.
        /// </summary>
        public AlertIconMonitorForm(AlertIconMonitor monitor)
        {
            mMonitor = monitor;
            InitializeComponent();
            RefreshAlertIcon();
        }

        private void nudIDX_ValueChanged(object sender, EventArgs e)
        {
            RefreshAlertIcon();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reads the game's memory again on each call, so the display shows current values only as
        /// of the last index change.
        /// </summary>
        private void RefreshAlertIcon()
        {
            // The spinner keeps the index between 0 and 31. With 45-byte records, the read starts
            // at most 31 × 45 = 1395 bytes past the table base.
            int idx = (int) nudIDX.Value;
            AlertIcon icon = mMonitor.GetAlertIcon(idx);
            StringBuilder sb = new StringBuilder();
            // Shows the first 4-byte field; the label says FI although the property is FF.
            sb.AppendLine(String.Format("FI: {0}", icon.FF));
            sb.AppendLine(String.Format("X: {0}", icon.X));
            sb.AppendLine(String.Format("Y: {0}", icon.Y));
            sb.AppendLine(String.Format("Icon: {0}", icon.Icon));
            // Assigning Text wholesale leaves only the selected record's fields shown.
            txtInfo.Text = sb.ToString();
        }
    }
}
