namespace MapSend
{
    partial class MainWindowControl2
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevComponents.DotNetBar.ButtonItem buttonItemMapsManager;
        private DevComponents.DotNetBar.NavigationPane navigationPane1;
        private DevComponents.DotNetBar.NavigationPanePanel navigationPanelRecentPlaces;
        private DevComponents.DotNetBar.NavigationPanePanel navigationPanelMyItems;
        private DevComponents.DotNetBar.NavigationPanePanel navigationPanelAddressBook;
        private DevComponents.DotNetBar.ButtonItem buttonItemMyItems;
        private DevComponents.DotNetBar.ButtonItem buttonItemAddressBook;
        private DevComponents.DotNetBar.NavigationPanePanel navigationPanelPOI;
        private DevComponents.DotNetBar.ButtonItem buttonItemPOI;
        private DevComponents.DotNetBar.NavigationPanePanel navigationPanelBrowseMaps;
        private DevComponents.DotNetBar.ButtonItem buttonItemBrowseMaps;
        private DevComponents.DotNetBar.NavigationPanePanel navigationPanelGPS;
        private DevComponents.DotNetBar.ButtonItem buttonItemGPS;
        private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
        private System.Windows.Forms.Panel panelFill;
        private DevComponents.DotNetBar.NavigationPanePanel navigationPanelMedia;
        private DevComponents.DotNetBar.ButtonItem buttonItemMedia;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindowControl2));
            this.buttonItemMapsManager = new DevComponents.DotNetBar.ButtonItem();
            this.navigationPane1 = new DevComponents.DotNetBar.NavigationPane();
            this.navigationPanelBrowseMaps = new DevComponents.DotNetBar.NavigationPanePanel();
            this.buttonItemBrowseMaps = new DevComponents.DotNetBar.ButtonItem();
            this.navigationPanelRecentPlaces = new DevComponents.DotNetBar.NavigationPanePanel();
            this.navigationPanelMedia = new DevComponents.DotNetBar.NavigationPanePanel();
            this.buttonItemMedia = new DevComponents.DotNetBar.ButtonItem();
            this.navigationPanelGPS = new DevComponents.DotNetBar.NavigationPanePanel();
            this.buttonItemGPS = new DevComponents.DotNetBar.ButtonItem();
            this.navigationPanelMyItems = new DevComponents.DotNetBar.NavigationPanePanel();
            this.buttonItemMyItems = new DevComponents.DotNetBar.ButtonItem();
            this.navigationPanelPOI = new DevComponents.DotNetBar.NavigationPanePanel();
            this.buttonItemPOI = new DevComponents.DotNetBar.ButtonItem();
            this.navigationPanelAddressBook = new DevComponents.DotNetBar.NavigationPanePanel();
            this.buttonItemAddressBook = new DevComponents.DotNetBar.ButtonItem();
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.panelFill = new System.Windows.Forms.Panel();
            this.navigationPane1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonItemMapsManager
            // 
            this.buttonItemMapsManager.Checked = true;
            this.buttonItemMapsManager.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapsManager.Image")));
            this.buttonItemMapsManager.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.buttonItemMapsManager.ImagePaddingHorizontal = 8;
            this.buttonItemMapsManager.Name = "buttonItemMapsManager";
            this.buttonItemMapsManager.OptionGroup = "navBar";
            resources.ApplyResources(this.buttonItemMapsManager, "buttonItemMapsManager");
            // 
            // navigationPane1
            // 
            this.navigationPane1.CanCollapse = true;
            this.navigationPane1.ConfigureAddRemoveVisible = false;
            this.navigationPane1.ConfigureItemVisible = false;
            this.navigationPane1.ConfigureNavOptionsVisible = false;
            this.navigationPane1.ConfigureShowHideVisible = false;
            this.navigationPane1.Controls.Add(this.navigationPanelBrowseMaps);
            this.navigationPane1.Controls.Add(this.navigationPanelRecentPlaces);
            this.navigationPane1.Controls.Add(this.navigationPanelMedia);
            this.navigationPane1.Controls.Add(this.navigationPanelMyItems);
            this.navigationPane1.Controls.Add(this.navigationPanelPOI);
            this.navigationPane1.Controls.Add(this.navigationPanelAddressBook);
            this.navigationPane1.Controls.Add(this.navigationPanelGPS);
            resources.ApplyResources(this.navigationPane1, "navigationPane1");
            this.navigationPane1.ImageSizeSummaryLine = new System.Drawing.Size(32, 32);
            this.navigationPane1.ItemPaddingBottom = 2;
            this.navigationPane1.ItemPaddingTop = 2;
            this.navigationPane1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemBrowseMaps,
            this.buttonItemMyItems,
            this.buttonItemAddressBook,
            this.buttonItemPOI,
            this.buttonItemGPS,
            this.buttonItemMedia});
            this.navigationPane1.Name = "navigationPane1";
            this.navigationPane1.NavigationBarHeight = 306;
            this.navigationPane1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            // 
            // navigationPane1.TitlePanel
            // 
            this.navigationPane1.TitlePanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.navigationPane1.TitlePanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("navigationPane1.TitlePanel.Dock")));
            this.navigationPane1.TitlePanel.Font = ((System.Drawing.Font)(resources.GetObject("navigationPane1.TitlePanel.Font")));
            this.navigationPane1.TitlePanel.Location = ((System.Drawing.Point)(resources.GetObject("navigationPane1.TitlePanel.Location")));
            this.navigationPane1.TitlePanel.Name = "panelTitle";
            this.navigationPane1.TitlePanel.Size = ((System.Drawing.Size)(resources.GetObject("navigationPane1.TitlePanel.Size")));
            // 
            // 
            // 
            this.navigationPane1.TitlePanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.navigationPane1.TitlePanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.navigationPane1.TitlePanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.navigationPane1.TitlePanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.navigationPane1.TitlePanel.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(DevComponents.DotNetBar.eBorderSide.Bottom));
            this.navigationPane1.TitlePanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.navigationPane1.TitlePanel.Style.GradientAngle = 90;
            this.navigationPane1.TitlePanel.Style.MarginLeft = 4;
            this.navigationPane1.TitlePanel.TabIndex = ((int)(resources.GetObject("navigationPane1.TitlePanel.TabIndex")));
            this.navigationPane1.TitlePanel.Text = resources.GetString("navigationPane1.TitlePanel.Text");
            this.navigationPane1.TitlePanel.Visible = ((bool)(resources.GetObject("navigationPane1.TitlePanel.Visible")));
            // 
            // navigationPanelBrowseMaps
            // 
            this.navigationPanelBrowseMaps.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            resources.ApplyResources(this.navigationPanelBrowseMaps, "navigationPanelBrowseMaps");
            this.navigationPanelBrowseMaps.Name = "navigationPanelBrowseMaps";
            this.navigationPanelBrowseMaps.ParentItem = this.buttonItemBrowseMaps;
            // 
            // 
            // 
            this.navigationPanelBrowseMaps.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.navigationPanelBrowseMaps.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.navigationPanelBrowseMaps.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.navigationPanelBrowseMaps.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.navigationPanelBrowseMaps.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.navigationPanelBrowseMaps.Style.GradientAngle = 90;
            // 
            // buttonItemBrowseMaps
            // 
            this.buttonItemBrowseMaps.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemBrowseMaps.Checked = true;
            this.buttonItemBrowseMaps.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemBrowseMaps.Image")));
            this.buttonItemBrowseMaps.ImagePaddingHorizontal = 8;
            this.buttonItemBrowseMaps.Name = "buttonItemBrowseMaps";
            this.buttonItemBrowseMaps.OptionGroup = "navBar";
            resources.ApplyResources(this.buttonItemBrowseMaps, "buttonItemBrowseMaps");
            // 
            // navigationPanelRecentPlaces
            // 
            this.navigationPanelRecentPlaces.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            resources.ApplyResources(this.navigationPanelRecentPlaces, "navigationPanelRecentPlaces");
            this.navigationPanelRecentPlaces.Name = "navigationPanelRecentPlaces";
            this.navigationPanelRecentPlaces.ParentItem = null;
            // 
            // 
            // 
            this.navigationPanelRecentPlaces.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.navigationPanelRecentPlaces.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.navigationPanelRecentPlaces.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.navigationPanelRecentPlaces.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.navigationPanelRecentPlaces.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.navigationPanelRecentPlaces.Style.GradientAngle = 90;
            // 
            // navigationPanelMedia
            // 
            this.navigationPanelMedia.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            resources.ApplyResources(this.navigationPanelMedia, "navigationPanelMedia");
            this.navigationPanelMedia.Name = "navigationPanelMedia";
            this.navigationPanelMedia.ParentItem = this.buttonItemMedia;
            // 
            // 
            // 
            this.navigationPanelMedia.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.navigationPanelMedia.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.navigationPanelMedia.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.navigationPanelMedia.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.navigationPanelMedia.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.navigationPanelMedia.Style.GradientAngle = 90;
            // 
            // buttonItemMedia
            // 
            this.buttonItemMedia.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMedia.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMedia.Image")));
            this.buttonItemMedia.ImagePaddingHorizontal = 8;
            this.buttonItemMedia.Name = "buttonItemMedia";
            this.buttonItemMedia.OptionGroup = "navBar";
            resources.ApplyResources(this.buttonItemMedia, "buttonItemMedia");
            // 
            // navigationPanelGPS
            // 
            this.navigationPanelGPS.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            resources.ApplyResources(this.navigationPanelGPS, "navigationPanelGPS");
            this.navigationPanelGPS.Name = "navigationPanelGPS";
            this.navigationPanelGPS.ParentItem = this.buttonItemGPS;
            // 
            // 
            // 
            this.navigationPanelGPS.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.navigationPanelGPS.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.navigationPanelGPS.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.navigationPanelGPS.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.navigationPanelGPS.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.navigationPanelGPS.Style.GradientAngle = 90;
            // 
            // buttonItemGPS
            // 
            this.buttonItemGPS.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemGPS.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemGPS.Image")));
            this.buttonItemGPS.ImagePaddingHorizontal = 8;
            this.buttonItemGPS.Name = "buttonItemGPS";
            this.buttonItemGPS.OptionGroup = "navBar";
            resources.ApplyResources(this.buttonItemGPS, "buttonItemGPS");
            // 
            // navigationPanelMyItems
            // 
            this.navigationPanelMyItems.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            resources.ApplyResources(this.navigationPanelMyItems, "navigationPanelMyItems");
            this.navigationPanelMyItems.Name = "navigationPanelMyItems";
            this.navigationPanelMyItems.ParentItem = this.buttonItemMyItems;
            // 
            // 
            // 
            this.navigationPanelMyItems.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.navigationPanelMyItems.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.navigationPanelMyItems.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.navigationPanelMyItems.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.navigationPanelMyItems.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.navigationPanelMyItems.Style.GradientAngle = 90;
            // 
            // buttonItemMyItems
            // 
            this.buttonItemMyItems.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMyItems.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMyItems.Image")));
            this.buttonItemMyItems.ImagePaddingHorizontal = 8;
            this.buttonItemMyItems.Name = "buttonItemMyItems";
            this.buttonItemMyItems.OptionGroup = "navBar";
            resources.ApplyResources(this.buttonItemMyItems, "buttonItemMyItems");
            // 
            // navigationPanelPOI
            // 
            this.navigationPanelPOI.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            resources.ApplyResources(this.navigationPanelPOI, "navigationPanelPOI");
            this.navigationPanelPOI.Name = "navigationPanelPOI";
            this.navigationPanelPOI.ParentItem = this.buttonItemPOI;
            // 
            // 
            // 
            this.navigationPanelPOI.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.navigationPanelPOI.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.navigationPanelPOI.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.navigationPanelPOI.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.navigationPanelPOI.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.navigationPanelPOI.Style.GradientAngle = 90;
            // 
            // buttonItemPOI
            // 
            this.buttonItemPOI.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemPOI.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemPOI.Image")));
            this.buttonItemPOI.ImagePaddingHorizontal = 8;
            this.buttonItemPOI.Name = "buttonItemPOI";
            this.buttonItemPOI.OptionGroup = "navBar";
            resources.ApplyResources(this.buttonItemPOI, "buttonItemPOI");
            // 
            // navigationPanelAddressBook
            // 
            this.navigationPanelAddressBook.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            resources.ApplyResources(this.navigationPanelAddressBook, "navigationPanelAddressBook");
            this.navigationPanelAddressBook.Name = "navigationPanelAddressBook";
            this.navigationPanelAddressBook.ParentItem = this.buttonItemAddressBook;
            // 
            // 
            // 
            this.navigationPanelAddressBook.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.navigationPanelAddressBook.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.navigationPanelAddressBook.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.navigationPanelAddressBook.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.navigationPanelAddressBook.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.navigationPanelAddressBook.Style.GradientAngle = 90;
            // 
            // buttonItemAddressBook
            // 
            this.buttonItemAddressBook.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemAddressBook.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemAddressBook.Image")));
            this.buttonItemAddressBook.ImagePaddingHorizontal = 8;
            this.buttonItemAddressBook.Name = "buttonItemAddressBook";
            this.buttonItemAddressBook.OptionGroup = "navBar";
            resources.ApplyResources(this.buttonItemAddressBook, "buttonItemAddressBook");
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitter1.ExpandActionClick = false;
            this.expandableSplitter1.ExpandActionDoubleClick = true;
            this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            resources.ApplyResources(this.expandableSplitter1, "expandableSplitter1");
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitter1.TabStop = false;
            this.expandableSplitter1.ExpandedChanging += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expandableSplitter1_ExpandedChanging);
            // 
            // panelFill
            // 
            resources.ApplyResources(this.panelFill, "panelFill");
            this.panelFill.Name = "panelFill";
            // 
            // MainWindowControl2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelFill);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.navigationPane1);
            this.Name = "MainWindowControl2";
            this.navigationPane1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
