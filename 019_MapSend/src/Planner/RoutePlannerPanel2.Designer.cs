namespace MapSend.Planner
{
  partial class RoutePlannerPanel2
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
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutePlannerPanel2));
        this.panelName = new DevComponents.DotNetBar.PanelEx();
        this.ribbonBar1 = new DevComponents.DotNetBar.RibbonBar();
        this.buttonAddPoint = new DevComponents.DotNetBar.ButtonItem();
        this.buttonUp = new DevComponents.DotNetBar.ButtonItem();
        this.buttonDown = new DevComponents.DotNetBar.ButtonItem();
        this.buttonDelete = new DevComponents.DotNetBar.ButtonItem();
        this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
        this.labelRouteInfo = new System.Windows.Forms.Label();
        this.labelSeparator2 = new System.Windows.Forms.Label();
        this.panel1 = new DevComponents.DotNetBar.PanelEx();
        this.labelLengthVal = new DevComponents.DotNetBar.LabelX();
        this.labelLength = new DevComponents.DotNetBar.LabelX();
        this.listViewEx1 = new System.Windows.Forms.ListView();
        this.columnName = new System.Windows.Forms.ColumnHeader();
        this.columnLength = new System.Windows.Forms.ColumnHeader();
        this.buttonSave = new DevComponents.DotNetBar.ButtonX();
        this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.MoveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.MoveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.contextMenuContact = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.toolStripMenuItemHomeAddress = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItemWorkAddress = new System.Windows.Forms.ToolStripMenuItem();
        this.panelName.SuspendLayout();
        this.panel1.SuspendLayout();
        this.contextMenuStrip1.SuspendLayout();
        this.contextMenuContact.SuspendLayout();
        this.SuspendLayout();
        // 
        // panelName
        // 
        this.panelName.CanvasColor = System.Drawing.SystemColors.Control;
        this.panelName.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
        this.panelName.Controls.Add(this.ribbonBar1);
        resources.ApplyResources(this.panelName, "panelName");
        this.panelName.Name = "panelName";
        this.panelName.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
        this.panelName.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
        this.panelName.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
        this.panelName.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
        this.panelName.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
        this.panelName.Style.GradientAngle = 90;
        this.panelName.Style.MarginLeft = 5;
        // 
        // ribbonBar1
        // 
        this.ribbonBar1.AutoOverflowEnabled = true;
        resources.ApplyResources(this.ribbonBar1, "ribbonBar1");
        this.ribbonBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonAddPoint,
            this.buttonUp,
            this.buttonDown,
            this.buttonDelete});
        this.ribbonBar1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
        this.ribbonBar1.Name = "ribbonBar1";
        this.ribbonBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
        this.ribbonBar1.TitleVisible = false;
        // 
        // buttonAddPoint
        // 
        this.buttonAddPoint.BeginGroup = true;
        this.buttonAddPoint.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddPoint.Image")));
        this.buttonAddPoint.ImagePaddingHorizontal = 8;
        this.buttonAddPoint.Name = "buttonAddPoint";
        this.buttonAddPoint.SubItemsExpandWidth = 14;
        resources.ApplyResources(this.buttonAddPoint, "buttonAddPoint");
        this.buttonAddPoint.Click += new System.EventHandler(this.buttonAddPoint_Click);
        // 
        // buttonUp
        // 
        this.buttonUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonUp.Image")));
        this.buttonUp.ImagePaddingHorizontal = 8;
        this.buttonUp.Name = "buttonUp";
        this.buttonUp.SubItemsExpandWidth = 14;
        resources.ApplyResources(this.buttonUp, "buttonUp");
        this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
        // 
        // buttonDown
        // 
        this.buttonDown.Image = ((System.Drawing.Image)(resources.GetObject("buttonDown.Image")));
        this.buttonDown.ImagePaddingHorizontal = 8;
        this.buttonDown.Name = "buttonDown";
        this.buttonDown.SubItemsExpandWidth = 14;
        resources.ApplyResources(this.buttonDown, "buttonDown");
        this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
        // 
        // buttonDelete
        // 
        this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
        this.buttonDelete.ImagePaddingHorizontal = 8;
        this.buttonDelete.Name = "buttonDelete";
        this.buttonDelete.SubItemsExpandWidth = 14;
        resources.ApplyResources(this.buttonDelete, "buttonDelete");
        this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
        // 
        // buttonCancel
        // 
        this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
        resources.ApplyResources(this.buttonCancel, "buttonCancel");
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
        // 
        // labelRouteInfo
        // 
        resources.ApplyResources(this.labelRouteInfo, "labelRouteInfo");
        this.labelRouteInfo.Name = "labelRouteInfo";
        // 
        // labelSeparator2
        // 
        this.labelSeparator2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        resources.ApplyResources(this.labelSeparator2, "labelSeparator2");
        this.labelSeparator2.Name = "labelSeparator2";
        // 
        // panel1
        // 
        this.panel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
        this.panel1.Controls.Add(this.labelLengthVal);
        this.panel1.Controls.Add(this.labelLength);
        resources.ApplyResources(this.panel1, "panel1");
        this.panel1.Name = "panel1";
        // 
        // labelLengthVal
        // 
        resources.ApplyResources(this.labelLengthVal, "labelLengthVal");
        this.labelLengthVal.Name = "labelLengthVal";
        // 
        // labelLength
        // 
        resources.ApplyResources(this.labelLength, "labelLength");
        this.labelLength.Name = "labelLength";
        this.labelLength.WordWrap = true;
        // 
        // listViewEx1
        // 
        this.listViewEx1.AllowDrop = true;
        this.listViewEx1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnLength});
        resources.ApplyResources(this.listViewEx1, "listViewEx1");
        this.listViewEx1.FullRowSelect = true;
        this.listViewEx1.HideSelection = false;
        this.listViewEx1.MultiSelect = false;
        this.listViewEx1.Name = "listViewEx1";
        this.listViewEx1.UseCompatibleStateImageBehavior = false;
        this.listViewEx1.View = System.Windows.Forms.View.Details;
        this.listViewEx1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewEx1_MouseClick);
        this.listViewEx1.SelectedIndexChanged += new System.EventHandler(this.listViewEx1_SelectedIndexChanged);
        this.listViewEx1.DoubleClick += new System.EventHandler(this.listViewEx1_DoubleClick);
        this.listViewEx1.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewEx1_DragDrop);
        this.listViewEx1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.listViewEx1_PreviewKeyDown);
        this.listViewEx1.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewEx1_DragEnter);
        this.listViewEx1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewEx1_ItemDrag);
        this.listViewEx1.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewEx1_DragOver);
        // 
        // columnName
        // 
        resources.ApplyResources(this.columnName, "columnName");
        // 
        // columnLength
        // 
        resources.ApplyResources(this.columnLength, "columnLength");
        // 
        // buttonSave
        // 
        this.buttonSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
        resources.ApplyResources(this.buttonSave, "buttonSave");
        this.buttonSave.Name = "buttonSave";
        this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
        // 
        // contextMenuStrip1
        // 
        this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MoveUpToolStripMenuItem,
            this.MoveDownToolStripMenuItem,
            this.toolStripSeparator1,
            this.deleteToolStripMenuItem});
        this.contextMenuStrip1.Name = "contextMenuStrip1";
        resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
        // 
        // MoveUpToolStripMenuItem
        // 
        this.MoveUpToolStripMenuItem.Name = "MoveUpToolStripMenuItem";
        resources.ApplyResources(this.MoveUpToolStripMenuItem, "MoveUpToolStripMenuItem");
        this.MoveUpToolStripMenuItem.Click += new System.EventHandler(this.buttonUp_Click);
        // 
        // MoveDownToolStripMenuItem
        // 
        this.MoveDownToolStripMenuItem.Name = "MoveDownToolStripMenuItem";
        resources.ApplyResources(this.MoveDownToolStripMenuItem, "MoveDownToolStripMenuItem");
        this.MoveDownToolStripMenuItem.Click += new System.EventHandler(this.buttonDown_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
        // 
        // deleteToolStripMenuItem
        // 
        this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
        resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
        this.deleteToolStripMenuItem.Click += new System.EventHandler(this.OnDelete);
        // 
        // contextMenuContact
        // 
        this.contextMenuContact.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemHomeAddress,
            this.toolStripMenuItemWorkAddress});
        this.contextMenuContact.Name = "contextMenuContact";
        resources.ApplyResources(this.contextMenuContact, "contextMenuContact");
        // 
        // toolStripMenuItemHomeAddress
        // 
        this.toolStripMenuItemHomeAddress.Name = "toolStripMenuItemHomeAddress";
        resources.ApplyResources(this.toolStripMenuItemHomeAddress, "toolStripMenuItemHomeAddress");
        this.toolStripMenuItemHomeAddress.Click += new System.EventHandler(this.toolStripMenuItemHomeAddress_Click);
        // 
        // toolStripMenuItemWorkAddress
        // 
        this.toolStripMenuItemWorkAddress.Name = "toolStripMenuItemWorkAddress";
        resources.ApplyResources(this.toolStripMenuItemWorkAddress, "toolStripMenuItemWorkAddress");
        this.toolStripMenuItemWorkAddress.Click += new System.EventHandler(this.toolStripMenuItemWorkAddress_Click);
        // 
        // RoutePlannerPanel2
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.buttonSave);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.listViewEx1);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.labelSeparator2);
        this.Controls.Add(this.labelRouteInfo);
        this.Controls.Add(this.panelName);
        this.Name = "RoutePlannerPanel2";
        this.panelName.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        this.contextMenuStrip1.ResumeLayout(false);
        this.contextMenuContact.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    #endregion

    private DevComponents.DotNetBar.PanelEx panelName;
    private System.Windows.Forms.Label labelRouteInfo;
    private System.Windows.Forms.Label labelSeparator2;
    private System.Windows.Forms.ListView listViewEx1;
    private System.Windows.Forms.ColumnHeader columnName;
    private System.Windows.Forms.ColumnHeader columnLength;
    private DevComponents.DotNetBar.LabelX labelLength;
    private DevComponents.DotNetBar.PanelEx panel1;
    private DevComponents.DotNetBar.LabelX labelLengthVal;
    private DevComponents.DotNetBar.RibbonBar ribbonBar1;
    private DevComponents.DotNetBar.ButtonItem buttonAddPoint;
    private DevComponents.DotNetBar.ButtonItem buttonUp;
    private DevComponents.DotNetBar.ButtonItem buttonDown;
    private DevComponents.DotNetBar.ButtonItem buttonDelete;
    private DevComponents.DotNetBar.ButtonX buttonCancel;
    private DevComponents.DotNetBar.ButtonX buttonSave;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem MoveUpToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem MoveDownToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ContextMenuStrip contextMenuContact;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemHomeAddress;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWorkAddress;
  }
}
