/*
 * Object kinds, with NotVisible at 0 and the rest following in order.
 */
namespace MapEngine
{
    public enum ObjectType
    {
        NotVisible = 0,
        Point,
        Area,
        Chain,
        TxtLabel,
        POIPoint
    }
}
