namespace MapSend.RMP
{
    partial class ProviderUserLogin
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
            this.labelLogin = new DevComponents.DotNetBar.LabelX();
            this.textBoxLogin = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelPassword = new DevComponents.DotNetBar.LabelX();
            this.textBoxPassword = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.buttonLogin = new DevComponents.DotNetBar.ButtonX();
            this.listViewDevices = new System.Windows.Forms.ListView();
            this.columnModel = new System.Windows.Forms.ColumnHeader();
            this.columnSerialNumber = new System.Windows.Forms.ColumnHeader();
            this.columnDescription = new System.Windows.Forms.ColumnHeader();
            this.columnExpiration = new System.Windows.Forms.ColumnHeader();
            this.columnStatus = new System.Windows.Forms.ColumnHeader();
            this.labelNoSubscription = new DevComponents.DotNetBar.LabelX();
            this.labelPurchase = new DevComponents.DotNetBar.LabelX();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // labelLogin
            // 
            this.labelLogin.Location = new System.Drawing.Point(12, 12);
            this.labelLogin.Name = "labelLogin";
            this.labelLogin.Size = new System.Drawing.Size(90, 23);
            this.labelLogin.TabIndex = 0;
            this.labelLogin.Text = "E-mail:";
            // 
            // textBoxLogin
            // 
            this.textBoxLogin.Location = new System.Drawing.Point(108, 12);
            this.textBoxLogin.Name = "textBoxLogin";
            this.textBoxLogin.Size = new System.Drawing.Size(250, 20);
            this.textBoxLogin.TabIndex = 1;
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(12, 41);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(90, 23);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "Password:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(108, 41);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(250, 20);
            this.textBoxPassword.TabIndex = 3;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // buttonLogin
            // 
            this.buttonLogin.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonLogin.Location = new System.Drawing.Point(377, 39);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(91, 23);
            this.buttonLogin.TabIndex = 4;
            this.buttonLogin.Text = "Log in";
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
            // 
            // listViewDevices
            // 
            this.listViewDevices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnModel,
            this.columnSerialNumber,
            this.columnDescription,
            this.columnExpiration,
            this.columnStatus});
            this.listViewDevices.FullRowSelect = true;
            this.listViewDevices.HideSelection = false;
            this.listViewDevices.Location = new System.Drawing.Point(12, 74);
            this.listViewDevices.MultiSelect = false;
            this.listViewDevices.Name = "listViewDevices";
            this.listViewDevices.Size = new System.Drawing.Size(456, 120);
            this.listViewDevices.TabIndex = 5;
            this.listViewDevices.View = System.Windows.Forms.View.Details;
            this.listViewDevices.DoubleClick += new System.EventHandler(this.listViewDevices_DoubleClick);
            // 
            // columnModel
            // 
            this.columnModel.Text = "GPS unit";
            this.columnModel.Width = 90;
            // 
            // columnSerialNumber
            // 
            this.columnSerialNumber.Text = "Serial number";
            this.columnSerialNumber.Width = 90;
            // 
            // columnDescription
            // 
            this.columnDescription.Text = "Description";
            this.columnDescription.Width = 110;
            // 
            // columnExpiration
            // 
            this.columnExpiration.Text = "Expires";
            this.columnExpiration.Width = 80;
            // 
            // columnStatus
            // 
            this.columnStatus.Text = "Status";
            this.columnStatus.Width = 80;
            // 
            // labelNoSubscription
            // 
            this.labelNoSubscription.ForeColor = System.Drawing.Color.Red;
            this.labelNoSubscription.Location = new System.Drawing.Point(12, 200);
            this.labelNoSubscription.Name = "labelNoSubscription";
            this.labelNoSubscription.Size = new System.Drawing.Size(456, 23);
            this.labelNoSubscription.TabIndex = 6;
            this.labelNoSubscription.Text = "This account has no subscription.";
            this.labelNoSubscription.Visible = false;
            // 
            // labelPurchase
            // 
            this.labelPurchase.Location = new System.Drawing.Point(12, 229);
            this.labelPurchase.Name = "labelPurchase";
            this.labelPurchase.Size = new System.Drawing.Size(280, 23);
            this.labelPurchase.TabIndex = 7;
            this.labelPurchase.Text = "<a href=\"purchase\">Purchase a subscription</a>";
            this.labelPurchase.MarkupLinkClick += new DevComponents.DotNetBar.MarkupLinkClickEventHandler(this.labelPurchase_MarkupLinkClick);
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonOK.Location = new System.Drawing.Point(312, 229);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(393, 229);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 9;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // ProviderUserLogin
            // 
            this.AcceptButton = this.buttonLogin;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(480, 264);
            this.Controls.Add(this.labelLogin);
            this.Controls.Add(this.textBoxLogin);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.buttonLogin);
            this.Controls.Add(this.listViewDevices);
            this.Controls.Add(this.labelNoSubscription);
            this.Controls.Add(this.labelPurchase);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProviderUserLogin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelLogin;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxLogin;
        private DevComponents.DotNetBar.LabelX labelPassword;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxPassword;
        private DevComponents.DotNetBar.ButtonX buttonLogin;
        private System.Windows.Forms.ListView listViewDevices;
        private System.Windows.Forms.ColumnHeader columnModel;
        private System.Windows.Forms.ColumnHeader columnSerialNumber;
        private System.Windows.Forms.ColumnHeader columnDescription;
        private System.Windows.Forms.ColumnHeader columnExpiration;
        private System.Windows.Forms.ColumnHeader columnStatus;
        private DevComponents.DotNetBar.LabelX labelNoSubscription;
        private DevComponents.DotNetBar.LabelX labelPurchase;
        private DevComponents.DotNetBar.ButtonX buttonOK;
        private DevComponents.DotNetBar.ButtonX buttonClose;
    }
}
