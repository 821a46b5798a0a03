namespace MapSend.Geocaches
{
    partial class TravelBugsEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TravelBugsEditor));
            this.ribbonBar1 = new DevComponents.DotNetBar.RibbonBar();
            this.buttonItemAdd = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemSelectFromList = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDelete = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemEdit = new DevComponents.DotNetBar.ButtonItem();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.listTravelBugs = new System.Windows.Forms.ListView();
            this.columnHeaderTravelBugID = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTravelBugName = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // ribbonBar1
            // 
            this.ribbonBar1.AutoOverflowEnabled = true;
            this.ribbonBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemAdd,
            this.buttonItemSelectFromList,
            this.buttonItemDelete,
            this.buttonItemEdit});
            this.ribbonBar1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            resources.ApplyResources(this.ribbonBar1, "ribbonBar1");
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
            // buttonItemSelectFromList
            // 
            this.buttonItemSelectFromList.Enabled = false;
            this.buttonItemSelectFromList.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemSelectFromList.Image")));
            this.buttonItemSelectFromList.ImagePaddingHorizontal = 8;
            this.buttonItemSelectFromList.Name = "buttonItemSelectFromList";
            this.buttonItemSelectFromList.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.buttonItemSelectFromList, "buttonItemSelectFromList");
            this.buttonItemSelectFromList.Click += new System.EventHandler(this.buttonItemSelectFromList_Click);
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
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // listTravelBugs
            // 
            this.listTravelBugs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderTravelBugID,
            this.columnHeaderTravelBugName});
            this.listTravelBugs.FullRowSelect = true;
            this.listTravelBugs.HideSelection = false;
            resources.ApplyResources(this.listTravelBugs, "listTravelBugs");
            this.listTravelBugs.Name = "listTravelBugs";
            this.listTravelBugs.TileSize = new System.Drawing.Size(200, 40);
            this.listTravelBugs.UseCompatibleStateImageBehavior = false;
            this.listTravelBugs.View = System.Windows.Forms.View.Details;
            this.listTravelBugs.SelectedIndexChanged += new System.EventHandler(this.listTravelBugs_SelectedIndexChanged);
            this.listTravelBugs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listTravelBugs_KeyDown);
            this.listTravelBugs.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listTravelBugs_ColumnClick);
            // 
            // columnHeaderTravelBugID
            // 
            resources.ApplyResources(this.columnHeaderTravelBugID, "columnHeaderTravelBugID");
            // 
            // columnHeaderTravelBugName
            // 
            resources.ApplyResources(this.columnHeaderTravelBugName, "columnHeaderTravelBugName");
            // 
            // TravelBugsEditor
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.listTravelBugs);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.ribbonBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TravelBugsEditor";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.RibbonBar ribbonBar1;
        private DevComponents.DotNetBar.ButtonItem buttonItemAdd;
        private DevComponents.DotNetBar.ButtonItem buttonItemDelete;
        private DevComponents.DotNetBar.ButtonItem buttonItemEdit;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
        private DevComponents.DotNetBar.ButtonX buttonOK;
        private System.Windows.Forms.ListView listTravelBugs;
        private System.Windows.Forms.ColumnHeader columnHeaderTravelBugID;
        private System.Windows.Forms.ColumnHeader columnHeaderTravelBugName;
        private DevComponents.DotNetBar.ButtonItem buttonItemSelectFromList;
    }
}
