/*
 * Keeps media attachments in step between user objects on a device, reached through a UDS GPX
 * exchange, and local user objects, translating file names through the inherited pathsMap, whose
 * lookups use lower-cased keys. Device to local reads the remote object's multimedia list and adds
 * a local media entry for each name found in the map. Local to device creates one multimedia
 * record per mapped local path, links it to the remote object by its kind, and writes it. Both
 * directions handle only waypoints, geocaches, routes and tracks, using the two type-dispatch
 * helpers at the end.
 */
using System;
using MapSend.Multimedia;
using static MapSend.Utils.UserObjectsList;
using mgnUds;

namespace MapSend.MyGPS.NewDBScheme
{
    public class TritonMediaSync : MediaSyncBase
    {
        #region Fields

        /// <summary>
        /// Exchange handed to every multimedia record created in UpdateMediaLinksFromVPToDevice.
        /// </summary>
        mgnCUdsGpxExchange remoteUds;

        #endregion

        public TritonMediaSync(Communication.DeviceProtocol.DeviceModel devModel, mgnCUdsGpxExchange remoteUds)
            : base(devModel)
        {
            this.remoteUds = remoteUds;
        }

        public override bool IsMediaSyncPossible
        {
            get
            {
                // Sync needs a device that can transfer media and a multimedia storage area
                // reporting a nonzero total size; a total of zero turns sync off even when
                // transfer is supported.
                bool isMediaSyncPosible = Communication.CurrentDevice.Device.CanTransferMedia;
                if (isMediaSyncPosible)
                {
                    UInt64 multimediaFreeBytesAvailable = 0, multimediaTotalNumberOfBytes = 0, multimediaTotalNumberOfFreeBytes = 0;
                    Communication.CurrentDevice.Device.GetDiskFreeSpace(Communication.DeviceProtocol.SpecialFolder.Multimedia, out multimediaFreeBytesAvailable, out multimediaTotalNumberOfBytes, out multimediaTotalNumberOfFreeBytes);
                    if (multimediaTotalNumberOfBytes == 0)
                    {
                        isMediaSyncPosible = false;
                    }
                }
                return isMediaSyncPosible;
            }
        }

        #region Methods

        public override void UpdateMediaLinksFromDeviceToVP(UserObjectInfo remoteObject, UserObjectInfo localObject)
        {
            // Null for object kinds other than the four handled, so such objects get no links.
            mgnCUdsMultiMediaList remoteMediaList = GetUdsObjMediaList(remoteObject.udsObject);

            if (remoteMediaList == null)
            {
                return;
            }

            foreach (mgnCUdsMultiMedia remoteMedia in remoteMediaList)
            {
                if (remoteMedia.IsNull()) continue;

                // Lower-cased so the lookup matches the lower-cased keys whatever case the device
                // reports.
                string remoteMediaFullName = ((string)remoteMedia.Name).ToLower();

                if (pathsMap.ContainsKey(remoteMediaFullName))
                {
                    UserObjectsBase.Media media = new UserObjectsBase.Media();

                    media.path = pathsMap[remoteMediaFullName];
                    media.type = (string)remoteMedia.MimeType;

                    UserObjectsBase.UserObject localUserObject = localObject.userObject;
                    localUserObject.UserObjectsManager.AddMediaToUserObject(media, localUserObject);
                }

                // Each record is disposed whether or not it matched, and the list itself after the
                // loop.
                remoteMedia.Dispose();
            }

            remoteMediaList.Dispose();
        }

        public override void UpdateMediaLinksFromVPToDevice(UserObjectInfo localObject, UserObjectInfo remoteObject)
        {
            foreach (UserObjectsBase.Media localMedia in localObject.userObject.MediaList)
            {
                // Local media whose lower-cased path is not in the map are skipped and never reach
                // the device.
                if (pathsMap.ContainsKey(localMedia.path.ToLower()))
                {
                    mgnCUdsMultiMedia newMedia = new mgnCUdsMultiMedia(remoteUds);
                    newMedia.Name = pathsMap[localMedia.path.ToLower()];
                    newMedia.MimeType = localMedia.type;
                    // A record is written only once linked to its owner; records for unsupported
                    // kinds are disposed without being written.
                    if (AttachUDSObjectToMedia(newMedia, remoteObject.udsObject))
                    {
                        newMedia.Write();
                    }
                    newMedia.Dispose();
                }
            }
        }

        #endregion

        #region Properties

        protected override string RemoteMediaFolder
        {
            get { return @"\SDMMC\"; }
        }

        protected override string GetRemoteMediaFolderByType(MediaType mediaType)
        {
            return MediaUtils.GetRemoteMediaFolder(mediaType);
        }

        /// <summary>
        /// Tries waypoint, geocache, route, then track, and returns the first match's multimedia
        /// list.
        /// </summary>
        mgnCUdsMultiMediaList GetUdsObjMediaList(mgnUdsObjectBaseRoot udsObject)
        {
            mgnCUdsWayPoint waypoint = udsObject as mgnCUdsWayPoint;
            if (waypoint != null)
            {
                return waypoint.MultiMedia();
            }
            mgnCUdsGeoCache geoCache = udsObject as mgnCUdsGeoCache;
            if (geoCache != null)
            {
                return (geoCache).MultiMedia();
            }
            mgnCUdsRoute route = udsObject as mgnCUdsRoute;
            if (route != null)
            {
                return route.MultiMedia();
            }
            mgnCUdsTrack track = udsObject as mgnCUdsTrack;
            if (track != null)
            {
                return (track).MultiMedia();
            }
            return null;
        }

        /// <summary>
        /// Sets the owner property that fits the object's kind and reports success; returns false
        /// for any other kind, leaving the record unlinked.
        /// </summary>
        bool AttachUDSObjectToMedia(mgnCUdsMultiMedia newMedia, mgnUdsObjectBaseRoot udsObject)
        {
            mgnCUdsWayPoint waypoint = udsObject as mgnCUdsWayPoint;
            if (waypoint != null)
            {
                newMedia.WayPoint = waypoint;
                return true;
            }
            mgnCUdsGeoCache geoCache = udsObject as mgnCUdsGeoCache;
            if (geoCache != null)
            {
                newMedia.GeoCache = geoCache;
                return true;
            }mgnCUdsRoute route = udsObject as mgnCUdsRoute;
            if (route != null)
            {
                newMedia.Route = route;
                return true;
            }
            mgnCUdsTrack track = udsObject as mgnCUdsTrack;
            if (track != null)
            {
                newMedia.Track = track;
                return true;
            }
            return false;
        }

        #endregion
    }
}
