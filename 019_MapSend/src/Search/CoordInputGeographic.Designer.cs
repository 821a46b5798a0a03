namespace MapSend.Search
{
    partial class CoordInputGeographic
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CoordInputGeographic));
            this.labelX9 = new DevComponents.DotNetBar.LabelX();
            this.labelLonSec = new DevComponents.DotNetBar.LabelX();
            this.numericLongSec = new System.Windows.Forms.NumericUpDown();
            this.labelLonMin = new DevComponents.DotNetBar.LabelX();
            this.numericLongMin = new System.Windows.Forms.NumericUpDown();
            this.labelLonDeg = new DevComponents.DotNetBar.LabelX();
            this.numericLongDeg = new System.Windows.Forms.NumericUpDown();
            this.comboBoxLong = new MapSend.CommonControls.ComboBoxExFixed();
            this.comboItemW = new DevComponents.Editors.ComboItem();
            this.comboItemE = new DevComponents.Editors.ComboItem();
            this.labelLatSec = new DevComponents.DotNetBar.LabelX();
            this.numericLatSec = new System.Windows.Forms.NumericUpDown();
            this.labelLatMin = new DevComponents.DotNetBar.LabelX();
            this.numericLatMin = new System.Windows.Forms.NumericUpDown();
            this.labelLatDeg = new DevComponents.DotNetBar.LabelX();
            this.numericLatDeg = new System.Windows.Forms.NumericUpDown();
            this.comboBoxLat = new MapSend.CommonControls.ComboBoxExFixed();
            this.comboItemN = new DevComponents.Editors.ComboItem();
            this.comboItemS = new DevComponents.Editors.ComboItem();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.radioButtonDegMinSec = new MapSend.CommonControls.RadioButtonFixed();
            this.radioButtonDecimalDeg = new MapSend.CommonControls.RadioButtonFixed();
            this.radioButtonDegMin = new MapSend.CommonControls.RadioButtonFixed();
            ((System.ComponentModel.ISupportInitialize)(this.numericLongSec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLongMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLongDeg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLatSec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLatMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLatDeg)).BeginInit();
            this.SuspendLayout();
            // 
            // labelX9
            // 
            this.labelX9.BorderSide = DevComponents.DotNetBar.eBorderSide.Top;
            this.labelX9.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            resources.ApplyResources(this.labelX9, "labelX9");
            this.labelX9.Name = "labelX9";
            // 
            // labelLonSec
            // 
            resources.ApplyResources(this.labelLonSec, "labelLonSec");
            this.labelLonSec.Name = "labelLonSec";
            // 
            // numericLongSec
            // 
            resources.ApplyResources(this.numericLongSec, "numericLongSec");
            this.numericLongSec.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numericLongSec.Name = "numericLongSec";
            this.numericLongSec.Enter += new System.EventHandler(this.numericLongSec_Enter);
            this.numericLongSec.Leave += new System.EventHandler(this.numericLongSec_Leave);
            // 
            // labelLonMin
            // 
            resources.ApplyResources(this.labelLonMin, "labelLonMin");
            this.labelLonMin.Name = "labelLonMin";
            // 
            // numericLongMin
            // 
            resources.ApplyResources(this.numericLongMin, "numericLongMin");
            this.numericLongMin.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numericLongMin.Name = "numericLongMin";
            this.numericLongMin.Enter += new System.EventHandler(this.numericLongMin_Enter);
            this.numericLongMin.Leave += new System.EventHandler(this.numericLongMin_Leave);
            // 
            // labelLonDeg
            // 
            resources.ApplyResources(this.labelLonDeg, "labelLonDeg");
            this.labelLonDeg.Name = "labelLonDeg";
            // 
            // numericLongDeg
            // 
            resources.ApplyResources(this.numericLongDeg, "numericLongDeg");
            this.numericLongDeg.Maximum = new decimal(new int[] {
            179,
            0,
            0,
            0});
            this.numericLongDeg.Name = "numericLongDeg";
            this.numericLongDeg.Enter += new System.EventHandler(this.numericLongDeg_Enter);
            this.numericLongDeg.Leave += new System.EventHandler(this.numericLongDeg_Leave);
            // 
            // comboBoxLong
            // 
            this.comboBoxLong.DisplayMember = "Text";
            this.comboBoxLong.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxLong.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLong.FormattingEnabled = true;
            this.comboBoxLong.Items.AddRange(new object[] {
            this.comboItemW,
            this.comboItemE});
            resources.ApplyResources(this.comboBoxLong, "comboBoxLong");
            this.comboBoxLong.Name = "comboBoxLong";
            this.comboBoxLong.Leave += new System.EventHandler(this.comboBoxLong_Leave);
            // 
            // comboItemW
            // 
            resources.ApplyResources(this.comboItemW, "comboItemW");
            // 
            // comboItemE
            // 
            resources.ApplyResources(this.comboItemE, "comboItemE");
            // 
            // labelLatSec
            // 
            resources.ApplyResources(this.labelLatSec, "labelLatSec");
            this.labelLatSec.Name = "labelLatSec";
            // 
            // numericLatSec
            // 
            resources.ApplyResources(this.numericLatSec, "numericLatSec");
            this.numericLatSec.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numericLatSec.Name = "numericLatSec";
            this.numericLatSec.Enter += new System.EventHandler(this.numericLatSec_Enter);
            this.numericLatSec.Leave += new System.EventHandler(this.numericLatSec_Leave);
            // 
            // labelLatMin
            // 
            resources.ApplyResources(this.labelLatMin, "labelLatMin");
            this.labelLatMin.Name = "labelLatMin";
            // 
            // numericLatMin
            // 
            resources.ApplyResources(this.numericLatMin, "numericLatMin");
            this.numericLatMin.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numericLatMin.Name = "numericLatMin";
            this.numericLatMin.Enter += new System.EventHandler(this.numericLatMin_Enter);
            this.numericLatMin.Leave += new System.EventHandler(this.numericLatMin_Leave);
            // 
            // labelLatDeg
            // 
            resources.ApplyResources(this.labelLatDeg, "labelLatDeg");
            this.labelLatDeg.Name = "labelLatDeg";
            // 
            // numericLatDeg
            // 
            resources.ApplyResources(this.numericLatDeg, "numericLatDeg");
            this.numericLatDeg.Maximum = new decimal(new int[] {
            89,
            0,
            0,
            0});
            this.numericLatDeg.Name = "numericLatDeg";
            this.numericLatDeg.Enter += new System.EventHandler(this.numericLatDeg_Enter);
            this.numericLatDeg.Leave += new System.EventHandler(this.numericLatDeg_Leave);
            // 
            // comboBoxLat
            // 
            this.comboBoxLat.DisplayMember = "Text";
            this.comboBoxLat.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxLat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLat.FormattingEnabled = true;
            this.comboBoxLat.Items.AddRange(new object[] {
            this.comboItemN,
            this.comboItemS});
            resources.ApplyResources(this.comboBoxLat, "comboBoxLat");
            this.comboBoxLat.Name = "comboBoxLat";
            this.comboBoxLat.Leave += new System.EventHandler(this.comboBoxLat_Leave);
            // 
            // comboItemN
            // 
            resources.ApplyResources(this.comboItemN, "comboItemN");
            // 
            // comboItemS
            // 
            resources.ApplyResources(this.comboItemS, "comboItemS");
            // 
            // labelX2
            // 
            resources.ApplyResources(this.labelX2, "labelX2");
            this.labelX2.Name = "labelX2";
            this.labelX2.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelX1
            // 
            resources.ApplyResources(this.labelX1, "labelX1");
            this.labelX1.Name = "labelX1";
            this.labelX1.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // radioButtonDegMinSec
            // 
            resources.ApplyResources(this.radioButtonDegMinSec, "radioButtonDegMinSec");
            this.radioButtonDegMinSec.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonDegMinSec.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.radioButtonDegMinSec.Name = "radioButtonDegMinSec";
            this.radioButtonDegMinSec.CheckedChanged += new System.EventHandler(this.radioButtonDegMinSec_CheckedChanged);
            // 
            // radioButtonDecimalDeg
            // 
            resources.ApplyResources(this.radioButtonDecimalDeg, "radioButtonDecimalDeg");
            this.radioButtonDecimalDeg.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonDecimalDeg.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.radioButtonDecimalDeg.Name = "radioButtonDecimalDeg";
            this.radioButtonDecimalDeg.CheckedChanged += new System.EventHandler(this.radioButtonDecimalDeg_CheckedChanged);
            // 
            // radioButtonDegMin
            // 
            resources.ApplyResources(this.radioButtonDegMin, "radioButtonDegMin");
            this.radioButtonDegMin.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonDegMin.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.radioButtonDegMin.Name = "radioButtonDegMin";
            this.radioButtonDegMin.CheckedChanged += new System.EventHandler(this.radioButtonDegMin_CheckedChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.radioButtonDegMinSec);
            this.Controls.Add(this.radioButtonDecimalDeg);
            this.Controls.Add(this.radioButtonDegMin);
            this.Controls.Add(this.labelX9);
            this.Controls.Add(this.labelLonSec);
            this.Controls.Add(this.numericLongSec);
            this.Controls.Add(this.labelLonMin);
            this.Controls.Add(this.numericLongMin);
            this.Controls.Add(this.labelLonDeg);
            this.Controls.Add(this.numericLongDeg);
            this.Controls.Add(this.comboBoxLong);
            this.Controls.Add(this.labelLatSec);
            this.Controls.Add(this.numericLatSec);
            this.Controls.Add(this.labelLatMin);
            this.Controls.Add(this.numericLatMin);
            this.Controls.Add(this.labelLatDeg);
            this.Controls.Add(this.numericLatDeg);
            this.Controls.Add(this.comboBoxLat);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.labelX1);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "CoordInputGeographic";
            ((System.ComponentModel.ISupportInitialize)(this.numericLongSec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLongMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLongDeg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLatSec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLatMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLatDeg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelX9;
        private DevComponents.DotNetBar.LabelX labelLonSec;
        private System.Windows.Forms.NumericUpDown numericLongSec;
        private DevComponents.DotNetBar.LabelX labelLonMin;
        private System.Windows.Forms.NumericUpDown numericLongMin;
        private DevComponents.DotNetBar.LabelX labelLonDeg;
        private System.Windows.Forms.NumericUpDown numericLongDeg;
        private MapSend.CommonControls.ComboBoxExFixed comboBoxLong;
        private DevComponents.Editors.ComboItem comboItemW;
        private DevComponents.Editors.ComboItem comboItemE;
        private DevComponents.DotNetBar.LabelX labelLatSec;
        private System.Windows.Forms.NumericUpDown numericLatSec;
        private DevComponents.DotNetBar.LabelX labelLatMin;
        private System.Windows.Forms.NumericUpDown numericLatMin;
        private DevComponents.DotNetBar.LabelX labelLatDeg;
        private System.Windows.Forms.NumericUpDown numericLatDeg;
        private MapSend.CommonControls.ComboBoxExFixed comboBoxLat;
        private DevComponents.Editors.ComboItem comboItemN;
        private DevComponents.Editors.ComboItem comboItemS;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.LabelX labelX1;
        private MapSend.CommonControls.RadioButtonFixed radioButtonDegMinSec;
        private MapSend.CommonControls.RadioButtonFixed radioButtonDecimalDeg;
        private MapSend.CommonControls.RadioButtonFixed radioButtonDegMin;
    }
}
