using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapEngine;
using MapSend.Communication;
using MapSend.Properties;

namespace MapSend.RMP
{
    /// <summary>
    /// Runs the imagery downloads the user queued (each into an RMP package in the profile's maps
    /// folder), shows them in the downloads window and, when one is finished, copies the package
    /// to the GPS unit.
    /// </summary>
    public class RMPDownloadManager
    {
        /// <summary>
        /// One queued map: its name, package file and what is downloaded into it.
        /// </summary>
        public class RMPMapInfo
        {
            private string name;
            private string rmpFileName;
            private string cachePath;
            private string unitID;
            private MWorldRect worldRect;
            private int minLevel;
            private int maxLevel;

            public RMPMapInfo(string name, string rmpFileName, string cachePath, string unitID, MWorldRect worldRect, int minLevel, int maxLevel)
            {
                this.name = name;
                this.rmpFileName = rmpFileName;
                this.cachePath = cachePath;
                this.unitID = unitID;
                this.worldRect = worldRect;
                this.minLevel = minLevel;
                this.maxLevel = maxLevel;
            }

            public string Name { get { return name; } }
            public string RmpFileName { get { return rmpFileName; } }
            /// <summary>Folder the tiles are downloaded into before they are packed.</summary>
            public string CachePath { get { return cachePath; } }
            /// <summary>Serial number of the unit the subscription is for.</summary>
            public string UnitID { get { return unitID; } }
            public MWorldRect WorldRect { get { return worldRect; } }
            public int MinLevel { get { return minLevel; } }
            public int MaxLevel { get { return maxLevel; } }
        }

        private MapSendContext context;
        private List<RMPMapInfo> maps = new List<RMPMapInfo>();
        private RmpDownloadForm downloadForm;

        public RMPDownloadManager(MapSendContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Queues the download of the area at levels minLevel to maxLevel into the package
        /// &lt;maps folder&gt;&lt;name&gt;.rmp and starts it.
        /// </summary>
        public void DownloadMap(string name, string serialNumber, MWorldRect worldRect, int minLevel, int maxLevel, ProviderUserDataBase providerUserData)
        {
            RMPMapInfo mapInfo = new RMPMapInfo(name,
                UserProfile.CurrentProfile.MapsFolder + name + ".rmp",
                UserProfile.CurrentProfile.DataFolder + "RMPCache\\" + name,
                serialNumber, worldRect, minLevel, maxLevel);
            maps.Add(mapInfo);
            GetDownloadForm().AddDownload(mapInfo, providerUserData);
        }

        public int DownloadsCount()
        {
            return maps.Count;
        }

        /// <summary>
        /// True when a map of that name (in any case) is queued.
        /// </summary>
        public bool MapIsLoaded(string name)
        {
            foreach (RMPMapInfo map in maps)
            {
                if (string.Compare(map.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public void ShowRMPDownloadForm()
        {
            RmpDownloadForm form = GetDownloadForm();
            form.Show();
            form.WindowState = FormWindowState.Normal;
            form.BringToFront();
        }

        /// <summary>
        /// Stops every download (the program is closing).
        /// </summary>
        public void StopAllDownloads()
        {
            if (downloadForm != null && !downloadForm.IsDisposed)
            {
                downloadForm.StopAllDownloads();
            }
        }

        private RmpDownloadForm GetDownloadForm()
        {
            if (downloadForm == null || downloadForm.IsDisposed)
            {
                downloadForm = new RmpDownloadForm();
                downloadForm.DownloadComplete += new RmpDownloadForm.DownloadCompleteEventHandler(OnDownloadComplete);
                downloadForm.CancelDownloadEvent += new RmpDownloadForm.CancelDownloadEventHandler(OnCancelDownload);
                downloadForm.CacheIsEmptyEvent += new RmpDownloadForm.CacheIsEmptyEventHandler(OnCacheIsEmpty);
            }
            return downloadForm;
        }

        /// <summary>
        /// Takes a finished, cancelled or failed map off the list and drops its tiles.
        /// </summary>
        private void RemoveMap(RMPMapInfo mapInfo)
        {
            maps.Remove(mapInfo);
            downloadForm.RemoveDownload(mapInfo);
            try
            {
                if (Directory.Exists(mapInfo.CachePath))
                {
                    Directory.Delete(mapInfo.CachePath, true);
                }
            }
            catch
            {
            }
        }

        #region Download events

        /// <summary>
        /// The package is written: it is copied to the GPS unit (which is asked for when it isn't
        /// connected).
        /// </summary>
        private void OnDownloadComplete(RMPMapInfo mapInfo)
        {
            RemoveMap(mapInfo);
            while (CurrentDevice.Device == null)
            {
                if (MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringGPSErrNotConnected, Resources.StringError,
                        MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                {
                    return;
                }
            }
            RMPSaveToMyGPSForm saveForm = new RMPSaveToMyGPSForm(mapInfo);
            saveForm.ShowDialog(MainFrame2007.Instance);
            saveForm.Dispose();
        }

        private void OnCancelDownload(RMPMapInfo mapInfo)
        {
            RemoveMap(mapInfo);
            MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringRMPMapCancelled, Resources.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Not one tile of the area could be had: there is no package to save.
        /// </summary>
        private void OnCacheIsEmpty(RMPMapInfo mapInfo)
        {
            RemoveMap(mapInfo);
            MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringUnableToDownloadImagery, Resources.StringError,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion
    }
}
