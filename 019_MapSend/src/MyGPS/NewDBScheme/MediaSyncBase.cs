/*
 * Lists media files on the PC and on the connected device, copies a chosen list in one direction,
 * and then points user objects' media links at the copied files. Both enumerations keep only files
 * with a known media extension that the subclass hook also accepts, and record each file's path
 * and size in a UserObjectsList. CopyMedia copies a file only when the destination is older than
 * the source. It records every source-to-destination pair in pathsMap and moves the counters that
 * GetCurrentStatistics reports. MassStorageMediaSync rewrites links from that map, so its link
 * updates must follow CopyMedia on the same instance. CompassMediaSync limits PC media to files
 * linked to a waypoint and puts device media in one Waypoints folder.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Windows.Forms;

using MapEngine;

using MapSend;
using MapSend.Utils;
using MapSend.Multimedia;

namespace MapSend.MyGPS.NewDBScheme
{
    /// <summary>
    /// Subclasses supply the device folders and may narrow which files enumeration accepts. The
    /// shared Abort flag and the counters let another caller stop or watch a running enumeration or
    /// copy.
    /// </summary>
    public abstract class MediaSyncBase
    {
        #region Variables

        /// <summary>
        /// Read only in the EnumerateRemoteMedia error path, where it is passed to the device
        /// connection check.
        /// </summary>
        private Communication.DeviceProtocol.DeviceModel deviceModel;
        /// <summary>
        /// Maps a lower-cased source path to the destination path of the same file. It is cleared
        /// when CopyMedia starts, and an entry is added for every non-null item, whether that item
        /// was copied or skipped.
        /// </summary>
        protected Dictionary<string, string> pathsMap = new Dictionary<string, string>();
        /// <summary>
        /// Checked between items, so setting it stops a loop before its next file but does not
        /// interrupt a copy already running.
        /// </summary>
        protected bool abort = false;
        /// <summary>
        /// Quantities count list items, and weights add up each item's Weight. All four are reset
        /// together at the start of CopyMedia.
        /// </summary>
        private uint objectsTotalQty = 0;
        private uint objectsTransferedQty = 0;
        private uint objectsTotalWeight = 0;
        private uint objectsTransferedWeight = 0;

        #endregion

        #region Constructors, destructors, etc.

        public MediaSyncBase(Communication.DeviceProtocol.DeviceModel deviceModel)
        {
            this.deviceModel = deviceModel;
        }

        #endregion

        #region Properties

        public abstract bool IsMediaSyncPossible { get; }

        #endregion

        #region Methods

        /// <summary>
        /// EnumerateRemoteMedia and CopyMedia clear the flag when they start, and
        /// EnumerateLocalMedia does not. An earlier Abort can therefore end a local enumeration at
        /// once.
        /// </summary>
        public void Abort()
        {
            this.abort = true;
        }

        /// <summary>
        /// Returns the values set by the latest CopyMedia. Before any copy all four are zero.
        /// </summary>
        public void GetCurrentStatistics(out uint totalQty, out uint transferedQty, out uint totalWeight, out uint transferedWeight)
        {
            totalQty = this.objectsTotalQty;
            transferedQty = this.objectsTransferedQty;
            totalWeight = this.objectsTotalWeight;
            transferedWeight = this.objectsTransferedWeight;
        }

        /// <summary>
        /// Collects every file under the profile media folder, plus the Attach folder under the
        /// application start-up path if that folder exists. If listing either folder throws, the
        /// result is an empty list rather than an error.
        /// </summary>
        public UserObjectsList EnumerateLocalMedia(UserObjectsBase.UserObjectsManager localBase)
        {
            List<string> mediaFiles = null;
            UserObjectsList mediaList = new UserObjectsList();

            try
            {
                mediaFiles = new List<string>(
                        Directory.GetFiles(UserProfile.CurrentProfile.MediaFolder,
                                            "*.*", SearchOption.AllDirectories));

                // Add attachments files lying in "Attach" subfolder
                string cmfFolder = Application.StartupPath;
                if (Directory.Exists(cmfFolder + "\\Attach\\"))
                {
                    mediaFiles.AddRange(
                        Directory.GetFiles(cmfFolder + "\\Attach\\",
                                            "*.*", SearchOption.AllDirectories));
                }
            }
            catch
            {
                return mediaList;
            }

            foreach (string filePath in mediaFiles)
            {
                if (this.abort)
                    return mediaList;

                // Check file type: media or not?
                if (MediaUtils.GetMediaTypeByExt(Path.GetExtension(filePath)) == MediaType.Unknown)
                    continue;

                // Check if file is acceptable for this sync type
                if (!this.AcceptLocalMediaAtEnumeration(localBase, filePath))
                    continue;

                // The size comes from the PC file at enumeration time. CopyMedia later sums it as
                // the item weight.
                mediaList.Add(filePath, Common.GetFileSize(filePath));
            }

            return mediaList;
        }

        /// <summary>
        /// Unlike the local enumeration, any failure here ends in a SyncException after the device
        /// connection check runs.
        /// </summary>
        public UserObjectsList EnumerateRemoteMedia()
        {
            this.abort = false;
            UserObjectsList mediaList = new UserObjectsList();

            try
            {
                string rootFolder = this.RemoteMediaFolder;
                // The search is recursive under the folder the subclass returns.
                List<Communication.DeviceProtocol.FileInfo> foundMedia =
                    Communication.CurrentDevice.Device.FindFiles(rootFolder, true);
                // The devices give no list for a folder that isn't there (the unit has no media yet).
                if (foundMedia == null)
                    foundMedia = new List<Communication.DeviceProtocol.FileInfo>();

                foreach (Communication.DeviceProtocol.FileInfo fi in foundMedia)
                {
                    // On abort the files accepted so far are returned as a partial list.
                    if (this.abort)
                        return mediaList;

                    // Check file type: media or not?
                    if (MediaUtils.GetMediaTypeByExt(Path.GetExtension(fi.filePath)) == MediaType.Unknown)
                        continue;

                    // Check if file is acceptable for this sync type
                    if (!this.AcceptRemoteMediaAtEnumeration(fi.filePath))
                        continue;

                    // The device reports the size in its own type, which is converted to long to
                    // match the local list.
                    mediaList.Add(fi.filePath, (long)fi.fileSize);
                }
            }
            catch
            {
                // Check communication with device
                SyncErrorChecker.CheckDeviceConnection(deviceModel);

                // Some unhandled exception. Internal error!
                throw new SyncException(Properties.Resources.stringUDSErrUnhandledEx);
            }

            return mediaList;
        }

        /// <summary>
        /// Copies each non-null media object toward the device when toDevice is true and to the PC
        /// otherwise. Progress is counted per item, so after an abort the counters show how far the
        /// copy got.
        /// </summary>
        public void CopyMedia(UserObjectsList mediaList, Boolean toDevice)
        {
            this.abort = false;
            this.pathsMap.Clear();

            // For example, three items weighing 10, 20 and 30 give totals of 3 and 60. After the
            // second item the transferred values are 2 and 30.
            this.objectsTotalQty = (uint)mediaList.Items.Count;
            this.objectsTransferedQty = 0;

            this.objectsTotalWeight = (uint)mediaList.TotalWeight;
            this.objectsTransferedWeight = 0;

            foreach (UserObjectsList.UserObjectInfo mediaInfo in mediaList.Items)
            {
                if (this.abort)
                    return;

                // Empty record -> get next
                if (mediaInfo.mediaObject == null)
                {
                    // Empty records still count as done, so the transferred values can reach the
                    // totals when the list finishes.
                    this.objectsTransferedQty++;
                    this.objectsTransferedWeight +=(uint)mediaInfo.Weight;
                    continue;
                }

                if (toDevice)
                    this.CopyMediaToDevice(mediaInfo.mediaObject);
                else
                    this.CopyMediaToVP(mediaInfo.mediaObject);

                this.objectsTransferedQty++;
                this.objectsTransferedWeight += (uint)mediaInfo.Weight;
            }
        }

        protected abstract string RemoteMediaFolder { get; }

        protected abstract string GetRemoteMediaFolderByType(MediaType mediaType);

        protected virtual bool AcceptLocalMediaAtEnumeration(UserObjectsBase.UserObjectsManager localBase,
            string filePath)
        {
            return true;
        }

        protected virtual bool AcceptRemoteMediaAtEnumeration(string filePath)
        {
            return true;
        }

        /// <summary>
        /// The destination is the local media folder for the file's type plus the file name, joined
        /// by plain concatenation, so that folder path must end with a separator. A second item
        /// with the same lower-cased source path makes pathsMap.Add throw.
        /// </summary>
        private void CopyMediaToVP(MediaObject media)
        {
            // Set destination
            string mediaFolder = MediaUtils.GetLocalMediaFolder(media.Type);
            if (!Directory.Exists(mediaFolder))
                Directory.CreateDirectory(mediaFolder);
            string dstFile = mediaFolder + Path.GetFileName(media.fileName);

            // Copy media
            DateTime pcTime = DateTime.MinValue;
            DateTime mediaTime = DateTime.MinValue;
            // If reading either time or the attribute check throws, rewrite stays true and the
            // file is copied anyway.
            bool rewrite = true;
            try
            {
                // Get times
                Communication.CurrentDevice.Device.GetFileTime(media.fileName, ref mediaTime);
                pcTime = FileOperationWrapper.GetLastWriteTime(dstFile);
                
                // Check if file on PC is up to date
                if (pcTime >= mediaTime)
                    rewrite = false;

                // Reset read-only attribute
                if (rewrite)
                    if ((File.GetAttributes(dstFile) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        File.SetAttributes(dstFile, FileAttributes.Normal);
            }
            catch
            {
            }

            if (rewrite)
            {
                Communication.CurrentDevice.Device.CopyFileToPC(media.fileName, dstFile);
                // Stamping the PC copy with the device time makes the next run compare equal times
                // and skip the file.
                if (File.Exists(dstFile))
                    FileOperationWrapper.SetLastWriteTime(dstFile, mediaTime);
            }

            // Save paths pair
            this.pathsMap.Add(media.fileName.ToLower(), dstFile);
        }

        /// <summary>
        /// The device folder is created before the time check, whether or not a copy follows. As in
        /// CopyMediaToVP, the path pair is recorded even when the copy is skipped.
        /// </summary>
        private void CopyMediaToDevice(MediaObject media)
        {
            // Set destination
            string mediaFolderDev = this.GetRemoteMediaFolderByType(media.Type);
            string dstFile = mediaFolderDev + Path.GetFileName(media.fileName);

            Communication.CurrentDevice.Device.CreateDirectory(mediaFolderDev);

            // Copy media
            DateTime vpTime = DateTime.MinValue;
            DateTime remoteTime = DateTime.MinValue;
            bool rewrite = true;
            try
            {
                // Get times
                Communication.CurrentDevice.Device.GetFileTime(dstFile, ref remoteTime);
                vpTime = FileOperationWrapper.GetLastWriteTime(media.fileName);

                // Check if file on VP is up to date
                if (remoteTime >= vpTime)
                    rewrite = false;
            }
            catch
            {
            }

            if (rewrite)
            {
                Communication.CurrentDevice.Device.CopyFileToDevice(media.fileName, dstFile);
                // The device file takes the PC file's time, so the next comparison finds the file
                // up to date.
                Communication.CurrentDevice.Device.SetFileTime(dstFile, vpTime);
            }

            // Save paths pair
            this.pathsMap.Add(media.fileName.ToLower(), dstFile);
        }

        #endregion

        #region Media links

        public abstract void UpdateMediaLinksFromVPToDevice(UserObjectsList.UserObjectInfo localObject,
            UserObjectsList.UserObjectInfo remoteObject);
        public abstract void UpdateMediaLinksFromDeviceToVP(UserObjectsList.UserObjectInfo remoteObject,
            UserObjectsList.UserObjectInfo localObject);

        #endregion
    }

    /// <summary>
    /// Both link directions share one routine, which swaps the source and destination objects.
    /// </summary>
    public abstract class MassStorageMediaSync : MediaSyncBase
    {
        public MassStorageMediaSync(Communication.DeviceProtocol.DeviceModel deviceModel) : base(deviceModel)
        {
        }

        #region Methods

        public override void UpdateMediaLinksFromDeviceToVP(UserObjectsList.UserObjectInfo remoteObject,
            UserObjectsList.UserObjectInfo localObject)
        {
            this.UpdateObjectMediaLinks(remoteObject.userObject, localObject.userObject);
        }

        public override void UpdateMediaLinksFromVPToDevice(UserObjectsList.UserObjectInfo localObject,
            UserObjectsList.UserObjectInfo remoteObject)
        {
            this.UpdateObjectMediaLinks(localObject.userObject, remoteObject.userObject);
        }

        /// <summary>
        /// Each media link on the source object whose path was recorded by the last CopyMedia
        /// becomes a new Media on the destination object, with the mapped path and the same type.
        /// The lookup lower-cases the path, so it ignores case. Links whose files were not copied
        /// in that run are skipped.
        /// </summary>
        private void UpdateObjectMediaLinks(UserObjectsBase.UserObject srcUserObj, UserObjectsBase.UserObject dstUserObj)
        {
            foreach (UserObjectsBase.Media m in srcUserObj.MediaList)
            {
                if (!this.pathsMap.ContainsKey(m.path.ToLower()))
                    continue;

                UserObjectsBase.Media mDst = new UserObjectsBase.Media();
                mDst.path = this.pathsMap[m.path.ToLower()];
                mDst.type = m.type;

                dstUserObj.UserObjectsManager.AddMediaToUserObject(mDst, dstUserObj);
            }
        }

        #endregion
    }

    public class CompassMediaSync : MassStorageMediaSync
    {
        public CompassMediaSync()
            : base(Communication.DeviceProtocol.DeviceModel.Compass)
        {
        }

        public override bool IsMediaSyncPossible
        {
            get { return true; }
        }

        /// <summary>
        /// Accepts a PC file only if a Media record in localBase with the same path, ignoring case,
        /// is attached to at least one Waypoint. The whole media list is scanned for every file.
        /// </summary>
        protected override bool AcceptLocalMediaAtEnumeration(UserObjectsBase.UserObjectsManager localBase, string filePath)
        {
            foreach (UserObjectsBase.Media media in localBase.MediaList)
            {
                if (!media.path.ToLower().Equals(filePath.ToLower()))
                    continue;

                foreach (UserObjectsBase.UserObject obj in media.UserObjects)
                    if (obj is UserObjectsBase.Waypoint)
                        return true;
            }

            return false;
        }

        protected override string RemoteMediaFolder
        {
            // The device's Multimedia special folder plus Waypoints. Remote enumeration searches
            // this folder recursively.
            get { return Communication.CurrentDevice.Device.GetSpecialFolderPath(Communication.DeviceProtocol.SpecialFolder.Multimedia) + "\\Waypoints\\"; }
        }

        protected override string GetRemoteMediaFolderByType(MediaType mediaType)
        {
            // Every media type goes to the same folder as RemoteMediaFolder, so the type argument
            // has no effect here.
            return Communication.CurrentDevice.Device.GetSpecialFolderPath(Communication.DeviceProtocol.SpecialFolder.Multimedia) + "\\Waypoints\\";
        }
    }
}
