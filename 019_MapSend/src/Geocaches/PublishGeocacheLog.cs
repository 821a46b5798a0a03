/*
 * Shows a browser form that opens the log page for a cache ID and fills it from a GeocacheLog.
 * Each time a load of that exact URL completes, DocumentCompleted sets the log type list, the
 * month and day lists from foundDate, and the log text. Each of these steps runs in its own try
 * block, so one missing element does not stop the rest. Nothing is submitted here. There is no
 * loaded flag, so every completed load of the URL is filled again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace MapSend.Geocaches
{
    public class PublishGeocacheLog : Office2007Form
    {
        private UserObjectsBase.GeocacheLog log;
        private string url;
        private System.Windows.Forms.WebBrowser webBrowser;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PublishGeocacheLog(string cacheId, UserObjectsBase.GeocacheLog log)
        {
            InitializeComponent();
            this.log = log;

            this.webBrowser.ScriptErrorsSuppressed = true;

            // The cache ID is appended unchanged. The same string is kept in url because
            // DocumentCompleted compares the loaded page's AbsoluteUri against it with plain
            // string equality.
            url = "http://www.geocaching.com/seek/log.aspx?ID=" + cacheId;
            webBrowser.Navigate(url);
            
            webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.DocumentCompleted);

        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Exceptions from the base dialog give Cancel. Because the method is declared new, this
        /// applies only to calls made through a PublishGeocacheLog reference.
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
                if (e.Url.AbsoluteUri == url)
                {

                    try
                    {
                        int index = 0;

                        // Found it, Didn't find it and Write note select options 1 to 3; any other
                        // type, including null, selects option 0.
                        if (log.Type == "Found it")
                        {
                            index = 1;
                        }

                        if (log.Type == "Didn't find it")
                        {
                            index = 2;
                        }

                        if (log.Type == "Write note")
                        {
                            index = 3;
                        }

                        HtmlElement type = webBrowser.Document.GetElementById("ctl00_ContentBody_LogBookPanel1_ddLogType");
                        type.SetAttribute("selectedIndex", index.ToString());
                    }
                    catch
                    {
                    }


                    DateTime dd = log.foundDate;

                    try 
					{
                        // The month and day lists are treated as zero-based, so the 15th selects
                        // day index 14 and March selects month index 2. The year is not set
                        // anywhere.
                        int index = dd.Month - 1;
						HtmlElement month = webBrowser.Document.GetElementById("ctl00_ContentBody_LogBookPanel1_DateTimeLogged_Month");
						month.SetAttribute("selectedIndex", index.ToString());
					}
					catch
					{
					}

					try 
					{
                        int index = dd.Day - 1;
                        HtmlElement day = webBrowser.Document.GetElementById("ctl00_ContentBody_LogBookPanel1_DateTimeLogged_Day");
						day.SetAttribute("selectedIndex", index.ToString());
					}
					catch
					{
					}

					try
					{
                        HtmlElement edit = webBrowser.Document.GetElementById("ctl00_ContentBody_LogBookPanel1_tbLogInfo");
						// The log text replaces whatever the text element already holds.
						edit.InnerText = log.text;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublishGeocacheLog));
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            // 
            // PublishGeocacheLog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser);
            this.MinimizeBox = false;
            this.Name = "PublishGeocacheLog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
