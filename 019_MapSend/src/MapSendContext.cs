using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using ImportExportConverter;
using MapEngine;
using UserObjectsBase;

using MapSend.Communication;
using MapSend.Contacts;
using MapSend.Discover;
using MapSend.Geocaches;
using MapSend.GroundSpeakAPI;
using MapSend.Multimedia;
using MapSend.MyGPS;
using MapSend.RMP;
using MapSend.UserProfile;
using MapSend.Utils;
using mgnUds;
using Resources = MapSend.Properties.Resources;
using Geocache = UserObjectsBase.Geocache;

namespace MapSend
{
    /// <summary>
    /// Context of the main window: the map engine and the maps, the user's data and the managers
    /// that work on them. It loads everything from the current profile's folders when it is
    /// created and saves it again when it is disposed.
    /// </summary>
    public class MapSendContext : IDisposable
    {
        #region fields
        private MainFrame2007 owner;

        private MapEngine2 mapEngine;
        private MapsContainer mapsContainer;
        private UserObjectsManager userObjectsManager;
        private List<Geocache> webGeocaches = new List<Geocache>();

        private MyProfile myProfile;
        private MediaContainer mediaContainer;
        private UnitDataManager unitDataManager;
        private ContactCategoriesManager contactCategoriesManager;
        private ChildWaypointsMan childWaypointsManager;
        private RecentPlacesList recentPlaces;
        private MapPlacesList mapPlaces;
        private Balloons balloons = new Balloons();

        private GroundSpeakAPIWebService groundSpeakAPIWebService;
        private GSRegionalCachesManager regionalCachesManager;
        private GSPocketQueriesManager pocketQueriesManager;
        private GSFiltersManager gsFiltersManager;

        private DigitalGlobeUserData digitalGlobeUserData;
        private NationalGeographicUserData nationalGeographicUserData;
        private RMPDownloadManager downloadManager;

        private IconsImageListCommon commonIconsList;
        private IconsImageListCommon commonIconsListSmall;
        private IconsImageListFromSkin commonIconsListWithSkin;
        private IconsImageList geocacheIcons;
        private IconsImageList contactIcons;

        // The folders the file dialogs opened last, so each dialog starts where the user left off.
        private string lastOpenFolder;
        private string lastSaveFolder;
        private string lastMediaFolder;
        #endregion

        #region events
        public event UserDataChangedEventHandler UserDataChanged;
        public event EventHandler MapsContainerChanged;
        public event EventHandler MapSkinChanged;
        #endregion

