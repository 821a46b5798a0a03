using System.Windows.Forms;

namespace MapSend.Geocaches
{
    public partial class TrackableDetails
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrackableDetails));
            this.listTravelBugs = new System.Windows.Forms.ListView();
            this.columnHeaderTravelBugID = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTravelBugName = new System.Windows.Forms.ColumnHeader();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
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
            // buttonClose
            // 
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            // 
            // TrackableDetails
            // 
            this.AcceptButton = this.buttonClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.listTravelBugs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrackableDetails";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }

        #endregion

        private ListView listTravelBugs;
        private ColumnHeader columnHeaderTravelBugID;
        private ColumnHeader columnHeaderTravelBugName;
        private DevComponents.DotNetBar.ButtonX buttonClose;
    }
}
