namespace MapSend.RMP
{
    partial class RmpSettingsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RmpSettingsForm));
            this.labelRmpSize = new DevComponents.DotNetBar.LabelX();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.buttonCreate = new DevComponents.DotNetBar.ButtonX();
            this.labelMapName = new DevComponents.DotNetBar.LabelX();
            this.textBoxMapName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.comboBoxExDetailsLevel = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelDetailsLevel = new DevComponents.DotNetBar.LabelX();
            this.labelTargetDevice = new DevComponents.DotNetBar.LabelX();
            this.labelArea = new DevComponents.DotNetBar.LabelX();
            this.labelLimitSize = new DevComponents.DotNetBar.LabelX();
            this.labelSizeLimit = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // labelRmpSize
            // 
            resources.ApplyResources(this.labelRmpSize, "labelRmpSize");
            this.labelRmpSize.Name = "labelRmpSize";
            this.labelRmpSize.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonCreate
            // 
            this.buttonCreate.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonCreate, "buttonCreate");
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            // 
            // labelMapName
            // 
            resources.ApplyResources(this.labelMapName, "labelMapName");
            this.labelMapName.Name = "labelMapName";
            this.labelMapName.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // textBoxMapName
            // 
            this.textBoxMapName.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxMapName, "textBoxMapName");
            this.textBoxMapName.Name = "textBoxMapName";
            // 
            // comboBoxExDetailsLevel
            // 
            this.comboBoxExDetailsLevel.DisplayMember = "Text";
            this.comboBoxExDetailsLevel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxExDetailsLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExDetailsLevel.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxExDetailsLevel, "comboBoxExDetailsLevel");
            this.comboBoxExDetailsLevel.Name = "comboBoxExDetailsLevel";
            this.comboBoxExDetailsLevel.SelectedIndexChanged += new System.EventHandler(this.comboBoxExDetailsLevel_SelectedIndexChanged);
            // 
            // labelDetailsLevel
            // 
            resources.ApplyResources(this.labelDetailsLevel, "labelDetailsLevel");
            this.labelDetailsLevel.Name = "labelDetailsLevel";
            this.labelDetailsLevel.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelTargetDevice
            // 
            resources.ApplyResources(this.labelTargetDevice, "labelTargetDevice");
            this.labelTargetDevice.Name = "labelTargetDevice";
            this.labelTargetDevice.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.labelTargetDevice.WordWrap = true;
            // 
            // labelArea
            // 
            resources.ApplyResources(this.labelArea, "labelArea");
            this.labelArea.Name = "labelArea";
            this.labelArea.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelLimitSize
            // 
            resources.ApplyResources(this.labelLimitSize, "labelLimitSize");
            this.labelLimitSize.Name = "labelLimitSize";
            this.labelLimitSize.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelSizeLimit
            // 
            resources.ApplyResources(this.labelSizeLimit, "labelSizeLimit");
            this.labelSizeLimit.Name = "labelSizeLimit";
            this.labelSizeLimit.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // RmpSettingsForm
            // 
            this.AcceptButton = this.buttonCreate;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.labelSizeLimit);
            this.Controls.Add(this.labelLimitSize);
            this.Controls.Add(this.labelArea);
            this.Controls.Add(this.labelTargetDevice);
            this.Controls.Add(this.labelDetailsLevel);
            this.Controls.Add(this.comboBoxExDetailsLevel);
            this.Controls.Add(this.textBoxMapName);
            this.Controls.Add(this.labelMapName);
            this.Controls.Add(this.labelRmpSize);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonCreate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RmpSettingsForm";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RmpSettingsForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelRmpSize;
        private DevComponents.DotNetBar.ButtonX buttonClose;
        private DevComponents.DotNetBar.ButtonX buttonCreate;
        private DevComponents.DotNetBar.LabelX labelMapName;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxMapName;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxExDetailsLevel;
        private DevComponents.DotNetBar.LabelX labelDetailsLevel;
        private DevComponents.DotNetBar.LabelX labelTargetDevice;
        private DevComponents.DotNetBar.LabelX labelArea;
        private DevComponents.DotNetBar.LabelX labelLimitSize;
        private DevComponents.DotNetBar.LabelX labelSizeLimit;
    }
}
