namespace MapSend
{
    partial class MainFrame2007
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrame2007));
            this.ribbonControl = new DevComponents.DotNetBar.RibbonControl();
            this.ribbonPanelHome = new DevComponents.DotNetBar.RibbonPanel();
            this.ribbonBarMapTools = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarMyItems = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonPanelView = new DevComponents.DotNetBar.RibbonPanel();
            this.ribbonBarMapView = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarMap = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonPanelGPS = new DevComponents.DotNetBar.RibbonPanel();
            this.ribbonBarGPSDevice = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarGPSSync = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarGPSTools = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarPublish = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarGPSCable = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonPanelNavigate = new DevComponents.DotNetBar.RibbonPanel();
            this.ribbonBarNavigate = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarMapOrientation = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarPositionIcon = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonPanelLive = new DevComponents.DotNetBar.RibbonPanel();
            this.ribbonBarPartners = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarImagery = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarDGImagery = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarNGImagery = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonPanelPreferences = new DevComponents.DotNetBar.RibbonPanel();
            this.ribbonBarCoordinates = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarUnits = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarNorthReference = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarProfile = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarStyle = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonPanelDiscover = new DevComponents.DotNetBar.RibbonPanel();
            this.ribbonBarMyValnotix = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarUpdates = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonBarHelp = new DevComponents.DotNetBar.RibbonBar();
            this.ribbonTabItemHome = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribbonTabItemView = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribbonTabItemGPS = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribbonTabItemNavigate = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribbonTabItemLive = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribbonTabItemPreferences = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribbonTabItemDiscover = new DevComponents.DotNetBar.RibbonTabItem();
            this.buttonFile = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemOpen = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemSave = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemPrint = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemPrintPreview = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemLibraryImport = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemLibraryExport = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemLibraryMedia = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemExit = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapToolsSelect = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapToolsPan = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapToolsZoomIn = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapToolsZoomOut = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapToolsMeasure = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapToolsProfile = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapToolsPin = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapToolsWaypoint = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapToolsGeocache = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapToolsContact = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapToolsRMP = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapToolsDGImagery = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapToolsNGImagery = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMyItemsWaypoints = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMyItemsGeocaches = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMyItemsTracks = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMyItemsRoutes = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemPlannerCreatePlanNewRoute = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSearch = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapViewLatLonGrid = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapViewWaypointLabels = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapViewGeocacheLabels = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapViewIsolines = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapViewShadedRelief = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapViewShadedRelief0 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapViewShadedRelief1 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapViewShadedRelief2 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapViewShadedRelief4 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapViewShadedReliefColor = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapViewOverviewMap = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapViewLayersVisibility = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapSkin = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMapRegion = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemGPSConnected = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemGPSBrowseMaps = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemGPSUploadFile = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemGPSSync = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemTransfertoGPS = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemTransfertoPC = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMyGPSToolsBackup = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMyGPSToolsRestore = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemPublishNewCaches = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemPublishLogs = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMyGPSToolsDisconnect = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMyGPSToolsReconnect = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemGPSLoggingStart = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemGPSLoggingStop = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemGPSLoggingClear = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemGPSLoggingSave = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemGPSLoggingShow = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemGPSLoggingAutoPan = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemNorthUp = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemTrackUp = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemArrow = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemCar = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemGeocache = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemRegionalCachesMode = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemLogin = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemFilters = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemPocketQuery = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDisplayImagery = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDGImagery = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemNGImagery = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDGDownloadImagery = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDGMyAccount = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDGPurchaseSubscription = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDGCurrentDownloads = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemNGDownloadImagery = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemNGMyAccount = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemNGPurchaseSubscription = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemNGCurrentDownloads = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemPreferencesCoordinates = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemPreferencesUnitsMetric = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemPreferencesUnitsUS = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemPreferencesUnitsNauticalMeters = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemPreferencesUnitsNauticalFeet = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemNorthReferenceTrue = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemNorthReferenceMagnetic = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemLanguage = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemSwitchProfile = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemStyleBlue = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemStyleBlack = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemStyleSilver = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDiscoverMyValnotix = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDiscoverMyValnotixVisit = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMyValnotixCreateAccount = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMyValnotixMyAccount = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMyValnotixSupport = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemMyValnotixSubmitTicket = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDiscoverUpdateMapSend = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDiscoverUpdateGPS = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDiscoverUpdateMap = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemDiscoverUpdateAll = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemAbout = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemQuickStartGuide = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemQuickTime = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemOnline = new DevComponents.DotNetBar.ButtonItem();
            this.qatCustomizeItem1 = new DevComponents.DotNetBar.QatCustomizeItem();
            this.barStatus = new DevComponents.DotNetBar.RibbonBar();
            this.inspectionLabel1 = new DevComponents.DotNetBar.LabelItem();
            this.inspectionLabel2 = new DevComponents.DotNetBar.LabelItem();
            this.inspectionLabel3 = new DevComponents.DotNetBar.LabelItem();
            this.inspectionLabel4 = new DevComponents.DotNetBar.LabelItem();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.ribbonControl.SuspendLayout();
            this.ribbonPanelHome.SuspendLayout();
            this.ribbonPanelView.SuspendLayout();
            this.ribbonPanelGPS.SuspendLayout();
            this.ribbonPanelNavigate.SuspendLayout();
            this.ribbonPanelLive.SuspendLayout();
            this.ribbonPanelPreferences.SuspendLayout();
            this.ribbonPanelDiscover.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.Controls.Add(this.ribbonPanelHome);
            this.ribbonControl.Controls.Add(this.ribbonPanelView);
            this.ribbonControl.Controls.Add(this.ribbonPanelGPS);
            this.ribbonControl.Controls.Add(this.ribbonPanelNavigate);
            this.ribbonControl.Controls.Add(this.ribbonPanelLive);
            this.ribbonControl.Controls.Add(this.ribbonPanelPreferences);
            this.ribbonControl.Controls.Add(this.ribbonPanelDiscover);
            this.ribbonControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonControl.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonFile,
            this.ribbonTabItemHome,
            this.ribbonTabItemView,
            this.ribbonTabItemGPS,
            this.ribbonTabItemNavigate,
            this.ribbonTabItemLive,
            this.ribbonTabItemPreferences,
            this.ribbonTabItemDiscover});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.QuickToolbarItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.qatCustomizeItem1});
            this.ribbonControl.Size = new System.Drawing.Size(1280, 140);
            this.ribbonControl.TabIndex = 0;
            this.ribbonControl.SelectedRibbonTabChanged += new System.EventHandler(this.ribbonControl_SelectedRibbonTabChanged);
            this.ribbonControl.AfterQatDialogChangesApplied += new System.EventHandler(this.ribbonControl_AfterQatDialogChangesApplied);
            // 
            // ribbonPanelHome
            // 
            this.ribbonPanelHome.Controls.Add(this.ribbonBarMyItems);
            this.ribbonPanelHome.Controls.Add(this.ribbonBarMapTools);
            this.ribbonPanelHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanelHome.Location = new System.Drawing.Point(0, 50);
            this.ribbonPanelHome.Name = "ribbonPanelHome";
            this.ribbonPanelHome.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanelHome.Size = new System.Drawing.Size(1280, 90);
            this.ribbonPanelHome.TabIndex = 1;
            // 
            // ribbonBarMapTools
            // 
            this.ribbonBarMapTools.AutoOverflowEnabled = true;
            this.ribbonBarMapTools.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarMapTools.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemMapToolsSelect,
            this.buttonItemMapToolsPan,
            this.buttonItemMapToolsZoomIn,
            this.buttonItemMapToolsZoomOut,
            this.buttonItemMapToolsMeasure,
            this.buttonItemMapToolsProfile,
            this.buttonItemMapToolsPin,
            this.buttonItemMapToolsRMP});
            this.ribbonBarMapTools.Name = "ribbonBarMapTools";
            this.ribbonBarMapTools.TabIndex = 0;
            this.ribbonBarMapTools.Text = "Map Tools";
            // 
            // ribbonBarMyItems
            // 
            this.ribbonBarMyItems.AutoOverflowEnabled = true;
            this.ribbonBarMyItems.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarMyItems.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemMyItemsWaypoints,
            this.buttonItemMyItemsGeocaches,
            this.buttonItemMyItemsTracks,
            this.buttonItemMyItemsRoutes,
            this.buttonItemPlannerCreatePlanNewRoute,
            this.buttonSearch});
            this.ribbonBarMyItems.Name = "ribbonBarMyItems";
            this.ribbonBarMyItems.TabIndex = 1;
            this.ribbonBarMyItems.Text = "My Items";
            // 
            // ribbonPanelView
            // 
            this.ribbonPanelView.Controls.Add(this.ribbonBarMap);
            this.ribbonPanelView.Controls.Add(this.ribbonBarMapView);
            this.ribbonPanelView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanelView.Location = new System.Drawing.Point(0, 50);
            this.ribbonPanelView.Name = "ribbonPanelView";
            this.ribbonPanelView.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanelView.Size = new System.Drawing.Size(1280, 90);
            this.ribbonPanelView.TabIndex = 2;
            this.ribbonPanelView.Visible = false;
            // 
            // ribbonBarMapView
            // 
            this.ribbonBarMapView.AutoOverflowEnabled = true;
            this.ribbonBarMapView.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarMapView.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemMapViewLatLonGrid,
            this.buttonItemMapViewWaypointLabels,
            this.buttonItemMapViewGeocacheLabels,
            this.buttonItemMapViewIsolines,
            this.buttonItemMapViewShadedRelief,
            this.buttonItemMapViewOverviewMap,
            this.buttonItemMapViewLayersVisibility});
            this.ribbonBarMapView.Name = "ribbonBarMapView";
            this.ribbonBarMapView.TabIndex = 0;
            this.ribbonBarMapView.Text = "Map View";
            // 
            // ribbonBarMap
            // 
            this.ribbonBarMap.AutoOverflowEnabled = true;
            this.ribbonBarMap.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarMap.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemMapSkin,
            this.buttonItemMapRegion});
            this.ribbonBarMap.Name = "ribbonBarMap";
            this.ribbonBarMap.TabIndex = 1;
            this.ribbonBarMap.Text = "Map";
            // 
            // ribbonPanelGPS
            // 
            this.ribbonPanelGPS.Controls.Add(this.ribbonBarGPSCable);
            this.ribbonPanelGPS.Controls.Add(this.ribbonBarPublish);
            this.ribbonPanelGPS.Controls.Add(this.ribbonBarGPSTools);
            this.ribbonPanelGPS.Controls.Add(this.ribbonBarGPSSync);
            this.ribbonPanelGPS.Controls.Add(this.ribbonBarGPSDevice);
            this.ribbonPanelGPS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanelGPS.Location = new System.Drawing.Point(0, 50);
            this.ribbonPanelGPS.Name = "ribbonPanelGPS";
            this.ribbonPanelGPS.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanelGPS.Size = new System.Drawing.Size(1280, 90);
            this.ribbonPanelGPS.TabIndex = 3;
            this.ribbonPanelGPS.Visible = false;
            // 
            // ribbonBarGPSDevice
            // 
            this.ribbonBarGPSDevice.AutoOverflowEnabled = true;
            this.ribbonBarGPSDevice.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarGPSDevice.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemGPSConnected,
            this.buttonItemGPSBrowseMaps,
            this.buttonItemGPSUploadFile});
            this.ribbonBarGPSDevice.Name = "ribbonBarGPSDevice";
            this.ribbonBarGPSDevice.TabIndex = 0;
            this.ribbonBarGPSDevice.Text = "My GPS";
            // 
            // ribbonBarGPSSync
            // 
            this.ribbonBarGPSSync.AutoOverflowEnabled = true;
            this.ribbonBarGPSSync.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarGPSSync.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemGPSSync,
            this.buttonItemTransfertoGPS,
            this.buttonItemTransfertoPC});
            this.ribbonBarGPSSync.Name = "ribbonBarGPSSync";
            this.ribbonBarGPSSync.TabIndex = 1;
            this.ribbonBarGPSSync.Text = "Transfer";
            // 
            // ribbonBarGPSTools
            // 
            this.ribbonBarGPSTools.AutoOverflowEnabled = true;
            this.ribbonBarGPSTools.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarGPSTools.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemMyGPSToolsBackup,
            this.buttonItemMyGPSToolsRestore});
            this.ribbonBarGPSTools.Name = "ribbonBarGPSTools";
            this.ribbonBarGPSTools.TabIndex = 2;
            this.ribbonBarGPSTools.Text = "Tools";
            // 
            // ribbonBarPublish
            // 
            this.ribbonBarPublish.AutoOverflowEnabled = true;
            this.ribbonBarPublish.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarPublish.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemPublishNewCaches,
            this.buttonItemPublishLogs});
            this.ribbonBarPublish.Name = "ribbonBarPublish";
            this.ribbonBarPublish.TabIndex = 3;
            this.ribbonBarPublish.Text = "Publish";
            // 
            // ribbonBarGPSCable
            // 
            this.ribbonBarGPSCable.AutoOverflowEnabled = true;
            this.ribbonBarGPSCable.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarGPSCable.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemMyGPSToolsDisconnect,
            this.buttonItemMyGPSToolsReconnect});
            this.ribbonBarGPSCable.Name = "ribbonBarGPSCable";
            this.ribbonBarGPSCable.TabIndex = 4;
            this.ribbonBarGPSCable.Text = "Cable";
            // 
            // ribbonPanelNavigate
            // 
            this.ribbonPanelNavigate.Controls.Add(this.ribbonBarPositionIcon);
            this.ribbonPanelNavigate.Controls.Add(this.ribbonBarMapOrientation);
            this.ribbonPanelNavigate.Controls.Add(this.ribbonBarNavigate);
            this.ribbonPanelNavigate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanelNavigate.Location = new System.Drawing.Point(0, 50);
            this.ribbonPanelNavigate.Name = "ribbonPanelNavigate";
            this.ribbonPanelNavigate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanelNavigate.Size = new System.Drawing.Size(1280, 90);
            this.ribbonPanelNavigate.TabIndex = 4;
            this.ribbonPanelNavigate.Visible = false;
            // 
            // ribbonBarNavigate
            // 
            this.ribbonBarNavigate.AutoOverflowEnabled = true;
            this.ribbonBarNavigate.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarNavigate.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemGPSLoggingStart,
            this.buttonItemGPSLoggingStop,
            this.buttonItemGPSLoggingClear,
            this.buttonItemGPSLoggingSave,
            this.buttonItemGPSLoggingShow});
            this.ribbonBarNavigate.Name = "ribbonBarNavigate";
            this.ribbonBarNavigate.TabIndex = 0;
            this.ribbonBarNavigate.Text = "GPS Log";
            // 
            // ribbonBarMapOrientation
            // 
            this.ribbonBarMapOrientation.AutoOverflowEnabled = true;
            this.ribbonBarMapOrientation.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarMapOrientation.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemGPSLoggingAutoPan,
            this.buttonItemNorthUp,
            this.buttonItemTrackUp});
            this.ribbonBarMapOrientation.Name = "ribbonBarMapOrientation";
            this.ribbonBarMapOrientation.TabIndex = 1;
            this.ribbonBarMapOrientation.Text = "Map";
            // 
            // ribbonBarPositionIcon
            // 
            this.ribbonBarPositionIcon.AutoOverflowEnabled = true;
            this.ribbonBarPositionIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarPositionIcon.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemArrow,
            this.buttonItemCar});
            this.ribbonBarPositionIcon.Name = "ribbonBarPositionIcon";
            this.ribbonBarPositionIcon.TabIndex = 2;
            this.ribbonBarPositionIcon.Text = "Position Icon";
            // 
            // ribbonPanelLive
            // 
            this.ribbonPanelLive.Controls.Add(this.ribbonBarNGImagery);
            this.ribbonPanelLive.Controls.Add(this.ribbonBarDGImagery);
            this.ribbonPanelLive.Controls.Add(this.ribbonBarImagery);
            this.ribbonPanelLive.Controls.Add(this.ribbonBarPartners);
            this.ribbonPanelLive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanelLive.Location = new System.Drawing.Point(0, 50);
            this.ribbonPanelLive.Name = "ribbonPanelLive";
            this.ribbonPanelLive.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanelLive.Size = new System.Drawing.Size(1280, 90);
            this.ribbonPanelLive.TabIndex = 5;
            this.ribbonPanelLive.Visible = false;
            // 
            // ribbonBarPartners
            // 
            this.ribbonBarPartners.AutoOverflowEnabled = true;
            this.ribbonBarPartners.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarPartners.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemGeocache,
            this.buttonItemRegionalCachesMode,
            this.buttonItemLogin,
            this.buttonItemFilters,
            this.buttonItemPocketQuery});
            this.ribbonBarPartners.Name = "ribbonBarPartners";
            this.ribbonBarPartners.TabIndex = 0;
            this.ribbonBarPartners.Text = "Geocaching";
            // 
            // ribbonBarImagery
            // 
            this.ribbonBarImagery.AutoOverflowEnabled = true;
            this.ribbonBarImagery.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarImagery.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemDisplayImagery});
            this.ribbonBarImagery.Name = "ribbonBarImagery";
            this.ribbonBarImagery.TabIndex = 1;
            this.ribbonBarImagery.Text = "Imagery";
            // 
            // ribbonBarDGImagery
            // 
            this.ribbonBarDGImagery.AutoOverflowEnabled = true;
            this.ribbonBarDGImagery.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarDGImagery.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemDGDownloadImagery,
            this.buttonItemDGMyAccount,
            this.buttonItemDGPurchaseSubscription,
            this.buttonItemDGCurrentDownloads});
            this.ribbonBarDGImagery.Name = "ribbonBarDGImagery";
            this.ribbonBarDGImagery.TabIndex = 2;
            this.ribbonBarDGImagery.Text = "DigitalGlobe";
            // 
            // ribbonBarNGImagery
            // 
            this.ribbonBarNGImagery.AutoOverflowEnabled = true;
            this.ribbonBarNGImagery.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarNGImagery.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemNGDownloadImagery,
            this.buttonItemNGMyAccount,
            this.buttonItemNGPurchaseSubscription,
            this.buttonItemNGCurrentDownloads});
            this.ribbonBarNGImagery.Name = "ribbonBarNGImagery";
            this.ribbonBarNGImagery.TabIndex = 3;
            this.ribbonBarNGImagery.Text = "National Geographic";
            // 
            // ribbonPanelPreferences
            // 
            this.ribbonPanelPreferences.Controls.Add(this.ribbonBarStyle);
            this.ribbonPanelPreferences.Controls.Add(this.ribbonBarProfile);
            this.ribbonPanelPreferences.Controls.Add(this.ribbonBarNorthReference);
            this.ribbonPanelPreferences.Controls.Add(this.ribbonBarUnits);
            this.ribbonPanelPreferences.Controls.Add(this.ribbonBarCoordinates);
            this.ribbonPanelPreferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanelPreferences.Location = new System.Drawing.Point(0, 50);
            this.ribbonPanelPreferences.Name = "ribbonPanelPreferences";
            this.ribbonPanelPreferences.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanelPreferences.Size = new System.Drawing.Size(1280, 90);
            this.ribbonPanelPreferences.TabIndex = 6;
            this.ribbonPanelPreferences.Visible = false;
            // 
            // ribbonBarCoordinates
            // 
            this.ribbonBarCoordinates.AutoOverflowEnabled = true;
            this.ribbonBarCoordinates.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarCoordinates.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemPreferencesCoordinates});
            this.ribbonBarCoordinates.Name = "ribbonBarCoordinates";
            this.ribbonBarCoordinates.TabIndex = 0;
            this.ribbonBarCoordinates.Text = "Coordinates";
            // 
            // ribbonBarUnits
            // 
            this.ribbonBarUnits.AutoOverflowEnabled = true;
            this.ribbonBarUnits.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarUnits.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemPreferencesUnitsMetric,
            this.buttonItemPreferencesUnitsUS,
            this.buttonItemPreferencesUnitsNauticalMeters,
            this.buttonItemPreferencesUnitsNauticalFeet});
            this.ribbonBarUnits.Name = "ribbonBarUnits";
            this.ribbonBarUnits.TabIndex = 1;
            this.ribbonBarUnits.Text = "Units";
            // 
            // ribbonBarNorthReference
            // 
            this.ribbonBarNorthReference.AutoOverflowEnabled = true;
            this.ribbonBarNorthReference.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarNorthReference.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemNorthReferenceTrue,
            this.buttonItemNorthReferenceMagnetic});
            this.ribbonBarNorthReference.Name = "ribbonBarNorthReference";
            this.ribbonBarNorthReference.TabIndex = 2;
            this.ribbonBarNorthReference.Text = "North Reference";
            // 
            // ribbonBarProfile
            // 
            this.ribbonBarProfile.AutoOverflowEnabled = true;
            this.ribbonBarProfile.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarProfile.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemLanguage,
            this.buttonItemSwitchProfile});
            this.ribbonBarProfile.Name = "ribbonBarProfile";
            this.ribbonBarProfile.TabIndex = 3;
            this.ribbonBarProfile.Text = "Profile";
            // 
            // ribbonBarStyle
            // 
            this.ribbonBarStyle.AutoOverflowEnabled = true;
            this.ribbonBarStyle.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarStyle.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemStyleBlue,
            this.buttonItemStyleBlack,
            this.buttonItemStyleSilver});
            this.ribbonBarStyle.Name = "ribbonBarStyle";
            this.ribbonBarStyle.TabIndex = 4;
            this.ribbonBarStyle.Text = "Style";
            // 
            // ribbonPanelDiscover
            // 
            this.ribbonPanelDiscover.Controls.Add(this.ribbonBarHelp);
            this.ribbonPanelDiscover.Controls.Add(this.ribbonBarUpdates);
            this.ribbonPanelDiscover.Controls.Add(this.ribbonBarMyValnotix);
            this.ribbonPanelDiscover.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanelDiscover.Location = new System.Drawing.Point(0, 50);
            this.ribbonPanelDiscover.Name = "ribbonPanelDiscover";
            this.ribbonPanelDiscover.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanelDiscover.Size = new System.Drawing.Size(1280, 90);
            this.ribbonPanelDiscover.TabIndex = 7;
            this.ribbonPanelDiscover.Visible = false;
            // 
            // ribbonBarMyValnotix
            // 
            this.ribbonBarMyValnotix.AutoOverflowEnabled = true;
            this.ribbonBarMyValnotix.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarMyValnotix.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemDiscoverMyValnotix,
            this.buttonItemDiscoverMyValnotixVisit,
            this.buttonItemMyValnotixCreateAccount,
            this.buttonItemMyValnotixMyAccount,
            this.buttonItemMyValnotixSupport,
            this.buttonItemMyValnotixSubmitTicket});
            this.ribbonBarMyValnotix.Name = "ribbonBarMyValnotix";
            this.ribbonBarMyValnotix.TabIndex = 0;
            this.ribbonBarMyValnotix.Text = "My Valnotix";
            // 
            // ribbonBarUpdates
            // 
            this.ribbonBarUpdates.AutoOverflowEnabled = true;
            this.ribbonBarUpdates.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarUpdates.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemDiscoverUpdateMapSend,
            this.buttonItemDiscoverUpdateGPS,
            this.buttonItemDiscoverUpdateMap,
            this.buttonItemDiscoverUpdateAll});
            this.ribbonBarUpdates.Name = "ribbonBarUpdates";
            this.ribbonBarUpdates.TabIndex = 1;
            this.ribbonBarUpdates.Text = "Updates";
            // 
            // ribbonBarHelp
            // 
            this.ribbonBarHelp.AutoOverflowEnabled = true;
            this.ribbonBarHelp.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarHelp.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemAbout,
            this.buttonItemQuickStartGuide,
            this.buttonItemQuickTime});
            this.ribbonBarHelp.Name = "ribbonBarHelp";
            this.ribbonBarHelp.TabIndex = 2;
            this.ribbonBarHelp.Text = "Help";
            // 
            // ribbonTabItemHome
            // 
            this.ribbonTabItemHome.Checked = true;
            this.ribbonTabItemHome.Name = "ribbonTabItemHome";
            this.ribbonTabItemHome.Panel = this.ribbonPanelHome;
            this.ribbonTabItemHome.Text = "Home";
            // 
            // ribbonTabItemView
            // 
            this.ribbonTabItemView.Name = "ribbonTabItemView";
            this.ribbonTabItemView.Panel = this.ribbonPanelView;
            this.ribbonTabItemView.Text = "View";
            // 
            // ribbonTabItemGPS
            // 
            this.ribbonTabItemGPS.Name = "ribbonTabItemGPS";
            this.ribbonTabItemGPS.Panel = this.ribbonPanelGPS;
            this.ribbonTabItemGPS.Text = "GPS";
            // 
            // ribbonTabItemNavigate
            // 
            this.ribbonTabItemNavigate.Name = "ribbonTabItemNavigate";
            this.ribbonTabItemNavigate.Panel = this.ribbonPanelNavigate;
            this.ribbonTabItemNavigate.Text = "Navigate";
            // 
            // ribbonTabItemLive
            // 
            this.ribbonTabItemLive.Name = "ribbonTabItemLive";
            this.ribbonTabItemLive.Panel = this.ribbonPanelLive;
            this.ribbonTabItemLive.Text = "Live";
            // 
            // ribbonTabItemPreferences
            // 
            this.ribbonTabItemPreferences.Name = "ribbonTabItemPreferences";
            this.ribbonTabItemPreferences.Panel = this.ribbonPanelPreferences;
            this.ribbonTabItemPreferences.Text = "Preferences";
            // 
            // ribbonTabItemDiscover
            // 
            this.ribbonTabItemDiscover.Name = "ribbonTabItemDiscover";
            this.ribbonTabItemDiscover.Panel = this.ribbonPanelDiscover;
            this.ribbonTabItemDiscover.Text = "Discover";
            // 
            // buttonFile
            // 
            this.buttonFile.Name = "buttonFile";
            this.buttonFile.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemOpen,
            this.buttonItemSave,
            this.buttonItemPrint,
            this.buttonItemPrintPreview,
            this.buttonItemLibraryImport,
            this.buttonItemLibraryExport,
            this.buttonItemLibraryMedia,
            this.buttonItemExit});
            this.buttonFile.Text = "File";
            // 
            // buttonItemOpen
            // 
            this.buttonItemOpen.Name = "buttonItemOpen";
            this.buttonItemOpen.Text = "Open...";
            this.buttonItemOpen.Click += new System.EventHandler(this.buttonItemOpen_Click);
            // 
            // buttonItemSave
            // 
            this.buttonItemSave.Name = "buttonItemSave";
            this.buttonItemSave.Text = "Save Routes and Tracks...";
            this.buttonItemSave.Click += new System.EventHandler(this.buttonItemSave_Click);
            // 
            // buttonItemPrint
            // 
            this.buttonItemPrint.BeginGroup = true;
            this.buttonItemPrint.Name = "buttonItemPrint";
            this.buttonItemPrint.Text = "Print...";
            this.buttonItemPrint.Click += new System.EventHandler(this.buttonItemPrint_Click);
            // 
            // buttonItemPrintPreview
            // 
            this.buttonItemPrintPreview.Name = "buttonItemPrintPreview";
            this.buttonItemPrintPreview.Text = "Print Preview";
            this.buttonItemPrintPreview.Click += new System.EventHandler(this.buttonItemPrintPreview_Click);
            // 
            // buttonItemLibraryImport
            // 
            this.buttonItemLibraryImport.BeginGroup = true;
            this.buttonItemLibraryImport.Name = "buttonItemLibraryImport";
            this.buttonItemLibraryImport.Text = "Import...";
            this.buttonItemLibraryImport.Click += new System.EventHandler(this.buttonItemLibraryImport_Click);
            // 
            // buttonItemLibraryExport
            // 
            this.buttonItemLibraryExport.Name = "buttonItemLibraryExport";
            this.buttonItemLibraryExport.Text = "Export...";
            this.buttonItemLibraryExport.Click += new System.EventHandler(this.buttonItemLibraryExport_Click);
            // 
            // buttonItemLibraryMedia
            // 
            this.buttonItemLibraryMedia.Name = "buttonItemLibraryMedia";
            this.buttonItemLibraryMedia.Text = "Media Library";
            this.buttonItemLibraryMedia.Click += new System.EventHandler(this.buttonItemLibraryMedia_Click);
            // 
            // buttonItemExit
            // 
            this.buttonItemExit.BeginGroup = true;
            this.buttonItemExit.Name = "buttonItemExit";
            this.buttonItemExit.Text = "Exit";
            this.buttonItemExit.Click += new System.EventHandler(this.buttonItemExit_Click);
            // 
            // buttonItemMapToolsSelect
            // 
            this.buttonItemMapToolsSelect.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapToolsSelect.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapToolsSelect.Image")));
            this.buttonItemMapToolsSelect.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapToolsSelect.Name = "buttonItemMapToolsSelect";
            this.buttonItemMapToolsSelect.Text = "Select";
            this.buttonItemMapToolsSelect.Click += new System.EventHandler(this.buttonItemMapToolsSelect_Click);
            // 
            // buttonItemMapToolsPan
            // 
            this.buttonItemMapToolsPan.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapToolsPan.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapToolsPan.Image")));
            this.buttonItemMapToolsPan.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapToolsPan.Name = "buttonItemMapToolsPan";
            this.buttonItemMapToolsPan.Text = "Pan";
            this.buttonItemMapToolsPan.Click += new System.EventHandler(this.buttonItemMapToolsPan_Click);
            // 
            // buttonItemMapToolsZoomIn
            // 
            this.buttonItemMapToolsZoomIn.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapToolsZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapToolsZoomIn.Image")));
            this.buttonItemMapToolsZoomIn.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapToolsZoomIn.Name = "buttonItemMapToolsZoomIn";
            this.buttonItemMapToolsZoomIn.Text = "Zoom In";
            this.buttonItemMapToolsZoomIn.Click += new System.EventHandler(this.buttonItemMapToolsZoomIn_Click);
            // 
            // buttonItemMapToolsZoomOut
            // 
            this.buttonItemMapToolsZoomOut.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapToolsZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapToolsZoomOut.Image")));
            this.buttonItemMapToolsZoomOut.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapToolsZoomOut.Name = "buttonItemMapToolsZoomOut";
            this.buttonItemMapToolsZoomOut.Text = "Zoom Out";
            this.buttonItemMapToolsZoomOut.Click += new System.EventHandler(this.buttonItemMapToolsZoomOut_Click);
            // 
            // buttonItemMapToolsMeasure
            // 
            this.buttonItemMapToolsMeasure.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapToolsMeasure.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapToolsMeasure.Image")));
            this.buttonItemMapToolsMeasure.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapToolsMeasure.Name = "buttonItemMapToolsMeasure";
            this.buttonItemMapToolsMeasure.Text = "Measure";
            this.buttonItemMapToolsMeasure.Click += new System.EventHandler(this.buttonItemMapToolsMeasure_Click);
            // 
            // buttonItemMapToolsProfile
            // 
            this.buttonItemMapToolsProfile.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapToolsProfile.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapToolsProfile.Image")));
            this.buttonItemMapToolsProfile.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapToolsProfile.Name = "buttonItemMapToolsProfile";
            this.buttonItemMapToolsProfile.Text = "Profile";
            this.buttonItemMapToolsProfile.Click += new System.EventHandler(this.buttonItemMapToolsProfile_Click);
            // 
            // buttonItemMapToolsPin
            // 
            this.buttonItemMapToolsPin.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapToolsPin.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapToolsPin.Image")));
            this.buttonItemMapToolsPin.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapToolsPin.Name = "buttonItemMapToolsPin";
            this.buttonItemMapToolsPin.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemMapToolsWaypoint,
            this.buttonItemMapToolsGeocache,
            this.buttonItemMapToolsContact});
            this.buttonItemMapToolsPin.Text = "Place";
            // 
            // buttonItemMapToolsWaypoint
            // 
            this.buttonItemMapToolsWaypoint.Name = "buttonItemMapToolsWaypoint";
            this.buttonItemMapToolsWaypoint.Text = "Waypoint";
            this.buttonItemMapToolsWaypoint.Click += new System.EventHandler(this.buttonItemMapToolsWaypoint_Click);
            // 
            // buttonItemMapToolsGeocache
            // 
            this.buttonItemMapToolsGeocache.Name = "buttonItemMapToolsGeocache";
            this.buttonItemMapToolsGeocache.Text = "Geocache";
            this.buttonItemMapToolsGeocache.Click += new System.EventHandler(this.buttonItemMapToolsGeocache_Click);
            // 
            // buttonItemMapToolsContact
            // 
            this.buttonItemMapToolsContact.Name = "buttonItemMapToolsContact";
            this.buttonItemMapToolsContact.Text = "Contact";
            this.buttonItemMapToolsContact.Click += new System.EventHandler(this.buttonItemMapToolsContact_Click);
            // 
            // buttonItemMapToolsRMP
            // 
            this.buttonItemMapToolsRMP.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapToolsRMP.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapToolsRMP.Image")));
            this.buttonItemMapToolsRMP.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapToolsRMP.Name = "buttonItemMapToolsRMP";
            this.buttonItemMapToolsRMP.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemMapToolsDGImagery,
            this.buttonItemMapToolsNGImagery});
            this.buttonItemMapToolsRMP.Text = "Imagery";
            // 
            // buttonItemMapToolsDGImagery
            // 
            this.buttonItemMapToolsDGImagery.Name = "buttonItemMapToolsDGImagery";
            this.buttonItemMapToolsDGImagery.Text = "DigitalGlobe";
            this.buttonItemMapToolsDGImagery.Click += new System.EventHandler(this.buttonItemDGImagery_Click);
            // 
            // buttonItemMapToolsNGImagery
            // 
            this.buttonItemMapToolsNGImagery.Name = "buttonItemMapToolsNGImagery";
            this.buttonItemMapToolsNGImagery.Text = "National Geographic";
            this.buttonItemMapToolsNGImagery.Click += new System.EventHandler(this.buttonItemNGImagery_Click);
            // 
            // buttonItemMyItemsWaypoints
            // 
            this.buttonItemMyItemsWaypoints.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMyItemsWaypoints.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMyItemsWaypoints.Image")));
            this.buttonItemMyItemsWaypoints.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMyItemsWaypoints.Name = "buttonItemMyItemsWaypoints";
            this.buttonItemMyItemsWaypoints.Text = "Waypoints";
            this.buttonItemMyItemsWaypoints.Click += new System.EventHandler(this.buttonItemMyItemsWaypoints_Click);
            // 
            // buttonItemMyItemsGeocaches
            // 
            this.buttonItemMyItemsGeocaches.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMyItemsGeocaches.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMyItemsGeocaches.Image")));
            this.buttonItemMyItemsGeocaches.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMyItemsGeocaches.Name = "buttonItemMyItemsGeocaches";
            this.buttonItemMyItemsGeocaches.Text = "Geocaches";
            this.buttonItemMyItemsGeocaches.Click += new System.EventHandler(this.buttonItemMyItemsGeocaches_Click);
            // 
            // buttonItemMyItemsTracks
            // 
            this.buttonItemMyItemsTracks.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMyItemsTracks.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMyItemsTracks.Image")));
            this.buttonItemMyItemsTracks.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMyItemsTracks.Name = "buttonItemMyItemsTracks";
            this.buttonItemMyItemsTracks.Text = "Tracks";
            this.buttonItemMyItemsTracks.Click += new System.EventHandler(this.buttonItemMyItemsTracks_Click);
            // 
            // buttonItemMyItemsRoutes
            // 
            this.buttonItemMyItemsRoutes.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMyItemsRoutes.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMyItemsRoutes.Image")));
            this.buttonItemMyItemsRoutes.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMyItemsRoutes.Name = "buttonItemMyItemsRoutes";
            this.buttonItemMyItemsRoutes.Text = "Routes";
            this.buttonItemMyItemsRoutes.Click += new System.EventHandler(this.buttonItemMyItemsRoutes_Click);
            // 
            // buttonItemPlannerCreatePlanNewRoute
            // 
            this.buttonItemPlannerCreatePlanNewRoute.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemPlannerCreatePlanNewRoute.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemPlannerCreatePlanNewRoute.Image")));
            this.buttonItemPlannerCreatePlanNewRoute.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemPlannerCreatePlanNewRoute.Name = "buttonItemPlannerCreatePlanNewRoute";
            this.buttonItemPlannerCreatePlanNewRoute.Text = "New Route";
            this.buttonItemPlannerCreatePlanNewRoute.Click += new System.EventHandler(this.buttonItemPlannerCreatePlanNewRoute_Click);
            // 
            // buttonSearch
            // 
            this.buttonSearch.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSearch.Image = ((System.Drawing.Image)(resources.GetObject("buttonSearch.Image")));
            this.buttonSearch.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Text = "Search";
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // buttonItemMapViewLatLonGrid
            // 
            this.buttonItemMapViewLatLonGrid.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapViewLatLonGrid.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapViewLatLonGrid.Image")));
            this.buttonItemMapViewLatLonGrid.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapViewLatLonGrid.Name = "buttonItemMapViewLatLonGrid";
            this.buttonItemMapViewLatLonGrid.Text = "Lat/Lon Grid";
            this.buttonItemMapViewLatLonGrid.Click += new System.EventHandler(this.buttonItemMapViewLatLonGrid_Click);
            // 
            // buttonItemMapViewWaypointLabels
            // 
            this.buttonItemMapViewWaypointLabels.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapViewWaypointLabels.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapViewWaypointLabels.Image")));
            this.buttonItemMapViewWaypointLabels.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapViewWaypointLabels.Name = "buttonItemMapViewWaypointLabels";
            this.buttonItemMapViewWaypointLabels.Text = "Waypoint Labels";
            this.buttonItemMapViewWaypointLabels.Click += new System.EventHandler(this.buttonItemMapViewWaypointLabels_Click);
            // 
            // buttonItemMapViewGeocacheLabels
            // 
            this.buttonItemMapViewGeocacheLabels.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapViewGeocacheLabels.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapViewGeocacheLabels.Image")));
            this.buttonItemMapViewGeocacheLabels.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapViewGeocacheLabels.Name = "buttonItemMapViewGeocacheLabels";
            this.buttonItemMapViewGeocacheLabels.Text = "Geocache Labels";
            this.buttonItemMapViewGeocacheLabels.Click += new System.EventHandler(this.buttonItemMapViewGeocacheLabels_Click);
            // 
            // buttonItemMapViewIsolines
            // 
            this.buttonItemMapViewIsolines.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapViewIsolines.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapViewIsolines.Image")));
            this.buttonItemMapViewIsolines.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapViewIsolines.Name = "buttonItemMapViewIsolines";
            this.buttonItemMapViewIsolines.Text = "Contour Lines";
            this.buttonItemMapViewIsolines.Click += new System.EventHandler(this.buttonItemMapViewIsolines_Click);
            // 
            // buttonItemMapViewShadedRelief
            // 
            this.buttonItemMapViewShadedRelief.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapViewShadedRelief.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapViewShadedRelief.Image")));
            this.buttonItemMapViewShadedRelief.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapViewShadedRelief.Name = "buttonItemMapViewShadedRelief";
            this.buttonItemMapViewShadedRelief.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemMapViewShadedRelief0,
            this.buttonItemMapViewShadedRelief1,
            this.buttonItemMapViewShadedRelief2,
            this.buttonItemMapViewShadedRelief4,
            this.buttonItemMapViewShadedReliefColor});
            this.buttonItemMapViewShadedRelief.Text = "Shaded Relief";
            // 
            // buttonItemMapViewShadedRelief0
            // 
            this.buttonItemMapViewShadedRelief0.Name = "buttonItemMapViewShadedRelief0";
            this.buttonItemMapViewShadedRelief0.Text = "Off";
            this.buttonItemMapViewShadedRelief0.Click += new System.EventHandler(this.buttonItemMapViewShadedRelief0_Click);
            // 
            // buttonItemMapViewShadedRelief1
            // 
            this.buttonItemMapViewShadedRelief1.Name = "buttonItemMapViewShadedRelief1";
            this.buttonItemMapViewShadedRelief1.Text = "Normal";
            this.buttonItemMapViewShadedRelief1.Click += new System.EventHandler(this.buttonItemMapViewShadedRelief1_Click);
            // 
            // buttonItemMapViewShadedRelief2
            // 
            this.buttonItemMapViewShadedRelief2.Name = "buttonItemMapViewShadedRelief2";
            this.buttonItemMapViewShadedRelief2.Text = "Double";
            this.buttonItemMapViewShadedRelief2.Click += new System.EventHandler(this.buttonItemMapViewShadedRelief2_Click);
            // 
            // buttonItemMapViewShadedRelief4
            // 
            this.buttonItemMapViewShadedRelief4.Name = "buttonItemMapViewShadedRelief4";
            this.buttonItemMapViewShadedRelief4.Text = "Quadruple";
            this.buttonItemMapViewShadedRelief4.Click += new System.EventHandler(this.buttonItemMapViewShadedRelief4_Click);
            // 
            // buttonItemMapViewShadedReliefColor
            // 
            this.buttonItemMapViewShadedReliefColor.BeginGroup = true;
            this.buttonItemMapViewShadedReliefColor.Name = "buttonItemMapViewShadedReliefColor";
            this.buttonItemMapViewShadedReliefColor.Text = "Color Relief";
            this.buttonItemMapViewShadedReliefColor.Click += new System.EventHandler(this.buttonItemMapViewShadedReliefColor_Click);
            // 
            // buttonItemMapViewOverviewMap
            // 
            this.buttonItemMapViewOverviewMap.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapViewOverviewMap.Checked = true;
            this.buttonItemMapViewOverviewMap.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapViewOverviewMap.Image")));
            this.buttonItemMapViewOverviewMap.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapViewOverviewMap.Name = "buttonItemMapViewOverviewMap";
            this.buttonItemMapViewOverviewMap.Text = "Overview Map";
            this.buttonItemMapViewOverviewMap.Click += new System.EventHandler(this.buttonItemMapViewOverviewMap_Click);
            // 
            // buttonItemMapViewLayersVisibility
            // 
            this.buttonItemMapViewLayersVisibility.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapViewLayersVisibility.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapViewLayersVisibility.Image")));
            this.buttonItemMapViewLayersVisibility.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapViewLayersVisibility.Name = "buttonItemMapViewLayersVisibility";
            this.buttonItemMapViewLayersVisibility.Text = "Layers";
            this.buttonItemMapViewLayersVisibility.Click += new System.EventHandler(this.buttonItemMapViewLayersVisibility_Click);
            // 
            // buttonItemMapSkin
            // 
            this.buttonItemMapSkin.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapSkin.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapSkin.Image")));
            this.buttonItemMapSkin.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapSkin.Name = "buttonItemMapSkin";
            this.buttonItemMapSkin.Text = "Map Skin";
            // 
            // buttonItemMapRegion
            // 
            this.buttonItemMapRegion.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMapRegion.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMapRegion.Image")));
            this.buttonItemMapRegion.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMapRegion.Name = "buttonItemMapRegion";
            this.buttonItemMapRegion.Text = "Regions";
            // 
            // buttonItemGPSConnected
            // 
            this.buttonItemGPSConnected.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemGPSConnected.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemGPSConnected.Image")));
            this.buttonItemGPSConnected.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemGPSConnected.Name = "buttonItemGPSConnected";
            this.buttonItemGPSConnected.Text = "Connected";
            this.buttonItemGPSConnected.Click += new System.EventHandler(this.buttonItemGPSConnected_Click);
            // 
            // buttonItemGPSBrowseMaps
            // 
            this.buttonItemGPSBrowseMaps.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemGPSBrowseMaps.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemGPSBrowseMaps.Image")));
            this.buttonItemGPSBrowseMaps.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemGPSBrowseMaps.Name = "buttonItemGPSBrowseMaps";
            this.buttonItemGPSBrowseMaps.Text = "GPS Maps";
            this.buttonItemGPSBrowseMaps.Click += new System.EventHandler(this.buttonItemGPSBrowseMaps_Click);
            // 
            // buttonItemGPSUploadFile
            // 
            this.buttonItemGPSUploadFile.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemGPSUploadFile.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemGPSUploadFile.Image")));
            this.buttonItemGPSUploadFile.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemGPSUploadFile.Name = "buttonItemGPSUploadFile";
            this.buttonItemGPSUploadFile.Text = "Upload GPX";
            this.buttonItemGPSUploadFile.Click += new System.EventHandler(this.buttonItemGPSUploadFile_Click);
            // 
            // buttonItemGPSSync
            // 
            this.buttonItemGPSSync.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemGPSSync.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemGPSSync.Image")));
            this.buttonItemGPSSync.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemGPSSync.Name = "buttonItemGPSSync";
            this.buttonItemGPSSync.Text = "Synchronize";
            this.buttonItemGPSSync.Click += new System.EventHandler(this.buttonItemGPSSync_Click);
            // 
            // buttonItemTransfertoGPS
            // 
            this.buttonItemTransfertoGPS.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemTransfertoGPS.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemTransfertoGPS.Image")));
            this.buttonItemTransfertoGPS.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemTransfertoGPS.Name = "buttonItemTransfertoGPS";
            this.buttonItemTransfertoGPS.Text = "To GPS";
            this.buttonItemTransfertoGPS.Click += new System.EventHandler(this.buttonItemTransfertoGPS_Click);
            // 
            // buttonItemTransfertoPC
            // 
            this.buttonItemTransfertoPC.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemTransfertoPC.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemTransfertoPC.Image")));
            this.buttonItemTransfertoPC.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemTransfertoPC.Name = "buttonItemTransfertoPC";
            this.buttonItemTransfertoPC.Text = "To PC";
            this.buttonItemTransfertoPC.Click += new System.EventHandler(this.buttonItemTransfertoPC_Click);
            // 
            // buttonItemMyGPSToolsBackup
            // 
            this.buttonItemMyGPSToolsBackup.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMyGPSToolsBackup.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMyGPSToolsBackup.Image")));
            this.buttonItemMyGPSToolsBackup.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMyGPSToolsBackup.Name = "buttonItemMyGPSToolsBackup";
            this.buttonItemMyGPSToolsBackup.Text = "Backup";
            this.buttonItemMyGPSToolsBackup.Click += new System.EventHandler(this.buttonItemMyGPSToolsBackup_Click);
            // 
            // buttonItemMyGPSToolsRestore
            // 
            this.buttonItemMyGPSToolsRestore.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMyGPSToolsRestore.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMyGPSToolsRestore.Image")));
            this.buttonItemMyGPSToolsRestore.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMyGPSToolsRestore.Name = "buttonItemMyGPSToolsRestore";
            this.buttonItemMyGPSToolsRestore.Text = "Restore";
            this.buttonItemMyGPSToolsRestore.Click += new System.EventHandler(this.buttonItemMyGPSToolsRestore_Click);
            // 
            // buttonItemPublishNewCaches
            // 
            this.buttonItemPublishNewCaches.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemPublishNewCaches.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemPublishNewCaches.Image")));
            this.buttonItemPublishNewCaches.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemPublishNewCaches.Name = "buttonItemPublishNewCaches";
            this.buttonItemPublishNewCaches.Text = "New Caches";
            this.buttonItemPublishNewCaches.Click += new System.EventHandler(this.buttonItemPublishNewCaches_Click);
            // 
            // buttonItemPublishLogs
            // 
            this.buttonItemPublishLogs.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemPublishLogs.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemPublishLogs.Image")));
            this.buttonItemPublishLogs.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemPublishLogs.Name = "buttonItemPublishLogs";
            this.buttonItemPublishLogs.Text = "Logs";
            this.buttonItemPublishLogs.Click += new System.EventHandler(this.buttonItemPublishLogs_Click);
            // 
            // buttonItemMyGPSToolsDisconnect
            // 
            this.buttonItemMyGPSToolsDisconnect.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMyGPSToolsDisconnect.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMyGPSToolsDisconnect.Image")));
            this.buttonItemMyGPSToolsDisconnect.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMyGPSToolsDisconnect.Name = "buttonItemMyGPSToolsDisconnect";
            this.buttonItemMyGPSToolsDisconnect.Text = "Disconnect";
            this.buttonItemMyGPSToolsDisconnect.Click += new System.EventHandler(this.buttonItemMyGPSToolsDisconnect_Click);
            // 
            // buttonItemMyGPSToolsReconnect
            // 
            this.buttonItemMyGPSToolsReconnect.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMyGPSToolsReconnect.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMyGPSToolsReconnect.Image")));
            this.buttonItemMyGPSToolsReconnect.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMyGPSToolsReconnect.Name = "buttonItemMyGPSToolsReconnect";
            this.buttonItemMyGPSToolsReconnect.Text = "Reconnect";
            this.buttonItemMyGPSToolsReconnect.Click += new System.EventHandler(this.buttonItemMyGPSToolsReconnect_Click);
            // 
            // buttonItemGPSLoggingStart
            // 
            this.buttonItemGPSLoggingStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemGPSLoggingStart.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemGPSLoggingStart.Image")));
            this.buttonItemGPSLoggingStart.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemGPSLoggingStart.Name = "buttonItemGPSLoggingStart";
            this.buttonItemGPSLoggingStart.Text = "Start";
            this.buttonItemGPSLoggingStart.Click += new System.EventHandler(this.buttonItemGPSLoggingStart_Click);
            // 
            // buttonItemGPSLoggingStop
            // 
            this.buttonItemGPSLoggingStop.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemGPSLoggingStop.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemGPSLoggingStop.Image")));
            this.buttonItemGPSLoggingStop.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemGPSLoggingStop.Name = "buttonItemGPSLoggingStop";
            this.buttonItemGPSLoggingStop.Text = "Stop";
            this.buttonItemGPSLoggingStop.Click += new System.EventHandler(this.buttonItemGPSLoggingStop_Click);
            // 
            // buttonItemGPSLoggingClear
            // 
            this.buttonItemGPSLoggingClear.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemGPSLoggingClear.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemGPSLoggingClear.Image")));
            this.buttonItemGPSLoggingClear.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemGPSLoggingClear.Name = "buttonItemGPSLoggingClear";
            this.buttonItemGPSLoggingClear.Text = "Clear";
            this.buttonItemGPSLoggingClear.Click += new System.EventHandler(this.buttonItemGPSLoggingClear_Click);
            // 
            // buttonItemGPSLoggingSave
            // 
            this.buttonItemGPSLoggingSave.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemGPSLoggingSave.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemGPSLoggingSave.Image")));
            this.buttonItemGPSLoggingSave.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemGPSLoggingSave.Name = "buttonItemGPSLoggingSave";
            this.buttonItemGPSLoggingSave.Text = "Save";
            this.buttonItemGPSLoggingSave.Click += new System.EventHandler(this.buttonItemGPSLoggingSave_Click);
            // 
            // buttonItemGPSLoggingShow
            // 
            this.buttonItemGPSLoggingShow.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemGPSLoggingShow.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemGPSLoggingShow.Image")));
            this.buttonItemGPSLoggingShow.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemGPSLoggingShow.Name = "buttonItemGPSLoggingShow";
            this.buttonItemGPSLoggingShow.Text = "Show";
            this.buttonItemGPSLoggingShow.Click += new System.EventHandler(this.buttonItemGPSLoggingShow_Click);
            // 
            // buttonItemGPSLoggingAutoPan
            // 
            this.buttonItemGPSLoggingAutoPan.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemGPSLoggingAutoPan.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemGPSLoggingAutoPan.Image")));
            this.buttonItemGPSLoggingAutoPan.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemGPSLoggingAutoPan.Name = "buttonItemGPSLoggingAutoPan";
            this.buttonItemGPSLoggingAutoPan.Text = "Auto Pan";
            this.buttonItemGPSLoggingAutoPan.Click += new System.EventHandler(this.buttonItemGPSLoggingAutoPan_Click);
            // 
            // buttonItemNorthUp
            // 
            this.buttonItemNorthUp.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemNorthUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemNorthUp.Image")));
            this.buttonItemNorthUp.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemNorthUp.Name = "buttonItemNorthUp";
            this.buttonItemNorthUp.Text = "North Up";
            this.buttonItemNorthUp.Click += new System.EventHandler(this.buttonItemNorthUp_Click);
            // 
            // buttonItemTrackUp
            // 
            this.buttonItemTrackUp.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemTrackUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemTrackUp.Image")));
            this.buttonItemTrackUp.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemTrackUp.Name = "buttonItemTrackUp";
            this.buttonItemTrackUp.Text = "Track Up";
            this.buttonItemTrackUp.Click += new System.EventHandler(this.buttonItemTrackUp_Click);
            // 
            // buttonItemArrow
            // 
            this.buttonItemArrow.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemArrow.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemArrow.Image")));
            this.buttonItemArrow.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemArrow.Name = "buttonItemArrow";
            this.buttonItemArrow.Text = "Arrow";
            this.buttonItemArrow.Click += new System.EventHandler(this.buttonItemArrow_Click);
            // 
            // buttonItemCar
            // 
            this.buttonItemCar.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemCar.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemCar.Image")));
            this.buttonItemCar.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemCar.Name = "buttonItemCar";
            this.buttonItemCar.Text = "Car";
            this.buttonItemCar.Click += new System.EventHandler(this.buttonItemCar_Click);
            // 
            // buttonItemGeocache
            // 
            this.buttonItemGeocache.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemGeocache.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemGeocache.Image")));
            this.buttonItemGeocache.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemGeocache.Name = "buttonItemGeocache";
            this.buttonItemGeocache.Text = "Geocaching";
            // 
            // buttonItemRegionalCachesMode
            // 
            this.buttonItemRegionalCachesMode.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemRegionalCachesMode.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemRegionalCachesMode.Image")));
            this.buttonItemRegionalCachesMode.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemRegionalCachesMode.Name = "buttonItemRegionalCachesMode";
            this.buttonItemRegionalCachesMode.Text = "Live Caches";
            this.buttonItemRegionalCachesMode.Click += new System.EventHandler(this.buttonItemRegionalCachesMode_Click);
            // 
            // buttonItemLogin
            // 
            this.buttonItemLogin.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemLogin.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemLogin.Image")));
            this.buttonItemLogin.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemLogin.Name = "buttonItemLogin";
            this.buttonItemLogin.Text = "Log In";
            this.buttonItemLogin.Click += new System.EventHandler(this.buttonItemLogin_Click);
            // 
            // buttonItemFilters
            // 
            this.buttonItemFilters.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemFilters.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemFilters.Image")));
            this.buttonItemFilters.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemFilters.Name = "buttonItemFilters";
            this.buttonItemFilters.Text = "Filters";
            this.buttonItemFilters.Click += new System.EventHandler(this.buttonItemFilters_Click);
            // 
            // buttonItemPocketQuery
            // 
            this.buttonItemPocketQuery.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemPocketQuery.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemPocketQuery.Image")));
            this.buttonItemPocketQuery.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemPocketQuery.Name = "buttonItemPocketQuery";
            this.buttonItemPocketQuery.Text = "Pocket Queries";
            this.buttonItemPocketQuery.Click += new System.EventHandler(this.buttonItemPocketQuery_Click);
            // 
            // buttonItemDisplayImagery
            // 
            this.buttonItemDisplayImagery.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemDisplayImagery.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemDisplayImagery.Image")));
            this.buttonItemDisplayImagery.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemDisplayImagery.Name = "buttonItemDisplayImagery";
            this.buttonItemDisplayImagery.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemDGImagery,
            this.buttonItemNGImagery});
            this.buttonItemDisplayImagery.Text = "Imagery";
            this.buttonItemDisplayImagery.Click += new System.EventHandler(this.buttonItemDisplayImagery_Click);
            // 
            // buttonItemDGImagery
            // 
            this.buttonItemDGImagery.Name = "buttonItemDGImagery";
            this.buttonItemDGImagery.Text = "DigitalGlobe";
            this.buttonItemDGImagery.Click += new System.EventHandler(this.buttonItemDGImagery_Click);
            // 
            // buttonItemNGImagery
            // 
            this.buttonItemNGImagery.Name = "buttonItemNGImagery";
            this.buttonItemNGImagery.Text = "National Geographic";
            this.buttonItemNGImagery.Click += new System.EventHandler(this.buttonItemNGImagery_Click);
            // 
            // buttonItemDGDownloadImagery
            // 
            this.buttonItemDGDownloadImagery.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemDGDownloadImagery.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemDGDownloadImagery.Image")));
            this.buttonItemDGDownloadImagery.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemDGDownloadImagery.Name = "buttonItemDGDownloadImagery";
            this.buttonItemDGDownloadImagery.Text = "Download";
            this.buttonItemDGDownloadImagery.Click += new System.EventHandler(this.buttonItemDGDownloadImagery_Click);
            // 
            // buttonItemDGMyAccount
            // 
            this.buttonItemDGMyAccount.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemDGMyAccount.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemDGMyAccount.Image")));
            this.buttonItemDGMyAccount.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemDGMyAccount.Name = "buttonItemDGMyAccount";
            this.buttonItemDGMyAccount.Text = "My Account";
            this.buttonItemDGMyAccount.Click += new System.EventHandler(this.buttonItemDGMyAccount_Click);
            // 
            // buttonItemDGPurchaseSubscription
            // 
            this.buttonItemDGPurchaseSubscription.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemDGPurchaseSubscription.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemDGPurchaseSubscription.Image")));
            this.buttonItemDGPurchaseSubscription.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemDGPurchaseSubscription.Name = "buttonItemDGPurchaseSubscription";
            this.buttonItemDGPurchaseSubscription.Text = "Subscribe";
            this.buttonItemDGPurchaseSubscription.Click += new System.EventHandler(this.buttonItemDGPurchaseSubscription_Click);
            // 
            // buttonItemDGCurrentDownloads
            // 
            this.buttonItemDGCurrentDownloads.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemDGCurrentDownloads.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemDGCurrentDownloads.Image")));
            this.buttonItemDGCurrentDownloads.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemDGCurrentDownloads.Name = "buttonItemDGCurrentDownloads";
            this.buttonItemDGCurrentDownloads.Text = "Downloads";
            this.buttonItemDGCurrentDownloads.Click += new System.EventHandler(this.buttonItemDGCurrentDownloads_Click);
            // 
            // buttonItemNGDownloadImagery
            // 
            this.buttonItemNGDownloadImagery.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemNGDownloadImagery.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemNGDownloadImagery.Image")));
            this.buttonItemNGDownloadImagery.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemNGDownloadImagery.Name = "buttonItemNGDownloadImagery";
            this.buttonItemNGDownloadImagery.Text = "Download";
            this.buttonItemNGDownloadImagery.Click += new System.EventHandler(this.buttonItemNGDownloadImagery_Click);
            // 
            // buttonItemNGMyAccount
            // 
            this.buttonItemNGMyAccount.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemNGMyAccount.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemNGMyAccount.Image")));
            this.buttonItemNGMyAccount.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemNGMyAccount.Name = "buttonItemNGMyAccount";
            this.buttonItemNGMyAccount.Text = "My Account";
            this.buttonItemNGMyAccount.Click += new System.EventHandler(this.buttonItemNGMyAccount_Click);
            // 
            // buttonItemNGPurchaseSubscription
            // 
            this.buttonItemNGPurchaseSubscription.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemNGPurchaseSubscription.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemNGPurchaseSubscription.Image")));
            this.buttonItemNGPurchaseSubscription.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemNGPurchaseSubscription.Name = "buttonItemNGPurchaseSubscription";
            this.buttonItemNGPurchaseSubscription.Text = "Subscribe";
            this.buttonItemNGPurchaseSubscription.Click += new System.EventHandler(this.buttonItemNGPurchaseSubscription_Click);
            // 
            // buttonItemNGCurrentDownloads
            // 
            this.buttonItemNGCurrentDownloads.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemNGCurrentDownloads.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemNGCurrentDownloads.Image")));
            this.buttonItemNGCurrentDownloads.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemNGCurrentDownloads.Name = "buttonItemNGCurrentDownloads";
            this.buttonItemNGCurrentDownloads.Text = "Downloads";
            this.buttonItemNGCurrentDownloads.Click += new System.EventHandler(this.buttonItemNGCurrentDownloads_Click);
            // 
            // buttonItemPreferencesCoordinates
            // 
            this.buttonItemPreferencesCoordinates.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemPreferencesCoordinates.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemPreferencesCoordinates.Image")));
            this.buttonItemPreferencesCoordinates.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemPreferencesCoordinates.Name = "buttonItemPreferencesCoordinates";
            this.buttonItemPreferencesCoordinates.Text = "Coordinate Systems";
            this.buttonItemPreferencesCoordinates.Click += new System.EventHandler(this.buttonItemPreferencesCoordinates_Click);
            // 
            // buttonItemPreferencesUnitsMetric
            // 
            this.buttonItemPreferencesUnitsMetric.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemPreferencesUnitsMetric.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemPreferencesUnitsMetric.Image")));
            this.buttonItemPreferencesUnitsMetric.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemPreferencesUnitsMetric.Name = "buttonItemPreferencesUnitsMetric";
            this.buttonItemPreferencesUnitsMetric.Text = "Metric";
            this.buttonItemPreferencesUnitsMetric.Click += new System.EventHandler(this.buttonItemPreferencesUnitsMetric_Click);
            // 
            // buttonItemPreferencesUnitsUS
            // 
            this.buttonItemPreferencesUnitsUS.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemPreferencesUnitsUS.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemPreferencesUnitsUS.Image")));
            this.buttonItemPreferencesUnitsUS.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemPreferencesUnitsUS.Name = "buttonItemPreferencesUnitsUS";
            this.buttonItemPreferencesUnitsUS.Text = "US";
            this.buttonItemPreferencesUnitsUS.Click += new System.EventHandler(this.buttonItemPreferencesUnitsUS_Click);
            // 
            // buttonItemPreferencesUnitsNauticalMeters
            // 
            this.buttonItemPreferencesUnitsNauticalMeters.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemPreferencesUnitsNauticalMeters.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemPreferencesUnitsNauticalMeters.Image")));
            this.buttonItemPreferencesUnitsNauticalMeters.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemPreferencesUnitsNauticalMeters.Name = "buttonItemPreferencesUnitsNauticalMeters";
            this.buttonItemPreferencesUnitsNauticalMeters.Text = "Nautical m";
            this.buttonItemPreferencesUnitsNauticalMeters.Click += new System.EventHandler(this.buttonItemPreferencesUnitsNauticalMeters_Click);
            // 
            // buttonItemPreferencesUnitsNauticalFeet
            // 
            this.buttonItemPreferencesUnitsNauticalFeet.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemPreferencesUnitsNauticalFeet.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemPreferencesUnitsNauticalFeet.Image")));
            this.buttonItemPreferencesUnitsNauticalFeet.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemPreferencesUnitsNauticalFeet.Name = "buttonItemPreferencesUnitsNauticalFeet";
            this.buttonItemPreferencesUnitsNauticalFeet.Text = "Nautical ft";
            this.buttonItemPreferencesUnitsNauticalFeet.Click += new System.EventHandler(this.buttonItemPreferencesUnitsNauticalFeet_Click);
            // 
            // buttonItemNorthReferenceTrue
            // 
            this.buttonItemNorthReferenceTrue.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemNorthReferenceTrue.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemNorthReferenceTrue.Image")));
            this.buttonItemNorthReferenceTrue.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemNorthReferenceTrue.Name = "buttonItemNorthReferenceTrue";
            this.buttonItemNorthReferenceTrue.Text = "True";
            this.buttonItemNorthReferenceTrue.Click += new System.EventHandler(this.buttonItemNorthReferenceTrue_Click);
            // 
            // buttonItemNorthReferenceMagnetic
            // 
            this.buttonItemNorthReferenceMagnetic.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemNorthReferenceMagnetic.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemNorthReferenceMagnetic.Image")));
            this.buttonItemNorthReferenceMagnetic.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemNorthReferenceMagnetic.Name = "buttonItemNorthReferenceMagnetic";
            this.buttonItemNorthReferenceMagnetic.Text = "Magnetic";
            this.buttonItemNorthReferenceMagnetic.Click += new System.EventHandler(this.buttonItemNorthReferenceMagnetic_Click);
            // 
            // buttonItemLanguage
            // 
            this.buttonItemLanguage.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemLanguage.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemLanguage.Image")));
            this.buttonItemLanguage.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemLanguage.Name = "buttonItemLanguage";
            this.buttonItemLanguage.Text = "Language";
            this.buttonItemLanguage.Click += new System.EventHandler(this.buttonItemLanguage_Click);
            // 
            // buttonItemSwitchProfile
            // 
            this.buttonItemSwitchProfile.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemSwitchProfile.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemSwitchProfile.Image")));
            this.buttonItemSwitchProfile.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemSwitchProfile.Name = "buttonItemSwitchProfile";
            this.buttonItemSwitchProfile.Text = "Switch Profile";
            this.buttonItemSwitchProfile.Click += new System.EventHandler(this.buttonItemSwitchProfile_Click);
            // 
            // buttonItemStyleBlue
            // 
            this.buttonItemStyleBlue.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemStyleBlue.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemStyleBlue.Image")));
            this.buttonItemStyleBlue.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemStyleBlue.Name = "buttonItemStyleBlue";
            this.buttonItemStyleBlue.Text = "Blue";
            this.buttonItemStyleBlue.Click += new System.EventHandler(this.buttonItemStyleBlue_Click);
            // 
            // buttonItemStyleBlack
            // 
            this.buttonItemStyleBlack.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemStyleBlack.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemStyleBlack.Image")));
            this.buttonItemStyleBlack.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemStyleBlack.Name = "buttonItemStyleBlack";
            this.buttonItemStyleBlack.Text = "Black";
            this.buttonItemStyleBlack.Click += new System.EventHandler(this.buttonItemStyleBlack_Click);
            // 
            // buttonItemStyleSilver
            // 
            this.buttonItemStyleSilver.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemStyleSilver.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemStyleSilver.Image")));
            this.buttonItemStyleSilver.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemStyleSilver.Name = "buttonItemStyleSilver";
            this.buttonItemStyleSilver.Text = "Silver";
            this.buttonItemStyleSilver.Click += new System.EventHandler(this.buttonItemStyleSilver_Click);
            // 
            // buttonItemDiscoverMyValnotix
            // 
            this.buttonItemDiscoverMyValnotix.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemDiscoverMyValnotix.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemDiscoverMyValnotix.Image")));
            this.buttonItemDiscoverMyValnotix.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemDiscoverMyValnotix.Name = "buttonItemDiscoverMyValnotix";
            this.buttonItemDiscoverMyValnotix.Text = "My Valnotix";
            this.buttonItemDiscoverMyValnotix.Click += new System.EventHandler(this.buttonItemDiscoverMyValnotix_Click);
            // 
            // buttonItemDiscoverMyValnotixVisit
            // 
            this.buttonItemDiscoverMyValnotixVisit.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemDiscoverMyValnotixVisit.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemDiscoverMyValnotixVisit.Image")));
            this.buttonItemDiscoverMyValnotixVisit.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemDiscoverMyValnotixVisit.Name = "buttonItemDiscoverMyValnotixVisit";
            this.buttonItemDiscoverMyValnotixVisit.Text = "Web Site";
            this.buttonItemDiscoverMyValnotixVisit.Click += new System.EventHandler(this.buttonItemDiscoverMyValnotixVisit_Click);
            // 
            // buttonItemMyValnotixCreateAccount
            // 
            this.buttonItemMyValnotixCreateAccount.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMyValnotixCreateAccount.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMyValnotixCreateAccount.Image")));
            this.buttonItemMyValnotixCreateAccount.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMyValnotixCreateAccount.Name = "buttonItemMyValnotixCreateAccount";
            this.buttonItemMyValnotixCreateAccount.Text = "Create Account";
            this.buttonItemMyValnotixCreateAccount.Click += new System.EventHandler(this.buttonItemMyValnotixCreateAccount_Click);
            // 
            // buttonItemMyValnotixMyAccount
            // 
            this.buttonItemMyValnotixMyAccount.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMyValnotixMyAccount.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMyValnotixMyAccount.Image")));
            this.buttonItemMyValnotixMyAccount.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMyValnotixMyAccount.Name = "buttonItemMyValnotixMyAccount";
            this.buttonItemMyValnotixMyAccount.Text = "My Account";
            this.buttonItemMyValnotixMyAccount.Click += new System.EventHandler(this.buttonItemMyValnotixMyAccount_Click);
            // 
            // buttonItemMyValnotixSupport
            // 
            this.buttonItemMyValnotixSupport.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMyValnotixSupport.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMyValnotixSupport.Image")));
            this.buttonItemMyValnotixSupport.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMyValnotixSupport.Name = "buttonItemMyValnotixSupport";
            this.buttonItemMyValnotixSupport.Text = "Support";
            this.buttonItemMyValnotixSupport.Click += new System.EventHandler(this.buttonItemMyValnotixSupport_Click);
            // 
            // buttonItemMyValnotixSubmitTicket
            // 
            this.buttonItemMyValnotixSubmitTicket.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemMyValnotixSubmitTicket.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemMyValnotixSubmitTicket.Image")));
            this.buttonItemMyValnotixSubmitTicket.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemMyValnotixSubmitTicket.Name = "buttonItemMyValnotixSubmitTicket";
            this.buttonItemMyValnotixSubmitTicket.Text = "Ticket";
            this.buttonItemMyValnotixSubmitTicket.Click += new System.EventHandler(this.buttonItemMyValnotixSubmitTicket_Click);
            // 
            // buttonItemDiscoverUpdateMapSend
            // 
            this.buttonItemDiscoverUpdateMapSend.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemDiscoverUpdateMapSend.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemDiscoverUpdateMapSend.Image")));
            this.buttonItemDiscoverUpdateMapSend.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemDiscoverUpdateMapSend.Name = "buttonItemDiscoverUpdateMapSend";
            this.buttonItemDiscoverUpdateMapSend.Text = "Program";
            this.buttonItemDiscoverUpdateMapSend.Click += new System.EventHandler(this.buttonItemDiscoverUpdateMapSend_Click);
            // 
            // buttonItemDiscoverUpdateGPS
            // 
            this.buttonItemDiscoverUpdateGPS.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemDiscoverUpdateGPS.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemDiscoverUpdateGPS.Image")));
            this.buttonItemDiscoverUpdateGPS.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemDiscoverUpdateGPS.Name = "buttonItemDiscoverUpdateGPS";
            this.buttonItemDiscoverUpdateGPS.Text = "GPS";
            this.buttonItemDiscoverUpdateGPS.Click += new System.EventHandler(this.buttonItemDiscoverUpdateGPS_Click);
            // 
            // buttonItemDiscoverUpdateMap
            // 
            this.buttonItemDiscoverUpdateMap.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemDiscoverUpdateMap.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemDiscoverUpdateMap.Image")));
            this.buttonItemDiscoverUpdateMap.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemDiscoverUpdateMap.Name = "buttonItemDiscoverUpdateMap";
            this.buttonItemDiscoverUpdateMap.Text = "Maps";
            this.buttonItemDiscoverUpdateMap.Click += new System.EventHandler(this.buttonItemDiscoverUpdateMap_Click);
            // 
            // buttonItemDiscoverUpdateAll
            // 
            this.buttonItemDiscoverUpdateAll.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemDiscoverUpdateAll.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemDiscoverUpdateAll.Image")));
            this.buttonItemDiscoverUpdateAll.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemDiscoverUpdateAll.Name = "buttonItemDiscoverUpdateAll";
            this.buttonItemDiscoverUpdateAll.Text = "All";
            this.buttonItemDiscoverUpdateAll.Click += new System.EventHandler(this.buttonItemDiscoverUpdateAll_Click);
            // 
            // buttonItemAbout
            // 
            this.buttonItemAbout.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemAbout.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemAbout.Image")));
            this.buttonItemAbout.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemAbout.Name = "buttonItemAbout";
            this.buttonItemAbout.Text = "About";
            this.buttonItemAbout.Click += new System.EventHandler(this.buttonItemAbout_Click);
            // 
            // buttonItemQuickStartGuide
            // 
            this.buttonItemQuickStartGuide.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemQuickStartGuide.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemQuickStartGuide.Image")));
            this.buttonItemQuickStartGuide.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemQuickStartGuide.Name = "buttonItemQuickStartGuide";
            this.buttonItemQuickStartGuide.Text = "Quick Start Guide";
            this.buttonItemQuickStartGuide.Click += new System.EventHandler(this.buttonItemQuickStartGuide_Click);
            // 
            // buttonItemQuickTime
            // 
            this.buttonItemQuickTime.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemQuickTime.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemQuickTime.Image")));
            this.buttonItemQuickTime.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItemQuickTime.Name = "buttonItemQuickTime";
            this.buttonItemQuickTime.Text = "QuickTime";
            this.buttonItemQuickTime.Click += new System.EventHandler(this.buttonItemQuickTime_Click);
            // 
            // buttonItemOnline
            // 
            this.buttonItemOnline.Name = "buttonItemOnline";
            this.buttonItemOnline.Text = "Online";
            this.buttonItemOnline.Click += new System.EventHandler(this.buttonItemOnline_Click);
            // 
            // qatCustomizeItem1
            // 
            this.qatCustomizeItem1.Name = "qatCustomizeItem1";
            this.qatCustomizeItem1.PopupOpen += new DevComponents.DotNetBar.PopupOpenEventHandler(this.qatCustomizeItem1_PopupOpen);
            // 
            // barStatus
            // 
            this.barStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barStatus.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.inspectionLabel1,
            this.inspectionLabel2,
            this.inspectionLabel3,
            this.inspectionLabel4,
            this.buttonItemOnline});
            this.barStatus.Location = new System.Drawing.Point(0, 776);
            this.barStatus.Name = "barStatus";
            this.barStatus.Size = new System.Drawing.Size(1280, 24);
            this.barStatus.TabIndex = 2;
            this.barStatus.TitleVisible = false;
            // 
            // inspectionLabel1
            // 
            this.inspectionLabel1.Name = "inspectionLabel1";
            // 
            // inspectionLabel2
            // 
            this.inspectionLabel2.BeginGroup = true;
            this.inspectionLabel2.Name = "inspectionLabel2";
            // 
            // inspectionLabel3
            // 
            this.inspectionLabel3.BeginGroup = true;
            this.inspectionLabel3.Name = "inspectionLabel3";
            // 
            // inspectionLabel4
            // 
            this.inspectionLabel4.BeginGroup = true;
            this.inspectionLabel4.Name = "inspectionLabel4";
            // 
            // mainPanel
            // 
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 140);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(1280, 636);
            this.mainPanel.TabIndex = 1;
            // 
            // MainFrame2007
            // 
            this.AllowDrop = true;
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.barStatus);
            this.Controls.Add(this.ribbonControl);
            this.Icon = global::MapSend.Properties.Resources.VantagePoint;
            this.Name = "MainFrame2007";
            this.Text = "Vantage Point";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainFrame2007_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainFrame2007_DragEnter);
            this.ribbonPanelHome.ResumeLayout(false);
            this.ribbonPanelView.ResumeLayout(false);
            this.ribbonPanelGPS.ResumeLayout(false);
            this.ribbonPanelNavigate.ResumeLayout(false);
            this.ribbonPanelLive.ResumeLayout(false);
            this.ribbonPanelPreferences.ResumeLayout(false);
            this.ribbonPanelDiscover.ResumeLayout(false);
            this.ribbonControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.RibbonControl ribbonControl;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabItemHome;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanelHome;
        private DevComponents.DotNetBar.RibbonBar ribbonBarMapTools;
        private DevComponents.DotNetBar.RibbonBar ribbonBarMyItems;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabItemView;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanelView;
        private DevComponents.DotNetBar.RibbonBar ribbonBarMapView;
        private DevComponents.DotNetBar.RibbonBar ribbonBarMap;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabItemGPS;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanelGPS;
        private DevComponents.DotNetBar.RibbonBar ribbonBarGPSDevice;
        private DevComponents.DotNetBar.RibbonBar ribbonBarGPSSync;
        private DevComponents.DotNetBar.RibbonBar ribbonBarGPSTools;
        private DevComponents.DotNetBar.RibbonBar ribbonBarPublish;
        private DevComponents.DotNetBar.RibbonBar ribbonBarGPSCable;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabItemNavigate;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanelNavigate;
        private DevComponents.DotNetBar.RibbonBar ribbonBarNavigate;
        private DevComponents.DotNetBar.RibbonBar ribbonBarMapOrientation;
        private DevComponents.DotNetBar.RibbonBar ribbonBarPositionIcon;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabItemLive;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanelLive;
        private DevComponents.DotNetBar.RibbonBar ribbonBarPartners;
        private DevComponents.DotNetBar.RibbonBar ribbonBarImagery;
        private DevComponents.DotNetBar.RibbonBar ribbonBarDGImagery;
        private DevComponents.DotNetBar.RibbonBar ribbonBarNGImagery;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabItemPreferences;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanelPreferences;
        private DevComponents.DotNetBar.RibbonBar ribbonBarCoordinates;
        private DevComponents.DotNetBar.RibbonBar ribbonBarUnits;
        private DevComponents.DotNetBar.RibbonBar ribbonBarNorthReference;
        private DevComponents.DotNetBar.RibbonBar ribbonBarProfile;
        private DevComponents.DotNetBar.RibbonBar ribbonBarStyle;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabItemDiscover;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanelDiscover;
        private DevComponents.DotNetBar.RibbonBar ribbonBarMyValnotix;
        private DevComponents.DotNetBar.RibbonBar ribbonBarUpdates;
        private DevComponents.DotNetBar.RibbonBar ribbonBarHelp;
        private DevComponents.DotNetBar.ButtonItem buttonFile;
        private DevComponents.DotNetBar.ButtonItem buttonItemOpen;
        private DevComponents.DotNetBar.ButtonItem buttonItemSave;
        private DevComponents.DotNetBar.ButtonItem buttonItemPrint;
        private DevComponents.DotNetBar.ButtonItem buttonItemPrintPreview;
        private DevComponents.DotNetBar.ButtonItem buttonItemLibraryImport;
        private DevComponents.DotNetBar.ButtonItem buttonItemLibraryExport;
        private DevComponents.DotNetBar.ButtonItem buttonItemLibraryMedia;
        private DevComponents.DotNetBar.ButtonItem buttonItemExit;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapToolsSelect;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapToolsPan;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapToolsZoomIn;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapToolsZoomOut;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapToolsMeasure;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapToolsProfile;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapToolsPin;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapToolsWaypoint;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapToolsGeocache;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapToolsContact;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapToolsRMP;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapToolsDGImagery;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapToolsNGImagery;
        private DevComponents.DotNetBar.ButtonItem buttonItemMyItemsWaypoints;
        private DevComponents.DotNetBar.ButtonItem buttonItemMyItemsGeocaches;
        private DevComponents.DotNetBar.ButtonItem buttonItemMyItemsTracks;
        private DevComponents.DotNetBar.ButtonItem buttonItemMyItemsRoutes;
        private DevComponents.DotNetBar.ButtonItem buttonItemPlannerCreatePlanNewRoute;
        private DevComponents.DotNetBar.ButtonItem buttonSearch;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapViewLatLonGrid;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapViewWaypointLabels;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapViewGeocacheLabels;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapViewIsolines;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapViewShadedRelief;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapViewShadedRelief0;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapViewShadedRelief1;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapViewShadedRelief2;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapViewShadedRelief4;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapViewShadedReliefColor;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapViewOverviewMap;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapViewLayersVisibility;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapSkin;
        private DevComponents.DotNetBar.ButtonItem buttonItemMapRegion;
        private DevComponents.DotNetBar.ButtonItem buttonItemGPSConnected;
        private DevComponents.DotNetBar.ButtonItem buttonItemGPSBrowseMaps;
        private DevComponents.DotNetBar.ButtonItem buttonItemGPSUploadFile;
        private DevComponents.DotNetBar.ButtonItem buttonItemGPSSync;
        private DevComponents.DotNetBar.ButtonItem buttonItemTransfertoGPS;
        private DevComponents.DotNetBar.ButtonItem buttonItemTransfertoPC;
        private DevComponents.DotNetBar.ButtonItem buttonItemMyGPSToolsBackup;
        private DevComponents.DotNetBar.ButtonItem buttonItemMyGPSToolsRestore;
        private DevComponents.DotNetBar.ButtonItem buttonItemPublishNewCaches;
        private DevComponents.DotNetBar.ButtonItem buttonItemPublishLogs;
        private DevComponents.DotNetBar.ButtonItem buttonItemMyGPSToolsDisconnect;
        private DevComponents.DotNetBar.ButtonItem buttonItemMyGPSToolsReconnect;
        private DevComponents.DotNetBar.ButtonItem buttonItemGPSLoggingStart;
        private DevComponents.DotNetBar.ButtonItem buttonItemGPSLoggingStop;
        private DevComponents.DotNetBar.ButtonItem buttonItemGPSLoggingClear;
        private DevComponents.DotNetBar.ButtonItem buttonItemGPSLoggingSave;
        private DevComponents.DotNetBar.ButtonItem buttonItemGPSLoggingShow;
        private DevComponents.DotNetBar.ButtonItem buttonItemGPSLoggingAutoPan;
        private DevComponents.DotNetBar.ButtonItem buttonItemNorthUp;
        private DevComponents.DotNetBar.ButtonItem buttonItemTrackUp;
        private DevComponents.DotNetBar.ButtonItem buttonItemArrow;
        private DevComponents.DotNetBar.ButtonItem buttonItemCar;
        private DevComponents.DotNetBar.ButtonItem buttonItemGeocache;
        private DevComponents.DotNetBar.ButtonItem buttonItemRegionalCachesMode;
        private DevComponents.DotNetBar.ButtonItem buttonItemLogin;
        private DevComponents.DotNetBar.ButtonItem buttonItemFilters;
        private DevComponents.DotNetBar.ButtonItem buttonItemPocketQuery;
        private DevComponents.DotNetBar.ButtonItem buttonItemDisplayImagery;
        private DevComponents.DotNetBar.ButtonItem buttonItemDGImagery;
        private DevComponents.DotNetBar.ButtonItem buttonItemNGImagery;
        private DevComponents.DotNetBar.ButtonItem buttonItemDGDownloadImagery;
        private DevComponents.DotNetBar.ButtonItem buttonItemDGMyAccount;
        private DevComponents.DotNetBar.ButtonItem buttonItemDGPurchaseSubscription;
        private DevComponents.DotNetBar.ButtonItem buttonItemDGCurrentDownloads;
        private DevComponents.DotNetBar.ButtonItem buttonItemNGDownloadImagery;
        private DevComponents.DotNetBar.ButtonItem buttonItemNGMyAccount;
        private DevComponents.DotNetBar.ButtonItem buttonItemNGPurchaseSubscription;
        private DevComponents.DotNetBar.ButtonItem buttonItemNGCurrentDownloads;
        private DevComponents.DotNetBar.ButtonItem buttonItemPreferencesCoordinates;
        private DevComponents.DotNetBar.ButtonItem buttonItemPreferencesUnitsMetric;
        private DevComponents.DotNetBar.ButtonItem buttonItemPreferencesUnitsUS;
        private DevComponents.DotNetBar.ButtonItem buttonItemPreferencesUnitsNauticalMeters;
        private DevComponents.DotNetBar.ButtonItem buttonItemPreferencesUnitsNauticalFeet;
        private DevComponents.DotNetBar.ButtonItem buttonItemNorthReferenceTrue;
        private DevComponents.DotNetBar.ButtonItem buttonItemNorthReferenceMagnetic;
        private DevComponents.DotNetBar.ButtonItem buttonItemLanguage;
        private DevComponents.DotNetBar.ButtonItem buttonItemSwitchProfile;
        private DevComponents.DotNetBar.ButtonItem buttonItemStyleBlue;
        private DevComponents.DotNetBar.ButtonItem buttonItemStyleBlack;
        private DevComponents.DotNetBar.ButtonItem buttonItemStyleSilver;
        private DevComponents.DotNetBar.ButtonItem buttonItemDiscoverMyValnotix;
        private DevComponents.DotNetBar.ButtonItem buttonItemDiscoverMyValnotixVisit;
        private DevComponents.DotNetBar.ButtonItem buttonItemMyValnotixCreateAccount;
        private DevComponents.DotNetBar.ButtonItem buttonItemMyValnotixMyAccount;
        private DevComponents.DotNetBar.ButtonItem buttonItemMyValnotixSupport;
        private DevComponents.DotNetBar.ButtonItem buttonItemMyValnotixSubmitTicket;
        private DevComponents.DotNetBar.ButtonItem buttonItemDiscoverUpdateMapSend;
        private DevComponents.DotNetBar.ButtonItem buttonItemDiscoverUpdateGPS;
        private DevComponents.DotNetBar.ButtonItem buttonItemDiscoverUpdateMap;
        private DevComponents.DotNetBar.ButtonItem buttonItemDiscoverUpdateAll;
        private DevComponents.DotNetBar.ButtonItem buttonItemAbout;
        private DevComponents.DotNetBar.ButtonItem buttonItemQuickStartGuide;
        private DevComponents.DotNetBar.ButtonItem buttonItemQuickTime;
        private DevComponents.DotNetBar.ButtonItem buttonItemOnline;
        private DevComponents.DotNetBar.QatCustomizeItem qatCustomizeItem1;
        private DevComponents.DotNetBar.RibbonBar barStatus;
        private DevComponents.DotNetBar.LabelItem inspectionLabel1;
        private DevComponents.DotNetBar.LabelItem inspectionLabel2;
        private DevComponents.DotNetBar.LabelItem inspectionLabel3;
        private DevComponents.DotNetBar.LabelItem inspectionLabel4;
        private System.Windows.Forms.Panel mainPanel;
    }
}
