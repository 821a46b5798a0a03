/*
 * Shows one RmpDownloadControl per map download, stacked vertically, and resizes the window to
 * fit. A one-second timer refreshes every control. Each control's complete, cancel, cache-empty
 * and pause events are re-raised as this form's own events, carrying the control's map info.
 * Closing only hides the window while downloads remain. Removing the last download closes it for
 * real.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace MapSend.RMP
{
    public partial class RmpDownloadForm
    {
        #region Events

        /// <summary>
        /// The form's events carry the RMPMapInfo of the control that raised the original event, so
        /// subscribers never see the control itself.
        /// </summary>
        public event DownloadCompleteEventHandler DownloadComplete;
        public delegate void DownloadCompleteEventHandler(RMPDownloadManager.RMPMapInfo mapInfo);

        public event CancelDownloadEventHandler CancelDownloadEvent;
        public delegate void CancelDownloadEventHandler(RMPDownloadManager.RMPMapInfo mapInfo);

        public event CacheIsEmptyEventHandler CacheIsEmptyEvent;
        public delegate void CacheIsEmptyEventHandler(RMPDownloadManager.RMPMapInfo mapInfo);

        public event PauseChangeEventHandler PauseCheckedChanging;
        public delegate void PauseChangeEventHandler();
        #endregion

        /// <summary>
        /// List order is the vertical order on screen. Each control's index sets its Y position.
        /// </summary>
        List<RmpDownloadControl> downloadControlList = new List<RmpDownloadControl>();

        public RmpDownloadForm()
        {
            InitializeComponent();

            // Starts at zero height so each AddDownload can grow the window by one row.
            this.Height = 0;
            this.WindowState = FormWindowState.Normal;
            // The designer sets a 1000 ms interval, so every listed control is refreshed once a
            // second from here on.
            this.timer.Start();

            MainFrame2007.Instance.ColorSchemeChanged += new EventHandler(OnColorSchemeChanged);
        }

        public void StopAllDownloads()
        {
            foreach (RmpDownloadControl download in downloadControlList)
            {
                download.Stop();
            }
        }

        void OnColorSchemeChanged(object sender, EventArgs e)
        {
            this.BackColor = MainFrame2007.Instance.BackColor;
            this.InvalidateNonClient(true);
            this.Update();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            foreach (RmpDownloadControl downloadControl in downloadControlList)
            {
                downloadControl.UpdateUI();
            }
        }

        #region Form Events

        /// <summary>
        /// Closing form redirected to hide form
        /// </summary>
        private void RmpDownloadForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // With no downloads left, the close goes ahead. This is also what lets the Close call
            // in RemoveDownload succeed.
            if (downloadControlList.Count == 0)
            {   // All downloads completed or canceled
                return;
            }
            this.Hide();

            // Cancelling the close keeps the form and its downloads alive while it is hidden.
            e.Cancel = true;
        }

        #endregion


        #region Downloading Events

        private void RmpDownloadComplete(RmpDownloadControl sender)
        {
            if (DownloadComplete != null)
            {
                DownloadComplete.Invoke(sender.MapInfo);
            }
        }

        private void RmpCancelDownload(RmpDownloadControl sender)
        {
            if (CancelDownloadEvent != null)
            {
                CancelDownloadEvent.Invoke(sender.MapInfo);
            }
        }

        private void RmpCacheIsEmpty(RmpDownloadControl sender)
        {
            if (CacheIsEmptyEvent != null)
            {
                CacheIsEmptyEvent.Invoke(sender.MapInfo);
            }
        }

        private void PauseChecked()
        {
            if (PauseCheckedChanging != null)
            {
                PauseCheckedChanging.Invoke();
            }
        }

        /// <summary>
        /// Shows and raises the window, then appends a row. For example, with 40-pixel controls and
        /// two already listed, the new one goes to y = 5 + 45 × 2 = 95 and the window grows by 45.
        /// </summary>
        public void AddDownload(RMPDownloadManager.RMPMapInfo mapInfo, ProviderUserDataBase providerUserData)
        {
            if (!this.Visible)
            {
                this.Show();
            }
            this.WindowState = FormWindowState.Normal;
            this.BringToFront();

            RmpDownloadControl download = new RmpDownloadControl(mapInfo, providerUserData);
            // Leaves 6 pixels of width free inside the form.
            download.Width = this.Width - 6;
            this.Height += 5 + download.Height;
            download.Location = new Point(0, 5 + (5 + download.Height) * downloadControlList.Count);

            download.DownloadCompleteEvent += new RmpDownloadControl.DownloadCompleteDelegate(this.RmpDownloadComplete);
            download.CancelDownloadEvent += new RmpDownloadControl.CancelDownloadDelegate(this.RmpCancelDownload);
            download.CacheIsEmptyEvent += new RmpDownloadControl.CacheIsEmptyDelegate(this.RmpCacheIsEmpty);
            download.PauseCheckedChanging += new RmpDownloadControl.PauseChangeEventHandler(this.PauseChecked);

            this.Controls.Add(download);
            downloadControlList.Add(download);
            // Refreshes the new row at once instead of waiting for the next timer tick.
            download.UpdateUI();
        }

        /// <summary>
        /// Matches by reference, so only the same RMPMapInfo instance is found; if several match,
        /// the last one is removed. Unknown map info is ignored.
        /// </summary>
        public void RemoveDownload(RMPDownloadManager.RMPMapInfo mapInfo)
        {
            RmpDownloadControl removedDownload = null;
            foreach (RmpDownloadControl download in downloadControlList)
            {
                if (Object.ReferenceEquals(download.MapInfo, mapInfo))
                {
                    removedDownload = download;
                }
            }
            if (removedDownload == null)
            {
                return;
            }

            removedDownload.DownloadCompleteEvent -= new RmpDownloadControl.DownloadCompleteDelegate(this.RmpDownloadComplete);
            removedDownload.CancelDownloadEvent -= new RmpDownloadControl.CancelDownloadDelegate(this.RmpCancelDownload);
            removedDownload.CacheIsEmptyEvent -= new RmpDownloadControl.CacheIsEmptyDelegate(this.RmpCacheIsEmpty);
            removedDownload.PauseCheckedChanging -= new RmpDownloadControl.PauseChangeEventHandler(this.PauseChecked);

            downloadControlList.Remove(removedDownload);
            this.Controls.Remove(removedDownload);

            // Rebuilds the height from zero using the removed control's height for every row. For
            // example, removing one of three 40-pixel rows gives height 90 and positions 5 and 50.
            this.Height = 0;
            this.Height += (5 + removedDownload.Height) * downloadControlList.Count;
            for (int i = 0; i < downloadControlList.Count; i++)
            {
                downloadControlList[i].Location = new Point(0, 5 + (5 + removedDownload.Height) * i);
            }
            if (downloadControlList.Count == 0)
            {
                this.Close();
            }
        }
        #endregion
    }
}
