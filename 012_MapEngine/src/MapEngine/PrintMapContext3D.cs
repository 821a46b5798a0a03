/*
 * Stores the MapView2 given at construction in a protected field without checking or copying it.
 */
using MapInfoAccess;

namespace MapEngine
{
    public partial class PrintMapContext3D
    {
        protected MapView2 mapView;

        public PrintMapContext3D(MapView2 main_map)
        {
            mapView = main_map;
        }
    }

}
