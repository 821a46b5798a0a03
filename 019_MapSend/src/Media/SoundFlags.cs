/*
 * Bit flags for a sound playback call, combined with bitwise OR; SND_SYNC is 0, so it adds no bit.
 */
namespace MapSend.Media
{
    using System.Runtime.CompilerServices;

    public enum SoundFlags
    {
        SND_SYNC,
        SND_ASYNC,
        SND_NODEFAULT,
        SND_MEMORY = 4,
        SND_LOOP = 8,
        SND_NOSTOP = 0x10,
        SND_PURGE = 0x40,
        SND_NOWAIT = 0x2000,
        SND_ALIAS = 0x10000,
        /// <summary>
        /// Includes the SND_ALIAS bit: 0x110000 = 0x100000 | 0x10000.
        /// </summary>
        SND_ALIAS_ID = 0x110000,
        SND_FILENAME = 0x20000,
        /// <summary>
        /// Includes the SND_MEMORY bit: 0x40004 = 0x40000 | 4.
        /// </summary>
        SND_RESOURCE = 0x40004
    }
}
