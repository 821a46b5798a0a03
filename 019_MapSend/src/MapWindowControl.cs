/*
 * Builds a user control made of four side panels, each paired with a splitter, plus a fill panel;
 * the sizes and positions of all of them come from the resource file. All four splitters use the
 * same colour scheme, cannot collapse, and are skipped by Tab. The right panel's visibility event
 * is wired here.
 */
namespace MapSend
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;

    public partial class MapWindowControl : UserControl
    {
        private IContainer components;
        private Panel panelTop;
        private ExpandableSplitter expandableSplitterTop;
        private Panel panelBottom;
        private ExpandableSplitter expandableSplitterBottom;
        private Panel panelLeft;
        private ExpandableSplitter expandableSplitterLeft;
        private Panel panelRight;
        private ExpandableSplitter expandableSplitterRight;
        private Panel panelFill;

        protected override void Dispose(bool disposing) {
            // The components container is only disposed when called from Dispose(), not from the
            // finalizer, and only if the designer created one.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MapWindowControl));
            this.panelTop = new Panel();
            this.expandableSplitterTop = new ExpandableSplitter();
            this.panelBottom = new Panel();
            this.expandableSplitterBottom = new ExpandableSplitter();
            this.panelLeft = new Panel();
            this.expandableSplitterLeft = new ExpandableSplitter();
            this.panelRight = new Panel();
            this.expandableSplitterRight = new ExpandableSplitter();
            this.panelFill = new Panel();
            base.SuspendLayout();
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            this.expandableSplitterTop.BackColor2 = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterTop.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterTop.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitterTop.Cursor = System.Windows.Forms.Cursors.HSplit;
            resources.ApplyResources(this.expandableSplitterTop, "expandableSplitterTop");
            this.expandableSplitterTop.Expandable = false;
            this.expandableSplitterTop.ExpandFillColor = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterTop.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterTop.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitterTop.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterTop.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitterTop.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterTop.GripLightColor = System.Drawing.Color.FromArgb(0xe3, 0xef, 0xff);
            this.expandableSplitterTop.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitterTop.HotBackColor = System.Drawing.Color.FromArgb(0xfc, 0x97, 0x3d);
            this.expandableSplitterTop.HotBackColor2 = System.Drawing.Color.FromArgb(0xff, 0xb8, 0x5e);
            this.expandableSplitterTop.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitterTop.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitterTop.HotExpandFillColor = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterTop.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterTop.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitterTop.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterTop.HotGripDarkColor = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterTop.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterTop.HotGripLightColor = System.Drawing.Color.FromArgb(0xe3, 0xef, 0xff);
            this.expandableSplitterTop.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitterTop.Name = "expandableSplitterTop";
            this.expandableSplitterTop.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitterTop.TabStop = false;
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            this.expandableSplitterBottom.BackColor2 = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterBottom.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterBottom.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            resources.ApplyResources(this.expandableSplitterBottom, "expandableSplitterBottom");
            this.expandableSplitterBottom.Expandable = false;
            this.expandableSplitterBottom.ExpandFillColor = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterBottom.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterBottom.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitterBottom.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterBottom.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitterBottom.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterBottom.GripLightColor = System.Drawing.Color.FromArgb(0xe3, 0xef, 0xff);
            this.expandableSplitterBottom.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitterBottom.HotBackColor = System.Drawing.Color.FromArgb(0xfc, 0x97, 0x3d);
            this.expandableSplitterBottom.HotBackColor2 = System.Drawing.Color.FromArgb(0xff, 0xb8, 0x5e);
            this.expandableSplitterBottom.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitterBottom.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitterBottom.HotExpandFillColor = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterBottom.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterBottom.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitterBottom.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterBottom.HotGripDarkColor = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterBottom.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterBottom.HotGripLightColor = System.Drawing.Color.FromArgb(0xe3, 0xef, 0xff);
            this.expandableSplitterBottom.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitterBottom.Name = "expandableSplitterBottom";
            this.expandableSplitterBottom.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitterBottom.TabStop = false;
            resources.ApplyResources(this.panelLeft, "panelLeft");
            this.panelLeft.Name = "panelLeft";
            this.expandableSplitterLeft.BackColor2 = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterLeft.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterLeft.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitterLeft.Expandable = false;
            this.expandableSplitterLeft.ExpandFillColor = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterLeft.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterLeft.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitterLeft.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterLeft.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitterLeft.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterLeft.GripLightColor = System.Drawing.Color.FromArgb(0xe3, 0xef, 0xff);
            this.expandableSplitterLeft.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitterLeft.HotBackColor = System.Drawing.Color.FromArgb(0xfc, 0x97, 0x3d);
            this.expandableSplitterLeft.HotBackColor2 = System.Drawing.Color.FromArgb(0xff, 0xb8, 0x5e);
            this.expandableSplitterLeft.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitterLeft.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitterLeft.HotExpandFillColor = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterLeft.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterLeft.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitterLeft.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterLeft.HotGripDarkColor = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterLeft.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterLeft.HotGripLightColor = System.Drawing.Color.FromArgb(0xe3, 0xef, 0xff);
            this.expandableSplitterLeft.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            resources.ApplyResources(this.expandableSplitterLeft, "expandableSplitterLeft");
            this.expandableSplitterLeft.Name = "expandableSplitterLeft";
            this.expandableSplitterLeft.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitterLeft.TabStop = false;
            resources.ApplyResources(this.panelRight, "panelRight");
            this.panelRight.Name = "panelRight";
            this.panelRight.VisibleChanged += new EventHandler(this.panelRight_VisibleChanged);
            this.expandableSplitterRight.BackColor2 = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterRight.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterRight.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            resources.ApplyResources(this.expandableSplitterRight, "expandableSplitterRight");
            this.expandableSplitterRight.Expandable = false;
            this.expandableSplitterRight.ExpandFillColor = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterRight.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterRight.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitterRight.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterRight.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitterRight.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterRight.GripLightColor = System.Drawing.Color.FromArgb(0xe3, 0xef, 0xff);
            this.expandableSplitterRight.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitterRight.HotBackColor = System.Drawing.Color.FromArgb(0xfc, 0x97, 0x3d);
            this.expandableSplitterRight.HotBackColor2 = System.Drawing.Color.FromArgb(0xff, 0xb8, 0x5e);
            this.expandableSplitterRight.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitterRight.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitterRight.HotExpandFillColor = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterRight.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterRight.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitterRight.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterRight.HotGripDarkColor = System.Drawing.Color.FromArgb(0x65, 0x93, 0xcf);
            this.expandableSplitterRight.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterRight.HotGripLightColor = System.Drawing.Color.FromArgb(0xe3, 0xef, 0xff);
            this.expandableSplitterRight.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitterRight.Name = "expandableSplitterRight";
            this.expandableSplitterRight.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitterRight.TabStop = false;
            resources.ApplyResources(this.panelFill, "panelFill");
            this.panelFill.Name = "panelFill";
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.panelFill);
            base.Controls.Add(this.expandableSplitterRight);
            base.Controls.Add(this.panelRight);
            base.Controls.Add(this.expandableSplitterLeft);
            base.Controls.Add(this.panelLeft);
            base.Controls.Add(this.expandableSplitterBottom);
            base.Controls.Add(this.panelBottom);
            base.Controls.Add(this.expandableSplitterTop);
            base.Controls.Add(this.panelTop);
            base.Name = "MapWindowControl";
            base.ResumeLayout(false);
        }
    }
}
