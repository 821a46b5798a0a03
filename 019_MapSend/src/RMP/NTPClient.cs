using System;
using System.Net.Sockets;

namespace MapSend.RMP
{
    /// <summary>
    /// Reads the time from an internet time server (SNTP), so that subscription expiry is judged
    /// by a clock the user can't set back. The server is pool.ntp.org, or the host[:port] in the
    /// environment setting NTP_SERVER.
    /// </summary>
    public static class NTPClient
    {
        private const string DefaultServer = "pool.ntp.org";
        private const int NtpPort = 123;
        private const int Timeout = 5000;

        /// <summary>
        /// The server's time, in local time. Throws when the server doesn't answer.
        /// </summary>
        public static DateTime GetInternetTime()
        {
            string server = Environment.GetEnvironmentVariable("NTP_SERVER");
            if (string.IsNullOrEmpty(server))
            {
                server = DefaultServer;
            }
            int port = NtpPort;
            int colon = server.LastIndexOf(':');
            if (colon > 0)
            {
                port = int.Parse(server.Substring(colon + 1));
                server = server.Substring(0, colon);
            }

            // Request: version 3, mode 3 (client); the answer's transmit time stamp (bytes 40-47)
            // is seconds and fraction since 1900-01-01 UTC, big-endian.
            byte[] data = new byte[48];
            data[0] = 0x1B;
            using (UdpClient client = new UdpClient())
            {
                client.Client.ReceiveTimeout = Timeout;
                client.Connect(server, port);
                client.Send(data, data.Length);
                System.Net.IPEndPoint remote = null;
                data = client.Receive(ref remote);
            }
            if (data.Length < 48)
            {
                throw new InvalidOperationException("Short answer from the time server.");
            }

            ulong seconds = ((ulong)data[40] << 24) | ((ulong)data[41] << 16) | ((ulong)data[42] << 8) | data[43];
            ulong fraction = ((ulong)data[44] << 24) | ((ulong)data[45] << 16) | ((ulong)data[46] << 8) | data[47];
            double milliseconds = seconds * 1000.0 + fraction * 1000.0 / 0x100000000L;
            return new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(milliseconds).ToLocalTime();
        }
    }
}
