namespace MapSend
{
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;

    partial class RMPCreate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RMPCreate));
            this.buttonCreate = new DevComponents.DotNetBar.ButtonX();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.newSlider = new MapSend.Slider2();
            this.labelMinScale = new DevComponents.DotNetBar.LabelX();
            this.labelMaxScale = new DevComponents.DotNetBar.LabelX();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.checkBoxShowMap = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.labelRmpSize = new DevComponents.DotNetBar.LabelX();
            this.labelX6 = new DevComponents.DotNetBar.LabelX();
            this.ribbonBar2 = new DevComponents.DotNetBar.RibbonBar();
            this.buttonItemPan = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMultiSelect = new DevComponents.DotNetBar.ButtonItem();
            this.SuspendLayout();
            //
            // buttonCreate
            //
            this.buttonCreate.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonCreate, "buttonCreate");
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            //
            // labelX3
            //
            resources.ApplyResources(this.labelX3, "labelX3");
            this.labelX3.Name = "labelX3";
            this.labelX3.TextLineAlignment = System.Drawing.StringAlignment.Near;
            //
            // labelX4
            //
            resources.ApplyResources(this.labelX4, "labelX4");
            this.labelX4.Name = "labelX4";
            this.labelX4.TextLineAlignment = System.Drawing.StringAlignment.Near;
            //
            // newSlider
            //
            resources.ApplyResources(this.newSlider, "newSlider");
            this.newSlider.Name = "newSlider";
            //
            // labelMinScale
            //
            resources.ApplyResources(this.labelMinScale, "labelMinScale");
            this.labelMinScale.Name = "labelMinScale";
            this.labelMinScale.TextLineAlignment = System.Drawing.StringAlignment.Near;
            //
            // labelMaxScale
            //
            resources.ApplyResources(this.labelMaxScale, "labelMaxScale");
            this.labelMaxScale.Name = "labelMaxScale";
            this.labelMaxScale.TextLineAlignment = System.Drawing.StringAlignment.Near;
            //
            // buttonClose
            //
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            //
            // checkBoxShowMap
            //
            this.checkBoxShowMap.Checked = true;
            this.checkBoxShowMap.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowMap.CheckValue = "Y";
            resources.ApplyResources(this.checkBoxShowMap, "checkBoxShowMap");
            this.checkBoxShowMap.Name = "checkBoxShowMap";
            this.checkBoxShowMap.CheckedChanged += new System.EventHandler(this.checkBoxShowMap_CheckedChanged);
            //
            // labelRmpSize
            //
            resources.ApplyResources(this.labelRmpSize, "labelRmpSize");
            this.labelRmpSize.Name = "labelRmpSize";
            this.labelRmpSize.TextLineAlignment = System.Drawing.StringAlignment.Near;
            //
            // labelX6
            //
            resources.ApplyResources(this.labelX6, "labelX6");
            this.labelX6.Name = "labelX6";
            this.labelX6.TextLineAlignment = System.Drawing.StringAlignment.Near;
            //
            // ribbonBar2
            //
            this.ribbonBar2.AutoOverflowEnabled = true;
            this.ribbonBar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemPan,
            this.buttonItemMultiSelect});
            this.ribbonBar2.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            resources.ApplyResources(this.ribbonBar2, "ribbonBar2");
            this.ribbonBar2.Name = "ribbonBar2";
            this.ribbonBar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBar2.TabStop = false;
            this.ribbonBar2.TitleVisible = false;
            //
            // buttonItemPan
            //
            this.buttonItemPan.BeginGroup = true;
            this.buttonItemPan.Checked = true;
            this.buttonItemPan.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemPan.Image")));
            this.buttonItemPan.ImagePaddingHorizontal = 8;
            this.buttonItemPan.Name = "buttonItemPan";
            this.buttonItemPan.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.buttonItemPan, "buttonItemPan");
            this.buttonItemPan.Click += new System.EventHandler(this.buttonItemPan_Click);
            // 
            // buttonItemMultiSelect
            // 
            this.buttonItemMultiSelect.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMultiSelect.Image")));
            this.buttonItemMultiSelect.ImagePaddingHorizontal = 8;
            this.buttonItemMultiSelect.Name = "buttonItemMultiSelect";
            this.buttonItemMultiSelect.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.buttonItemMultiSelect, "buttonItemMultiSelect");
            this.buttonItemMultiSelect.Click += new System.EventHandler(this.buttonItemMultiSelect_Click);
            //
            // RMPCreate
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ribbonBar2);
            this.Controls.Add(this.labelRmpSize);
            this.Controls.Add(this.labelX6);
            this.Controls.Add(this.checkBoxShowMap);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.labelMaxScale);
            this.Controls.Add(this.labelMinScale);
            this.Controls.Add(this.newSlider);
            this.Controls.Add(this.labelX4);
            this.Controls.Add(this.labelX3);
            this.Controls.Add(this.buttonCreate);
            this.Name = "RMPCreate";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ButtonX buttonCreate;
        private LabelX labelX3;
        private LabelX labelX4;
        private Slider2 newSlider;
        private LabelX labelMinScale;
        private LabelX labelMaxScale;
        private ButtonX buttonClose;
        private CheckBoxX checkBoxShowMap;
        private LabelX labelRmpSize;
        private LabelX labelX6;
        private RibbonBar ribbonBar2;
        private ButtonItem buttonItemPan;
        private ButtonItem buttonItemMultiSelect;
    }
}
