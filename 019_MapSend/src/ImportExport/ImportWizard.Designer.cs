namespace ImportExportUI
{
    public partial class ImportWizard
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
            this.pageFormat = new ImportExportUI.WizardStepPage();
            this.textBoxFile = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.comboBoxFormat = new System.Windows.Forms.ComboBox();
            this.pageType = new ImportExportUI.WizardStepPage();
            this.checkBoxWaypoints = new System.Windows.Forms.CheckBox();
            this.checkBoxGeocaches = new System.Windows.Forms.CheckBox();
            this.checkBoxRoutes = new System.Windows.Forms.CheckBox();
            this.checkBoxTracks = new System.Windows.Forms.CheckBox();
            this.pageInfo = new ImportExportUI.WizardStepPage();
            this.labelImported = new System.Windows.Forms.Label();
            this.pageFormat.SuspendLayout();
            this.pageType.SuspendLayout();
            this.pageInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // pageFormat
            // 
            this.pageFormat.Controls.Add(this.textBoxFile);
            this.pageFormat.Controls.Add(this.buttonBrowse);
            this.pageFormat.Controls.Add(this.comboBoxFormat);
            this.pageFormat.Name = "pageFormat";
            this.pageFormat.WizardNext += new System.ComponentModel.CancelEventHandler(this.pageFormat_WizardNext);
            // 
            // textBoxFile
            // 
            this.textBoxFile.Location = new System.Drawing.Point(12, 16);
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.Size = new System.Drawing.Size(490, 20);
            this.textBoxFile.TabIndex = 0;
            this.textBoxFile.TextChanged += new System.EventHandler(this.textBoxFile_TextChanged);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(508, 14);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(40, 24);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // comboBoxFormat
            // 
            this.comboBoxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFormat.Location = new System.Drawing.Point(12, 52);
            this.comboBoxFormat.Name = "comboBoxFormat";
            this.comboBoxFormat.Size = new System.Drawing.Size(300, 21);
            this.comboBoxFormat.TabIndex = 2;
            this.comboBoxFormat.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFormat_SelectionChangeCommitted);
            // 
            // pageType
            // 
            this.pageType.Controls.Add(this.checkBoxWaypoints);
            this.pageType.Controls.Add(this.checkBoxGeocaches);
            this.pageType.Controls.Add(this.checkBoxRoutes);
            this.pageType.Controls.Add(this.checkBoxTracks);
            this.pageType.Name = "pageType";
            this.pageType.WizardNext += new System.ComponentModel.CancelEventHandler(this.pageType_WizardNext);
            // 
            // checkBoxWaypoints
            // 
            this.checkBoxWaypoints.Checked = true;
            this.checkBoxWaypoints.Location = new System.Drawing.Point(12, 16);
            this.checkBoxWaypoints.Name = "checkBoxWaypoints";
            this.checkBoxWaypoints.Size = new System.Drawing.Size(300, 20);
            this.checkBoxWaypoints.TabIndex = 0;
            // 
            // checkBoxGeocaches
            // 
            this.checkBoxGeocaches.Checked = true;
            this.checkBoxGeocaches.Location = new System.Drawing.Point(12, 42);
            this.checkBoxGeocaches.Name = "checkBoxGeocaches";
            this.checkBoxGeocaches.Size = new System.Drawing.Size(300, 20);
            this.checkBoxGeocaches.TabIndex = 1;
            // 
            // checkBoxRoutes
            // 
            this.checkBoxRoutes.Checked = true;
            this.checkBoxRoutes.Location = new System.Drawing.Point(12, 68);
            this.checkBoxRoutes.Name = "checkBoxRoutes";
            this.checkBoxRoutes.Size = new System.Drawing.Size(300, 20);
            this.checkBoxRoutes.TabIndex = 2;
            // 
            // checkBoxTracks
            // 
            this.checkBoxTracks.Checked = true;
            this.checkBoxTracks.Location = new System.Drawing.Point(12, 94);
            this.checkBoxTracks.Name = "checkBoxTracks";
            this.checkBoxTracks.Size = new System.Drawing.Size(300, 20);
            this.checkBoxTracks.TabIndex = 3;
            // 
            // pageInfo
            // 
            this.pageInfo.Controls.Add(this.labelImported);
            this.pageInfo.Name = "pageInfo";
            this.pageInfo.SetActive += new System.EventHandler(this.pageInfo_SetActive);
            // 
            // labelImported
            // 
            this.labelImported.Location = new System.Drawing.Point(12, 16);
            this.labelImported.Name = "labelImported";
            this.labelImported.Size = new System.Drawing.Size(536, 120);
            this.labelImported.TabIndex = 0;
            // 
            // ImportWizard
            // 
            this.CancelButton = this.m_btnCancel;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import";
            this.pageFormat.ResumeLayout(false);
            this.pageFormat.PerformLayout();
            this.pageType.ResumeLayout(false);
            this.pageInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ImportExportUI.WizardStepPage pageFormat;
        private System.Windows.Forms.TextBox textBoxFile;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.ComboBox comboBoxFormat;
        private ImportExportUI.WizardStepPage pageType;
        private System.Windows.Forms.CheckBox checkBoxWaypoints;
        private System.Windows.Forms.CheckBox checkBoxGeocaches;
        private System.Windows.Forms.CheckBox checkBoxRoutes;
        private System.Windows.Forms.CheckBox checkBoxTracks;
        private ImportExportUI.WizardStepPage pageInfo;
        private System.Windows.Forms.Label labelImported;
    }
}
