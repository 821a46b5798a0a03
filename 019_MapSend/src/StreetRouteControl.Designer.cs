namespace MapSend
{
    partial class StreetRouteControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevComponents.DotNetBar.PanelEx panelExHeader;
        private DevComponents.DotNetBar.ButtonX buttonClose;
        private System.Windows.Forms.ListView listViewManeuvers;
        private System.Windows.Forms.ColumnHeader columnManeuver;
        private System.Windows.Forms.ColumnHeader columnLength;
        private System.Windows.Forms.ColumnHeader columnTime;
        private System.Windows.Forms.Panel panelTotals;
        private DevComponents.DotNetBar.LabelX labelLength;
        private DevComponents.DotNetBar.LabelX labelTime;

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
            this.panelExHeader = new DevComponents.DotNetBar.PanelEx();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.listViewManeuvers = new System.Windows.Forms.ListView();
            this.columnManeuver = new System.Windows.Forms.ColumnHeader();
            this.columnLength = new System.Windows.Forms.ColumnHeader();
            this.columnTime = new System.Windows.Forms.ColumnHeader();
            this.panelTotals = new System.Windows.Forms.Panel();
            this.labelLength = new DevComponents.DotNetBar.LabelX();
            this.labelTime = new DevComponents.DotNetBar.LabelX();
            this.panelExHeader.SuspendLayout();
            this.panelTotals.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelExHeader
            // 
            this.panelExHeader.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExHeader.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelExHeader.Controls.Add(this.buttonClose);
            this.panelExHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelExHeader.Location = new System.Drawing.Point(0, 0);
            this.panelExHeader.Name = "panelExHeader";
            this.panelExHeader.Size = new System.Drawing.Size(600, 26);
            this.panelExHeader.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelExHeader.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelExHeader.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelExHeader.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelExHeader.Style.GradientAngle = 90;
            this.panelExHeader.Style.MarginLeft = 5;
            this.panelExHeader.TabIndex = 0;
            this.panelExHeader.Text = "Street route";
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(520, 2);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 22);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // listViewManeuvers
            // 
            this.listViewManeuvers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnManeuver,
            this.columnLength,
            this.columnTime});
            this.listViewManeuvers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewManeuvers.FullRowSelect = true;
            this.listViewManeuvers.HideSelection = false;
            this.listViewManeuvers.Location = new System.Drawing.Point(0, 26);
            this.listViewManeuvers.MultiSelect = false;
            this.listViewManeuvers.Name = "listViewManeuvers";
            this.listViewManeuvers.Size = new System.Drawing.Size(600, 98);
            this.listViewManeuvers.TabIndex = 1;
            this.listViewManeuvers.UseCompatibleStateImageBehavior = false;
            this.listViewManeuvers.View = System.Windows.Forms.View.Details;
            this.listViewManeuvers.DoubleClick += new System.EventHandler(this.listViewManeuvers_DoubleClick);
            // 
            // columnManeuver
            // 
            this.columnManeuver.Text = "Maneuver";
            this.columnManeuver.Width = 300;
            // 
            // columnLength
            // 
            this.columnLength.Text = "Length";
            this.columnLength.Width = 120;
            // 
            // columnTime
            // 
            this.columnTime.Text = "Time";
            this.columnTime.Width = 120;
            // 
            // panelTotals
            // 
            this.panelTotals.Controls.Add(this.labelTime);
            this.panelTotals.Controls.Add(this.labelLength);
            this.panelTotals.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelTotals.Location = new System.Drawing.Point(0, 124);
            this.panelTotals.Name = "panelTotals";
            this.panelTotals.Size = new System.Drawing.Size(600, 26);
            this.panelTotals.TabIndex = 2;
            // 
            // labelLength
            // 
            this.labelLength.Location = new System.Drawing.Point(5, 3);
            this.labelLength.Name = "labelLength";
            this.labelLength.Size = new System.Drawing.Size(250, 20);
            this.labelLength.TabIndex = 0;
            // 
            // labelTime
            // 
            this.labelTime.Location = new System.Drawing.Point(265, 3);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(250, 20);
            this.labelTime.TabIndex = 1;
            // 
            // StreetRouteControl
            // 
            this.Controls.Add(this.listViewManeuvers);
            this.Controls.Add(this.panelTotals);
            this.Controls.Add(this.panelExHeader);
            this.Name = "StreetRouteControl";
            this.Size = new System.Drawing.Size(600, 150);
            this.panelExHeader.ResumeLayout(false);
            this.panelTotals.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
