using System;
using System.Windows.Forms;
using MapEngine;
using MapSend.Properties;

namespace MapSend.RMP
{
    /// <summary>
    /// One row of the downloads window: runs the provider's tile downloader for a queued map
    /// (which packs the tiles into the RMP package) and shows its progress, with pause and cancel.
    /// The downloaded bytes are taken off the provider's daily allowance.
    /// </summary>
    public partial class RmpDownloadControl : UserControl
    {
        public delegate void DownloadCompleteDelegate(RmpDownloadControl sender);
        public delegate void CancelDownloadDelegate(RmpDownloadControl sender);
        public delegate void CacheIsEmptyDelegate(RmpDownloadControl sender);
        public delegate void PauseChangeEventHandler();

        public event DownloadCompleteDelegate DownloadCompleteEvent;
        public event CancelDownloadDelegate CancelDownloadEvent;
        public event CacheIsEmptyDelegate CacheIsEmptyEvent;
        public event PauseChangeEventHandler PauseCheckedChanging;

        private RMPDownloadManager.RMPMapInfo mapInfo;
        private ProviderUserDataBase providerUserData;
        private RmpDownloaderBase downloader;
        private string labelProgressText;
        /// <summary>Bytes already taken off the daily allowance.</summary>
        private int countedSize;
        private bool cacheIsEmpty;
        private bool stopped;

        public RmpDownloadControl(RMPDownloadManager.RMPMapInfo mapInfo, ProviderUserDataBase providerUserData)
        {
            InitializeComponent();
            this.mapInfo = mapInfo;
            this.providerUserData = providerUserData;
            labelName.Text = mapInfo.Name;
            labelProgressText = Resources.stringRMPDownloadingProgress;
            checkBoxPause.Text = Resources.stringPause;

            if (providerUserData is NationalGeographicUserData)
            {
                downloader = new RmpDownloaderNG(providerUserData.LocalizationProviderName, providerUserData.LocalizationProductName,
                    providerUserData.LocalizationCopyright, providerUserData.PurchaseUrl);
            }
            else
            {
                downloader = new RmpDownloaderDG(providerUserData.LocalizationProviderName, providerUserData.LocalizationProductName,
                    providerUserData.LocalizationCopyright, providerUserData.PurchaseUrl);
            }
            downloader.CacheIsEmpty += new RmpDownloaderBase.RMPCacheIsEmpty(OnCacheIsEmpty);
            downloader.CreateComplete += new RmpDownloaderBase.RMPCreateComplete(OnCreateComplete);
            downloader.StartDownload(mapInfo.WorldRect, mapInfo.MinLevel, mapInfo.MaxLevel, mapInfo.UnitID,
                mapInfo.CachePath, mapInfo.RmpFileName);
        }

        public RMPDownloadManager.RMPMapInfo MapInfo
        {
            get { return mapInfo; }
        }

        /// <summary>
        /// Ends the download without a package (the program is closing).
        /// </summary>
        public void Stop()
        {
            stopped = true;
            downloader.Cancel();
        }

        /// <summary>
        /// Shows the tiles done so far and takes the bytes fetched since the last call off the
        /// daily allowance.
        /// </summary>
        public void UpdateUI()
        {
            int total = downloader.ImagesCount;
            int done = downloader.DownloadImagesCount;
            progressBar.Maximum = Math.Max(total, 1);
            progressBar.Value = Math.Min(done, progressBar.Maximum);
            labelProgress.Text = string.Format(labelProgressText, done, total) + " (" + Utils.Common.FormateFileSize(downloader.ImagesSize) + ")";

            int size = downloader.InternetImagesSize;
            if (size != countedSize)
            {
                providerUserData.CurrentLimit -= size - countedSize;
                countedSize = size;
            }
        }

        #region Downloader events (on the download thread)

        private void OnCacheIsEmpty()
        {
            cacheIsEmpty = true;
        }

        /// <summary>
        /// The download thread has ended: with a package, with no tile at all, or cancelled.
        /// </summary>
        private void OnCreateComplete()
        {
            if (stopped)
            {
                return;
            }
            BeginInvoke(new MethodInvoker(delegate ()
            {
                UpdateUI();
                if (cacheIsEmpty)
                {
                    if (CacheIsEmptyEvent != null)
                    {
                        CacheIsEmptyEvent(this);
                    }
                }
                else if (DownloadCompleteEvent != null)
                {
                    DownloadCompleteEvent(this);
                }
            }));
        }

        #endregion

        #region Event Handlers

        private void checkBoxPause_CheckedChanged(object sender, EventArgs e)
        {
            downloader.Pause = checkBoxPause.Checked;
            if (PauseCheckedChanging != null)
            {
                PauseCheckedChanging();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Stop();
            if (CancelDownloadEvent != null)
            {
                CancelDownloadEvent(this);
            }
        }

        #endregion
    }
}
