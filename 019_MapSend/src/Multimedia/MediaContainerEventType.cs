/*
 * Kind of change made to a media container: an item added or removed.
 */
namespace MapSend.Multimedia
{
    using System.Runtime.CompilerServices;

    public enum MediaContainerEventType
    {
        Added,
        Removed
    }
}
