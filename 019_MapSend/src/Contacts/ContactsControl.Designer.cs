namespace MapSend.Contacts
{
    partial class ContactsControl : PrintableControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
                FreeResources();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactsControl));
            this.panelExHeader = new DevComponents.DotNetBar.PanelEx();
            this.labelSearch = new DevComponents.DotNetBar.LabelX();
            this.textBoxSearch = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelCategory = new DevComponents.DotNetBar.LabelX();
            this.comboBoxCategory = new MapSend.CommonControls.ComboBoxExFixed();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.panel5 = new System.Windows.Forms.Panel();
            this.buttonDuplicate = new DevComponents.DotNetBar.ButtonX();
            this.buttonDeleteAll = new DevComponents.DotNetBar.ButtonX();
            this.buttonEdit = new DevComponents.DotNetBar.ButtonX();
            this.buttonNewContact = new DevComponents.DotNetBar.ButtonX();
            this.buttonDelete = new DevComponents.DotNetBar.ButtonX();
            this.panel6 = new System.Windows.Forms.Panel();
            this.addressesList = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnHomeAddress = new System.Windows.Forms.ColumnHeader();
            this.columnWorkAddress = new System.Windows.Forms.ColumnHeader();
            this.columnHomePhone = new System.Windows.Forms.ColumnHeader();
            this.columnWorkPhone = new System.Windows.Forms.ColumnHeader();
            this.columnMobilePhone = new System.Windows.Forms.ColumnHeader();
            this.columnNotes = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelMap = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.trackableDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewWaypointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewPhotosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showHintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelExHeader.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // panelExHeader
            this.panelExHeader.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExHeader.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelExHeader.Controls.Add(this.labelSearch);
            this.panelExHeader.Controls.Add(this.textBoxSearch);
            this.panelExHeader.Controls.Add(this.labelCategory);
            this.panelExHeader.Controls.Add(this.comboBoxCategory);
            this.panelExHeader.Controls.Add(this.buttonClose);
            resources.ApplyResources(this.panelExHeader, "panelExHeader");
            this.panelExHeader.Name = "panelExHeader";
            this.panelExHeader.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelExHeader.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelExHeader.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelExHeader.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelExHeader.Style.GradientAngle = 90;
            // labelSearch
            resources.ApplyResources(this.labelSearch, "labelSearch");
            this.labelSearch.Name = "labelSearch";
            // textBoxSearch
            this.textBoxSearch.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxSearch, "textBoxSearch");
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
            // labelCategory
            resources.ApplyResources(this.labelCategory, "labelCategory");
            this.labelCategory.Name = "labelCategory";
            // comboBoxCategory
            this.comboBoxCategory.DisplayMember = "Text";
            this.comboBoxCategory.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxCategory, "comboBoxCategory");
            this.comboBoxCategory.FormattingEnabled = true;
            this.comboBoxCategory.Name = "comboBoxCategory";
            this.comboBoxCategory.SelectedIndexChanged += new System.EventHandler(this.comboBoxCategory_SelectedIndexChanged);
            // buttonClose
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // panel5
            this.panel5.Controls.Add(this.buttonDuplicate);
            this.panel5.Controls.Add(this.buttonDeleteAll);
            this.panel5.Controls.Add(this.buttonEdit);
            this.panel5.Controls.Add(this.buttonNewContact);
            this.panel5.Controls.Add(this.buttonDelete);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // buttonDuplicate
            this.buttonDuplicate.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonDuplicate, "buttonDuplicate");
            this.buttonDuplicate.Name = "buttonDuplicate";
            this.buttonDuplicate.Click += new System.EventHandler(this.buttonDuplicate_Click);
            // buttonDeleteAll
            this.buttonDeleteAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonDeleteAll, "buttonDeleteAll");
            this.buttonDeleteAll.Name = "buttonDeleteAll";
            this.buttonDeleteAll.Click += new System.EventHandler(this.buttonDeleteAll_Click);
            // buttonEdit
            this.buttonEdit.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // buttonNewContact
            this.buttonNewContact.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonNewContact, "buttonNewContact");
            this.buttonNewContact.Name = "buttonNewContact";
            this.buttonNewContact.Click += new System.EventHandler(this.buttonNewContact_Click);
            // buttonDelete
            this.buttonDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // panel6
            this.panel6.Controls.Add(this.addressesList);
            this.panel6.Controls.Add(this.panel5);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // addressesList
            this.addressesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnHomeAddress,
            this.columnWorkAddress,
            this.columnHomePhone,
            this.columnWorkPhone,
            this.columnMobilePhone,
            this.columnNotes});
            resources.ApplyResources(this.addressesList, "addressesList");
            this.addressesList.FullRowSelect = true;
            this.addressesList.HideSelection = false;
            this.addressesList.Name = "addressesList";
            this.addressesList.TileSize = new System.Drawing.Size(200, 40);
            this.addressesList.UseCompatibleStateImageBehavior = false;
            this.addressesList.View = System.Windows.Forms.View.Details;
            this.addressesList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.addressesList_MouseDoubleClick);
            this.addressesList.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.addressesList_DrawColumnHeader);
            this.addressesList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.addressesList_ColumnClick);
            this.addressesList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.addressesList_ItemSelectionChanged);
            this.addressesList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.addressesList_KeyDown);
            // columnName
            resources.ApplyResources(this.columnName, "columnName");
            // columnHomeAddress
            resources.ApplyResources(this.columnHomeAddress, "columnHomeAddress");
            // columnWorkAddress
            resources.ApplyResources(this.columnWorkAddress, "columnWorkAddress");
            // columnHomePhone
            resources.ApplyResources(this.columnHomePhone, "columnHomePhone");
            // columnWorkPhone
            resources.ApplyResources(this.columnWorkPhone, "columnWorkPhone");
            // columnMobilePhone
            resources.ApplyResources(this.columnMobilePhone, "columnMobilePhone");
            // columnNotes
            resources.ApplyResources(this.columnNotes, "columnNotes");
            // panel1
            this.panel1.Controls.Add(this.panelMap);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // panelMap
            resources.ApplyResources(this.panelMap, "panelMap");
            this.panelMap.Name = "panelMap";
            // contextMenuStrip1
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.trackableDetailsToolStripMenuItem,
            this.viewWaypointsToolStripMenuItem,
            this.viewPhotosToolStripMenuItem,
            this.showHintToolStripMenuItem,
            this.addLogToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // trackableDetailsToolStripMenuItem
            this.trackableDetailsToolStripMenuItem.Name = "trackableDetailsToolStripMenuItem";
            resources.ApplyResources(this.trackableDetailsToolStripMenuItem, "trackableDetailsToolStripMenuItem");
            // viewWaypointsToolStripMenuItem
            this.viewWaypointsToolStripMenuItem.Name = "viewWaypointsToolStripMenuItem";
            resources.ApplyResources(this.viewWaypointsToolStripMenuItem, "viewWaypointsToolStripMenuItem");
            // viewPhotosToolStripMenuItem
            this.viewPhotosToolStripMenuItem.Name = "viewPhotosToolStripMenuItem";
            resources.ApplyResources(this.viewPhotosToolStripMenuItem, "viewPhotosToolStripMenuItem");
            // showHintToolStripMenuItem
            this.showHintToolStripMenuItem.Name = "showHintToolStripMenuItem";
            resources.ApplyResources(this.showHintToolStripMenuItem, "showHintToolStripMenuItem");
            // addLogToolStripMenuItem
            this.addLogToolStripMenuItem.Name = "addLogToolStripMenuItem";
            resources.ApplyResources(this.addLogToolStripMenuItem, "addLogToolStripMenuItem");
            // ContactsControl
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelExHeader);
            this.Name = "ContactsControl";
            this.panelExHeader.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.PanelEx panelExHeader;
        private DevComponents.DotNetBar.ButtonX buttonClose;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonX buttonDelete;
        private System.Windows.Forms.ListView addressesList;
        private DevComponents.DotNetBar.ButtonX buttonNewContact;
        private DevComponents.DotNetBar.ButtonX buttonEdit;
        private DevComponents.DotNetBar.ButtonX buttonDeleteAll;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnHomeAddress;
        private System.Windows.Forms.ColumnHeader columnWorkAddress;
        private System.Windows.Forms.ColumnHeader columnHomePhone;
        private System.Windows.Forms.ColumnHeader columnWorkPhone;
        private System.Windows.Forms.ColumnHeader columnMobilePhone;
        private System.Windows.Forms.ColumnHeader columnNotes;
        private DevComponents.DotNetBar.ButtonX buttonDuplicate;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem trackableDetailsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewWaypointsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewPhotosToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showHintToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addLogToolStripMenuItem;
        private CommonControls.ComboBoxExFixed comboBoxCategory;
        private DevComponents.DotNetBar.LabelX labelCategory;
        private System.Windows.Forms.Panel panelMap;
        private DevComponents.DotNetBar.LabelX labelSearch;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxSearch;
    }
}
