/*
 * How much of a user data object to take: geometry only, everything except geometry, or all.
 */
namespace MapEngine
{
    public enum UDSObjectPart
    {
        OnlyGeometry = 0,
        WithoutGeometry = 1,
        Full = 2
    }
}
