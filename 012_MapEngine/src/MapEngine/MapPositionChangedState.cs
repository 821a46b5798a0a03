/*
 * Kinds of map position change: rotate, zoom, scroll, or any other.
 */
namespace MapEngine
{
    public enum MapPositionChangedState
    {
        Rotate = 0,
        Zoom = 1,
        Scroll = 2,
        Other = 3
    }
}
