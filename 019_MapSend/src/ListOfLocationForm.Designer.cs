namespace MapSend
{
    partial class ListOfLocationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.listViewPlaces = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.buttonShow = new DevComponents.DotNetBar.ButtonX();
            this.buttonRename = new DevComponents.DotNetBar.ButtonX();
            this.buttonDelete = new DevComponents.DotNetBar.ButtonX();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // listViewPlaces
            // 
            this.listViewPlaces.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName});
            this.listViewPlaces.FullRowSelect = true;
            this.listViewPlaces.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewPlaces.HideSelection = false;
            this.listViewPlaces.Location = new System.Drawing.Point(12, 12);
            this.listViewPlaces.MultiSelect = false;
            this.listViewPlaces.Name = "listViewPlaces";
            this.listViewPlaces.Size = new System.Drawing.Size(260, 240);
            this.listViewPlaces.TabIndex = 0;
            this.listViewPlaces.UseCompatibleStateImageBehavior = false;
            this.listViewPlaces.View = System.Windows.Forms.View.Details;
            this.listViewPlaces.SelectedIndexChanged += new System.EventHandler(this.listViewPlaces_SelectedIndexChanged);
            this.listViewPlaces.DoubleClick += new System.EventHandler(this.buttonShow_Click);
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 235;
            // 
            // buttonShow
            // 
            this.buttonShow.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonShow.Location = new System.Drawing.Point(284, 12);
            this.buttonShow.Name = "buttonShow";
            this.buttonShow.Size = new System.Drawing.Size(90, 23);
            this.buttonShow.TabIndex = 1;
            this.buttonShow.Text = "Show";
            this.buttonShow.Click += new System.EventHandler(this.buttonShow_Click);
            // 
            // buttonRename
            // 
            this.buttonRename.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonRename.Location = new System.Drawing.Point(284, 41);
            this.buttonRename.Name = "buttonRename";
            this.buttonRename.Size = new System.Drawing.Size(90, 23);
            this.buttonRename.TabIndex = 2;
            this.buttonRename.Text = "Rename";
            this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonDelete.Location = new System.Drawing.Point(284, 70);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(90, 23);
            this.buttonDelete.TabIndex = 3;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(284, 229);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(90, 23);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // ListOfLocationForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(386, 264);
            this.Controls.Add(this.listViewPlaces);
            this.Controls.Add(this.buttonShow);
            this.Controls.Add(this.buttonRename);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ListOfLocationForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listViewPlaces;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private DevComponents.DotNetBar.ButtonX buttonShow;
        private DevComponents.DotNetBar.ButtonX buttonRename;
        private DevComponents.DotNetBar.ButtonX buttonDelete;
        private DevComponents.DotNetBar.ButtonX buttonClose;
    }
}
