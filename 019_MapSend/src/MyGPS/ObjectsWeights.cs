/*
 * Fixed weights per object type, so one track (50) counts as much as fifty waypoints (1).
 */
namespace MapSend.MyGPS
{
    using System.Runtime.CompilerServices;

    public enum ObjectsWeights
    {
        WaypointWeight = 1,
        GeocacheWeight = 5,
        RouteWeight = 20,
        TrackWeight = 50
    }
}
