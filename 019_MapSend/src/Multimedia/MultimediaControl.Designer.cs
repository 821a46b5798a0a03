namespace MapSend
{
	public partial class MultimediaControl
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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelExHeader = new DevComponents.DotNetBar.PanelEx();
			this.buttonClose = new DevComponents.DotNetBar.ButtonX();
			this.panelMedia = new System.Windows.Forms.Panel();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.labelInfo = new DevComponents.DotNetBar.LabelX();
			this.checkBoxShowOnMap = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.buttonImport = new DevComponents.DotNetBar.ButtonX();
			this.buttonView = new DevComponents.DotNetBar.ButtonX();
			this.buttonDelete = new DevComponents.DotNetBar.ButtonX();
			this.panelExHeader.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelExHeader
			// 
			this.panelExHeader.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelExHeader.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.panelExHeader.Controls.Add(this.buttonClose);
			this.panelExHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelExHeader.Location = new System.Drawing.Point(0, 0);
			this.panelExHeader.Name = "panelExHeader";
			this.panelExHeader.Size = new System.Drawing.Size(600, 26);
			this.panelExHeader.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelExHeader.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelExHeader.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelExHeader.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelExHeader.Style.GradientAngle = 90;
			this.panelExHeader.TabIndex = 0;
			// 
			// buttonClose
			// 
			this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonClose.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonClose.Location = new System.Drawing.Point(574, 0);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(26, 26);
			this.buttonClose.TabIndex = 0;
			this.buttonClose.Text = "X";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// panelMedia
			// 
			this.panelMedia.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMedia.Location = new System.Drawing.Point(0, 26);
			this.panelMedia.Name = "panelMedia";
			this.panelMedia.Size = new System.Drawing.Size(600, 318);
			this.panelMedia.TabIndex = 1;
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.labelInfo);
			this.panelBottom.Controls.Add(this.checkBoxShowOnMap);
			this.panelBottom.Controls.Add(this.buttonImport);
			this.panelBottom.Controls.Add(this.buttonView);
			this.panelBottom.Controls.Add(this.buttonDelete);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 344);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(600, 56);
			this.panelBottom.TabIndex = 2;
			// 
			// labelInfo
			// 
			this.labelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.labelInfo.Location = new System.Drawing.Point(8, 4);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(250, 48);
			this.labelInfo.TabIndex = 0;
			this.labelInfo.TextLineAlignment = System.Drawing.StringAlignment.Near;
			this.labelInfo.WordWrap = true;
			// 
			// checkBoxShowOnMap
			// 
			this.checkBoxShowOnMap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxShowOnMap.Location = new System.Drawing.Point(266, 14);
			this.checkBoxShowOnMap.Name = "checkBoxShowOnMap";
			this.checkBoxShowOnMap.Size = new System.Drawing.Size(100, 24);
			this.checkBoxShowOnMap.TabIndex = 1;
			this.checkBoxShowOnMap.Text = "Show on map";
			this.checkBoxShowOnMap.CheckedChanged += new System.EventHandler(this.checkBoxShowOnMap_CheckedChanged);
			// 
			// buttonImport
			// 
			this.buttonImport.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonImport.Location = new System.Drawing.Point(374, 14);
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Size = new System.Drawing.Size(70, 24);
			this.buttonImport.TabIndex = 2;
			this.buttonImport.Text = "Import...";
			this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
			// 
			// buttonView
			// 
			this.buttonView.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonView.Location = new System.Drawing.Point(450, 14);
			this.buttonView.Name = "buttonView";
			this.buttonView.Size = new System.Drawing.Size(70, 24);
			this.buttonView.TabIndex = 3;
			this.buttonView.Text = "View";
			this.buttonView.Click += new System.EventHandler(this.buttonView_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDelete.Location = new System.Drawing.Point(526, 14);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(66, 24);
			this.buttonDelete.TabIndex = 4;
			this.buttonDelete.Text = "Delete";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// MultimediaControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelMedia);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.panelExHeader);
			this.Name = "MultimediaControl";
			this.Size = new System.Drawing.Size(600, 400);
			this.panelExHeader.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private DevComponents.DotNetBar.PanelEx panelExHeader;
		private DevComponents.DotNetBar.ButtonX buttonClose;
		private System.Windows.Forms.Panel panelMedia;
		private System.Windows.Forms.Panel panelBottom;
		private DevComponents.DotNetBar.LabelX labelInfo;
		private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxShowOnMap;
		private DevComponents.DotNetBar.ButtonX buttonImport;
		private DevComponents.DotNetBar.ButtonX buttonView;
		private DevComponents.DotNetBar.ButtonX buttonDelete;
	}
}
