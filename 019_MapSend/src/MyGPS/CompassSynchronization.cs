using System;
using System.Collections.Generic;
using mgnUds;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using MapSend;
using MapSend.Utils;
using MapSend.Communication;
using MapSend.Communication.DeviceProtocol;
using MapSend.Multimedia;
using MapEngine;

namespace MapSend.MyGPS
{
    /// <summary>
    /// Synchronizes the local UDS context with a Compass unit. Initialize enumerates both sides on
    /// one worker thread, and Synchronize copies the chosen objects on another. Callers poll
    /// CurrentStatus, Result and the statistics, which the worker writes without locking.
    /// </summary>
    public class CompassSynchronization
    {
        #region private fields

        /// <summary>
        /// Set only from the media sync manager's message, and only when that message is not empty.
        /// </summary>
        private string errMessage = "";

        private CompassSyncStatus status;
        private SynchResult result;
        // Current UDS context, which is used as base data source for synchronization
        private mgnCUdsGpxExchange localContext;
        private Direction direction;
        private bool syncMedia = true;
        private CompassUserDataManager compassDataMan = new CompassUserDataManager();
        private CompassSyncMedia mediaSyncMan;

        private UDSObjectsList localObjects;
        private GPXObjectsList remoteObjects;
        // Objects are taken for synchronization
        private UDSObjectsList localObjectsToSync;
        private GPXObjectsList remoteObjectsToSync;
        // Holds the subset of objects wich should be copied now
        private GPXObjectsList curObjectsSubsetToSync;

        /// <summary>
        /// Reset at the start of each direction's copy. Weight is the sum of the objects' Weight
        /// values.
        /// </summary>
        private int objectsQtyCopiedToVP, objectsWeightCopiedToVP;
        private int objectsQtyCopiedToCompass, objectsWeightCopiedToCompass;

        private GPXProcessingWrapper gpxProcessor = new GPXProcessingWrapper();

        // List of unique names of geocaches which are added to VP as part of synchronization.
        // Need this to start preload caches in UDS.
        private List<string> cachesIDCopiedToVP = new List<string>();
        // List of medias which are restored after synchronization if they are overwriten
        // during gpx copy
        private class ObjectMediaInfo
        {
            public UserDataType objectType;
            public string uniqObjName;
            public string mediaName;
        }
        /// <summary>
        /// Filled by KeepLocalMedia before an import and replayed by RestoreLocalMedia after it.
        /// </summary>
        private List<ObjectMediaInfo> mediaToRestoreList = new List<ObjectMediaInfo>();

        /// <summary>
        /// Set from the caller's thread and checked between objects, so the current object finishes
        /// before work stops.
        /// </summary>
        private bool abort = false;

        #endregion

        #region public methods

        // parameter indicates direction of synchronization
        public CompassSynchronization(MapSendContext mapsendContext, Direction dir)
        
        {
            localContext = mapsendContext.UDSContext;
            mediaSyncMan = new CompassSyncMedia(mapsendContext, compassDataMan);
            direction = dir;
        }

        public enum Direction
        {
            Both,
            ToCompass,
            ToVP
        }

        public enum SynchResult
        {
            OK,
            Aborted,
            NotEnoughSpace,
            PostProcessingError,
            UnknownError
        }

        // returns false if sync was not started, returns true if sync was already started
        public bool Initialize()
        {
            // Checking device type
            if (CurrentDevice.Device.Model != DeviceModel.Compass) 
            {
                return false;
            }

            // Reset before the thread starts, so a poller never sees the previous run's values.
            result = SynchResult.OK;
            status = CompassSyncStatus.InitStarted;

            Thread initThread = new Thread(new ThreadStart(InitializationThreadHandler));
            
            initThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture; // pass thread locale (may have chenged after main forms was init)
            
            initThread.Start();
            return true;
        }

        /// <summary>
        /// abort is set first so every worker loop and the import notification handler stop at
        /// their next check.
        /// </summary>
        public void Abort()
        {
            abort = true;
            result = SynchResult.Aborted;
            // stop GPX post processing if it is performing
            gpxProcessor.StopCurrentProcess();
            // stop enumeration of gpx files on compass (it is performs in syncronous mode)
            compassDataMan.Abort();
        }

        // Release sync service when no necessity to keep its current state.
        public void Release()
        {
            if (localObjects != null)
            {
                localObjects.DisposeObjects();
            }
        }

        // Current status of synchronization
        public CompassSyncStatus CurrentStatus
        {
            get
            {
                return status;
            }
        }

        public UDSObjectsList LocalObjectsList
        {
            get
            {
                return localObjects;
            }
        }

