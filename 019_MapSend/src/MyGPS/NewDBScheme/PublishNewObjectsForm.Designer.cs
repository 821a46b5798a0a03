namespace MapSend.MyGPS.NewDBScheme
{
    partial class PublishNewObjectsForm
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
            this.labelInfo = new DevComponents.DotNetBar.LabelX();
            this.listViewCaches = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderWaypoint = new System.Windows.Forms.ColumnHeader();
            this.buttonPublish = new DevComponents.DotNetBar.ButtonX();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // labelInfo
            this.labelInfo.Location = new System.Drawing.Point(12, 12);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(360, 23);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "New geocaches from the GPS unit:";
            // listViewCaches
            this.listViewCaches.CheckBoxes = true;
            this.listViewCaches.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderWaypoint});
            this.listViewCaches.FullRowSelect = true;
            this.listViewCaches.Location = new System.Drawing.Point(12, 41);
            this.listViewCaches.Name = "listViewCaches";
            this.listViewCaches.Size = new System.Drawing.Size(360, 180);
            this.listViewCaches.TabIndex = 1;
            this.listViewCaches.UseCompatibleStateImageBehavior = false;
            this.listViewCaches.View = System.Windows.Forms.View.Details;
            this.listViewCaches.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewCaches_ItemChecked);
            // columnHeaderName
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 220;
            // columnHeaderWaypoint
            this.columnHeaderWaypoint.Text = "Waypoint";
            this.columnHeaderWaypoint.Width = 110;
            // buttonPublish
            this.buttonPublish.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonPublish.Location = new System.Drawing.Point(166, 233);
            this.buttonPublish.Name = "buttonPublish";
            this.buttonPublish.Size = new System.Drawing.Size(100, 23);
            this.buttonPublish.TabIndex = 2;
            this.buttonPublish.Text = "Publish Cache";
            this.buttonPublish.Click += new System.EventHandler(this.buttonPublish_Click);
            // buttonClose
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(272, 233);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(100, 23);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Close";
            // PublishNewObjectsForm
            this.AcceptButton = this.buttonPublish;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(384, 268);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.listViewCaches);
            this.Controls.Add(this.buttonPublish);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PublishNewObjectsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Publish Cache";
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelInfo;
        private System.Windows.Forms.ListView listViewCaches;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderWaypoint;
        private DevComponents.DotNetBar.ButtonX buttonPublish;
        private DevComponents.DotNetBar.ButtonX buttonClose;
    }
}
