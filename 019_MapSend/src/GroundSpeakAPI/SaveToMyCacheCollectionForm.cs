/*
 * Downloads geocaches by code from the Live service in batches, adds them and their additional
 * waypoints to the user object store, and shows progress in a dialog. Showing the form sends the
 * first batch, and each completed response, matched to this form by its user state token, is
 * stored and then triggers the next batch from startIndex. This goes on until every name is
 * covered, the server reports an error or the user cancels. A communication failure retries the
 * same batch once, and both Cancel and closing the form end in DownloadComplete.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MapSend.Properties;
using DevComponents.DotNetBar;
using UserObjectsBase;
using System.ServiceModel;

namespace MapSend.GroundSpeakAPI
{
    public partial class SaveToMyCacheCollectionForm : Office2007Form
    {
        private MapSendContext mapsendContext;

        /// <summary>
        /// Geocache codes to fetch, read in batches of maxPartSize starting at startIndex.
        /// </summary>
        private List<string> waypointNames;
        private string source;
        private bool cancel;

        /// <summary>
        /// Index of the first code in the batch now in flight; it does not move on a retry.
        /// </summary>
        private int startIndex = 0;
        private int maxPartSize = 10;
        /// <summary>
        /// Replaced in the constructor by a fresh object, so that completions of requests sent by
        /// other code on the shared client can be ignored by reference comparison.
        /// </summary>
        private object userState = 0;
      
        /// <summary>
        /// Set after a communication failure so that only one retry is made; a successful response
        /// clears it.
        /// </summary>
        private bool lastResultIsError;
        /// <summary>
        /// Set by FormClosing so DownloadComplete does not call Close again while the form is
        /// already closing.
        /// </summary>
        private bool isClosed;
        private bool isLite;

        public SaveToMyCacheCollectionForm(MapSendContext mapsendContext, List<string> waypointNames, string source)
        {
            InitializeComponent();
            this.mapsendContext = mapsendContext;
            this.waypointNames = waypointNames;
            this.source = source;
            isLite = !mapsendContext.GroundSpeakAPIWebService.CheckAccount;
            // Lite requests use batches of 20 instead of 10.
            if (isLite)
            {
                maxPartSize = 20;
            }
            progressBarDownload.Maximum = waypointNames.Count;
            progressBarDownload.Value = 0;
            // A single batch gives no step-by-step progress, so a marquee is shown; more than one
            // batch uses a standard bar, e.g. 25 codes with batches of 10.
            if (waypointNames.Count > maxPartSize)
            {
                progressBarDownload.ProgressType = DevComponents.DotNetBar.eProgressItemType.Standard;
            }
            else
            {
                progressBarDownload.ProgressType = DevComponents.DotNetBar.eProgressItemType.Marquee;
            }
            mapsendContext.GroundSpeakAPIWebService.LiveClient.SearchForGeocachesCompleted += OnSearchForGeocachesCompleted;         
            labelProgress.Text = string.Format(Resources.stringRMPDownloadingProgress, "0", progressBarDownload.Maximum.ToString());
            userState = new object();
        }

        /// <summary>
        /// Stores one batch, advances the progress bar by the number of geocaches returned, then
        /// either finishes or requests the next batch.
        /// </summary>
        private void ProcessingGeocacheDataResponse(GetGeocacheDataResponse geocacheData)
        {
            if (!isLite)
            {
                mapsendContext.GroundSpeakAPIWebService.FullCachesLeft = geocacheData.CacheLimits.CachesLeft;
            }
            lastResultIsError = false;
            // After a cancel, late responses are dropped without storing anything.
            if (geocacheData == null || cancel)
            {
                return;
            }

            foreach (Geocache geocache in geocacheData.Geocaches)
            {
                
                UserObjectsBase.Geocache gcWpt = GroundSpeakAPIWebService.CreateGeocacheByWebCache(geocache, false);
                if (gcWpt != null)
                {
                    if (source != null)
                    {
                        gcWpt.Source = source;
                    }
                    // Replace overwrites an equal object already in the store, so fetching a cache
                    // again updates it rather than duplicating it.
                    mapsendContext.UserObjectsManager.AddUserObject(gcWpt, OperationsForEqualObjects.Replace);
                    List<UserObjectsBase.Waypoint> additionalWpts = GroundSpeakAPIWebService.GetAdditionalWaypointsByWebCache(geocache);
                    foreach (UserObjectsBase.Waypoint wpt in additionalWpts)
                    {
                            mapsendContext.UserObjectsManager.AddUserObject(wpt, OperationsForEqualObjects.Replace);
                    }
                }
            }            
            // Clamped so the bar never goes past Maximum.
            if (progressBarDownload.Value + geocacheData.Geocaches.Count >= progressBarDownload.Maximum)
            {
                progressBarDownload.Value = progressBarDownload.Maximum;
            }
            else
            {
                progressBarDownload.Value += geocacheData.Geocaches.Count;
            }

            labelProgress.Text = string.Format(Resources.stringRMPDownloadingProgress, progressBarDownload.Value.ToString(),
                                                progressBarDownload.Maximum.ToString());
            Refresh();
            if (progressBarDownload.Value == progressBarDownload.Maximum)
            {
                DownloadComplete();
            }
            else
            {
                // With 25 codes and batches of 10, startIndex goes 0, 10, 20 and the last batch
                // holds 25 - 20 = 5 codes; if fewer caches come back than were asked for, the
                // index still moves past the whole batch.
                startIndex += maxPartSize;
                int count = waypointNames.Count - startIndex;
                if (count > maxPartSize)
                {
                    count = maxPartSize;
                }
                if (count > 0)
                {
                    StartAsyncReq(waypointNames.GetRange(startIndex, count));
                }
                else
                {
                    DownloadComplete();
                }
            }
        }

        void OnSearchForGeocachesCompleted(object sender, SearchForGeocachesCompletedEventArgs e)
        {
            try
            {
                // Completions carrying another state object belong to other callers of the shared
                // client.
                if (!ReferenceEquals(e.UserState, userState))
                {
                    return;
                }
                // A status code of 0 means success; any other code shows the server's message and
                // ends the download.
                if (e.Result.Status.StatusCode == 0)
                {
                    ProcessingGeocacheDataResponse(e.Result);
                }
                else
                {
                    MessageBoxEx.Show(MainFrame2007.Instance, e.Result.Status.StatusMessage, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DownloadComplete();
                }
            }
            catch (Exception exception)
            {

                // Reading e.Result after a failed call throws with the call's error as
                // InnerException; a communication error is retried once for the same batch.
                if (exception.InnerException is CommunicationException && !lastResultIsError)
                {
                    lastResultIsError = true;
                    int count = waypointNames.Count - startIndex;
                    if (count > maxPartSize)
                    {
                        count = maxPartSize;
                    }
                    StartAsyncReq(waypointNames.GetRange(startIndex, count));
                }
                else
                {
                    MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringGeocachingComLoginError,
                                  Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DownloadComplete();
                }
            }
        }

        private void SaveToMyCacheCollectionForm_Shown(object sender, EventArgs e)
        {
            // An empty list gives an empty batch, and StartAsyncReq then sends nothing.
            int count = waypointNames.Count ;
            if (count > maxPartSize)
            {
                count = maxPartSize;
            }           
            StartAsyncReq(waypointNames.GetRange(0, count) );
        }

        /// <summary>
        /// Refreshes the display and raises a full user data change only if at least one cache
        /// arrived, then closes the form.
        /// </summary>
        private void DownloadComplete()
        {
            if (progressBarDownload.Value > 0)
            {
                mapsendContext.UpdateUserDataDisplayContainer(true);
                mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
            }
            if (!isClosed)
                Close();
        }

        private void StartAsyncReq(List<string> cacheCodes)
        {
            if (cacheCodes == null || cacheCodes.Count == 0)
            {
                return;
            }
            CacheCodeFilter cacheCodeFilter = new CacheCodeFilter();
            cacheCodeFilter.CacheCodes = cacheCodes;
            SearchForGeocachesRequest request = new SearchForGeocachesRequest();
            request.CacheCode = cacheCodeFilter;
            // The page size equals the batch size, so one response is expected to hold the whole
            // batch.
            request.MaxPerPage = cacheCodes.Count;
            request.AccessToken = mapsendContext.GroundSpeakAPIWebService.AccessToken;
            request.IsLite = isLite;
            // The shared userState token links the completion back to this form.
            mapsendContext.GroundSpeakAPIWebService.LiveClient.SearchForGeocachesAsync(request, userState);
        }
      
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Marking cancel first makes any response still in flight get discarded.
            cancel = true;
            DownloadComplete();
        }

        private void SaveToMyCacheCollectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Set before DownloadComplete so that it does not call Close from inside the closing
            // handler.
            isClosed = true;
            cancel = true;
            DownloadComplete();           
        }

    }
}
