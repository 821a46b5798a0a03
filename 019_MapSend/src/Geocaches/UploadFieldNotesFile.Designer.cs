namespace MapSend.Geocaches
{
    partial class UploadFieldNotesFile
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
            this.panelFile = new System.Windows.Forms.Panel();
            this.labelFile = new DevComponents.DotNetBar.LabelX();
            this.textBoxFile = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.panelFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFile
            // 
            this.panelFile.Controls.Add(this.labelFile);
            this.panelFile.Controls.Add(this.textBoxFile);
            this.panelFile.Controls.Add(this.buttonClose);
            this.panelFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFile.Name = "panelFile";
            this.panelFile.Size = new System.Drawing.Size(784, 58);
            this.panelFile.TabIndex = 0;
            // 
            // labelFile
            // 
            this.labelFile.Location = new System.Drawing.Point(8, 6);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new System.Drawing.Size(680, 20);
            this.labelFile.TabIndex = 0;
            this.labelFile.Text = "Sign in on the page below and upload this field notes file:";
            // 
            // textBoxFile
            // 
            this.textBoxFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFile.Border.Class = "TextBoxBorder";
            this.textBoxFile.Location = new System.Drawing.Point(8, 30);
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.ReadOnly = true;
            this.textBoxFile.Size = new System.Drawing.Size(680, 20);
            this.textBoxFile.TabIndex = 1;
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(698, 28);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.TabIndex = 1;
            // 
            // UploadFieldNotesFile
            // 
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.panelFile);
            this.MinimizeBox = false;
            this.Name = "UploadFieldNotesFile";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Upload Field Notes";
            this.panelFile.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelFile;
        private DevComponents.DotNetBar.LabelX labelFile;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxFile;
        private DevComponents.DotNetBar.ButtonX buttonClose;
        private System.Windows.Forms.WebBrowser webBrowser;
    }
}
