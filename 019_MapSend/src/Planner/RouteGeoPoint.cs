/*
 * Plain latitude and longitude pair; a default instance holds 0, 0.
 */
namespace MapSend.Planner
{
    using System.Runtime.CompilerServices;

    public struct RouteGeoPoint
    {
        public double Latitude;
        public double Longitude;
    }
}
