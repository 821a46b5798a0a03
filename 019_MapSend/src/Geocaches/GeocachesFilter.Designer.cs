namespace MapSend.Geocaches
{
    partial class GeocachesFilter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
				components.Dispose( );
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent( )
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeocachesFilter));
			this.comboBoxStatus = new MapSend.CommonControls.ComboBoxExFixed();
			this.comboItemStatusAny = new DevComponents.Editors.ComboItem();
			this.comboItemStatusFound = new DevComponents.Editors.ComboItem();
			this.comboItemStatusNotFound = new DevComponents.Editors.ComboItem();
			this.comboItemStatusNeedsMaintenance = new DevComponents.Editors.ComboItem();
			this.comboItemStatusNotAttempted = new DevComponents.Editors.ComboItem();
			this.comboItemStatusNotFoundAndNotAttempted = new DevComponents.Editors.ComboItem();
			this.labelStatus = new DevComponents.DotNetBar.LabelX();
			this.comboBoxBugs = new MapSend.CommonControls.ComboBoxExFixed();
			this.comboItemBagsAny = new DevComponents.Editors.ComboItem();
			this.comboItemBagsYes = new DevComponents.Editors.ComboItem();
			this.comboItemBagsNo = new DevComponents.Editors.ComboItem();
			this.comboBoxTerrain = new MapSend.CommonControls.ComboBoxExFixed();
			this.comboItemTerrainAny = new DevComponents.Editors.ComboItem();
			this.comboItemTerrainEasy = new DevComponents.Editors.ComboItem();
			this.comboItemTerrainMid = new DevComponents.Editors.ComboItem();
			this.comboItemTerrainHigh = new DevComponents.Editors.ComboItem();
			this.labelBags = new DevComponents.DotNetBar.LabelX();
			this.labelTerrain = new DevComponents.DotNetBar.LabelX();
			this.comboBoxDifficulty = new MapSend.CommonControls.ComboBoxExFixed();
			this.comboItemDiffAny = new DevComponents.Editors.ComboItem();
			this.comboItemDiffEasy = new DevComponents.Editors.ComboItem();
			this.comboItemDiffMid = new DevComponents.Editors.ComboItem();
			this.comboItemDiffHigh = new DevComponents.Editors.ComboItem();
			this.comboBoxType = new MapSend.CommonControls.ComboBoxExFixed();
			this.comboItemTypeAny = new DevComponents.Editors.ComboItem();
			this.labelDiff = new DevComponents.DotNetBar.LabelX();
			this.labelType = new DevComponents.DotNetBar.LabelX();
			this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
			this.buttonApply = new DevComponents.DotNetBar.ButtonX();
			this.textBoxCountry = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.labelX1 = new DevComponents.DotNetBar.LabelX();
			this.labelX2 = new DevComponents.DotNetBar.LabelX();
			this.textBoxState = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.labelDistUnits = new DevComponents.DotNetBar.LabelX();
			this.buttonBrowse = new DevComponents.DotNetBar.ButtonX();
			this.checkBoxMoveToFolder = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.textBoxFolder = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelX3 = new DevComponents.DotNetBar.LabelX();
			this.comboBoxContSize = new MapSend.CommonControls.ComboBoxExFixed();
			this.comboItemContSzAny = new DevComponents.Editors.ComboItem();
			this.labelDistance = new DevComponents.DotNetBar.LabelX();
			this.dateTimePickerCreatedAfter = new System.Windows.Forms.DateTimePicker();
			this.textBoxDistance = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.labelX4 = new DevComponents.DotNetBar.LabelX();
			this.textBoxContaining = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.labelContaining = new DevComponents.DotNetBar.LabelX();
			this.checkBoxAvailOnly = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxStatus
			// 
			this.comboBoxStatus.DisplayMember = "Text";
			this.comboBoxStatus.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStatus.DropDownWidth = 154;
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
			// labelStatus
			// 
			resources.ApplyResources(this.labelStatus, "labelStatus");
			this.labelStatus.Name = "labelStatus";
			// 
			// comboBoxBugs
			// 
			this.comboBoxBugs.DisplayMember = "Text";
			this.comboBoxBugs.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxBugs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBugs.FormattingEnabled = true;
			this.comboBoxBugs.Items.AddRange(new object[] {
            this.comboItemBagsAny,
            this.comboItemBagsYes,
            this.comboItemBagsNo});
			resources.ApplyResources(this.comboBoxBugs, "comboBoxBugs");
			this.comboBoxBugs.Name = "comboBoxBugs";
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
			// labelBags
			// 
			resources.ApplyResources(this.labelBags, "labelBags");
			this.labelBags.Name = "labelBags";
			// 
			// labelTerrain
			// 
			resources.ApplyResources(this.labelTerrain, "labelTerrain");
			this.labelTerrain.Name = "labelTerrain";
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
			// labelDiff
			// 
			resources.ApplyResources(this.labelDiff, "labelDiff");
			this.labelDiff.Name = "labelDiff";
			// 
			// labelType
			// 
			resources.ApplyResources(this.labelType, "labelType");
			this.labelType.Name = "labelType";
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonApply
			// 
			this.buttonApply.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonApply, "buttonApply");
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// textBoxCountry
			// 
			// 
			// 
			// 
			this.textBoxCountry.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxCountry, "textBoxCountry");
			this.textBoxCountry.Name = "textBoxCountry";
			// 
			// labelX1
			// 
			resources.ApplyResources(this.labelX1, "labelX1");
			this.labelX1.Name = "labelX1";
			// 
			// labelX2
			// 
			resources.ApplyResources(this.labelX2, "labelX2");
			this.labelX2.Name = "labelX2";
			// 
			// textBoxState
			// 
			// 
			// 
			// 
			this.textBoxState.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxState, "textBoxState");
			this.textBoxState.Name = "textBoxState";
			// 
			// labelDistUnits
			// 
			resources.ApplyResources(this.labelDistUnits, "labelDistUnits");
			this.labelDistUnits.Name = "labelDistUnits";
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// checkBoxMoveToFolder
			// 
			resources.ApplyResources(this.checkBoxMoveToFolder, "checkBoxMoveToFolder");
			this.checkBoxMoveToFolder.Name = "checkBoxMoveToFolder";
			this.checkBoxMoveToFolder.CheckedChanged += new System.EventHandler(this.checkBoxMoveToFolder_CheckedChanged);
			// 
			// textBoxFolder
			// 
			// 
			// 
			// 
			this.textBoxFolder.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxFolder, "textBoxFolder");
			this.textBoxFolder.Name = "textBoxFolder";
			this.textBoxFolder.ReadOnly = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBoxMoveToFolder);
			this.groupBox1.Controls.Add(this.textBoxFolder);
			this.groupBox1.Controls.Add(this.buttonBrowse);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// labelX3
			// 
			resources.ApplyResources(this.labelX3, "labelX3");
			this.labelX3.Name = "labelX3";
			// 
			// comboBoxContSize
			// 
			this.comboBoxContSize.DisplayMember = "Text";
			this.comboBoxContSize.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxContSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxContSize.FormattingEnabled = true;
			this.comboBoxContSize.Items.AddRange(new object[] {
            this.comboItemContSzAny});
			resources.ApplyResources(this.comboBoxContSize, "comboBoxContSize");
			this.comboBoxContSize.Name = "comboBoxContSize";
			// 
			// comboItemContSzAny
			// 
			resources.ApplyResources(this.comboItemContSzAny, "comboItemContSzAny");
			// 
			// labelDistance
			// 
			resources.ApplyResources(this.labelDistance, "labelDistance");
			this.labelDistance.Name = "labelDistance";
			// 
			// dateTimePickerCreatedAfter
			// 
			this.dateTimePickerCreatedAfter.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			resources.ApplyResources(this.dateTimePickerCreatedAfter, "dateTimePickerCreatedAfter");
			this.dateTimePickerCreatedAfter.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.dateTimePickerCreatedAfter.Name = "dateTimePickerCreatedAfter";
			this.dateTimePickerCreatedAfter.Value = new System.DateTime(2000, 1, 1, 17, 40, 0, 0);
			// 
			// textBoxDistance
			// 
			// 
			// 
			// 
			this.textBoxDistance.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxDistance, "textBoxDistance");
			this.textBoxDistance.Name = "textBoxDistance";
			// 
			// labelX4
			// 
			resources.ApplyResources(this.labelX4, "labelX4");
			this.labelX4.Name = "labelX4";
			// 
			// textBoxContaining
			// 
			// 
			// 
			// 
			this.textBoxContaining.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxContaining, "textBoxContaining");
			this.textBoxContaining.Name = "textBoxContaining";
			// 
			// labelContaining
			// 
			resources.ApplyResources(this.labelContaining, "labelContaining");
			this.labelContaining.Name = "labelContaining";
			// 
			// checkBoxAvailOnly
			// 
			resources.ApplyResources(this.checkBoxAvailOnly, "checkBoxAvailOnly");
			this.checkBoxAvailOnly.Name = "checkBoxAvailOnly";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.checkBoxAvailOnly);
			this.groupBox2.Controls.Add(this.labelContaining);
			this.groupBox2.Controls.Add(this.labelDistUnits);
			this.groupBox2.Controls.Add(this.textBoxContaining);
			this.groupBox2.Controls.Add(this.labelX2);
			this.groupBox2.Controls.Add(this.labelX4);
			this.groupBox2.Controls.Add(this.textBoxState);
			this.groupBox2.Controls.Add(this.textBoxDistance);
			this.groupBox2.Controls.Add(this.labelX1);
			this.groupBox2.Controls.Add(this.dateTimePickerCreatedAfter);
			this.groupBox2.Controls.Add(this.textBoxCountry);
			this.groupBox2.Controls.Add(this.labelDistance);
			this.groupBox2.Controls.Add(this.comboBoxContSize);
			this.groupBox2.Controls.Add(this.labelX3);
			this.groupBox2.Controls.Add(this.comboBoxStatus);
			this.groupBox2.Controls.Add(this.labelType);
			this.groupBox2.Controls.Add(this.labelStatus);
			this.groupBox2.Controls.Add(this.labelDiff);
			this.groupBox2.Controls.Add(this.comboBoxBugs);
			this.groupBox2.Controls.Add(this.comboBoxType);
			this.groupBox2.Controls.Add(this.comboBoxTerrain);
			this.groupBox2.Controls.Add(this.comboBoxDifficulty);
			this.groupBox2.Controls.Add(this.labelBags);
			this.groupBox2.Controls.Add(this.labelTerrain);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// GeocachesFilter
			// 
			this.AcceptButton = this.buttonApply;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonApply);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GeocachesFilter";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GeocachesFilter_FormClosing);
			this.Load += new System.EventHandler(this.GeocachesFilter_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private DevComponents.Editors.ComboItem comboItemStatusAny;
        private DevComponents.Editors.ComboItem comboItemStatusNotFound;
        private DevComponents.Editors.ComboItem comboItemStatusFound;
        private DevComponents.DotNetBar.LabelX labelStatus;
        private DevComponents.Editors.ComboItem comboItemBagsAny;
        private DevComponents.Editors.ComboItem comboItemBagsYes;
        private DevComponents.Editors.ComboItem comboItemBagsNo;
        private DevComponents.Editors.ComboItem comboItemTerrainAny;
        private DevComponents.Editors.ComboItem comboItemTerrainEasy;
        private DevComponents.Editors.ComboItem comboItemTerrainMid;
        private DevComponents.Editors.ComboItem comboItemTerrainHigh;
        private DevComponents.DotNetBar.LabelX labelBags;
        private DevComponents.DotNetBar.LabelX labelTerrain;
        private DevComponents.DotNetBar.LabelX labelDiff;
        private DevComponents.DotNetBar.LabelX labelType;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
        private DevComponents.DotNetBar.ButtonX buttonApply;
        private CommonControls.ComboBoxExFixed comboBoxStatus;
        private CommonControls.ComboBoxExFixed comboBoxBugs;
        private CommonControls.ComboBoxExFixed comboBoxTerrain;
        private CommonControls.ComboBoxExFixed comboBoxDifficulty;
        private CommonControls.ComboBoxExFixed comboBoxType;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxCountry;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxState;
        private DevComponents.Editors.ComboItem comboItemStatusNotAttempted;
        private DevComponents.Editors.ComboItem comboItemStatusNotFoundAndNotAttempted;
        private DevComponents.Editors.ComboItem comboItemStatusNeedsMaintenance;
        private DevComponents.DotNetBar.LabelX labelDistUnits;
        private DevComponents.DotNetBar.ButtonX buttonBrowse;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxMoveToFolder;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxFolder;
        private System.Windows.Forms.GroupBox groupBox1;
        private DevComponents.DotNetBar.LabelX labelX3;
        private CommonControls.ComboBoxExFixed comboBoxContSize;
        private DevComponents.Editors.ComboItem comboItemContSzAny;
        private DevComponents.Editors.ComboItem comboItemDiffAny;
        private DevComponents.Editors.ComboItem comboItemDiffEasy;
        private DevComponents.Editors.ComboItem comboItemDiffMid;
        private DevComponents.Editors.ComboItem comboItemDiffHigh;
        private DevComponents.Editors.ComboItem comboItemTypeAny;
        private DevComponents.DotNetBar.LabelX labelDistance;
        private System.Windows.Forms.DateTimePicker dateTimePickerCreatedAfter;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxDistance;
        private DevComponents.DotNetBar.LabelX labelX4;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxContaining;
        private DevComponents.DotNetBar.LabelX labelContaining;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxAvailOnly;
        private System.Windows.Forms.GroupBox groupBox2;
    }
}
