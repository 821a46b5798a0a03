/*
 * Shows a marquee progress dialog while a GSFilter search runs. The constructor subscribes to the
 * filter's events, the Shown handler starts a web or local search, each partial-completion event
 * adds to the count on the label, and the full-completion event closes the form. The Cancel button
 * and closing the form both ask the filter to cancel.
 */
using MapSend.GroundSpeakAPI;
using System;
using System.Windows.Forms;

namespace MapSend.GroundSpeakAPI
{
    public partial class ProgressFilterForm : DevComponents.DotNetBar.Office2007Form
    {
        private GSFilter gsFilter;
        private int downloadCount;
        private MapSendContext mapsendContext;
        private string labelDownloadingText;
        private bool isClosed;
        private bool isLite;

        public ProgressFilterForm(GSFilter gsFilter, MapSendContext mapsendContext, bool webSearch )
        {
            InitializeComponent();
            this.gsFilter = gsFilter;
            this.mapsendContext = mapsendContext;
            this.webSearch = webSearch;
            if (webSearch)
            {
                // isLite is the negation of CheckAccount; for a local search it keeps its default
                // of false.
                isLite = !mapsendContext.GroundSpeakAPIWebService.CheckAccount;
            }
            
            // The label's designer text is kept as a prefix, so each update rebuilds the label
            // instead of appending to it.
            labelDownloadingText = labelDownloading.Text;
            labelDownloading.Text = labelDownloadingText + " 0 " + Properties.Resources.stringUDSGeocaches.ToLower();
            gsFilter.PartDownloadComplete += new GroundSpeakAPIWebService.PartCachesDownloadCompleteEventHandler(OnFilterDownloadComplete);
            gsFilter.FullDownloadComplete += new EventHandler(OnFullDownloadComplete);
        }

        public void OnFilterDownloadComplete(int cachesCount)
        {
            // Each event carries only the caches of that part, so the counts are summed: parts of
            // 50 and 30 show 80.
            downloadCount += cachesCount;
            labelDownloading.Text = labelDownloadingText + " " + downloadCount.ToString() + " " + Properties.Resources.stringUDSGeocaches.ToLower();
        }

        private void OnFullDownloadComplete(object sender, EventArgs e)
        {
            // FormClosing sets isClosed, so a completion that arrives after the user has closed
            // the form does not call Close a second time.
            if (!isClosed)
            {
                Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            gsFilter.CancelSearch();
        }

        private bool webSearch = true;

        private void ProgressFilterForm_Shown(object sender, EventArgs e)
        {
            if (webSearch)
            {
                gsFilter.StartWebSearch(mapsendContext.GroundSpeakAPIWebService.LiveClient, mapsendContext.GroundSpeakAPIWebService.AccessToken, isLite);
            }
            else
            {
                gsFilter.StartLocalSearch();
            }
        }

        private void ProgressFilterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            isClosed = true;
            gsFilter.CancelSearch();
        }
    }
}
