/*
 * Map display modes, stored as explicit integer values 0 to 3.
 */
namespace MapEngine
{
    public enum MapMode
    {
        Normal = 0,
        Cosmos = 1,
        Raster = 2,
        Normal2D = 3
    }
}
