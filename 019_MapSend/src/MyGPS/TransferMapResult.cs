/*
 * Outcome of copying a map: Success is 0, and the other values name why the copy did not complete.
 */
namespace MapSend.MyGPS
{
    using System.Runtime.CompilerServices;

    public enum TransferMapResult
    {
        Success,
        DeviceIsNotConnected,
        NoSDCard,
        MapIsNotExist,
        CopyIsCancelled
    }
}
