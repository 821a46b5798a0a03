/*
 * Builds and runs the main ribbon window that hosts the map view and wires the shared application
 * context to the ribbon controls. The constructor first checks that a DirectX device can be
 * created and that the context has a user-objects manager; if either fails it disposes itself and
 * stops. Otherwise it localizes the ribbon, hides tools the GPS type cannot use, subscribes to
 * context, engine, device and update events, starts an internet-check timer, builds the skin menu
 * and registers an IPC remoting service. OnLoad restores the saved ribbon layout, looks for a
 * device, opens any queued files and starts the update timer, and OnClosed writes the layout back.
 * WndProc reacts to device notifications by GUID and to file lists sent by other processes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using MapInfoAccess;
using DevComponents.DotNetBar;
using MapEngine;
using MapSend.Communication;
using MapSend.Discover;
using MapSend.MyGPS;
using MapSend.Planner;
using MapSend.Properties;
using MapSend.RMP;
using MapSend.Tracks;
using MapSend.UserProfile;
using MSPLibrary;
using VPInterface;

namespace MapSend
{
	/// <summary>
	/// Main window of Vantage Point.
	/// </summary>
    public partial class MainFrame2007 : Office2007RibbonForm
    {
        #region fields
        /// <summary>
        /// Compared in WndProc: the device check starts again only when more than 5 seconds have
        /// passed since this time. Starting at MinValue means the first notification always passes.
        /// </summary>
        DateTime forceDisconnectTime = DateTime.MinValue;
        MyGPS.UnitsInfoMan unitsInfoMan = new MyGPS.UnitsInfoMan();
        System.Windows.Forms.Timer checkInternetConnectionTimer = new System.Windows.Forms.Timer();
        System.Windows.Forms.Timer checkUpdateTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Set at the top of the constructor and returned by Instance, so it always refers to the
        /// most recently constructed window.
        /// </summary>
        static MainFrame2007 mainFrameInstance;
        const int WM_COPYDATA = 0x004A;
        /// <summary>
        /// Holds path arrays received through WM_COPYDATA until OpenFilesInFilesQueue handles them,
        /// so files sent before OnLoad are still opened there.
        /// </summary>
        Queue<string[]> filesQueue;
        bool filesQueueIsRun;
        bool isFileOperationPerformed;
        /// <summary>
        /// Set to true or false by WndProc when a device with the second GUID appears or goes away.
        /// </summary>
        bool isJCPConnected;
        bool needToRestart;
        /// <summary>
        /// When true, OnClosing skips the planner veto and the GPS log save prompt.
        /// </summary>
        bool isAutoUpdate;
        bool isUpdatePerformed;
        string selectedRibbonTab;
        MapSendContext mapsendContext;
        MainWindowControl2 mainControl;
        MainMapView mainMap;
        PrintControl prntControl;
        /// <summary>
        /// Kept alive by the ActiveMainControl setter, which disposes every other replaced control
        /// except this one and mainControl.
        /// </summary>
        MapSend.Discover.MyValnotixControl myValnotixControl;
        #endregion

        public MainFrame2007()
        {
            // Assigned before CheckDirectX, because its error boxes use Instance as their owner.
            mainFrameInstance = this;
            // Created before any early return, so WndProc can still queue files even if
            // construction stops.
            filesQueue = new Queue<String[]>();

            // If no device can be created, the rest of construction is skipped and mapsendContext
            // and mainControl stay null; Dispose checks both for null.
            if (!CheckDirectX())
            {
                Dispose();
                return;
            }

            SplashScreen.GenericSplashScreen.ShowSplashScreen();
            InitializeComponent();

            // An empty tooltip falls back to the text of the partners ribbon bar.
            if (this.buttonItemGeocache.Tooltip.Length == 0)
                this.buttonItemGeocache.Tooltip = ribbonBarPartners.Text;

            ribbonPanelHome.Visible = true;
            LocalizeRibbonBar();
            AdjustProfile();

            // A null UserObjectsManager on the new context counts as a failed start, handled the
            // same way as the DirectX failure.
            mapsendContext = new MapSendContext(this);
            if (mapsendContext.UserObjectsManager == null)
            {
                Dispose();
                return;
            }

            // Called once by hand to set the connection UI before the device event is subscribed
            // further down.
            OnGPSConnectionChanged(null, EventArgs.Empty);

            UpdateStatesNorthReferences();
            mapsendContext.MapPlaces.MapPlacesListChanged += new EventHandler(OnMapPlacesChanged);
            mapsendContext.MapEngine.MapDataChanged += new EventHandler(OnMapDataChanged);
            mapsendContext.UserDataChanged += new UserDataChangedEventHandler(OnUserDataChanged);
            mapsendContext.RegionalCachesManager.StartDownload += new EventHandler(OnStartDownload);
            mapsendContext.RegionalCachesManager.ScaleIsNotValid += new EventHandler(OnScaleIsNotValid);
            mapsendContext.RegionalCachesManager.EndDownload += new EventHandler(OnEndDownload);
            mapsendContext.MapsContainerChanged += new EventHandler(OnMapsContainerChanged);
            // Each handler is run once after subscribing, so the ribbon shows the current map
            // data, user data and maps container without waiting for the first event.
            OnMapDataChanged(this, EventArgs.Empty);
            OnUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
            OnMapsContainerChanged(this, EventArgs.Empty);

            // Polls every 5000 ms and is also run once immediately, so the online state is correct
            // from the start.
            checkInternetConnectionTimer.Tick += new EventHandler(OnCheckInternetConnection);
            checkInternetConnectionTimer.Interval = 5000;
            checkInternetConnectionTimer.Start();
            OnCheckInternetConnection(this, EventArgs.Empty);

            // Needs mapsendContext, because the region and skin menus read the profile and call
            // the map engine.
            InitRegionMenu();
            
            //Init skins menu.
            InitMapSkins();

            // mainControl must exist before the map-dependent steps below: mainMap, PrintControl
            // and SetInstrumentStates all read from it.
            mainControl = new MainWindowControl2(mapsendContext);
            mainControl.Dock = System.Windows.Forms.DockStyle.Fill;
            mainMap = mainControl.MainView;
            Communication.CurrentDevice.GPSConnectionChanged += new EventHandler(this.OnGPSConnectionChanged);
            this.mainPanel.Controls.Add(mainControl);
            mainMap.SetMousePosition();

            this.prntControl = new PrintControl(mainMap.MapView);

            Discover.AutoUpdate.NewVersionAvailable += new Discover.AutoUpdate.NewVersionDelegate(OnNewVersionAvailable);
            Discover.AutoUpdate.NewVersionInfoReceived += new Discover.AutoUpdate.NewVersionInfoDelegate(OnNewVersionInfoReceived);

                // Reads mainMap.InputListener and mainControl's right panel, so it has to run
                // after mainControl is built.
                SetInstrumentStates();
            SetNavigateStates();
            TrackLogIcon = mapsendContext.MyProfile.TrackLogIcon;
            buttonItemRegionalCachesMode.Checked = mapsendContext.MyProfile.RegionalCachesMode;
            // Run once to apply the current measure system, then subscribed so later changes
            // update the ribbon.
            OnMeasureSystemChanged(this, EventArgs.Empty);
            MapEngine.MeasureSystem.MeasureSystemChanged += new EventHandler(OnMeasureSystemChanged);
            // The context is handed to CMSDKInterface before the MSDKComm service type is
            // registered. With Singleton mode, one server object handles all remote calls. Any
            // exception is swallowed, so the window still opens without the IPC service.
            try
            {
                CMSDKInterface.mapSendContext = mapsendContext;
                ChannelServices.RegisterChannel(new IpcChannel(VPInterface.VPCommSettings.VPCommPort), false);
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(MSDKComm), VPInterface.VPCommSettings.VPCommUri, WellKnownObjectMode.Singleton);
            }
            catch
            {

            }
        }
         /// <summary>
         /// Asks MapEngine2 whether a device can be created. Returns true only for NoError. The
         /// three known errors each show their own message box before returning false, and any
         /// other error value returns false with no message.
         /// </summary>
         bool CheckDirectX()
        {
            DeviceError result = MapEngine2.CheckDeviceCreation();
            if (result == DeviceError.NoError)
                return true;
            if (result == DeviceError.DirectXDeviceWasUnableToCreate)
                MessageBoxEx.Show(Instance, Resources.StringDXErrorUnableToCreateDevice, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (result == DeviceError.DirectXIsNotInstalled)
                MessageBoxEx.Show(Instance, Resources.StringDXErrorIsNotInstalled, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (result == DeviceError.IncorrectDisplayMode)
                MessageBoxEx.Show(Instance, Resources.StringDXErrorDisplayMode, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);

            return false;

        }
               /// <summary>
               /// Hides tools that the current GPS type cannot use and clears CanCustomize on them.
               /// MiniULC loses the waypoint and geocache tools and labels and the cable bar. Every
               /// type except Triton loses file upload, which LoadLayout checks through Visible
               /// when it builds the default quick access toolbar.
               /// </summary>
               private void AdjustProfile()
        {
            if (UserProfile.CurrentProfile.GPSType == GPSType.MiniULC)
            {
                buttonItemMapToolsWaypoint.Visible = false;
                buttonItemMapToolsWaypoint.CanCustomize = false;
                buttonItemMapToolsGeocache.Visible = false;
                buttonItemMapToolsGeocache.CanCustomize = false;
                buttonItemMapViewWaypointLabels.Visible = false;
                buttonItemMapViewWaypointLabels.CanCustomize = false;
                buttonItemMapViewGeocacheLabels.Visible = false;
                buttonItemMapViewGeocacheLabels.CanCustomize = false;

                ribbonBarGPSCable.Visible = false;
                buttonItemMyGPSToolsDisconnect.CanCustomize = false;
                buttonItemMyGPSToolsReconnect.CanCustomize = false;
            }
            if (UserProfile.CurrentProfile.GPSType != GPSType.Triton)
            {
                buttonItemGPSUploadFile.Visible = false;
                buttonItemGPSUploadFile.CanCustomize = false;
            }
        }
        /// <summary>
        /// Clicking the skin that is already checked returns early, so the tile cache is not
        /// cleared for nothing. Otherwise every skin entry is unchecked and this one checked, which
        /// makes the entries act like radio buttons. The skin is then applied, cached tiles drawn
        /// in the old skin are cleared, "Day" is stored in the profile and the context is told the
        /// skin changed.
        /// </summary>
        private void OnDaySkinClick(object sender, EventArgs e)
        {
            ButtonItem btn = sender as ButtonItem;
            if (btn == null)
                return;

            if (btn.Checked)
                return;

            foreach (ButtonItem b in buttonItemMapSkin.SubItems)
            {
                b.Checked = false;
            }
            btn.Checked = true;

            mapsendContext.MapEngine.SetMapSkin(MapSkinType.Day, mapsendContext.MapsContainer);
            mapsendContext.MapEngine.ClearTilesCache(true);
            mapsendContext.MyProfile.SelectedMapSkin = "Day";
            mapsendContext.SkinChanged();
        }

        /// <summary>
        /// Mirror of OnDaySkinClick for the night skin; it stores "Night" in the profile.
        /// </summary>
        private void OnNightSkinClick(object sender, EventArgs e)
        {
            ButtonItem btn = sender as ButtonItem;
            if (btn == null)
                return;

            if (btn.Checked)
                return;
            
            foreach (ButtonItem b in buttonItemMapSkin.SubItems)
            {
                b.Checked = false;
            }
            btn.Checked = true;

            mapsendContext.MapEngine.SetMapSkin(MapSkinType.Night, mapsendContext.MapsContainer);
            mapsendContext.MapEngine.ClearTilesCache(true);
            mapsendContext.MyProfile.SelectedMapSkin = "Night";
            mapsendContext.SkinChanged();
        }

        /// <summary>
        /// Rebuilds the two skin entries from the profile and applies the matching skin. The
        /// entries are cleared first so a second call does not duplicate them. Unlike the click
        /// handlers, this does not clear the tile cache or write the profile.
        /// </summary>
        private void InitMapSkins()
        {
            buttonItemMapSkin.SubItems.Clear();

            string mapSkin = mapsendContext.MyProfile.SelectedMapSkin;
            // A null profile value is treated as empty, which falls through to the day skin.
            if (mapSkin == null)
                mapSkin = "";

            bool isNight = false;

            //Skins
            ButtonItem skinDay = new ButtonItem();
            // Text, tooltip and name all take the same localized resource string.
            skinDay.Text = skinDay.Tooltip = skinDay.Name = Properties.Resources.stringSkinDay;
            skinDay.Click += new EventHandler(OnDaySkinClick);

            ButtonItem skinNight = new ButtonItem();
            skinNight.Text = skinNight.Tooltip = skinNight.Name = Properties.Resources.stringSkinNight;
            skinNight.Click += new EventHandler(OnNightSkinClick);

            if (mapSkin == "Day")
            {
                isNight = false;
            }
            else if (mapSkin == "Night")
            {
                isNight = true;
            }
            else if (mapSkin.ToLower().Contains("atlasnight.msd"))
            {
                isNight = true;
            }
            else
            {
                isNight = false;
            }

            if (isNight)
            {
                skinNight.Checked = true;
                mapsendContext.MapEngine.SetMapSkin(MapSkinType.Night, mapsendContext.MapsContainer);
                mapsendContext.SkinChanged();
            }
            else
            {
                skinDay.Checked = true;
                mapsendContext.MapEngine.SetMapSkin(MapSkinType.Day, mapsendContext.MapsContainer);
                mapsendContext.SkinChanged();
            }
            //end skins

            buttonItemMapSkin.SubItems.Add(skinDay);
            buttonItemMapSkin.SubItems.Add(skinNight);
        }

        /// <summary>
        /// Designer components, mainControl and the context are disposed only when disposing is
        /// true, and each is checked for null because construction may have stopped early.
        /// unitsInfoMan.Save runs on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                if (mainControl != null)
                    mainControl.Dispose();
                if (mapsendContext != null)
                    mapsendContext.Dispose();
            }
            unitsInfoMan.Save();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Handles device notifications (message 0x0219) by device-interface GUID, and file lists
        /// from other processes sent as WM_COPYDATA. Every message that is not returned from early
        /// is passed on to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0219)
            {
                // With wParam 0x8000, the first GUID starts a search for mass storage. The second
                // GUID marks that kind of device as connected and enables Reconnect.
                if (m.WParam.ToInt64() == 0x8000L)
                {
                    String guid = MapEngine.FileOperationWrapper.GetDeviceGUID(m);
                    if (guid == null)
                        return;
                    // This branch returns before base.WndProc when no GUID could be read.
                    if (guid.ToLower() == "{53f5630d-b6bf-11d0-94f2-00a0c91efb8b}")
                    {
                        MapSend.Communication.CurrentDevice.FindMassStorage();
                    }
                    else if (guid.ToLower() == "{44c998dd-64ec-48bb-bebf-039e7c6c6e11}")
                    {
                        isJCPConnected = true;
                        buttonItemMyGPSToolsReconnect.Enabled = true;
                        // The automatic device check starts only when more than 5 seconds have
                        // passed since forceDisconnectTime. For example, 2 seconds after a forced
                        // disconnect, Reconnect is enabled but no check starts.
                        if ((DateTime.Now - forceDisconnectTime).CompareTo(TimeSpan.FromSeconds(5)) > 0)
                        {
                            MapSend.Communication.CurrentDevice.StartCheckForJCPDevice();
                        }
                    }
                }
                // With wParam 0x8004, the connection is re-checked for the first GUID only when
                // the current device is mass storage. For the second GUID, Reconnect is disabled
                // and the device is disconnected only when the current device is RAPI.
                if (m.WParam.ToInt64() == 0x8004L)
                {
                    String guid = MapEngine.FileOperationWrapper.GetDeviceGUID(m);
                    if (guid != null)
                    {
                        if (guid.ToLower() == "{53f5630d-b6bf-11d0-94f2-00a0c91efb8b}")
                        {
                            if (MapSend.Communication.CurrentDevice.Device != null && MapSend.Communication.CurrentDevice.Device.Type == MapSend.Communication.DeviceProtocol.DeviceType.MassStorage)
                                MapSend.Communication.CurrentDevice.CheckDeviceConnection();
                        }
                        else if (guid.ToLower() == "{44c998dd-64ec-48bb-bebf-039e7c6c6e11}")
                        {
                            isJCPConnected = false;
                            buttonItemMyGPSToolsReconnect.Enabled = false;

                            if (MapSend.Communication.CurrentDevice.Device != null && MapSend.Communication.CurrentDevice.Device.Type == Communication.DeviceProtocol.DeviceType.RAPI)
                            {
                                MapSend.Communication.CurrentDevice.DisconnectDevice();
                            }
                        }
                    }
                }
            }
            if (m.Msg == WM_COPYDATA)
            {
                // Only copy-data messages with wParam 0 carry file names. The window is brought
                // forward, the paths are queued and the queue is processed at once.
                if (m.WParam.ToInt64() == 0)
                {
                    String[] args = MapEngine.FileOperationWrapper.GetFileName(m);
                    if (args != null)
                    {
                        Activate();
                        AddFilesToOpeningFilesQueue(args);
                        OpenFilesInFilesQueue();
                    }
                }
            }
            base.WndProc(ref m);
        }
        
        /// <summary>
        /// LoadLayout runs before the splash screen closes, so the restored layout is in place when
        /// the window first shows. The cable bar is shown only if Disconnect or Reconnect is
        /// enabled.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            LoadLayout();

            SplashScreen.GenericSplashScreen.Finish();

            Activate();
            WindowState = FormWindowState.Maximized;
            mainMap.Focus();

            MenuViewUpdateStatus();

            UpdateStyleMenu();

            ribbonBarGPSCable.Visible = buttonItemMyGPSToolsDisconnect.Enabled || buttonItemMyGPSToolsReconnect.Enabled;

            CommonControls.CreateMyGPSForm.CheckAndCreateMyGPS(mapsendContext);

            // The welcome dialog is modal, so the steps below wait until it closes.
            if (mapsendContext.MyProfile.WelcomeWindow)
            {
                WelcomeWindow ww = new WelcomeWindow(mapsendContext);
                ww.ShowDialog(this);
            }

            if (mapsendContext.MyProfile.RegionalCachesMode)
            {
                SetRegionalCachesMode(true, false);
            }

            // A mass-storage device is looked for first, and the other device check starts only
            // when none was found.
            CurrentDevice.FindMassStorage();
            if (CurrentDevice.Device == null)
            {
                CurrentDevice.StartCheckForJCPDevice();
            }

            // Opens files queued before the window finished loading, for example paths received
            // during construction.
            OpenFilesInFilesQueue();

            // Starts the 5000 ms update check only after loading, separate from the internet-check
            // timer started in the constructor.
            checkUpdateTimer.Tick += new EventHandler(OnCheckUpdateTimer);
            checkUpdateTimer.Interval = 5000;
            checkUpdateTimer.Start();
            this.mapsendContext.InitRMPDownload();
        }

        /// <summary>
        /// Saves the layout after the window has closed.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            SaveLayout();
        }

        /// <summary>
        /// Unless an automatic update is running, the planner can veto closing. An unsaved GPS log
        /// then prompts: Yes saves and cancels closing if the save fails, No closes without saving,
        /// and Cancel keeps the window open.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (!isAutoUpdate)
            {
                PlannerManager plannerManager = mainControl.PlannerManager;
                if (plannerManager != null && !plannerManager.CloseApplication())
                    e.Cancel = true;

                if (!e.Cancel && GPSLog.NeedToSave)
                {
                    DialogResult dr = MessageBoxEx.Show(this, Resources.stringGPSLogSavePrompt, Resources.StringWarning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes)
                    {
                        if (!GPSLog.Save())
                            e.Cancel = true;
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
            }
            // Device polling, NMEA input and downloads are stopped only once closing is sure to
            // happen.
            if (!e.Cancel)
            {
                mapsendContext.UnitDataManager.StopUpdate();
                MapSend.Communication.CurrentDevice.CancelCheckForJCPDevice();
                MapSend.Communication.NMEA.Stop();
            }
            if (!e.Cancel)
            {
                mapsendContext.DownloadManager.StopAllDownloads();
            }
        }

        #region localization

        /// <summary>
        /// Copies the localized resource strings into the ribbon's system text, and subscribes
        /// OnLocalizeString for the strings that are not covered here.
        /// </summary>
        void LocalizeRibbonBar()
        {
            RibbonLocalization ribbonl = ribbonControl.SystemText;
            ribbonl.MaximizeRibbonText = Resources.stringRibbonMaximizeRibbonText;
            ribbonl.MinimizeRibbonText = Resources.stringRibbonMinimizeRibbonText;
            ribbonl.QatAddItemText = Resources.stringRibbonQatAddItemText;
            ribbonl.QatCustomizeMenuLabel = Resources.stringRibbonQatCustomizeMenuLabel;
            ribbonl.QatCustomizeText = Resources.stringRibbonQatCustomizeText;
            ribbonl.QatDialogAddButton = Resources.stringRibbonQatDialogAddButton;
            ribbonl.QatDialogCancelButton = Resources.stringRibbonQatDialogCancelButton;
            ribbonl.QatDialogCaption = Resources.stringRibbonQatDialogCaption;
            ribbonl.QatDialogCategoriesLabel = Resources.stringRibbonQatDialogCategoriesLabel;
            ribbonl.QatDialogOkButton = Resources.stringRibbonQatDialogOkButton;
            ribbonl.QatDialogPlacementCheckbox = Resources.stringRibbonQatDialogPlacementCheckbox;
            ribbonl.QatDialogRemoveButton = Resources.stringRibbonQatDialogRemoveButton;
            ribbonl.QatPlaceAboveRibbonText = Resources.stringRibbonQatPlaceAboveRibbonText;
            ribbonl.QatPlaceBelowRibbonText = Resources.stringRibbonQatPlaceBelowRibbonText;
            ribbonl.QatRemoveItemText = Resources.stringRibbonQatRemoveItemText;
            ribbonControl.LocalizeString += new DotNetBarManager.LocalizeStringEventHandler(OnLocalizeString);
            qatCustomizeItem1.Tooltip = Resources.stringRibbonQatDialogCaption;
        }

        /// <summary>
        /// Supplies text for four MDI system button keys. Any other key is left unhandled, so the
        /// library keeps its own text.
        /// </summary>
        void OnLocalizeString(object sender, LocalizeEventArgs e)
        {
            switch (e.Key)
            {
                case "mdisystt_minimize":
                    e.LocalizedValue = Resources.stringRibbonMinimize;
                    e.Handled = true;
                    break;

                case "mdisystt_restore":
                    e.LocalizedValue = Resources.stringRibbonRestore;
                    e.Handled = true;
                    break;

                case "mdisystt_close":
                    e.LocalizedValue = Resources.stringRibbonClose;
                    e.Handled = true;
                    break;

                case "mdisysmenu_maximize":
                    e.LocalizedValue = Resources.stringRibbonMaximize;
                    e.Handled = true;
                    break;
            }

        }

        #endregion

        #region layout
        /// <summary>
        /// Writes a Layout root with QAT, ColorScheme and OverviewMap children, which LoadLayout
        /// reads back. The declaration takes the encoding name from the system default encoding.
        /// DataFolder is joined directly to the file name, so it must end with a path separator.
        /// </summary>
        void SaveLayout()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", System.Text.Encoding.Default.BodyName, String.Empty));
            
            XmlElement xe = doc.CreateElement("Layout");
            doc.AppendChild(xe);
            XmlElement layoutQat = doc.CreateElement("QAT");
            layoutQat.InnerText = ribbonControl.QatLayout;
            xe.AppendChild(layoutQat);

            XmlElement layoutColorScheme = doc.CreateElement("ColorScheme");
            layoutColorScheme.InnerText = ColorScheme.ToString();
            xe.AppendChild(layoutColorScheme);

            XmlElement layoutOverviewMap = doc.CreateElement("OverviewMap");
            layoutOverviewMap.InnerText = mainControl.OverviewMapVisible.ToString();
            xe.AppendChild(layoutOverviewMap);

            doc.Save(CurrentProfile.DataFolder + "Layout.xml");
        }
        /// <summary>
        /// Removes only the first quick access toolbar item whose name matches; when none matches,
        /// nothing changes.
        /// </summary>
        public void DeleteQuickButton(string name)
        {
            for (int i = 0; i < ribbonControl.QuickToolbarItems.Count; i++)
            {
                if (ribbonControl.QuickToolbarItems[i].Name == name)
                {
                    ribbonControl.QuickToolbarItems.RemoveAt(i);
                    break;
                }
            }
        }
        /// <summary>
        /// If Layout.xml cannot be loaded for any reason, a default toolbar is used: open, save,
        /// upload (only when visible), print and print preview. The saved layout is not read in
        /// that case.
        /// </summary>
        void LoadLayout()
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(CurrentProfile.DataFolder + "Layout.xml");
            }
            catch
            {
                string val = "0," + buttonItemOpen.Name + "," + buttonItemSave.Name;
                if (buttonItemGPSUploadFile.Visible)
                    val += "," + buttonItemGPSUploadFile.Name;
                val += "," + buttonItemPrint.Name + "," + buttonItemPrintPreview.Name;
                ribbonControl.QatLayout = val;
                return;
            }

            XmlNode xn = doc.SelectSingleNode("Layout");

            XmlNode layoutQat = xn.SelectSingleNode("QAT");
            if (layoutQat != null)
            {
                String qat = layoutQat.InnerText;
                // Values of one character or less are ignored. Each "1," is replaced by "0,"
                // before use; for example, "1,buttonItemOpen" becomes "0,buttonItemOpen".
                if (qat != null && qat.Length > 1)
                {
                    ribbonControl.QatLayout = qat.Replace("1,", "0,");
                }
            }
            XmlNode layoutColorScheme = xn.SelectSingleNode("ColorScheme");
            if (layoutColorScheme != null)
            {
                String colorScheme = layoutColorScheme.InnerText;
                if (colorScheme != null && colorScheme.Length > 0)
                {
                    // Only the Blue, Black and Silver names are recognized, and any other text
                    // leaves the scheme unchanged. Setting ColorScheme also raises
                    // ColorSchemeChanged.
                    if (colorScheme == DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Blue.ToString())
                        ColorScheme = DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Blue;
                    if (colorScheme == DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Black.ToString())
                        ColorScheme = DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Black;
                    if (colorScheme == DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Silver.ToString())
                        ColorScheme = DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Silver;
                }
            }
            XmlNode layoutOverviewMap = xn.SelectSingleNode("OverviewMap");
            if (layoutOverviewMap != null)
            {
                // Boolean.Parse accepts the "True"/"False" text that SaveLayout writes through
                // bool.ToString, and throws on anything else.
                mainControl.OverviewMapVisible = Boolean.Parse(layoutOverviewMap.InnerText);
                buttonItemMapViewOverviewMap.Checked = mainControl.OverviewMapVisible;
            }    
        }
        #endregion

        #region public methods

        public void SetInspectionInfo(string object_name)
        {
            inspectionLabel1.Text = object_name;
        }

        /// <summary>
        /// The scale label changes only while the map control is shown. Other views clear the
        /// inspection labels when they are activated.
        /// </summary>
        public void SetInspectionScale(string scale)
        {
            if (ActiveMainControl == mainControl)
                inspectionLabel4.Text = scale;
        }

        public void SetInspectionCoordinates(string coordinates_info, string height_info)
        {
            inspectionLabel2.Text = coordinates_info;
            inspectionLabel3.Text = height_info;
        }

        #endregion

        #region properties

        public static MainFrame2007 Instance
        {
            get { return mainFrameInstance; }
        }

        public MapSendContext MapsendContext
        {
            get { return mapsendContext; }
        }

        public MainWindowControl2 MainWindowControl
        {
            get { return mainControl; }
        }

        //PrintableControl in the main panel of the window in accordance with the selection of the current view.
        public PrintableControl ActiveMainControl
        {
            // Returns the first child of the main panel cast to PrintableControl, or null when the
            // panel is empty or that child is not printable.
            get
            {
                if (mainPanel.Controls.Count == 0)
                    return null;
                else
                    return mainPanel.Controls[0] as PrintableControl;
            }
            // Does nothing if the value is already the only child. Replaced controls are disposed,
            // except mainControl and myValnotixControl, which are kept for reuse. Showing the map
            // redraws it; any other view clears the inspection labels and takes focus. The Browse
            // Maps and MyValnotix buttons are then checked to match the type of the new view.
            set
            {
                if (mainPanel.Controls.Count == 1 && mainPanel.Controls[0] == value)
                    return;
                foreach (Control ctrl in mainPanel.Controls)
                {
                    if (ctrl != mainControl && ctrl != myValnotixControl)
                        ctrl.Dispose();
                }
                mainPanel.Controls.Clear();
                mainPanel.Controls.Add(value);
                if (value == mainControl)
                {
                    mainControl.MainView.MapView.DrawMap(true);
                }
                else
                {
                    //reset inspection panel
                    inspectionLabel1.Text = "";
                    inspectionLabel2.Text = "";
                    inspectionLabel3.Text = "";
                    inspectionLabel4.Text = "";
                    value.Focus();
                }
                this.buttonItemGPSBrowseMaps.Checked = value as MyGPS.TransferMaps2 != null;
                this.buttonItemDiscoverMyValnotix.Checked = value as Discover.MyValnotixControl != null;
            }
        }

        public bool Online
        {
            // Checked and Enabled both follow the value, so the button is disabled while offline.
            // Trailing periods are trimmed from the connected text, so a text ending in "." loses
            // it.
            set
            {
                buttonItemOnline.Checked = value;
                this.buttonItemOnline.Enabled = value;
                if (value == true)
                {
                    buttonItemOnline.Tooltip = Resources.stringCommonInternetConnected.TrimEnd(new char[] { '.' });
                }
                else
                {
                    buttonItemOnline.Tooltip = "";
                }
            }
        }
        public bool DeviceConnected
        {
            // Same pattern as Online: the connected button is checked and enabled only while a
            // device is connected.
            set
            {
                buttonItemGPSConnected.Checked = value;
                this.buttonItemGPSConnected.Enabled = value;
            }
        }

        public event EventHandler ColorSchemeChanged;
        public DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme ColorScheme
        {
            get { return ribbonControl.Office2007ColorTable; }
            // The setter applies the table to the ribbon and then raises ColorSchemeChanged, so
            // restoring a layout also notifies subscribers.
            set
            {
                ribbonControl.Office2007ColorTable = value;
                if (ColorSchemeChanged != null)
                    ColorSchemeChanged(this, EventArgs.Empty);
            }
        }

        public bool IsNeedRestartVP
        {
            get
            {
                return needToRestart;
            }
        }
        #endregion

        /// <summary>
        /// Derives each map tool's checked state from the runtime type of the map's current input
        /// listener. Select stays checked unless the listener is one of the ten listed kinds, so a
        /// listener of any other type leaves Select checked. Pin is checked for any of the three
        /// placement listeners.
        /// </summary>
        public void SetInstrumentStates()
        {
            UserInputListener instrument = mainMap.InputListener;
            bool flagSelect = true;
            bool flagZoomIn = instrument is ZoomInListener;
            bool flagZoomOut = instrument is ZoomOutListener;
            bool flagPan = instrument is PanListener;
            bool flagPlaceWP = instrument is PlaceWayPointListener;
            bool flagPlaceGeo = instrument is PlaceGeocacheListener;
            bool flagPlaceContact = instrument is PlaceContactListener;
            bool flagMeasureDist = instrument is MapSend.MeasureDist.MeasureDistListener;
            bool flagObjectProfile = instrument is ObjectProfileListener;
            bool isRoutePlannerMap = instrument is RoutePlannerAddListener;
            bool isSearching = mainControl.CurrentCtrlInRightPanel as MapSend.Search.SearchManager != null;
            RMPListener rmpListener = instrument as RMPListener;
            bool isRMP = rmpListener != null;
            if (flagZoomIn || flagZoomOut || flagPan
                || flagPlaceWP || flagPlaceGeo || flagPlaceContact || flagMeasureDist || isRoutePlannerMap || flagObjectProfile || isRMP)
                flagSelect = false;
            buttonItemMapToolsSelect.Checked = flagSelect;
            buttonItemMapToolsPan.Checked = flagPan;
            buttonItemMapToolsZoomIn.Checked = flagZoomIn;
            buttonItemMapToolsZoomOut.Checked = flagZoomOut;
            buttonItemMapToolsMeasure.Checked = flagMeasureDist;
            buttonItemMapToolsWaypoint.Checked = flagPlaceWP;
            buttonItemMapToolsGeocache.Checked = flagPlaceGeo;
            buttonItemMapToolsContact.Checked = flagPlaceContact;
            buttonItemMapToolsPin.Checked = flagPlaceWP || flagPlaceGeo || flagPlaceContact;
            buttonItemMapToolsProfile.Checked = flagObjectProfile;
            buttonItemMapToolsRMP.Checked = isRMP;
            // The isRMP check comes first, so ProviderUserData is read only when the listener
            // really is an RMPListener. The imagery and download buttons for each provider share
            // the same provider-name test.
            buttonItemDGImagery.Checked = isRMP && rmpListener.ProviderUserData.ProviderName == "DigitalGlobeDataProvider";
            buttonItemDGDownloadImagery.Checked = isRMP && rmpListener.ProviderUserData.ProviderName == "DigitalGlobeDataProvider";
            buttonItemNGImagery.Checked = isRMP && rmpListener.ProviderUserData.ProviderName == "NationalGeographicDataProvider";
            buttonItemNGDownloadImagery.Checked = isRMP && rmpListener.ProviderUserData.ProviderName == "NationalGeographicDataProvider";
            buttonItemMapToolsDGImagery.Checked = buttonItemDGImagery.Checked;
            buttonItemMapToolsNGImagery.Checked = buttonItemNGImagery.Checked;
            buttonSearch.Checked = isSearching;
        }
        /// <summary>
        /// Enables or disables the current-downloads buttons for both imagery providers together.
        /// </summary>
        public void SetCurrentDownloadsState(bool enable)
        {
            this.buttonItemDGCurrentDownloads.Enabled = enable;
            this.buttonItemNGCurrentDownloads.Enabled = enable;
        }
    }
}
