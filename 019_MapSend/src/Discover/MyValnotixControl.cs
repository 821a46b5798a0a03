/*
 * A printable control that shows shop, account or map-finder web pages in an embedded browser,
 * with back, forward and close buttons in a header panel. The constructor picks the start page
 * from the mode and checks the Internet connection. Only if that check passes does it build the UI
 * and navigate, through SetMainMenu, which adds the device serial number and the language to the
 * query. The adjustColorScheme flag makes the first finished document push the current color
 * scheme into the page as a stylesheet and a cookie. Later changes arrive through the main frame's
 * ColorSchemeChanged event.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using MapSend.Utils;
using MSPLibrary;
using MapSend.Discover;
using MapSend.Properties;
using MapSend.Communication;
using DevComponents.DotNetBar;
using VPColorScheme = DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme;

namespace MapSend.Discover
{
    public class MyValnotixControl : PrintableControl
    {
        #region Fields

        private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.PanelEx panelExHeader;
		private DevComponents.DotNetBar.ButtonX buttonClose;
		private System.Windows.Forms.Panel panelFooter;
		private System.Windows.Forms.WebBrowser webBrowserMain;
		private DevComponents.DotNetBar.ButtonX buttonForward;
		private DevComponents.DotNetBar.ButtonX buttonBack;

        /// <summary>
        /// Page address without a query string, set by the constructor or ShowMyAccount;
        /// SetMainMenu appends the query.
        /// </summary>
        private string baseURL;
        private string addHeader;
        /// <summary>
        /// Set before each SetMainMenu navigation and cleared by the first DocumentCompleted, so
        /// the scheme is applied once per navigation and not on every later page.
        /// </summary>
        private bool adjustColorScheme;
        #endregion

        #region Disposer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}

		#endregion

		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyValnotixControl));
			this.panelExHeader = new DevComponents.DotNetBar.PanelEx();
			this.buttonForward = new DevComponents.DotNetBar.ButtonX();
			this.buttonBack = new DevComponents.DotNetBar.ButtonX();
			this.buttonClose = new DevComponents.DotNetBar.ButtonX();
			this.panelFooter = new System.Windows.Forms.Panel();
			this.webBrowserMain = new System.Windows.Forms.WebBrowser();
			this.panelExHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelExHeader
			// 
			resources.ApplyResources(this.panelExHeader, "panelExHeader");
			this.panelExHeader.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelExHeader.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.panelExHeader.Controls.Add(this.buttonForward);
			this.panelExHeader.Controls.Add(this.buttonBack);
			this.panelExHeader.Controls.Add(this.buttonClose);
			this.panelExHeader.Name = "panelExHeader";
			this.panelExHeader.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelExHeader.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelExHeader.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelExHeader.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelExHeader.Style.GradientAngle = 90;
			// 
			// buttonForward
			// 
			resources.ApplyResources(this.buttonForward, "buttonForward");
			this.buttonForward.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonForward.Image = ((System.Drawing.Image)(resources.GetObject("buttonForward.Image")));
			this.buttonForward.Name = "buttonForward";
			this.buttonForward.TabStop = false;
			this.buttonForward.Click += new System.EventHandler(this.buttonForward_Click);
			// 
			// buttonBack
			// 
			resources.ApplyResources(this.buttonBack, "buttonBack");
			this.buttonBack.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonBack.Image = ((System.Drawing.Image)(resources.GetObject("buttonBack.Image")));
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.TabStop = false;
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// buttonClose
			// 
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// panelFooter
			// 
			resources.ApplyResources(this.panelFooter, "panelFooter");
			this.panelFooter.Name = "panelFooter";
			// 
			// webBrowserMain
			// 
			resources.ApplyResources(this.webBrowserMain, "webBrowserMain");
			this.webBrowserMain.IsWebBrowserContextMenuEnabled = false;
			this.webBrowserMain.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowserMain.Name = "webBrowserMain";
			this.webBrowserMain.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowserMain_Navigated);
			this.webBrowserMain.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowserMain_DocumentCompleted);
			// 
			// MyValnotixControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.webBrowserMain);
			this.Controls.Add(this.panelFooter);
			this.Controls.Add(this.panelExHeader);
			this.Name = "MyValnotixControl";
			this.panelExHeader.ResumeLayout(false);
			this.ResumeLayout(false);
        }

        #endregion

        #region Constructor

        public MyValnotixControl(MapSendContext context, MyValnotixControlMode mode)
        {
			// Login page is the default; only the create-account and show-maps modes replace it.
			baseURL = URLSettings.ECommerce + "/my/ssl_login.asp";
			if (mode == MyValnotixControlMode.GoToCreateAcc)
			{
				baseURL = URLSettings.ECommerce + "/my/profileCountry.asp";
            }
            if (mode == MyValnotixControlMode.ShowMaps)
            {
                baseURL = "http://www.gps-maps.example/ProductFinder/map_finder.asp";
            }

            addHeader = string.Format("User-Agent: VantagePoint {0:S}\r\n", Common.ApplicationVersion);

            // If the user cancels the prompt, the control disposes itself and returns before
            // InitializeComponent, so no child controls or event subscription are created.
            if (!CheckInternetConnection())
            {
                Dispose();
                return;
            }

            InitializeComponent();

            // Both buttons stay disabled until the first Navigated event reads the browser
            // history.
            buttonBack.Enabled = false;
            buttonForward.Enabled = false;

            // changing skin:
            MainFrame2007.Instance.ColorSchemeChanged += new EventHandler(OnColorSchemeChanged);
            // Must be set before SetMainMenu so the first completed page receives the scheme.
            adjustColorScheme = true;

            this.SetMainMenu();
        }

        private void OnColorSchemeChanged(object sender, EventArgs e)
        {
            // Any failure, such as a page without the setActiveStyleSheet script, is swallowed and
            // the page keeps its own style.
            try
            {
                VPColorScheme s = MainFrame2007.Instance.ColorScheme;

                // set stylesheet. 
                string stylesheet = ((VPColorScheme)s).ToString().ToLower();
                // The enum name is lowercased, then its first letter is uppercased, so a value
                // named VistaGlass would become Vistaglass.
                stylesheet = stylesheet.Substring(0, 1).ToUpper() + stylesheet.Substring(1);
                webBrowserMain.Document.InvokeScript("setActiveStyleSheet", new string[] { stylesheet });

                // save user choice for money docs / shopping cart / wherever else our cookie is passed to
                string expiration = DateTime.Now.AddYears(3).ToString("ddd, dd-MMM-yyyy", CultureInfo.InvariantCulture);
                // Expires three years ahead at midnight GMT; the invariant culture keeps day and
                // month names in English, and path=/ exposes the cookie to the whole site.
                webBrowserMain.Document.Cookie = "vpstyle=" + stylesheet + ";expires=" + expiration + " 00:00:00 GMT;path=/;";
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns false without navigating if the user cancels the connection prompt; otherwise
        /// reloads on the account index page and reapplies the scheme.
        /// </summary>
        public bool ShowMyAccount()
        {
            if (!CheckInternetConnection()) return false;

            baseURL = URLSettings.ECommerce + "/my/ssl_index.asp";

            SetMainMenu();

            adjustColorScheme = true;

            return true;
        }

        private void SetMainMenu()
        {
            // With serial 1234 and language en this yields baseURL?sn=1234&lang=en; without a
            // serial it yields baseURL?lang=en.
            string url = baseURL;

            // get GPS SN
            string gpssn = GetConnectedGPSSN();
            if (gpssn != null && gpssn.Length > 0)
            {
                url += ("?sn=" + gpssn + "&lang=" + Resources.stringAutoUpdateLanguage);
            }
            else
            {
                url += ("?lang=" + Resources.stringAutoUpdateLanguage);
            }

            webBrowserMain.Navigate(url);
            // Forces a full reload instead of a cached copy.
            webBrowserMain.Refresh(WebBrowserRefreshOption.Completely);
        }

        private string GetConnectedGPSSN()
        {
            // Returns the text of the first SerialNumber element anywhere in the device XML, or
            // null when there is no document or no such element.
            XmlDocument devGUID = CurrentDevice.DeviceGUID;
            if (devGUID != null)
            {
                XmlNodeList snList = devGUID.GetElementsByTagName("SerialNumber");
                if (snList != null && snList.Count > 0)
                {
                    return snList[0].InnerText;
                }
            }
            return null;
        }
        #endregion

        #region CheckInternetConnection

        private bool CheckInternetConnection()
        {
            Internet inet = new Internet();
            // Loops until the connection test succeeds; Retry tests again and Cancel returns
            // false.
            while (!inet.IsConnectedToInternet())
            {
                DialogResult res = MessageBoxEx.Show(MainFrame2007.Instance, 
                    Resources.stringLoginNotConnected + "\n\n" +
                    Resources.stringLoginOfferToConnect, 
                    Resources.ApplicationName,
                    MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
                if (res == DialogResult.Cancel) return false;
            }
            return true;
        }

        #endregion

        void buttonClose_Click(object sender, System.EventArgs e)
        {
            Common.CloseWindow(this);
        }

		void buttonBack_Click(object sender, System.EventArgs e)
		{
			webBrowserMain.GoBack();
		}

		void buttonForward_Click(object sender, System.EventArgs e)
		{
			webBrowserMain.GoForward();
		}


		private void webBrowserMain_Navigated(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
		{
            // Runs after every navigation, including back and forward, so the buttons follow the
            // browser history.
            buttonBack.Enabled = webBrowserMain.CanGoBack;
            buttonForward.Enabled = webBrowserMain.CanGoForward;
 		}

        private void webBrowserMain_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            // changing skin:
            if (adjustColorScheme)
            {
                OnColorSchemeChanged(this, EventArgs.Empty);
                adjustColorScheme = false;
            }
        }

        #region Print

        public override bool Print(PrintControl cntrl)
        {
            // Uses the browser's own printing; the PrintControl argument is not used and the
            // result is true.
            webBrowserMain.Print();
            return true;
        }

        public override bool ShowPrintPreview(PrintControl cntrl)
        {
            webBrowserMain.ShowPrintPreviewDialog();
            return true;
        }

        #endregion
    }
}
