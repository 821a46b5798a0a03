namespace MapSend
{
    partial class CreateCoordinateSystem
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateCoordinateSystem));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.comboBoxExFixedProjection = new MapSend.CommonControls.ComboBoxExFixed();
            this.buttonCreate = new DevComponents.DotNetBar.ButtonX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.comboBoxExFixedDatum = new MapSend.CommonControls.ComboBoxExFixed();
            this.labelDatum = new DevComponents.DotNetBar.LabelX();
            this.labelProjection = new DevComponents.DotNetBar.LabelX();
            this.dataGridViewXParameters = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.dataGridViewTextBoxColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelParameters = new DevComponents.DotNetBar.LabelX();
            this.labelXName = new DevComponents.DotNetBar.LabelX();
            this.textBoxCSName = new DevComponents.DotNetBar.Controls.TextBoxX();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewXParameters)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxExFixedProjection
            // 
            this.comboBoxExFixedProjection.DisplayMember = "Text";
            this.comboBoxExFixedProjection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxExFixedProjection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExFixedProjection.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxExFixedProjection, "comboBoxExFixedProjection");
            this.comboBoxExFixedProjection.Name = "comboBoxExFixedProjection";
            this.comboBoxExFixedProjection.SelectedIndexChanged += new System.EventHandler(this.comboBoxExFixedProjection_SelectedIndexChanged);
            // 
            // buttonCreate
            // 
            this.buttonCreate.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCreate.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.buttonCreate, "buttonCreate");
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // comboBoxExFixedDatum
            // 
            this.comboBoxExFixedDatum.DisplayMember = "Text";
            this.comboBoxExFixedDatum.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxExFixedDatum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExFixedDatum.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxExFixedDatum, "comboBoxExFixedDatum");
            this.comboBoxExFixedDatum.Name = "comboBoxExFixedDatum";
            // 
            // labelDatum
            // 
            resources.ApplyResources(this.labelDatum, "labelDatum");
            this.labelDatum.Name = "labelDatum";
            // 
            // labelProjection
            // 
            resources.ApplyResources(this.labelProjection, "labelProjection");
            this.labelProjection.Name = "labelProjection";
            // 
            // dataGridViewXParameters
            // 
            this.dataGridViewXParameters.AllowUserToAddRows = false;
            this.dataGridViewXParameters.AllowUserToDeleteRows = false;
            this.dataGridViewXParameters.AllowUserToResizeRows = false;
            this.dataGridViewXParameters.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridViewXParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewXParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumnName,
            this.dataGridViewImageColumnValue});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewXParameters.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewXParameters.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dataGridViewXParameters.HighlightSelectedColumnHeaders = false;
            resources.ApplyResources(this.dataGridViewXParameters, "dataGridViewXParameters");
            this.dataGridViewXParameters.MultiSelect = false;
            this.dataGridViewXParameters.Name = "dataGridViewXParameters";
            this.dataGridViewXParameters.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewXParameters.RowHeadersVisible = false;
            this.dataGridViewXParameters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewXParameters.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewXParameters_CellValidating);
            this.dataGridViewXParameters.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewXParameters_CellEndEdit);
            // 
            // dataGridViewTextBoxColumnName
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumnName, "dataGridViewTextBoxColumnName");
            this.dataGridViewTextBoxColumnName.Name = "dataGridViewTextBoxColumnName";
            this.dataGridViewTextBoxColumnName.ReadOnly = true;
            this.dataGridViewTextBoxColumnName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewImageColumnValue
            // 
            resources.ApplyResources(this.dataGridViewImageColumnValue, "dataGridViewImageColumnValue");
            this.dataGridViewImageColumnValue.Name = "dataGridViewImageColumnValue";
            this.dataGridViewImageColumnValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumnValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // labelParameters
            // 
            resources.ApplyResources(this.labelParameters, "labelParameters");
            this.labelParameters.Name = "labelParameters";
            // 
            // labelXName
            // 
            resources.ApplyResources(this.labelXName, "labelXName");
            this.labelXName.Name = "labelXName";
            // 
            // textBoxCSName
            // 
            // 
            // 
            // 
            this.textBoxCSName.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.textBoxCSName, "textBoxCSName");
            this.textBoxCSName.Name = "textBoxCSName";
            // 
            // CreateCoordinateSystem
            // 
            this.AcceptButton = this.buttonCreate;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxCSName);
            this.Controls.Add(this.labelXName);
            this.Controls.Add(this.labelParameters);
            this.Controls.Add(this.dataGridViewXParameters);
            this.Controls.Add(this.labelProjection);
            this.Controls.Add(this.labelDatum);
            this.Controls.Add(this.comboBoxExFixedDatum);
            this.Controls.Add(this.buttonCreate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.comboBoxExFixedProjection);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateCoordinateSystem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewXParameters)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private MapSend.CommonControls.ComboBoxExFixed comboBoxExFixedProjection;
        private DevComponents.DotNetBar.ButtonX buttonCreate;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
        private MapSend.CommonControls.ComboBoxExFixed comboBoxExFixedDatum;
        private DevComponents.DotNetBar.LabelX labelDatum;
        private DevComponents.DotNetBar.LabelX labelProjection;
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewXParameters;
        private DevComponents.DotNetBar.LabelX labelParameters;
        private DevComponents.DotNetBar.LabelX labelXName;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxCSName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewImageColumnValue;
    }
}
