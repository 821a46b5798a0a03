/*
 * Moves media files between the local store and the connected device in both directions, then
 * reattaches them to the user objects they belong to. CopyMediaToCompass filters its list down to
 * waypoints and waypoint-bound media and copies newer media into the device's Multimedia\Waypoints
 * folder. It then writes media references into the device GPX files and deletes files in that
 * folder that no object references. CopyMediaToVP copies device media into local media folders and
 * attaches them by file name to matching local objects. Each run stores its input list in a field
 * for the private steps, clears the abort flag and error text, and stops at the first step that
 * does not return OK.
 */
using System;
using System.Collections.Generic;
using mgnUds;
using System.IO;
using MapSend.Communication;

namespace MapSend.MyGPS
{
    public class CompassSyncMedia
    {
        private MapSendContext context;

        /// <summary>
        /// Filtered list from ChooseValidMedia, set by CopyMediaToCompass and read by
        /// PhysicalCopyMediaToCompass and SyncCompassMediaWithObjects, so both of those must run
        /// after it.
        /// </summary>
        private MapSend.Utils.UDSObjectsList VPObjectsToSync;  
        /// <summary>
        /// Device object list given to CopyMediaToVP, read by PhysicalCopyMediaToVP and
        /// SyncLocalMediaWithObjects.
        /// </summary>
        private MapSend.Utils.GPXObjectsList compassObjectsToSync;        

        private CompassUserDataManager compassDataMan;

        /// <summary>
        /// Raised by Abort and polled between items by the copy and binding loops, which then
        /// return Aborted and leave already copied files in place. Each Copy call resets it, so an
        /// Abort made before a call has no effect on it.
        /// </summary>
        private bool abort;
        /// <summary>
        /// Filled only when a device-side copy throws IOException while a device object exists; it
        /// stays empty on abort and on other failures.
        /// </summary>
        private string errMessage = "";

        public CompassSyncMedia(MapSendContext context, CompassUserDataManager compassDataMan)            
        {
            this.context = context;
            this.compassDataMan = compassDataMan;            
        }

        public void Abort()
        {
            this.abort = true;
        }

        public string ErrorMessage
        {
            get { return errMessage; }
        }


        /// <summary>
        /// Puts media references back into a freshly written GPX file. For each waypoint in the
        /// earlier list, every attached media name whose file still exists in the device's
        /// Multimedia\Waypoints folder is added to the waypoint of that name in newGpxFile. Returns
        /// with no change when that folder is missing; non-waypoints and objects without media are
        /// skipped.
        /// </summary>
        public void RestoreMediaBindingsOnCompass(MapSend.Utils.GPXObjectsList oldObjects, string newGpxFile)
        {
            string compassMultimediaDir = CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Multimedia) + "\\Waypoints\\";

            if (!Directory.Exists(compassMultimediaDir)) return;

            foreach (MapSend.Utils.GPXObjectInfo oldObj in oldObjects.Items)
            {
                if (oldObj.Type != MapEngine.UserDataType.Waypoint || oldObj.udsObject.attachedMedia == null) continue;

                foreach (string media in oldObj.udsObject.attachedMedia)
                {
                    string mediaPath = compassMultimediaDir + media;
                    if (!File.Exists(mediaPath)) continue;
                    MapSend.Utils.GPXParser.AddMediaToUserObj(newGpxFile, oldObj.Type, oldObj.Name, media);
                }
            }

        }


   
        /// <summary>
        /// The ref counters receive the unbound media skipped by ChooseValidMedia plus every media
        /// item handled by the copy step, whether copied or already current.
        /// </summary>
        public CompassSynchronization.SynchResult CopyMediaToCompass(MapSend.Utils.UDSObjectsList VPObjects, ref int objectsQtyCopiedToCompass, ref int objectsWeightCopiedToCompass)
        {
            this.abort = false;
            this.errMessage = "";

            // Must come first, because the copy and binding steps read the list stored here.
            this.VPObjectsToSync = ChooseValidMedia(VPObjects, ref objectsQtyCopiedToCompass, ref objectsWeightCopiedToCompass);
           
            CompassSynchronization.SynchResult result = PhysicalCopyMediaToCompass(ref objectsQtyCopiedToCompass, ref objectsWeightCopiedToCompass);
            // Binding and deletion of unreferenced device media run only after every file was
            // copied, so an abort or copy error never triggers the cleanup.
            if (result == CompassSynchronization.SynchResult.OK)                            
                result = SyncCompassMediaWithObjects();                                            
                            
            return result;
        }