        /// <summary>
        /// Loads the maps and the user's data. When the user's data cannot be read, an error is
        /// shown and UserObjectsManager stays null; the main window then closes.
        /// </summary>
        public MapSendContext(MainFrame2007 owner)
        {
            this.owner = owner;

            // The unit names the engine writes distances, speeds and areas with, in the order of
            // MeasureEnum: metric, US, nautical with metres, nautical with feet.
            MeasureSystem.ArrMeasureUnit = new MeasureUnit[]
            {
                new MeasureUnit(Resources.MeasureUnitMeter, Resources.MeasureUnitKm, Resources.MeasureUnitKmh, Resources.MeasureUnitMeterSqr, Resources.MeasureUnitKmSqr),
                new MeasureUnit(Resources.MeasureUnitFoot, Resources.MeasureUnitMile, Resources.MeasureUnitMph, Resources.MeasureUnitFootSqr, Resources.MeasureUnitMileSqr),
                new MeasureUnit(Resources.MeasureUnitMeter, Resources.MeasureUnitNauticalMile, Resources.MeasureUnitKn, Resources.MeasureUnitMeterSqr, Resources.MeasureUnitNauticalMileSqr),
                new MeasureUnit(Resources.MeasureUnitFoot, Resources.MeasureUnitNauticalMile, Resources.MeasureUnitKn, Resources.MeasureUnitFootSqr, Resources.MeasureUnitNauticalMileSqr)
            };

            myProfile = new MyProfile();

            // Maps: the list of the user's maps, the two imagery services that are always there,
            // then the engine opens the active ones.
            mapsContainer = new MapsContainer();
            mapsContainer.Load(MapsFile, Resources.stringCommonDefBaseMap);
            mapsContainer.AddPermanentWebServices("DigitalGlobeDataProvider", Resources.stringCommonDigitalGlobe);
            mapsContainer.AddPermanentWebServices("NationalGeographicDataProvider", Resources.stringCommonNationalGeographic);
            mapEngine = new MapEngine2(CurrentProfile.DataFolder);
            OpenMap();

            // User data.
            UserObjectsManager manager = new UserObjectsManager();
            manager.SetDataFolder(Application.StartupPath + "\\Data");
            if (File.Exists(UserDataFile) &&
                !manager.Import(UserDataFile, ImportDirection.FromVPBase, true, true, true, true, true))
            {
                MessageBoxEx.Show(owner, Resources.stringUDSErrorOpenDB + "\n\n" + UserDataFile, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Icons of the user objects, big and small, and the icon sets the edit dialogs pick from.
            commonIconsList = new IconsImageListCommon(new Size(32, 32));
            commonIconsListSmall = new IconsImageListCommon(new Size(16, 16));
            commonIconsListWithSkin = new IconsImageListFromSkin(new Size(16, 16));
            LoadCommonIcons(commonIconsList);
            LoadCommonIcons(commonIconsListSmall);
            geocacheIcons = new IconsImageList(IconsFolder + "Geocaches\\", new Size(32, 32));
            contactIcons = new IconsImageList(IconsFolder + "Contacts\\", new Size(32, 32));

            contactCategoriesManager = new ContactCategoriesManager(CurrentProfile.DataFolder + "ContactCategories.xml");
            mapPlaces = new MapPlacesList();

            // The managers below read the user data or subscribe to its changes, so the manager is
            // published first.
            userObjectsManager = manager;
            mediaContainer = new MediaContainer(this);
            unitDataManager = new UnitDataManager(this);
            childWaypointsManager = new ChildWaypointsMan(this);
            recentPlaces = new RecentPlacesList(this);

            groundSpeakAPIWebService = new GroundSpeakAPIWebService(myProfile);
            regionalCachesManager = new GSRegionalCachesManager(this);
            pocketQueriesManager = new GSPocketQueriesManager();
            gsFiltersManager = new GSFiltersManager(this);

            digitalGlobeUserData = new DigitalGlobeUserData(myProfile);
            nationalGeographicUserData = new NationalGeographicUserData(myProfile);

            UpdateUserDataDisplayContainer(false);
        }

        #region folders and files

        /// <summary>
        /// The user's maps, common to all profiles.
        /// </summary>
        private static string MapsFile
        {
            get { return CurrentProfile.CommonDataFolder + "maps.xml"; }
        }

        /// <summary>
        /// The user's objects (waypoints, geocaches, routes, tracks, contacts) in GPX.
        /// </summary>
        private static string UserDataFile
        {
            get { return CurrentProfile.DataFolder + "UserObjects.gpx"; }
        }

        /// <summary>
        /// Beside the program (found from this assembly, so that it holds when the program's
        /// window runs inside another process, e.g. a test runner).
        /// </summary>
        private static string IconsFolder
        {
            get { return Path.GetDirectoryName(typeof(MapSendContext).Assembly.Location) + "\\Icons\\"; }
        }

        /// <summary>
        /// Folder of the backups of the unit's data; created on first use.
        /// </summary>
        public string BackupsPath
        {
            get
            {
                string folder = CurrentProfile.DataFolder + "Backups\\";
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                return folder;
            }
        }

        #endregion

        #region managers

        public MapEngine2 MapEngine
        {
            get { return mapEngine; }
        }

        public MapsContainer MapsContainer
        {
            get { return mapsContainer; }
        }

        public UserObjectsManager UserObjectsManager
        {
            get { return userObjectsManager; }
        }

        public MyProfile MyProfile
        {
            get { return myProfile; }
        }

        public MediaContainer MediaContainer
        {
            get { return mediaContainer; }
        }

        public UnitDataManager UnitDataManager
        {
            get { return unitDataManager; }
        }

        public ContactCategoriesManager ContactCategoriesManager
        {
            get { return contactCategoriesManager; }
        }

        public ChildWaypointsMan ChildWaypointsManager
        {
            get { return childWaypointsManager; }
        }

        public RecentPlacesList RecentPlaces
        {
            get { return recentPlaces; }
        }

        public MapPlacesList MapPlaces
        {
            get { return mapPlaces; }
        }

        public Balloons Balloons
        {
            get { return balloons; }
        }

        public GroundSpeakAPIWebService GroundSpeakAPIWebService
        {
            get { return groundSpeakAPIWebService; }
        }

        public GSRegionalCachesManager RegionalCachesManager
        {
            get { return regionalCachesManager; }
        }

        public GSPocketQueriesManager PocketQueriesManager
        {
            get { return pocketQueriesManager; }
        }

        public GSFiltersManager GsFiltersManager
        {
            get { return gsFiltersManager; }
        }

        public DigitalGlobeUserData DigitalGlobeUserData
        {
            get { return digitalGlobeUserData; }
        }

        public NationalGeographicUserData NationalGeographicUserData
        {
            get { return nationalGeographicUserData; }
        }

        public RMPDownloadManager DownloadManager
        {
            get { return downloadManager; }
        }

        public IconsImageListCommon CommonIconsList
        {
            get { return commonIconsList; }
        }

        public IconsImageListCommon CommonIconsListSmall
        {
            get { return commonIconsListSmall; }
        }

        public IconsImageListFromSkin CommonIconsListWithSkin
        {
            get { return commonIconsListWithSkin; }
        }

        public IconsImageList GeocacheIcons
        {
            get { return geocacheIcons; }
        }

        public IconsImageList ContactIcons
        {
            get { return contactIcons; }
        }

        /// <summary>
        /// Icons of every kind of user object, from the program's Icons folder.
        /// </summary>
        private static void LoadCommonIcons(IconsImageListCommon list)
        {
            list.AddIconsGroup(IconsFolder + "Waypoints", UserDataType.Waypoint);
            list.AddIconsGroup(IconsFolder + "Geocaches", UserDataType.Geocache);
            list.AddIconsGroup(IconsFolder + "Contacts", UserDataType.AddressBookContact);
            list.AddIcon(IconsFolder + "Route.png", UserDataType.Route);
            list.AddIcon(IconsFolder + "Track.png", UserDataType.Track);
            list.AddIcon(IconsFolder + "Media.png", UserDataType.Media);
        }

        #endregion

        #region maps

        /// <summary>
        /// Adds a map file to the user's maps (or finds it there) and opens it. Returns null and
        /// fills err when the file is no map; showErrors shows that error too.
        /// </summary>
        public MapInfo AddMap(string path, bool activate, bool showErrors, ref string err)
        {
            MapInfo map = mapsContainer.FindByPath(path);
            if (map == null)
            {
                MapInfo newMap = File.Exists(path) ? new MapInfo(path, false) : null;
                if (newMap == null || newMap.map_type == MapType.Unknown)
                {
                    err = Resources.stringContextMapErrUnknownFormat + " \"" + path + "\"";
                    if (showErrors)
                        MessageBoxEx.Show(owner, err, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                map = mapsContainer.AddMap(newMap);
            }
            // ChangeMapState switches off the maps that may not be shown together with this one.
            if (activate && !map.active)
                mapsContainer.ChangeMapState(map, true);
            OpenMap();
            return map;
        }

        /// <summary>
        /// Adds several map files; files that are no maps are skipped without a message. Returns
        /// true when at least one map was added.
        /// </summary>
        public bool AddMaps(List<string> files, bool switchToMap)
        {
            bool added = false;
            foreach (string file in files)
            {
                string err = null;
                if (AddMap(file, switchToMap, false, ref err) != null)
                    added = true;
            }
            return added;
        }

        /// <summary>
        /// Removes a map from the user's maps; deleteFile also deletes its file.
        /// </summary>
        public void DeleteMap(MapInfo map, bool deleteFile)
        {
            mapsContainer.Delete(map, true);
            if (deleteFile)
            {
                try
                {
                    File.Delete(map.map_path);
                }
                catch
                {
                }
            }
            OpenMap();
        }

        /// <summary>
        /// Opens the active maps in the engine after the user's maps have changed, and saves the
        /// list.
        /// </summary>
        public void OpenMap()
        {
            mapEngine.ApplyMaps(mapsContainer);
            mapsContainer.Save(MapsFile);
        }

        public void RaiseMapsContainerChanged(object sender)
        {
            if (MapsContainerChanged != null)
                MapsContainerChanged(sender, EventArgs.Empty);
        }

        public void SkinChanged()
        {
            if (MapSkinChanged != null)
                MapSkinChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the imagery of the given web service (switching off the other web services).
        /// </summary>
        public void ActivateWebService(string providerName)
        {
            MapInfo map = mapsContainer.FindByPath(providerName);
            if (map != null && !map.active)
            {
                mapsContainer.ChangeMapState(map, true);
                OpenMap();
                RaiseMapsContainerChanged(this);
            }
        }

        /// <summary>
        /// The web service whose imagery is shown, or null.
        /// </summary>
        public MapInfo GetActiveWebService()
        {
            for (int i = 0; i < mapsContainer.Size; i++)
            {
                MapInfo map = mapsContainer.At(i);
                if (map.active && map.IsWebService())
                    return map;
            }
            return null;
        }

        /// <summary>
        /// True while the map shows imagery streamed from a web service.
        /// </summary>
        public bool ActiveWebServiceStreaming
        {
            get { return GetActiveWebService() != null; }
        }

        public void InitRMPDownload()
        {
            downloadManager = new RMPDownloadManager(this);
        }

        #endregion

        #region user data

        public void RaiseUserDataChanged(object sender, UserDataChangedEventArgs e)
        {
            if (UserDataChanged != null)
                UserDataChanged(sender, e);
        }

        /// <summary>
        /// Puts the user's objects into the map's display again: the visible local objects, the
        /// contacts' addresses, the geocaches from the web and the objects shown from the unit.
        /// </summary>
        public void UpdateUserDataDisplayContainer(bool redraw)
        {
            UserDataDisplayContainer dc = mapEngine.GetUserDataDisplayContainer();
            dc.Clear();

            foreach (Waypoint waypoint in userObjectsManager.Waypoints)
            {
                if (waypoint.Visible)
                    dc.Add(new WaypointCachedData(waypoint, UserDataOrigin.LocalUDSData, UDSObjectPart.Full), false);
            }
            foreach (Geocache geocache in userObjectsManager.Geocaches)
            {
                if (geocache.Visible)
                    dc.Add(new GeocacheCachedData(geocache, UserDataOrigin.LocalUDSData, UDSObjectPart.Full), false);
            }
            foreach (Route route in userObjectsManager.Routes)
            {
                if (route.Visible)
                    dc.Add(new RouteCachedData(route, UserDataOrigin.LocalUDSData, UDSObjectPart.Full));
            }
            foreach (Track track in userObjectsManager.Tracks)
            {
                if (track.Visible)
                    dc.Add(new TrackCachedData(track, UserDataOrigin.LocalUDSData, UDSObjectPart.Full));
            }
            // Addresses are placed at (longitude, -latitude), the map's y convention.
            foreach (Contact contact in userObjectsManager.Contacts)
            {
                foreach (Address address in new Address[] { contact.HomeAddress, contact.WorkAddress })
                {
                    if (address.Latitude == 0 && address.Longitude == 0)
                        continue;
                    dc.Add(new AddressCachedData(contact.NameOrCompany + " (" + address.Type + ")", contact.Icon,
                        new MPoint(address.Longitude, -address.Latitude), address.ID), false);
                }
            }
            foreach (Geocache geocache in webGeocaches)
            {
                dc.Add(new GeocacheCachedData(geocache, UserDataOrigin.WebData, UDSObjectPart.Full), false);
            }
            if (unitDataManager != null && unitDataManager.CachedRemoteUDSObjects != null)
            {
                foreach (UnitDataManager.UDSObjectInfo info in unitDataManager.CachedRemoteUDSObjects.Values)
                {
                    if (info.isVisible)
                        dc.Add(info.cachedData, false);
                }
            }

            if (redraw)
                mapEngine.ClearTilesCache(true);
        }

        /// <summary>
        /// After the user's objects were changed in bulk (import): saves them, shows them on the
        /// map and tells every view to reload.
        /// </summary>
        public void RefreshUserData()
        {
            SaveUserData();
            UpdateUserDataDisplayContainer(true);
            RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
        }

        public void DeleteDisplayObject(UserObjectDesc desc)
        {
            DeleteDisplayObject(desc.id, (uint)desc.type, (int)desc.orig);
        }

        public void DeleteDisplayObject(uint id, uint type, int origin)
        {
            mapEngine.GetUserDataDisplayContainer().DeleteObject(id, type, (uint)origin);
        }

        /// <summary>
        /// The object a map display entry stands for: a geocache from the web or a local object.
        /// </summary>
        public UserObjectHolder GetObjectHolder(UserObjectDesc desc)
        {
            if (desc.orig == UserDataOrigin.WebData)
                return new UserObjectHolder(webGeocaches, desc);
            return new UserObjectHolder(userObjectsManager, desc);
        }

        /// <summary>
        /// The cached data of an object shown from the unit, or null.
        /// </summary>
        public UDSCachedData GetUDSCachedData(UserObjectDesc desc)
        {
            UnitDataManager.UDSObjectInfo info;
            if (unitDataManager.CachedRemoteUDSObjects != null &&
                unitDataManager.CachedRemoteUDSObjects.TryGetValue(desc.id, out info))
                return info.cachedData;
            return null;
        }

        /// <summary>
        /// The geocaches found on the web for the region shown (live regional caches mode).
        /// </summary>
        public void UpdateWebGeocaches(List<Geocache> geocaches)
        {
            webGeocaches = geocaches != null ? geocaches : new List<Geocache>();
        }

        /// <summary>
        /// The geocaches from the web have changed: shows them and tells the views.
        /// </summary>
        public void WebChanged()
        {
            UpdateUserDataDisplayContainer(true);
            RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
        }

        /// <summary>
        /// Reads the objects of the given kinds (all kinds when null) from a file into the user's
        /// data, under the progress dialog whose counts (UDSUploadFile.ImportedObjectsCount) tell
        /// what came in. False when the file could not be read (the user is told) or the text
        /// import wizard was cancelled.
        /// </summary>
        public bool ImportData(string fileName, EInputFormat format, List<ImportExportUI.ExportWizard.ObjectsTypes> objectsTypes)
        {
            return ImportData(new string[] { fileName }, new EInputFormat[] { format }, objectsTypes);
        }

        /// <summary>
        /// The files' formats are guessed from their contents; they are read under one progress
        /// dialog.
        /// </summary>
        public void ImportData(List<string> files, List<ImportExportUI.ExportWizard.ObjectsTypes> objectsTypes)
        {
            ImportData(files.ToArray(), files.ConvertAll<EInputFormat>(ImportExport.GuessFileFormat).ToArray(), objectsTypes);
        }

        /// <summary>
        /// GPX, the unit's geocache file (.gs), KML and LOC are read as they are; a text file goes
        /// through the text import wizard to GPX, the other formats through GPSBabel. A file that
        /// can't be converted is reported and left out.
        /// </summary>
        private bool ImportData(string[] files, EInputFormat[] formats, List<ImportExportUI.ExportWizard.ObjectsTypes> objectsTypes)
        {
            List<UDSUploadFile.UserDataInfo> userDataInfos = new List<UDSUploadFile.UserDataInfo>();
            List<string> tempFiles = new List<string>();
            try
            {
                for (int i = 0; i < files.Length; i++)
                {
                    string gpxFile = files[i];
                    UDSUploadFile.FormatType fileType = UDSUploadFile.FormatType.GpxFormat;
                    switch (formats[i])
                    {
                        case EInputFormat.IF_GPX_XML_W_R_T:
                        case EInputFormat.IF_GPX_XML_SPEED_TRAPS:
                            break;
                        case EInputFormat.IF_GEOCACHE_GS:
                            fileType = UDSUploadFile.FormatType.GsFormat;
                            break;
                        case EInputFormat.IF_GOOGLE_KML_W_R_T:
                            fileType = UDSUploadFile.FormatType.KMLFormat;
                            break;
                        case EInputFormat.IF_GEOCACHING_LOC_W:
                            fileType = UDSUploadFile.FormatType.LOCFormat;
                            break;
                        case EInputFormat.IF_ASCII_CSV_W:
                            // The field page offers the POI fields when user POIs are imported.
                            ImportExportUI.TextImportForm textImport = new ImportExportUI.TextImportForm(files[i],
                                objectsTypes != null && objectsTypes.Contains(ImportExportUI.ExportWizard.ObjectsTypes.POIType));
                            if (textImport.ShowDialog(owner) != DialogResult.OK)
                                return false;
                            gpxFile = Path.GetTempFileName();
                            tempFiles.Add(gpxFile);
                            // FirstLine is the number of lines skipped; ConvertCSVToGPX counts lines from 1.
                            if (!ImportExportCSV.ConvertCSVToGPX(files[i], gpxFile, textImport.Separator, textImport.FieldsLine, (int)textImport.FirstLine + 1))
                                gpxFile = null;
                            break;
                        default:
                            gpxFile = Path.GetTempFileName();
                            tempFiles.Add(gpxFile);
                            // GPSBabel's exit code is not reported: an empty output means it failed.
                            if (!ImportExport.ImportFile(files[i], gpxFile, formats[i]) || new System.IO.FileInfo(gpxFile).Length == 0)
                                gpxFile = null;
                            break;
                    }
                    if (gpxFile == null)
                        MessageBoxEx.Show(owner, Resources.stringContextImportErr + " \"" + files[i] + "\"", Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        userDataInfos.Add(new UDSUploadFile.UserDataInfo(gpxFile, fileType));
                }
                if (userDataInfos.Count == 0)
                    return false;
                new UDSUploadFile(this, userDataInfos, owner, objectsTypes);
                return true;
            }
            finally
            {
                foreach (string tempFile in tempFiles)
                    File.Delete(tempFile);
            }
        }

        private void SaveUserData()
        {
            userObjectsManager.SaveToVPBase(UserDataFile);
        }

        /// <summary>
        /// Copies the user data on the unit into BackupsPath (named after the unit's serial
        /// number). silent leaves out the message on success.
        /// </summary>
        public bool BackupRemoteUDS(bool silent)
        {
            string strGUID = GPSInfoReader.GetSerialNumber(CurrentDevice.DeviceGUID);
            // Units without a serial number share this name, so their backups replace each other.
            if (strGUID == null || strGUID.Length == 0)
                strGUID = "0000000000000";
            string backupFile = BackupsPath + strGUID + ".bck";

            bool result = false;
            unitDataManager.StopUpdate();
            mgnCUdsNetSynchronization sync = null;
            mgnCUdsGpxExchange backupUds = null;
            try
            {
                if (File.Exists(backupFile))
                    File.Delete(backupFile);
                backupUds = new mgnCUdsGpxExchange();
                backupUds.Open(backupFile, Application.StartupPath + "\\Data\\UDS\\uds_base.bin",
                    4096, 128, null, false, null, null);
                sync = new mgnCUdsNetSynchronization();
                sync.Start(unitDataManager.RemoteUds.RemoteUds, backupUds);
                sync.Synchronize(mgnNetSyncDirection.OnlyInput,
                    mgnCUdsNetSynchronization.UdsSynchWayPoint | mgnCUdsNetSynchronization.UdsSynchGeoCache |
                    mgnCUdsNetSynchronization.UdsSynchRoute | mgnCUdsNetSynchronization.UdsSynchTrack |
                    mgnCUdsNetSynchronization.UdsSynchMultimedia);
                result = true;
            }
            catch (mgnUdsException)
            {
            }
            catch (IOException)
            {
            }
            finally
            {
                if (sync != null)
                {
                    sync.Complete(result);
                    sync.Dispose();
                }
                if (backupUds != null)
                    backupUds.Dispose();
            }
            unitDataManager.UpdateData(true);

            if (!result)
                MessageBoxEx.Show(owner, Resources.stringCommonErrorOccur, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (!silent)
                MessageBoxEx.Show(owner, Resources.stringUDSBackupFinish, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return result;
        }

        #endregion

        #region file dialogs

        public OpenFileDialog CreateOpenFileDialog()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = lastOpenFolder;
            dlg.FileOk += delegate { lastOpenFolder = Path.GetDirectoryName(dlg.FileName); };
            return dlg;
        }

        public SaveFileDialog CreateSaveFileDialog()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.InitialDirectory = lastSaveFolder;
            dlg.FileOk += delegate { lastSaveFolder = Path.GetDirectoryName(dlg.FileName); };
            return dlg;
        }

        /// <summary>
        /// An open dialog for pictures, sound and video, showing all media files first.
        /// </summary>
        public OpenFileDialog CreateMediaOpenFileDialog()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = MediaUtils.GetFileDialogFilter();
            dlg.FilterIndex = dlg.Filter.Split('|').Length / 2;
            dlg.InitialDirectory = lastMediaFolder;
            dlg.FileOk += delegate { lastMediaFolder = Path.GetDirectoryName(dlg.FileName); };
            return dlg;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Saves the user's data, maps and settings.
        /// </summary>
        public void Dispose()
        {
            if (userObjectsManager != null)
            {
                SaveUserData();
                mediaContainer.Dispose();
                gsFiltersManager.Save();
                mapPlaces.Save();
                geocacheIcons.Save();
                contactIcons.Save();
            }
            myProfile.Save();
            mapsContainer.Save(MapsFile);
            mapEngine.Dispose();
            mapsContainer.Dispose();
        }

        #endregion
    }
}
