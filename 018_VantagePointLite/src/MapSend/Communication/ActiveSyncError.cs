using System;

namespace MapSend.Communication
{
    /// <summary>
    /// Error codes of the device link (tnCRemoteAPIWrapper.GetLastError).
    /// </summary>
    public static class ActiveSyncError
    {
        /// <summary>
        /// Another program holds the connection to the unit.
        /// </summary>
        public const uint PortBusy = 5;
    }
}
