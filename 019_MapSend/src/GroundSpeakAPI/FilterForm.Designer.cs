namespace MapSend.GroundSpeakAPI
{
    partial class FilterForm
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
            this.labelName = new DevComponents.DotNetBar.LabelX();
            this.textBoxName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.radioButtonWeb = new System.Windows.Forms.RadioButton();
            this.radioButtonLocal = new System.Windows.Forms.RadioButton();
            this.labelRadius = new DevComponents.DotNetBar.LabelX();
            this.numericRadius = new System.Windows.Forms.NumericUpDown();
            this.labelMaxCount = new DevComponents.DotNetBar.LabelX();
            this.numericMaxCount = new System.Windows.Forms.NumericUpDown();
            this.labelTypes = new DevComponents.DotNetBar.LabelX();
            this.checkedListTypes = new System.Windows.Forms.CheckedListBox();
            this.labelSizes = new DevComponents.DotNetBar.LabelX();
            this.checkedListSizes = new System.Windows.Forms.CheckedListBox();
            this.labelDifficulty = new DevComponents.DotNetBar.LabelX();
            this.numericDifficultyMin = new System.Windows.Forms.NumericUpDown();
            this.numericDifficultyMax = new System.Windows.Forms.NumericUpDown();
            this.labelTerrain = new DevComponents.DotNetBar.LabelX();
            this.numericTerrainMin = new System.Windows.Forms.NumericUpDown();
            this.numericTerrainMax = new System.Windows.Forms.NumericUpDown();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.numericRadius)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMaxCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericDifficultyMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericDifficultyMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTerrainMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTerrainMax)).BeginInit();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(12, 14);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(82, 20);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(100, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(308, 20);
            this.textBoxName.TabIndex = 1;
            // 
            // radioButtonWeb
            // 
            this.radioButtonWeb.Checked = true;
            this.radioButtonWeb.Location = new System.Drawing.Point(12, 42);
            this.radioButtonWeb.Name = "radioButtonWeb";
            this.radioButtonWeb.Size = new System.Drawing.Size(396, 21);
            this.radioButtonWeb.TabIndex = 2;
            this.radioButtonWeb.TabStop = true;
            this.radioButtonWeb.Text = "Search the geocaching service";
            this.radioButtonWeb.UseVisualStyleBackColor = true;
            // 
            // radioButtonLocal
            // 
            this.radioButtonLocal.Location = new System.Drawing.Point(12, 65);
            this.radioButtonLocal.Name = "radioButtonLocal";
            this.radioButtonLocal.Size = new System.Drawing.Size(396, 21);
            this.radioButtonLocal.TabIndex = 3;
            this.radioButtonLocal.Text = "Search my geocaches";
            this.radioButtonLocal.UseVisualStyleBackColor = true;
            // 
            // labelRadius
            // 
            this.labelRadius.Location = new System.Drawing.Point(12, 98);
            this.labelRadius.Name = "labelRadius";
            this.labelRadius.Size = new System.Drawing.Size(280, 20);
            this.labelRadius.TabIndex = 4;
            this.labelRadius.Text = "Radius around the map centre, km:";
            // 
            // numericRadius
            // 
            this.numericRadius.Location = new System.Drawing.Point(300, 96);
            this.numericRadius.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.numericRadius.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericRadius.Name = "numericRadius";
            this.numericRadius.Size = new System.Drawing.Size(108, 20);
            this.numericRadius.TabIndex = 5;
            this.numericRadius.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // labelMaxCount
            // 
            this.labelMaxCount.Location = new System.Drawing.Point(12, 126);
            this.labelMaxCount.Name = "labelMaxCount";
            this.labelMaxCount.Size = new System.Drawing.Size(280, 20);
            this.labelMaxCount.TabIndex = 6;
            this.labelMaxCount.Text = "Most geocaches to find:";
            // 
            // numericMaxCount
            // 
            this.numericMaxCount.Location = new System.Drawing.Point(300, 124);
            this.numericMaxCount.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericMaxCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericMaxCount.Name = "numericMaxCount";
            this.numericMaxCount.Size = new System.Drawing.Size(108, 20);
            this.numericMaxCount.TabIndex = 7;
            this.numericMaxCount.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // labelTypes
            // 
            this.labelTypes.Location = new System.Drawing.Point(12, 156);
            this.labelTypes.Name = "labelTypes";
            this.labelTypes.Size = new System.Drawing.Size(200, 20);
            this.labelTypes.TabIndex = 8;
            this.labelTypes.Text = "Types:";
            // 
            // checkedListTypes
            // 
            this.checkedListTypes.CheckOnClick = true;
            this.checkedListTypes.Location = new System.Drawing.Point(12, 178);
            this.checkedListTypes.Name = "checkedListTypes";
            this.checkedListTypes.Size = new System.Drawing.Size(200, 184);
            this.checkedListTypes.TabIndex = 9;
            // 
            // labelSizes
            // 
            this.labelSizes.Location = new System.Drawing.Point(220, 156);
            this.labelSizes.Name = "labelSizes";
            this.labelSizes.Size = new System.Drawing.Size(188, 20);
            this.labelSizes.TabIndex = 10;
            this.labelSizes.Text = "Sizes:";
            // 
            // checkedListSizes
            // 
            this.checkedListSizes.CheckOnClick = true;
            this.checkedListSizes.Location = new System.Drawing.Point(220, 178);
            this.checkedListSizes.Name = "checkedListSizes";
            this.checkedListSizes.Size = new System.Drawing.Size(188, 100);
            this.checkedListSizes.TabIndex = 11;
            // 
            // labelDifficulty
            // 
            this.labelDifficulty.Location = new System.Drawing.Point(220, 290);
            this.labelDifficulty.Name = "labelDifficulty";
            this.labelDifficulty.Size = new System.Drawing.Size(76, 20);
            this.labelDifficulty.TabIndex = 12;
            this.labelDifficulty.Text = "Difficulty:";
            // 
            // numericDifficultyMin
            // 
            this.numericDifficultyMin.DecimalPlaces = 1;
            this.numericDifficultyMin.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numericDifficultyMin.Location = new System.Drawing.Point(300, 288);
            this.numericDifficultyMin.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericDifficultyMin.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericDifficultyMin.Name = "numericDifficultyMin";
            this.numericDifficultyMin.Size = new System.Drawing.Size(50, 20);
            this.numericDifficultyMin.TabIndex = 13;
            this.numericDifficultyMin.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericDifficultyMax
            // 
            this.numericDifficultyMax.DecimalPlaces = 1;
            this.numericDifficultyMax.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numericDifficultyMax.Location = new System.Drawing.Point(358, 288);
            this.numericDifficultyMax.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericDifficultyMax.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericDifficultyMax.Name = "numericDifficultyMax";
            this.numericDifficultyMax.Size = new System.Drawing.Size(50, 20);
            this.numericDifficultyMax.TabIndex = 14;
            this.numericDifficultyMax.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // labelTerrain
            // 
            this.labelTerrain.Location = new System.Drawing.Point(220, 320);
            this.labelTerrain.Name = "labelTerrain";
            this.labelTerrain.Size = new System.Drawing.Size(76, 20);
            this.labelTerrain.TabIndex = 15;
            this.labelTerrain.Text = "Terrain:";
            // 
            // numericTerrainMin
            // 
            this.numericTerrainMin.DecimalPlaces = 1;
            this.numericTerrainMin.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numericTerrainMin.Location = new System.Drawing.Point(300, 318);
            this.numericTerrainMin.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericTerrainMin.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericTerrainMin.Name = "numericTerrainMin";
            this.numericTerrainMin.Size = new System.Drawing.Size(50, 20);
            this.numericTerrainMin.TabIndex = 16;
            this.numericTerrainMin.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericTerrainMax
            // 
            this.numericTerrainMax.DecimalPlaces = 1;
            this.numericTerrainMax.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numericTerrainMax.Location = new System.Drawing.Point(358, 318);
            this.numericTerrainMax.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericTerrainMax.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericTerrainMax.Name = "numericTerrainMax";
            this.numericTerrainMax.Size = new System.Drawing.Size(50, 20);
            this.numericTerrainMax.TabIndex = 17;
            this.numericTerrainMax.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonOK.Location = new System.Drawing.Point(252, 374);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 18;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(333, 374);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 19;
            this.buttonCancel.Text = "Cancel";
            // 
            // FilterForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(420, 410);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.numericTerrainMax);
            this.Controls.Add(this.numericTerrainMin);
            this.Controls.Add(this.labelTerrain);
            this.Controls.Add(this.numericDifficultyMax);
            this.Controls.Add(this.numericDifficultyMin);
            this.Controls.Add(this.labelDifficulty);
            this.Controls.Add(this.checkedListSizes);
            this.Controls.Add(this.labelSizes);
            this.Controls.Add(this.checkedListTypes);
            this.Controls.Add(this.labelTypes);
            this.Controls.Add(this.numericMaxCount);
            this.Controls.Add(this.labelMaxCount);
            this.Controls.Add(this.numericRadius);
            this.Controls.Add(this.labelRadius);
            this.Controls.Add(this.radioButtonLocal);
            this.Controls.Add(this.radioButtonWeb);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.numericRadius)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMaxCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericDifficultyMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericDifficultyMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTerrainMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTerrainMax)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelName;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxName;
        private System.Windows.Forms.RadioButton radioButtonWeb;
        private System.Windows.Forms.RadioButton radioButtonLocal;
        private DevComponents.DotNetBar.LabelX labelRadius;
        private System.Windows.Forms.NumericUpDown numericRadius;
        private DevComponents.DotNetBar.LabelX labelMaxCount;
        private System.Windows.Forms.NumericUpDown numericMaxCount;
        private DevComponents.DotNetBar.LabelX labelTypes;
        private System.Windows.Forms.CheckedListBox checkedListTypes;
        private DevComponents.DotNetBar.LabelX labelSizes;
        private System.Windows.Forms.CheckedListBox checkedListSizes;
        private DevComponents.DotNetBar.LabelX labelDifficulty;
        private System.Windows.Forms.NumericUpDown numericDifficultyMin;
        private System.Windows.Forms.NumericUpDown numericDifficultyMax;
        private DevComponents.DotNetBar.LabelX labelTerrain;
        private System.Windows.Forms.NumericUpDown numericTerrainMin;
        private System.Windows.Forms.NumericUpDown numericTerrainMax;
        private DevComponents.DotNetBar.ButtonX buttonOK;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
    }
}
