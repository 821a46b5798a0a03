/*
 * Sync stages run in declaration order, from Idle (0) through init, sync and post-processing; each
 * stage has a started value and a finished value.
 */
namespace MapSend.MyGPS
{
    using System.Runtime.CompilerServices;

    public enum CompassSyncStatus
    {
        Idle,
        InitStarted,
        InitFinished,
        SyncStarted,
        SyncFinished,
        PostProcessingStarted,
        PostProcessingFinished
    }
}
