using System;
using System.Net.NetworkInformation;

namespace MSPLibrary
{
    /// <summary>
    /// Internet tells whether this machine is online.
    /// </summary>
    public class Internet
    {
        /// <summary>
        /// true when a network connection (other than loopback) is up.
        /// </summary>
        public bool IsConnectedToInternet()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
