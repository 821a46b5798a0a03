using System;
using System.Collections.Generic;
using ThreadsInteraction;

namespace MapEngine
{
    public partial class UserDataDisplayContainer
    {
        /// <summary>
        /// Puts a waypoint on the map (its symbol is the icon). With remove_existing an object
        /// already shown under the same key is replaced; without it the one shown stays.
        /// </summary>
        public unsafe void Add(WaypointCachedData waypoint, bool remove_existing)
        {
            AddPoint(waypoint, waypoint.Longitude, waypoint.Latitude, remove_existing);
        }

        public unsafe void Add(GeocacheCachedData geocache, bool remove_existing)
        {
            AddPoint(geocache, geocache.Longitude, geocache.Latitude, remove_existing);
        }

        public void Add(UDSCachedData cachedData)
        {
            Add(cachedData, true);
        }

        /// <summary>
        /// Puts a route on the map as the line through its points.
        /// </summary>
        public unsafe void Add(RouteCachedData route)
        {
            DisplayedObject obj = NewObject(route);
            foreach (RoutePointCachedData point in route.Points)
                obj.points.Add(new tag_GPOINT { x = point.lon, y = point.lat });
            AddObject(obj);
        }

        /// <summary>
        /// Puts a track on the map as the line through its points, in its colour.
        /// </summary>
        public unsafe void Add(TrackCachedData track)
        {
            DisplayedObject obj = NewObject(track);
            obj.color = track.Color;
            foreach (TrackPointCachedData point in track.Points)
                obj.points.Add(new tag_GPOINT { x = point.lon, y = point.lat });
            AddObject(obj);
        }

        /// <summary>
        /// Puts an address (a search result or a contact) on the map under its icon.
        /// </summary>
        public unsafe void Add(AddressCachedData address, bool remove_existing)
        {
            DisplayedObject obj = new DisplayedObject();
            obj.id = address.id;
            obj.type = (uint)UserDataType.AddressBookContact;
            obj.origin = (uint)UserDataOrigin.LocalUDSData;
            obj.name = address.name;
            obj.icon = address.icon;
            // The position is a map point (y the negated latitude); the list keeps latitudes.
            MPoint pos = (MPoint)address.pos;
            obj.points.Add(new tag_GPOINT { x = pos.x, y = -pos.y });
            AddObject(obj, remove_existing);
        }

        private unsafe void AddPoint(UDSCachedData data, double lon, double lat, bool remove_existing)
        {
            DisplayedObject obj = NewObject(data);
            obj.points.Add(new tag_GPOINT { x = lon, y = lat });
            AddObject(obj, remove_existing);
        }

        private static DisplayedObject NewObject(UDSCachedData data)
        {
            DisplayedObject obj = new DisplayedObject();
            obj.id = data.ID;
            obj.type = (uint)data.UDSType;
            obj.origin = (uint)data.Origin;
            obj.name = data.Name;
            obj.icon = data.SymbolName;
            return obj;
        }

        private unsafe void AddObject(DisplayedObject obj, bool remove_existing = true)
        {
            Module1.CSLock(CSType.cmUdsCachedData, -1);
            if (remove_existing || !Module1.UserDatDispHasObject(m_data, obj.id, obj.type, obj.origin))
                Module1.UserDatDispAddObject(m_data, obj);
            Module1.CSUnlock(CSType.cmUdsCachedData);
        }
    }
}