        public CompassSynchronization.SynchResult CopyMediaToVP(MapSend.Utils.GPXObjectsList compassObjects, ref int objectsQtyCopiedToVP, ref int objectsWeightCopiedToVP)
        {
            this.abort = false;
            this.errMessage = "";

            this.compassObjectsToSync = compassObjects;

            // Local binding runs only when every device file was copied without error or abort.
            CompassSynchronization.SynchResult result = PhysicalCopyMediaToVP(ref objectsQtyCopiedToVP, ref objectsWeightCopiedToVP);
            if (result == CompassSynchronization.SynchResult.OK)
                result = SyncLocalMediaWithObjects();

            return result;
        }



        /// <summary>
        /// Keeps every waypoint and each media item whose attachment list names at least one
        /// waypoint of VPObjects; all other types are dropped. Media without such a waypoint are
        /// not copied but still counted: a media item of weight 40 bound only to waypoint "A", when
        /// the list holds only waypoint "B", adds 1 to the quantity and 40 to the weight.
        /// </summary>
        private MapSend.Utils.UDSObjectsList ChooseValidMedia(MapSend.Utils.UDSObjectsList VPObjects,
                                                              ref int objectsQtyCopiedToVP, ref int objectsWeightCopiedToVP)
        {
            MapSend.Utils.UDSObjectsList ret = new MapSend.Utils.UDSObjectsList();

            // Used as a set of names; a name shared by two waypoints is kept once.
            Dictionary<string, string> waypointNames = new Dictionary<string, string>();
            foreach (MapSend.Utils.UDSObjectsList.UDSObjectInfo info in VPObjects.Items)
                if (info.Type == MapEngine.UserDataType.Waypoint)
                    waypointNames[info.Name] = "";


            foreach (MapSend.Utils.UDSObjectsList.UDSObjectInfo info in VPObjects.Items)
            {
                // Waypoints are kept so SyncCompassMediaWithObjects can later bind their media on
                // the device.
                if (info.Type == MapEngine.UserDataType.Waypoint)
                { ret.Items.Add(info); continue; }

                if (info.Type != MapEngine.UserDataType.Media) continue;

                List<mgnCUdsMultiMedia> attachedMediaList = context.MediaContainer.GetAttachedMediaList(info.mediaObject.fileName);
                bool waypointBoundFound = false;

                // A null attachment list leaves the item unbound, so it goes to the counters.
                if (attachedMediaList != null)
                    foreach (mgnCUdsMultiMedia multimedia in attachedMediaList)
                    {
                        // Attachments to anything other than a waypoint do not make the item
                        // bound.
                        if (multimedia.WayPoint == null) continue;

                        if (!multimedia.WayPoint.Name.IsNull() && waypointNames.ContainsKey((string)multimedia.WayPoint.Name))
                        {
                            ret.Items.Add(info);
                            waypointBoundFound = true;
                            break;                            
                        }
                    }

                if (!waypointBoundFound)
                {
                    objectsQtyCopiedToVP++;
                    objectsWeightCopiedToVP += info.Weight;
                }
            }

            return ret;
        }

            
        

