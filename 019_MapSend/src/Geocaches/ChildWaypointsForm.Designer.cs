namespace MapSend.Geocaches
{
    partial class ChildWaypointsForm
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
            this.listViewWaypoints = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnCoordinates = new System.Windows.Forms.ColumnHeader();
            this.columnComment = new System.Windows.Forms.ColumnHeader();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonShowOnMap = new DevComponents.DotNetBar.ButtonX();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewWaypoints
            // 
            this.listViewWaypoints.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnCoordinates,
            this.columnComment});
            this.listViewWaypoints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewWaypoints.FullRowSelect = true;
            this.listViewWaypoints.HideSelection = false;
            this.listViewWaypoints.MultiSelect = false;
            this.listViewWaypoints.Name = "listViewWaypoints";
            this.listViewWaypoints.TabIndex = 0;
            this.listViewWaypoints.UseCompatibleStateImageBehavior = false;
            this.listViewWaypoints.View = System.Windows.Forms.View.Details;
            this.listViewWaypoints.SelectedIndexChanged += new System.EventHandler(this.listViewWaypoints_SelectedIndexChanged);
            this.listViewWaypoints.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewWaypoints_MouseDoubleClick);
            // 
            // columnName
            // 
            this.columnName.Text = "Name";
            this.columnName.Width = 160;
            // 
            // columnCoordinates
            // 
            this.columnCoordinates.Text = "Coordinates";
            this.columnCoordinates.Width = 170;
            // 
            // columnComment
            // 
            this.columnComment.Text = "Comment";
            this.columnComment.Width = 150;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonShowOnMap);
            this.panelButtons.Controls.Add(this.buttonClose);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(504, 40);
            this.panelButtons.TabIndex = 1;
            // 
            // buttonShowOnMap
            // 
            this.buttonShowOnMap.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonShowOnMap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShowOnMap.Location = new System.Drawing.Point(306, 9);
            this.buttonShowOnMap.Name = "buttonShowOnMap";
            this.buttonShowOnMap.Size = new System.Drawing.Size(105, 23);
            this.buttonShowOnMap.TabIndex = 0;
            this.buttonShowOnMap.Text = "Show on Map";
            this.buttonShowOnMap.Click += new System.EventHandler(this.buttonShowOnMap_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(417, 9);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // ChildWaypointsForm
            // 
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(504, 261);
            this.Controls.Add(this.listViewWaypoints);
            this.Controls.Add(this.panelButtons);
            this.MinimizeBox = false;
            this.Name = "ChildWaypointsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listViewWaypoints;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnCoordinates;
        private System.Windows.Forms.ColumnHeader columnComment;
        private System.Windows.Forms.Panel panelButtons;
        private DevComponents.DotNetBar.ButtonX buttonShowOnMap;
        private DevComponents.DotNetBar.ButtonX buttonClose;
    }
}
