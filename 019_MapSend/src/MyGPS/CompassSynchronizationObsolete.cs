/*
 * Moves waypoints, geocaches and media between VP and a connected Compass device, in one direction
 * or both, on background threads. Initialize lists the objects on both sides into LocalObjectsList
 * and RemoteObjectsList. The caller then picks subsets and passes them to Synchronize, which
 * imports Compass GPX files into VP and/or exports VP objects as GPX files on the device, then
 * copies media and post-processes images. The caller polls CurrentStatus, GetCurrentStatistics and
 * the post-processing getters for progress. Abort sets a flag that the worker loops check between
 * items, and Release disposes the enumerated local objects.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using mgnUds;
using MapSend.Communication;
using MapSend.Utils;
using MapEngine;
using UserObjectsBase;
using MapSend.Multimedia;


namespace MapSend.MyGPS
{
    public class CompassSynchronizationObsolete
    {
        /// <summary>
        /// Chosen in the constructor; it selects which copy steps SyncThreadHandler runs.
        /// </summary>
        public enum Direction
        {
            Both,
            ToCompass,
            ToVP
        }
       
        /// <summary>
        /// Set by the worker threads, by Abort, and by the media manager's copy results; read
        /// through Result once status reports the end.
        /// </summary>
        public enum SynchResult
        {
            OK,
            Aborted,
            NotEnoughSpace,
            PostProcessingError,
            UnknownError
        }
       
        CompassSyncStatus status;             // Synchronization status
        string errMessage = "";               // Error message
        bool syncMedia = true;                // Synchronize multimedia?

        List<string> cachesIDCopiedToVP = new List<string>();   // List of geocaches ID copied to VP
        
        SynchResult result;
        /// <summary>
        /// The constructor hands this same instance to mediaSyncMan, so Abort stops the work it is
        /// running for either of them.
        /// </summary>
        CompassUserDataManagerObsolete compassDataMan = new CompassUserDataManagerObsolete();
        mgnCUdsGpxExchange localContext = null;

        GPXProcessingWrapper gpxProcessor = new GPXProcessingWrapper();
        UserObjectsManager userObjectsManager;
        Direction direction;
        /// <summary>
        /// Media/Object synchronization manager
        /// </summary>
        CompassSyncMediaObsolete mediaSyncMan;
        
        /// <summary>
        /// List of all objects in VP
        /// </summary>
        UserObjectsList localObjects;
        
        /// <summary>
        /// List of all objects in Compass
        /// </summary>
        GPXObjectsList remoteObjects;
        
        /// <summary>
        /// Subset of objects to synchronize that comes from VP
        /// </summary>
        UserObjectsList localObjectsToSync;

        /// <summary>
        /// Subset of position points to synchronize that comes from Compass
        /// </summary>
        GPXObjectsList remoteObjectsToSync;

        /// <summary>
        /// Reassigned to each per-file group just before that file is imported in CopyObjectsToVP.
        /// </summary>
        GPXObjectsList curObjectsSubsetToSync;

        /// <summary>
        /// Progress counters that the worker thread updates while copying and GetCurrentStatistics
        /// reads; each is reset to zero at the start of its copy direction.
        /// </summary>
        int objectsQtyCopiedToVP;
        int objectsWeightCopiedToVP;

        int objectsQtyCopiedToCompass;
        int objectsWeightCopiedToCompass;

        /// <summary>
        /// Written by Abort on the caller's thread and polled by the worker threads between items
        /// and phases; no method here sets it back to false.
        /// </summary>
        bool abort;

      
        /// <summary>
        /// contains list of media attachments per object in VP. In
        /// sync process Compass deletes all existing media attachment 
        /// information. But it doesn't delete real attachments. This 
        /// object memorizes current binding between objects and 
        /// attachments. Then after sync process these bindings can be 
        /// restored.
        /// </summary>
        List<ObjectMediaInfo> mediaToRestoreList = new List<ObjectMediaInfo>();

        #region class ObjectMediaInfo

        /// <summary>
        /// Records one media binding by owner type, the owner's name and the media file path. Names
        /// are used rather than object references so that the owner can be looked up again after
        /// the import has rewritten the store.
        /// </summary>
        class ObjectMediaInfo
        {
            public UserDataType objectType;
            public string uniqObjName;
            public string mediaName;
        }

        #endregion class ObjectMediaInfo
       

        public CompassSynchronizationObsolete(MapSendContext mapsendContext, Direction dir)
        {
            localContext = null;
            userObjectsManager = mapsendContext.UserObjectsManager;
            // The media manager shares compassDataMan, so both work against the same device
            // session.
            mediaSyncMan = new CompassSyncMediaObsolete(mapsendContext, compassDataMan);
            direction = dir;
        }

        #region Properties

        /// <summary>
        /// Returns current synchronization status
        /// </summary>
        public CompassSyncStatus CurrentStatus
        {
            get
            {
                // The worker threads update this field without locking; callers are expected to
                // poll it until it reaches a Finished state.
                return status;
            }
        }
        /// <summary>
        /// Returns local objects in VP. The refreshment of the list is 
        /// performed only once in the initialization thread. 
        /// </summary>
        public UserObjectsList LocalObjectsList
        {
            get
            {
                return localObjects;
            }
        }
        /// <summary>
        /// Returns local objects in Compass. The refreshment of the list  
        /// is performed only once in the initialization thread. 
        /// </summary>
        public GPXObjectsList RemoteObjectsList
        {
            get
            {
                return remoteObjects;
            }
        }
        /// <summary>
        /// Returns synchronization result. Make sense to use only when status is Finished
        /// </summary>
        public SynchResult Result
        {
            get
            {
                return result;
            }
        }
        /// <summary>
        /// Returns error message. Make sense to be used only if Result is 
        /// PostProcessingError
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return errMessage;
            }
        }
        /// <summary>
        /// Returns geocaches ID copied to VP.
        /// </summary>
        public List<string> CopiedToVPGeocachesID
        {
            get
            {
                return cachesIDCopiedToVP;
            }
        }
        #endregion

        #region External methods

        /// <summary>
        /// Abort synchronization process
        /// </summary>
        public void Abort()
        {
            // Only a flag is set here; the worker threads notice it at their next check, so work
            // on the current item may still finish.
            abort = true;
            result = SynchResult.Aborted;

            // Ongoing image post-processing and device transfers are told to stop directly,
            // because they do not poll the flag.
            gpxProcessor.StopCurrentProcess();
            compassDataMan.Abort();
        }

        /// <summary>
        /// Releases enumerated local objects. Use this method after synchronization finish.
        /// </summary>
        public void Release()
        {
            if (localObjects != null)
            {
                // Called by the worker threads themselves when an abort happened; otherwise the
                // caller must call it after the work ends.
                localObjects.DisposeObjects();
            }
        }


        /// <summary>
        /// Initializes synchronization. First it assembles two lists of objects, 
        /// the former is in VP, the later is in Compass. Use properties LocalObjectsList 
        /// and RemoteObjectsList to retrieve the lists.
        /// </summary>
        /// <returns></returns>
        public bool Initialize()
        {
            // Enumeration accepts only the Compass model, while Synchronize also accepts Touch.
            if (CurrentDevice.Device == null || CurrentDevice.Device.Model != DeviceProtocol.DeviceModel.Compass)
            {
                return false;
            }

            result = SynchResult.OK;
            status = CompassSyncStatus.InitStarted;
            Thread thr = new Thread(InitializationThreadHandler);
            // The worker inherits the caller's UI culture so that messages created on it are
            // localized the same way.
            thr.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            thr.Start();
            return true;

        }

        /// <summary>
        /// Synchronize objects
        /// </summary>
        /// <param name="toCompass">Object to copy to compass</param>
        /// <param name="toVP">Object to copy to VP</param>
        /// <returns></returns>
        public bool Synchronize(UserObjectsList toCompass, GPXObjectsList toVP)
        {
            // Returns false without starting a thread when no device is connected or the model is
            // neither Compass nor Touch.
            if (CurrentDevice.Device == null || 
                (CurrentDevice.Device.Model != DeviceProtocol.DeviceModel.Compass && CurrentDevice.Device.Model != DeviceProtocol.DeviceModel.Touch))
            {
                return false;
            }

            // Stored in fields because the thread entry point takes no arguments; the lists must
            // stay unchanged until status reports SyncFinished.
            localObjectsToSync = toCompass;
            remoteObjectsToSync = toVP;
            
            result = SynchResult.OK;
            status = CompassSyncStatus.SyncStarted;
            Thread thr = new Thread(SyncThreadHandler);
            thr.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            thr.Start();
            return true;
        }

        public void GetCurrentStatistics(out int qtyCopiedToVP, out int weightCopiedToVP, 
                                   out int qtyCopiedToCompass, out int weightCopiedToCompass)
        {
            // These are plain reads of values that the worker thread is still changing, so a
            // snapshot taken during a copy can mix old and new counts.
            qtyCopiedToVP        = objectsQtyCopiedToVP;
            weightCopiedToVP     = objectsWeightCopiedToVP;
            qtyCopiedToCompass   = objectsQtyCopiedToCompass;
            weightCopiedToCompass= objectsWeightCopiedToCompass;
        }

        /// <summary>
        /// Last performed image copying result
        /// </summary>
        /// <returns></returns>
        public ECopyingImagesResult GPXPostProcessingResult
        {
            get
            {
                return gpxProcessor.GetCopyingImagesResult();
            }
        }

        /// <summary>
        /// Current image copying state
        /// </summary>
        /// <param name="state"></param>
        /// <param name="totalImagesQty"></param>
        /// <param name="downloadedImagesQty"></param>
        public void GetGPXPostProcessingState(
            out ECopyingImagesState state, out int totalImagesQty, out int downloadedImagesQty)
        {
            state              =gpxProcessor.GetCopyingImagesState();
            totalImagesQty     =gpxProcessor.GetQtyOfImagesToLoad();
            downloadedImagesQty=gpxProcessor.GetCurLoadedImagesQty();
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Thread for data query
        /// </summary>
        void InitializationThreadHandler()
        {
            EnumerateAllObjects();
            
            // InitFinished is set even when enumeration stopped early, so callers must check
            // Result or whether the lists are null.
            status = CompassSyncStatus.InitFinished;
            
            if (abort)
            {
                Release();
            }
        }

        /// <summary>
        /// Enumerates all objects in VP and Compass performing it in one thread
        /// </summary>
        private void EnumerateAllObjects()
        {
            // Both lists start as null, so a side skipped because of an abort, or not reached
            // after an earlier failure, stays null for callers.
            localObjects = null;
            remoteObjects = null;
            
            if (!abort)                                 // enumerate local objects
            {
                localObjects = new UserObjectsList();

                // EnumerateLocalObjects returns false only when aborted; the remote side is then
                // left null.
                if (!EnumerateLocalObjects(localContext, ref localObjects))
                {
                    return;
                }
                if (syncMedia)
                {
                    EnumerateLocalMedia(ref localObjects);
                }
                // The list is sorted after the media files have been added, so objects and media
                // end up in one ordered list.
                localObjects.Sort();
            }
            
            if (!abort)                                 // enumerate remote objects
            {
                remoteObjects = new GPXObjectsList();

                // If the device enumeration reports an error, media are not enumerated and
                // remoteObjects keeps whatever was added before the failure.
                if (compassDataMan.EnumerateRemoteObjects(ref remoteObjects, true, true) != ECompassError.Ok)
                {
                    return;
                }
                
                if (syncMedia)
                {
                    compassDataMan.EnumerateRemoteMedia(ref remoteObjects);
                }
            }
        }

        /// <summary>
        /// Enumerate objects in VP
        /// </summary>
        /// <param name="srcContext">Source UDS context</param>
        /// <param name="objectsList">Output collection</param>
        /// <returns></returns>
        private bool EnumerateLocalObjects(mgnUdsContext srcContext, ref UserObjectsList objectsList)
        {
            using (mgnCUdsWayPointList wpList = srcContext.WayPoint())
            {
                // A waypoint that has a linked geocache is disposed instead of added, because that
                // geocache is added on its own in the second loop.
                foreach (mgnCUdsWayPoint wp in wpList)
                {
                    using (mgnCUdsGeoCacheList geoList = wp.GeoCache())
                    {
                        if (!geoList.MoveNext())
                        { //< Do not add waypoints linked with geocaches
                            objectsList.Add(wp);
                        }
                        else
                        {
                            wp.Dispose();
                        }
                    }
                    if (abort)
                    {
                        break;
                    }
                }
            }
            if (abort)
            {
                return false;
            }

            using (mgnCUdsGeoCacheList geoList = srcContext.GeoCache())
            {
                foreach (mgnCUdsGeoCache geo in geoList)
                {
                    objectsList.Add(geo);

                    if (abort)
                    {
                        break;
                    }
                }
            }
            if (abort)
            {
                return false;
            }

            // Reached only when abort was false at the previous check, so this repeats that test
            // in case Abort ran in between.
            return !abort;
        }

        /// <summary>
        /// Enumerate media files in VP
        /// </summary>
        /// <param name="objectsList">Output collection</param>
        private void EnumerateLocalMedia(ref UserObjectsList objectsList)
        {
            List<string> files = null;

            try
            {
                // If the Image folder is missing or cannot be read, the catch below returns with
                // no media added; the Attach folder is optional and is searched only when it
                // exists.
                files = new List<string>(Directory.GetFiles(UserProfile.CurrentProfile.MediaFolder + "Image\\", "*.*", 
                                                                                                    SearchOption.AllDirectories));
                if (Directory.Exists(Application.StartupPath + "\\Attach\\"))
                {
                    files.AddRange(Directory.GetFiles(Application.StartupPath + "\\Attach\\", "*.*", SearchOption.AllDirectories));
                }
            }
            catch
            {
                return;
            }
            foreach (string file in files)
            {
                // Files are filtered by extension only; any extension that MediaUtils maps to a
                // known media type is added together with its size in bytes.
                if (MediaUtils.GetMediaTypeByExt(Path.GetExtension(file)) != MediaType.Unknown)
                {
                    objectsList.Add(file, Common.GetFileSize(file)); 
                }
            }
        }

        #endregion Initialization

        #region Synchronization
        /// <summary>
        /// Generates file name from existing import_<date>_<num>.gpx
        /// </summary>
        /// <param name="dir">Folder where the file will be copied</param>
        /// <returns></returns>
        private string DefineFileName(string dir)
        {
            // The name is built from the year, month, day, hour, minute and second as unpadded
            // integers, so different times can yield the same digits.
            string fn = dir.TrimEnd(new char[] { '\\' }) + "\\Import_" + 
                                                        DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + 
                                                        DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + 
                                                        DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
            int num = 0;

            // While a .gpx file with this name exists, the digits of num are appended and the name
            // is checked again.
            while (File.Exists(fn + ".gpx"))
            {
                fn += num.ToString();
            }
            return fn + ".gpx";
        }

        /// <summary>
        /// Thread for synchronization
        /// </summary>
        void SyncThreadHandler()
        {
            status = CompassSyncStatus.SyncStarted;

            

            // In Both mode, VP receives the Compass objects first, and the export to the device
            // runs only if that import succeeded and no abort was requested.
            switch (direction)
            {
                case Direction.Both: 
                    if (!abort && CopyObjectsToVP())
                    {
                        CopyObjectsToCompass(true);
                    }
                    break;

                case Direction.ToCompass: 
                        CopyObjectsToCompass(false); 
                    break;

                case Direction.ToVP: 
                        CopyObjectsToVP(); 
                    break;
            }
            
            // SyncFinished is set on every path, whether the copy succeeded, failed or was
            // aborted; Result tells which.
            status = CompassSyncStatus.SyncFinished;
            
            if (abort)
            {
                Release();
            }
        }

        /// <summary>
        /// Copies objects to the unit and performs gpx processing if something 
        /// has been copied
        /// </summary>
        /// <param name="isSynchronization">True for two-way synchronization</param>
        /// <returns>True if no error, false otherwise</returns>
        private bool CopyObjectsToCompass(bool isSynchronization)
        {
            // The counters are reset here, so in Both mode the VP counters from the first step are
            // kept and only the Compass ones restart.
            objectsQtyCopiedToCompass = 0;
            objectsWeightCopiedToCompass = 0;
            bool isGeocacheCopied = false;

            // Sorting groups the items by type, so that the GPX export below switches destination
            // files as few times as possible.
            localObjectsToSync.Sort();

            string newWayPointsFileName = "newwaypoints.gpx";
            string ver;
            int verA, verB;
            try
            {
                // The version is split at the first dot: "1.0" gives verA 1 and verB 0, and only
                // that version uses VPWaypoints.gpx. A version without a dot makes Substring
                // throw, and the empty catch keeps the default name.
                ver = GPSInfoReader.GetSoftVersion(CurrentDevice.Device.GUID);
                verA = int.Parse(ver.Substring(0, ver.IndexOf('.')));
                verB = int.Parse(ver.Substring(ver.IndexOf('.') + 1));
                if (verA == 1 && verB == 0)
                {
                    newWayPointsFileName = "VPWaypoints.gpx";
                }
            }
            catch
            {
            }

            // A two-way sync always writes the same fixed file in the Waypoints folder, while a
            // one-way export gets a new time-stamped name.
            string wayDestFileName = isSynchronization ?
                                        CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Waypoints) + "\\" + newWayPointsFileName :
                                        DefineFileName(CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Waypoints));

            string geoDestFileName = DefineFileName(CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Geocaches));

            string curDestFileName = "";
            List<string> destFileList = new List<string>();

            CompassWaypointsImportObsolete ci = null;

            try
            {
                ci = new CompassWaypointsImportObsolete();
                // In sync mode, failing to load the device's existing waypoints drops ci, and
                // waypoints are then not exported at all.
                if (isSynchronization && !ci.LoadWaypointsFromCompass())
                {
                    ci = null;
                }
            }
            catch
            {
                ci = null;
            }
            try
            {
                foreach (UserObjectsList.UserObjectInfo ui in localObjectsToSync.Items)
                {
                    if (abort)
                    {
                        break;
                    }
                    string destFileName = "";
                    
                    switch (ui.Type)
                    {
                        case UserDataType.Geocache:

                            mgnCUdsGeoCache geocache = new mgnCUdsGeoCache();

                            // The geocache is read again from the local context by its OID. If
                            // that fails, the item is still added to the counters and then
                            // skipped.
                            if (!localContext.GetObject(((mgnCUdsGeoCache)ui.udsObject).GetOID(), ref geocache))
                            { // some error with this cache access
                                objectsQtyCopiedToCompass++;
                                objectsWeightCopiedToCompass += ui.Weight;
                                continue;
                            }

                            destFileName = geoDestFileName;
                            break;

                        // Waypoints leave destFileName empty because they are written through ci
                        // rather than through the GPX export.
                        case UserDataType.Waypoint:

                            mgnCUdsWayPoint waypoint = new mgnCUdsWayPoint();

                            if (!localContext.GetObject(((mgnCUdsWayPoint)ui.udsObject).GetOID(), ref waypoint))
                            { // some error with this waypoint access
                                objectsQtyCopiedToCompass++;
                                objectsWeightCopiedToCompass += ui.Weight;
                                continue;
                            }
                            break;

                        // Types other than geocache and waypoint, such as media, are neither
                        // counted nor exported here; media are handled after the loop.
                        default:
                            continue;
                    }
                    // Whenever the destination changes, the previous export is closed and its file
                    // is added to destFileList, which later drives image post-processing. A new
                    // export is then opened with only waypoint and geocache types enabled.
                    if (curDestFileName != destFileName)
                    {
                        if (curDestFileName != "")
                        {
                            localContext.EndExport();
                            destFileList.Add(curDestFileName);
                        }
                        curDestFileName = destFileName;
                        
                        localContext.StartExport(formatType.Gpx, curDestFileName);
                        
                        localContext.ClearEnabledTypes();
                        localContext.EnableObjectType(mgnUdsObjectTypes.CModType_Waypoint);
                        localContext.EnableObjectType(mgnUdsObjectTypes.CModType_Geocache); 
                    }
                    switch (ui.Type)
                    {
                        case UserDataType.Waypoint:

                            mgnCUdsWayPoint cs = (mgnCUdsWayPoint)ui.udsObject;

                            if (ci != null)
                            {
                                ci.ImportWaypointFromVP(cs);
                            }
                            
                            // This flag is set for waypoints as well as geocaches, so
                            // post-processing runs when either kind was handled.
                            isGeocacheCopied = true;
                            break;
                        
                        case UserDataType.Geocache:
                            
                            localContext.ExportGeoCache((mgnCUdsGeoCache)ui.udsObject);
                            
                            isGeocacheCopied = true;
                            break;
                    }
                    objectsQtyCopiedToCompass++;
                    objectsWeightCopiedToCompass += ui.Weight;
                }
                // The last open export is closed after the loop, including after an abort, so
                // every file that was started is ended.
                if (curDestFileName != "")
                {
                    localContext.EndExport();
                    destFileList.Add(curDestFileName);
                }

                if (ci != null)
                {
                    // Waypoints that were collected in ci's temporary store are written to the
                    // device in one step at wayDestFileName.
                    ci.SaveTempUDSToCompassAndRelease(wayDestFileName, isSynchronization);
                }
                
                if (isSynchronization)
                {
                    // In sync mode, the device's media links are rewritten against the waypoint
                    // file that was just saved, using the remote list from enumeration.
                    mediaSyncMan.RestoreMediaBindingsOnCompass(remoteObjects, wayDestFileName);
                }

                if (!abort)                                 // copy multimedia to compass
                {
                    // The media copy adds to the same counters, so the totals cover objects and
                    // media together.
                    result = mediaSyncMan.CopyMediaToCompass(localObjectsToSync, ref objectsQtyCopiedToCompass,
                                                                                    ref objectsWeightCopiedToCompass);
                }
                // When the media copy was skipped because of an abort, result still holds Aborted
                // from Abort, so this returns false.
                if (result != SynchResult.OK)
                {
                    if (mediaSyncMan.ErrorMessage != "") {
                        errMessage = mediaSyncMan.ErrorMessage; 
                    }
                    return false;
                }

                if (!abort)                                 // post processing on compass
                {
                    if (isGeocacheCopied)
                    {
                        PostProcessGPXOnUnit(destFileList);
                    }
                }
            }
            catch (mgnUdsException)
            {
                // Any failure in the export phase is reported only as UnknownError; the exception
                // details are not kept.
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
        /// Copies objects from the unit to local UDS (VP) and media if 
        /// something has been copied
        /// </summary>
        /// <returns>True if no error</returns>
        private bool CopyObjectsToVP()
        {
            bool success = true;

            objectsQtyCopiedToVP = 0;
            objectsWeightCopiedToVP = 0;

            //======== For chatter synchronization
            cachesIDCopiedToVP.Clear();

            // The bindings are saved before the import and restored after it on every path below,
            // including failures, because the import drops the media links but keeps the files.
            KeepLocalMedia();
            localContext.ClearEnabledTypes();
            // The handler only returns Continue; it is attached only while the import runs and is
            // detached again after the try.
            localContext.OnNotify += OnUdsContextNotify;

            // Each source GPX file is imported as a whole, once per file, instead of object by
            // object.
            Dictionary<string, GPXObjectsList> subsetsFromFiles = GetUDSObjectsSortedByFiles(remoteObjectsToSync);

            try
            {
                foreach (KeyValuePair<string, GPXObjectsList> subset in subsetsFromFiles)
                {
                    if (abort)
                    {
                        break;
                    }
                    curObjectsSubsetToSync = subset.Value;
                    localContext.ImportGpx(subset.Key, 64u);
                }
            }
            catch (mgnUdsException ex)
            {
                // An abort status from the store sets Aborted but leaves success true. A non-OK
                // status marks failure, and an OK status carried by the exception is ignored.
                int stat = ex.GetStatus();
                if (stat == (int)mgnUdsError.mgnError_Abort)
                {
                    result = SynchResult.Aborted;
                }
                else if (stat != (int)mgnUdsError.mgnStatus_OK)
                {
                    result = SynchResult.UnknownError;
                    success = false;
                }
            }
            catch
            {
                result = SynchResult.UnknownError;
                success = false;
            }
            localContext.OnNotify -= OnUdsContextNotify;

            // Media are copied only after every object import succeeded, and their result
            // overwrites result.
            if (success && !abort)                                   // copy multimedia to vp
            {
                result = mediaSyncMan.CopyMediaToVP(remoteObjectsToSync, ref objectsQtyCopiedToVP, ref objectsWeightCopiedToVP);
                success = result == SynchResult.OK;
            }

            RestoreLocalMedia();
            
            return success;
        }

        /// <summary>
        /// Returns sub set of waypoints sorted in a dictionary by their origin
        /// </summary>
        /// <param name="objs">Set of all objects</param>
        /// <returns></returns>
        private Dictionary<string, GPXObjectsList> GetUDSObjectsSortedByFiles(GPXObjectsList objs)
        {
            Dictionary<string, GPXObjectsList> res = new Dictionary<string, GPXObjectsList>();
            
            // Media items are skipped because they have no GPX source. For example, A and B from
            // f1.gpx and C from f2.gpx give f1 → [A, B] and f2 → [C], and each group is then
            // sorted by name.
            foreach (GPXObjectInfo i in objs.Items)
            {   if (i.Type == UserDataType.Media)
			    {
				    continue;
			    }
                if (res.ContainsKey(i.udsObject.gpxFileName))
                {
                    res[i.udsObject.gpxFileName].Add(i);
                }
                else
                {
                    GPXObjectsList subset = new GPXObjectsList();
                    subset.Add(i);

                    res.Add(i.udsObject.gpxFileName, subset);
                }
            }

            foreach (KeyValuePair<string, GPXObjectsList> subset in res)
            {
                subset.Value.Sort(GPXObjectsList.CmpType.ByName);
            }
            return res;
        }

        /// <summary>
        /// Copies images referenced by GPX
        /// </summary>
        /// <param name="gpxFiles"></param>
        private void PostProcessGPXOnUnit(List<string> gpxFiles)
        {
            // The status moves to PostProcessingStarted and, after the loop, to
            // PostProcessingFinished, which lets the caller show image-copy progress through
            // GetGPXPostProcessingState.
            status = CompassSyncStatus.PostProcessingStarted;

            // Referenced images go into a Geocaches subfolder of the device's Multimedia folder,
            // which is created if it is missing.
            string mediaPath = CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Multimedia) + "\\Geocaches\\";
            if (!Directory.Exists(mediaPath))
            {
                Directory.CreateDirectory(mediaPath);
            }
            foreach (string gpx in gpxFiles)
            {
                if (abort)
                {
                    break;
                }
                gpxProcessor.CopyImages(gpx, mediaPath, false, "");
            }
            // Only the processor's last reported result is checked, so an earlier file's failure
            // counts only if the processor still reports it.
            if (gpxProcessor.GetCopyingImagesResult() != ECopyingImagesResult.Success)
            {
                result = SynchResult.PostProcessingError; 
            }
            status = CompassSyncStatus.PostProcessingFinished;
        }

        /// <summary>
        /// In sync process Compass deletes all existing media attachment 
        /// information but it doesn't delete real attachments. This method  
        /// memorizes current binding between objects and attachments in 
        /// @mediaToRestoreList@.
        /// Then after sync process these bindings can be restored using the 
        /// method bellow @RestoreLocalMedia@.
        /// </summary>
        private void KeepLocalMedia()
        {
            mediaToRestoreList.Clear();

            foreach (mgnCUdsMultiMedia i in localContext.MultiMedia())
            {
                // Links whose file no longer exists on disk are dropped and will not be restored.
                if (!File.Exists(i.Name))
                {
                    continue;
                }
                ObjectMediaInfo info = new ObjectMediaInfo();

                // The owner is tested in the order geocache, waypoint, route, track, and the first
                // match is recorded. Media with none of these owners are not kept.
                if (i.GeoCache != null && !i.GeoCache.IsNull())
                {
                    info.objectType = UserDataType.Geocache;

                    // A geocache is recorded under the name of its waypoint, and RestoreLocalMedia
                    // looks it up with GetGeocacheByCacheID.
                    info.uniqObjName = i.GeoCache.WayPoint.Name;
                    info.mediaName = i.Name;

                    mediaToRestoreList.Add(info);

                }
                else if (i.WayPoint != null && !i.WayPoint.IsNull())
                {
                    info.objectType = UserDataType.Waypoint;

                    info.uniqObjName = i.WayPoint.Name;
                    info.mediaName = i.Name;

                    mediaToRestoreList.Add(info);
                }
                else if (i.Route != null && !i.Route.IsNull())
                {
                    info.objectType = UserDataType.Route;

                    info.uniqObjName = i.Route.Name;
                    info.mediaName = i.Name;

                    mediaToRestoreList.Add(info);
                }
                else if (i.Track != null && !i.Track.IsNull())
                {
                    info.objectType = UserDataType.Track;

                    info.uniqObjName = i.Track.Name;
                    info.mediaName = i.Name;

                    mediaToRestoreList.Add(info);
                }
            }
        }

        /// <summary>
        /// After reading bindings between their objects and media files in 
        /// @KeepLocalMedia@ re-write this information in UDS.
        /// </summary>
        private void RestoreLocalMedia()
        {
            foreach (ObjectMediaInfo i in mediaToRestoreList)
            {
                MultimediaHolder holder = null;

                switch (i.objectType)
                {
                    case UserDataType.Waypoint:
                        
                        // The owner is found again by name. If the import renamed or removed it,
                        // the lookup returns null and that binding is skipped.
                        Waypoint curWayPoint = UDSAccess.GetWaypointByName(userObjectsManager, i.uniqObjName);
                        
                        if (curWayPoint != null)
                        {
                            holder = new MultimediaHolder(userObjectsManager, true, curWayPoint);
                        }
                        break;

                    case UserDataType.Geocache:

                        Geocache curCache = UDSAccess.GetGeocacheByCacheID(userObjectsManager, i.uniqObjName);

                        if (curCache != null)
                        {
                            holder = new MultimediaHolder(userObjectsManager, true, curCache, true);
                        }
                        break;

                    case UserDataType.Route:

                        Route curRoute = UDSAccess.GetRouteByName(userObjectsManager, i.uniqObjName);

                        if (curRoute != null)
                        {
                            holder = new MultimediaHolder(userObjectsManager, true, curRoute);
                        }
                        break;

                    case UserDataType.Track:

                        Track curTrack = UDSAccess.GetTrackByName(userObjectsManager, i.uniqObjName);

                        if (curTrack != null)
                        {
                            holder = new MultimediaHolder(userObjectsManager, true, curTrack);
                        }
                        break;
                }
                if (holder != null)
                {
                    // AddMultimediaIfNotExist leaves links that the import already recreated
                    // unchanged, so running this again does not duplicate them.
                    holder.AddMultimediaIfNotExist(i.mediaName, MediaUtils.GetMimeType(Path.GetExtension(i.mediaName)));
                }
            }
        }

        #endregion

        #region UDS events and UDS related stuff

        private mgnHandlerResponse OnUdsContextNotify(object context, mgnUdsNotification nc,
                                                        mgnUdsObjectBaseRoot source)
        {

            return mgnHandlerResponse.HResp_Continue; 
        }

        private void CorrectWaypointBeforeWriteToLocalUDS(Waypoint wpt)
        {
            // A description is copied into an empty comment unless it is empty or only a line
            // break; this happens before trimming, so surrounding whitespace is removed below.
            if (wpt.Description != "" && wpt.Description != "\r\n" && wpt.Comment == "")
            {
                wpt.Comment = wpt.Description;
            }
            // The name is replaced by the result of AddCoordsToWaypointName.
            wpt.Name = UDSAccess.AddCoordsToWaypointName(wpt);

            // A line-break-only link name is cleared here, and all four text fields are trimmed
            // after that.
            if (wpt.UrlName == "\r\n")
            {
                wpt.UrlName = "";
            }
            wpt.Comment = wpt.Comment.Trim();
            wpt.Description = wpt.Description.Trim();
            wpt.Url = wpt.Url.Trim();
            wpt.UrlName = wpt.UrlName.Trim();
        }

        #endregion

    }
}
