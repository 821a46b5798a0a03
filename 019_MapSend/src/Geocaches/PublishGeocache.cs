/*
 * Shows a browser form that opens the cache report page and fills its fields from a Geocache and
 * the given placed-by name. DocumentCompleted does the filling on the first completed load of that
 * page. It writes each field in its own try block, so one missing element does not stop the
 * others, and it sets dataIsLoaded once any field is written. Later completions of the same page
 * are treated as the outcome of a submission: the handler looks for the error element and records
 * success when that element is absent. ShowDialog turns exceptions from the base dialog into
 * Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using UserObjectsBase;

namespace MapSend.Geocaches
{
    public class PublishGeocache : Office2007Form
    {
        /// <summary>
        /// Switches DocumentCompleted from filling mode to result-checking mode. It stays false if
        /// no field could be written, so the next completed load of the page is filled again.
        /// </summary>
        private bool dataIsLoaded = false;
        /// <summary>
        /// Set true when the report page completes after filling and has no error-list element.
        /// </summary>
        private bool isCorrectPublishedGeocache = false;
        private Geocache geoCache;
        private string userName;
        private string password;
        private string placedName;
        private System.Windows.Forms.WebBrowser webBrowser;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PublishGeocache(Geocache geoCache, string userName, string password, string placedName)
        {
            InitializeComponent();

            this.geoCache = geoCache;
            this.userName = userName;
            this.password = password;
            this.placedName = placedName;

            webBrowser.ScriptErrorsSuppressed = true;


            webBrowser.Navigate("http://www.geocaching.com/hide/report.aspx");
            webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.DocumentCompleted);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Declared with new rather than override, so only calls made through a PublishGeocache
        /// reference get the exception handling. A call through a Form reference goes straight to
        /// the base method.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            try
            {
                return base.ShowDialog();
            }
            catch
            {
                return DialogResult.Cancel;
            }
        }

        private void DocumentCompleted(Object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                if (dataIsLoaded)
                {
                    if (e.Url.AbsoluteUri == "http://www.geocaching.com/hide/report.aspx")
                    {
                        try
                        {
                            // After filling, a page without this error-list element counts as a
                            // successful submission. If the element exists nothing is recorded,
                            // and a lookup that throws is ignored.
                            HtmlElement edit = webBrowser.Document.GetElementById("ctl00_ContentBody_lbErrors");
                            if (edit == null)
                            {
                                isCorrectPublishedGeocache = true;
                            }
                        }
                        catch
                        {
                        }

                    }
                    // Returning here means the fields are never written a second time once any of
                    // them was filled.
                    return;
                }
                if (e.Url.AbsoluteUri == "http://www.geocaching.com/hide/report.aspx")
                {

                    // index is reused for the size list below and is overwritten there before use.
                    int index = 0;

                    try
                    {
                        // An empty type skips the type list and leaves dataIsLoaded unchanged. A
                        // non-empty type that no case matches selects index 0.
                        if (geoCache.GeocacheType != "")
                        {
                            switch (geoCache.GeocacheType)
                            {
                                case "Multi-cache":
                                    index = 1;
                                    break;
                                case "Letterbox Hybrid":
                                    index = 2;
                                    break;
                                case "Event Cache":
                                    index = 3;
                                    break;
                                case "Unknown Cache":
                                    index = 4;
                                    break;
                                case "Cache In Trash Out Event":
                                    index = 5;
                                    break;
                                case "Earthcache":
                                    index = 6;
                                    break;
                            }
                            HtmlElement type = webBrowser.Document.GetElementById("ctl00_ContentBody_ddCacheType");
                            type.SetAttribute("selectedIndex", index.ToString());

                            dataIsLoaded = true;
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // The helper's container size index is shifted by one and capped at 5. For
                        // example, a helper index of 2 selects option 3, and 7 becomes 8 and is
                        // then capped to 5.
                        index = GeocacheLangHelper.Instance.GetContSizeIndex(UserObjectsBase.Utils.CorrectContainerName(geoCache)) + 1;
                        if (index > 5)
                        {
                            index = 5;
                        }
                        HtmlElement type = webBrowser.Document.GetElementById("ctl00_ContentBody_ddCacheSize");
                        type.SetAttribute("selectedIndex", index.ToString());
                        dataIsLoaded = true;
                    }
                    catch
                    {
                    }

                    try
                    {
                        if (geoCache.Name != null)
                        {
                            HtmlElement name = webBrowser.Document.GetElementById("ctl00_ContentBody_tbNickname");
                            name.InnerText = geoCache.Name;
                            dataIsLoaded = true;
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // The placed-by field is written only for a non-empty name; otherwise the
                        // page keeps its own value.
                        if (placedName != null && placedName.Length > 0)
                        {
                            HtmlElement name = webBrowser.Document.GetElementById("ctl00_ContentBody_tbPlacedBy");
                            name.InnerText = placedName;
                            dataIsLoaded = true;
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // The date is entered by focusing the picker element and sending
                        // keystrokes with SendKeys, not by assigning the element's text.
                        HtmlElement name = webBrowser.Document.GetElementById("_eo_ctl00_ContentBody_DateTimePlaced_picker");

                        DateTime dd = geoCache.time;
                        // An unset time, DateTime.MinValue, is replaced by the current date.
                        if (geoCache.time == DateTime.MinValue)
                        {
                            dd = DateTime.Now;
                        }
                        int day = dd.Day;
                        int month = dd.Month;
                        int year = dd.Year;

                        // Builds day/month/year with day and month padded to two digits; day 5 and
                        // month 3 give 05/03/ followed by the year.
                        string dayS = "";
                        if (day < 10)
                        {
                            dayS = "0";
                        }
                        dayS += day + "/";
                        if (month < 10)
                        {
                            dayS += "0";
                        }
                        dayS += month + "/" + year;

                        name.Focus();
                        SendKeys.SendWait(dayS);
                        
                        dataIsLoaded = true;
                    }
                    catch
                    {
                    }

                    HtmlElement locationSwitch;
                    try
                    {
                        // A latitude below zero selects option 1 of the north/south list, and zero
                        // or above selects option 0.
                        locationSwitch = webBrowser.Document.GetElementById("ctl00_ContentBody_LatLong:_selectNorthSouth");
                        if (geoCache.Latitude < 0)
                        {
                            locationSwitch.SetAttribute("selectedIndex", "1");
                        }
                        else
                        {
                            locationSwitch.SetAttribute("selectedIndex", "0");
                        }
                        dataIsLoaded = true;
                    }
                    catch
                    {
                    }

                    // Whole degrees are the truncated absolute latitude, and minutes are the
                    // remaining fraction times 60. For -12.5 this gives 12 degrees and 30 minutes.
                    int lat1 = (int)geoCache.Latitude;
                    if (lat1 < 0)
                    {
                        lat1 *= -1;
                    }
                    try
                    {
                        HtmlElement locationLat1 = webBrowser.Document.GetElementById("ctl00_ContentBody_LatLong__inputLatDegs");
                        locationLat1.InnerText = lat1.ToString();
                        dataIsLoaded = true;
                    }
                    catch
                    {
                    }

                    // Minutes come from the absolute latitude, so only the list above carries the
                    // sign. The invariant culture always writes a period as the decimal separator.
                    double lat2 = geoCache.Latitude;
                    if (lat2 < 0)
                    {
                        lat2 *= -1;
                    }
                    lat2 -= lat1;
                    lat2 *= 60;

                    try
                    {
                        HtmlElement locationLat2 = webBrowser.Document.GetElementById("ctl00_ContentBody_LatLong__inputLatMins");
                        locationLat2.InnerText = lat2.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        dataIsLoaded = true;
                    }
                    catch
                    {
                    }

                    
                    try
                    {
                        locationSwitch = webBrowser.Document.GetElementById("ctl00_ContentBody_LatLong:_selectEastWest");
                        // The east/west list uses the opposite order to the latitude list: a
                        // negative longitude selects 0, and zero or above selects 1.
                        if (geoCache.Longitude < 0)
                        {
                            locationSwitch.SetAttribute("selectedIndex", "0");
                        }
                        else
                        {
                            locationSwitch.SetAttribute("selectedIndex", "1");
                        }
                        dataIsLoaded = true;
                    }
                    catch
                    {
                    }

                    // Longitude degrees and minutes are split the same way as latitude; 7.25 gives
                    // 7 degrees and 15 minutes.
                    int lon1 = (int)geoCache.Longitude;
                    if (lon1 < 0)
                    {
                        lon1 *= -1;
                    }
                    try
                    {
                        HtmlElement locationLon1 = webBrowser.Document.GetElementById("ctl00_ContentBody_LatLong__inputLongDegs");
                        locationLon1.InnerText = lon1.ToString();
                        dataIsLoaded = true;
                    }
                    catch
                    {
                    }

                    double lon2 = geoCache.Longitude;
                    if (lon2 < 0)
                    {
                        lon2 *= -1;
                    }
                    lon2 -= lon1;
                    lon2 *= 60;

                    try
                    {
                        HtmlElement locationLon2 = webBrowser.Document.GetElementById("ctl00_ContentBody_LatLong__inputLongMins");
                        locationLon2.InnerText = lon2.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        dataIsLoaded = true;
                    }
                    catch
                    {
                    }  

                    try
                    {
                        int dif = 0;
                        // A rating r maps to radio button number (r - 1) * 2, so 1 gives 0, 2.5
                        // gives 3 and 5 gives 8. A value of -1 means unset and selects button 0.
                        if (geoCache.Difficulty != -1)
                        {
                            dif = (int)((geoCache.Difficulty - 1) * 2 );
                        }
                        HtmlElement difficulty = webBrowser.Document.GetElementById("ctl00_ContentBody_rblDifficulty_" + dif);
                        difficulty.SetAttribute("checked", "checked");

                        dataIsLoaded = true;
                    }
                    catch
                    {
                    }

                    try
                    {
                        int dif = 0;
                        // Terrain uses the same mapping as difficulty, and -1 again selects button
                        // 0.
                        if (geoCache.Terrain != -1)
                        {
                            dif = (int)((geoCache.Terrain - 1) * 2);
                        }
                        HtmlElement terrain = webBrowser.Document.GetElementById("ctl00_ContentBody_rblTerrain_" + dif);
                        terrain.SetAttribute("checked", "checked");

                        dataIsLoaded = true;
                    }
                    catch
                    {
                    }

                    try
                    {
                        // The short description, long description and hint are each written only
                        // when not null, and each replaces the element's text.
                        if (geoCache.ShortDescription != null)
                        {
                            HtmlElement textDesc = webBrowser.Document.GetElementById("ctl00_ContentBody_tbShortDesc");
                            textDesc.InnerText = geoCache.ShortDescription;

                            dataIsLoaded = true;
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        if (geoCache.LongDescription != null)
                        {
                            HtmlElement textDesc = webBrowser.Document.GetElementById("ctl00_ContentBody_tbLongDesc");
                            textDesc.InnerText = geoCache.LongDescription;

                            dataIsLoaded = true;
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        if (geoCache.Hint != null)
                        {
                            HtmlElement textDesc = webBrowser.Document.GetElementById("ctl00_ContentBody_gsHints");
                            textDesc.InnerText = geoCache.Hint;

                            dataIsLoaded = true;
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // The submit button is only focused, not clicked; nothing in this handler
                        // submits the form.
                        HtmlElement textDesc = webBrowser.Document.GetElementById("ctl00_ContentBody_btnSubmit");
                        textDesc.Focus();

                        dataIsLoaded = true;
                    }
                    catch
                    {
                    }


                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublishGeocache));
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            // 
            // PublishGeocache
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser);
            this.MinimizeBox = false;
            this.Name = "PublishGeocache";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
