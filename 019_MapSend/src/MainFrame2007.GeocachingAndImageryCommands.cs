/*
 * Handles the main form's ribbon commands for GPS logging, map orientation and the track icon,
 * geocaching, contact placement and imagery download. Most handlers read or change state held in
 * mapsendContext, such as the profile, the web service and the download and regional-cache
 * managers, and then redraw or re-enable ribbon items to match. Tool commands swap the map's
 * InputListener between a specialised listener and a NavigationListener. After each swap,
 * SetInstrumentStates refreshes the ribbon's tool buttons to match the active listener.
 */
using System;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;

using MapSend.Utils;
using MapSend.MapControls;
using MapSend.Discover;
using MapSend.GroundSpeakAPI;
using MapSend.RMP;
using MapSend.CommonControls;
using MapSend.MyGPS.NewDBScheme;
using MapSend.Properties;
using MapSend.Tracks;

namespace MapSend
{
    /// <summary>
    /// Office 2007 style ribbon main form.
    /// </summary>
    public partial class MainFrame2007 : Office2007RibbonForm
    {
        /// <summary>
        /// Enumerates type of opening files.
        /// </summary>
        private enum OpenDataType { MapData, UserData, MultimediaData, Nothing, InvalidData };

        #region Handling events

        private void buttonItemGPSLoggingShow_Click(object sender, EventArgs e)
        {
            // The viewer opens only when the log has points; with an empty log the click does
            // nothing.
            if (GPSLog.HasPoints)
            {
                GPSLog.Show();
            }
        }

        private void buttonItemGPSLoggingSave_Click(object sender, EventArgs e)
        {
            if (GPSLog.HasPoints)
            {
                GPSLog.Save();
            }
        }

