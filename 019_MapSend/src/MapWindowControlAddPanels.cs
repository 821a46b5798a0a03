/*
 * Completes the map window control by hiding every side panel and its splitter at construction and
 * exposing the panels and splitters to callers. Callers place their content into the panels
 * returned by the public getters. Private write-only flags toggle a panel and its splitter
 * together. Only the right panel also keeps its splitter in step when its Visible property is set
 * directly.
 */
namespace MapSend
{
    using System;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;

    public partial class MapWindowControl
    {
        public MapWindowControl()
        {
            // InitializeComponent must run first, because every field used below is created there.
            this.InitializeComponent();
            this.panelTop.Visible = false;
            // Each side is toggled hidden, shown, then hidden again through its paired setter, so
            // every side panel and splitter ends hidden. Only the fill panel remains visible.
            this.PanelLeftVisible = false;
            this.PanelLeftVisible = true;
            this.PanelLeftVisible = false;
            this.PanelRightVisible = false;
            this.PanelRightVisible = true;
            this.PanelRightVisible = false;
            this.PanelBottomVisible = false;
            this.PanelBottomVisible = true;
            this.PanelBottomVisible = false;
            this.PanelTopVisible = false;
            this.PanelTopVisible = true;
            this.PanelTopVisible = false;
        }

        /// <summary>
        /// The setter changes the panel and its splitter together, so a visible splitter is never
        /// left beside a hidden panel. There is no getter.
        /// </summary>
        private bool PanelLeftVisible
        {
            set
            {
                this.panelLeft.Visible = value;
                this.expandableSplitterLeft.Visible = value;
            }
        }
        private bool PanelRightVisible
        {
            set
            {
                this.panelRight.Visible = value;
                this.expandableSplitterRight.Visible = value;
            }
        }
        private bool PanelTopVisible
        {
            set
            {
                this.panelTop.Visible = value;
                this.expandableSplitterTop.Visible = value;
            }
        }
        private bool PanelBottomVisible
        {
            set
            {
                this.panelBottom.Visible = value;
                this.expandableSplitterBottom.Visible = value;
            }
        }
        /// <summary>
        /// The panel is returned as the live child control, so callers can add content to it or
        /// change its Visible property directly.
        /// </summary>
        public Panel TopPanel
        {
            get
            {
                return this.panelTop;
            }
        }
        public Panel BottomPanel
        {
            get
            {
                return this.panelBottom;
            }
        }
        public Panel LeftPanel
        {
            get
            {
                return this.panelLeft;
            }
        }
        public Panel RightPanel
        {
            get
            {
                return this.panelRight;
            }
        }
        public Panel FillPanel
        {
            get
            {
                return this.panelFill;
            }
        }

        /// <summary>
        /// Callers get the live splitter controls and can restyle or resize them after
        /// construction.
        /// </summary>
        public ExpandableSplitter LeftSplitter
        {
            get
            {
                return this.expandableSplitterLeft;
            }
        }
        public ExpandableSplitter RightSplitter
        {
            get
            {
                return this.expandableSplitterRight;
            }
        }
        public ExpandableSplitter BottomSplitter
        {
            get
            {
                return this.expandableSplitterBottom;
            }
        }
        public ExpandableSplitter TopSplitter
        {
            get
            {
                return this.expandableSplitterTop;
            }
        }

        /// <summary>
        /// This handler keeps the right splitter matched to the right panel even when
        /// RightPanel.Visible is set directly instead of through the private setter. The other
        /// three panels have no such handler, so setting their Visible directly leaves their
        /// splitters as they were.
        /// </summary>
        private void panelRight_VisibleChanged(object sender, EventArgs e)
        {
            expandableSplitterRight.Visible = panelRight.Visible;
        }
    }
}
