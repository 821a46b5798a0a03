/*
 * Enumerates seven data kinds, from waypoints to trips, for device support.
 */
namespace MapSend.Communication
{
    public enum DeviceSupportedType
    {
        Waypoint,
        Geocache,
        Route,
        Track,
        Contact,
        Media,
        Trip
    }
}
