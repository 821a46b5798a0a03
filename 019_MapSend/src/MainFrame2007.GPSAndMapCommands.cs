/*
 * Handles the main window's ribbon commands for the GPS device, the map region menu, map tools,
 * item and library views, file and print actions, colour styles, search, route planning and GPS
 * logging. OnGPSConnectionChanged and SetNavigateStates both turn CurrentDevice capability flags
 * and GPSLog state into button states, and they share the isJCPConnected flag and the
 * DeviceConnected property. Each map tool button switches mainMap.InputListener between its own
 * listener and a NavigationListener, then calls SetInstrumentStates. The item and library buttons
 * switch the main panel between a newly built list view and mainControl through ActiveMainControl.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;

using MapEngine;
using MapSend.Tracks;

using MapSend.CommonControls;
using MapSend.MyGPS;
using MapSend.MyGPS.NewDBScheme;
using MapSend.Search;
using MapSend.Communication;
using static MapSend.Communication.DeviceProtocol;
using MapSend.Utils;

namespace MapSend
{
   public partial class MainFrame2007 : Office2007RibbonForm
   {
      /// <summary>
      /// Rebuilds the device-related UI after a connection change. DeviceConnected is true with an
      /// active GPS log even when no device GUID is present. The update check starts only when a
      /// device GUID exists and checkUpdateTimer is still null. This handler only ever sets
      /// isJCPConnected to true and never clears it, so once a disconnectable device has been seen,
      /// later calls can still enable Reconnect after that device is gone.
      /// </summary>
      private void OnGPSConnectionChanged( object sender, EventArgs e )
      {
         DeviceConnected = CurrentDevice.DeviceGUID != null || GPSLog.IsActive();

         if( CurrentDevice.DeviceGUID != null && checkUpdateTimer == null ) 
            Discover.AutoUpdate.CheckUpdateAsync( Discover.AutoUpdate.UpdateState.UPDATE_GPS, mapsendContext );
         if( CurrentDevice.CanDisconnect )
            isJCPConnected = true;

         // Actions for particular device.
         buttonItemGPSBrowseMaps.Enabled = CurrentDevice.CanTransferMaps;
         buttonItemGPSSync.Enabled = CurrentDevice.CanSyncData;
         buttonItemTransfertoGPS.Enabled = CurrentDevice.CanSyncData;
         buttonItemTransfertoPC.Enabled = CurrentDevice.CanSyncData;
         // UDL will support uploading "My GPS files" only using resolution
         // "none" setting, so the button has to be disabled.
         // UDL can change resolution only in the Garmin Explorer...
         buttonItemGPSUploadFile.Enabled = buttonItemGPSUploadFile.Visible = buttonItemGPSUploadFile.CanCustomize = 
         CurrentDevice.CanLoadGPX;
         buttonItemMyGPSToolsBackup.Enabled = CurrentDevice.CanBackupData;
         buttonItemMyGPSToolsRestore.Enabled = CurrentDevice.CanBackupData;
         buttonItemMyGPSToolsDisconnect.Enabled = CurrentDevice.CanDisconnect;
         // Reconnect is offered only when there is no device GUID, a disconnectable device was
         // seen earlier and logging is not running. SetNavigateStates recomputes this button from
         // CurrentDevice.Device rather than DeviceGUID.
         buttonItemMyGPSToolsReconnect.Enabled = ( CurrentDevice.DeviceGUID == null ) && isJCPConnected && !GPSLog.IsActive();
         // Group visibility is changed only while the form is shown; while it is hidden,
         // ribbonBarGPSCable keeps its previous visibility.
         if( Visible )
            ribbonBarGPSCable.Visible = buttonItemMyGPSToolsDisconnect.Enabled || buttonItemMyGPSToolsReconnect.Enabled;

         // The transfer offer needs all four conditions: a device GUID, map transfer support, a
         // model other than Touch, and no stored unit info for that GUID. This handler does not
         // record a "No" answer itself.
         if( CurrentDevice.DeviceGUID != null && CurrentDevice.CanTransferMaps && CurrentDevice.Device.Model != DeviceModel.Touch && !unitsInfoMan.IsUnitInfoExist( CurrentDevice.DeviceGUID ) )
         {
            if ( MessageBoxEx.Show( this, Properties.Resources.stringGPSOfferToTransferMaps, Properties.Resources.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
               MyGPS.TransferMaps2.ActivateTransferMaps(mapsendContext, false);
         }
         // New Objects...
         DeviceNewObjectsBase ndb = DeviceNewObjectsBase.GetInstance( mapsendContext, CurrentDevice.Device );
         ndb.PublishNewObjects( false );
         ndb.PublishNewLogs( false );
         buttonItemPublishLogs.Enabled = ndb.IsNewLogsExist();
         buttonItemPublishNewCaches.Enabled = ndb.IsNewObjectsExist();
      }

      #region Styles
      /// <summary>
      /// Keeps the selected tab's text in selectedRibbonTab. A null selection and a repeat of the
      /// same text both leave the field unchanged.
      /// </summary>
      private void ribbonControl_SelectedRibbonTabChanged( object sender, EventArgs e )
      {
         RibbonTabItem ribTab = ribbonControl.SelectedRibbonTabItem;
         if( ribTab == null )
            return;

         // Style of tab is changed...
         if( this.selectedRibbonTab != null && this.selectedRibbonTab == ribTab.Text )
            return;

         this.selectedRibbonTab = ribTab.Text;
      }
      private void ribbonControl_AfterQatDialogChangesApplied( object sender, EventArgs e )
      {
         ribbonControl.Refresh();
      }
      #endregion

      /// <summary>
      /// Sets the Reconnect state directly, skipping the device and logging checks that
      /// OnGPSConnectionChanged and SetNavigateStates apply.
      /// </summary>
      public void OnJCPConnectionBusy()
      { 
         isJCPConnected = true;
         buttonItemMyGPSToolsReconnect.Enabled = true;
      }


      #region My GPS
      private void buttonItemGPSConnected_Click( object sender, EventArgs e )
      {
             mainControl.ShowMyGPS();
      }
      /// <summary>
      /// Starts a two-way sync, but only after CloseRouteTools returns true. Touch models get a
      /// TouchSyncForm and the six listed models get a SyncForm. Any other model falls through the
      /// switch and nothing happens. The new form's reference is not kept.
      /// </summary>
      private void buttonItemGPSSync_Click( object sender, EventArgs e )
      {
         if( !CloseRouteTools() )
            return;

         switch( CurrentDevice.Device.Model ) 
         {
            case DeviceModel.Touch:
               new TouchSyncForm( mapsendContext, TouchSynchronization.Direction.Both );
               return;
            case DeviceModel.Neptune_0:
            case DeviceModel.Neptune_1:
            case DeviceModel.LCH_0:
            case DeviceModel.LCH_1:
            case DeviceModel.LCH_2:
            case DeviceModel.Compass:
               new SyncForm( mapsendContext, Synchronization.Direction.Both );
               return;
         }
      }
      /// <summary>
      /// Same model dispatch as the sync button, but one-way from PC to device: Touch uses ToTouch
      /// and the others use ToDevice.
      /// </summary>
      private void buttonItemTransfertoGPS_Click( object sender, EventArgs e )
      {
         if( !CloseRouteTools() )
            return;

         switch( CurrentDevice.Device.Model )
         {
            case DeviceModel.Touch:
               new TouchSyncForm(mapsendContext, TouchSynchronization.Direction.ToTouch );
               return;
            case DeviceModel.Neptune_0:
            case DeviceModel.Neptune_1:
            case DeviceModel.LCH_0:
            case DeviceModel.LCH_1:
            case DeviceModel.LCH_2:
            case DeviceModel.Compass:
               new SyncForm( mapsendContext, Synchronization.Direction.ToDevice );
               return;
         }
      }
      /// <summary>
      /// One-way from device to PC: both form types use their ToVP direction.
      /// </summary>
      private void buttonItemTransfertoPC_Click( object sender, EventArgs e )
      {
         if( !CloseRouteTools() )
            return;

         switch( CurrentDevice.Device.Model )
         {
            case DeviceModel.Touch:
               new TouchSyncForm(mapsendContext, TouchSynchronization.Direction.ToVP );
               return;
            case DeviceModel.Neptune_0:
            case DeviceModel.Neptune_1:
            case DeviceModel.LCH_0:
            case DeviceModel.LCH_1:
            case DeviceModel.LCH_2:
            case DeviceModel.Compass:
               new SyncForm( mapsendContext, Synchronization.Direction.ToVP );
               return;
         }
      }
      /// <summary>
      /// Uploads a GPX file to the remote UDS. Updates from UnitDataManager are stopped before the
      /// upload and restarted with UpdateData(true) afterwards. Any exception from UDSUploadFile is
      /// caught, so the restart runs on failure too. Cancelling the dialog touches nothing.
      /// </summary>
      private void buttonItemGPSUploadFile_Click( object sender, EventArgs e )
      {
         System.Windows.Forms.OpenFileDialog dlg = mapsendContext.CreateOpenFileDialog();;
         dlg.Filter = Properties.Resources.stringFileFormatGPX + "|*.gpx";
         if ( dlg.ShowDialog() == DialogResult.OK )
         {
            mapsendContext.UnitDataManager.StopUpdate();
            String file = dlg.FileName;
            // Upload file...
            try
            {
               new UDSUploadFile( mapsendContext.UnitDataManager.RemoteUds, file, false, this );
            }
            catch
            {
            }
            mapsendContext.UnitDataManager.UpdateData( true );
         }

      }
      /// <summary>
      /// A null device shows the not-connected error. A MiniULC enters the first branch but fails
      /// the inner null check, so it gets no message and no transfer. Any other model opens
      /// TransferMaps2. The flag is true only when the form itself is the sender rather than the
      /// ribbon button.
      /// </summary>
      private void buttonItemGPSBrowseMaps_Click( object sender, EventArgs e )
      {
         if( CurrentDevice.Device == null || CurrentDevice.Device.Model == DeviceModel.MiniULC )
         {
            if( CurrentDevice.Device == null )
            {
               MessageBoxEx.Show( this, Properties.Resources.stringGPSErrNotConnected, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Stop );
               return;
            }
         }
         else
         {
            if ( sender == this )
               MyGPS.TransferMaps2.ActivateTransferMaps(mapsendContext, true);
            else
               MyGPS.TransferMaps2.ActivateTransferMaps(mapsendContext, false);
         }
      }
      /// <summary>
      /// Returns at once without CanBackupData, so a click on a button enabled some other way does
      /// nothing.
      /// </summary>
      private void buttonItemMyGPSToolsBackup_Click( object sender, EventArgs e )
      {
         if( !CurrentDevice.CanBackupData )
            return;

         // Devices that can sync data are backed up through the remote UDS. All other
         // backup-capable devices get their CALDAREL files copied.
         if( CurrentDevice.CanSyncData )
            mapsendContext.BackupRemoteUDS( false );
         else
            CALDARELBackupRestore.BackupCALDARELFiles( mapsendContext, false );
      }
      /// <summary>
      /// Restore follows the same rule as backup: the remote UDS for devices that can sync,
      /// CALDAREL files for the rest. Restore and backup must use the same route for a given
      /// device.
      /// </summary>
      private void buttonItemMyGPSToolsRestore_Click( object sender, EventArgs e )
      {
         if( !CurrentDevice.CanBackupData )
            return;

         if( CurrentDevice.CanSyncData )
            UDSRestore.RestoreRemoteUDS( mapsendContext );
         else
            CALDARELBackupRestore.RestoreCALDARELFiles( mapsendContext );
      }
      /// <summary>
      /// Stops UnitDataManager updates before the device is dropped. forceDisconnectTime is stamped
      /// with the local time just before DisconnectDevice runs. Without a device, nothing happens
      /// and no message is shown.
      /// </summary>
      private void buttonItemMyGPSToolsDisconnect_Click( object sender, EventArgs e )
      {
         if( CurrentDevice.Device != null )
         {
            mapsendContext.UnitDataManager.StopUpdate( false );
            forceDisconnectTime = DateTime.Now;
            CurrentDevice.DisconnectDevice();
            MessageBoxEx.Show( this, Properties.Resources.stringGPSDisconnected, Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information );
         }
      }
      /// <summary>
      /// Looks for a mass-storage device first. The JCP device check starts only if that search
      /// still leaves Device null.
      /// </summary>
      private void buttonItemMyGPSToolsReconnect_Click(object sender, EventArgs e)
      {
          if (CurrentDevice.Device == null)
          {
              CurrentDevice.FindMassStorage();
              if (CurrentDevice.Device == null)
              {
                  CurrentDevice.StartCheckForJCPDevice();
              }
          }
      }
      #endregion

      #region Map Region
      /// <summary>
      /// Rebuilds the region dropdown from scratch. Clearing first lets OnMapPlacesChanged call
      /// this again without duplicating entries. The order is: one button per map place (each
      /// place's own Button instance), then a grouped "save view" parent holding the
      /// save-current-view and enter-coordinates items, then the manage-regions item. Names copy
      /// the localized text. Tooltips drop any "..." from that text.
      /// </summary>
      private void InitRegionMenu()
      {
         buttonItemMapRegion.SubItems.Clear();
         foreach( MapPlaceBase mpb in mapsendContext.MapPlaces )
         {
            buttonItemMapRegion.SubItems.Add( mpb.Button );
         }
         {
            ButtonItem tmp1 = new ButtonItem();
            {
               tmp1.Text = Properties.Resources.stringMainFrameRegionMenuSaveView;
               tmp1.Name = tmp1.Text;
               tmp1.Tooltip = tmp1.Text;
               {
                  ButtonItem tmp2 = new ButtonItem();
                  tmp2.Text = Properties.Resources.stringMainFrameRegionMenuSaveCurView;
                  tmp2.Name = tmp2.Text;
                  tmp2.Tooltip = tmp2.Text.Replace( "...", "" );
                  tmp2.Click += new EventHandler( SaveCurrentViewClick );
                  {
                     ButtonItem tmp3 = new ButtonItem();
                     tmp3.Text = Properties.Resources.stringMainFrameRegionMenuCoords;
                     tmp3.Name = tmp3.Text;
                     tmp3.Tooltip = tmp3.Text.Replace( "...", "" );
                     tmp3.Click += new EventHandler( EnterCoordinatesClick );
                     tmp1.SubItems.AddRange( new BaseItem[]{ tmp2, tmp3 } );
                     tmp1.BeginGroup = true;
                     buttonItemMapRegion.SubItems.Add( tmp1 );
                     {
                        ButtonItem tmp4 = new ButtonItem();
                        tmp4.Text = Properties.Resources.stringMainFrameRegionMenuRegions;
                        tmp4.Name = tmp4.Text;
                        tmp4.Tooltip = tmp4.Text.Replace( "...", "" );
                        tmp4.Click += new EventHandler( ManageRegionsClick );
                        buttonItemMapRegion.SubItems.Add( tmp4 );
                        // This is fix for new DNB - toolbar updates on submenu selection only :-(
                        if( ribbonControl.QuickToolbarItems.Contains( buttonItemMapRegion.Name ) )
                        {
                           // Setting QatLayout to "0" and then back to the saved string forces the
                           // quick access toolbar copy of the menu to rebuild with the new
                           // subitems.
                           string layoutBefore = ribbonControl.QatLayout;
                           ribbonControl.QatLayout = "0";
                           ribbonControl.QatLayout = layoutBefore; 
                        }
                     }
                  }
               }
            }
         }
      }
      /// <summary>
      /// The list form gets the map and the shared MapPlaces collection. Changes to that collection
      /// are expected to come back through OnMapPlacesChanged.
      /// </summary>
      private void ManageRegionsClick( object sender, EventArgs e )
      {
         ListOfLocationForm list = new ListOfLocationForm( mainMap,mapsendContext.MapPlaces );
         list.ShowDialog();
      }
      private void SaveCurrentViewClick( object sender, EventArgs e )
      {
         SaveCurrentViewForm form = new SaveCurrentViewForm( mapsendContext.MapPlaces );
         form.ShowDialog();

      }
      private void EnterCoordinatesClick( object sender, EventArgs e )
      {
         EnterCoordinatesForm form = new EnterCoordinatesForm( mainMap, mapsendContext.MapPlaces );
         form.ShowDialog();
      }
      /// <summary>
      /// Called whenever the MapPlaces collection reports a change, so the menu always mirrors the
      /// current places.
      /// </summary>
      private void OnMapPlacesChanged( object sender, EventArgs e )
      {
         InitRegionMenu();
      }
      #endregion
      #region Maps
      /// <summary>
      /// Toggle pattern shared by the tool buttons. The "as" cast is null when any other listener
      /// is active, or none, so a click turns on zoom-in. For example, with Pan active a click
      /// gives a ZoomInListener, and a second click gives a NavigationListener. SetInstrumentStates
      /// runs afterwards to update the button check marks.
      /// </summary>
      private void buttonItemMapToolsZoomIn_Click( object sender, EventArgs e )
      {
         if( ( mainMap.InputListener as ZoomInListener ) == null )
            mainMap.InputListener = new ZoomInListener( mainMap, mapsendContext );
         else
            mainMap.InputListener = new NavigationListener( mainMap, mapsendContext );

         SetInstrumentStates();
      }
      private void buttonItemMapToolsZoomOut_Click( object sender, EventArgs e )
      {
         if( ( mainMap.InputListener as ZoomOutListener ) == null )
            mainMap.InputListener = new ZoomOutListener( mainMap, mapsendContext );
         else
            mainMap.InputListener = new NavigationListener( mainMap, mapsendContext );

         SetInstrumentStates();
      }
      /// <summary>
      /// Same toggle as zoom, but the current listener is read once into a local before the type
      /// test.
      /// </summary>
      private void buttonItemMapToolsPan_Click( object sender, EventArgs e )
      {
         UserInputListener listener = mainMap.InputListener;

         if( listener as PanListener == null )
            mainMap.InputListener = new PanListener( mainMap, mapsendContext );
         else
            mainMap.InputListener = new NavigationListener( mainMap, mapsendContext );

         SetInstrumentStates();
      }
      private void buttonItemMapToolsGeocache_Click( object sender, EventArgs e )
      {
         if( ( mainMap.InputListener as PlaceGeocacheListener ) == null )
            mainMap.InputListener = new PlaceGeocacheListener( mainMap, mapsendContext );
         else
            mainMap.InputListener = new NavigationListener( mainMap, mapsendContext );

         SetInstrumentStates();
      }
      private void buttonItemMapToolsWaypoint_Click( object sender, EventArgs e )
      {
         if( ( mainMap.InputListener as PlaceWayPointListener ) == null )
            mainMap.InputListener = new PlaceWayPointListener( mainMap, mapsendContext );
         else
            mainMap.InputListener = new NavigationListener( mainMap, mapsendContext );

         SetInstrumentStates();
      }
      /// <summary>
      /// Always installs a fresh NavigationListener, even when navigation is already active.
      /// </summary>
      private void buttonItemMapToolsSelect_Click( object sender, EventArgs e )
      {
         mainMap.InputListener = new NavigationListener( mainMap, mapsendContext );

         SetInstrumentStates();
      }
      /// <summary>
      /// The measure listener also gets mainControl.MeasureTool, which it works with while active.
      /// </summary>
      private void buttonItemMapToolsMeasure_Click( object sender, EventArgs e )
      {
         if( ( mainMap.InputListener as MapSend.MeasureDist.MeasureDistListener ) == null )
            mainMap.InputListener = new MapSend.MeasureDist.MeasureDistListener( mainMap, mapsendContext, mainControl.MeasureTool );
         else
            mainMap.InputListener = new NavigationListener( mainMap, mapsendContext );

         SetInstrumentStates();
      }
      private void buttonItemMapToolsProfile_Click( object sender, EventArgs e )
      {
         if( ( mainMap.InputListener as ObjectProfileListener ) == null )
            mainMap.InputListener = new ObjectProfileListener( mainMap, mapsendContext );
         else
            mainMap.InputListener = new NavigationListener( mainMap, mapsendContext );

         SetInstrumentStates();
      }
      #endregion
      #region My Items
      /// <summary>
      /// Reads mainPanel.Controls[0] as the current view, so the panel must hold at least one
      /// control or the indexer throws. A new WaypointsControl is built on every switch to the
      /// list; clicking again while it is shown returns to mainControl.
      /// </summary>
      private void buttonItemMyItemsWaypoints_Click( object sender, EventArgs e )
      {
         Control activeControl = mainPanel.Controls[0];
         if( activeControl as WaypointsControl == null )
         {
            WaypointsControl wns = new WaypointsControl( mapsendContext.UserObjectsManager, mapsendContext, mainMap );
            wns.Dock = DockStyle.Fill;
            ActiveMainControl = wns;
         }
         else 
            ActiveMainControl = mainControl; // Toggle Map
      }
      private void buttonItemMyItemsGeocaches_Click( object sender, EventArgs e )
      {
         Control activeControl = mainPanel.Controls[0];
         if( activeControl as GeocachesControl == null )
         {
            GeocachesControl gcs = new GeocachesControl(mapsendContext.UserObjectsManager, mapsendContext, mainMap);
            gcs.Dock = DockStyle.Fill;
            ActiveMainControl = gcs;
         }
         else
            ActiveMainControl = mainControl; // Toggle Map
      }
      private void buttonItemMyItemsTracks_Click( object sender, EventArgs e )
      {
         Control activeControl = mainPanel.Controls[0];
         if( activeControl as TracksControl == null )
         {
            TracksControl tcs = new TracksControl(mapsendContext.UserObjectsManager, mapsendContext, mainMap);
            tcs.Dock = DockStyle.Fill;
            ActiveMainControl = tcs;
         }
         else
            ActiveMainControl = mainControl; // Toggle Map
      }
      /// <summary>
      /// CloseRouteTools is checked only when opening the routes view. If it returns false, the
      /// view is not opened. Going back to the map skips the check.
      /// </summary>
      private void buttonItemMyItemsRoutes_Click( object sender, EventArgs e )
      {
         Control activeControl = mainPanel.Controls[0];
         if( activeControl as RoutesControl == null )
         {
            if( !CloseRouteTools() )
               return;

            RoutesControl rcs = new RoutesControl(mapsendContext.UserObjectsManager, mapsendContext, mainMap);
            rcs.Dock = DockStyle.Fill;
            ActiveMainControl = rcs;
         }
         else
            ActiveMainControl = mainControl; // Toggle Map
      }
      #endregion
      #region Library
      /// <summary>
      /// Unlike the My Items buttons, this reads the current view from ActiveMainControl instead of
      /// mainPanel.Controls[0].
      /// </summary>
      private void buttonItemLibraryMedia_Click( object sender, EventArgs e )
      {
         Control activeControl = ActiveMainControl;

         if( activeControl as MultimediaControl == null )
         {
            MultimediaControl mmc = new MultimediaControl(mapsendContext);
            mmc.Dock = DockStyle.Fill;
            ActiveMainControl = mmc;
         }
         else
            ActiveMainControl = mainControl; // Toggle Map
      }
      private void buttonItemLibraryImport_Click( object sender, EventArgs e )
      {
         ImportExportUI.ImportWizard importWizard = new ImportExportUI.ImportWizard(mapsendContext);
         importWizard.ShowDialog();
      }
      private void buttonItemLibraryExport_Click( object sender, EventArgs e )
      {
         ImportExportUI.ExportWizard exportWizard = new ImportExportUI.ExportWizard(mapsendContext);
         exportWizard.ShowDialog();
      }
      #endregion

      #region Application Events
      /// <summary>
      /// The selection form is limited to routes and tracks. The FileOk handler CheckFileAccess is
      /// attached only while this dialog is shown. Removing it with a new delegate works because
      /// delegates with the same target and method compare equal. Both filter branches offer .gpx,
      /// and the export is always written as GPX.
      /// </summary>
      private void buttonItemSave_Click( object sender, EventArgs e )
      {
         List<MapEngine.UserDataType> userDataTypes = new List<MapEngine.UserDataType>();
         userDataTypes.Add( MapEngine.UserDataType.Route );
         userDataTypes.Add( MapEngine.UserDataType.Track );
         
         SelectUserObjectsForm dlg = new SelectUserObjectsForm(mapsendContext, userDataTypes);
         if( dlg.ShowDialog() == DialogResult.OK )
         {
            SaveFileDialog sfd = mapsendContext.CreateSaveFileDialog();
            // Routes, like everything else, are offered .gpx: the objects are written as GPX.
            if( dlg.SelectedResult == MapEngine.UserDataType.Route )
               sfd.Filter = Properties.Resources.stringFileFormatGPX + "|*.gpx";
            else
               sfd.Filter = Properties.Resources.stringFileFormatGPX + "|*.gpx";
            sfd.FileOk += new System.ComponentModel.CancelEventHandler( CheckFileAccess );
            DialogResult tmp = sfd.ShowDialog();
            sfd.FileOk -= new System.ComponentModel.CancelEventHandler( CheckFileAccess );

            if( tmp != DialogResult.OK )
               return;

            ExportUserObjects(sfd.FileName, ImportExportUI.ExportWizard.formatType.ftGpx, dlg.SelectedObjects );
         }
      }
      /// <summary>
      /// Refresh repaints the form once the dialog closes, before the wait cursor is shown. The
      /// selected files are queued first and then opened from the queue in one pass.
      /// </summary>
      private void buttonItemOpen_Click( object sender, EventArgs e )
      {
         OpenFileDialog dlg = mapsendContext.CreateOpenFileDialog();;
         dlg.Filter = Properties.Resources.stringCommonAllFiles + "|*.*";
         dlg.Multiselect = true;
         if( dlg.ShowDialog() != DialogResult.OK )
            return;

         this.Refresh();
         Cursor.Current = Cursors.WaitCursor;
         AddFilesToOpeningFilesQueue( dlg.FileNames );
         OpenFilesInFilesQueue();
      }
      /// <summary>
      /// Print and preview depend on the current main view. A false return means that view can't
      /// print, and the error box is shown.
      /// </summary>
      private void buttonItemPrint_Click( object sender, EventArgs e )
      {
         if( !ActiveMainControl.Print( prntControl ) )
            MessageBoxEx.Show( this, Properties.Resources.stringErrorPrintingNotAvailable, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Stop );
      }
      private void buttonItemPrintPreview_Click( object sender, EventArgs e )
      {
        if( !ActiveMainControl.ShowPrintPreview( prntControl ) )
             MessageBoxEx.Show( this, Properties.Resources.stringErrorPrintingNotAvailable, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Stop );
      }
      private void buttonItemExit_Click( object sender, EventArgs e )
      {
         Close();
      }
      /// <summary>
      /// Holding Ctrl+Shift skips the About dialog and enables four device buttons no matter what
      /// the device supports. The next OnGPSConnectionChanged recomputes three of them from the
      /// capability flags.
      /// </summary>
      private void buttonItemAbout_Click( object sender, EventArgs e )
      {
         if( Control.ModifierKeys ==  ( Keys.Control | Keys.Shift ) )
         {
            // Secret option...
            buttonItemGPSBrowseMaps.Enabled = buttonItemGPSSync.Enabled = buttonItemGPSUploadFile.Enabled =
               buttonItemTransfertoGPS.Enabled = true;
            return;
         }
         AboutDialog dlg = new AboutDialog();
         dlg.ShowDialog();
      }
      /// <summary>
      /// Opens the guide page through the shell's default handler.
      /// </summary>
      private void buttonItemQuickStartGuide_Click( object sender, EventArgs e )
      {
         string link = "http://www.support.example/support/product.asp?prodid=1903";
         Utils.Common.ShellExecute( link ); 
      }
      /// <summary>
      /// Each style button sets the Office 2007 colour scheme and then calls UpdateStyleMenu so the
      /// style menu matches the new scheme.
      /// </summary>
      private void buttonItemStyleBlue_Click( object sender, EventArgs e )
      {
         ColorScheme = eOffice2007ColorScheme.Blue;
         UpdateStyleMenu();
      }
      private void buttonItemStyleBlack_Click( object sender, EventArgs e )
      {
         ColorScheme = eOffice2007ColorScheme.Black;
         UpdateStyleMenu();
      }
      private void buttonItemStyleSilver_Click( object sender, EventArgs e )
      {
         ColorScheme = eOffice2007ColorScheme.Silver;
         UpdateStyleMenu();
      }
      #endregion

      #region QAT content changing
      /// <summary>
      /// The button's Checked state tracks whether search is open. Opening switches to the main
      /// view and shows a newly built SearchManager in the right panel. Closing removes the right
      /// panel and clears the check.
      /// </summary>
      private void buttonSearch_Click( object sender, EventArgs e )
      {
         if ( !buttonSearch.Checked )
         {
            buttonSearch.Checked = true;
            SwitchToMainView();
            SearchManager sm = new SearchManager(mapsendContext, mainControl, mainMap);
            sm.Dock = DockStyle.Fill;
            mainControl.ShowInRightPanel( sm );
            sm.SetAppropriateFocus();
         }
         else
         {
            mainControl.CloseRightPanel();
            buttonSearch.Checked = false;
         }
      }
      #endregion

      #region Route Planning
      /// <summary>
      /// Starts a route with a null argument in the planner, then switches to the My Items view.
      /// </summary>
      private void buttonItemPlannerCreatePlanNewRoute_Click( object sender, EventArgs e )
      {
         mainControl.PlannerManager.StartNewRoute( null );
         mainControl.ShowMyItems();
      }
      /// <summary>
      /// Write-only property. Setting false swaps the map back to a NavigationListener unless one
      /// is already active or the map is null. Setting true has no effect.
      /// </summary>
      public bool EnableRoutePlannerActions
      {
         set
         {
            if( !value )
            {
               if( mainMap != null && ( mainMap.InputListener as NavigationListener ) == null )
                  mainMap.InputListener = new NavigationListener( mainMap, mapsendContext );
            }
         }
      }
      #endregion

      #region Navigate
      /// <summary>
      /// Refreshes the logging and view-orientation buttons from GPSLog and ModelManager. Unlike
      /// OnGPSConnectionChanged, it tests CurrentDevice.Device for null instead of DeviceGUID when
      /// computing Reconnect and DeviceConnected.
      /// </summary>
      public void SetNavigateStates()
      {
         buttonItemGPSLoggingStart.Enabled = !GPSLog.IsActive();
         buttonItemGPSLoggingStop.Enabled = GPSLog.IsActive();
         buttonItemGPSLoggingClear.Enabled = GPSLog.HasPoints;
         buttonItemGPSLoggingSave.Enabled = GPSLog.NeedToSave;
         buttonItemGPSLoggingShow.Enabled = GPSLog.HasPoints;
         
         buttonItemGPSLoggingAutoPan.Checked = ModelManager.AutoPan;
         buttonItemNorthUp.Checked = ModelManager.NorthUp;
         buttonItemTrackUp.Checked = ModelManager.TrackUp;

         buttonItemMyGPSToolsReconnect.Enabled = ( CurrentDevice.Device == null ) && isJCPConnected && !GPSLog.IsActive();
         DeviceConnected = CurrentDevice.Device != null || GPSLog.IsActive();
      }
      /// <summary>
      /// Holding Ctrl+Shift while clicking passes scaleInterval as true to GPSLog.Start. Start is
      /// skipped if logging is already active, but the button states are refreshed either way.
      /// </summary>
      private void buttonItemGPSLoggingStart_Click( object sender, EventArgs e )
      {
         bool scaleInterval = Control.ModifierKeys == ( Keys.Control | Keys.Shift );
         if( !GPSLog.IsActive() )
            GPSLog.Start( mapsendContext, mainMap, scaleInterval );
         SetNavigateStates();
      }
      /// <summary>
      /// Stop runs only while logging is active. SetNavigateStates then re-enables Start and
      /// updates Reconnect, which depends on logging being off.
      /// </summary>
      private void buttonItemGPSLoggingStop_Click( object sender, EventArgs e )
      {
         if( GPSLog.IsActive() )
            GPSLog.Stop();
         SetNavigateStates();
      }
      #endregion
   }
}
