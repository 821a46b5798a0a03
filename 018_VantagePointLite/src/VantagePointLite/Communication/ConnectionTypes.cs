using System;

namespace VantagePointLite.Communication
{
    /// <summary>
    /// Outcome of ConnectHelper.Connect.
    /// </summary>
    public enum ConnectionResult
    {
        ConnectedSuccessfully,
        DeviceNotFound,
        DeviceIsBusy
    }

    /// <summary>
    /// The kinds of device ConnectHelper tells apart.
    /// </summary>
    public enum DeviceType
    {
        Triton,
        Compass,
        Touch,
        Explorist,
        Unknown
    }

    public delegate void RAPIConnectionHandler(object sender, ConnectionData data);
}
