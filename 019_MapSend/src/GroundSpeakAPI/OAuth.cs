using System;
using System.Net;

namespace MapSend.GroundSpeakAPI
{
    /// <summary>
    /// Signs the user in to the geocaching service and hands back the access token. A plain
    /// stand-in for the service's OAuth sign-in pages: the token is fetched from "OAuth" under the
    /// address of the client endpoint CustomBinding_ILive (the local Live service stand-in, see
    /// stubs/LiveService), with no page shown.
    /// </summary>
    public class OAuth
    {
        /// <summary>
        /// The access token, or null when the service hands out none. A service that can't be
        /// reached throws.
        /// </summary>
        public string Authorize()
        {
            Uri serviceAddress;
            using (LiveClient liveClient = new LiveClient("CustomBinding_ILive"))
            {
                serviceAddress = liveClient.Endpoint.Address.Uri;
            }

            using (WebClient webClient = new WebClient())
            {
                string token = webClient.DownloadString(new Uri(serviceAddress, "OAuth")).Trim();
                return token.Length > 0 ? token : null;
            }
        }
    }
}
