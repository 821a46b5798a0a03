using System;
using System.Collections.Generic;

using MapEngine;
using MapSend.Communication;
using MapSend.Utils;
using UserObjectsBase;

namespace MapSend.MyGPS.NewDBScheme
{
    /// <summary>
    /// The part of a synchronization that depends on the kind of unit. The base lists the objects
    /// of both sides and moves the chosen ones: from the unit to the PC first, then from the PC to
    /// the unit; on each way the media files go first, so that the objects can be linked to the
    /// copies. Subclasses read the unit's objects and write single objects to either side.
    /// </summary>
    public abstract class SyncImplBase
    {
        #region Variables

        protected UserObjectsManager localBase;
        protected MediaSyncBase mediaSync;
        protected DeviceProtocol.DeviceModel deviceModel;
        /// <summary>
        /// Set by Abort; checked between objects, so the object being moved is finished first.
        /// </summary>
        protected bool abort = false;
        protected CurrentAction curAction = CurrentAction.Idle;

        private uint objectsTotalQty = 0;
        private uint objectsTransferedQty = 0;
        private uint objectsTotalWeight = 0;
        private uint objectsTransferedWeight = 0;
        private bool copyingMedia = false;

        private UserObjectsList objectsCopiedToVP = new UserObjectsList();

        #endregion

        #region Constructors

        public SyncImplBase(UserObjectsManager localBase, MediaSyncBase mediaSync, DeviceProtocol.DeviceModel deviceModel)
        {
            this.localBase = localBase;
            this.mediaSync = mediaSync;
            this.deviceModel = deviceModel;
        }

        #endregion

        #region Properties

        public CurrentAction CurrentAction
        {
            get { return curAction; }
        }

        /// <summary>
        /// The PC's copies of the objects that the last synchronization brought from the unit.
        /// </summary>
        public UserObjectsList ObjectsCopiedToVP
        {
            get { return objectsCopiedToVP; }
        }

        #endregion

        #region Methods

        public virtual void Abort()
        {
            abort = true;
            mediaSync.Abort();
        }

        /// <summary>
        /// State of the work done on the unit's files after they are written (geocache images);
        /// units that do none stay Idle.
        /// </summary>
        public virtual void GetPostprocessingStat(out ECopyingImagesState status, out uint imagesProcessed, out uint imagesTotalQty)
        {
            status = ECopyingImagesState.Idle;
            imagesProcessed = 0;
            imagesTotalQty = 0;
        }

        /// <summary>
        /// Counters of the running transfer, media files included.
        /// </summary>
        public void GetCurrentStatistics(out uint totalQty, out uint transferedQty, out uint totalWeight, out uint transferedWeight)
        {
            totalQty = objectsTotalQty;
            transferedQty = objectsTransferedQty;
            totalWeight = objectsTotalWeight;
            transferedWeight = objectsTransferedWeight;

            if (copyingMedia)
            {
                uint mediaTotalQty, mediaQty, mediaTotalWeight, mediaWeight;
                mediaSync.GetCurrentStatistics(out mediaTotalQty, out mediaQty, out mediaTotalWeight, out mediaWeight);
                transferedQty += mediaQty;
                transferedWeight += mediaWeight;
            }
        }

        /// <summary>
        /// The PC's objects of the kinds the unit takes, with the PC's media files when asked and
        /// possible.
        /// </summary>
        public UserObjectsList EnumerateLocalObjects(bool media)
        {
            curAction = CurrentAction.Enumeration;
            try
            {
                DeviceSupportedType[] types = CurrentDevice.Device.CanImportDataTypes;
                UserObjectsList list = EnumerateUserObjects(localBase, types);
                if (media && !abort && IsMediaSynchronized(types))
                    list.AddRange(mediaSync.EnumerateLocalMedia(localBase));
                list.Sort();
                return list;
            }
            finally
            {
                curAction = CurrentAction.Idle;
            }
        }

        /// <summary>
        /// The unit's objects (only those of the given files, where the unit keeps files), with
        /// the unit's media files when asked and possible.
        /// </summary>
        public UserObjectsList EnumerateDeviceObjects(string[] onlyFilesToScan, bool media)
        {
            curAction = CurrentAction.Enumeration;
            try
            {
                UserObjectsList list = EnumerateRemoteUserObjects(onlyFilesToScan);
                if (media && !abort && IsMediaSynchronized(CurrentDevice.Device.CanExportDataTypes))
                    list.AddRange(mediaSync.EnumerateRemoteMedia());
                list.Sort();
                return list;
            }
            finally
            {
                curAction = CurrentAction.Idle;
            }
        }

        /// <summary>
        /// Moves remoteObjects to the PC, then localObjects to the unit (either may be null).
        /// operation says what happens to an equal object already on the other side.
        /// </summary>
        public void Synchronize(UserObjectsList localObjects, UserObjectsList remoteObjects, OperationsForEqualObjects operation)
        {
            objectsCopiedToVP = new UserObjectsList();
            objectsTotalQty = 0;
            objectsTotalWeight = 0;
            objectsTransferedQty = 0;
            objectsTransferedWeight = 0;
            foreach (UserObjectsList list in new UserObjectsList[] { localObjects, remoteObjects })
            {
                if (list == null)
                    continue;
                objectsTotalQty += (uint)list.Items.Count;
                objectsTotalWeight += (uint)list.TotalWeight;
            }

            curAction = CurrentAction.Transfering;
            try
            {
                if (remoteObjects != null && remoteObjects.Items.Count > 0)
                    TransferObjects(remoteObjects, false, operation);

                if (!abort && localObjects != null && localObjects.Items.Count > 0)
                {
                    BeforeTransferToDeviceStart();
                    try
                    {
                        TransferObjects(localObjects, true, operation);
                    }
                    finally
                    {
                        curAction = CurrentAction.Idle;
                        AfterTransferToDeviceFinish();
                    }
                }
            }
            finally
            {
                curAction = CurrentAction.Idle;
            }
        }

