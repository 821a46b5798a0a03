namespace MapSend.LeftControlPanel
{
    partial class GPSMapsAndUserDataPanel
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
            this.treeViewData = new System.Windows.Forms.TreeView();
            this.labelUpdating = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // treeViewData
            // 
            this.treeViewData.CheckBoxes = true;
            this.treeViewData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewData.HideSelection = false;
            this.treeViewData.Location = new System.Drawing.Point(0, 20);
            this.treeViewData.Name = "treeViewData";
            this.treeViewData.Size = new System.Drawing.Size(200, 280);
            this.treeViewData.TabIndex = 1;
            this.treeViewData.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewData_AfterCheck);
            this.treeViewData.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewData_NodeMouseDoubleClick);
            this.treeViewData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewData_KeyDown);
            // 
            // labelUpdating
            // 
            this.labelUpdating.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelUpdating.Location = new System.Drawing.Point(0, 0);
            this.labelUpdating.Name = "labelUpdating";
            this.labelUpdating.Size = new System.Drawing.Size(200, 20);
            this.labelUpdating.TabIndex = 0;
            // 
            // GPSMapsAndUserDataPanel
            // 
            this.Controls.Add(this.treeViewData);
            this.Controls.Add(this.labelUpdating);
            this.Name = "GPSMapsAndUserDataPanel";
            this.Size = new System.Drawing.Size(200, 300);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TreeView treeViewData;
        private DevComponents.DotNetBar.LabelX labelUpdating;
    }
}
