namespace MapSend
{
    partial class TracksControl
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TracksControl));
            this.panelExHeader = new DevComponents.DotNetBar.PanelEx();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.listViewTracks = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnDistance = new System.Windows.Forms.ColumnHeader();
            this.columnPoints = new System.Windows.Forms.ColumnHeader();
            this.columnTime = new System.Windows.Forms.ColumnHeader();
            this.columnLength = new System.Windows.Forms.ColumnHeader();
            this.columnComment = new System.Windows.Forms.ColumnHeader();
            this.columnCreated = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.buttonDelete = new DevComponents.DotNetBar.ButtonX();
            this.buttonDeleteAll = new DevComponents.DotNetBar.ButtonX();
            this.buttonEdit = new DevComponents.DotNetBar.ButtonX();
            this.buttonConvertToRoute = new DevComponents.DotNetBar.ButtonX();
            this.buttonLegend = new DevComponents.DotNetBar.ButtonX();
            this.buttonPlay = new DevComponents.DotNetBar.ButtonX();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelMedia = new System.Windows.Forms.Panel();
            this.panelMiniMap = new System.Windows.Forms.Panel();
            this.panelExHeader.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelExHeader
            // 
            this.panelExHeader.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExHeader.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelExHeader.Controls.Add(this.buttonClose);
            resources.ApplyResources(this.panelExHeader, "panelExHeader");
            this.panelExHeader.Name = "panelExHeader";
            this.panelExHeader.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelExHeader.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelExHeader.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelExHeader.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelExHeader.Style.GradientAngle = 90;
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // listViewTracks
            // 
            this.listViewTracks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnDistance,
            this.columnPoints,
            this.columnTime,
            this.columnLength,
            this.columnComment,
            this.columnCreated});
            resources.ApplyResources(this.listViewTracks, "listViewTracks");
            this.listViewTracks.FullRowSelect = true;
            this.listViewTracks.HideSelection = false;
            this.listViewTracks.Name = "listViewTracks";
            this.listViewTracks.UseCompatibleStateImageBehavior = false;
            this.listViewTracks.View = System.Windows.Forms.View.Details;
            this.listViewTracks.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewTracks_MouseDoubleClick);
            this.listViewTracks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewTracks_KeyDown);
            this.listViewTracks.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewTracks_ColumnClick);
            this.listViewTracks.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewTracks_ItemSelectionChanged);
            // 
            // columnName
            // 
            resources.ApplyResources(this.columnName, "columnName");
            // 
            // columnDistance
            // 
            resources.ApplyResources(this.columnDistance, "columnDistance");
            // 
            // columnPoints
            // 
            resources.ApplyResources(this.columnPoints, "columnPoints");
            // 
            // columnTime
            // 
            resources.ApplyResources(this.columnTime, "columnTime");
            // 
            // columnLength
            // 
            resources.ApplyResources(this.columnLength, "columnLength");
            // 
            // columnComment
            // 
            resources.ApplyResources(this.columnComment, "columnComment");
            // 
            // columnCreated
            // 
            resources.ApplyResources(this.columnCreated, "columnCreated");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.listViewTracks);
            this.panel1.Controls.Add(this.panel5);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.buttonDelete);
            this.panel5.Controls.Add(this.buttonDeleteAll);
            this.panel5.Controls.Add(this.buttonEdit);
            this.panel5.Controls.Add(this.buttonConvertToRoute);
            this.panel5.Controls.Add(this.buttonLegend);
            this.panel5.Controls.Add(this.buttonPlay);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // buttonDelete
            // 
            this.buttonDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // buttonDeleteAll
            // 
            this.buttonDeleteAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonDeleteAll, "buttonDeleteAll");
            this.buttonDeleteAll.Name = "buttonDeleteAll";
            this.buttonDeleteAll.Click += new System.EventHandler(this.buttonDeleteAll_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonConvertToRoute
            // 
            this.buttonConvertToRoute.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonConvertToRoute, "buttonConvertToRoute");
            this.buttonConvertToRoute.Name = "buttonConvertToRoute";
            this.buttonConvertToRoute.Click += new System.EventHandler(this.buttonConvertToRoute_Click);
            // 
            // buttonLegend
            // 
            this.buttonLegend.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonLegend, "buttonLegend");
            this.buttonLegend.Name = "buttonLegend";
            this.buttonLegend.Click += new System.EventHandler(this.buttonXLegend_Click);
            // 
            // buttonPlay
            // 
            this.buttonPlay.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonPlay, "buttonPlay");
            this.buttonPlay.Name = "buttonPlay";
            this.buttonPlay.Click += new System.EventHandler(this.buttonPlay_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panelMedia);
            this.panel2.Controls.Add(this.panelMiniMap);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panelMedia
            // 
            resources.ApplyResources(this.panelMedia, "panelMedia");
            this.panelMedia.Name = "panelMedia";
            // 
            // panelMiniMap
            // 
            resources.ApplyResources(this.panelMiniMap, "panelMiniMap");
            this.panelMiniMap.Name = "panelMiniMap";
            // 
            // TracksControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelExHeader);
            this.Name = "TracksControl";
            this.VisibleChanged += new System.EventHandler(this.TracksControl_VisibleChanged);
            this.Load += new System.EventHandler(this.TracksControl_Load);
            this.panelExHeader.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevComponents.DotNetBar.PanelEx panelExHeader;
        private DevComponents.DotNetBar.ButtonX buttonClose;
        private System.Windows.Forms.ListView listViewTracks;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel5;
        private DevComponents.DotNetBar.ButtonX buttonDelete;
        private System.Windows.Forms.Panel panelMiniMap;
        private System.Windows.Forms.Panel panelMedia;
        private DevComponents.DotNetBar.ButtonX buttonDeleteAll;
        private DevComponents.DotNetBar.ButtonX buttonPlay;
        private DevComponents.DotNetBar.ButtonX buttonLegend;
        private DevComponents.DotNetBar.ButtonX buttonConvertToRoute;
        private DevComponents.DotNetBar.ButtonX buttonEdit;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnDistance;
        private System.Windows.Forms.ColumnHeader columnPoints;
        private System.Windows.Forms.ColumnHeader columnTime;
        private System.Windows.Forms.ColumnHeader columnLength;
        private System.Windows.Forms.ColumnHeader columnComment;
        private System.Windows.Forms.ColumnHeader columnCreated;
    }
}
