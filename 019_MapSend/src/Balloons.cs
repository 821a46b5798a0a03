using System;
using System.Collections.Generic;
using MapEngine;

namespace MapSend
{
    /// <summary>
    /// Map objects pinned on the map as balloons (a search result that is a point), each under its
    /// own id of type Balloon.
    /// </summary>
    public class Balloons
    {
        private Dictionary<uint, MapObjectInfoBase> balloons = new Dictionary<uint, MapObjectInfoBase>();
        private uint lastID = 0;

        /// <summary>
        /// Pins a map object; returns the descriptor it is known by from now on.
        /// </summary>
        public UserObjectDesc AddBalloon(MapObjectInfoBase mapObjectInfo)
        {
            lastID++;
            balloons.Add(lastID, mapObjectInfo);
            return new UserObjectDesc(lastID, UserDataType.Balloon, UserDataOrigin.LocalUDSData);
        }

        /// <summary>
        /// The map object pinned under the descriptor, or null.
        /// </summary>
        public MapObjectInfoBase GetBalloon(UserObjectDesc desc)
        {
            MapObjectInfoBase mapObjectInfo;
            if (desc.type == UserDataType.Balloon && balloons.TryGetValue(desc.id, out mapObjectInfo))
                return mapObjectInfo;
            return null;
        }
    }
}
