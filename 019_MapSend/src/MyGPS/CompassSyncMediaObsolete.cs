/*
 * Copies media files between the local store and a device's multimedia folder, then brings GPX
 * attachments into line with the files that exist. Toward the device, CopyMediaToCompass keeps
 * only waypoints and media bound to them. It copies that media into the device's Waypoints folder,
 * re-reads the device objects and deletes files there that no object lists as attached. Toward the
 * local side, CopyMediaToVP copies device media into per-type local folders and attaches each
 * listed file to the matching local waypoint, geocache, route or track. The private steps read the
 * object list, abort flag and error text that the entry methods set or reset first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using MapSend.Multimedia;
using MapSend.Utils;

namespace MapSend.MyGPS
{
    /// <summary>
    /// One instance holds the state of one transfer at a time: the list being synced, the abort
    /// flag and the last error, all reset or replaced by each Copy call.
    /// </summary>
    public class CompassSyncMediaObsolete
    {
        /// <summary>
        /// Both dependencies are kept for the instance's lifetime; context supplies the media
        /// container and user-object manager for local lookups, and compassDataMan re-reads device
        /// objects after copying.
        /// </summary>
        public CompassSyncMediaObsolete(MapSendContext context,
                                        CompassUserDataManagerObsolete compassDataMan)
        {
            this.context = context;
            this.compassDataMan = compassDataMan;
        }

        /// <summary>
        /// Only sets the flag; the copy loops check it before each item and then return Aborted, so
        /// a file copy already running still finishes. Both Copy methods clear the flag on entry,
        /// so an Abort made before a call does not affect that call.
        /// </summary>
        public void Abort()
        {
            abort = true;
        }

        /// <summary>
        /// Holds the text of an IOException raised while copying to the device, stored only when a
        /// current device exists; other failures leave it empty, and each Copy call clears it.
        /// </summary>
        public string ErrorMessage
        {
            get { return errMessage; }
        }

        /// <summary>
        /// Re-adds waypoint media bindings to a freshly written GPX file for files still present in
        /// the device's Waypoints folder. A missing folder returns at once and leaves the file
        /// untouched. The GPX file is loaded and written back once per surviving media file, and
        /// exceptions from loading or writing are not caught here.
        /// </summary>
        public void RestoreMediaBindingsOnCompass(GPXObjectsList oldObjects, string newGpxFile)
        {
            string folder = MapSend.Communication.CurrentDevice.Device.GetSpecialFolderPath(MapSend.Communication.DeviceProtocol.SpecialFolder.Multimedia) + @"\Waypoints\";
            if (!Directory.Exists(folder))
                return;
            foreach (GPXObjectInfo info in oldObjects.Items)
            {
                // Only waypoints get their bindings restored; other types and waypoints without an
                // attachedMedia list are skipped.
                if (info.Type == MapEngine.UserDataType.Waypoint && info.udsObject.attachedMedia != null)
                    foreach (string fileName in info.udsObject.attachedMedia)
                    {
                        // attachedMedia holds bare file names, so the existence check joins each
                        // one to the Waypoints folder path.
                        if (File.Exists(folder + fileName))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(newGpxFile);
                            // The waypoint is found in the new file by the type and name taken
                            // from the old list; the document is written back whatever
                            // AddMediaToUserObj returns.
                            MapSend.Utils.GPXParser.AddMediaToUserObj(doc, info.Type, info.Name, fileName, false, null, true);
                            MapSend.Utils.GPXParser.SafeWriteXML(doc, newGpxFile);
                        }
                    }
            }
        }

        /// <summary>
        /// Sends media to the device in three steps, each run only if the previous one returned OK:
        /// choose media bound to listed waypoints, copy the files, then delete device files no
        /// longer referenced. The ref counters are added to, not reset, and media skipped as
        /// unbound in the first step is counted as well.
        /// </summary>
        public CompassSynchronizationObsolete.SynchResult CopyMediaToCompass(UserObjectsList VPObjects,
                                                                    ref int objectsQtyCopiedToCompass,
                                                                    ref int objectsWeightCopiedToCompass)
        {
            // Clearing the flag here stops an Abort left from an earlier run from ending this one.
            abort = false;
            errMessage = "";

            // The filtered list is stored in a field because PhysicalCopyMediaToCompass reads it
            // from there rather than from a parameter.
            VPObjectsToSync = ChooseValidMedia(VPObjects, ref objectsQtyCopiedToCompass, 
                                                          ref objectsWeightCopiedToCompass);
            CompassSynchronizationObsolete.SynchResult res = PhysicalCopyMediaToCompass(ref objectsQtyCopiedToCompass, 
                                                                               ref objectsWeightCopiedToCompass);
            // Pruning runs only after every file was copied, so an aborted or failed copy deletes
            // nothing on the device.
            if (res == CompassSynchronizationObsolete.SynchResult.OK)
                res = SyncCompassMediaWithObjects();
            return res;
        }

        /// <summary>
        /// The reverse direction: copies every media entry of the device list into local folders,
        /// then attaches the files to matching local objects. Unlike the device direction nothing
        /// is filtered first, so every media entry is copied or skipped as up to date, and counted
        /// either way.
        /// </summary>
        public CompassSynchronizationObsolete.SynchResult CopyMediaToVP(GPXObjectsList compassObjects,
                                                                   ref int objectsQtyCopiedToVP,
                                                                   ref int objectsWeightCopiedToVP)
        {
            abort = false;
            errMessage = "";

            // Stored for PhysicalCopyMediaToVP and SyncLocalMediaWithObjects, which both read this
            // field.
            compassObjectsToSync = compassObjects;
            CompassSynchronizationObsolete.SynchResult res = PhysicalCopyMediaToVP(ref objectsQtyCopiedToVP,
                                                                          ref objectsWeightCopiedToVP);
            if (res == CompassSynchronizationObsolete.SynchResult.OK)
                res = SyncLocalMediaWithObjects();
            return res;
        }

        /// <summary>
        /// Returns the list's waypoints plus the media entries whose local attachments name one of
        /// those waypoints; other types are dropped. Unbound media is left out of the result but
        /// still added to the counters. Example: a photo of weight 300 attached only to a route
        /// raises the quantity by 1 and the weight by 300 without being copied.
        /// </summary>
        private UserObjectsList ChooseValidMedia(UserObjectsList VPObjects,
                                                 ref int objectsQtyCopiedToVP,
                                                 ref int objectsWeightCopiedToVP)
        {
            UserObjectsList result = new UserObjectsList();

            // collect waypoint names into a map
            Dictionary<string, string> waypoints = new Dictionary<string, string>();
            // The map serves only as a set of names; its values are never read and repeated names
            // collapse into one key.
            foreach (UserObjectsList.UserObjectInfo info in VPObjects.Items)
                if (info.Type == MapEngine.UserDataType.Waypoint)
                    waypoints[info.Name] = "";

            // add all waypoints and media bound to them to new list
            foreach (UserObjectsList.UserObjectInfo info in VPObjects.Items)
            {
                // Waypoints keep their list order, interleaved with the media entries that are
                // kept.
                if (info.Type == MapEngine.UserDataType.Waypoint)
                    result.Items.Add(info);
                else if (info.Type == MapEngine.UserDataType.Media)
                {
                    // The container is queried by the media file's path; a null answer means no
                    // bindings, so the entry counts as unbound.
                    List<UserObjectsBase.Media> mediaList = context.MediaContainer.GetAttachedMediaList(info.mediaObject.fileName);
                    bool hasBinding = false;
                    if (mediaList != null)
                    {
                        // select interesting media out of all media attaced to multimedia handle
                        foreach (UserObjectsBase.Media media in mediaList)
                            foreach (UserObjectsBase.UserObject baseObj in media.UserObjects)
                            {
                                UserObjectsBase.Waypoint waypoint = baseObj as UserObjectsBase.Waypoint;
                                // Only waypoint bindings count, and only to waypoints present in
                                // this same list; media bound to a waypoint that is not being sent
                                // is dropped.
                                if (waypoint != null && waypoints.ContainsKey(waypoint.Name))
                                {
                                    result.Items.Add(info);
                                    hasBinding = true;
                                    // Stops scanning this media's objects once one matching
                                    // waypoint is found.
                                    break;
                                }
                            }
                    }
                    // hasBinding stays false when the list is null, empty or names no waypoint
                    // from the list.
                    if (!hasBinding)
                    {
                        objectsQtyCopiedToVP++;
                        objectsWeightCopiedToVP += info.Weight;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Copies each media entry of the filtered list into the device's Waypoints folder under
        /// its name, creating the folder if needed. An existing device file as new as the source or
        /// newer is kept. An older one is made writable and deleted first, because File.Copy
        /// without overwrite throws when the target exists. Any exception ends the loop with
        /// UnknownError, keeping files already copied and counts already added.
        /// </summary>
        private CompassSynchronizationObsolete.SynchResult PhysicalCopyMediaToCompass(ref int objectsQtyCopiedToCompass,
                                                                            ref int objectsWeightCopiedToCompass)
        {
            try
            {
                foreach (UserObjectsList.UserObjectInfo info in VPObjectsToSync.Items)
                {
                    // Checked before each entry, so an abort keeps earlier files copied and
                    // counted.
                    if (abort) return CompassSynchronizationObsolete.SynchResult.Aborted;

                    if (info.Type == MapEngine.UserDataType.Media)
                    {
                        // The folder path is read again for every media entry; if Device is null
                        // this throws NullReferenceException, which the general catch turns into
                        // UnknownError.
                        string localWaypointMediaFolder = MapSend.Communication.CurrentDevice.Device.GetSpecialFolderPath(MapSend.Communication.DeviceProtocol.SpecialFolder.Multimedia) + @"\Waypoints\";
                        if (!Directory.Exists(localWaypointMediaFolder))
                            Directory.CreateDirectory(localWaypointMediaFolder);
                        string fileName = localWaypointMediaFolder + info.Name;
                        bool copy = true;
                        if (File.Exists(fileName))
                        {
                            // Example: a device copy written at 10:05 with a source written at
                            // 10:00 is kept; a source written at 10:10 replaces it.
                            if (File.GetLastWriteTime(fileName) >= File.GetLastWriteTime(info.mediaObject.fileName))
                                copy = false;
                            else
                            {
                                // File.Delete throws on a read-only file, so the read-only bit is
                                // cleared first.
                                if ((File.GetAttributes(fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                    File.SetAttributes(fileName, FileAttributes.Normal);
                                File.Delete(fileName);
                            }
                        }
                        if (copy)
                            File.Copy(info.mediaObject.fileName, fileName);
                        // Counted whether the file was copied or kept as up to date.
                        objectsQtyCopiedToCompass++;
                        objectsWeightCopiedToCompass += info.Weight;
                    }
                }
            }
            catch (IOException e)
            {
                // The exception text is kept for ErrorMessage only while a device is current.
                if (MapSend.Communication.CurrentDevice.Device != null)
                    errMessage = e.Message;
                return CompassSynchronizationObsolete.SynchResult.UnknownError;
            }
            catch { return CompassSynchronizationObsolete.SynchResult.UnknownError; }

            return CompassSynchronizationObsolete.SynchResult.OK;
        }

        /// <summary>
        /// Uses the same newer-wins copy rule as PhysicalCopyMediaToCompass, but sources come from
        /// the device list and targets are local folders chosen by media type. Every exception, IO
        /// or not, yields UnknownError with no message.
        /// </summary>
        private CompassSynchronizationObsolete.SynchResult PhysicalCopyMediaToVP(ref int objectsQtyCopiedToVP,
                                                                        ref int objectsWeightCopiedToVP)
        {
            try
            {
                foreach (GPXObjectInfo info in compassObjectsToSync.Items)
                {
                    if (abort) return CompassSynchronizationObsolete.SynchResult.Aborted;

                    if (info.Type == MapEngine.UserDataType.Media)
                    {
                        // Media types can map to different folders, so the folder is resolved and
                        // created for each entry.
                        string localMediaFolder = MediaUtils.GetLocalMediaFolder(info.MediaType);
                        if (!Directory.Exists(localMediaFolder))
                            Directory.CreateDirectory(localMediaFolder);
                        string fileName = localMediaFolder + info.Name;
                        bool copy = true;
                        if (File.Exists(fileName))
                        {
                            if (File.GetLastWriteTime(fileName) >= File.GetLastWriteTime(info.mediaObject.fileName))
                                copy = false;
                            else
                            {
                                if ((File.GetAttributes(fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                    File.SetAttributes(fileName, FileAttributes.Normal);
                                File.Delete(fileName);
                            }
                        }
                        if (copy)
                            File.Copy(info.mediaObject.fileName, fileName);
                        objectsQtyCopiedToVP++;
                        objectsWeightCopiedToVP += info.Weight;
                    }
                }
            }
            catch { return CompassSynchronizationObsolete.SynchResult.UnknownError; }

            return CompassSynchronizationObsolete.SynchResult.OK;
        }

        /// <summary>
        /// Deletes files in the device's Waypoints folder that no device object lists as attached
        /// any more. The device objects are enumerated again so the check uses their current GPX
        /// content, not the list given to CopyMediaToCompass. A missing folder counts as success
        /// because nothing needs pruning. Aborted and UnknownError from enumeration are passed on;
        /// any other result continues.
        /// </summary>
        private CompassSynchronizationObsolete.SynchResult SyncCompassMediaWithObjects()
        {
            string root;
            GPXObjectsList compassObjectsAfterSync;
            CompassUserDataManagerObsolete.EnumerateResult res;
            try
            {
                root = MapSend.Communication.CurrentDevice.Device.GetSpecialFolderPath(MapSend.Communication.DeviceProtocol.SpecialFolder.Multimedia) + @"\Waypoints\";
                if (!Directory.Exists(root))
                    return CompassSynchronizationObsolete.SynchResult.OK;
            }
            catch { return CompassSynchronizationObsolete.SynchResult.UnknownError; }

            // read current compass objects
            compassObjectsAfterSync = new GPXObjectsList();
            res = compassDataMan.EnumerateRemoteObjects(ref compassObjectsAfterSync, true, false);
            switch (res)
            {
                case CompassUserDataManagerObsolete.EnumerateResult.Aborted:      return CompassSynchronizationObsolete.SynchResult.Aborted;
                case CompassUserDataManagerObsolete.EnumerateResult.UnknownError: return CompassSynchronizationObsolete.SynchResult.UnknownError;
            }
            // Sorted by unique ID, the same key BindMediaWithUserObjOnCompass searches with.
            compassObjectsAfterSync.Sort(GPXObjectsList.CmpType.ByUniqID);

            // let's sync media folder: firstly collect all existing media
            try
            {
                // enumerate remote media
                string [] localMedia = Directory.GetFiles(root);
                // Strips the directory part so only bare names remain.
                for (int i = 0; i < localMedia.Length; i++)
                    localMedia[i] = Path.GetFileName(localMedia[i]);
                List<string> localMediaBeforeSync = new List<string>(localMedia);
                localMediaBeforeSync.Sort();

                // Runs inside the same try, so an error while listing or deleting becomes
                // UnknownError, possibly after some files were already deleted.
                DeleteObsoleteMediaOnCompass(root, compassObjectsAfterSync);
            }
            catch { return CompassSynchronizationObsolete.SynchResult.UnknownError; }

            return CompassSynchronizationObsolete.SynchResult.OK;
        }

        /// <summary>
        /// Returns the GPX path with the latest last-write time among the given list positions.
        /// Times are dictionary keys, so of two files with equal times the later position's path is
        /// kept. Example: times 09:00, 11:00 and 10:00 sort to 09:00, 10:00, 11:00 and the 11:00
        /// file is returned. An empty position list makes the final index -1 and throws.
        /// </summary>
        private string GetYoungestFile(GPXObjectsList compassObjsAfterSync, List<int> objsIndices)
        {
            int nObjs = objsIndices.Count;
            Dictionary<DateTime, string> gpxFilesMap = new Dictionary<DateTime, string>(nObjs);
            List<DateTime> timeList = new List<DateTime>(nObjs);
            foreach (int i in objsIndices)
            {
                string file = compassObjsAfterSync.Items[i].udsObject.gpxFileName;
                DateTime dateTime = File.GetLastWriteTime(file);
                timeList.Add(dateTime);
                gpxFilesMap[dateTime] = file;
            }

            timeList.Sort();
            return gpxFilesMap[timeList[nObjs - 1]];
        }

        /// <summary>
        /// Attaches a media file name to the device GPX object that stands for a local user object,
        /// returning whether the parser found and changed it. The object is looked up by type and a
        /// derived unique ID; with several matches the most recently written GPX file is edited. On
        /// success the file is saved and the name is added to the cached attachments of the first
        /// match, so pruning over this list treats it as referenced.
        /// </summary>
        private bool BindMediaWithUserObjOnCompass(string  mediaFileName,
                                                   UserObjectHolder userObj,
                                                   GPXObjectsList compassObjsAfterSync)
        {
            // define name of object to add to media object
            string objName;
            switch (userObj.Type)
            {
                // Geocaches are keyed by their waypoint name; waypoints by a name with
                // coordinates, added when missing; other types by plain name.
                case MapEngine.UserDataType.Geocache:  objName = userObj.Geocache.WaypointName; break;
                case MapEngine.UserDataType.Waypoint:  objName = UDSAccess.ContainsCoords(userObj.Name) ? userObj.Name : UDSAccess.AddCoordsToWaypointName(userObj.Waypoint); break;
                default:                               objName = userObj.Name; break;
            }

            // find (pull) GPX objects with such name
            GPXObjectInfo info = new GPXObjectInfo();
            // A bare probe: only type and uniqID are set, the fields the ByUniqID search is given.
            info.udsObject = new GPXObjectInfo.GPXUserObjectInfo();
            info.udsObject.type = userObj.Type;
            info.udsObject.uniqID = objName;

            List<int> indices = compassObjsAfterSync.FindAll(info, GPXObjectsList.CmpType.ByUniqID);
            // No device object with that ID means nothing to bind, and no file is opened.
            if (indices.Count == 0)
                return false;

            // open this file/pick first matching user object up
            string gpxFileName = indices.Count > 1 
                ? GetYoungestFile(compassObjsAfterSync, indices) 
                : compassObjsAfterSync.Items[indices[0]].udsObject.gpxFileName;

            // add media to the user object
            XmlDocument doc = new XmlDocument();
            // Load and write exceptions are not caught here and reach the caller.
            doc.Load(gpxFileName);
            bool res = MapSend.Utils.GPXParser.AddMediaToUserObj(doc, userObj.Type, objName, mediaFileName, false, null, true);
            if (res)
            {
                // matches, so write changes to the disk
                MapSend.Utils.GPXParser.SafeWriteXML(doc, gpxFileName);

                // schedule updating our cache (IMPORTANT: remember we're modifying cache objects pulled by user object name, 
                // so SOLE attached media objects may become obsolete!)
                List<string> attachedMedia = compassObjsAfterSync.Items[indices[0]].udsObject.attachedMedia;
                // The cache list is created on first use so it can be extended in place.
                if (attachedMedia == null)
                {
                    attachedMedia = new List<string>();
                    compassObjsAfterSync.Items[indices[0]].udsObject.attachedMedia = attachedMedia;
                }
                attachedMedia.Add(mediaFileName);
            }

            return res;
        }

        /// <summary>
        /// Deletes every file in directory whose full path is not among the attachment paths of the
        /// listed waypoints and geocaches; other types are ignored. Names are made into full paths
        /// by prefixing the Waypoints or Geocaches folder by owner type, and GetFiles returns full
        /// paths, so only attachments whose folder matches directory protect a file. Example: with
        /// the Waypoints folder as directory, a file attached only to a geocache is deleted.
        /// </summary>
        private void DeleteObsoleteMediaOnCompass(string directory,
                                                  GPXObjectsList compassObjsAfterSync)
        {
            // compose media path
            string multimediaFolder = MapSend.Communication.CurrentDevice.Device.GetSpecialFolderPath(MapSend.Communication.DeviceProtocol.SpecialFolder.Multimedia);
            string geocacheFolder = multimediaFolder + @"\Geocaches\";
            string waypointFolder = multimediaFolder + @"\Waypoints\";

            // A set keyed by full path; the ContainsKey check stops a file attached to several
            // objects from making Add throw.
            Dictionary<string, string> mediaFiles = new Dictionary<string, string>();
            foreach (GPXObjectInfo info in compassObjsAfterSync.Items)
            {
                string folder;
                switch (info.Type)
                {
                    case MapEngine.UserDataType.Waypoint: folder = waypointFolder; break;
                    case MapEngine.UserDataType.Geocache: folder = geocacheFolder; break;
                    default: continue;
                }
                if (info.udsObject.attachedMedia != null)
                    foreach (string mediaFile in info.udsObject.attachedMedia)
                        if (!mediaFiles.ContainsKey(folder + mediaFile))
                            mediaFiles.Add(folder + mediaFile, "");
            }

            string[] localMedia = Directory.GetFiles(directory);
            foreach (string file in localMedia)
                if (!mediaFiles.ContainsKey(file))
                    File.Delete(file);
        }

        /// <summary>
        /// Attaches locally copied files to local objects matching the device's non-media entries.
        /// All files under the profile's media folder, subfolders included, are indexed by bare
        /// name. For each entry with attachments, the local waypoint, route or track is found by
        /// name, or the geocache by cache ID. Each named file found in the index is added unless
        /// already attached. Only the listing step returns UnknownError; errors while binding are
        /// not caught here.
        /// </summary>
        private CompassSynchronizationObsolete.SynchResult SyncLocalMediaWithObjects()
        {
            List<string> mediaFiles = null;
            Dictionary<string, string> mediaMap = null;
            try
            {
                // enumerate local media
                mediaFiles = new List<string>(Directory.GetFiles(UserProfile.CurrentProfile.MediaFolder, "*.*", SearchOption.AllDirectories));

                // create map : [fileName without path - fileName]
                mediaMap = new Dictionary<string, string>(mediaFiles.Count);
                // Files with the same name in different subfolders share one key, and the one
                // listed later wins.
                foreach (string name in mediaFiles)
                    mediaMap[Path.GetFileName(name)] = name;
            }
            catch { return CompassSynchronizationObsolete.SynchResult.UnknownError; }

            // match local attached media files to objects
            foreach (GPXObjectInfo info in compassObjectsToSync.Items)
                if (info.Type != MapEngine.UserDataType.Media &&
                    info.udsObject.attachedMedia != null &&
                    info.udsObject.attachedMedia.Count > 0)
                {
                    // locate multimedia holder
                    MultimediaHolder handle = null;
                    switch (info.Type)
                    {
                        case MapEngine.UserDataType.Waypoint:
                            UserObjectsBase.Waypoint w = UDSAccess.GetWaypointByName(context.UserObjectsManager, info.Name);
                            if (w != null)
                                handle = new MultimediaHolder(context.UserObjectsManager, true, w);
                            break;
                        case MapEngine.UserDataType.Geocache:
                            UserObjectsBase.Geocache g = UDSAccess.GetGeocacheByCacheID(context.UserObjectsManager, info.udsObject.uniqID);
                            if (g != null)
                                handle = new MultimediaHolder(context.UserObjectsManager, true, g, true);
                            break;
                        case MapEngine.UserDataType.Route:
                            UserObjectsBase.Route r = UDSAccess.GetRouteByName(context.UserObjectsManager, info.Name);
                            if (r != null)
                                handle = new MultimediaHolder(context.UserObjectsManager, true, r);
                            break;
                        case MapEngine.UserDataType.Track:
                            UserObjectsBase.Track t = UDSAccess.GetTrackByName(context.UserObjectsManager, info.Name);
                            if (t != null)
                                handle = new MultimediaHolder(context.UserObjectsManager, true, t);
                            break;
                    }

                    // Null when the type has no case above or no local object matches, so the
                    // entry is skipped.
                    if (handle == null)
                        continue;

                    // Attachment names not found locally are skipped; the MIME type comes from the
                    // file extension.
                    foreach (string file in info.udsObject.attachedMedia)
                        if (mediaMap.ContainsKey(file))
                            handle.AddMultimediaIfNotExist(mediaMap[file],
                                                           MediaUtils.GetMimeType(Path.GetExtension(file)));
                }

            return CompassSynchronizationObsolete.SynchResult.OK;
        }

        private MapSendContext context;

        /// <summary>
        /// Filtered list from ChooseValidMedia, read by PhysicalCopyMediaToCompass.
        /// </summary>
        private UserObjectsList     VPObjectsToSync;
        /// <summary>
        /// Device list given to CopyMediaToVP, read by its copy and binding steps.
        /// </summary>
        private GPXObjectsList      compassObjectsToSync;
        /// <summary>
        /// Set by Abort, cleared at the start of each Copy call and polled before each item by the
        /// copy loops.
        /// </summary>
        private bool abort;
        private string errMessage = "";

        private CompassUserDataManagerObsolete compassDataMan;
    }
}
