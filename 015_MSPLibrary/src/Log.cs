using System;

namespace MSPLibrary
{
    /// <summary>
    /// Log of an update download. The update wizard only closes it and never opens one, so it
    /// holds nothing to release.
    /// </summary>
    public class Log
    {
        public void Close()
        {
        }
    }
}