        private void buttonItemGPSLoggingClear_Click(object sender, EventArgs e)
        {
            if (GPSLog.HasPoints)
            {
                // Unsaved points trigger a three-way prompt. Cancel aborts. Yes saves first and
                // aborts if Save returns false, so the points survive a failed save. No falls
                // through and discards them.
                if (GPSLog.NeedToSave)
                {
                    DialogResult res = MessageBoxEx.Show(this, Properties.Resources.stringGPSLogSavePrompt, Properties.Resources.StringWarning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (res == DialogResult.Cancel)
                    {
                        return;
                    }

                    if (res == DialogResult.Yes && !GPSLog.Save())
                    {
                        //Failed to save.
                        return;
                    }
                }

                GPSLog.Clear();
            }

            // This runs even when the log was already empty, so the navigation buttons are
            // refreshed after every click.
            SetNavigateStates();
        }

        private void buttonItemGPSLoggingAutoPan_Click(object sender, EventArgs e)
        {
            // The model flag is flipped first and then copied onto the button, so the ribbon
            // always shows the model's state rather than its own toggled state.
            ModelManager.AutoPan = !ModelManager.AutoPan;
            this.buttonItemGPSLoggingAutoPan.Checked = ModelManager.AutoPan;
        }

        private void buttonItemTrackUp_Click(object sender, EventArgs e)
        {
            // Track-up and north-up exclude each other: turning one on forces the other off in
            // both the model and the ribbon. Clicking an active mode again leaves neither on.
            // Example: TrackUp=false, NorthUp=true, then a click here gives TrackUp=true and
            // NorthUp=false.
            ModelManager.TrackUp = !ModelManager.TrackUp;
            ModelManager.NorthUp = false;
            
            this.buttonItemTrackUp.Checked = ModelManager.TrackUp;
            this.buttonItemNorthUp.Checked = false;
        }

        private void buttonItemNorthUp_Click(object sender, EventArgs e)
        {
            ModelManager.TrackUp = false;
            ModelManager.NorthUp = !ModelManager.NorthUp;
           
            this.buttonItemTrackUp.Checked = false;
            this.buttonItemNorthUp.Checked = ModelManager.NorthUp;
        }

        /// <summary>
        /// This write-only setter checks exactly one of the two icon buttons and points the map's
        /// 3D model at the matching .x mesh and .png texture under Media\Models beside the
        /// executable. Any value other than Arrow selects the car files.
        /// </summary>
        private MyProfile.TrackLogIconType TrackLogIcon
        {
            set
            {
                this.buttonItemArrow.Checked = value == MyProfile.TrackLogIconType.Arrow;
                this.buttonItemCar.Checked = !this.buttonItemArrow.Checked;

                if (this.buttonItemArrow.Checked)
                {
                    this.mainControl.MainView.MapView.Model.ModelFilePath = Application.StartupPath + @"\Media\Models\arrow.x";
                    this.mainControl.MainView.MapView.Model.TextureFilePath = Application.StartupPath + @"\Media\Models\arrow.png";
                }
                else
                {
                    this.mainControl.MainView.MapView.Model.ModelFilePath = Application.StartupPath + @"\Media\Models\car.x";
                    this.mainControl.MainView.MapView.Model.TextureFilePath = Application.StartupPath + @"\Media\Models\car.png";
                }
            }
        }
        
        private void buttonItemArrow_Click(object sender, EventArgs e)
        {
            // Clicking the icon that is already selected is ignored, which avoids reloading the
            // model and redrawing the map for no change.
            if (this.buttonItemArrow.Checked)
            {
                return;
            }
            // The choice is stored in the profile first and then read back through TrackLogIcon,
            // so the buttons and the model follow the stored value. DrawMap(true) then repaints
            // with the new model.
            this.mapsendContext.MyProfile.TrackLogIcon = MyProfile.TrackLogIconType.Arrow;
            this.TrackLogIcon = this.mapsendContext.MyProfile.TrackLogIcon;
            this.mainMap.MapView.DrawMap(true);
        }
        
        private void buttonItemCar_Click(object sender, EventArgs e)
        {
            if (this.buttonItemCar.Checked)
            {
                return;
            }
            this.mapsendContext.MyProfile.TrackLogIcon = MyProfile.TrackLogIconType.Car;
            this.TrackLogIcon = this.mapsendContext.MyProfile.TrackLogIcon;
            this.mainMap.MapView.DrawMap(true);
        }
        #endregion             

        #region Handling events

        private void buttonItemOnline_Click(object sender, EventArgs e)
        {
            MessageBoxEx.Show(this, Resources.stringCommonInternetConnected, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        #endregion       

        private void qatCustomizeItem1_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            // Index 2 is taken to be the separator. Any exception, such as a shorter item list, is
            // swallowed so the popup still opens.
            try
            {
                //Hide separator
                this.qatCustomizeItem1.SubItems[2].Visible = false;
            }
            catch
            {
            }
        }

        private void buttonItemPublishNewCaches_Click(object sender, EventArgs e)
        {
            // After publishing, the device is asked again what remains, and both publish buttons
            // are enabled from that answer. A button therefore greys out once it has nothing left
            // to send.
            DeviceNewObjectsBase device = DeviceNewObjectsBase.GetInstance(this.mapsendContext, MapSend.Communication.CurrentDevice.Device);
            device.PublishNewObjects(true);
            this.buttonItemPublishLogs.Enabled = device.IsNewLogsExist();
            this.buttonItemPublishNewCaches.Enabled = device.IsNewObjectsExist();
        }
        
        private void buttonItemPublishLogs_Click(object sender, EventArgs e)
        {
            // Same refresh as for caches: publishing logs can also change whether the new-caches
            // button stays enabled, so both buttons are re-evaluated.
            DeviceNewObjectsBase device = DeviceNewObjectsBase.GetInstance(this.mapsendContext, MapSend.Communication.CurrentDevice.Device);       
            device.PublishNewLogs(true);
            this.buttonItemPublishLogs.Enabled = device.IsNewLogsExist();
            this.buttonItemPublishNewCaches.Enabled = device.IsNewObjectsExist();
        }

        #region Handling events

        private void buttonItemPocketQuery_Click(object sender, EventArgs e)
        {
            // With no access token on the web service the handler returns silently. Any exception
            // raised by the pocket-query dialog is swallowed.
            if (this.mapsendContext.GroundSpeakAPIWebService.AccessToken == null)
            {
                return;
            }
            try
            {
                PocketQueries frm = new PocketQueries(this.mapsendContext);
                frm.ShowDialog();
            }
            catch
            {
            }
        }

        #endregion

        #region Contact handlers


        private void buttonItemMapToolsContact_Click(object sender, EventArgs e)
        {
            // This acts as a toggle. An active contact listener is replaced by plain navigation;
            // any other listener is replaced by a fresh PlaceContactListener.
            if (this.mainMap.InputListener is PlaceContactListener)
            {
                this.mainMap.InputListener = new NavigationListener(this.mainMap, this.mapsendContext);
            }
            else
            {
                this.mainMap.InputListener = new PlaceContactListener(this.mainMap, this.mapsendContext);
            }

            SetInstrumentStates();
        }

        #endregion

        #region Help menu

        private void buttonItemQuickTime_Click(object sender, EventArgs e)
        {
            // The prompt is modal, and only a Yes result opens the download page through the
            // shell.
            QuickTimePrompt frm = new QuickTimePrompt(false);
            DialogResult res = frm.ShowDialog();
            if (res == DialogResult.Yes)
            {
                Common.ShellExecute("http://www.apple.com/quicktime/download/");
            }
        }

        #endregion


        private void buttonItemMyValnotixCreateAccount_Click(object sender, EventArgs e)
        {
            // This and the next three account and support handlers open an address configured in
            // URLSettings through the shell.
            Common.ShellExecute(URLSettings.CreateAccount);
        }

        private void buttonItemMyValnotixMyAccount_Click(object sender, EventArgs e)
        {
            Common.ShellExecute(URLSettings.MyAccount);
        }

        private void buttonItemMyValnotixSupport_Click(object sender, EventArgs e)
        {
            Common.ShellExecute(URLSettings.Support);
        }

        private void buttonItemMyValnotixSubmitTicket_Click(object sender, EventArgs e)
        {
            Common.ShellExecute(URLSettings.SubmitTicket);
        }

        private void buttonItemDisplayImagery_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Toggles the imagery-area selection tool per provider. A new RMPListener is installed
        /// when none is active or when the active one belongs to the other provider. Otherwise the
        /// map goes back to navigation. Example: with the DigitalGlobeUserData listener active,
        /// clicking the same provider reverts to navigation, while clicking the
        /// NationalGeographicUserData provider swaps listeners directly.
        /// </summary>
        private void CreateRMP(ProviderUserDataBase providerUserData)
        {
            RMPListener rmpL = this.mainMap.InputListener as RMPListener;

            //If there is no RMP listeners or one listener is RMP and another one is not RMP.
            if (rmpL == null || (rmpL.ProviderUserData is DigitalGlobeUserData && providerUserData is NationalGeographicUserData) || (rmpL.ProviderUserData is NationalGeographicUserData && providerUserData is DigitalGlobeUserData))
            {
                rmpL = new RMPListener(this.mainMap, this.mapsendContext, providerUserData);
                this.mainMap.InputListener = rmpL;
                // The selection rectangle is seeded from the current map position only after the
                // listener is installed on the map.
                rmpL.SetWorldRectFromCurrentPosition();
            }
            else
            {
                this.mainMap.InputListener = new NavigationListener(this.mainMap, this.mapsendContext);
            }

            SetInstrumentStates();
        }

        #region Regional Caches
        
        /// <summary>
        /// Enabling needs an access token. A request to enable without one falls into the else
        /// branch and switches the mode off instead. Both branches end with WebChanged.
        /// </summary>
        public void SetRegionalCachesMode(Boolean value, Boolean showUpgradeMessage)
        {
            // The token is captured on entry so the upgrade prompt can be suppressed when the
            // profile's token no longer equals it by the time the check runs.
            String oldAccessToken = this.mapsendContext.MyProfile.AccessToken;

            if (value && this.mapsendContext.GroundSpeakAPIWebService.AccessToken != null)
            {
                this.mapsendContext.MyProfile.RegionalCachesMode = true;
                this.buttonItemRegionalCachesMode.Checked = true;
               
                MapEngine.MVisibleRect rect = this.mainMap.MapView.coordinateSystem.GetVisibleRect();
                // Only the currently visible map rectangle is requested; the download is not for
                // the whole map.
                this.mapsendContext.RegionalCachesManager.DownloadGeocachesByRegion(rect);

                // The upgrade form appears only when the caller asks for it, the membership level
                // is Basic, and the profile token is unchanged.
                if (showUpgradeMessage && this.mapsendContext.GroundSpeakAPIWebService.MembershipLevel == MembershipLevel.Basic && oldAccessToken == this.mapsendContext.MyProfile.AccessToken)
                {
                    // Show Basic Account Upgrade form.
                    BasicAccountUpgradeForm form = new BasicAccountUpgradeForm();
                    form.ShowDialog();
                }
            }
            else
            {
                // Turning the mode off clears the profile flag and the button, stops any running
                // download and hides the progress indicator.
                this.mapsendContext.MyProfile.RegionalCachesMode = false;
                this.buttonItemRegionalCachesMode.Checked = false;
                this.mapsendContext.RegionalCachesManager.StopDownload();

                mainMap.GeocachingDownloadProgress.Status = GeocachingLiveProgress.ProgressStatus.Hidden;
            }

            this.mapsendContext.WebChanged();

        }


        private void buttonItemRegionalCachesMode_Click(object sender, EventArgs e)
        {
            // The ribbon click passes true so the Basic-account upgrade prompt can appear. Other
            // callers may pass false to skip it.
            SetRegionalCachesMode(!this.mapsendContext.MyProfile.RegionalCachesMode, true);
        }

        #endregion

        #region GeoCaching

        private void buttonItemLogin_Click(object sender, EventArgs e)
        {
            this.mapsendContext.GroundSpeakAPIWebService.ReLogin();
        }

        private void buttonItemFilters_Click(object sender, EventArgs e)
        {
            // The filter dialog is seeded with the current map centre.
            FilterForm frm = new FilterForm(this.mapsendContext, this.mainMap.MapView.coordinateSystem.Center);

            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                // On OK, the chosen filter runs inside a progress dialog, as a web search or
                // otherwise depending on the filter dialog's choice. Any exception from that
                // dialog is swallowed.
                GSFilter filter = frm.GSFilter;

                try
                {
                    ProgressFilterForm progressFilterForm = new ProgressFilterForm(filter, this.mapsendContext, frm.IsWebSearch);
                    progressFilterForm.ShowDialog(this);
                }
                catch
                {
                }
            }
        }

        #endregion

        #region DG Imagery

        private void buttonItemDGDownloadImagery_Click(object sender, EventArgs e)
        {
            // Toggles the imagery selection tool for the DigitalGlobeUserData provider; see
            // CreateRMP.
            CreateRMP(this.mapsendContext.DigitalGlobeUserData);
        }

        private void buttonItemDGMyAccount_Click(object sender, EventArgs e)
        {

            // The login dialog edits this provider's user data object held in mapsendContext.
            ProviderUserLogin frm = new ProviderUserLogin(this.mapsendContext.DigitalGlobeUserData);
            frm.ShowDialog(this);
        }

        private void buttonItemDGPurchaseSubscription_Click(object sender, EventArgs e)
        {
            Common.OpenMyValnotixURL(URLSettings.DGSubscription, true);
        }

        private void buttonItemDGCurrentDownloads_Click(object sender, EventArgs e)
        {
            // Both providers' current-downloads commands open the same download form from the
            // shared DownloadManager.
            this.mapsendContext.DownloadManager.ShowRMPDownloadForm();
        }

        #endregion

        #region NG Imagery

        private void buttonItemNGDownloadImagery_Click(object sender, EventArgs e)
        {
            // Toggles the imagery selection tool for the NationalGeographicUserData provider; see
            // CreateRMP.
            CreateRMP(this.mapsendContext.NationalGeographicUserData);
        }

        private void buttonItemNGMyAccount_Click(object sender, EventArgs e)
        {
            // Same login dialog as the other provider, bound to this provider's user data.
            ProviderUserLogin frm = new ProviderUserLogin(this.mapsendContext.NationalGeographicUserData);
            frm.ShowDialog(this);
        }

        private void buttonItemNGPurchaseSubscription_Click(object sender, EventArgs e)
        {
            Common.OpenMyValnotixURL(URLSettings.NGSubscription, true);
        }

        private void buttonItemNGCurrentDownloads_Click(object sender, EventArgs e)
        {
            this.mapsendContext.DownloadManager.ShowRMPDownloadForm();
        }

        #endregion

        private void buttonItemDGImagery_Click(object sender, EventArgs e)
        {
            // Second ribbon entry for the same toggle as buttonItemDGDownloadImagery_Click.
            CreateRMP(this.mapsendContext.DigitalGlobeUserData);
        }

        private void buttonItemNGImagery_Click(object sender, EventArgs e)
        {
            // Second ribbon entry for the same toggle as buttonItemNGDownloadImagery_Click.
            CreateRMP(this.mapsendContext.NationalGeographicUserData);
        }
    }
}
