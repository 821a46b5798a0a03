using System;

namespace MapSend
{
    /// <summary>
    /// Error of a synchronization with the unit. The message is the text shown to the user.
    /// </summary>
    public class SyncException : Exception
    {
        public SyncException(string message)
            : base(message)
        {
        }
    }
}
