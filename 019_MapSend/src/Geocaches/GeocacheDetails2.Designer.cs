namespace MapSend.Geocaches
{
    partial class GeocacheDetails2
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
            this.panelHeader = new System.Windows.Forms.Panel();
            this.pictureBoxType = new System.Windows.Forms.PictureBox();
            this.labelName = new DevComponents.DotNetBar.LabelX();
            this.labelOwner = new DevComponents.DotNetBar.LabelX();
            this.labelCode = new DevComponents.DotNetBar.LabelX();
            this.labelCoordinates = new DevComponents.DotNetBar.LabelX();
            this.labelDifficulty = new DevComponents.DotNetBar.LabelX();
            this.pictureBoxDifficulty = new System.Windows.Forms.PictureBox();
            this.labelTerrain = new DevComponents.DotNetBar.LabelX();
            this.pictureBoxTerrain = new System.Windows.Forms.PictureBox();
            this.pictureBoxContainer = new System.Windows.Forms.PictureBox();
            this.pictureBoxAvailable = new System.Windows.Forms.PictureBox();
            this.labelAvailable = new DevComponents.DotNetBar.LabelX();
            this.pictureBoxFound = new System.Windows.Forms.PictureBox();
            this.labelFound = new DevComponents.DotNetBar.LabelX();
            this.linkLabelHint = new System.Windows.Forms.LinkLabel();
            this.panelAttributes = new System.Windows.Forms.Panel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageDescription = new System.Windows.Forms.TabPage();
            this.webBrowserDescription = new System.Windows.Forms.WebBrowser();
            this.tabPageLogs = new System.Windows.Forms.TabPage();
            this.webBrowserLogs = new System.Windows.Forms.WebBrowser();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonEdit = new DevComponents.DotNetBar.ButtonX();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.panelHeader.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageDescription.SuspendLayout();
            this.tabPageLogs.SuspendLayout();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDifficulty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTerrain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAvailable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFound)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.pictureBoxType);
            this.panelHeader.Controls.Add(this.labelName);
            this.panelHeader.Controls.Add(this.labelOwner);
            this.panelHeader.Controls.Add(this.labelCode);
            this.panelHeader.Controls.Add(this.labelCoordinates);
            this.panelHeader.Controls.Add(this.labelDifficulty);
            this.panelHeader.Controls.Add(this.pictureBoxDifficulty);
            this.panelHeader.Controls.Add(this.labelTerrain);
            this.panelHeader.Controls.Add(this.pictureBoxTerrain);
            this.panelHeader.Controls.Add(this.pictureBoxContainer);
            this.panelHeader.Controls.Add(this.pictureBoxAvailable);
            this.panelHeader.Controls.Add(this.labelAvailable);
            this.panelHeader.Controls.Add(this.pictureBoxFound);
            this.panelHeader.Controls.Add(this.labelFound);
            this.panelHeader.Controls.Add(this.linkLabelHint);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(600, 132);
            this.panelHeader.TabIndex = 0;
            // 
            // pictureBoxType
            // 
            this.pictureBoxType.Location = new System.Drawing.Point(10, 10);
            this.pictureBoxType.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxType.Name = "pictureBoxType";
            this.pictureBoxType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxType.TabStop = false;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(50, 8);
            this.labelName.Size = new System.Drawing.Size(540, 22);
            this.labelName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelName.Name = "labelName";
            this.labelName.TabIndex = 1;
            // 
            // labelOwner
            // 
            this.labelOwner.Location = new System.Drawing.Point(50, 30);
            this.labelOwner.Size = new System.Drawing.Size(540, 18);
            this.labelOwner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelOwner.Name = "labelOwner";
            this.labelOwner.TabIndex = 2;
            // 
            // labelCode
            // 
            this.labelCode.Location = new System.Drawing.Point(50, 48);
            this.labelCode.Size = new System.Drawing.Size(540, 18);
            this.labelCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCode.Name = "labelCode";
            this.labelCode.TabIndex = 3;
            // 
            // labelCoordinates
            // 
            this.labelCoordinates.Location = new System.Drawing.Point(50, 66);
            this.labelCoordinates.Size = new System.Drawing.Size(540, 18);
            this.labelCoordinates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCoordinates.Name = "labelCoordinates";
            this.labelCoordinates.TabIndex = 4;
            // 
            // labelDifficulty
            // 
            this.labelDifficulty.Location = new System.Drawing.Point(10, 88);
            this.labelDifficulty.Size = new System.Drawing.Size(62, 18);
            this.labelDifficulty.Name = "labelDifficulty";
            this.labelDifficulty.TabIndex = 5;
            this.labelDifficulty.Text = "Difficulty:";
            // 
            // pictureBoxDifficulty
            // 
            this.pictureBoxDifficulty.Location = new System.Drawing.Point(74, 88);
            this.pictureBoxDifficulty.Size = new System.Drawing.Size(80, 18);
            this.pictureBoxDifficulty.Name = "pictureBoxDifficulty";
            this.pictureBoxDifficulty.TabStop = false;
            // 
            // labelTerrain
            // 
            this.labelTerrain.Location = new System.Drawing.Point(162, 88);
            this.labelTerrain.Size = new System.Drawing.Size(52, 18);
            this.labelTerrain.Name = "labelTerrain";
            this.labelTerrain.TabIndex = 6;
            this.labelTerrain.Text = "Terrain:";
            // 
            // pictureBoxTerrain
            // 
            this.pictureBoxTerrain.Location = new System.Drawing.Point(216, 88);
            this.pictureBoxTerrain.Size = new System.Drawing.Size(80, 18);
            this.pictureBoxTerrain.Name = "pictureBoxTerrain";
            this.pictureBoxTerrain.TabStop = false;
            // 
            // pictureBoxContainer
            // 
            this.pictureBoxContainer.Location = new System.Drawing.Point(304, 88);
            this.pictureBoxContainer.Size = new System.Drawing.Size(60, 18);
            this.pictureBoxContainer.Name = "pictureBoxContainer";
            this.pictureBoxContainer.TabStop = false;
            // 
            // pictureBoxAvailable
            // 
            this.pictureBoxAvailable.Location = new System.Drawing.Point(372, 88);
            this.pictureBoxAvailable.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxAvailable.Name = "pictureBoxAvailable";
            this.pictureBoxAvailable.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxAvailable.TabStop = false;
            // 
            // labelAvailable
            // 
            this.labelAvailable.Location = new System.Drawing.Point(394, 88);
            this.labelAvailable.Size = new System.Drawing.Size(196, 18);
            this.labelAvailable.Name = "labelAvailable";
            this.labelAvailable.TabIndex = 7;
            // 
            // pictureBoxFound
            // 
            this.pictureBoxFound.Location = new System.Drawing.Point(10, 110);
            this.pictureBoxFound.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxFound.Name = "pictureBoxFound";
            this.pictureBoxFound.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxFound.TabStop = false;
            // 
            // labelFound
            // 
            this.labelFound.Location = new System.Drawing.Point(32, 110);
            this.labelFound.Size = new System.Drawing.Size(330, 18);
            this.labelFound.Name = "labelFound";
            this.labelFound.TabIndex = 8;
            // 
            // linkLabelHint
            // 
            this.linkLabelHint.Location = new System.Drawing.Point(440, 110);
            this.linkLabelHint.Size = new System.Drawing.Size(150, 18);
            this.linkLabelHint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelHint.Name = "linkLabelHint";
            this.linkLabelHint.TabIndex = 9;
            this.linkLabelHint.TabStop = true;
            this.linkLabelHint.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelHint_LinkClicked);
            // 
            // panelAttributes
            // 
            this.panelAttributes.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAttributes.Name = "panelAttributes";
            this.panelAttributes.Padding = new System.Windows.Forms.Padding(10, 4, 10, 4);
            this.panelAttributes.Size = new System.Drawing.Size(600, 78);
            this.panelAttributes.TabIndex = 10;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageDescription);
            this.tabControl.Controls.Add(this.tabPageLogs);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.TabIndex = 11;
            // 
            // tabPageDescription
            // 
            this.tabPageDescription.Controls.Add(this.webBrowserDescription);
            this.tabPageDescription.Name = "tabPageDescription";
            this.tabPageDescription.TabIndex = 12;
            this.tabPageDescription.Text = "Description";
            this.tabPageDescription.UseVisualStyleBackColor = true;
            // 
            // webBrowserDescription
            // 
            this.webBrowserDescription.AllowWebBrowserDrop = false;
            this.webBrowserDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserDescription.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserDescription.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserDescription.Name = "webBrowserDescription";
            this.webBrowserDescription.WebBrowserShortcutsEnabled = false;
            this.webBrowserDescription.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
            // 
            // tabPageLogs
            // 
            this.tabPageLogs.Controls.Add(this.webBrowserLogs);
            this.tabPageLogs.Name = "tabPageLogs";
            this.tabPageLogs.TabIndex = 13;
            this.tabPageLogs.Text = "Logs";
            this.tabPageLogs.UseVisualStyleBackColor = true;
            // 
            // webBrowserLogs
            // 
            this.webBrowserLogs.AllowWebBrowserDrop = false;
            this.webBrowserLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserLogs.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserLogs.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserLogs.Name = "webBrowserLogs";
            this.webBrowserLogs.WebBrowserShortcutsEnabled = false;
            this.webBrowserLogs.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonEdit);
            this.panelButtons.Controls.Add(this.buttonClose);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(600, 40);
            this.panelButtons.TabIndex = 14;
            // 
            // buttonEdit
            // 
            this.buttonEdit.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEdit.Location = new System.Drawing.Point(432, 9);
            this.buttonEdit.Size = new System.Drawing.Size(75, 23);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.TabIndex = 15;
            this.buttonEdit.Text = "Edit...";
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(513, 9);
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.TabIndex = 16;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // GeocacheDetails2
            // 
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(600, 560);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panelAttributes);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.panelButtons);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 400);
            this.Name = "GeocacheDetails2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Geocache Details";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDifficulty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTerrain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAvailable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFound)).EndInit();
            this.panelHeader.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageDescription.ResumeLayout(false);
            this.tabPageLogs.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.PictureBox pictureBoxType;
        private DevComponents.DotNetBar.LabelX labelName;
        private DevComponents.DotNetBar.LabelX labelOwner;
        private DevComponents.DotNetBar.LabelX labelCode;
        private DevComponents.DotNetBar.LabelX labelCoordinates;
        private DevComponents.DotNetBar.LabelX labelDifficulty;
        private System.Windows.Forms.PictureBox pictureBoxDifficulty;
        private DevComponents.DotNetBar.LabelX labelTerrain;
        private System.Windows.Forms.PictureBox pictureBoxTerrain;
        private System.Windows.Forms.PictureBox pictureBoxContainer;
        private System.Windows.Forms.PictureBox pictureBoxAvailable;
        private DevComponents.DotNetBar.LabelX labelAvailable;
        private System.Windows.Forms.PictureBox pictureBoxFound;
        private DevComponents.DotNetBar.LabelX labelFound;
        private System.Windows.Forms.LinkLabel linkLabelHint;
        private System.Windows.Forms.Panel panelAttributes;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageDescription;
        private System.Windows.Forms.WebBrowser webBrowserDescription;
        private System.Windows.Forms.TabPage tabPageLogs;
        private System.Windows.Forms.WebBrowser webBrowserLogs;
        private System.Windows.Forms.Panel panelButtons;
        private DevComponents.DotNetBar.ButtonX buttonEdit;
        private DevComponents.DotNetBar.ButtonX buttonClose;
    }
}
