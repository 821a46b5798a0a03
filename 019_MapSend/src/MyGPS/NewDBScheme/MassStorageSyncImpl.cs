/*
 * Synchronizes user objects between a local base and a unit that stores them as GPX files in
 * folders. Reading the unit rebuilds remoteBase from the GPX files of each exportable type,
 * optionally limited to a given file list, and enumerates it. Each transfer clones the object,
 * strips its media list, passes the clone through a correction hook and adds it to localBase or
 * remoteBase. When a transfer to the unit ends without abort, each importable type's folder is
 * emptied of GPX files and rewritten from remoteBase. The written file names then drive optional
 * downloading of geocache description images through gpxProcessor. remoteBase must be built by an
 * enumeration before objects are sent to the unit, and imagesInDescriptionQty grows with each
 * geocache sent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.CompilerServices;

using MapSend.MyGPS.NewDBScheme;
using MapSend.MyGPS;
using MapSend.Communication;
using MapSend.Utils;
using static MapSend.Communication.DeviceProtocol;
using UserObjectsBase;
using MapEngine;

namespace MapSend.MyGPS.NewDBScheme
{
    /// <summary>
    /// Subclasses must supply ExportDirection and may override the file names, the image folder and
    /// the correction hooks; with the defaults no GPX file is written and no image is copied.
    /// </summary>
    public abstract class MassStorageSyncImpl : SyncImplBase
    {
        /// <summary>
        /// protected:
        /// </summary>
        protected UserObjectsManager remoteBase = null;

        /// <summary>
        /// Constructor:
        /// </summary>
        public MassStorageSyncImpl(UserObjectsManager localBase, MediaSyncBase mediaSync, DeviceModel deviceModel)
            : base(localBase, mediaSync, deviceModel)
        {
        }

        /// <summary>
        /// Public class members:
        /// </summary>
        /// <returns></returns>
        public override void Abort()
        {
            // The abort flag set by the base is checked later by AfterTransferToDeviceFinish and
            // the image loop; stopping gpxProcessor also ends a copy already running.
            base.Abort();
            gpxProcessor.StopCurrentProcess();
        }

        /// <summary>
        /// Public class members:
        /// </summary>
        /// <returns></returns>
        public override void GetPostprocessingStat(out ECopyingImagesState status, out uint imagesProcessed, out uint imagesTotalQty)
        {
            status = gpxProcessor.GetCopyingImagesState();

            // The counts mean something only while images are downloading; in every other state
            // both are reported as 0.
            if (status == ECopyingImagesState.Downloading_Images)
            {
                imagesProcessed = (uint)gpxProcessor.GetCurLoadedImagesQty();
                imagesTotalQty = (uint)gpxProcessor.GetQtyOfImagesToLoad();

            }
            else
            {
                imagesProcessed = 0;
                imagesTotalQty = 0;

            }
        }

        /// <summary>
        /// SyncImplBase abstract members:
        /// </summary>
        /// <returns></returns>
        protected override MapSend.Utils.UserObjectsList EnumerateRemoteUserObjects(String[] onlyFilesToScan)
        {
            // Must run first, because it builds the remoteBase that the next call enumerates.
            InitRemoteBase(onlyFilesToScan);

            return EnumerateUserObjects(remoteBase,
                                        MapSend.Communication.CurrentDevice.Device.CanExportDataTypes);
        }

        /// <summary>
        /// Runs once, after all folders are loaded and still inside InitRemoteBase's try, so an
        /// exception thrown here becomes the generic SyncException.
        /// </summary>
        protected virtual void CorrectRemoteBaseAfterLoad()
        {

        }

        /// <summary>
        /// Receives the clone, not the unit's object, just before it is added to localBase.
        /// </summary>
        protected virtual void CorrectObjectBeforeWriteToVP(UserObject obj)
        {

        }

        /// <summary>
        /// Receives the clone just before it is added to remoteBase, so changes here are what later
        /// gets written to the unit.
        /// </summary>
        protected virtual void CorrectObjectBeforeWriteToRemoteBase(UserObject obj)
        {

        }

        /// <summary>
        /// filenames of gpx-files saved onto the Unit:
        /// (empty == nothing is saved):
        /// </summary>
        /// <returns></returns>
        protected virtual String WaypointsFileName { get { return null; } }
        /// <summary>
        /// A null or empty name makes the matching Save...OntoDevice return null, so nothing is
        /// written for that type, although SaveRemoteBase has already emptied its folder.
        /// </summary>
        protected virtual String GeocachesFileName { get { return null; } }
        protected virtual String RoutesFileName { get { return null; } }
        protected virtual String TracksFileName { get { return null; } }

        /// <summary>
        /// Folder to save geocaches image descriptions. 
        /// If null - descriptions are not saved
        /// </summary>
        /// <returns></returns>
        protected virtual String GeocacheDescriptionsImagesFolder
        {
            get
            {
                // Null makes DownloadGeocacheImages return without copying any image.
                return null;
            }
        }

        /// <summary>
        /// Called for each object between StartExport and EndExport; an override can change how a
        /// single object is written.
        /// </summary>
        protected virtual void SaveObjectOntoDevice(UserObject obj)
        {
            remoteBase.Export(obj);
        }

        private void InitRemoteBase(String[] onlyFilesToLoad)
        {
            // initial check, if any memory card is in place:
            SyncErrorChecker.CheckDeviceConnection(deviceModel);

            // A fresh manager on every call, so loading never mixes with objects from a previous
            // enumeration.
            remoteBase = new UserObjectsManager();

            List<String> userFiles = null;
            // A null or empty array leaves userFiles null, which means every GPX file found is
            // loaded.
            if (onlyFilesToLoad != null && onlyFilesToLoad.Length > 0)
            {
                // Entries are normalized by FileKey and sorted because List.BinarySearch needs
                // ascending order under the same default comparison used later for the lookup.
                userFiles = new List<string>(onlyFilesToLoad);
                // sync should not differentiate between upper and lower case:
                for (int i = 0; i < userFiles.Count; i++)
                    userFiles[i] = FileKey(userFiles[i]);
                // sort it to use later the faster binary search:
                userFiles.Sort();
            }

            try
            {
                // Only types the device can export are read; a type whose folder is an empty
                // string is skipped here, and a null folder is skipped inside
                // LoadObjectsToRemoteBase.
                foreach (DeviceSupportedType objType in MapSend.Communication.CurrentDevice.Device.CanExportDataTypes)
                {
                    // enumerate all gpx files of this type:
                    String objFolder = GetFolderForType(objType);
                    if (objFolder != "")
                        LoadObjectsToRemoteBase(objFolder, objType, userFiles);
                }

                // just to realize what can be changed there (not loaded by managed code due to some reasons):
                CorrectRemoteBaseAfterLoad();
            }
            catch
            {
                // some errors here are caused by unit disconnection:
                SyncErrorChecker.CheckDeviceConnection(deviceModel);

                // throw standard error message:
                throw new SyncException(MapSend.Properties.Resources.stringUDSErrUnhandledEx);
            }
        }

        /// <summary>
        /// A file name as the list of files to load is searched by: lower case, with one kind of
        /// separator (a unit's folder can give its files with both).
        /// </summary>
        private static string FileKey(string path)
        {
            // Example: "E:/Gpx/Cache.GPX" and "e:\gpx\cache.gpx" both become "e:\gpx\cache.gpx";
            // ToLower uses the current culture.
            return path.Replace('/', '\\').ToLower();
        }

        private void LoadObjectsToRemoteBase(String folder, DeviceSupportedType dataType, List<String> useFiles)
        {
            // A missing folder is not an error; the type simply contributes nothing.
            if (folder == null || folder == "" || !Directory.Exists(folder))
                return;

            // Waypoint, Geocache and Route folders load both geocaches and waypoints; only the
            // Route folder also loads routes.
            bool gpxHeader = (dataType == DeviceSupportedType.Waypoint ||
                              dataType == DeviceSupportedType.Geocache ||
                              dataType == DeviceSupportedType.Route);

            bool createExtensions = (dataType == DeviceSupportedType.Geocache ||
                                     dataType == DeviceSupportedType.Route);

            bool createRoutePoints = (dataType == DeviceSupportedType.Route);

            // A Track folder loads only tracks, and a Contact folder only sets the contacts flag.
            bool createTrackPoints = (dataType == DeviceSupportedType.Track);

            bool createContacts = (dataType == DeviceSupportedType.Contact);

            // Subfolders are searched too, the same pattern ClearFolder deletes. Each full path is
            // passed through FileKey and must be found in the sorted list (BinarySearch >= 0) when
            // a filter is given. A ToTouch export direction reads with FromTouch, any other with
            // FromCompass.
            String[] filelist = Directory.GetFiles(folder, "*.gpx", SearchOption.AllDirectories);

            // load gpx files:
            foreach (String f in filelist)
            {
                // check if we need to load only specified files:
                if (useFiles == null || useFiles.BinarySearch(FileKey(f)) >= 0)
                    remoteBase.Import(f,
                                      ExportDirection == ExportDirection.ToTouch ? ImportDirection.FromTouch : ImportDirection.FromCompass,
                                      createContacts,
                                      loadGeocaches:       gpxHeader,
                                      loadWaypoints:       gpxHeader,
                                      loadTracks:          createTrackPoints,
                                      loadRoutes:          createRoutePoints);
            }
        }

        /// <summary>
        /// Returns null when there is no object or it belongs to no manager. The clone, not the
        /// unit's object, gets its media cleared and is stored, so remoteBase keeps its objects
        /// unchanged. The returned info wraps the clone.
        /// </summary>
        protected override MapSend.Utils.UserObjectsList.UserObjectInfo
                            TransferFromDeviceToVP(MapSend.Utils.UserObjectsList.UserObjectInfo objInfo, 
                                                   OperationsForEqualObjects operation)
        {
            UserObject u = objInfo.userObject;

            if (u == null)
                return null;

            if (u.UserObjectsManager == null)
                return null;

            // create & save local copy of this object:
            UserObject clone = u.Clone();

            // before transfering
            clone.ClearMediaList();

            CorrectObjectBeforeWriteToVP(clone);

            // The operation decides how an equal object already in localBase is handled.
            localBase.AddUserObject(clone, operation);

            // return information about object just written:
            return new MapSend.Utils.UserObjectsList.UserObjectInfo(clone);
        }

        /// <summary>
        /// Same steps as TransferFromDeviceToVP, but into remoteBase, which must already exist from
        /// an earlier EnumerateRemoteUserObjects.
        /// </summary>
        protected override MapSend.Utils.UserObjectsList.UserObjectInfo
                            TransferFromVPToDevice(MapSend.Utils.UserObjectsList.UserObjectInfo objInfo, 
                                                   OperationsForEqualObjects operation)
        {
            UserObject u = objInfo.userObject;

            if (u == null)
                return null;

            if (u.UserObjectsManager == null)
                return null;

            // create & save local copy of this object:
            UserObject clone = u.Clone();

            // before transfering
            clone.ClearMediaList();

            CorrectObjectBeforeWriteToRemoteBase(clone);

            // For a geocache, the count of description images is then taken from the original
            // object and added to imagesInDescriptionQty, which is later offered to the
            // BeforeDownloadingImages handler.
            remoteBase.AddUserObject(clone, operation);

            // calculate images to load:
            if (u is Geocache)
                imagesInDescriptionQty += UDSAccess.GetImagesCount(u as Geocache);

            // return information about object just written:
            return new MapSend.Utils.UserObjectsList.UserObjectInfo(clone);
        }

        /// <summary>
        /// Writes per type in CanImportDataTypes order, skipping Media and types with an empty
        /// folder. Each folder is emptied of GPX files before its file is written, so files from
        /// earlier syncs are not loaded again. Returns the names of the files actually written.
        /// </summary>
        private List<String> SaveRemoteBase()
        {
            curAction = CurrentAction.SavingToFile;

            List<String> gpxFiles = new List<string>();

            try
            {
                foreach (DeviceSupportedType objType in MapSend.Communication.CurrentDevice.Device.CanImportDataTypes)
                {
                    if (objType == DeviceSupportedType.Media) //skip media
                        continue;

                    // enumerate all gpx files of this type:
                    String objFolder = GetFolderForType(objType);
                    if (objFolder == "")
                        continue;

                    // first of all we need to clear folder from all gpx files:
                    ClearFolder(objFolder);

                    // Types without a case in SaveObjectsOntoDevice, such as Contact, get null
                    // here even though their folder was just cleared.
                    String fileName = SaveObjectsOntoDevice(objType);

                    if (fileName != null && fileName != "")
                        gpxFiles.Add(fileName);
                }
            }
            catch
            {
                // some errors here are caused by unit disconnection:
                SyncErrorChecker.CheckDeviceConnection(deviceModel);
                // After a failure both connection and free space are checked, then the generic
                // SyncException is thrown and the original exception is discarded.
                SyncErrorChecker.CheckFreeSpace(null);

                // throw standard error message:
                throw new SyncException(MapSend.Properties.Resources.stringUDSErrUnhandledEx);
            }
            finally
            {
                // The finally restores Idle whether the save succeeded or threw.
                curAction = CurrentAction.Idle;
            }

            return gpxFiles;
        }

        /// <summary>
        /// Only waypoints, geocaches, routes and tracks have writers; any other type yields null,
        /// meaning no file.
        /// </summary>
        private String SaveObjectsOntoDevice(DeviceSupportedType type)
        {
            switch (type)
            {
                case DeviceSupportedType.Waypoint:  return SaveWaypointsOntoDevice();
                case DeviceSupportedType.Geocache:  return SaveGeocachesOntoDevice();
                case DeviceSupportedType.Route:     return SaveRoutesOntoDevice();
                case DeviceSupportedType.Track:     return SaveTracksOntoDevice();
                default:                            return null;
            }
        }

        /// <summary>
        /// Nothing is written when remoteBase holds no waypoints or no file name is set. Otherwise
        /// StartExport must come before the per-object calls and EndExport writes them all to
        /// flName, which is returned for post-processing.
        /// </summary>
        private String SaveWaypointsOntoDevice()
        {
            ReadOnlyCollection<Waypoint> waypoints = remoteBase.Waypoints;

            if (waypoints.Count == 0)
                return null;

            String flName = WaypointsFileName;

            if (flName == null || flName == "")
                return null;

            remoteBase.StartExport(this.ExportDirection);

            foreach (Waypoint wpt in waypoints)
                SaveObjectOntoDevice(wpt);

            remoteBase.EndExport(flName);

            return flName;
        }

        /// <summary>
        /// Same sequence as SaveWaypointsOntoDevice, for geocaches and GeocachesFileName.
        /// </summary>
        private String SaveGeocachesOntoDevice()
        {
            ReadOnlyCollection<Geocache> caches = remoteBase.Geocaches;

            if (caches.Count == 0)
                return null;

            String flName = GeocachesFileName;

            if (flName == null || flName == "")
                return null;

            remoteBase.StartExport(this.ExportDirection);

            foreach (Geocache cache in caches)
                SaveObjectOntoDevice(cache);

            remoteBase.EndExport(flName);

            return flName;
        }

        /// <summary>
        /// Same sequence as SaveWaypointsOntoDevice, for routes and RoutesFileName.
        /// </summary>
        private String SaveRoutesOntoDevice()
        {
            ReadOnlyCollection<Route> routes = remoteBase.Routes;

            if (routes.Count == 0)
                return null;

            String flName = RoutesFileName;

            if (flName == null || flName == "")
                return null;

            remoteBase.StartExport(this.ExportDirection);

            foreach (Route route in routes)
                SaveObjectOntoDevice(route);

            remoteBase.EndExport(flName);

            return flName;
        }

        /// <summary>
        /// Same sequence as SaveWaypointsOntoDevice, for tracks and TracksFileName.
        /// </summary>
        private String SaveTracksOntoDevice()
        {
            ReadOnlyCollection<Track> tracks = remoteBase.Tracks;

            if (tracks.Count == 0)
                return null;

            String flName = TracksFileName;

            if (flName == null || flName == "")
                return null;

            remoteBase.StartExport(this.ExportDirection);

            foreach (Track track in tracks)
                SaveObjectOntoDevice(track);

            remoteBase.EndExport(flName);

            return flName;
        }

        /// <summary>
        /// Deletes the GPX files in the folder and its subfolders, matching what loading reads.
        /// A missing folder returns false.
        /// A failed delete stops the loop and returns false. SaveRemoteBase ignores the result.
        /// </summary>
        private bool ClearFolder(String path)
        {
            if (path == null || !Directory.Exists(path)) return false;
            // The file list is taken once, before any deletion; files deleted before a failure
            // stay deleted.
            string[] filenames = Directory.GetFiles(path, "*.gpx", SearchOption.AllDirectories);

            try
            {
                foreach (string file in filenames)
                    File.Delete(file);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Overriden method:
        /// </summary>
        /// <returns></returns>
        protected override void AfterTransferToDeviceFinish()
        {
            // Saving must come first because image post-processing needs the names of the files
            // just written.
            if (abort == false)
            {
                List<String> gpxFiles = SaveRemoteBase();

                PostProcessGPXOnUnit(gpxFiles);
            }
        }

        /// <summary>
        /// Used both to start each export and to choose the import direction when reading files
        /// back.
        /// </summary>
        abstract protected UserObjectsBase.ExportDirection ExportDirection { get; }

        /// <summary>
        /// A handler returns false to skip image downloading; it receives the number of images
        /// expected.
        /// </summary>
        public delegate bool BeforeDownloadingImagesHandler(int imagesCount);
        private BeforeDownloadingImagesHandler beforeDownloadingImages;

        private GPXProcessingWrapper gpxProcessor = new GPXProcessingWrapper();

        /// <summary>
        /// Only increased, in TransferFromVPToDevice.
        /// </summary>
        protected int imagesInDescriptionQty = 0;  // how many images should be downloaded to create images in geocache descriptions on the unit?

        public event BeforeDownloadingImagesHandler
        BeforeDownloadingImages
        {
            // Synchronized locks the instance, so concurrent subscribe and unsubscribe calls do
            // not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { beforeDownloadingImages += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { beforeDownloadingImages -= value; }
        }

        /// <summary>
        /// The handler is asked only when images are expected and someone subscribed; with several
        /// handlers, C# returns the last one's result. Images from the written files are copied in
        /// order until an abort. Any result other than Success throws a SyncException whose message
        /// adds a detail line for the known failures; other results give the base message alone.
        /// </summary>
        private void DownloadGeocacheImages(List<String> gpxFiles)
        {
            // if beforeDownloading handler is set - check if downloading images is necessary:
            if (imagesInDescriptionQty > 0 && beforeDownloadingImages != null)
            {
                if (beforeDownloadingImages(imagesInDescriptionQty) == false)
                    return;
            }

            // where all geocache images should be saved?
            String geocacheImageFolder = GeocacheDescriptionsImagesFolder;
            if (geocacheImageFolder == null)
            {
                curAction = CurrentAction.Idle;
                return;
            }

            // The target folder is created on demand before the first copy.
            if (!Directory.Exists(geocacheImageFolder))
                Directory.CreateDirectory(geocacheImageFolder);

            foreach (String f in gpxFiles)
            {
                if (abort)
                    break;

                gpxProcessor.CopyImages(f, geocacheImageFolder, false, "");
            }

            // Success (also when nothing was to be copied) passes silently.
            ECopyingImagesResult result = gpxProcessor.GetCopyingImagesResult();

            if (result == ECopyingImagesResult.Success)
                return;

            String errMessage = MapSend.Properties.Resources.stringGPSImagesLoadErr;

            switch (result)
            {
                case ECopyingImagesResult.Fail_To_Read_File:
                case ECopyingImagesResult.Internal_Error:
                    errMessage += "\n" + MapSend.Properties.Resources.stringUDSErrUnhandledEx;
                    break;
                case ECopyingImagesResult.No_Internet:
                    errMessage += "\n" + MapSend.Properties.Resources.stringLoginNotConnected;
                    break;
                case ECopyingImagesResult.Fail_To_Write_File:
                    errMessage += "\n" + MapSend.Properties.Resources.stringGPSErrNotConnected;
                    break;
            }

            throw new SyncException(errMessage);
        }

        private void PostProcessGPXOnUnit(List<String> gpxFiles)
        {
            curAction = CurrentAction.PostProcessingFile;

            // A profile setting can skip image downloading entirely; state still returns to Idle
            // afterwards.
            if (!MainFrame2007.Instance.MapsendContext.MyProfile.SkipLoadingImages)
                DownloadGeocacheImages(gpxFiles);

            curAction = CurrentAction.Idle;
        }
    }
}
