namespace ImportExportUI
{
    public partial class ExportWizard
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
            this.pageObjects = new ImportExportUI.WizardStepPage();
            this.pageFormat = new ImportExportUI.WizardStepPage();
            this.comboBoxFormat = new System.Windows.Forms.ComboBox();
            this.textBoxFile = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.pageInfo = new ImportExportUI.WizardStepPage();
            this.labelExported = new System.Windows.Forms.Label();
            this.labelNotExported = new System.Windows.Forms.Label();
            this.pageFormat.SuspendLayout();
            this.pageInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // pageObjects
            // 
            this.pageObjects.Name = "pageObjects";
            this.pageObjects.Padding = new System.Windows.Forms.Padding(12, 8, 12, 8);
            this.pageObjects.WizardNext += new System.ComponentModel.CancelEventHandler(this.pageObjects_WizardNext);
            // 
            // pageFormat
            // 
            this.pageFormat.Controls.Add(this.comboBoxFormat);
            this.pageFormat.Controls.Add(this.textBoxFile);
            this.pageFormat.Controls.Add(this.buttonBrowse);
            this.pageFormat.Name = "pageFormat";
            this.pageFormat.WizardNext += new System.ComponentModel.CancelEventHandler(this.pageFormat_WizardNext);
            // 
            // comboBoxFormat
            // 
            this.comboBoxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFormat.Location = new System.Drawing.Point(12, 16);
            this.comboBoxFormat.Name = "comboBoxFormat";
            this.comboBoxFormat.Size = new System.Drawing.Size(300, 21);
            this.comboBoxFormat.TabIndex = 0;
            // 
            // textBoxFile
            // 
            this.textBoxFile.Location = new System.Drawing.Point(12, 52);
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.Size = new System.Drawing.Size(490, 20);
            this.textBoxFile.TabIndex = 1;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(508, 50);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(40, 24);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // pageInfo
            // 
            this.pageInfo.Controls.Add(this.labelExported);
            this.pageInfo.Controls.Add(this.labelNotExported);
            this.pageInfo.Name = "pageInfo";
            this.pageInfo.SetActive += new System.EventHandler(this.pageInfo_SetActive);
            // 
            // labelExported
            // 
            this.labelExported.Location = new System.Drawing.Point(12, 16);
            this.labelExported.Name = "labelExported";
            this.labelExported.Size = new System.Drawing.Size(536, 20);
            this.labelExported.TabIndex = 0;
            // 
            // labelNotExported
            // 
            this.labelNotExported.Location = new System.Drawing.Point(12, 40);
            this.labelNotExported.Name = "labelNotExported";
            this.labelNotExported.Size = new System.Drawing.Size(536, 20);
            this.labelNotExported.TabIndex = 1;
            // 
            // ExportWizard
            // 
            this.CancelButton = this.m_btnCancel;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export";
            this.pageFormat.ResumeLayout(false);
            this.pageFormat.PerformLayout();
            this.pageInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ImportExportUI.WizardStepPage pageObjects;
        private ImportExportUI.WizardStepPage pageFormat;
        private System.Windows.Forms.ComboBox comboBoxFormat;
        private System.Windows.Forms.TextBox textBoxFile;
        private System.Windows.Forms.Button buttonBrowse;
        private ImportExportUI.WizardStepPage pageInfo;
        private System.Windows.Forms.Label labelExported;
        private System.Windows.Forms.Label labelNotExported;
    }
}