        public GPXObjectsList RemoteObjectsList
        {
            get
            {
                return remoteObjects;
            }
        }

        public SynchResult Result
        {
            get
            {
                return result;
            }
        }

        /// <summary>
        /// List of geocaches which is synchronized. Something strange is happening at synchronization,
        /// so we need this list to know at least when synchronization is startred
        /// </summary>
        public List<string> CopiedToVPGeocachesID
        {
            get
            {
                return cachesIDCopiedToVP;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return errMessage;
            }
        }

        // returns false if sync was not started, returns true if sync was already started
        public bool Synchronize(UDSObjectsList toCompass, GPXObjectsList toVP)
        {
            // Checking device type
            if (CurrentDevice.Device == null ||
                CurrentDevice.Device.Model != DeviceModel.Compass)
            {
                return false;
            }
            localObjectsToSync = toCompass;
            remoteObjectsToSync = toVP;

            result = SynchResult.OK;
            status = CompassSyncStatus.SyncStarted;

            Thread initThread = new Thread(new ThreadStart(SyncThreadHandler));
            
            initThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture; // pass thread locale (may have chenged after main forms was init)
            
            initThread.Start();
            return true;
        }

        /// <summary>
        /// Values are read without locking while the worker updates them, so they form a snapshot
        /// only.
        /// </summary>
        public void GetCurrentStatistics(out int qtyCopiedToVP, out int weightCopiedToVP,
            out int qtyCopiedToCompass, out int weightCopiedToCompass)
        {
            qtyCopiedToVP = objectsQtyCopiedToVP;
            weightCopiedToVP = objectsWeightCopiedToVP;
            qtyCopiedToCompass = objectsQtyCopiedToCompass;
            weightCopiedToCompass = objectsWeightCopiedToCompass;
        }

        public ECopyingImagesResult GPXPostProcessingResult
        {
            get 
            { 
                return this.gpxProcessor.GetCopyingImagesResult(); 
            }
        }
        
        public void GetGPXPostProcessingState(out ECopyingImagesState state, out int totalImagesQty, out int downloadedImagesQty)
        {
            state = this.gpxProcessor.GetCopyingImagesState();
            totalImagesQty = this.gpxProcessor.GetQtyOfImagesToLoad();
            downloadedImagesQty = this.gpxProcessor.GetCurLoadedImagesQty();
        }
        #endregion

        #region thread handlers

        private void InitializationThreadHandler()
        {
            EnumerateAllObjects();
            status = CompassSyncStatus.InitFinished;
            // Stop service if abort command is performed in the init thread
            if (abort)
            {
                Release();
            }
        }

