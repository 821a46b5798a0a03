/*
 * Lets the user pick one of four search modes (all, POI, geocache, address) with a row of toggle
 * buttons, and shows that mode's parameter control in panelFill. The constructor builds the four
 * parameter controls once, all sharing the same SearchManager, and keeps them in fields. Switching
 * modes clears panelFill and adds the chosen control back, so each control keeps its state while
 * hidden. Each handler leaves exactly one button checked, and SearchType, SetAppropriateFocus and
 * UpdateControls all read that checked state to find the active mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;

namespace MapSend.Search
{
    public class SearchParamsControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.PanelEx panelSearchType;
        private DevComponents.DotNetBar.ButtonX buttonAddress;
        private DevComponents.DotNetBar.ButtonX buttonGeocache;
        private DevComponents.DotNetBar.ButtonX buttonPOI;
        private DevComponents.DotNetBar.ButtonX buttonAll;
        private System.Windows.Forms.Panel panelFill;

        private SearchManager manager;
        /// <summary>
        /// These four mode controls live for the lifetime of this control; only one of them is a
        /// child of panelFill at a time.
        /// </summary>
        private AllParamsControl all;
        private POIParamsControl poi;
        private GeocacheParamsControl cache;
        private AddressParamsControl address;

        #region Windows Forms Designer generated code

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchParamsControl));
            this.panelSearchType = new DevComponents.DotNetBar.PanelEx();
            this.buttonAddress = new DevComponents.DotNetBar.ButtonX();
            this.buttonGeocache = new DevComponents.DotNetBar.ButtonX();
            this.buttonPOI = new DevComponents.DotNetBar.ButtonX();
            this.buttonAll = new DevComponents.DotNetBar.ButtonX();
            this.panelFill = new System.Windows.Forms.Panel();
            this.panelSearchType.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSearchType
            // 
            this.panelSearchType.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelSearchType.ColorScheme.ItemDesignTimeBorder = System.Drawing.Color.Black;
            this.panelSearchType.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelSearchType.Controls.Add(this.buttonAddress);
            this.panelSearchType.Controls.Add(this.buttonGeocache);
            this.panelSearchType.Controls.Add(this.buttonPOI);
            this.panelSearchType.Controls.Add(this.buttonAll);
            resources.ApplyResources(this.panelSearchType, "panelSearchType");
            this.panelSearchType.Name = "panelSearchType";
            this.panelSearchType.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelSearchType.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelSearchType.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelSearchType.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelSearchType.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelSearchType.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelSearchType.Style.GradientAngle = 90;
            // 
            // buttonAddress
            // 
            this.buttonAddress.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonAddress, "buttonAddress");
            this.buttonAddress.Name = "buttonAddress";
            this.buttonAddress.Click += new System.EventHandler(this.buttonAddress_Click);
            // 
            // buttonGeocache
            // 
            this.buttonGeocache.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonGeocache, "buttonGeocache");
            this.buttonGeocache.Name = "buttonGeocache";
            this.buttonGeocache.Click += new System.EventHandler(this.buttonGeocache_Click);
            // 
            // buttonPOI
            // 
            this.buttonPOI.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonPOI, "buttonPOI");
            this.buttonPOI.Name = "buttonPOI";
            this.buttonPOI.Click += new System.EventHandler(this.buttonPOI_Click);
            // 
            // buttonAll
            // 
            this.buttonAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonAll, "buttonAll");
            this.buttonAll.Name = "buttonAll";
            this.buttonAll.Click += new System.EventHandler(this.buttonAll_Click);
            // 
            // panelFill
            // 
            resources.ApplyResources(this.panelFill, "panelFill");
            this.panelFill.Name = "panelFill";
            // 
            // SearchParamsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelFill);
            this.Controls.Add(this.panelSearchType);
            this.Name = "SearchParamsControl";
            this.panelSearchType.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    
        public SearchParamsControl(MapSendContext context, SearchManager manager)
        {
            InitializeComponent();
            // On a MiniULC profile the geocache button is hidden and the address button takes its
            // place in the row, so there is no gap; the geocache control then cannot be reached
            // through a click.
            if (UserProfile.CurrentProfile.GPSType == UserProfile.GPSType.MiniULC)
            {
                buttonGeocache.Visible = false;
                buttonAddress.Location = buttonGeocache.Location;
            }
            this.manager = manager;
            // Every mode control gets the same manager and is docked to fill, so whichever one is
            // added to panelFill takes the whole area.
            all = new AllParamsControl(manager);
            all.Dock = DockStyle.Fill;
            poi = new POIParamsControl(context, manager);
            poi.Dock = DockStyle.Fill;
            cache = new GeocacheParamsControl(manager);
            cache.Dock = DockStyle.Fill;
            address = new AddressParamsControl(manager);
            address.Dock = DockStyle.Fill;
            // Clearing first leaves only the all control in panelFill, which matches the button
            // states set just below.
            panelFill.Controls.Clear();
            panelFill.Controls.Add(all);
            buttonAll.Checked = true;
            buttonPOI.Checked = false;
            buttonGeocache.Checked = false;
            buttonAddress.Checked = false;
        }

        public string SearchText
        {
            set
            {
                // Assigning text first switches to all mode, because only the all control takes
                // SearchFor here; if all mode is already active, the panel is left as it is.
                if (!this.buttonAll.Checked)
                {
                    buttonAll.Checked = true;
                    buttonPOI.Checked = false;
                    buttonGeocache.Checked = false;
                    buttonAddress.Checked = false;
                    panelFill.Controls.Clear();
                    panelFill.Controls.Add(all);
                }
                all.SearchFor = value;
            }
        }
                
        public SearchManager.ESearchType SearchType
        {
            get
            {
                // Buttons are checked in a fixed order, and if none is checked the result falls
                // back to EST_ALL, the same as the start state set in the constructor.
                if (this.buttonAll.Checked)
                    return SearchManager.ESearchType.EST_ALL;
                else if (this.buttonAddress.Checked)
                    return SearchManager.ESearchType.EST_ADDRESS;
                else if (this.buttonPOI.Checked)
                    return SearchManager.ESearchType.EST_POI;
                else if (this.buttonGeocache.Checked)
                    return SearchManager.ESearchType.EST_CACHE;
                else
                    return SearchManager.ESearchType.EST_ALL;
            }
        }

		/// <summary>
		/// These accessors return the same instances whatever mode is active, including controls
		/// that are not currently shown.
		/// </summary>
		public AllParamsControl SmartSearchControl
		{
			get
			{
				return all;
			}
		}
		public POIParamsControl POISearchControl
		{
			get
			{
				return poi;
			}
		}
		public GeocacheParamsControl GeocacheSearchControl
		{
			get
			{
				return cache;
			}
		}
		public AddressParamsControl AddressSearchControl
		{
			get
			{
				return address;
			}
		}

        public void UpdateControls()
        {
            // Search history is refreshed only for the all control, and only while all mode is
            // showing; the other modes are left unchanged.
            if (this.buttonAll.Checked)
            {
                this.all.UpdateSearchesHistory();
            }
        }

        public void SetAppropriateFocus()
        {
            // Focus is first given to the container, then SetInputFocus is called on the same
            // control; if no button is checked, nothing is focused.
            if (buttonAll.Checked)
            {
                all.Focus();
                all.SetInputFocus();
            }
            else if (buttonAddress.Checked)
            {
                address.Focus();
                address.SetInputFocus();
            }
            else if (buttonPOI.Checked)
            {
                poi.Focus();
                poi.SetInputFocus();
            }
            else if (buttonGeocache.Checked)
            {
                cache.Focus();
                cache.SetInputFocus();
            }
        }

        private void buttonAll_Click(object sender, EventArgs e)
        {
            // Clicking the mode that is already active returns early, so the panel is not cleared
            // and refilled and focus is not reset.
            if (this.buttonAll.Checked)
                return;
            buttonAll.Checked = true;
            buttonPOI.Checked = false;
            buttonGeocache.Checked = false;
            buttonAddress.Checked = false;
            panelFill.Controls.Clear();
            panelFill.Controls.Add(this.all);
            this.all.Focus();
            this.all.SetInputFocus();
        }

        private void buttonPOI_Click(object sender, EventArgs e)
        {
            // Follows the same steps as buttonAll_Click: check this button, uncheck the other
            // three, swap the POI control into panelFill, then focus it.
            if (this.buttonPOI.Checked)
                return;
            buttonPOI.Checked = true;
            buttonAll.Checked = false;
            buttonGeocache.Checked = false;
            buttonAddress.Checked = false;
            panelFill.Controls.Clear();
            panelFill.Controls.Add(this.poi);
            this.poi.Focus();
            this.poi.SetInputFocus();
        }

        private void buttonGeocache_Click(object sender, EventArgs e)
        {
            // Returns early when geocache mode is already active, just as the other handlers do
            // for their own modes.
            if (this.buttonGeocache.Checked)
                return;
            buttonGeocache.Checked = true;
            buttonAll.Checked = false;
            buttonPOI.Checked = false;
            buttonAddress.Checked = false;
            panelFill.Controls.Clear();
            panelFill.Controls.Add(this.cache);
            this.cache.Focus();
            this.cache.SetInputFocus();
        }

        private void buttonAddress_Click(object sender, EventArgs e)
        {
            if (this.buttonAddress.Checked)
                return;
            buttonAddress.Checked = true;
            buttonAll.Checked = false;
            buttonPOI.Checked = false;
            buttonGeocache.Checked = false;
            panelFill.Controls.Clear();
            panelFill.Controls.Add(this.address);
            this.address.Focus();
            this.address.SetInputFocus();
        }
    }
}
