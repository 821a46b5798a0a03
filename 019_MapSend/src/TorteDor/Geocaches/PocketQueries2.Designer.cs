namespace TorteDor.Geocaches
{
    partial class PocketQueries2
    {
        // Required designer variable
        private System.ComponentModel.IContainer components = null;

        // Clean up any resources being used
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required method for designer support
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PocketQueries2));
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.textBoxUserName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelLoginInfo = new DevComponents.DotNetBar.LabelX();
            this.labelUserName = new DevComponents.DotNetBar.LabelX();
            this.textBoxPassword = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelPassword = new DevComponents.DotNetBar.LabelX();
            this.buttonLogin = new DevComponents.DotNetBar.ButtonX();
            this.listPocketQueries = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderLastGenerated = new System.Windows.Forms.ColumnHeader();
            this.labelPocketQueries = new DevComponents.DotNetBar.LabelX();
            this.checkBoxRemember = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.SuspendLayout();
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
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxUserName, "textBoxUserName");
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserName_TextChanged);
            // 
            // labelLoginInfo
            // 
            resources.ApplyResources(this.labelLoginInfo, "labelLoginInfo");
            this.labelLoginInfo.Name = "labelLoginInfo";
            this.labelLoginInfo.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.labelLoginInfo.WordWrap = true;
            // 
            // labelUserName
            // 
            resources.ApplyResources(this.labelUserName, "labelUserName");
            this.labelUserName.Name = "labelUserName";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // buttonLogin
            // 
            this.buttonLogin.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonLogin, "buttonLogin");
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
            // 
            // listPocketQueries
            // 
            this.listPocketQueries.CheckBoxes = true;
            this.listPocketQueries.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderLastGenerated});
            this.listPocketQueries.FullRowSelect = true;
            this.listPocketQueries.HideSelection = false;
            resources.ApplyResources(this.listPocketQueries, "listPocketQueries");
            this.listPocketQueries.MultiSelect = false;
            this.listPocketQueries.Name = "listPocketQueries";
            this.listPocketQueries.TileSize = new System.Drawing.Size(200, 40);
            this.listPocketQueries.UseCompatibleStateImageBehavior = false;
            this.listPocketQueries.View = System.Windows.Forms.View.Details;
            this.listPocketQueries.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listPocketQueries_ItemChecked);
            this.listPocketQueries.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listPocketQueries_ItemCheck);
            // 
            // columnHeaderName
            // 
            resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
            // 
            // columnHeaderLastGenerated
            // 
            resources.ApplyResources(this.columnHeaderLastGenerated, "columnHeaderLastGenerated");
            // 
            // labelPocketQueries
            // 
            resources.ApplyResources(this.labelPocketQueries, "labelPocketQueries");
            this.labelPocketQueries.Name = "labelPocketQueries";
            // 
            // checkBoxRemember
            // 
            resources.ApplyResources(this.checkBoxRemember, "checkBoxRemember");
            this.checkBoxRemember.Name = "checkBoxRemember";
            // 
            // PocketQueries2
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.checkBoxRemember);
            this.Controls.Add(this.labelPocketQueries);
            this.Controls.Add(this.listPocketQueries);
            this.Controls.Add(this.buttonLogin);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxUserName);
            this.Controls.Add(this.labelLoginInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PocketQueries2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PocketQueries2_FormClosed);
            this.ResumeLayout(false);

        }

        private DevComponents.DotNetBar.ButtonX buttonCancel;
        private DevComponents.DotNetBar.ButtonX buttonOK;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxUserName;
        private DevComponents.DotNetBar.LabelX labelLoginInfo;
        private DevComponents.DotNetBar.LabelX labelUserName;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxPassword;
        private DevComponents.DotNetBar.LabelX labelPassword;
        private DevComponents.DotNetBar.ButtonX buttonLogin;
        private System.Windows.Forms.ListView listPocketQueries;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderLastGenerated;
        private DevComponents.DotNetBar.LabelX labelPocketQueries;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxRemember;
    }
}
