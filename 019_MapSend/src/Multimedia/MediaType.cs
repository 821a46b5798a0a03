/*
 * Media category stored as a uint; Image is 0 and the default, and Unknown is 4.
 */
namespace MapSend.Multimedia
{
    using System.Runtime.CompilerServices;

    public enum MediaType : uint
    {
        Image,
        Audio,
        Video,
        Recording,
        Unknown
    }
}
