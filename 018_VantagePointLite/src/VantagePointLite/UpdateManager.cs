/*
 * Checks for updates to a GPS device's firmware, its maps and two desktop applications, and offers
 * the ones it finds for installation. CheckUpdatesAvailability asks an AUServiceWrapper about each
 * identity document and keeps the result in availableUpdateInfo. OfferToUpdate shows that result
 * in a modal dialog and passes the chosen items to an Installer. When automatic checking is on, a
 * Windows Forms timer connects to the device every 15 minutes, runs the check and raises
 * UpdateAvailable; if no device is found, it checks the last known device instead. The auto-check
 * flag, an "Updated" marker and the last device identity are saved as XML under the user's
 * Personal folder, and LoadSettings reads them back.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using VantagePointLite.Communication;
using System.Windows.Forms;
using VantagePointLite.Properties;
using System.IO;

namespace VantagePointLite
{
    // stores all info about available updates
    public class UpdateAvailableInfo
    {
        /// <summary>
        /// Each field is null when no update of that kind was found; maps is null rather than empty
        /// when no map has an update, because CheckUpdatesAvailability only creates the list on the
        /// first hit.
        /// </summary>
        public ProductVersionInfo firmware;
        public ProductVersionInfo VantagePoint;
        public ProductVersionInfo VPLite;
        public List<ProductVersionInfo> maps;

        public UpdateAvailableInfo(ProductVersionInfo firmware, ProductVersionInfo VP, 
            ProductVersionInfo VPLite, List<ProductVersionInfo> maps)
        {
            this.firmware = firmware;
            this.VantagePoint = VP;
            this.VPLite = VPLite;
            this.maps = maps;
        }
    }

    // stores an event info
    public class UpdateAvailableEventArgs
    {
        // 'true' if updates are available for the last connected device, which is no longer connected
        public bool isAvailForLastConnectedDevice;
        public UpdateAvailableEventArgs(bool isAvailForLastDev)
        {
            this.isAvailForLastConnectedDevice = isAvailForLastDev;
        }
    }
    
    public class UpdateManager
    {
        // defines whether application must check for updates regularly
        private bool checkAutomatically;
        
        /// <summary>
        /// Set only while OfferToUpdate's dialog is open; OfferToUpdate returns early while it is
        /// non-null, so a second dialog is never stacked on the first.
        /// </summary>
        private UpdatesListForm updatesForm;
        // triggers regular checking for updates
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        
        // stores info (guid, path on device) about last connected device
        private XmlDocument deviceGUID;
        // stores info (guid, path to transfer imported files) about last connected VantagePoint
        private XmlDocument VantagePointGUID;
        // stores info (guid, path to transfer imported files) about VantagePoint Lite
        private XmlDocument LiteGUID;
        // stores info (guid, path on device) about maps currently present on connected device
        private List<MapGUIDInfo> mapGUIDs;
        /// <summary>
        /// Answers, for one identity document, whether an update exists, and supplies its product
        /// info; callers wrap each call in try/catch, so a throwing call costs only that one
        /// product.
        /// </summary>
        private AUServiceWrapper updatesChecker;
        /// <summary>
        /// Result of the latest check. CheckUpdatesAvailability resets it to null first, so it
        /// stays null after a check that found nothing or hit a server failure.
        /// </summary>
        private UpdateAvailableInfo availableUpdateInfo;

        /// <summary>
        /// Raised only from timer ticks; the args flag tells handlers whether the update is for a
        /// device that is no longer connected.
        /// </summary>
        public event UpdateAvailableEventHandler UpdateAvailable;

        // Is used for synchronization of VantagePoint Lite and GPS actions
        private bool isBusy;

        /// <summary>
        /// The timer starts here only when automatic checking is requested; otherwise the
        /// CheckAutomatically setter starts it later.
        /// </summary>
        public UpdateManager(Boolean checkAutomatically)
        {
            this.checkAutomatically = checkAutomatically;
            updatesChecker = new AUServiceWrapper();
            
            timer.Interval = 900000; // 15 min
            timer.Tick += new EventHandler(timer_Tick);
            if(checkAutomatically)
                timer.Start();
        }

        /// <summary>
        /// Hard-coded version inserted into the post-update message that LoadSettings shows.
        /// </summary>
        public static string Version
        {
            get 
            {
                return "2.43";
            }
        }

        // indicates whether application checks for software updates regularly
        public Boolean CheckAutomatically
        {
            get { return checkAutomatically; }
            // Starts or stops the timer only when the value actually changes. Settings are saved
            // and the interface refreshed on every assignment, so MainForm.Instance must already
            // exist, including when LoadSettings calls this.
            set 
            {
                if (value && !checkAutomatically)
                {
                    checkAutomatically = true;
                    timer.Start();
                }
                else if (!value && checkAutomatically)
                {
                    checkAutomatically = false;
                    timer.Stop();
                }
                // Passing false writes no Updated element, so any pending post-update notice is
                // removed from the settings file.
                SaveSettings(false);
                MainForm.Instance.UpdateInterfaceState();
            }
        }

        /// <summary>
        /// True while a check or the update dialog is in progress; timer ticks and OfferToUpdate do
        /// nothing while it is set.
        /// </summary>
        public Boolean IsBusy
        {
            get
            {
                return isBusy;
            }
        }

        public UpdateAvailableInfo AvailableUpdates
        {
            get
            {
                return availableUpdateInfo;
            }
        }

        // check for updates which can be installed on last connected device
        public LookForUpdateResult CheckUpdatesAvailabilityForRemovedDevice()
        {
            // With no remembered device identity, neither saved in a file nor left by an earlier
            // check, there is nothing to check.
            if (deviceGUID == null)
                return LookForUpdateResult.NotAvailable;
            
            // check for updates which can be installed on device
            ProductVersionInfo firmware = null;
            try
            {
                // Only firmware is checked for a removed device; maps and applications are not
                // queried on this path.
                LookForUpdateResult res = updatesChecker.IsUpdateAvailable(deviceGUID);
                
                if (res == LookForUpdateResult.Available)
                {
                    firmware = GUIDProvider.GetProductVerInfo(updatesChecker.GetProductInfo(deviceGUID));
                    firmware.type = ProductType.Firmware;
                }
                else if (res == LookForUpdateResult.ServerFail)
                {
                    isBusy = false;
                    return LookForUpdateResult.ServerFail;
                }
            }
            catch
            {
                // An exception from the service or from reading product info counts as "no
                // firmware update", not as a failure.
                firmware = null;
            }
            
            // if there are updates
            if (firmware != null)
            {
                // Replaces any earlier result with firmware-only info, so application and map
                // updates are not offered from this path.
                availableUpdateInfo = new UpdateAvailableInfo(firmware, null, null, null);
                isBusy = false;
                return LookForUpdateResult.Available;
            }
            isBusy = false;
            return LookForUpdateResult.NotAvailable;
        }
        
        // check for updates which can be installed on connected device
        public LookForUpdateResult CheckUpdatesAvailability(XmlDocument gpsGUID, List<MapGUIDInfo> mapsGUIDs)
        {
            #region Preparations
            // Set first so that ticks and OfferToUpdate back off during the check; every return
            // below clears it again.
            isBusy = true;

            Boolean isGPSConnected = false;
            
            if (gpsGUID != null)
            {
                // A null gpsGUID keeps the previously remembered device, so
                // CheckUpdatesAvailabilityForRemovedDevice can still use it after the device is
                // unplugged.
                deviceGUID = gpsGUID;
                isGPSConnected = true;
            }
            // Replaced on every call, even with null, so maps from an earlier device are not
            // checked again.
            mapGUIDs = mapsGUIDs;

            // Both application identities are read again on every check.
            VantagePointGUID = GUIDProvider.GetVPGUID();
            LiteGUID = GUIDProvider.GetLiteGUID();

            // Cleared up front so that an early ServerFail return leaves no stale result to offer.
            availableUpdateInfo = null; 
            #endregion

            #region Check for updates which can be installed on device and VantagePoint Lite
            // check for updates which can be installed on device
            ProductVersionInfo deviceFirmware = null;
            if (isGPSConnected)
            {
                try
                {
                    LookForUpdateResult res = updatesChecker.IsUpdateAvailable(deviceGUID);
                    if (res == LookForUpdateResult.Available)
                    {
                        deviceFirmware = GUIDProvider.GetProductVerInfo(updatesChecker.GetProductInfo(deviceGUID));
                        deviceFirmware.type = ProductType.Firmware;
                    }
                    else if (res == LookForUpdateResult.ServerFail)
                    {
                        // A server failure on the device check stops the whole check before
                        // applications and maps are queried. For the application and map checks
                        // below, only Available is tested, so a failure there just counts as no
                        // update.
                        isBusy = false;
                        return LookForUpdateResult.ServerFail;
                    }
                }
                catch
                {
                    deviceFirmware = null;
                }
            }
            // check for updates which can be installed on VantagePoint Lite
            ProductVersionInfo VPLUpdateInfo = null;
            try
            {
                if (updatesChecker.IsUpdateAvailable(VantagePointGUID) == LookForUpdateResult.Available)
                {
                    VPLUpdateInfo = GUIDProvider.GetProductVerInfo(updatesChecker.GetProductInfo(VantagePointGUID));
                    VPLUpdateInfo.type = ProductType.VantagePoint;
                }
            }
            catch
            {
                VPLUpdateInfo = null;
            }
            ProductVersionInfo liteUpdateInfo = null;
            try
            {
                if (updatesChecker.IsUpdateAvailable(LiteGUID) == LookForUpdateResult.Available)
                {
                    liteUpdateInfo = GUIDProvider.GetProductVerInfo(updatesChecker.GetProductInfo(LiteGUID));
                    liteUpdateInfo.type = ProductType.VantagePointLite;
                }
            }
            catch
            {
                liteUpdateInfo = null;
            }
            #endregion

            #region Check for maps updates
            List<ProductVersionInfo> mapsUpdateInfo = null;
            // check for maps updates
            if (mapGUIDs != null && mapGUIDs.Count > 0)
            {
                // Each map is checked on its own; an exception skips only that map.
                foreach (MapGUIDInfo mapGUID in mapGUIDs)
                {
                    try
                    {
                        if (updatesChecker.IsUpdateAvailable(mapGUID.GUID) == LookForUpdateResult.Available)
                        {
                            if (mapsUpdateInfo == null)
                                mapsUpdateInfo = new List<ProductVersionInfo>();
                            ProductVersionInfo mapUpdateInfo = GUIDProvider.GetProductVerInfo(updatesChecker.GetProductInfo(mapGUID.GUID));
                            mapUpdateInfo.type = ProductType.Map;
                            // Records which file on the device this map update replaces.
                            mapUpdateInfo.pathOfFileToBeUpdated = mapGUID.pathOnDevice;
                            mapsUpdateInfo.Add(mapUpdateInfo);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            #endregion
            
            #region Check whether there are updates
            // if there are updates
            if (deviceFirmware != null || VPLUpdateInfo != null || liteUpdateInfo != null || mapsUpdateInfo != null)
            {
                // Any one kind of update is enough to report Available; the kinds with no update
                // stay null inside the info.
                availableUpdateInfo = new UpdateAvailableInfo(deviceFirmware, VPLUpdateInfo, liteUpdateInfo, mapsUpdateInfo);
                isBusy = false;
                return LookForUpdateResult.Available;
            }
            isBusy = false;
            return LookForUpdateResult.NotAvailable;
            #endregion
        }

        // displays dialog with proposal to install updates
        public void OfferToUpdate()
        {
            // Shows nothing while busy, while a dialog is already open, or when the last check
            // found nothing.
            if (isBusy || updatesForm != null || availableUpdateInfo == null)
                return;

            isBusy = true;

            // Stopping the timer first matters because ShowDialog runs its own message loop, in
            // which timer ticks could otherwise fire and start a check.
            SuspendChecking();
            updatesForm = new UpdatesListForm(availableUpdateInfo);
            updatesForm.ShowDialog();

            switch (updatesForm.WhatToDo)
            {
                case UpdateListFormResult.Close:
                    {
                        ResumeChecking();
                        break;
                    }

                case UpdateListFormResult.DontRemind:
                    {
                        ResumeChecking();
                        // ResumeChecking runs while the flag is still true, so the timer is
                        // started and then stopped again by the setter, which also saves the
                        // setting.
                        CheckAutomatically = false;
                        break;
                    }

                case UpdateListFormResult.Install:
                    {
                        // Items are queued as firmware, VantagePoint, then maps, with VPLite added
                        // last.
                        List<ProductVersionInfo> updates = new List<ProductVersionInfo>();
                        if (updatesForm.ProductsToInstall.firmware != null)
                            updates.Add(updatesForm.ProductsToInstall.firmware);
                        if (updatesForm.ProductsToInstall.VantagePoint != null)
                            updates.Add(updatesForm.ProductsToInstall.VantagePoint);
                        if (updatesForm.ProductsToInstall.maps != null && updatesForm.ProductsToInstall.maps.Count > 0)
                        {
                            foreach (ProductVersionInfo map in updatesForm.ProductsToInstall.maps)
                                updates.Add(map);
                        }
                        if (updatesForm.ProductsToInstall.VPLite != null)
                            updates.Add(updatesForm.ProductsToInstall.VPLite);
                        
                        // process installation
                        Installer installer = new Installer(this);
                        // On the install path, checking is resumed only from this handler, not
                        // before this method returns.
                        installer.UpdatesProcessed += new UpdatesProcessedEventHandler(OnInstallationFinished);
                        installer.ProcessUpdates(updates);
                        break;
                    }
            }
            
            // Cleared whatever the user chose, so the next OfferToUpdate can open a new dialog.
            updatesForm = null;
            isBusy = false;
        }

        /// <summary>
        /// Passing true adds an Updated element set to True, which LoadSettings reads on the next
        /// start to show the "updated" message.
        /// </summary>
        public void SaveSettings(Boolean beforeVPLiteUpdate)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlNode nSettings = doc.AppendChild(doc.CreateElement("Settings"));
            XmlNode temp = doc.CreateNode(XmlNodeType.Element, "CheckAutomatically", "");
            temp.InnerText = checkAutomatically.ToString();
            nSettings.AppendChild(temp);

            if (beforeVPLiteUpdate)
            {
                temp = doc.CreateNode(XmlNodeType.Element, "Updated", "");
                temp.InnerText = bool.TrueString;
                nSettings.AppendChild(temp);
            }

            // save settings
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "VantagePoint" +
                    Path.DirectorySeparatorChar + "Common" + Path.DirectorySeparatorChar;
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            // The file is rewritten whole on each call, so an earlier Updated marker survives only
            // if this call also passes true.
            doc.Save(path + "VPLiteSettings.xml");
            
            // save GPS GUID
            if (deviceGUID != null)
            {
                // Written only when a device is known; otherwise any older LastDeviceGUID.xml file
                // is left as it is.
                deviceGUID.Save(path + "LastDeviceGUID.xml");
            }
        }

        // loads settings from the file
        public void LoadSettings()
        {
            // load last device GUID
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) +
                Path.DirectorySeparatorChar + "VantagePoint" + Path.DirectorySeparatorChar + "Common" + Path.DirectorySeparatorChar;
            // A file that fails to load resets deviceGUID to null, which turns
            // CheckUpdatesAvailabilityForRemovedDevice into NotAvailable.
            if (File.Exists(path + "LastDeviceGUID.xml"))
            {
                try
                {
                    deviceGUID = new XmlDocument();
                    // With no resolver, external resources referenced by the file are not fetched
                    // while it loads.
                    deviceGUID.XmlResolver = null;
                    deviceGUID.Load(path + "LastDeviceGUID.xml");
                }
                catch
                {
                    // file isn't correct
                    this.deviceGUID = null;
                }
            }

            // load settings
            string filePath = path + "VPLiteSettings.xml";
            if (!File.Exists(filePath)) 
                return;
            
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(filePath);
                XmlNode updated = doc.SelectSingleNode("/Settings/Updated");
                if (updated != null)
                {
                    // true.ToString() gives "True", the same text SaveSettings writes with
                    // bool.TrueString.
                    if (updated.InnerText == true.ToString())
                    {
                        string updatedInfo = string.Format(Resources.stringUpdatedInfo, Version);
                        MessageBox.Show(updatedInfo, Resources.stringVPLite,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                XmlNode autoChecking = doc.SelectSingleNode("/Settings/CheckAutomatically");
                if (autoChecking == null)
                    return;

                // Going through the property saves the settings again without the Updated marker,
                // so the message appears once. Example: a file with Updated=True and
                // CheckAutomatically=False shows the message, then gets rewritten with only
                // CheckAutomatically=False. ToLower lets the "True" written by bool.ToString
                // match.
                CheckAutomatically = autoChecking.InnerText.ToLower() == "true";
            }
            catch
            {
                try
                {
                    // A settings file that can't be parsed is deleted, so defaults apply and the
                    // next SaveSettings writes a fresh one.
                    File.Delete(filePath);
                }
                catch
                {
                    // if file couldn't be deleted, then it'll be overwritten later
                }
            }
        }

        // stops checking for updates
        private void SuspendChecking()
        {
            // The timer runs only while checkAutomatically is true, so it is touched only in that
            // case; the check-updates command on MainForm is disabled either way.
            if(checkAutomatically)
                timer.Stop();
            MainForm.Instance.CheckUpdatesEnabled = false;
        }
        
        // resumes checking for updates
        private void ResumeChecking()
        {
            if (checkAutomatically)
                timer.Start();
            MainForm.Instance.CheckUpdatesEnabled = true;
        }  
      
        private void timer_Tick(object sender, EventArgs e)
        {
            // Skips this tick while a check or the dialog is active; the timer keeps running, so
            // the next tick tries again.
            if(isBusy)
                return;

            ConnectionData data = ConnectHelper.Connect();

            // The device and map identities are used only after a successful connection; otherwise
            // only the applications, and any remembered device, are checked.
            XmlDocument gui = (data.status == ConnectionResult.ConnectedSuccessfully) ? data.gpsGUID : null;
            List<MapGUIDInfo> MapsGUIDs = (data.status == ConnectionResult.ConnectedSuccessfully) ? data.mapsGUIDs : null;

            LookForUpdateResult res = CheckUpdatesAvailability(gui, MapsGUIDs);
            if (res == LookForUpdateResult.Available)
            {
                if (UpdateAvailable != null)
                    UpdateAvailable(this, new UpdateAvailableEventArgs(false));
            }
            else if(res == LookForUpdateResult.NotAvailable)
            {
                // The remembered device is checked only when the device is reported as not found,
                // not after other connection results. A ServerFail from the first check also skips
                // this fallback.
                if (data.status == ConnectionResult.DeviceNotFound)
                {
                    LookForUpdateResult r = CheckUpdatesAvailabilityForRemovedDevice();
                    if(r == LookForUpdateResult.Available)
                    {
                        if (UpdateAvailable != null)
                            UpdateAvailable(this, new UpdateAvailableEventArgs(true));
                    }
                }
            }

        }

        /// <summary>
        /// Called through the installer's UpdatesProcessed event to restore the timer and the check
        /// command that OfferToUpdate suspended.
        /// </summary>
        private void OnInstallationFinished(object sender, EventArgs e)
        {
            ResumeChecking();
        }
    }
}
