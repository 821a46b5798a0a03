/*
 * Handles the main window's file-opening, view, preference, account and update commands. Dropped
 * files and queued file batches are sorted by GetFileType into map, user-data, multimedia, invalid
 * or inaccessible files. OpenFile or OpenMultipleFiles then sends map files to the map container
 * and user data to the import step. The isFileOperationPerformed flag is shared by batch opening
 * and drag-and-drop, so a drop is refused while another file operation runs. The ribbon click
 * handlers change map-engine or measure-system state and then bring the check marks back in line.
 * The update handlers stop the one-shot background check before running a manual one, and the
 * wizard closes the window afterwards when CloseForAutoUpdate was called during it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using MSPLibrary;
using MapSend.Utils;
using ImportExportUI;
using MapSend.RMP;
using MapSend.Discover;
using Resources = MapSend.Properties.Resources;
using Common = MapSend.Utils.Common;


namespace MapSend
{
    public partial class MainFrame2007 : Office2007RibbonForm
    {
        #region Menus functions

        /// <summary>
        /// Update the "check" states of view items after the program has been loaded
        /// </summary>
        public void MenuViewUpdateStatus()
        {
            // Each check mark is read back from the engine's display options rather than kept by
            // the buttons, so this can be called after any change to resynchronise the menu.
            buttonItemMapViewLatLonGrid.Checked = mapsendContext.MapEngine.mapDisplayOptions.MapGridVisible;
            buttonItemMapViewWaypointLabels.Checked = mapsendContext.MapEngine.userDisplayOptions.WaypointLabelsVisible;
            buttonItemMapViewGeocacheLabels.Checked = mapsendContext.MapEngine.userDisplayOptions.GeocacheLabelsVisible;
            buttonItemMapViewIsolines.Checked = mapsendContext.MapEngine.mapDisplayOptions.IsolinesVisible;
            double elevation = mapsendContext.MapEngine.GetElevationExaggeration();
            // All four relief buttons are cleared first so that exactly one ends up checked. For
            // example, 3.7 (set by the Relief4 handler) gives Relief4, 2 gives Relief2, 1.5 gives
            // Relief1 and 0.5 gives Relief0.
            buttonItemMapViewShadedRelief0.Checked = false;
            buttonItemMapViewShadedRelief1.Checked = false;
            buttonItemMapViewShadedRelief2.Checked = false;
            buttonItemMapViewShadedRelief4.Checked = false;
            if (elevation >= 3.0)
            {
                buttonItemMapViewShadedRelief4.Checked = true;
            }
            else if (elevation >= 2.0)
            {
                buttonItemMapViewShadedRelief2.Checked = true;
            }
            else  if (elevation >= 1.0)
            {
                buttonItemMapViewShadedRelief1.Checked = true;
            }
            else
            {
                buttonItemMapViewShadedRelief0.Checked = true;
            }
            buttonItemMapViewShadedReliefColor.Checked = mapsendContext.MapEngine.GetColorMap();
        }

        void UpdateStyleMenu()
        {
            // Each button compares the current scheme on its own. If the scheme is none of these
            // three values, no button is checked.
            buttonItemStyleBlack.Checked = ColorScheme == eOffice2007ColorScheme.Black;
            buttonItemStyleBlue.Checked = ColorScheme == eOffice2007ColorScheme.Blue;
            buttonItemStyleSilver.Checked = ColorScheme == eOffice2007ColorScheme.Silver;

        }
        #endregion
        #region File operations functions
        /// <summary>
        /// Return switch to main view (if the
        /// other controls is active)
        /// </summary>
        public void SwitchToMainView()
        {
            // Returns early when the main control is already the panel's single child, so focus is
            // not taken away from whatever the user is doing in it.
            if (mainPanel.Controls.Count == 1 && mainPanel.Controls[0] == mainControl)
                return;
            ActiveMainControl = mainControl;
            mainMap.Focus();
        }

        /// <summary>
        /// Defines file type (Map or Report Data)
        /// and return it
        /// </summary>
        /// <param name="fileName">Name of file to check</param>
        /// <returns>File type</returns>
        private OpenDataType GetFileType(string fileName)
        {
            // The checks run in order. A known media MIME type for the extension wins first. Then
            // map extensions are matched without opening the file. Only after that is the file
            // opened to check access and guess its format.
            string ext = MapSend.Utils.Common.GetExtension(fileName);
            if (MapSend.Multimedia.MediaUtils.GetMimeType(ext) != "") return OpenDataType.MultimediaData;
            bool isTopoGenieFile = false;
            // A .tpo file is normally map data, but one whose guessed format is the TPO_W_R_T
            // variant is treated as user data instead. If guessing throws, the flag stays false
            // and the file is taken as a map.
            if (ext == ".tpo")
            {
                try
                {
                    isTopoGenieFile = ImportExportConverter.ImportExport.GuessFileFormat(fileName) == ImportExportConverter.EInputFormat.IF_NATIONAL_GEOGRAPHIC_TPO_W_R_T;
                }
                catch { }
            }
            // Example: "area.rmp" returns MapData here without any access check or format guess. A
            // TPO_W_R_T .tpo file falls through to the checks below.
            if (!isTopoGenieFile && (ext == ".imi" || ext == ".mgi" || ext == ".poi" || ext == ".rmp" || ext == ".tpo" || ext == ".lgt"))
                return OpenDataType.MapData;
            // Inaccessible files return Nothing. The call is passed this window as its owner,
            // presumably for any message it shows, so callers need not report the failure again.
            if (!MapSend.Utils.Common.CheckFileAccess(fileName, this, true))
                return OpenDataType.Nothing;
            ImportExportConverter.EInputFormat format = ImportExportConverter.ImportExport.GuessFileFormat(fileName);
            // A format the current profile does not accept is downgraded to unknown, so it is
            // reported as InvalidData just like an unrecognised file.
            if (!UserProfile.CurrentProfile.IsValidFileFormat(format))
                format = ImportExportConverter.EInputFormat.IF_UNKNOWN;
            if ((format == ImportExportConverter.EInputFormat.IF_UNKNOWN) || (format == ImportExportConverter.EInputFormat.TOP))
                return OpenDataType.InvalidData;
            return OpenDataType.UserData;
        }

        /// <summary>
        /// Open for viewing map or Report Data files
        /// </summary>
        /// <param name="fileName">Name of file to open</param>
        /// <returns>File type</returns>
        private OpenDataType OpenFile(string fileName)
        {
            String ext = MapSend.Utils.Common.GetExtension(fileName);
            // The extension is read again because the TPO_W_R_T test below repeats the one inside
            // GetFileType.
            OpenDataType type = GetFileType(fileName);

            if (type == OpenDataType.MultimediaData)
            {
                String mediaID;
                // The file is added to the container with the active control if that control is a
                // MultimediaControl; otherwise null is passed. The new media id is not used.
                mapsendContext.MediaContainer.AddMultiMediaFile(fileName, ActiveControl as MultimediaControl, out mediaID);
                return type;
            }
            bool isTopoGenieFile = false;
            if (ext == ".tpo")
            {
                try
                {
                    isTopoGenieFile = ImportExportConverter.ImportExport.GuessFileFormat(fileName) == ImportExportConverter.EInputFormat.IF_NATIONAL_GEOGRAPHIC_TPO_W_R_T;
                }
                catch { }
            }
            if (!isTopoGenieFile && type == OpenDataType.MapData)
            {
                string errReport = null;
                bool switchToMap = true;
                // While the RMP listener drives the map, false is passed as switchToMap so the
                // current view is kept when the layer is added.
                if (mainMap.InputListener is RMPListener)
                {
                    switchToMap = false;
                }
                MapEngine.MapInfo newLayer = mapsendContext.AddMap(fileName, switchToMap, true, ref errReport);
                // Listeners are told about the container change only when AddMap produced a layer.
                // A failed load leaves errReport filled but unused here.
                if (newLayer != null)
                {
                    mapsendContext.RaiseMapsContainerChanged(this);
                }
                return type;
            }
            if (type == OpenDataType.Nothing)
            {
                return type;
            }
            if (type == OpenDataType.InvalidData)
            {
                // Tells the user the format is unknown and points to the wizard, then returns
                // InvalidData without importing anything.
                String msg = MapSend.Properties.Resources.stringMainFrameOpenFormatUnknown + " \"" + fileName + "\".\n\n" + MapSend.Properties.Resources.stringMainFrameOpenByWizard;
                MessageBoxEx.Show((IWin32Window)this, msg, MapSend.Properties.Resources.ApplicationName, MessageBoxButtons.OK,  MessageBoxIcon.Warning);
                return type;
            }
            if (type == OpenDataType.UserData)
            {
                List<ExportWizard.ObjectsTypes> userObj = new List<ExportWizard.ObjectsTypes>();
                // Which object kinds are imported depends on the device type. eXplorist and Triton
                // take waypoints, geocaches, routes and tracks; MiniULC takes POIs. Any other type
                // gets an empty list.
                switch (UserProfile.CurrentProfile.GPSType)
                {
                    case UserProfile.GPSType.eXplorist:
                    case UserProfile.GPSType.Triton:
                        userObj.Add(ExportWizard.ObjectsTypes.WaypointType);
                        userObj.Add(ExportWizard.ObjectsTypes.GeocacheType);
                        userObj.Add(ExportWizard.ObjectsTypes.RouteType);
                        userObj.Add(ExportWizard.ObjectsTypes.TrackType);
                        break;
                    case UserProfile.GPSType.MiniULC:
                        userObj.Add(ExportWizard.ObjectsTypes.POIType);
                        break;
                }
                // The format is guessed again here without the profile filter applied in
                // GetFileType.
                ImportExportConverter.EInputFormat format = ImportExportConverter.ImportExport.GuessFileFormat(fileName);

                // The imported data is not refreshed here. Callers such as the drag-and-drop
                // handler call RefreshUserData once after all files are opened.
                mapsendContext.ImportData(fileName, format, userObj);

                return type;
            }
            return type;
        }

        void OpenFilesInFilesQueue()
        {
            // Re-entrancy guard: if files are queued while the loop below is running, the running
            // loop picks them up instead of a second loop starting.
            if (filesQueueIsRun) return;
            filesQueueIsRun = true;
            while (filesQueue.Count > 0)
            {
                // The batch stays at the head of the queue while it is opened and is removed only
                // afterwards. OpenMultipleFiles catches its own exceptions, so the loop and flag
                // reset always complete.
                OpenMultipleFiles(filesQueue.Peek());
                filesQueue.Dequeue();
            }

            filesQueueIsRun = false;
        }

        public void AddFilesToOpeningFilesQueue(string[] filesNames)
        {
            // Only stores the batch; nothing is opened until OpenFilesInFilesQueue runs.
            filesQueue.Enqueue(filesNames);
        }


        private void OpenMultipleFiles(string[] files)
        {
            try
            {
                // Setting this flag makes the drag-and-drop handlers refuse drops while the batch
                // is being opened.
                isFileOperationPerformed = true;
                List<string> mapFiles = new List<string>();
                List<string> userDataFiles = new List<string>();
                // Files are split into two lists so maps are added in one call and user data
                // imported in one call. Multimedia, invalid and inaccessible files are left out of
                // both.
                foreach (String file in files)
                {
                    if (GetFileType(file) == OpenDataType.MapData)
                        mapFiles.Add(file);
                    if (GetFileType(file) == OpenDataType.UserData)
                        userDataFiles.Add(file);
                }

                // As in OpenFile, maps do not switch the view while the RMP listener is active.
                // The change event is raised only when AddMaps reports success.
                if (mapsendContext.AddMaps(mapFiles, !(mainMap.InputListener is RMPListener)))
                {
                    mapsendContext.RaiseMapsContainerChanged(this);
                }

                List<ExportWizard.ObjectsTypes> userObj = new List<ExportWizard.ObjectsTypes>();
                switch (UserProfile.CurrentProfile.GPSType)
                {
                    case UserProfile.GPSType.eXplorist:
                    case UserProfile.GPSType.Triton:
                        userObj.Add(ExportWizard.ObjectsTypes.WaypointType);
                        userObj.Add(ExportWizard.ObjectsTypes.GeocacheType);
                        userObj.Add(ExportWizard.ObjectsTypes.RouteType);
                        userObj.Add(ExportWizard.ObjectsTypes.TrackType);
                        break;
                    case UserProfile.GPSType.MiniULC:
                        userObj.Add(ExportWizard.ObjectsTypes.POIType);
                        break;
                }


                mapsendContext.ImportData(userDataFiles, userObj);
                // User data is refreshed once for the whole batch, and only when at least one
                // user-data file was in it.
                bool refresh = userDataFiles.Count > 0;
                if (refresh)
                    mapsendContext.RefreshUserData();
                // The flag is reset here on success and in the catch block after an exception.
                isFileOperationPerformed = false;
            }
            catch (System.Exception e)
            {
                isFileOperationPerformed = false;
                // The error is shown with Instance as owner and the batch is abandoned. Anything
                // already added stays loaded.
                MessageBoxEx.Show((IWin32Window)Instance, e.Message, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool ExportUserObjects(string fileName, ExportWizard.formatType format, List<UserObjectsBase.UserObject> objects)
        {
            // Returns false without showing anything when the file cannot be accessed or the
            // format is Undefined.
            if (!MapSend.Utils.Common.CheckFileAccess(fileName, this, false))
            {
                return false;
            }

            if (format == ExportWizard.formatType.Undefined)
            {
                return false;
            }

            UserDataSaveForm getData = new UserDataSaveForm(objects,
                                                            mapsendContext.UserObjectsManager,
                                                            fileName,
                                                            format,false);
            // Returns true once the save dialog has been shown, whatever the user did in it.
            getData.ShowDialog();

            return true;
        }

        private void CheckFileAccess(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the FileOk event keeps the save dialog open, so the user can pick another
            // name when the chosen file is not accessible.
            if (!MapSend.Utils.Common.CheckFileAccess((sender as SaveFileDialog).FileName, MainFrame2007.Instance, false))
            {
                e.Cancel = true;
            }
        }

        #endregion
        public void CloseForAutoUpdate()
        {
            // The flag lets the closing handlers tell an update shutdown from a normal one. The
            // update wizard calls this while it is modal over the window, so the window closes once
            // the wizard has (OnNewVersionInfoReceived): under Mono, Close inside the wizard's modal
            // loop is ignored or leaves Application.Run waiting.
            isAutoUpdate = true;
        }
        private bool CloseRouteTools()
        {
            bool result = true;

            if (mainControl!=null && mainControl.PlannerManager != null)
            {
                // An open planner gets the chance to refuse closing. If it does, the route panels
                // are left open and false is returned.
                result = mainControl.PlannerManager.ClosePlanner();
            }

            if (!result)
            {
                return false;
            }

            // Only the street-route bottom panel and the geocaches-along-route right panel are
            // closed. Other panels stay as they are.
            if (mainControl.CurrentCtrlInBottomPanel is StreetRouteControl)
            {
                mainControl.CloseBottomPanel();
            }

            if (mainControl.CurrentCtrlInRightPanel is GeocachesAlongRouteControl)
            {
                mainControl.CloseRightPanel();
            }

            return true;
        }

        private void OnBeginRetrievingGeocaches(object sender, EventArgs e)
        {
            // Only moves the call onto the UI thread; once there, the handler itself does nothing.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(OnBeginRetrievingGeocaches), new object[] { sender, e });
            }
        }

        private void OnCancelRetrievingGeocaches(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(OnCancelRetrievingGeocaches), new object[] { sender, e });
            }
        }

        #region MenuView Event handlers
        private void buttonItemMapViewLatLonGrid_Click(object sender, EventArgs e)
        {
            // The tile cache is cleared before the redraw so tiles drawn with the old grid setting
            // are not reused.
            mapsendContext.MapEngine.mapDisplayOptions.MapGridVisible = !mapsendContext.MapEngine.mapDisplayOptions.MapGridVisible;
            mapsendContext.MapEngine.ClearTilesCache(true);
            mapsendContext.MapEngine.RedrawAllMaps();
            MenuViewUpdateStatus();
        }

        private void buttonItemMapViewWaypointLabels_Click(object sender, EventArgs e)
        {
            // Labels are drawn without clearing the tile cache, so a plain redraw is enough here.
            bool val = !mapsendContext.MapEngine.userDisplayOptions.WaypointLabelsVisible;
            mapsendContext.MapEngine.userDisplayOptions.WaypointLabelsVisible = val;
            mapsendContext.MapEngine.RedrawAllMaps();
            buttonItemMapViewWaypointLabels.Checked = val;
        }

        private void buttonItemMapViewGeocacheLabels_Click(object sender, EventArgs e)
        {
            bool val = !mapsendContext.MapEngine.userDisplayOptions.GeocacheLabelsVisible;
            mapsendContext.MapEngine.userDisplayOptions.GeocacheLabelsVisible = val;
            mapsendContext.MapEngine.RedrawAllMaps();
            buttonItemMapViewGeocacheLabels.Checked = val;
        }
        private void buttonItemMapViewShadedRelief0_Click(object sender, EventArgs e)
        {
            // Each relief button sets its own exaggeration value and then sets the four check
            // marks directly, keeping exactly one checked.
            mapsendContext.MapEngine.SetElevationExaggeration(0);
            buttonItemMapViewShadedRelief0.Checked = true;
            buttonItemMapViewShadedRelief1.Checked = false;
            buttonItemMapViewShadedRelief2.Checked = false;
            buttonItemMapViewShadedRelief4.Checked = false;
        }

        private void buttonItemMapViewShadedRelief1_Click(object sender, EventArgs e)
        {
            mapsendContext.MapEngine.SetElevationExaggeration(1);
            buttonItemMapViewShadedRelief0.Checked = false;
            buttonItemMapViewShadedRelief1.Checked = true;
            buttonItemMapViewShadedRelief2.Checked = false;
            buttonItemMapViewShadedRelief4.Checked = false;
        }

        private void buttonItemMapViewShadedRelief2_Click(object sender, EventArgs e)
        {
            mapsendContext.MapEngine.SetElevationExaggeration(2);
            buttonItemMapViewShadedRelief0.Checked = false;
            buttonItemMapViewShadedRelief1.Checked = false;
            buttonItemMapViewShadedRelief2.Checked = true;
            buttonItemMapViewShadedRelief4.Checked = false;
        }

        private void buttonItemMapViewShadedRelief4_Click(object sender, EventArgs e)
        {
            // 3.7 still falls in the ">= 3.0" range of MenuViewUpdateStatus, so a later resync
            // keeps this button checked.
            mapsendContext.MapEngine.SetElevationExaggeration(3.7);
            buttonItemMapViewShadedRelief0.Checked = false;
            buttonItemMapViewShadedRelief1.Checked = false;
            buttonItemMapViewShadedRelief2.Checked = false;
            buttonItemMapViewShadedRelief4.Checked = true;
        }
        private void buttonItemMapViewShadedReliefColor_Click(object sender, EventArgs e)
        {
            // The button's current check state, not the engine, is taken as the value to invert.
            bool currentVal = buttonItemMapViewShadedReliefColor.Checked;
            mapsendContext.MapEngine.SetColorMap(!currentVal);
            buttonItemMapViewShadedReliefColor.Checked = !currentVal;
        }
        private void buttonItemMapViewIsolines_Click(object sender, EventArgs e)
        {
            bool val = !mapsendContext.MapEngine.mapDisplayOptions.IsolinesVisible;
            mapsendContext.MapEngine.mapDisplayOptions.IsolinesVisible = val;
            // Like the grid, isolines are part of the cached tiles, so the cache is cleared before
            // redrawing.
            mapsendContext.MapEngine.ClearTilesCache(true);
            mapsendContext.MapEngine.RedrawAllMaps();
            buttonItemMapViewIsolines.Checked = val;
        }

        private void buttonItemMapViewOverviewMap_Click(object sender, EventArgs e)
        {
            // Toggles the overview map and its check mark together. MenuViewUpdateStatus does not
            // touch this button, so the toggle is not undone.
            if (buttonItemMapViewOverviewMap.Checked)
            {
                buttonItemMapViewOverviewMap.Checked = false;
                mainControl.OverviewMapVisible = false;
            }
            else
            {
                buttonItemMapViewOverviewMap.Checked = true;
                mainControl.OverviewMapVisible = true;
            }
            MenuViewUpdateStatus();
        }
        #endregion

        #region Preferences events handlers


        private void buttonItemPreferencesCoordinates_Click(object sender, EventArgs e)
        {
            CooordinateSystemsForm ef = new CooordinateSystemsForm();
            ef.ShowDialog(this);
        }

        private void OnMeasureSystemChanged(object sender, EventArgs e)
        {
            // Brings the four unit buttons in line with the current measure system. The unit click
            // handlers below only set the system and leave the check marks to this method.
            buttonItemPreferencesUnitsMetric.Checked = MapEngine.MeasureSystem.CurrentMeasureSystem == MapEngine.MeasureEnum.METRIC;
            buttonItemPreferencesUnitsUS.Checked = MapEngine.MeasureSystem.CurrentMeasureSystem == MapEngine.MeasureEnum.US;
            buttonItemPreferencesUnitsNauticalMeters.Checked = MapEngine.MeasureSystem.CurrentMeasureSystem == MapEngine.MeasureEnum.NAUTICAL_MT;
            buttonItemPreferencesUnitsNauticalFeet.Checked = MapEngine.MeasureSystem.CurrentMeasureSystem == MapEngine.MeasureEnum.NAUTICAL_US;
        }


        private void buttonItemPreferencesUnitsMetric_Click(object sender, EventArgs e)
        {
            MapEngine.MeasureSystem.CurrentMeasureSystem = MapEngine.MeasureEnum.METRIC;
        }

        private void buttonItemPreferencesUnitsUS_Click(object sender, EventArgs e)
        {
            MapEngine.MeasureSystem.CurrentMeasureSystem = MapEngine.MeasureEnum.US;
        }

        private void buttonItemPreferencesUnitsNauticalMeters_Click(object sender, EventArgs e)
        {
            MapEngine.MeasureSystem.CurrentMeasureSystem = MapEngine.MeasureEnum.NAUTICAL_MT;
        }

        private void buttonItemPreferencesUnitsNauticalFeet_Click(object sender, EventArgs e)
        {
            MapEngine.MeasureSystem.CurrentMeasureSystem = MapEngine.MeasureEnum.NAUTICAL_US;
        }


        private void UpdateStatesNorthReferences()
        {
            // Unlike the units, the north-reference handlers refresh their own check marks right
            // after the change.
            buttonItemNorthReferenceTrue.Checked = MapEngine.MeasureSystem.CurrentPoleEnum == MapEngine.PoleEnum.True;
            buttonItemNorthReferenceMagnetic.Checked= MapEngine.MeasureSystem.CurrentPoleEnum == MapEngine.PoleEnum.Magnetic;
        }
        private void buttonItemNorthReferenceTrue_Click(object sender, EventArgs e)
        {
             MapEngine.MeasureSystem.CurrentPoleEnum = MapEngine.PoleEnum.True;
            UpdateStatesNorthReferences();
        }

        private void buttonItemNorthReferenceMagnetic_Click(object sender, EventArgs e)
        {
            MapEngine.MeasureSystem.CurrentPoleEnum =  MapEngine.PoleEnum.Magnetic;
            UpdateStatesNorthReferences();
        }
        #endregion

        #region Diplomat events

        private void buttonItemLanguage_Click(object sender, EventArgs e)
        {
            LanguageSelectForm selectLanguage = new LanguageSelectForm();
            selectLanguage.ShowDialog(this);
        }

        private void buttonItemSwitchProfile_Click(object sender, EventArgs e)
        {
            // needToRestart is set whether or not the profiles file exists. The window is closed
            // only when the file is found.
            needToRestart = true;
            if (File.Exists(UserProfile.CurrentProfile.CommonDataFolder + "Profiles.xml"))
            {
                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, loading the profiles file does not fetch any external
                // resources it refers to.
                xmldoc.XmlResolver = null;
                xmldoc.Load(UserProfile.CurrentProfile.CommonDataFolder + "Profiles.xml");
                XmlNode root = xmldoc.SelectSingleNode("Profiles");
                foreach (XmlNode node in root.ChildNodes)
                {
                    // Only the first child named "autologin" (in any case) is changed, to the text
                    // "False", and the file is saved at once.
                    if (node.Name.ToLower() == "autologin")
                    {
                        node.InnerText = false.ToString();
                        xmldoc.Save(UserProfile.CurrentProfile.CommonDataFolder + "Profiles.xml");
                        break;
                    }
                }
                this.Close();
            }
        }
        #endregion
        #region MapView

        private void buttonItemMapViewLayersVisibility_Click(object sender, EventArgs e)
        {
            MapSend.Map.MapLegendForm ef = new MapSend.Map.MapLegendForm(this.mapsendContext);
            ef.Start();
        }
        #endregion
        #region Discover

        public void SwitchToMyValnotix(MapSend.Discover.MyValnotixControlMode mode)
        {
            // The first call builds the control with the given mode. Later calls ignore the mode
            // and ask the existing control to show the account page, stopping if that returns
            // false.
            if (myValnotixControl == null)
            {
                myValnotixControl = new MapSend.Discover.MyValnotixControl(mapsendContext, mode);
                myValnotixControl.Dock = DockStyle.Fill;
            }
            else
            {
                if (!myValnotixControl.ShowMyAccount())
                {
                    return;
                }
            }
            // A disposed control is dropped from the field so the next call creates a new one
            // instead of showing a dead control.
            if (myValnotixControl.IsDisposed)
            {
                myValnotixControl = null;
                return;
            }
            this.ActiveMainControl = myValnotixControl;
        }

        private void buttonItemDiscoverMyValnotix_Click(object sender, EventArgs e)
        {
            // The Discover button toggles: it opens the account view unless it is already the
            // panel's first control, in which case it switches back to the map.
            Control ctrl = mainPanel.Controls[0];
            if (!(ctrl is MapSend.Discover.MyValnotixControl))
            {
                this.SwitchToMyValnotix(MapSend.Discover.MyValnotixControlMode.GoToLogin);
            }
            else
            {
                this.ActiveMainControl = mainControl;
            }
        }

        private void buttonItemDiscoverMyValnotixVisit_Click(object sender, EventArgs e)
        {
            Common.ShellExecute("http://www.gps-vendor.example");
        }


        private void buttonItemDiscoverUpdateMapSend_Click(object sender, EventArgs e)
        {
            // ignore auto-update connect error
            if (checkUpdateTimer != null)
            {
                checkUpdateTimer.Stop();
                checkUpdateTimer.Dispose();
                checkUpdateTimer = null;
            }
            AutoUpdate.CancelAsync();

            // The check runs synchronously on the UI thread, so the wait cursor stays up until it
            // returns.
            Cursor.Current = Cursors.WaitCursor;
            MapSend.Discover.AutoUpdate.CheckUpdate(mapsendContext,MapSend.Discover.AutoUpdate.UpdateState.UPDATE_MSP);
            Cursor.Current = Cursors.Arrow;
        }

        private void buttonItemDiscoverUpdateGPS_Click(object sender, EventArgs e)
        {
            // Holding Ctrl+Shift skips the online check: an update script is loaded from the Data
            // folder and passed straight to the update wizard handler with no intermediate XML.
            // Any load error is swallowed.
            if (ModifierKeys == (Keys.Control | Keys.Shift))
            {
                try
                {
                    XmlDocument xd = new XmlDocument();
                    xd.XmlResolver = null;
                    xd.Load(Application.StartupPath + "\\Data\\NeptuneUpdateSimulation.xml");
                    MapSend.Discover.AutoUpdate.NewVersionInfoEventArgs ea = new MapSend.Discover.AutoUpdate.NewVersionInfoEventArgs(xd, null);
                    OnNewVersionInfoReceived(this, ea);
                }
                catch
                {
                }
                return;
            }

            // ignore auto-update connect error
            if (checkUpdateTimer != null)
            {
                checkUpdateTimer.Stop();
                checkUpdateTimer.Dispose();
                checkUpdateTimer = null;
            }
            AutoUpdate.CancelAsync();

            Cursor.Current = Cursors.WaitCursor;
            MapSend.Discover.AutoUpdate.CheckUpdate(mapsendContext,MapSend.Discover.AutoUpdate.UpdateState.UPDATE_GPS);
            Cursor.Current = Cursors.Arrow;
        }

        private void buttonItemDiscoverUpdateMap_Click(object sender, EventArgs e)
        {
            // ignore auto-update connect error
            if (checkUpdateTimer != null)
            {
                checkUpdateTimer.Stop();
                checkUpdateTimer.Dispose();
                checkUpdateTimer = null;
            }
            AutoUpdate.CancelAsync();

            Cursor.Current = Cursors.WaitCursor;
            MapSend.Discover.AutoUpdate.CheckUpdate(mapsendContext,MapSend.Discover.AutoUpdate.UpdateState.UPDATE_MAP);
            Cursor.Current = Cursors.Arrow;
        }

        private void buttonItemDiscoverUpdateAll_Click(object sender, EventArgs e)
        {
            // don't ignore connection error because it's initiated by user

            Cursor.Current = Cursors.WaitCursor;
            MapSend.Discover.AutoUpdate.CheckUpdate(mapsendContext, MapSend.Discover.AutoUpdate.UpdateState.UPDATE_ALL);
            Cursor.Current = Cursors.Arrow;
        }

        private void OnCheckUpdateTimer(object sender, EventArgs e)
        {
            // One-shot timer: the first tick starts the asynchronous check, then the timer is
            // disposed and the field cleared. That null value is what the manual update handlers
            // test before stopping it.
            MapSend.Discover.AutoUpdate.CheckUpdateAsync(MapSend.Discover.AutoUpdate.UpdateState.UPDATE_ALL,mapsendContext);
            checkUpdateTimer.Stop();
            checkUpdateTimer.Dispose();
            checkUpdateTimer = null;
        }

        #endregion
        #region Auto Update
        private void OnNewVersionAvailable(object sender, MapSend.Discover.AutoUpdate.NewVersionEventArgs e)
        {
            if (InvokeRequired)
            {
                // The same handler is re-entered on the UI thread, and the background call returns
                // at once.
                Invoke(new MapSend.Discover.AutoUpdate.NewVersionDelegate(OnNewVersionAvailable), new object[] { sender, e });
                return;
            }

            // We're in the main thread now so we can show the new version info
            XmlDocument updateScript = e.UpdateScript;
            MapSend.Discover.AutoUpdate.GetNewVersionInfo(updateScript);
        }

        private void OnNewVersionInfoReceived(object sender, MapSend.Discover.AutoUpdate.NewVersionInfoEventArgs e)
        {
            // The flag is tested before marshalling, so any notice arriving while the wizard is
            // open is dropped, from any thread.
            if (isUpdatePerformed)
            {
                return;
            }
            if (InvokeRequired)
            {
                Invoke(new MapSend.Discover.AutoUpdate.NewVersionInfoDelegate(OnNewVersionInfoReceived), new object[] { sender, e });
                return;
            }
            isUpdatePerformed = true;
            // Background detection is cancelled so no further notices arrive while the wizard
            // runs.
            MapSend.Discover.AutoUpdate.CancelAsync(); // stop detection new version
            UpdateWizard wizDownload = new UpdateWizard(mapsendContext);
            try
            {
                wizDownload.SetUpdateScript(e.UpdateScript, e.IntermediateXML);
                wizDownload.ShowDialog(this);
            }
            catch (System.Exception ex)
            {
                MessageBoxEx.Show((IWin32Window)this, ex.Message, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The wizard is disposed and the flag cleared even after an error, so later update
            // notices are handled again.
            wizDownload.Dispose();
            isUpdatePerformed = false;
            // isAutoUpdate is set by CloseForAutoUpdate while the wizard is open, so the window
            // closes only after the modal dialog has returned.
            if (isAutoUpdate)
            {
                Close();
            }
        }
        #endregion

        #region Main frame

        private void OnCheckInternetConnection(object sender, EventArgs e)
        {
            Internet internet = new Internet();
            // Online is set from a fresh connectivity check on every call.
            Online = internet.IsConnectedToInternet();
        }
        #region DragAndDrop
        private void MainFrame2007_DragEnter(object sender, DragEventArgs e)
        {
            // Copy is offered only for file drops and only when no file operation is running, so
            // the cursor shows a drop will be refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) && !isFileOperationPerformed)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void MainFrame2007_DragDrop(object sender, DragEventArgs e)
        {
            // If another file operation is currently performed then we do not accept
            // any files from DnD
            if (isFileOperationPerformed)
                return;

            // The flag blocks any further drops until all files are opened. The finally block
            // clears it even if OpenFile throws.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                isFileOperationPerformed = true;
                bool reloadUserData = false;
                try
                {
                    // The window is brought forward because opening a file can show message boxes
                    // owned by it.
                    Activate();
                    Array dropingFiles = (Array)e.Data.GetData(DataFormats.FileDrop);

                    foreach (String dragTitle in dropingFiles)
                    {
                        // Each file goes through OpenFile on its own. User data is refreshed once
                        // at the end, and only if at least one file was imported as user data.
                        if (this.OpenFile(dragTitle) == OpenDataType.UserData)
                            reloadUserData = true;
                    }
                    if (reloadUserData)
                        mapsendContext.RefreshUserData();
                }
                finally
                {
                    isFileOperationPerformed = false;
                }
            }
        }
        #endregion
        #region MapView
        private void OnMapDataChanged(object sender, EventArgs e)
        {

            // Isolines need topography from a detailed map. Shaded relief needs topography and is
            // turned off while a marine chart is active.
            buttonItemMapViewIsolines.Enabled = mapsendContext.MapEngine.IsTopoFromDetailedMap;
            buttonItemMapViewShadedRelief.Enabled = mapsendContext.MapEngine.IsTopoAvailable && (!mapsendContext.MapsContainer.IsMarineChartActive());
            // If the RMP listener is active but no raster provider is left, the map falls back to
            // the navigation listener and the tool states are updated to match.
            if (mainMap != null && mainMap.InputListener is RMPListener && !mapsendContext.MapEngine.RasterDataProviderIsActive())
            {
                mainMap.InputListener = new NavigationListener(mainMap, mapsendContext);
                SetInstrumentStates();
            }
        }
        #endregion
        #region UserData
        private void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
        {
            // Export and Save are enabled only while the object manager holds at least one object.
            bool exist = UDSObjectsCount.AreAnyObjectsExist(mapsendContext.UserObjectsManager);
            this.buttonItemLibraryExport.Enabled = exist;
            this.buttonItemSave.Enabled = exist;
        }
        #endregion
        private void OnStartDownload(object sender, EventArgs e)
        {
            // The geocaching progress indicator moves through three states: marquee while
            // downloading, grayed when the scale is not valid, filled when the download ends.
            mainMap.GeocachingDownloadProgress.Status = MapSend.MapControls.GeocachingLiveProgress.ProgressStatus.Marquee;
        }

        private void OnScaleIsNotValid(object sender, EventArgs e)
        {
            mainMap.GeocachingDownloadProgress.Status = MapSend.MapControls.GeocachingLiveProgress.ProgressStatus.Grayed;
        }

        private void OnEndDownload(object sender, EventArgs e)
        {
            mainMap.GeocachingDownloadProgress.Status = MapSend.MapControls.GeocachingLiveProgress.ProgressStatus.Filled;
        }

        private void OnMapsContainerChanged(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
