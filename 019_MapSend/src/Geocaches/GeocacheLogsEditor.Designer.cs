namespace MapSend.Geocaches
{
    partial class GeocacheLogsEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeocacheLogsEditor));
            this.ribbonBar1 = new DevComponents.DotNetBar.RibbonBar();
            this.buttonItemAdd = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDelete = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemEdit = new DevComponents.DotNetBar.ButtonItem();
            this.logsList = new System.Windows.Forms.ListView();
            this.columnType = new System.Windows.Forms.ColumnHeader();
            this.columnReporter = new System.Windows.Forms.ColumnHeader();
            this.columnDate = new System.Windows.Forms.ColumnHeader();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.webBrowserText = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // ribbonBar1
            // 
            this.ribbonBar1.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar1, "ribbonBar1");
            this.ribbonBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemAdd,
            this.buttonItemDelete,
            this.buttonItemEdit});
            this.ribbonBar1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar1.Name = "ribbonBar1";
            this.ribbonBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBar1.TabStop = false;
            this.ribbonBar1.TitleVisible = false;
            // 
            // buttonItemAdd
            // 
            this.buttonItemAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemAdd.Image")));
            this.buttonItemAdd.ImagePaddingHorizontal = 8;
            this.buttonItemAdd.Name = "buttonItemAdd";
            resources.ApplyResources(this.buttonItemAdd, "buttonItemAdd");
            this.buttonItemAdd.Click += new System.EventHandler(this.buttonItemAdd_Click);
            // 
            // buttonItemDelete
            // 
            this.buttonItemDelete.Enabled = false;
            this.buttonItemDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemDelete.Image")));
            this.buttonItemDelete.ImagePaddingHorizontal = 8;
            this.buttonItemDelete.Name = "buttonItemDelete";
            resources.ApplyResources(this.buttonItemDelete, "buttonItemDelete");
            this.buttonItemDelete.Click += new System.EventHandler(this.buttonItemDelete_Click);
            // 
            // buttonItemEdit
            // 
            this.buttonItemEdit.Enabled = false;
            this.buttonItemEdit.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemEdit.Image")));
            this.buttonItemEdit.ImagePaddingHorizontal = 8;
            this.buttonItemEdit.Name = "buttonItemEdit";
            this.buttonItemEdit.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.buttonItemEdit, "buttonItemEdit");
            this.buttonItemEdit.Click += new System.EventHandler(this.buttonItemEdit_Click);
            // 
            // logsList
            // 
            this.logsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnType,
            this.columnReporter,
            this.columnDate});
            resources.ApplyResources(this.logsList, "logsList");
            this.logsList.FullRowSelect = true;
            this.logsList.HideSelection = false;
            this.logsList.Name = "logsList";
            this.logsList.TileSize = new System.Drawing.Size(200, 40);
            this.logsList.UseCompatibleStateImageBehavior = false;
            this.logsList.View = System.Windows.Forms.View.Details;
            this.logsList.SelectedIndexChanged += new System.EventHandler(this.logsList_SelectedIndexChanged);
            this.logsList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.logsList_KeyDown);
            // 
            // columnType
            // 
            resources.ApplyResources(this.columnType, "columnType");
            // 
            // columnReporter
            // 
            resources.ApplyResources(this.columnReporter, "columnReporter");
            // 
            // columnDate
            // 
            resources.ApplyResources(this.columnDate, "columnDate");
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // webBrowserText
            // 
            this.webBrowserText.AllowWebBrowserDrop = false;
            this.webBrowserText.IsWebBrowserContextMenuEnabled = false;
            resources.ApplyResources(this.webBrowserText, "webBrowserText");
            this.webBrowserText.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserText.Name = "webBrowserText";
            this.webBrowserText.WebBrowserShortcutsEnabled = false;
            // 
            // GeocacheLogsEditor
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.webBrowserText);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.logsList);
            this.Controls.Add(this.ribbonBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GeocacheLogsEditor";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.RibbonBar ribbonBar1;
        private DevComponents.DotNetBar.ButtonItem buttonItemAdd;
        private DevComponents.DotNetBar.ButtonItem buttonItemDelete;
        private DevComponents.DotNetBar.ButtonItem buttonItemEdit;
        private System.Windows.Forms.ListView logsList;
        private System.Windows.Forms.ColumnHeader columnReporter;
        private System.Windows.Forms.ColumnHeader columnType;
        private System.Windows.Forms.ColumnHeader columnDate;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
        private DevComponents.DotNetBar.ButtonX buttonOK;
        private System.Windows.Forms.WebBrowser webBrowserText;
    }
}
