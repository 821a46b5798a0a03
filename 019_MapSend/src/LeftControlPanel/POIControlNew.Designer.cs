namespace MapSend.LeftControlPanel
{
    partial class POIControlNew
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(POIControlNew));
            this.panelToolbar = new System.Windows.Forms.Panel();
            this.ribbonBar1 = new DevComponents.DotNetBar.RibbonBar();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.panelPOI = new System.Windows.Forms.Panel();
            this.treeViewPOICats = new System.Windows.Forms.TreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelMap = new DevComponents.DotNetBar.LabelX();
            this.comboBoxMap = new MapSend.CommonControls.ComboBoxExFixed();
            this.panelToolbar.SuspendLayout();
            this.panelPOI.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelToolbar
            // 
            this.panelToolbar.Controls.Add(this.ribbonBar1);
            resources.ApplyResources(this.panelToolbar, "panelToolbar");
            this.panelToolbar.Name = "panelToolbar";
            // 
            // ribbonBar1
            // 
            this.ribbonBar1.AutoOverflowEnabled = false;
            resources.ApplyResources(this.ribbonBar1, "ribbonBar1");
            this.ribbonBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem1});
            this.ribbonBar1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.ribbonBar1.Name = "ribbonBar1";
            this.ribbonBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBar1.TitleVisible = false;
            this.ribbonBar1.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            // 
            // labelItem1
            // 
            this.labelItem1.Image = ((System.Drawing.Image)(resources.GetObject("labelItem1.Image")));
            this.labelItem1.Name = "labelItem1";
            resources.ApplyResources(this.labelItem1, "labelItem1");
            this.labelItem1.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // panelPOI
            // 
            this.panelPOI.Controls.Add(this.treeViewPOICats);
            this.panelPOI.Controls.Add(this.panel1);
            resources.ApplyResources(this.panelPOI, "panelPOI");
            this.panelPOI.Name = "panelPOI";
            // 
            // treeViewPOICats
            // 
            this.treeViewPOICats.CheckBoxes = true;
            resources.ApplyResources(this.treeViewPOICats, "treeViewPOICats");
            this.treeViewPOICats.FullRowSelect = true;
            this.treeViewPOICats.HideSelection = false;
            this.treeViewPOICats.Name = "treeViewPOICats";
            this.treeViewPOICats.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPOICats_AfterCheck);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelMap);
            this.panel1.Controls.Add(this.comboBoxMap);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // labelMap
            // 
            resources.ApplyResources(this.labelMap, "labelMap");
            this.labelMap.Name = "labelMap";
            this.labelMap.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // comboBoxMap
            // 
            resources.ApplyResources(this.comboBoxMap, "comboBoxMap");
            this.comboBoxMap.DisplayMember = "Text";
            this.comboBoxMap.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxMap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMap.FormattingEnabled = true;
            this.comboBoxMap.Name = "comboBoxMap";
            this.comboBoxMap.SelectedIndexChanged += new System.EventHandler(this.comboBoxMap_SelectedIndexChanged);
            // 
            // POIControlNew
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelPOI);
            this.Controls.Add(this.panelToolbar);
            this.Name = "POIControlNew";
            this.panelToolbar.ResumeLayout(false);
            this.panelPOI.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelToolbar;
        private System.Windows.Forms.Panel panelPOI;
        private System.Windows.Forms.TreeView treeViewPOICats;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.LabelX labelMap;
        private MapSend.CommonControls.ComboBoxExFixed comboBoxMap;
        private DevComponents.DotNetBar.RibbonBar ribbonBar1;
        private DevComponents.DotNetBar.LabelItem labelItem1;
    }
}
