/*
 * Signature for handlers told when the map position changes, receiving
 * MapPositionChangedEventArgs.
 */
namespace MapEngine
{
    public delegate void MapPositionChangedEventHandler(object sender, MapPositionChangedEventArgs e);
}
