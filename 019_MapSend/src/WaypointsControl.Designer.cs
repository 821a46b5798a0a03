namespace MapSend
{
	partial class WaypointsControl
	{
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaypointsControl));
			this.panel4 = new System.Windows.Forms.Panel();
			this.waypointsList = new System.Windows.Forms.ListView();
			this.panel5 = new System.Windows.Forms.Panel();
			this.buttonDeleteAll = new DevComponents.DotNetBar.ButtonX();
			this.buttonEdit = new DevComponents.DotNetBar.ButtonX();
			this.buttonNewWaypoint = new DevComponents.DotNetBar.ButtonX();
			this.buttonDelete = new DevComponents.DotNetBar.ButtonX();
			this.buttonDuplicate = new DevComponents.DotNetBar.ButtonX();
			this.panel6 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.buttonClose = new DevComponents.DotNetBar.ButtonX();
			this.panelExHeader = new DevComponents.DotNetBar.PanelEx();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDistance = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderComment = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderTime = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderCoordinates = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderElevation = new System.Windows.Forms.ColumnHeader();
			this.panel5.SuspendLayout();
			this.panel6.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panelExHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel4
			// 
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Name = "panel4";
			// 
			// waypointsList
			// 
			this.waypointsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeaderName,
				this.columnHeaderType,
				this.columnHeaderDistance,
				this.columnHeaderComment,
				this.columnHeaderTime,
				this.columnHeaderCoordinates,
				this.columnHeaderElevation});
			resources.ApplyResources(this.waypointsList, "waypointsList");
			this.waypointsList.FullRowSelect = true;
			this.waypointsList.HideSelection = false;
			this.waypointsList.Name = "waypointsList";
			this.waypointsList.TileSize = new System.Drawing.Size(200, 40);
			this.waypointsList.UseCompatibleStateImageBehavior = false;
			this.waypointsList.View = System.Windows.Forms.View.Details;
			this.waypointsList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.waypointsList_MouseDoubleClick);
			this.waypointsList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.waypointsList_KeyDown);
			this.waypointsList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.waypointsList_ColumnClick);
			this.waypointsList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.waypointsList_ItemSelectionChanged);
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.buttonDeleteAll);
			this.panel5.Controls.Add(this.buttonEdit);
			this.panel5.Controls.Add(this.buttonNewWaypoint);
			this.panel5.Controls.Add(this.buttonDelete);
			this.panel5.Controls.Add(this.buttonDuplicate);
			resources.ApplyResources(this.panel5, "panel5");
			this.panel5.Name = "panel5";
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
			this.buttonEdit.Click += new System.EventHandler(this.Edit_Click);
			// 
			// buttonNewWaypoint
			// 
			this.buttonNewWaypoint.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonNewWaypoint, "buttonNewWaypoint");
			this.buttonNewWaypoint.Name = "buttonNewWaypoint";
			this.buttonNewWaypoint.Click += new System.EventHandler(this.Add_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonDelete, "buttonDelete");
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Click += new System.EventHandler(this.Delete_Click);
			// 
			// buttonDuplicate
			// 
			this.buttonDuplicate.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonDuplicate, "buttonDuplicate");
			this.buttonDuplicate.Name = "buttonDuplicate";
			this.buttonDuplicate.Click += new System.EventHandler(this.Duplicate_Click);
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.waypointsList);
			this.panel6.Controls.Add(this.panel5);
			resources.ApplyResources(this.panel6, "panel6");
			this.panel6.Name = "panel6";
			// 
			// panel3
			// 
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Controls.Add(this.panel3);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// buttonClose
			// 
			this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// panelExHeader
			// 
			this.panelExHeader.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelExHeader.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.panelExHeader.Controls.Add(this.buttonClose);
			resources.ApplyResources(this.panelExHeader, "panelExHeader");
			this.panelExHeader.Name = "panelExHeader";
			this.panelExHeader.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.panelExHeader.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
			this.panelExHeader.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			this.panelExHeader.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.panelExHeader.Style.GradientAngle = 90;
			// 
			// columnHeaderName
			// 
			resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
			// 
			// columnHeaderType
			// 
			resources.ApplyResources(this.columnHeaderType, "columnHeaderType");
			// 
			// columnHeaderDistance
			// 
			resources.ApplyResources(this.columnHeaderDistance, "columnHeaderDistance");
			// 
			// columnHeaderComment
			// 
			resources.ApplyResources(this.columnHeaderComment, "columnHeaderComment");
			// 
			// columnHeaderTime
			// 
			resources.ApplyResources(this.columnHeaderTime, "columnHeaderTime");
			// 
			// columnHeaderCoordinates
			// 
			resources.ApplyResources(this.columnHeaderCoordinates, "columnHeaderCoordinates");
			// 
			// columnHeaderElevation
			// 
			resources.ApplyResources(this.columnHeaderElevation, "columnHeaderElevation");
			// 
			// WaypointsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel6);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panelExHeader);
			this.Name = "WaypointsControl";
			this.VisibleChanged += new System.EventHandler(this.WaypointsControl_VisibleChanged);
			this.Load += new System.EventHandler(this.WaypointsControl_Load);
			this.panel5.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panelExHeader.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.ListView waypointsList;
		private System.Windows.Forms.Panel panel5;
		private DevComponents.DotNetBar.ButtonX buttonDelete;
		private DevComponents.DotNetBar.ButtonX buttonDuplicate;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel2;
		private DevComponents.DotNetBar.ButtonX buttonClose;
		private DevComponents.DotNetBar.PanelEx panelExHeader;
		private DevComponents.DotNetBar.ButtonX buttonNewWaypoint;
		private DevComponents.DotNetBar.ButtonX buttonEdit;
		private DevComponents.DotNetBar.ButtonX buttonDeleteAll;
		private System.Windows.Forms.ColumnHeader columnHeaderName;
		private System.Windows.Forms.ColumnHeader columnHeaderType;
		private System.Windows.Forms.ColumnHeader columnHeaderDistance;
		private System.Windows.Forms.ColumnHeader columnHeaderComment;
		private System.Windows.Forms.ColumnHeader columnHeaderTime;
		private System.Windows.Forms.ColumnHeader columnHeaderCoordinates;
		private System.Windows.Forms.ColumnHeader columnHeaderElevation;
	}
}