        private void SyncThreadHandler()
        {
            status = CompassSyncStatus.SyncStarted;
            // According to the chosen copy direction, call the function to copy objects

            switch (direction)
            {
                // In Both, the unit's objects are imported first, and the compass step runs with
                // isSynchronization true only if that import returned true. An abort or failure
                // skips it.
                case Direction.Both:
                    if (!abort && CopyObjectsToVP())
                    {
                        CopyObjectsToCompass(true);
                    }
                    break;
                case Direction.ToCompass:
                    // false makes waypoints go to a new timestamped file instead of overwriting
                    // the fixed one.
                    CopyObjectsToCompass(false);
                    break;
                case Direction.ToVP:
                    CopyObjectsToVP();
                    break;
            }
            status = CompassSyncStatus.SyncFinished;
            // Stop service if abort command is performed in the sync thread
            if (abort)
            {
                Release();
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Both lists are nulled first. After an abort or failed enumeration, the side not reached
        /// stays null, and localObjects may hold a partial list.
        /// </summary>
        private void EnumerateAllObjects()
        {
            localObjects = null;
            remoteObjects = null;

            if (!abort)
            {
                localObjects = new UDSObjectsList();

                // Enumerating objects and destroying UDS's internal handles one by one to economize memory handles
                if (!EnumerateLocalObjects(localContext, ref localObjects))
                {
                    return;
                }

                if (syncMedia)
                {
                    EnumerateLocalMedia(ref localObjects);
                }

                // Sorted after media files are added, so files are ordered together with the other
                // objects.
                localObjects.Sort();
                if (!abort)
                {
                    remoteObjects = new GPXObjectsList();
                    // Enumerate remote objects w/o their subitems
                    if (compassDataMan.EnumerateRemoteObjects(ref remoteObjects, true, true) != CompassUserDataManager.CommandResult.Success)
                    {
                        return;
                    }
                    // Enumerate media on Compass
                    if (syncMedia)
                    {
                        if (compassDataMan.EnumerateRemoteMedia(ref remoteObjects) != CompassUserDataManager.CommandResult.Success)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Waypoints that own a geocache are disposed and not added, since the geocache pass adds
        /// them. Returns false once abort is seen.
        /// </summary>
        private bool EnumerateLocalObjects(mgnUdsContext srcContext, ref UDSObjectsList objectsList)
        {
            {
                mgnCUdsWayPointList objList = srcContext.WayPoint();
                foreach (mgnCUdsWayPoint wpt in objList)
                {
                    using (mgnCUdsGeoCacheList gcList = wpt.GeoCache())
                    {
                        if (!gcList.MoveNext())
                        {
                            objectsList.Add(wpt);
                        }
                        else
                        {
                            wpt.Dispose();
                        }
                    }
                    
                    if (abort)
                    {
                        break; // Need to terminate this loop
                    }
                }
            }
            if (abort)
            {
                return false;
            }
            {
                mgnCUdsGeoCacheList gcList = srcContext.GeoCache();
                foreach (mgnCUdsGeoCache gc in gcList)
                {
                    objectsList.Add(gc);
                    if (abort)
                    {
                        break;
                    }
                }
            }
            // Reporting about result to the caller
            return !abort;
        }

        /// <summary>
        /// Collects files from the profile's Image folder and, if present, the Attach folder. Any
        /// I/O error, such as a missing Image folder, leaves no media added. Only extensions with a
        /// known media type are listed.
        /// </summary>
        private void EnumerateLocalMedia(ref UDSObjectsList objectsList)
        {            
            List<string> dirFilesList = null;

            try
            {
                dirFilesList = new List<string>(Directory.GetFiles(UserProfile.CurrentProfile.MediaFolder + "Image\\", "*.*", SearchOption.AllDirectories));

                if (Directory.Exists(Application.StartupPath + "\\Attach\\"))
                {
                    dirFilesList.AddRange(Directory.GetFiles(Application.StartupPath + "\\Attach\\", "*.*", SearchOption.AllDirectories));
                }
            }
            catch
            {
                return;
            }

            foreach (string fileName in dirFilesList)
            {
                if (MediaUtils.GetMediaTypeByExt(Path.GetExtension(fileName)) != MediaType.Unknown)
                {
                    objectsList.Add(fileName, MapSend.Utils.Common.GetFileSize(fileName));
                }
            }
        }

        private string DefineFileName(string dir)
        {
            // Date and time parts are not zero-padded, so month 3 and day 5 give "35", and month
            // 12 day 5 and month 1 day 25 both give "125".
            string fileName = dir.TrimEnd('\\') + "\\Import_" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() +
                DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() +
                DateTime.Now.Second.ToString();

            int i = 0;
            // On a clash another "0" is appended each pass, because i stays 0. For example,
            // Import_X.gpx is followed by Import_X0.gpx, then Import_X00.gpx.
            while (File.Exists(fileName + ".gpx"))
            {
                fileName += i.ToString();
            }

            return fileName + ".gpx";
        }

        /// <summary>
        /// Exports the selected local objects to the unit and then copies media and geocache
        /// images. Returns false and sets result on failure.
        /// </summary>
        private bool CopyObjectsToCompass(bool isSynchronization)
        {
            objectsQtyCopiedToCompass = 0;
            objectsWeightCopiedToCompass = 0;

            bool needToPost = false;

            // Get the sorted list of objects for synchronization
            localObjectsToSync.Sort();

            // Define name of file for overwriting
            string waypointFile = "newwaypoints.gpx";
            try
            {
                string ver = GPSInfoReader.GetSoftVersion(CurrentDevice.Device.GUID);
                // The version is parsed as "major.minor". "1.0" selects VPWaypoints.gpx, while
                // "1.0.3", a missing dot or any other parse error leaves newwaypoints.gpx through
                // the empty catch.
                int major = int.Parse(ver.Substring(0, ver.IndexOf('.')));
                int minor = int.Parse(ver.Substring(ver.IndexOf('.') + 1));
                if (major == 1 && minor == 0)
                {
                    waypointFile = "VPWaypoints.gpx";
                }
            }
            catch {}
            string dstWptFilePath;
            // For synchronization the fixed waypoint file is overwritten after the unit's
            // waypoints were loaded into wptMan. A one-way copy writes a new uniquely named file
            // instead.
            dstWptFilePath = isSynchronization ? 
                CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Waypoints) + "\\" + waypointFile : 
                DefineFileName(CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Waypoints));
            // The geocache file name is chosen once, so every geocache of one run goes into the
            // same new file.
            string dstCacheFilePath = DefineFileName(CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Geocaches));
            // Define local UDS context of geocache temporary file. Temp geocache file must be created for each synced UDS object type (!)
            string curGcFile = "";
            // List of export files.
            List<string> exportedFilesList = new List<string>();

            // Init waypoints export on unit
            CompassWaypointsImport wptMan = null;
            try
            {
                wptMan = new CompassWaypointsImport();
                if (isSynchronization)
                {
                    // Copy existing waypoints from unit
                    if (!wptMan.LoadWaypointsFromCompass())
                    {
                        // With wptMan null, waypoints are still counted and needToPost is set, but
                        // ImportWaypointFromVP is not called.
                        wptMan = null;
                    }
                }
            }
            catch
            {
                wptMan = null;
            }
            

            try
            {
                // Enumerating objects and destroying UDS's internal handles one by one to economize memory handles
                foreach (UDSObjectsList.UDSObjectInfo curObj in localObjectsToSync.Items)
                {
                    if (abort)
                    {
                        break; // Need to terminate this loop (!)
                    }
                    // Getting path of result temporary UDS file
                    string curFile = "";
                    // Waypoints leave curFile as "". They are written through wptMan, not through
                    // a GPX export of the local context.
                    switch (curObj.Type)
                    {
                        case UserDataType.Geocache:
                            mgnCUdsGeoCache gc = new mgnCUdsGeoCache();
                            // An object no longer found in the local context is skipped but still
                            // counted in quantity and weight. The counters therefore track
                            // position in the list, not objects written.
                            if (!localContext.GetObject<mgnCUdsGeoCache>(((mgnCUdsGeoCache)curObj.udsObject).GetOID(), ref gc))
                            {
                                objectsQtyCopiedToCompass++;
                                objectsWeightCopiedToCompass += curObj.Weight;
                                continue;
                            }
                            curFile = dstCacheFilePath;
                            break;
                        case UserDataType.Waypoint:
                            mgnCUdsWayPoint wpt = new mgnCUdsWayPoint();
                            if (!localContext.GetObject<mgnCUdsWayPoint>(((mgnCUdsWayPoint)curObj.udsObject).GetOID(), ref wpt))
                            {
                                objectsQtyCopiedToCompass++;
                                objectsWeightCopiedToCompass += curObj.Weight;
                                continue;
                            }
                            break;
                        default:
                            continue; // Other types of objects are not supported in UDS export
                    }
                    // Check if the current object is placed in new GPX file
                    if (curGcFile != curFile)
                    {
                        // Finish export from the previous geocache file
                        if (curGcFile != "")
                        {
                            localContext.EndExport();
                            exportedFilesList.Add(curGcFile);
                        }
                        // Change the current geocache file
                        curGcFile = curFile;
                        localContext.StartExport(formatType.gpxFormat, curGcFile);
                        localContext.ClearEnabledTypes();
                        localContext.EnableObjectType(mgnUdsObjectTypes.mgnudtWaypoint);
                        localContext.EnableObjectType(mgnUdsObjectTypes.mgnudtGeoCache);                
                    }
                    switch (curObj.Type)
                    {
                        // Copying waypoint
                        case UserDataType.Waypoint:
                            mgnCUdsWayPoint newWpt = (mgnCUdsWayPoint)curObj.udsObject;
                            if (wptMan != null)
                            {
                                wptMan.ImportWaypointFromVP(newWpt);
                            }
                            needToPost = true;
                            break;
                        // Copying geocache
                        case UserDataType.Geocache:
                            // Copying geocache
                            localContext.ExportGeoCache((mgnCUdsGeoCache)curObj.udsObject);
                            needToPost = true;
                            break;
                    }
                    objectsQtyCopiedToCompass++;
                    objectsWeightCopiedToCompass += curObj.Weight;
                }
                // Finish export from the last geocache file
                if (curGcFile != "")
                {
                    localContext.EndExport();
                    exportedFilesList.Add(curGcFile);
                }
                //copying of waypoint was finished
                if (wptMan != null)
                {
                    wptMan.SaveTempUDSToCompassAndRelease(dstWptFilePath, isSynchronization);
                }
                if (isSynchronization)
                {
                    // After the waypoint file is rewritten, media bindings from the unit's list
                    // are reapplied to it.
                    mediaSyncMan.RestoreMediaBindingsOnCompass(remoteObjects, dstWptFilePath);
                }
                // Copy media to compass
                if (!abort)
                {
                    // The media copy adds to the same counters, and its return value replaces
                    // result.
                    result = mediaSyncMan.CopyMediaToCompass(localObjectsToSync, ref objectsQtyCopiedToCompass, ref objectsWeightCopiedToCompass);
                }
                if (result != SynchResult.OK)
                {
                    if (mediaSyncMan.ErrorMessage != "")
                    {
                        errMessage = mediaSyncMan.ErrorMessage;
                    }
                    return false;
                }

                // Post-processing runs only when at least one waypoint or geocache was handled.
                // exportedFilesList holds only geocache GPX files.
                if (!abort && needToPost)
                {
                    PostProcessGPXOnUnit(exportedFilesList);
                }
            }
            catch (mgnUdsException)
            {
                result = SynchResult.UnknownError;
                return false;
            }
            catch
            {
                result = SynchResult.UnknownError;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Imports the selected unit objects into the local context file by file, filtered by
        /// OnUdsContextNotify. Media bindings are saved before and restored after. Returns false on
        /// failure.
        /// </summary>
        private bool CopyObjectsToVP()
        {
            bool returnResult = true;
            objectsQtyCopiedToVP = 0;
            objectsWeightCopiedToVP = 0;

            cachesIDCopiedToVP.Clear();

            // Keep media bindings in current local UDS unchanged, especially for geocaches
            KeepLocalMedia();

            localContext.ClearEnabledTypes();
            // Setup UDS notification handler to manage active values in UDS import.
            localContext.OnNotify += new mgnUdsContext.UDSNotificationHandler(OnUdsContextNotify);

            // Need to edit files consequentially and independently in local UDS,
            // so we sort UDS geocaches to import by files, 
            // and then import the geocaches file by file
            Dictionary<string, GPXObjectsList> filesUDSObjects = GetUDSObjectsSortedByFiles(remoteObjectsToSync);
            try
            {
                foreach (KeyValuePair<string, GPXObjectsList> pairFileObjs in filesUDSObjects)
                {
                    if (abort)
                    {
                        break; // Need to terminate this loop (!)
                    }
                    // This must be set before ImportGpx, because OnUdsContextNotify reads it to
                    // decide which objects of this file to keep.
                    curObjectsSubsetToSync = pairFileObjs.Value;
                    localContext.ImportGpx(pairFileObjs.Key, 64u);
                }
            }
            catch (mgnUdsException ex)
            {
                // Status 0 counts as success. The other listed status reports Aborted but leaves
                // returnResult true, so in Direction.Both the compass step still follows unless
                // abort is set.
                switch (ex.GetStatus())
                {
                    case 0: // No problems e.g. all files have been imported successfully 
                        break;
                    case -65573:
                        result = SynchResult.Aborted;
                        break;
                    default:
                        result = SynchResult.UnknownError;
                        returnResult = false;
                        break;
                }
            }
            catch
            {
                result = SynchResult.UnknownError;
                returnResult = false;
            }

            // Remove notification handler
            localContext.OnNotify -= new mgnUdsContext.UDSNotificationHandler(OnUdsContextNotify);

            // Copy media to VP
            if (returnResult && !abort)
            {
                result = mediaSyncMan.CopyMediaToVP(remoteObjectsToSync, ref objectsQtyCopiedToVP, ref objectsWeightCopiedToVP);
                returnResult = result == SynchResult.OK ? true : false;
            }

            // Restore media bindings in current local UDS unchanged, especially for geocaches
            RestoreLocalMedia();

            return returnResult;
        }

        /// <summary>
        /// Groups entries by GPX file name, leaving out Multimedia, which the media copy handles.
        /// Each group is sorted ByName, the comparison the notify handler searches with.
        /// </summary>
        private Dictionary<string, GPXObjectsList> GetUDSObjectsSortedByFiles(GPXObjectsList objs)
        {
            Dictionary<string, GPXObjectsList> retDictionary = new Dictionary<string,GPXObjectsList>();
            
            // Sorting UDS objects by uniqueName
            foreach (GPXObjectInfo objInfo in objs.Items)
            {
                if (objInfo.Type != UserDataType.Media)
                {
                    if (retDictionary.ContainsKey(objInfo.udsObject.gpxFileName))
                    {
                        retDictionary[objInfo.udsObject.gpxFileName].Add(objInfo);
                    }
                    else
                    {
                        GPXObjectsList newList = new GPXObjectsList();
                        newList.Add(objInfo);
                        retDictionary.Add(objInfo.udsObject.gpxFileName, newList);
                    }
                }
            }

            // Sort all keys
            foreach (KeyValuePair<string, GPXObjectsList> pairFileObjs in retDictionary)
            {
                pairFileObjs.Value.Sort(GPXObjectsList.CmpType.ByName);
            }
           
            return retDictionary;
        }

        /// <summary>
        /// Copies images referenced in each exported geocache GPX into Multimedia\Geocaches\ on the
        /// unit. A non-zero result sets PostProcessingError, but CopyObjectsToCompass still returns
        /// true.
        /// </summary>
        private void PostProcessGPXOnUnit(List<string> gpxFiles)
        {
            status = CompassSyncStatus.PostProcessingStarted;

            string dirToCopyCaches = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Multimedia) + "\\Geocaches\\";

            // Check if path \\Geocaches exists on the unit
            if (!Directory.Exists(dirToCopyCaches))
            {
                Directory.CreateDirectory(dirToCopyCaches);
            }

            foreach (string gpxFile in gpxFiles)
            {
                if (abort)
                {
                    break; // Need to terminate this loop (!)
                }
                gpxProcessor.CopyImages(gpxFile, dirToCopyCaches, false, "");
            }

            if (gpxProcessor.GetCopyingImagesResult() != 0)
            {
                result = SynchResult.PostProcessingError;
            }

            status = CompassSyncStatus.PostProcessingFinished;
        }

        /// <summary>
        /// Records only media whose file exists, tied to the first owner found in the order
        /// geocache, waypoint, route, track. Geocaches are keyed by their waypoint's name.
        /// </summary>
        private void KeepLocalMedia()
        {
            mediaToRestoreList.Clear();
            foreach (mgnCUdsMultiMedia curMM in localContext.MultiMedia())
            {
                if (File.Exists(curMM.Name))
                {
                    ObjectMediaInfo mediaInfo = new ObjectMediaInfo();
                    if (curMM.GeoCache != null && !curMM.GeoCache.IsNull())
                    {
                        mediaInfo.objectType = UserDataType.Geocache;
                        mediaInfo.uniqObjName = curMM.GeoCache.WayPoint.Name;
                        mediaInfo.mediaName = curMM.Name;
                        mediaToRestoreList.Add(mediaInfo);
                    }
                    else if (curMM.WayPoint != null && !curMM.WayPoint.IsNull())
                    {
                        mediaInfo.objectType = UserDataType.Waypoint;
                        mediaInfo.uniqObjName = curMM.WayPoint.Name;
                        mediaInfo.mediaName = curMM.Name;
                        mediaToRestoreList.Add(mediaInfo);
                    }
                    else if (curMM.Route != null && !curMM.Route.IsNull())
                    {
                        mediaInfo.objectType = UserDataType.Route;
                        mediaInfo.uniqObjName = curMM.Route.Name;
                        mediaInfo.mediaName = curMM.Name;
                        mediaToRestoreList.Add(mediaInfo);
                    }
                    else if (curMM.Track != null && !curMM.Track.IsNull())
                    {
                        mediaInfo.objectType = UserDataType.Track;
                        mediaInfo.uniqObjName = curMM.Track.Name;
                        mediaInfo.mediaName = curMM.Name;
                        mediaToRestoreList.Add(mediaInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Owners no longer found after the import are skipped. AddMultimediaIfNotExist keeps media
        /// that survived the import from being bound twice.
        /// </summary>
        private void RestoreLocalMedia()
        {
            foreach (ObjectMediaInfo curMediaInfo in mediaToRestoreList)
            {
                MultimediaHolder mediaHolder = null;
                switch (curMediaInfo.objectType)
                {
                    case UserDataType.Waypoint:
                        mgnCUdsWayPoint wpt = UDSAccess.GetWaypointByName(localContext, curMediaInfo.uniqObjName, true);
                        if (wpt != null)
                        {
                            mediaHolder = new MultimediaHolder(localContext, true, wpt);
                        }
                        break;
                    case UserDataType.Geocache:
                        // The stored value is the geocache's waypoint name, passed here as the
                        // cache ID.
                        mgnCUdsGeoCache gc = UDSAccess.GetGeocacheByCacheID(localContext, curMediaInfo.uniqObjName);
                        if (gc != null)
                        {
                            mediaHolder = new MultimediaHolder(localContext, true, gc, true);
                        }
                        break;
                    case UserDataType.Route:
                        mgnCUdsRoute route = UDSAccess.GetRouteByName(localContext, curMediaInfo.uniqObjName);
                        if (route != null)
                        {
                            mediaHolder = new MultimediaHolder(localContext, true, route);
                        }
                        break;
                    case UserDataType.Track:
                        mgnCUdsTrack track = UDSAccess.GetTrackByName(localContext, curMediaInfo.uniqObjName);
                        if (track != null)
                        {
                            mediaHolder = new MultimediaHolder(localContext, true, track);
                        }
                        break;
                }
                if (mediaHolder != null)
                {
                    mediaHolder.AddMultimediaIfNotExist(curMediaInfo.mediaName, MediaUtils.GetMimeType(Path.GetExtension(curMediaInfo.mediaName)));
                }
            }
        }

        #endregion

        #region import notification handler

        /// <summary>
        /// Import filter. Once abort is set, every notification answers txtAbortProcessing so the
        /// import stops.
        /// </summary>
        private mgnHandlerResponse OnUdsContextNotify(object context, mgnUdsNotification nc, mgnUdsObjectBaseRoot source)
        {

            if (abort)
            {
                return mgnHandlerResponse.txtAbortProcessing;
            }

            UserObjectHolder objHolder = new UserObjectHolder(source);

            switch (nc)
            {
                // Any object that matches none of the branches below is answered with
                // txtSkipObject. Routes and tracks go ahead only when a local object of the same
                // name exists and has been deleted first.
                case mgnUdsNotification.mgnudnBeforeInsert:
                    {
                        // Correct object name of existing objects before update, to avoid adding of ObjectGUID to object name.

                        mgnHandlerResponse ret = mgnHandlerResponse.txtSkipObject;
                        string srcObjName = objHolder.Name;
                        switch (objHolder.Type)
                        {
                            case UserDataType.Waypoint:
                                {
                                    mgnCUdsWayPoint wp = UDSAccess.GetWaypointByName(localContext, srcObjName, false);
                                    // Replace only temporary waypoints to avoid geocache destroing(bug #796)
                                    if (wp != null
                                        && (!wp.GeoCache().MoveNext() || !((string)wp.Name).ToLower().StartsWith("gc")))
                                    {
                                        wp.Delete();
                                        // This line forces UDS to change the exisiting name
                                        // Probably updates in UDS are performed by name, but not by pointer to UDS object
                                        objHolder.Waypoint.Name = srcObjName;
                                        ret = mgnHandlerResponse.txtObjectOK;
                                    }
                                }
                                break;
                            case UserDataType.Route:
                                {
                                    mgnCUdsRoute rt = UDSAccess.GetRouteByName(localContext, srcObjName);
                                    if (rt != null)
                                    {
                                        rt.Delete();
                                        // This line forces UDS to change the exisiting name
                                        // Probably updates in UDS are performed by name, but not by pointer to UDS object
                                        objHolder.Route.Name = srcObjName;
                                        ret = mgnHandlerResponse.txtObjectOK;
                                    }
                                }
                                break;
                            case UserDataType.Track:
                                {
                                    mgnCUdsTrack tr = UDSAccess.GetTrackByName(localContext, srcObjName);
                                    if (tr != null)
                                    {
                                        tr.Delete();
                                        // This line forces UDS to change the exisiting name
                                        // Probably updates in UDS are performed by name, but not by pointer to UDS object
                                        objHolder.Track.Name = srcObjName;
                                        ret = mgnHandlerResponse.txtObjectOK;
                                    }
                                }
                                break;
                            case UserDataType.Geocache:
                                {
                                    // Generate an empty CacheID for unknown geocache to add uniqurness (bug #850 in bugzilla)
                                    if (objHolder.Geocache.WayPoint.GetOID() != 0)
                                    {
                                        objHolder.Geocache.CacheID = UDSAccess.GetDefaultGeocacheIDInt(localContext);
                                        ret = mgnHandlerResponse.txtObjectOK;
                                    }
                                }
                                break;
                        }
                        return ret; // No matter what object is processing
                    }
                case mgnUdsNotification.mgnudnAfterInsert:
                    // Uninitialized objects are accepted without the subset check and without
                    // being counted.
                    if (!objHolder.Initialized) // We can meet an uninitialized objects for not parced geocache fields
                    {
                        return mgnHandlerResponse.txtObjectOK;
                    }
                    GPXObjectInfo expObjectInfo = new GPXObjectInfo();
                    // Do an additional check for synchronization
                    bool isWaypointAsNotReferencedGeocache = false;
                    bool isWaypoint = false;
                    // A waypoint with an attached geocache goes through the geocache membership
                    // check. One without a geocache is treated as a plain waypoint.
                    if (objHolder.Type == UserDataType.Waypoint)
                    {
                        if (objHolder.Waypoint.GeoCache().MoveNext())
                        {
                            // This is a geocache or a waypoint associated with geocache
                            // This kind will be checked latter
                            isWaypointAsNotReferencedGeocache = true;
                        }
                        else
                        {
                            // This is a waypoint w/o geocache
                            isWaypoint = true;
                        }
                    }
                    // Check if the current object is presented in list of objects
                    if (isWaypointAsNotReferencedGeocache)
                    {
                        bool isGeocacheInFile = false;
                        foreach (mgnCUdsGeoCache curGc in objHolder.Waypoint.GeoCache())
                        {
                            expObjectInfo.udsObject = new GPXObjectInfo.GPXUserObjectInfo();
                            expObjectInfo.udsObject.name = curGc.CacheName; // Geocaches are not renamed by importer
                            expObjectInfo.udsObject.type = UserDataType.Geocache;
                            // A geocache is kept only if an entry in this file's subset has the
                            // same name and also a uniqID equal to the cache's waypoint name. A
                            // matching name alone is not enough.
                            List<int> foundInd = curObjectsSubsetToSync.FindAll(expObjectInfo, GPXObjectsList.CmpType.ByName);
                            foreach (int ind in foundInd)
                            {
                                if (curObjectsSubsetToSync.Items[ind].udsObject.uniqID == curGc.WayPoint.Name)
                                {
                                    isGeocacheInFile = true;
                                    break;
                                }
                            }
                            if (isGeocacheInFile)
                            {
                                break;
                            }
                        }
                        if (!isGeocacheInFile)
                        {
                            // This file should be ignored
                            return mgnHandlerResponse.txtSkipObject;
                        }

                        // MapSend works correctly only with non-empty Waypoint.Name

                        if (objHolder.Waypoint.Name == "" || objHolder.Waypoint.Name == "0")
                        {
                            objHolder.Waypoint.Name = UDSAccess.GetDefaultGeocacheID(localContext);
                        }

                        // Geocaches are recorded here by waypoint name but are not added to the VP
                        // counters. Only plain waypoints and other non-geocache objects increase
                        // them below.
                        cachesIDCopiedToVP.Add(objHolder.Waypoint.Name);
                    }
                    else
                    {
                        expObjectInfo.udsObject = new GPXObjectInfo.GPXUserObjectInfo();
                        if (isWaypoint)
                        {
                            // Preprocess waypoint - before adding to dictionary
                            // check possible duplictate waypoints (stored as geocaches on unit before)

                            // Find and destroy low precise waypoint with the same coordinates in our local UDS
                            mgnCUdsWayPoint sameWpt = UDSAccess.GetWaypointByName(localContext, objHolder.Name, false);
                            // Both coordinates must differ by less than 0.0001 degrees, about 11 m
                            // of latitude, for the local twin to be deleted before the imported
                            // waypoint is kept.
                            if (sameWpt != null 
                                && (Math.Abs(sameWpt.GeoPoint.Latitude - objHolder.Waypoint.GeoPoint.Latitude) < 0.0001
                                    && Math.Abs(sameWpt.GeoPoint.Longitude - objHolder.Waypoint.GeoPoint.Longitude) < 0.0001))
                            {
                                sameWpt.Delete();
                            }

                            // Append coordinates to the waypoint's name
                            expObjectInfo.udsObject.name = UDSAccess.AddCoordsToWaypointName(objHolder.Waypoint);
                        }
                        else
                        {
                            expObjectInfo.udsObject.name = objHolder.Name;
                        }
                        expObjectInfo.udsObject.type = objHolder.Type;
                        List<int> foundInd = curObjectsSubsetToSync.FindAll(expObjectInfo, GPXObjectsList.CmpType.ByName);
                        if (foundInd.Count == 0)
                        {
                            return mgnHandlerResponse.txtSkipObject;
                        }
                        
                        if (isWaypoint)
                        {
                            CorrectWaypointBeforeWriteToLocalUDS(objHolder.Waypoint);
                        }
                        objectsQtyCopiedToVP++;
                        objectsWeightCopiedToVP += expObjectInfo.Weight;
                    }
                    // We don't need to specifiy source file name because we overwrite existing temporary geocache GPX file

                    // Correcting fields depending on their type
                    IconsTypes.CorrectObjectFields(objHolder, false);
                    break;
            }
            return mgnHandlerResponse.txtObjectOK;
        }

        /// <summary>
        /// Copies Description into Comment only when Comment is null or empty, then appends
        /// coordinates to the name.
        /// </summary>
        private void CorrectWaypointBeforeWriteToLocalUDS(mgnCUdsWayPoint wpt)
        {
            mgnUdsField<string> descr = wpt.Description;

            if (!descr.IsNull()) // If description is not null
            {
                if (wpt.Comment.IsNull() || (string)wpt.Comment == "")
                {
                    wpt.Comment = wpt.Description;
                }
            }

            wpt.Name = UDSAccess.AddCoordsToWaypointName(wpt);
        }

        #endregion
    }
}