        private void TransferObjects(UserObjectsList objects, bool toDevice, OperationsForEqualObjects operation)
        {
            // The PC's version of an equal object stays: the unit's is replaced, the PC's kept.
            if (operation == OperationsForEqualObjects.KeepPC)
                operation = toDevice ? OperationsForEqualObjects.Replace : OperationsForEqualObjects.Skip;

            UserObjectsList media = new UserObjectsList();
            List<UserObjectsList.UserObjectInfo> userObjects = new List<UserObjectsList.UserObjectInfo>();
            foreach (UserObjectsList.UserObjectInfo info in objects.Items)
            {
                if (info.mediaObject != null)
                    media.Items.Add(info);
                else
                    userObjects.Add(info);
            }

            if (media.Items.Count > 0)
            {
                copyingMedia = true;
                try
                {
                    mediaSync.CopyMedia(media, toDevice);
                }
                finally
                {
                    copyingMedia = false;
                }
                objectsTransferedQty += (uint)media.Items.Count;
                objectsTransferedWeight += (uint)media.TotalWeight;
            }

            foreach (UserObjectsList.UserObjectInfo info in userObjects)
            {
                if (abort)
                    return;

                UserObjectsList.UserObjectInfo copy = toDevice ?
                    TransferFromVPToDevice(info, operation) : TransferFromDeviceToVP(info, operation);

                if (copy != null)
                {
                    if (toDevice)
                    {
                        mediaSync.UpdateMediaLinksFromVPToDevice(info, copy);
                    }
                    else
                    {
                        mediaSync.UpdateMediaLinksFromDeviceToVP(info, copy);
                        objectsCopiedToVP.Items.Add(copy);
                    }
                }

                objectsTransferedQty++;
                objectsTransferedWeight += (uint)info.Weight;
            }
        }

        private bool IsMediaSynchronized(DeviceSupportedType[] types)
        {
            return Array.IndexOf(types, DeviceSupportedType.Media) >= 0 && mediaSync.IsMediaSyncPossible;
        }

        /// <summary>
        /// The objects of a base of the given kinds, in the order of the kinds.
        /// </summary>
        protected UserObjectsList EnumerateUserObjects(UserObjectsManager objectsBase, DeviceSupportedType[] types)
        {
            UserObjectsList list = new UserObjectsList();
            foreach (DeviceSupportedType type in types)
            {
                IEnumerable<UserObject> objects = null;
                switch (type)
                {
                    case DeviceSupportedType.Waypoint:
                        objects = objectsBase.Waypoints;
                        break;
                    case DeviceSupportedType.Geocache:
                        objects = objectsBase.Geocaches;
                        break;
                    case DeviceSupportedType.Route:
                        objects = objectsBase.Routes;
                        break;
                    case DeviceSupportedType.Track:
                        objects = objectsBase.Tracks;
                        break;
                    case DeviceSupportedType.Contact:
                        objects = objectsBase.Contacts;
                        break;
                }
                if (objects == null)
                    continue;

                foreach (UserObject obj in objects)
                {
                    if (abort)
                        return list;
                    list.Add(obj);
                }
            }
            return list;
        }

        /// <summary>
        /// The unit's folder that holds GPX files of the kind; "" for kinds not kept in such a
        /// folder, null when the unit gives no folder.
        /// </summary>
        protected string GetFolderForType(DeviceSupportedType type)
        {
            DeviceProtocol.SpecialFolder folder;
            switch (type)
            {
                case DeviceSupportedType.Waypoint:
                    folder = DeviceProtocol.SpecialFolder.Waypoints;
                    break;
                case DeviceSupportedType.Geocache:
                    folder = DeviceProtocol.SpecialFolder.Geocaches;
                    break;
                case DeviceSupportedType.Route:
                    folder = DeviceProtocol.SpecialFolder.Routes;
                    break;
                case DeviceSupportedType.Track:
                    folder = DeviceProtocol.SpecialFolder.Tracks;
                    break;
                default:
                    return "";
            }
            return CurrentDevice.Device.GetSpecialFolderPath(folder);
        }

        protected abstract UserObjectsList EnumerateRemoteUserObjects(string[] onlyFilesToScan);

        /// <summary>
        /// Writes the unit's object into the PC's base; returns the PC's copy, null when nothing
        /// was written.
        /// </summary>
        protected abstract UserObjectsList.UserObjectInfo TransferFromDeviceToVP(UserObjectsList.UserObjectInfo objInfo,
            OperationsForEqualObjects operation);

        /// <summary>
        /// Writes the PC's object onto the unit; returns the unit's copy, null when nothing was
        /// written.
        /// </summary>
        protected abstract UserObjectsList.UserObjectInfo TransferFromVPToDevice(UserObjectsList.UserObjectInfo objInfo,
            OperationsForEqualObjects operation);

        protected virtual void BeforeTransferToDeviceStart()
        {
        }

        /// <summary>
        /// Runs after the objects have gone to the unit, also after an error or an abort.
        /// </summary>
        protected virtual void AfterTransferToDeviceFinish()
        {
        }

        #endregion
    }
}
