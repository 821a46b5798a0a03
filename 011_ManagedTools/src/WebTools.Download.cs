using System;
using System.IO;
using System.Net;


namespace ManagedTools
{
    public partial class WebTools
    {
        /// <summary>
        /// Number of equal source bands a web-Mercator tile is cut into when it is remapped to
        /// linear latitude (see CorrectTexture).
        /// </summary>
        private const int correctionBands = 8;

        public static void SetNGCodeAuthKey(string authKey)
        {
            auth_key = authKey;
            if (UpdateNGAuthKey != null)
                UpdateNGAuthKey(null, EventArgs.Empty);
        }

        /// <summary>
        /// Downloads url into data; dataSize receives the number of bytes. A zoom above 0 marks
        /// the answer as the web-Mercator tile in row tileY of that zoom level: it is then redrawn
        /// with linear latitude rows (a PNG). 0, 0 keeps the bytes as they came.
        /// </summary>
        public static DownloadResult DownloadData(string url, ref byte[] data, ref int dataSize, int tileY, int zoom)
        {
            dataSize = 0;
            HttpWebResponse response = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                response = (HttpWebResponse)request.GetResponse();
                if (response.StatusCode != HttpStatusCode.OK)
                    return DownloadResult.BadRespStatus;

                MemoryStream received = new MemoryStream();
                using (Stream stream = response.GetResponseStream())
                {
                    byte[] buffer = new byte[16384];
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                        received.Write(buffer, 0, read);
                }
                if (response.ContentLength > 0 && received.Length != response.ContentLength)
                    return DownloadResult.DownloadAborted;
                if (received.Length == 0)
                    return DownloadResult.BadResponse;

                data = received.ToArray();
                dataSize = data.Length;
                if (zoom > 0)
                    data = CorrectMercatorTile(ref data, dataSize, ref dataSize, tileY, zoom);
                return DownloadResult.Ok;
            }
            catch (WebException e)
            {
                HttpWebResponse errorResponse = e.Response as HttpWebResponse;
                if (e.Status == WebExceptionStatus.Timeout)
                    return DownloadResult.TimeoutError;
                if (errorResponse == null)
                    return (e.Status == WebExceptionStatus.ConnectFailure || e.Status == WebExceptionStatus.NameResolutionFailure)
                        ? DownloadResult.Unavailable : DownloadResult.DownloadAborted;
                if (errorResponse.StatusCode == HttpStatusCode.Forbidden || errorResponse.StatusCode == HttpStatusCode.Unauthorized)
                    return DownloadResult.Forbidden;
                if (errorResponse.StatusCode == HttpStatusCode.NotFound || errorResponse.StatusCode == HttpStatusCode.ServiceUnavailable)
                    return DownloadResult.Unavailable;
                return DownloadResult.BadRespStatus;
            }
            catch (Exception)
            {
                return DownloadResult.UnknownError;
            }
            finally
            {
                if (response != null)
                    response.Close();
            }
        }

        /// <summary>
        /// DownloadData, then writes the bytes to filename (its folder is created when missing).
        /// Nothing is written unless the download succeeded.
        /// </summary>
        public static DownloadResult DownloadFile(string url, string filename, ref int dataSize, int tileY, int zoom)
        {
            byte[] data = null;
            DownloadResult result = DownloadData(url, ref data, ref dataSize, tileY, zoom);
            if (result != DownloadResult.Ok)
                return result;

            string directory = Path.GetDirectoryName(filename);
            if (directory != "" && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            using (FileStream file = new FileStream(filename, FileMode.Create))
                file.Write(data, 0, dataSize);
            return DownloadResult.Ok;
        }

        /// <summary>
        /// Works out where each of the equal Mercator bands of the tile starts once the tile's
        /// latitude span is laid out linearly over 256 rows, and redraws the tile with it.
        /// </summary>
        private unsafe static byte[] CorrectMercatorTile(ref byte[] data, int size, ref int newSize, int tileY, int zoom)
        {
            double tileRows = 256.0 * (1 << zoom);
            double top = MercatorRowLatitude(tileY * 256.0, tileRows);
            double bottom = MercatorRowLatitude((tileY + 1) * 256.0, tileRows);
            int* pixelsTable = stackalloc int[correctionBands];
            for (int band = 0; band < correctionBands; band++)
            {
                double latitude = MercatorRowLatitude(tileY * 256.0 + band * 256.0 / correctionBands, tileRows);
                pixelsTable[band] = (int)Math.Round((top - latitude) / (top - bottom) * 256.0);
            }
            return CorrectTexture(ref data, size, ref newSize, pixelsTable, correctionBands);
        }

        private static double MercatorRowLatitude(double row, double totalRows)
        {
            double n = Math.PI * (1.0 - 2.0 * row / totalRows);
            return Math.Atan(Math.Sinh(n)) * 180.0 / Math.PI;
        }
    }
}
