namespace MapSend.Search {
    partial class GeocacheParamsControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeocacheParamsControl));
            this.labelType = new DevComponents.DotNetBar.LabelX();
            this.labelDiff = new DevComponents.DotNetBar.LabelX();
            this.comboBoxType = new MapSend.CommonControls.ComboBoxExFixed();
            this.comboItemTypeAny = new DevComponents.Editors.ComboItem();
            this.comboBoxDifficulty = new MapSend.CommonControls.ComboBoxExFixed();
            this.comboItemDiffAny = new DevComponents.Editors.ComboItem();
            this.comboItemDiffEasy = new DevComponents.Editors.ComboItem();
            this.comboItemDiffMid = new DevComponents.Editors.ComboItem();
            this.comboItemDiffHigh = new DevComponents.Editors.ComboItem();
            this.labelTerrain = new DevComponents.DotNetBar.LabelX();
            this.labelBags = new DevComponents.DotNetBar.LabelX();
            this.comboBoxTerrain = new MapSend.CommonControls.ComboBoxExFixed();
            this.comboItemTerrainAny = new DevComponents.Editors.ComboItem();
            this.comboItemTerrainEasy = new DevComponents.Editors.ComboItem();
            this.comboItemTerrainMid = new DevComponents.Editors.ComboItem();
            this.comboItemTerrainHigh = new DevComponents.Editors.ComboItem();
            this.comboBoxBags = new MapSend.CommonControls.ComboBoxExFixed();
            this.comboItemBagsAny = new DevComponents.Editors.ComboItem();
            this.comboItemBagsYes = new DevComponents.Editors.ComboItem();
            this.comboItemBagsNo = new DevComponents.Editors.ComboItem();
            this.labelStatus = new DevComponents.DotNetBar.LabelX();
            this.comboBoxStatus = new MapSend.CommonControls.ComboBoxExFixed();
            this.comboItemStatusAny = new DevComponents.Editors.ComboItem();
            this.comboItemStatusFound = new DevComponents.Editors.ComboItem();
            this.comboItemStatusNotFound = new DevComponents.Editors.ComboItem();
            this.comboItemStatusNeedsMaintenance = new DevComponents.Editors.ComboItem();
            this.comboItemStatusNotAttempted = new DevComponents.Editors.ComboItem();
            this.comboItemStatusNotFoundAndNotAttempted = new DevComponents.Editors.ComboItem();
            this.labelContaining = new DevComponents.DotNetBar.LabelX();
            this.textBoxContaining = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.SuspendLayout();
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            // 
            // labelDiff
            // 
            resources.ApplyResources(this.labelDiff, "labelDiff");
            this.labelDiff.Name = "labelDiff";
            // 
            // comboBoxType
            // 
            this.comboBoxType.DisplayMember = "Text";
            this.comboBoxType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Items.AddRange(new object[] {
            this.comboItemTypeAny});
            resources.ApplyResources(this.comboBoxType, "comboBoxType");
            this.comboBoxType.Name = "comboBoxType";
            // 
            // comboItemTypeAny
            // 
            resources.ApplyResources(this.comboItemTypeAny, "comboItemTypeAny");
            // 
            // comboBoxDifficulty
            // 
            this.comboBoxDifficulty.DisplayMember = "Text";
            this.comboBoxDifficulty.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxDifficulty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDifficulty.FormattingEnabled = true;
            this.comboBoxDifficulty.Items.AddRange(new object[] {
            this.comboItemDiffAny,
            this.comboItemDiffEasy,
            this.comboItemDiffMid,
            this.comboItemDiffHigh});
            resources.ApplyResources(this.comboBoxDifficulty, "comboBoxDifficulty");
            this.comboBoxDifficulty.Name = "comboBoxDifficulty";
            // 
            // comboItemDiffAny
            // 
            resources.ApplyResources(this.comboItemDiffAny, "comboItemDiffAny");
            // 
            // comboItemDiffEasy
            // 
            resources.ApplyResources(this.comboItemDiffEasy, "comboItemDiffEasy");
            // 
            // comboItemDiffMid
            // 
            resources.ApplyResources(this.comboItemDiffMid, "comboItemDiffMid");
            // 
            // comboItemDiffHigh
            // 
            resources.ApplyResources(this.comboItemDiffHigh, "comboItemDiffHigh");
            // 
            // labelTerrain
            // 
            resources.ApplyResources(this.labelTerrain, "labelTerrain");
            this.labelTerrain.Name = "labelTerrain";
            // 
            // labelBags
            // 
            resources.ApplyResources(this.labelBags, "labelBags");
            this.labelBags.Name = "labelBags";
            // 
            // comboBoxTerrain
            // 
            this.comboBoxTerrain.DisplayMember = "Text";
            this.comboBoxTerrain.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxTerrain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTerrain.FormattingEnabled = true;
            this.comboBoxTerrain.Items.AddRange(new object[] {
            this.comboItemTerrainAny,
            this.comboItemTerrainEasy,
            this.comboItemTerrainMid,
            this.comboItemTerrainHigh});
            resources.ApplyResources(this.comboBoxTerrain, "comboBoxTerrain");
            this.comboBoxTerrain.Name = "comboBoxTerrain";
            // 
            // comboItemTerrainAny
            // 
            resources.ApplyResources(this.comboItemTerrainAny, "comboItemTerrainAny");
            // 
            // comboItemTerrainEasy
            // 
            resources.ApplyResources(this.comboItemTerrainEasy, "comboItemTerrainEasy");
            // 
            // comboItemTerrainMid
            // 
            resources.ApplyResources(this.comboItemTerrainMid, "comboItemTerrainMid");
            // 
            // comboItemTerrainHigh
            // 
            resources.ApplyResources(this.comboItemTerrainHigh, "comboItemTerrainHigh");
            // 
            // comboBoxBags
            // 
            this.comboBoxBags.DisplayMember = "Text";
            this.comboBoxBags.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxBags.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBags.FormattingEnabled = true;
            this.comboBoxBags.Items.AddRange(new object[] {
            this.comboItemBagsAny,
            this.comboItemBagsYes,
            this.comboItemBagsNo});
            resources.ApplyResources(this.comboBoxBags, "comboBoxBags");
            this.comboBoxBags.Name = "comboBoxBags";
            // 
            // comboItemBagsAny
            // 
            resources.ApplyResources(this.comboItemBagsAny, "comboItemBagsAny");
            // 
            // comboItemBagsYes
            // 
            resources.ApplyResources(this.comboItemBagsYes, "comboItemBagsYes");
            // 
            // comboItemBagsNo
            // 
            resources.ApplyResources(this.comboItemBagsNo, "comboItemBagsNo");
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            // 
            // comboBoxStatus
            // 
            this.comboBoxStatus.DisplayMember = "Text";
            this.comboBoxStatus.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStatus.DropDownWidth = 160;
            this.comboBoxStatus.FormattingEnabled = true;
            this.comboBoxStatus.Items.AddRange(new object[] {
            this.comboItemStatusAny,
            this.comboItemStatusFound,
            this.comboItemStatusNotFound,
            this.comboItemStatusNeedsMaintenance,
            this.comboItemStatusNotAttempted,
            this.comboItemStatusNotFoundAndNotAttempted});
            resources.ApplyResources(this.comboBoxStatus, "comboBoxStatus");
            this.comboBoxStatus.Name = "comboBoxStatus";
            // 
            // comboItemStatusAny
            // 
            resources.ApplyResources(this.comboItemStatusAny, "comboItemStatusAny");
            // 
            // comboItemStatusFound
            // 
            resources.ApplyResources(this.comboItemStatusFound, "comboItemStatusFound");
            // 
            // comboItemStatusNotFound
            // 
            resources.ApplyResources(this.comboItemStatusNotFound, "comboItemStatusNotFound");
            // 
            // comboItemStatusNeedsMaintenance
            // 
            resources.ApplyResources(this.comboItemStatusNeedsMaintenance, "comboItemStatusNeedsMaintenance");
            // 
            // comboItemStatusNotAttempted
            // 
            resources.ApplyResources(this.comboItemStatusNotAttempted, "comboItemStatusNotAttempted");
            // 
            // comboItemStatusNotFoundAndNotAttempted
            // 
            resources.ApplyResources(this.comboItemStatusNotFoundAndNotAttempted, "comboItemStatusNotFoundAndNotAttempted");
            // 
            // labelContaining
            // 
            resources.ApplyResources(this.labelContaining, "labelContaining");
            this.labelContaining.Name = "labelContaining";
            // 
            // textBoxContaining
            // 
            this.textBoxContaining.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxContaining, "textBoxContaining");
            this.textBoxContaining.Name = "textBoxContaining";
            // 
            // GeocacheParamsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxContaining);
            this.Controls.Add(this.labelContaining);
            this.Controls.Add(this.comboBoxStatus);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.comboBoxBags);
            this.Controls.Add(this.comboBoxTerrain);
            this.Controls.Add(this.labelBags);
            this.Controls.Add(this.labelTerrain);
            this.Controls.Add(this.comboBoxDifficulty);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.labelDiff);
            this.Controls.Add(this.labelType);
            this.Name = "GeocacheParamsControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevComponents.DotNetBar.LabelX labelType;
        private DevComponents.DotNetBar.LabelX labelDiff;
        private DevComponents.DotNetBar.LabelX labelTerrain;
        private DevComponents.DotNetBar.LabelX labelBags;
        private DevComponents.DotNetBar.LabelX labelStatus;
        private DevComponents.DotNetBar.LabelX labelContaining;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxContaining;
        private DevComponents.Editors.ComboItem comboItemBagsYes;
        private DevComponents.Editors.ComboItem comboItemBagsNo;
        private DevComponents.Editors.ComboItem comboItemTypeAny;
        private DevComponents.Editors.ComboItem comboItemDiffEasy;
        private DevComponents.Editors.ComboItem comboItemDiffMid;
        private DevComponents.Editors.ComboItem comboItemDiffHigh;
        private DevComponents.Editors.ComboItem comboItemTerrainEasy;
        private DevComponents.Editors.ComboItem comboItemTerrainMid;
        private DevComponents.Editors.ComboItem comboItemTerrainHigh;
        private DevComponents.Editors.ComboItem comboItemDiffAny;
        private DevComponents.Editors.ComboItem comboItemTerrainAny;
        private DevComponents.Editors.ComboItem comboItemBagsAny;
        private DevComponents.Editors.ComboItem comboItemStatusAny;
        private DevComponents.Editors.ComboItem comboItemStatusNotFound;
        private DevComponents.Editors.ComboItem comboItemStatusFound;
        private MapSend.CommonControls.ComboBoxExFixed comboBoxType;
        private MapSend.CommonControls.ComboBoxExFixed comboBoxDifficulty;
        private MapSend.CommonControls.ComboBoxExFixed comboBoxTerrain;
        private MapSend.CommonControls.ComboBoxExFixed comboBoxBags;
        private MapSend.CommonControls.ComboBoxExFixed comboBoxStatus;
        private DevComponents.Editors.ComboItem comboItemStatusNeedsMaintenance;
        private DevComponents.Editors.ComboItem comboItemStatusNotAttempted;
        private DevComponents.Editors.ComboItem comboItemStatusNotFoundAndNotAttempted;
    }
}
