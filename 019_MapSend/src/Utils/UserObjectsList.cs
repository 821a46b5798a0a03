using System;
using System.Collections.Generic;
using System.IO;

using MapEngine;
using MapSend.Multimedia;
using MapSend.MyGPS;
using mgnUds;
using UserObjectsBase;

namespace MapSend.Utils
{
    /// <summary>
    /// The objects offered for a synchronization with a unit: user objects of a user-data base,
    /// records of a unit's store, and media files, each with its kind, name and weight (its share
    /// of the work, for the progress).
    /// </summary>
    public class UserObjectsList
    {
        /// <summary>
        /// One object of the list: exactly one of userObject, udsObject and mediaObject is set.
        /// </summary>
        public class UserObjectInfo
        {
            public UserObject userObject;
            public mgnUdsObjectBaseRoot udsObject;
            public MediaObject mediaObject;

            public UserObjectInfo(UserObject userObject)
            {
                this.userObject = userObject;
            }

            public UserObjectInfo(mgnUdsObjectBaseRoot udsObject)
            {
                this.udsObject = udsObject;
            }

            public UserObjectInfo(MediaObject mediaObject)
            {
                this.mediaObject = mediaObject;
            }

            /// <summary>
            /// Kind of the object (Media for a media file).
            /// </summary>
            public UserDataType Type
            {
                get
                {
                    if (mediaObject != null || udsObject is mgnCUdsMultiMedia)
                        return UserDataType.Media;
                    if (userObject is Waypoint || udsObject is mgnCUdsWayPoint)
                        return UserDataType.Waypoint;
                    if (userObject is Geocache || udsObject is mgnCUdsGeoCache)
                        return UserDataType.Geocache;
                    if (userObject is Route || udsObject is mgnCUdsRoute)
                        return UserDataType.Route;
                    if (userObject is Track || udsObject is mgnCUdsTrack)
                        return UserDataType.Track;
                    return UserDataType.AddressBookContact;
                }
            }

            /// <summary>
            /// Kind of media of a media file; Unknown for the other objects.
            /// </summary>
            public MediaType MediaType
            {
                get
                {
                    if (mediaObject != null)
                        return mediaObject.Type;
                    mgnCUdsMultiMedia media = udsObject as mgnCUdsMultiMedia;
                    if (media != null && !media.MimeType.IsNull())
                        return MediaUtils.GetMediaTypeByMime(media.MimeType);
                    return MediaType.Unknown;
                }
            }

            /// <summary>
            /// Name of the object as stored (a media file's name without its folder).
            /// </summary>
            public string Name
            {
                get
                {
                    if (userObject != null)
                        return userObject.Name;
                    if (mediaObject != null)
                        return Path.GetFileName(mediaObject.fileName);
                    mgnCUdsGeoCache geocache = udsObject as mgnCUdsGeoCache;
                    if (geocache != null)
                        return geocache.CacheName;
                    string name = null;
                    if (udsObject is mgnCUdsWayPoint)
                        name = (udsObject as mgnCUdsWayPoint).Name;
                    else if (udsObject is mgnCUdsRoute)
                        name = (udsObject as mgnCUdsRoute).Name;
                    else if (udsObject is mgnCUdsTrack)
                        name = (udsObject as mgnCUdsTrack).Name;
                    else if (udsObject is mgnCUdsMultiMedia)
                        name = Path.GetFileName((udsObject as mgnCUdsMultiMedia).Name);
                    return name ?? "";
                }
            }

            /// <summary>
            /// Name shown to the user: a waypoint's name without the coordinates added to it.
            /// </summary>
            public string NameUI
            {
                get
                {
                    if (userObject != null)
                        return new UserObjectHolder(userObject).NameUI ?? Name;
                    if (udsObject is mgnCUdsWayPoint)
                        return UDSAccess.GetWaypointNameWithoutCoords(Name);
                    return Name;
                }
            }

            /// <summary>
            /// Share of the synchronization work (MyGPS.ObjectsWeights; a contact weighs as a
            /// waypoint, a media file by its size).
            /// </summary>
            public int Weight
            {
                get
                {
                    if (mediaObject != null)
                        return mediaObject.Weight;
                    return WeightOf(Type);
                }
            }

            /// <summary>
            /// Weight of an object of the kind (not a media file).
            /// </summary>
            internal static int WeightOf(UserDataType type)
            {
                switch (type)
                {
                    case UserDataType.Geocache:
                        return (int)ObjectsWeights.GeocacheWeight;
                    case UserDataType.Route:
                        return (int)ObjectsWeights.RouteWeight;
                    case UserDataType.Track:
                        return (int)ObjectsWeights.TrackWeight;
                    default:
                        return (int)ObjectsWeights.WaypointWeight;
                }
            }
        }

        private List<UserObjectInfo> items = new List<UserObjectInfo>();

        public List<UserObjectInfo> Items
        {
            get { return items; }
        }

        public void Add(UserObject userObject)
        {
            items.Add(new UserObjectInfo(userObject));
        }

        public void Add(mgnUdsObjectBaseRoot udsObject)
        {
            items.Add(new UserObjectInfo(udsObject));
        }

        /// <summary>
        /// Adds a media file.
        /// </summary>
        public void Add(string fileName, long fileSize)
        {
            items.Add(new UserObjectInfo(new MediaObject(fileName, fileSize)));
        }

        public void AddRange(UserObjectsList anotherList)
        {
            if (anotherList != null)
                items.AddRange(anotherList.Items);
        }

        /// <summary>
        /// Orders the objects by kind (media files by kind of media), then by name.
        /// </summary>
        public void Sort()
        {
            items.Sort(delegate(UserObjectInfo x, UserObjectInfo y)
            {
                int compare = ((int)x.Type).CompareTo((int)y.Type);
                if (compare == 0)
                    compare = ((int)x.MediaType).CompareTo((int)y.MediaType);
                if (compare == 0)
                    compare = String.Compare(x.Name, y.Name, StringComparison.CurrentCulture);
                return compare;
            });
        }

        /// <summary>
        /// Sum of the weights of the objects.
        /// </summary>
        public int TotalWeight
        {
            get
            {
                int weight = 0;
                foreach (UserObjectInfo info in items)
                    weight += info.Weight;
                return weight;
            }
        }

        /// <summary>
        /// Releases the unit's store records held by the list (user objects and files hold
        /// nothing to release).
        /// </summary>
        public void DisposeObjects()
        {
            foreach (UserObjectInfo info in items)
            {
                if (info.udsObject != null)
                    info.udsObject.Dispose();
            }
        }
    }
}