        /// <summary>
        /// Copies each media item of the filtered list into the device's Multimedia\Waypoints
        /// folder under the item's name; non-media entries are passed over.
        /// </summary>
        private CompassSynchronization.SynchResult PhysicalCopyMediaToCompass(ref int objectsQtyCopiedToCompass, ref int objectsWeightCopiedToCompass)
        {
            try
            {
                foreach (MapSend.Utils.UDSObjectsList.UDSObjectInfo info in this.VPObjectsToSync.Items)
                {
                    if (this.abort) return CompassSynchronization.SynchResult.Aborted;

                    if (info.Type != MapEngine.UserDataType.Media) continue;
                    
                    string compassMultimediaDir = CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Multimedia) + "\\Waypoints\\";
                    
                    if (!Directory.Exists(compassMultimediaDir))
                        Directory.CreateDirectory(compassMultimediaDir);

                    string compassMediaFileName = compassMultimediaDir + info.Name;

                    bool copy = true;
                    if (File.Exists(compassMediaFileName))                        
                    {
                        // A device copy at least as recent as the source is kept; an older one is
                        // replaced.
                        if (File.GetLastWriteTime(compassMediaFileName) >= File.GetLastWriteTime(info.mediaObject.fileName))                            
                            copy = false;
                        else                        
                        {
                            // File.Delete throws on read-only files, so the attribute is cleared
                            // first; deleting is needed because File.Copy without overwrite fails
                            // when the target exists.
                            if ((File.GetAttributes(compassMediaFileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            { File.SetAttributes(compassMediaFileName, FileAttributes.Normal); }
                            File.Delete(compassMediaFileName);
                        }
                    }

                    if (copy)
                        File.Copy(info.mediaObject.fileName, compassMediaFileName);

                    objectsQtyCopiedToCompass++;
                    objectsWeightCopiedToCompass += info.Weight;
                }

            }
            catch (IOException ex)
            {
                // Other exception types give UnknownError with an empty message.
                if (CurrentDevice.Device != null)
                   this.errMessage = ex.Message;

                return CompassSynchronization.SynchResult.UnknownError;
            }
            catch
            {
                return CompassSynchronization.SynchResult.UnknownError;
            }

            return CompassSynchronization.SynchResult.OK;

        }



        /// <summary>
        /// Same newer-wins copy as the device direction, but into the local folder chosen by each
        /// item's media type; items whose name would resolve outside that folder are skipped and
        /// not counted.
        /// </summary>
        private CompassSynchronization.SynchResult PhysicalCopyMediaToVP(ref int objectsQtyCopiedToVP, ref int objectsWeightCopiedToVP)
        {
            try
            {
                foreach (MapSend.Utils.GPXObjectInfo compassObj in this.compassObjectsToSync.Items)
                {
                    if (this.abort) return CompassSynchronization.SynchResult.Aborted;                    

                    if (compassObj.Type != MapEngine.UserDataType.Media) continue;

                    string VPMultimediaDir = MapSend.Multimedia.MediaUtils.GetLocalMediaFolder(compassObj.MediaType);

                    if (!Directory.Exists(VPMultimediaDir))
                        Directory.CreateDirectory(VPMultimediaDir);
                    
                    string targetFileName = VPMultimediaDir + compassObj.Name;

                    // Example: folder C:\Media\Photos\ with name ..\x.jpg resolves to
                    // C:\Media\x.jpg, which lies outside, so the item is skipped.
                    if (!IsInsideFolder(VPMultimediaDir, targetFileName)) continue;

                    bool copy = true;
                    if (File.Exists(targetFileName))
                    {
                        if (File.GetLastWriteTime(targetFileName) >= File.GetLastWriteTime(compassObj.mediaObject.fileName))
                            copy = false;
                        else
                        {
                            if ((File.GetAttributes(targetFileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            { File.SetAttributes(targetFileName, FileAttributes.Normal); }
                            File.Delete(targetFileName);
                        }                        
                    }

                    if (copy)
                        File.Copy(compassObj.mediaObject.fileName, targetFileName);

                    objectsQtyCopiedToVP++;
                    objectsWeightCopiedToVP += compassObj.Weight;
                }

            }            
            catch
            {
                // Any failure, even after part of the files were copied, gives UnknownError; no
                // error text is set in this direction.
                return CompassSynchronization.SynchResult.UnknownError;
            }

            return CompassSynchronization.SynchResult.OK;

        }




        /// <summary>
        /// Compares fully resolved paths ignoring case. The separator is appended so that a sibling
        /// sharing the prefix, such as C:\Media\Photos2\a.jpg checked against C:\Media\Photos, is
        /// not counted as inside.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string baseFull = Path.GetFullPath(folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFull += Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Re-reads the device objects after the copy, adds a reference in the device GPX entry of
        /// each local waypoint whose media file now exists on the device, then deletes the folder's
        /// unreferenced files. A missing folder means nothing was copied, so OK is returned before
        /// enumeration.
        /// </summary>
        private CompassSynchronization.SynchResult SyncCompassMediaWithObjects()
        {
            string compassMultimediaDir;

            try
            {
                compassMultimediaDir = CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Multimedia) + "\\Waypoints\\";

                if (!Directory.Exists(compassMultimediaDir)) return CompassSynchronization.SynchResult.OK;
            }
            catch { return CompassSynchronization.SynchResult.UnknownError; }
            
            MapSend.Utils.GPXObjectsList compassObjsAfterSync = new MapSend.Utils.GPXObjectsList();                                                                
            // Only Aborted and UnknownError stop here; every other enumeration result goes on to
            // binding.
            switch (this.compassDataMan.EnumerateRemoteObjects(ref compassObjsAfterSync, true, false))
            {
                case CompassUserDataManager.EnumerateResult.Aborted:       return CompassSynchronization.SynchResult.Aborted;
                case CompassUserDataManager.EnumerateResult.UnknownError:  return CompassSynchronization.SynchResult.UnknownError;                
            }
            // Sorted by the same key that FindAll uses inside BindMediaWithUserObjOnCompass.
            compassObjsAfterSync.Sort(MapSend.Utils.GPXObjectsList.CmpType.ByUniqID);


            try
            {

                string[] compassMultimediaFiles = Directory.GetFiles(compassMultimediaDir);
                for (int i = 0; i < compassMultimediaFiles.Length; i++)
                    compassMultimediaFiles[i] = Path.GetFileName(compassMultimediaFiles[i]);

                List<string> compassMediaFileNameList = new List<string>(compassMultimediaFiles);
                // Bare file names are sorted with the default comparer, which BinarySearch also
                // uses to test membership below.
                compassMediaFileNameList.Sort();

                //binding new media to objects              
                foreach (MapSend.Utils.UDSObjectsList.UDSObjectInfo info in this.VPObjectsToSync.Items)
                {
                    if (this.abort) return CompassSynchronization.SynchResult.Aborted;

                    // Only waypoints are bound; media entries of the list were already handled by
                    // the copy step.
                    switch (info.Type)
                    {
                        case MapEngine.UserDataType.Waypoint:
                            {
                                MapSend.Utils.UserObjectHolder userObj = new MapSend.Utils.UserObjectHolder(MapSend.Utils.UDSAccess.GetWaypointByName(context.UDSContext, info.Name, true));

                                // A waypoint no longer found locally leaves the holder
                                // uninitialized and is skipped.
                                if (userObj.Initialized)
                                    foreach (mgnUds.mgnCUdsMultiMedia media in userObj.MultiMediaList)
                                    {
                                        if (this.abort) return CompassSynchronization.SynchResult.Aborted;

                                        // Media not present on the device, such as files skipped
                                        // earlier, are not bound.
                                        if (compassMediaFileNameList.BinarySearch(Path.GetFileName((string)media.Name)) >= 0)                                        
                                            BindMediaWithUserObjOnCompass(Path.GetFileName((string)media.Name), userObj, compassObjsAfterSync);
                                    }
                                break;
                            }

                    }
                }

                // Runs after binding, so the media just bound are already recorded in
                // compassObjsAfterSync and survive the deletion.
                DeleteObsoleteMediaOnCompass(compassMultimediaDir, compassObjsAfterSync);
            }
            catch { return CompassSynchronization.SynchResult.UnknownError; }

            return CompassSynchronization.SynchResult.OK;

        }


        /// <summary>
        /// Returns the GPX file with the latest last-write time among the given list positions: the
        /// dates are sorted ascending and the last one is looked up. Called only with two or more
        /// indices.
        /// </summary>
        private string GetYoungestFile(MapSend.Utils.GPXObjectsList compassObjsAfterSync, List<int> objsIndices)
        {
            int len = objsIndices.Count;
            Dictionary<DateTime, string> dict = new Dictionary<DateTime, string>(len);
            List<DateTime> dates = new List<DateTime>(len);

            foreach (int i in objsIndices)
            {
                string fileName = compassObjsAfterSync.Items[i].udsObject.gpxFileName;
                DateTime lastWriteDate = File.GetLastWriteTime(fileName);

                dates.Add(lastWriteDate);
                dict.Add(lastWriteDate, fileName);
            }

            dates.Sort();
            return dict[dates[len - 1]];
        }



        /// <summary>
        /// Builds the identifier the device GPX uses for the object, finds its entries in
        /// compassObjsAfterSync and writes the media reference into a GPX file. The reference is
        /// also recorded in the in-memory list so DeleteObsoleteMediaOnCompass keeps the file.
        /// Returns false when no entry matches or the GPX writer does not find the object.
        /// </summary>
        private bool BindMediaWithUserObjOnCompass(string mediaFileName, MapSend.Utils.UserObjectHolder userObj, 
                                                     MapSend.Utils.GPXObjectsList compassObjsAfterSync)
        {
            string uniqID;

            //creating GPX uniq ID
            switch (userObj.Type)
            {
                case MapEngine.UserDataType.Geocache:  uniqID = (string)userObj.Geocache.WayPoint.Name; break;
                case MapEngine.UserDataType.Waypoint:
                    {
                        // Waypoint identifiers carry coordinates in the name; a local name without
                        // them gets them appended so it matches the device entry.
                        if (MapSend.Utils.UDSAccess.ContainsCoords(userObj.Name))
                            uniqID = userObj.Name;                        
                        else
                            uniqID = MapSend.Utils.UDSAccess.AddCoordsToWaypointName(userObj.Waypoint);                        
                        break;
                    }
                default:                                         uniqID = userObj.Name; break;
            }
            
            MapSend.Utils.GPXObjectInfo info = new MapSend.Utils.GPXObjectInfo();
            info.udsObject = new MapSend.Utils.GPXObjectInfo.GPXUserObjectInfo();
            info.udsObject.type = userObj.Type;
            info.udsObject.uniqID = uniqID;

            List<int> objsIndices = compassObjsAfterSync.FindAll(info, MapSend.Utils.GPXObjectsList.CmpType.ByUniqID);
            if (objsIndices.Count == 0) return false;

            // When several entries share the identifier, the most recently written GPX file
            // receives the reference.
            string fileNameToWrite = (objsIndices.Count > 1) ? this.GetYoungestFile(compassObjsAfterSync, objsIndices) :
                                               compassObjsAfterSync.Items[objsIndices[0]].udsObject.gpxFileName;

            bool found = MapSend.Utils.GPXParser.AddMediaToUserObj(fileNameToWrite, userObj.Type, uniqID, mediaFileName);

            if (found)
            {   //updating object list
                // The in-memory list of the first matching entry is updated, and created if it has
                // none yet.
                List<string> attachedMedia = compassObjsAfterSync.Items[objsIndices[0]].udsObject.attachedMedia;
                if (attachedMedia == null)
                {
                    attachedMedia = new List<string>();
                    compassObjsAfterSync.Items[objsIndices[0]].udsObject.attachedMedia = attachedMedia;
                }

                attachedMedia.Add(mediaFileName);
            }

            return found;
        }



        /// <summary>
        /// Collects full paths of media referenced by device waypoints, under Waypoints, and
        /// geocaches, under Geocaches, then deletes every file directly in directory that is not
        /// among them. Keys are root plus folder plus name, the same shape Directory.GetFiles
        /// returns for a directory given as root plus \Waypoints\; the lookup is case-sensitive.
        /// </summary>
        private void DeleteObsoleteMediaOnCompass(string directory, MapSend.Utils.GPXObjectsList compassObjsAfterSync)
        {            
            string rootMultimediaDir = CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Multimedia);

            string compassMultimediaDirGeocaches = rootMultimediaDir + "\\Geocaches\\";
            string compassMultimediaDirWaypoints = rootMultimediaDir + "\\Waypoints\\";
            
            Dictionary<string, string> attachedMediaPath = new Dictionary<string, string>();

            foreach (MapSend.Utils.GPXObjectInfo info in compassObjsAfterSync.Items)
            {
                string compassMultimediaDir;

                switch (info.Type)
                {            
                    case MapEngine.UserDataType.Waypoint:           compassMultimediaDir = compassMultimediaDirWaypoints; break;
                    case MapEngine.UserDataType.Geocache:           compassMultimediaDir = compassMultimediaDirGeocaches; break;
                    // Other object types never keep a file alive.
                    default:                                        continue;
                }
                                      
                if (info.udsObject.attachedMedia != null)
                    foreach (string mediaFile in info.udsObject.attachedMedia)
                        if (!attachedMediaPath.ContainsKey(compassMultimediaDir + mediaFile))
                            attachedMediaPath.Add(compassMultimediaDir + mediaFile, "");
            }

            
            //deletion of obsolete media not attached to objects
            string[] compassMediaFiles = Directory.GetFiles(directory);

            foreach (string file in compassMediaFiles)
                if (!attachedMediaPath.ContainsKey(file))
                    File.Delete(file);
        }


        /// <summary>
        /// Attaches to each local waypoint, geocache, route or track matching a device object the
        /// local files named in that object's media list, with a MIME type taken from the
        /// extension. Files are found by bare name anywhere under the profile media folder; when
        /// two share a name, the one listed last wins, and names without a local file are skipped.
        /// </summary>
        private CompassSynchronization.SynchResult SyncLocalMediaWithObjects()
        {
            List<string> localMediaFiles = null;
            Dictionary<string, string> localMediaFileNameToPath = null;

            try
            {
                // A failure while reading the folder tree ends the step with UnknownError before
                // any binding.
                localMediaFiles = new List<string>(Directory.GetFiles(UserProfile.CurrentProfile.MediaFolder, "*.*", SearchOption.AllDirectories));
                localMediaFileNameToPath = new Dictionary<string, string>(localMediaFiles.Count);
                foreach (string path in localMediaFiles)
                    localMediaFileNameToPath[Path.GetFileName(path)] = path;
            }
            catch { return CompassSynchronization.SynchResult.UnknownError; }

            foreach (MapSend.Utils.GPXObjectInfo objFromCompass in compassObjectsToSync.Items)
            {
                // Media items themselves and objects without attachments have nothing to bind.
                if (objFromCompass.Type == MapEngine.UserDataType.Media ||
                    objFromCompass.udsObject.attachedMedia == null || objFromCompass.udsObject.attachedMedia.Count == 0)
                    continue;

                MapSend.Multimedia.MultimediaHolder multimediaHolder = null;

                // Geocaches are matched by cache ID, the other types by name; an object not found
                // locally gets no holder and is skipped, as are types not listed here.
                switch (objFromCompass.Type)
                {
                    case MapEngine.UserDataType.Waypoint:
                        {
                            mgnUds.mgnCUdsWayPoint userObjFromVP = MapSend.Utils.UDSAccess.GetWaypointByName(context.UDSContext, objFromCompass.Name, true);
                            if (userObjFromVP != null)
                                multimediaHolder = new MapSend.Multimedia.MultimediaHolder(this.context.UDSContext, true, userObjFromVP);
                            
                            break;
                        }
                    case MapEngine.UserDataType.Geocache:
                        {
                            mgnUds.mgnCUdsGeoCache userObjFromVP = MapSend.Utils.UDSAccess.GetGeocacheByCacheID(context.UDSContext, objFromCompass.udsObject.uniqID);
                            if (userObjFromVP != null)
                                multimediaHolder = new MapSend.Multimedia.MultimediaHolder(this.context.UDSContext, true, userObjFromVP, true);
                            
                            break;
                        }
                    case MapEngine.UserDataType.Route:
                        {                             
                            mgnUds.mgnCUdsRoute userObjFromVP = MapSend.Utils.UDSAccess.GetRouteByName(context.UDSContext, objFromCompass.Name);
                            if (userObjFromVP != null)
                                multimediaHolder = new MapSend.Multimedia.MultimediaHolder(this.context.UDSContext, true, userObjFromVP);

                            break;
                        }
                    case MapEngine.UserDataType.Track:
                        {
                            mgnUds.mgnCUdsTrack userObjFromVP = MapSend.Utils.UDSAccess.GetTrackByName(context.UDSContext, objFromCompass.Name);
                            if (userObjFromVP != null)
                                multimediaHolder = new MapSend.Multimedia.MultimediaHolder(this.context.UDSContext, true, userObjFromVP);
                            
                            break;
                        }
                }

                if (multimediaHolder != null)
                    foreach (string mediaFileName in objFromCompass.udsObject.attachedMedia)
                        if (localMediaFileNameToPath.ContainsKey(mediaFileName))
                            multimediaHolder.AddMultimediaIfNotExist(localMediaFileNameToPath[mediaFileName],
                                MapSend.Multimedia.MediaUtils.GetMimeType(Path.GetExtension(mediaFileName)));
                        
            }

            return CompassSynchronization.SynchResult.OK;
        }

    }

}
