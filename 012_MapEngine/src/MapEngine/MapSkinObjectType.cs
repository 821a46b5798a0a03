/*
 * Object categories a map skin can style, numbered 0 to 5.
 */
namespace MapEngine
{
    public enum MapSkinObjectType
    {
        Line = 0,
        Area = 1,
        Point = 2,
        Label = 3,
        POI = 4,
        Shield = 5
    }
}
