namespace MapSend.Search
{
    partial class SearchManager
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevComponents.DotNetBar.PanelEx panelExHeader;
        private DevComponents.DotNetBar.ButtonX buttonSearch;
        private DevComponents.DotNetBar.ButtonX buttonClose;
        private System.Windows.Forms.Panel panelParams;
        private System.Windows.Forms.Panel panelResults;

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
            this.buttonSearch = new DevComponents.DotNetBar.ButtonX();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.panelParams = new System.Windows.Forms.Panel();
            this.panelResults = new System.Windows.Forms.Panel();
            this.panelExHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelExHeader
            // 
            this.panelExHeader.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExHeader.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelExHeader.Controls.Add(this.buttonSearch);
            this.panelExHeader.Controls.Add(this.buttonClose);
            this.panelExHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelExHeader.Location = new System.Drawing.Point(0, 0);
            this.panelExHeader.Name = "panelExHeader";
            this.panelExHeader.Size = new System.Drawing.Size(337, 28);
            this.panelExHeader.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelExHeader.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelExHeader.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelExHeader.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelExHeader.Style.GradientAngle = 90;
            this.panelExHeader.Style.MarginLeft = 5;
            this.panelExHeader.TabIndex = 0;
            this.panelExHeader.Text = "Search";
            // 
            // buttonSearch
            // 
            this.buttonSearch.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSearch.Location = new System.Drawing.Point(178, 3);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(75, 22);
            this.buttonSearch.TabIndex = 0;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(259, 3);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 22);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // panelParams
            // 
            this.panelParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelParams.Location = new System.Drawing.Point(0, 28);
            this.panelParams.Name = "panelParams";
            this.panelParams.Size = new System.Drawing.Size(337, 231);
            this.panelParams.TabIndex = 1;
            // 
            // panelResults
            // 
            this.panelResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelResults.Location = new System.Drawing.Point(0, 259);
            this.panelResults.Name = "panelResults";
            this.panelResults.Size = new System.Drawing.Size(337, 254);
            this.panelResults.TabIndex = 2;
            // 
            // SearchManager
            // 
            this.Controls.Add(this.panelResults);
            this.Controls.Add(this.panelParams);
            this.Controls.Add(this.panelExHeader);
            this.Name = "SearchManager";
            this.Size = new System.Drawing.Size(337, 513);
            this.panelExHeader.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
