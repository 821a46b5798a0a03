using System;

namespace MapEngine
{
    /// <summary>
    /// Each value is a distinct bit, so types combine with OR; the next free bit is 65536.
    /// </summary>
    [Flags]
    public enum UserDataType
    {
        Unknown = 0,
        Waypoint = 1,
        Geocache = 2,
        UserPOI = 4,
        ViaPoint = 8,
        MapPOI = 16,
        Route = 32,
        Track = 64,
        Maneuver = 256,
        StreetRoute = 128,
        MapObject = 512,
        Balloon = 4096,
        Folder = 8192,
        Media = 2048,
        AddressBookContact = 1024,
        Trip = 16384,
        /// <summary>The icon of the position on the moving map (019's icon lists).</summary>
        MovingMap = 32768
    }
}
