using System;
using System.Collections.Generic;

using mgnUds;
using MapEngine;
using MapSend.Utils;

namespace MapSend.MyGPS
{
    /// <summary>
    /// Reads from the unit's store, with their geometry (coordinates, route and track points),
    /// cached objects listed without it, for UnitDataManager to assign to its cache.
    /// </summary>
    public class UnitDataGeometryLoad
    {
        /// <summary>
        /// One object to read: its ID in the unit's store and its kind.
        /// </summary>
        public class ObjectToLoad
        {
            public uint objID;
            public UserDataType objType;
        }

        private List<UDSCachedData> loadedGeometry = new List<UDSCachedData>();

        /// <summary>
        /// The cached data read by LoadGeometry, one per object found.
        /// </summary>
        public List<UDSCachedData> LoadedGeometry
        {
            get { return loadedGeometry; }
        }

        /// <summary>
        /// Reads each object's geometry; objects no longer in the store are left out.
        /// </summary>
        public void LoadGeometry(mgnCUdsGpxExchange remoteUds, List<ObjectToLoad> objects)
        {
            loadedGeometry.Clear();

            foreach (ObjectToLoad obj in objects)
            {
                UDSCachedData data = null;
                switch (obj.objType)
                {
                    case UserDataType.Waypoint:
                        mgnCUdsWayPoint wpt = UDSAccess.GetWaypointByID(remoteUds, obj.objID);
                        if (wpt != null)
                            data = new WaypointCachedData(wpt, UserDataOrigin.RemoteUDSData, UDSObjectPart.Full);
                        break;
                    case UserDataType.Geocache:
                        mgnCUdsGeoCache gc = UDSAccess.GetGeocacheByID(remoteUds, obj.objID);
                        if (gc != null)
                            data = new GeocacheCachedData(gc, UserDataOrigin.RemoteUDSData, UDSObjectPart.Full);
                        break;
                    case UserDataType.Route:
                        mgnCUdsRoute route = UDSAccess.GetRouteByID(remoteUds, obj.objID);
                        if (route != null)
                            data = new RouteCachedData(route, UserDataOrigin.RemoteUDSData, UDSObjectPart.Full);
                        break;
                    case UserDataType.Track:
                        mgnCUdsTrack track = UDSAccess.GetTrackByID(remoteUds, obj.objID);
                        if (track != null)
                            data = new TrackCachedData(track, UserDataOrigin.RemoteUDSData, UDSObjectPart.Full);
                        break;
                }
                if (data != null)
                    loadedGeometry.Add(data);
            }
        }
    }
}
