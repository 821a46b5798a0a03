/*
 * Edits a track's speed colour legend and two GPS-side settings, the track colour and a display
 * flag. Each grid row holds a speed threshold and a colour. The exact threshold in km/h sits in
 * the Tag of the row's first cell and is shown rounded in the current unit. The Color sits in the
 * Tag of the second cell. The grid's last row is its empty new-row entry and is never saved. The
 * constructor fills the grid from the legend's SpeedInfo and builds the GPS panel. Cell edit
 * events convert, validate and re-sort thresholds, and Save rebuilds SpeedInfo from the rows and
 * writes the flag and colour back to the track.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Msp = MapSend;
using MapEngine;
using MapSend;
using UserObjectsBase;

namespace MapSend.Tracks
{
	/// <summary>
	/// Dialog for editing the speed color legend of a track.
	/// </summary>
	public class TrackLegend : DevComponents.DotNetBar.Office2007Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        private ButtonX buttonClose;
        private ButtonX buttonSave;
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewXSpeed;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxXDisplayOnGPS;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.ButtonX buttonXColorOnGPS;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn2;
        private DevComponents.DotNetBar.LabelX labelX2;

        /// <summary>
        /// Used only after saving, to refresh the displayed user data.
        /// </summary>
        MapSendContext mapsendContext;
        /// <summary>
        /// The legend belongs to the track, and dataInfo is its SpeedInfo, read once by
        /// InitializeTable to fill the grid.
        /// </summary>
        UserObjectsBase.TrackLegend legendInfo;
		UserObjectsBase.TrackLegend.DataInfo dataInfo;
        Track track;

        /// <summary>
        /// Static, so one dialog and its custom colour table are shared by every instance of this
        /// form.
        /// </summary>
        static private ColorDialog colorDlg;
        /// <summary>
        /// Track colour in GPS byte order, with red in the low byte. Int32.MinValue means no colour
        /// is set and is drawn as black. It is edited here and copied to the track only by Save.
        /// </summary>
        int trackColor;
        bool defaultTrackFlags;
        /// <summary>
        /// Set by MouseDown and read by MouseClick. It is true only when the press landed on the
        /// colour cell that was already current, so selecting a swatch and opening the dialog take
        /// separate clicks.
        /// </summary>
        bool showColorDlg = false;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrackLegend));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.buttonSave = new DevComponents.DotNetBar.ButtonX();
            this.dataGridViewXSpeed = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.checkBoxXDisplayOnGPS = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.groupPanel1 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.groupPanel2 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.buttonXColorOnGPS = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewXSpeed)).BeginInit();
            this.groupPanel1.SuspendLayout();
            this.groupPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // dataGridViewXSpeed
            // 
            this.dataGridViewXSpeed.AllowUserToDeleteRows = false;
            this.dataGridViewXSpeed.AllowUserToResizeRows = false;
            this.dataGridViewXSpeed.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridViewXSpeed.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewXSpeed.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewImageColumn2});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewXSpeed.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewXSpeed.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dataGridViewXSpeed.HighlightSelectedColumnHeaders = false;
            resources.ApplyResources(this.dataGridViewXSpeed, "dataGridViewXSpeed");
            this.dataGridViewXSpeed.MultiSelect = false;
            this.dataGridViewXSpeed.Name = "dataGridViewXSpeed";
            this.dataGridViewXSpeed.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewXSpeed.RowHeadersVisible = false;
            this.dataGridViewXSpeed.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewXSpeed.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewXSpeed_CellValueChanged);
            this.dataGridViewXSpeed.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewXSpeed_MouseDown);
            this.dataGridViewXSpeed.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewXSpeed_CellBeginEdit);
            this.dataGridViewXSpeed.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewXSpeed_MouseClick);
            this.dataGridViewXSpeed.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewXSpeed_CellValidating);
            this.dataGridViewXSpeed.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewXSpeed_RowsAdded);
            this.dataGridViewXSpeed.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewXSpeed_CellEndEdit);
            this.dataGridViewXSpeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewXSpeed_KeyDown);
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewImageColumn2
            // 
            resources.ApplyResources(this.dataGridViewImageColumn2, "dataGridViewImageColumn2");
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // checkBoxXDisplayOnGPS
            // 
            resources.ApplyResources(this.checkBoxXDisplayOnGPS, "checkBoxXDisplayOnGPS");
            this.checkBoxXDisplayOnGPS.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxXDisplayOnGPS.Checked = true;
            this.checkBoxXDisplayOnGPS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxXDisplayOnGPS.CheckValue = "Y";
            this.checkBoxXDisplayOnGPS.Name = "checkBoxXDisplayOnGPS";
            this.checkBoxXDisplayOnGPS.CheckedChanged += new System.EventHandler(this.checkBoxXDisplayOnGPS_CheckedChanged);
            // 
            // groupPanel1
            // 
            this.groupPanel1.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel1.Controls.Add(this.labelX3);
            this.groupPanel1.Controls.Add(this.dataGridViewXSpeed);
            resources.ApplyResources(this.groupPanel1, "groupPanel1");
            this.groupPanel1.Name = "groupPanel1";
            this.groupPanel1.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanel1.Style.BackColorGradientAngle = 90;
            this.groupPanel1.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanel1.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderBottomWidth = 1;
            this.groupPanel1.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel1.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderLeftWidth = 1;
            this.groupPanel1.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderRightWidth = 1;
            this.groupPanel1.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderTopWidth = 1;
            this.groupPanel1.Style.CornerDiameter = 4;
            this.groupPanel1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel1.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanel1.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel1.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // labelX3
            // 
            this.labelX3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelX3, "labelX3");
            this.labelX3.Name = "labelX3";
            // 
            // groupPanel2
            // 
            this.groupPanel2.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel2.Controls.Add(this.checkBoxXDisplayOnGPS);
            resources.ApplyResources(this.groupPanel2, "groupPanel2");
            this.groupPanel2.Name = "groupPanel2";
            this.groupPanel2.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanel2.Style.BackColorGradientAngle = 90;
            this.groupPanel2.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanel2.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderBottomWidth = 1;
            this.groupPanel2.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel2.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderLeftWidth = 1;
            this.groupPanel2.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderRightWidth = 1;
            this.groupPanel2.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderTopWidth = 1;
            this.groupPanel2.Style.CornerDiameter = 4;
            this.groupPanel2.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel2.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanel2.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel2.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // labelX2
            // 
            this.labelX2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelX2, "labelX2");
            this.labelX2.Name = "labelX2";
            // 
            // buttonXColorOnGPS
            // 
            this.buttonXColorOnGPS.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXColorOnGPS.AutoExpandOnClick = true;
            resources.ApplyResources(this.buttonXColorOnGPS, "buttonXColorOnGPS");
            this.buttonXColorOnGPS.Name = "buttonXColorOnGPS";
            this.buttonXColorOnGPS.Click += new System.EventHandler(this.buttonXColorOnGPS_Click);
            // 
            // TrackLegend
            // 
            this.AcceptButton = this.buttonSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.buttonXColorOnGPS);
            this.Controls.Add(this.groupPanel2);
            this.Controls.Add(this.groupPanel1);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrackLegend";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewXSpeed)).EndInit();
            this.groupPanel1.ResumeLayout(false);
            this.groupPanel2.ResumeLayout(false);
            this.groupPanel2.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Swaps the low and high bytes and drops alpha, so 0xff0000f8 becomes 0x00f80000.
        /// </summary>
        uint ConvertColorToGPS(uint color)
        {
            return ((color & 0xff)<<16) | (color & 0xff00) | ((color & 0xff0000)>>16);
        }

        /// <summary>
        /// Reverses ConvertColorToGPS: red from bits 0 to 7, green from 8 to 15, blue from 16 to
        /// 23, fully opaque. 0x00f80000 gives R=0, G=0, B=0xf8.
        /// </summary>
        Color ConvertColorFromGPS(int color)
        {
            return Color.FromArgb(color & 0xff, (color & 0xff00)>>8, (color & 0xff0000)>>16);
        }

        /// <summary>
        /// Same byte swap as ConvertColorToGPS, returned as an int because ColorDialog.CustomColors
        /// takes colours in 0x00BBGGRR order.
        /// </summary>
        int ConvertColorToCustom(uint color)
        {
            uint c = ((color & 0xff0000)>>16) | (color & 0xff00) | ((color & 0xff)<<16);
            return (int)(c);
        }

        /// <summary>
        /// Twelve opaque ARGB presets used for the GPS colour drop-down and the dialog's custom
        /// colours. A drop-down item's Tag is its index in this array.
        /// </summary>
        uint[] ColorsTable = 
            { 0xff000088, 0xff0000f8, 0xfff80000, 0xfff8fc00, 0xfff0f0c0, 0xffc0e0c0, 
            0xff880000, 0xfff800f8, 0xffa02828, 0xfff8a400, 0xff00fcf8, 0xff008000 };

        public TrackLegend(MapSendContext mapsendContext, Track track)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Only the first form built creates the dialog and loads the presets as its custom
            // colours; later forms reuse it.
            if(colorDlg == null)
            {
                colorDlg = new ColorDialog();
                int[] table = new int[ColorsTable.Length];
                for(int i=0; i<ColorsTable.Length; ++i)
                {
                    table[i] = ConvertColorToCustom(ColorsTable[i]);
                }
                colorDlg.CustomColors = table;
            }

            this.Text = track.Name + " - " + this.Text;

            this.mapsendContext = mapsendContext;
            this.track = track;
            // Copied so that picking a preset leaves the track unchanged until Save.
            trackColor = track.Color;
            legendInfo = track.TrackLegend;

            dataInfo = legendInfo.SpeedInfo;

            // Appends the speed unit name to the header, because thresholds are shown in current
            // units while stored in km/h.
            dataGridViewXSpeed.Columns[0].HeaderText += " (" + MeasureSystem.CurrentMeasureUnit.speedUnitName + ")";
            InitializeTable(false);
	
            Color col = dataInfo.defaultColor;

            Bitmap bitmap = new Bitmap(32,16);
            Graphics g = Graphics.FromImage(bitmap); 
            g.FillRectangle(new SolidBrush(col), 0, 0, 31, 15);
            g.DrawRectangle(new Pen(Color.Black), 0, 0, 31, 15);

            InitializeGPSPanel();
		}

        /// <summary>
        /// Adds one row per threshold in dataInfo.Values. Pass true to discard existing rows first.
        /// </summary>
        private void InitializeTable(bool clear)
        {
            if(clear)
            {
                dataGridViewXSpeed.Rows.Clear();
            }
            Color tmpCol;

            Bitmap bitmap = new Bitmap(32,16);
            Graphics g = Graphics.FromImage(bitmap); 

            for(int i=0; i<dataInfo.Values.Count; ++i)
            {
                // Indices at or above the count of colours fall back to defaultColor.
                if(i >= dataInfo.Colors.Count)
                {
                    tmpCol = dataInfo.defaultColor;
                }
                else
                {
                    tmpCol = dataInfo.Colors[i];
                }

                g.FillRectangle(new SolidBrush(tmpCol), 0, 0, 31, 15);
                g.DrawRectangle(new Pen(Color.Black), 0, 0, 31, 15);

                string text;

                // Only the text is rounded, so 12.6 in the current unit shows as "13 and above"
                // while the Tag keeps the unrounded km/h value that Save uses.
                double value = Math.Round(MeasureSystem.KmHrToCurrentSpeedUnits(dataInfo.Values[i]));
                text = value+" and above";

                // The scratch bitmap is redrawn on every pass, so each row gets its own copy.
                dataGridViewXSpeed.Rows.Add(new object [] {text, 
                    new Bitmap(bitmap) });

                dataGridViewXSpeed.Rows[i].Cells[0].Tag = dataInfo.Values[i];
                dataGridViewXSpeed.Rows[i].Cells[1].Tag = tmpCol;
			}

            // Blanks the swatch on the grid's trailing new-row entry, which has no colour.
            dataGridViewXSpeed.Rows[dataGridViewXSpeed.RowCount-1].Cells[1].Value = new Bitmap(32,16);
		}

        /// <summary>
        /// With no GPS type the panel is hidden and the form and both buttons move up by the same
        /// 54 pixels.
        /// </summary>
        private void InitializeGPSPanel()
        {
            if(UserProfile.CurrentProfile.GPSType == UserProfile.GPSType.None)
            {
                groupPanel2.Visible = false;
                this.Height -= 54;
                buttonSave.Top -= 54;
                buttonClose.Top -= 54;
            }

            Color col = Color.Black;
            if(trackColor != Int32.MinValue)
            {
                col = ConvertColorFromGPS(trackColor);
            }

            Bitmap bitmap = new Bitmap(32,16);
            Graphics g = Graphics.FromImage(bitmap); 
            g.FillRectangle(new SolidBrush(col), 0, 0, 31, 15);
            g.DrawRectangle(new Pen(Color.Black), 0, 0, 31, 15);
            buttonXColorOnGPS.Image = bitmap;

            // An unset flag (Int32.MinValue) defaults to checked; otherwise the box is checked
            // only when Flags is 1.
            if(track.Flags == Int32.MinValue)
            {
                checkBoxXDisplayOnGPS.Checked = true;
            }
            else
            {
                checkBoxXDisplayOnGPS.Checked = (track.Flags == 1);
            }
            defaultTrackFlags = checkBoxXDisplayOnGPS.Checked;

            // One drop-down item per preset, with the preset index in Tag for buttonXColors_Click.
            for(int i=0; i<ColorsTable.Length; ++i)
            {
                DevComponents.DotNetBar.ButtonItem item = new DevComponents.DotNetBar.ButtonItem();
                bitmap = new Bitmap(32,16);
                g = Graphics.FromImage(bitmap); 
                col = Color.FromArgb((int)ColorsTable[i]);
                g.FillRectangle(new SolidBrush(col), 0, 0, 31, 15);
                g.DrawRectangle(new Pen(Color.Black), 0, 0, 31, 15);
                item.Image = bitmap;
                item.Tag = i;
                item.FixedSize = new Size(buttonXColorOnGPS.Width-4, 22);
                item.Click += new EventHandler(buttonXColors_Click);
                item.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                buttonXColorOnGPS.SubItems.Add(item);
            }
        }

        /// <summary>
        /// Stores the chosen preset in GPS byte order and redraws the button swatch; the track
        /// itself changes only in Save.
        /// </summary>
        private void buttonXColors_Click(object sender, EventArgs e)
        {
            ButtonItem item = sender as ButtonItem;
            if(item == null)
                return;

            trackColor = (int)ConvertColorToGPS(ColorsTable[(int)item.Tag]);
            buttonXColorOnGPS.Image = new Bitmap(32,16);
            Graphics g = Graphics.FromImage(buttonXColorOnGPS.Image); 
            Color col = Color.FromArgb((int)ColorsTable[(int)item.Tag]);
            g.FillRectangle(new SolidBrush(col), 0, 0, 31, 15);
            g.DrawRectangle(new Pen(Color.Black), 0, 0, 31, 15);
        }

        /// <summary>
        /// Clears SpeedInfo and re-adds one colour and threshold pair per row in the grid's
        /// current, sorted order. The last row and any row missing either Tag are skipped. The flag
        /// and colour from the GPS panel are then written to the track.
        /// </summary>
        private void Save()
        {
            UserObjectsBase.TrackLegend.DataInfo speedInfo = 
                legendInfo.SpeedInfo;
            speedInfo.Clear();
            for(int i=0; i<dataGridViewXSpeed.RowCount-1; ++i)
            {
                object color = dataGridViewXSpeed.Rows[i].Cells[1].Tag;
                object value = dataGridViewXSpeed.Rows[i].Cells[0].Tag;
                if(color != null && value != null)
                {
                    speedInfo.AddData((Color)color, (double)value);
                }
            }

            speedInfo.defaultColor = ConvertColorFromGPS(trackColor);

            if(checkBoxXDisplayOnGPS.Checked)
            {
                track.Flags = 1;
            }
            else
            {
                track.Flags = 0;
            }

            track.Color = trackColor;
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Writes the changes first so the display refresh that follows sees them, then closes.
        /// </summary>
        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            Save();
            mapsendContext.UpdateUserDataDisplayContainer(true);
            Close();
        }

        /// <summary>
        /// Replaces "N and above" with just the rounded number so the user edits a plain value. The
        /// new-row entry is skipped because it has no Tag.
        /// </summary>
        private void dataGridViewXSpeed_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            int rowIndex =  dataGridViewXSpeed.CurrentRow.Index;
            if(rowIndex == dataGridViewXSpeed.RowCount-1)
                return;

            double value  = (double)dataGridViewXSpeed.Rows[rowIndex].Cells[0].Tag;

            dataGridViewXSpeed.Rows[rowIndex].Cells[0].Value =
                (Math.Round(MeasureSystem.KmHrToCurrentSpeedUnits(value))).ToString();
        }

        /// <summary>
        /// Parses the edited text, stores it in km/h in the Tag and puts the " and above" suffix
        /// back. A null value, such as an untouched new row, leaves the row as it is.
        /// </summary>
        private void dataGridViewXSpeed_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex =  dataGridViewXSpeed.CurrentRow.Index;

            string val = (string)dataGridViewXSpeed.Rows[rowIndex].Cells[0].Value;
            if(val == null)
                return;

            double value = MeasureSystem.CurrentToKmHrSpeedUnits(Double.Parse(val));

            dataGridViewXSpeed.Rows[rowIndex].Cells[0].Tag = value;
			
            dataGridViewXSpeed.Rows[rowIndex].Cells[0].Value = 
                (Math.Round(MeasureSystem.KmHrToCurrentSpeedUnits(value))).ToString()+" and above";

            // A row without a colour Tag is a newly added one. It asks for a colour seeded with
            // the track colour and keeps that seed if the dialog is cancelled.
            if(dataGridViewXSpeed.CurrentRow.Cells[1].Tag == null)
            {
                Color col = ConvertColorFromGPS(trackColor);
                colorDlg.Color = col;
                if(colorDlg.ShowDialog() == DialogResult.OK)
                {
                    col = colorDlg.Color;
                }

                dataGridViewXSpeed.Rows[rowIndex].Cells[1].Tag = col;

                Bitmap bitmap = new Bitmap(32,16);
                Graphics g = Graphics.FromImage(bitmap); 
                g.FillRectangle(new SolidBrush(col), 0, 0, 31, 15);
                g.DrawRectangle(new Pen(Color.Black), 0, 0, 31, 15);

                dataGridViewXSpeed.Rows[rowIndex].Cells[1].Value = 
                    new Bitmap(bitmap);    
            }
        }

        /// <summary>
        /// The grid disallows user deletion, so Delete is handled here, removing the current row
        /// unless it is the new-row entry.
        /// </summary>
        private void dataGridViewXSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Delete)
            {
                int rowIndex =  dataGridViewXSpeed.CurrentRow.Index;

                if(rowIndex < 0 || rowIndex >= dataGridViewXSpeed.RowCount-1)
                    return;

                dataGridViewXSpeed.Rows.RemoveAt(rowIndex);
            }
        }

        /// <summary>
        /// Orders rows by their km/h Tag, ascending, so Tags 20 and 5 sort as 5 then 20. Rows with
        /// no Tag, or objects that are not rows, sort before any row with a value.
        /// </summary>
        private class Sort : IComparer        
        {        
            public int Compare(object x, object y)         
            {
                DataGridViewRow row1 = x as DataGridViewRow;
                DataGridViewRow row2 = y as DataGridViewRow;
                if(row1 == null || row1.Cells[0].Tag == null)
                {
                    if(row2 == null || row2.Cells[0].Tag == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                if(row2 == null || row2.Cells[0].Tag == null)
                    return 1;

                if((double)row1.Cells[0].Tag < (double)row2.Cells[0].Tag)
                {
                    return -1;
                }
                else if((double)row1.Cells[0].Tag > (double)row2.Cells[0].Tag)
                {
                    return 1;
                }
                return 0;
            }        
        } 

        /// <summary>
        /// Does nothing while a cell is being edited. On OK it stores the new colour in the row's
        /// Tag and redraws its swatch; on cancel the row is unchanged.
        /// </summary>
        void EditColor(int index)
        {
            if(dataGridViewXSpeed.CurrentCell != null && dataGridViewXSpeed.CurrentCell.IsInEditMode)
                return;

            colorDlg.Color = (Color)dataGridViewXSpeed.Rows[index].Cells[1].Tag;

            if(colorDlg.ShowDialog() != DialogResult.OK)
                return;

            dataGridViewXSpeed.Rows[index].Cells[1].Tag = colorDlg.Color;

            Bitmap bitmap = new Bitmap(32,16);
            Graphics g = Graphics.FromImage(bitmap); 
            g.FillRectangle(new SolidBrush(colorDlg.Color), 0, 0, 31, 15);
            g.DrawRectangle(new Pen(Color.Black), 0, 0, 31, 15);

            dataGridViewXSpeed.Rows[index].Cells[1].Value = 
                new Bitmap(bitmap);
        }

        /// <summary>
        /// Reacts only while a cell is in edit mode, so values set by code, as in InitializeTable,
        /// never trigger a sort. Speed edits re-sort the rows.
        /// </summary>
        private void dataGridViewXSpeed_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if(dataGridViewXSpeed.CurrentCell == null ||
                !dataGridViewXSpeed.CurrentCell.IsInEditMode)
                return;

            if(e.ColumnIndex == 0)
            {
                dataGridViewXSpeed.Sort(new Sort());
            }
        }

        /// <summary>
        /// Any exception, including a parse failure from Double.Parse, cancels the edit and keeps
        /// focus in the cell.
        /// </summary>
        private void dataGridViewXSpeed_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if(!dataGridViewXSpeed.CurrentCell.IsInEditMode)
                return;

            try
            {
                if(e.ColumnIndex == 0 && e.RowIndex < dataGridViewXSpeed.RowCount)
                {
                    string val = e.FormattedValue as string;
                    if(val.Length == 0)
                    {
                        // Empty text is accepted only on the trailing new-row entry and rejected
                        // on every other row.
                        if(e.RowIndex == dataGridViewXSpeed.RowCount-1)
                            return;
                        else
                            throw new Exception();
                    }

                    double value = MeasureSystem.CurrentToKmHrSpeedUnits(Double.Parse(val));
                    // Checked after conversion, so the limit of 0 to 10000 applies in km/h
                    // whatever the display unit.
                    if(value < 0 || value > 10000)
                        throw new Exception();

                    // Rejects a value exactly equal to another saved row's threshold; with 50 km/h
                    // already present, 50 km/h in a different row fails.
                    for(int i=0; i<dataGridViewXSpeed.RowCount-1; ++i)
                    {
                        if(i != e.RowIndex)
                        {
                            double temp = (double)dataGridViewXSpeed.Rows[i].Cells[0].Tag;
                            if(value == temp)
                                throw new Exception();
                        }
                    }
                }
            }
            catch
            {
                e.Cancel = true;
            }
        }

        private void checkBoxXDisplayOnGPS_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Escape closes the form only when no cell is being edited, so during an edit it reaches
        /// the grid and cancels the edit instead.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if(keyData == (Keys.Escape) && !dataGridViewXSpeed.IsCurrentCellInEditMode)
            {
                buttonClose_Click(this, EventArgs.Empty);
                return true;
            }
            else
            {
                return base.ProcessDialogKey(keyData);
            }
        }

        /// <summary>
        /// Opens the drop-down of presets built in InitializeGPSPanel.
        /// </summary>
        private void buttonXColorOnGPS_Click(object sender, EventArgs e)
        {
            buttonXColorOnGPS.Expanded = true;
        }

        /// <summary>
        /// Opens the colour dialog only when MouseDown set the flag and the click hit the colour
        /// column of a real row, not the new-row entry.
        /// </summary>
        private void dataGridViewXSpeed_MouseClick(object sender, MouseEventArgs e)
        {
            if(!showColorDlg)
                return;

            DataGridView.HitTestInfo info = dataGridViewXSpeed.HitTest(e.X, e.Y);
            if(info.RowIndex < 0 || info.RowIndex >= dataGridViewXSpeed.RowCount-1 ||
                info.ColumnIndex != 1)
                return;

            EditColor(info.RowIndex);
        }

        /// <summary>
        /// Compares the pressed cell with CurrentCell as it stands when this handler runs, and only
        /// presses on a real row's colour cell change the flag.
        /// </summary>
        private void dataGridViewXSpeed_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo info = dataGridViewXSpeed.HitTest(e.X, e.Y);
            if(info.RowIndex < 0 || info.RowIndex >= dataGridViewXSpeed.RowCount-1 ||
                info.ColumnIndex != 1)
                return;

            showColorDlg = 
                (info.RowIndex == dataGridViewXSpeed.CurrentCell.RowIndex) &&
                (info.ColumnIndex == dataGridViewXSpeed.CurrentCell.ColumnIndex);
        }

        /// <summary>
        /// Each time rows are added, the trailing new-row entry gets a blank image instead of the
        /// column's default one.
        /// </summary>
        private void dataGridViewXSpeed_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            dataGridViewXSpeed.Rows[dataGridViewXSpeed.RowCount-1].Cells[1].Value = new Bitmap(32,16);
        }
    }
}
