using System;

namespace MapSend.MyGPS
{
    /// <summary>
    /// A map transfer that could not be done: why (status), and which map file on which side.
    /// </summary>
    public class TransferMapException : Exception
    {
        public TransferMapResult status;
        public string mapPath;
        public bool isMapOnDevice;

        public TransferMapException(TransferMapResult status, string mapPath, bool isMapOnDevice)
            : base(status.ToString())
        {
            this.status = status;
            this.mapPath = mapPath;
            this.isMapOnDevice = isMapOnDevice;
        }
    }
}
