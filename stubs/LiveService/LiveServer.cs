// Stands in for the geocaching "Live" web service (contract GroundSpeakAPI.ILive) that 019's
// LiveClient calls, speaking SOAP 1.1 over HTTP as 019_MapSend/app.config's endpoint
// CustomBinding_ILive does. Its geocaches come from the GPX files given to it, and each file is
// also one of the account's pocket queries. It answers the operations the program calls
// (GetAPILimits, SearchForGeocaches, GetMoreGeocaches, GetPocketQueryList,
// GetPocketQueryZippedFile) and hands out access tokens at <address>OAuth, where the sign-in
// fetches them. Every account is a Basic member unless Premium is set by the caller.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using GPXParser;
using MapSend.GroundSpeakAPI;

namespace LiveService
{
    public class LiveServer : IDisposable
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string ServiceNamespace = "http://tempuri.org/";
        private const int StatusOK = 0;
        private const int StatusNotAuthorized = 2;
        private const int StatusNotFound = 3;
        /// <summary>Full geocaches one account may download a day.</summary>
        private const int DailyFullCaches = 6000;

        /// <summary>The service's cache type and container ids by their names in the GPX files.</summary>
        private static readonly Dictionary<string, long> TypeIds = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase) {
            { "Traditional Cache", 2 }, { "Multi-cache", 3 }, { "Virtual Cache", 4 }, { "Letterbox Hybrid", 5 },
            { "Event Cache", 6 }, { "Unknown Cache", 8 }, { "Project APE Cache", 9 }, { "Webcam Cache", 11 },
            { "Locationless (Reverse) Cache", 12 }, { "Cache In Trash Out Event", 13 }, { "Earthcache", 137 },
            { "Mega-Event Cache", 453 }, { "GPS Adventures Exhibit", 1304 }, { "Wherigo Cache", 1858 } };
        private static readonly Dictionary<string, long> ContainerIds = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase) {
            { "Not chosen", 1 }, { "Micro", 2 }, { "Regular", 3 }, { "Large", 4 }, { "Virtual", 5 }, { "Other", 6 }, { "Small", 8 } };

        private class PocketQuery
        {
            public PQData Data;
            public string FileName;
        }

        private class Account
        {
            public int FullCachesLeft = DailyFullCaches;
            /// <summary>The results of the account's last search, which GetMoreGeocaches pages through.</summary>
            public List<Geocache> LastSearch;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly List<Geocache> geocaches = new List<Geocache>();
        private readonly List<PocketQuery> pocketQueries = new List<PocketQuery>();
        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private Thread thread;

        /// <summary>
        /// Serves at address (an http prefix ending with '/') the geocaches of the given GPX files.
        /// </summary>
        public LiveServer(string address, IEnumerable<string> gpxFiles)
        {
            Address = address;
            listener.Prefixes.Add(address);
            foreach (string file in gpxFiles)
                Load(file);
        }

        public string Address { get; private set; }

        /// <summary>
        /// The membership level of every account: Basic, or Premium when set.
        /// </summary>
        public bool Premium { get; set; }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Listen) { IsBackground = true, Name = "LiveServer" };
            thread.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        #region GPX files

        private void Load(string file)
        {
            GPXDocument document = new GPXDocument();
            if (!document.LoadDataFromFile(file))
                throw new IOException("Not a GPX file: " + file);

            List<Geocache> fileCaches = document.Geocaches.Select(ToGeocache).ToList();
            // Additional waypoints share the cache code after its two-letter prefix (PK12AB of GC12AB).
            foreach (GPXWaypoint waypoint in document.Waypoints)
            {
                string name = waypoint.Name;
                Geocache owner = fileCaches.FirstOrDefault(gc => name.Length > 2 && gc.Code.Length > 2 && gc.Code.Substring(2) == name.Substring(2));
                if (owner == null)
                    continue;
                owner.AdditionalWaypoints.Add(new AdditionalWaypoint {
                    Code = name, Name = waypoint.Desc, Type = waypoint.Type, Latitude = waypoint.Latitude, Longitude = waypoint.Longitude,
                    Comment = waypoint.Cmt, Description = waypoint.Desc, Url = waypoint.URL, UrlName = waypoint.URLName,
                    UTCEnteredDate = waypoint.Time.ToUniversalTime() });
            }
            geocaches.AddRange(fileCaches);

            // The file is a pocket query of the same name; its GUID stays the same from run to run.
            string queryName = Path.GetFileNameWithoutExtension(file);
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(queryName));
            pocketQueries.Add(new PocketQuery {
                FileName = file,
                Data = new PQData { GUID = new Guid(hash), Name = queryName, DateLastGenerated = File.GetLastWriteTimeUtc(file) } });
        }

        private static Geocache ToGeocache(GPXGeocache gc)
        {
            long id;
            long.TryParse(gc.CacheID, out id);
            return new Geocache {
                ID = id, Code = gc.WaypointName, Name = gc.Name, Url = gc.URL, PlacedBy = gc.PlacedBy,
                CacheType = new GeocacheType { GeocacheTypeName = gc.GroundspeakType },
                ContainerType = new ContainerType { ContainerTypeName = gc.ContainerText },
                Latitude = gc.Latitude, Longitude = gc.Longitude, Difficulty = gc.Difficulty, Terrain = gc.Terrain,
                Available = gc.Available, Archived = gc.Archived, Country = gc.Country, State = gc.State,
                DateCreated = gc.Time, UTCPlaceDate = gc.Time.ToUniversalTime(),
                ShortDescription = gc.ShortDescription, LongDescription = gc.Long_description, EncodedHints = gc.EncodedHints,
                GeocacheLogs = gc.Logs.Select(log => new GeocacheLog {
                    ID = long.TryParse(log.LogID, out id) ? id : 0, VisitDate = log.Date,
                    LogType = new WptLogType { WptLogTypeName = log.Type },
                    Finder = new Member { UserName = log.FinderText, Id = long.TryParse(log.FinderID, out id) ? id : (long?)null },
                    LogText = log.Text, LogIsEncoded = log.TextEncoded }).ToList(),
                Attributes = gc.Attributes.Select(a => new MapSend.GroundSpeakAPI.Attribute { AttributeTypeID = a.AttributeID, IsOn = a.Inc == 1 }).ToList(),
                Trackables = gc.TravelBugs.Select(tb => new Trackable { Name = tb.Name }).ToList(),
                AdditionalWaypoints = new List<AdditionalWaypoint>() };
        }

        /// <summary>
        /// A lite geocache leaves out the descriptions, hint, logs, attributes, trackables and
        /// additional waypoints.
        /// </summary>
        private static Geocache Lite(Geocache gc)
        {
            return new Geocache {
                ID = gc.ID, Code = gc.Code, Name = gc.Name, Url = gc.Url, PlacedBy = gc.PlacedBy, CacheType = gc.CacheType,
                ContainerType = gc.ContainerType, Latitude = gc.Latitude, Longitude = gc.Longitude, Difficulty = gc.Difficulty,
                Terrain = gc.Terrain, Available = gc.Available, Archived = gc.Archived, Country = gc.Country, State = gc.State,
                DateCreated = gc.DateCreated, UTCPlaceDate = gc.UTCPlaceDate };
        }

        #endregion

        #region Operations

        private object GetAPILimits(string accessToken)
        {
            Account account;
            StatusResponse status = Authorize(accessToken, out account);
            return new GetAPILimitsResponse {
                Status = status,
                Limits = account == null ? null : new APILimits { ForMembershipType = Premium ? MembershipLevel.Premium : MembershipLevel.Basic } };
        }

        private object SearchForGeocaches(SearchForGeocachesRequest request)
        {
            Account account;
            StatusResponse status = Authorize(request.AccessToken, out account);
            if (account == null)
                return new GetGeocacheDataResponse { Status = status };

            IEnumerable<Geocache> found = geocaches;
            if (request.CacheCode != null && request.CacheCode.CacheCodes != null)
                found = found.Where(gc => request.CacheCode.CacheCodes.Contains(gc.Code, StringComparer.OrdinalIgnoreCase));
            if (request.GeocacheType != null && request.GeocacheType.GeocacheTypeIds != null)
                found = found.Where(gc => request.GeocacheType.GeocacheTypeIds.Contains(IdOf(TypeIds, gc.CacheType.GeocacheTypeName)));
            if (request.GeocacheContainerSize != null && request.GeocacheContainerSize.GeocacheContainerSizeIds != null)
                found = found.Where(gc => request.GeocacheContainerSize.GeocacheContainerSizeIds.Contains(IdOf(ContainerIds, gc.ContainerType.ContainerTypeName)));
            if (request.Difficulty != null)
                found = found.Where(gc => gc.Difficulty >= request.Difficulty.MinDifficulty && gc.Difficulty <= request.Difficulty.MaxDifficulty);
            if (request.Terrain != null)
                found = found.Where(gc => gc.Terrain >= request.Terrain.MinTerrain && gc.Terrain <= request.Terrain.MaxTerrain);
            if (request.PointRadius != null && request.PointRadius.Point != null)
            {
                // Nearest first.
                LatLngPoint point = request.PointRadius.Point;
                found = found.Select(gc => new { gc, distance = Distance(point, gc) })
                    .Where(x => x.distance <= request.PointRadius.DistanceInMeters)
                    .OrderBy(x => x.distance).Select(x => x.gc);
            }
            account.LastSearch = found.ToList();
            return Page(account, 0, request.MaxPerPage, request.IsLite);
        }

        private object GetMoreGeocaches(GetMoreGeocachesRequest request)
        {
            Account account;
            StatusResponse status = Authorize(request.AccessToken, out account);
            if (account == null)
                return new GetGeocacheDataResponse { Status = status };
            if (account.LastSearch == null)
                return new GetGeocacheDataResponse { Status = new StatusResponse { StatusCode = StatusNotFound, StatusMessage = "There is no search to continue." } };
            return Page(account, request.StartIndex, request.MaxPerPage, request.IsLite);
        }

        private object GetPocketQueryList(string accessToken)
        {
            Account account;
            StatusResponse status = Authorize(accessToken, out account);
            return new GetPocketQueryListResponse {
                Status = status,
                PocketQueryList = account == null ? null : pocketQueries.Select(pq => pq.Data).ToList() };
        }

        private object GetPocketQueryZippedFile(string accessToken, Guid pocketQueryGuid)
        {
            Account account;
            StatusResponse status = Authorize(accessToken, out account);
            if (account == null)
                return new GetPocketQueryZippedFileResponse { Status = status };
            PocketQuery query = pocketQueries.FirstOrDefault(pq => pq.Data.GUID == pocketQueryGuid);
            if (query == null)
                return new GetPocketQueryZippedFileResponse { Status = new StatusResponse { StatusCode = StatusNotFound, StatusMessage = "No pocket query " + pocketQueryGuid + "." } };

            MemoryStream zip = new MemoryStream();
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (Stream entry = archive.CreateEntry(query.Data.Name + ".gpx").Open())
            using (FileStream gpx = File.OpenRead(query.FileName))
                gpx.CopyTo(entry);
            return new GetPocketQueryZippedFileResponse { Status = status, ZippedFile = Convert.ToBase64String(zip.ToArray()) };
        }

        /// <summary>
        /// The account of a token this service handed out, or null with a status saying why not.
        /// </summary>
        private StatusResponse Authorize(string accessToken, out Account account)
        {
            lock (accounts)
            {
                if (accessToken != null && accounts.TryGetValue(accessToken, out account))
                    return new StatusResponse { StatusCode = StatusOK, StatusMessage = "OK" };
            }
            account = null;
            return new StatusResponse { StatusCode = StatusNotAuthorized, StatusMessage = "The access token is not valid." };
        }

        /// <summary>
        /// The results [startIndex, startIndex + maxPerPage) of the account's last search. Full
        /// geocaches count against the account's daily quota.
        /// </summary>
        private static GetGeocacheDataResponse Page(Account account, int startIndex, int maxPerPage, bool isLite)
        {
            List<Geocache> page = account.LastSearch.Skip(startIndex).Take(maxPerPage).ToList();
            if (isLite)
                page = page.Select(Lite).ToList();
            else
                account.FullCachesLeft = Math.Max(0, account.FullCachesLeft - page.Count);
            return new GetGeocacheDataResponse {
                Status = new StatusResponse { StatusCode = StatusOK, StatusMessage = "OK" },
                Geocaches = page,
                CacheLimits = new CacheLimit { CachesLeft = account.FullCachesLeft } };
        }

        private static long IdOf(Dictionary<string, long> ids, string name)
        {
            long id;
            return name != null && ids.TryGetValue(name, out id) ? id : 0;
        }

        /// <summary>Great-circle distance in metres.</summary>
        private static double Distance(LatLngPoint point, Geocache gc)
        {
            double k = Math.PI / 180;
            double dLat = (gc.Latitude.Value - point.Latitude) * k;
            double dLon = (gc.Longitude.Value - point.Longitude) * k;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(point.Latitude * k) * Math.Cos(gc.Latitude.Value * k) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * 6371000 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        #endregion

        #region HTTP and SOAP

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { Handle(context); });
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                // Any GET to a path ending in /OAuth gets a new account and token at once, with no
                // credentials and no user consent, unlike an OAuth provider, which issues an
                // access token only after the user has signed in and authorized the application.
                if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath.EndsWith("/OAuth", StringComparison.OrdinalIgnoreCase))
                {
                    // The sign-in: a new account and its token.
                    string token = Guid.NewGuid().ToString("N");
                    lock (accounts)
                        accounts.Add(token, new Account());
                    Reply(response, 200, "text/plain", Encoding.UTF8.GetBytes(token));
                    return;
                }

                XElement envelope = XElement.Load(context.Request.InputStream);
                XElement call = envelope.Element(XName.Get("Body", SoapNamespace)).Elements().First();
                string operation = call.Name.LocalName;
                object result;
                lock (this)
                    result = Invoke(operation, call);
                if (result == null)
                {
                    Reply(response, 500, "text/xml; charset=utf-8", Fault("The operation " + operation + " is not served here."));
                    return;
                }

                MemoryStream body = new MemoryStream();
                using (XmlWriter writer = XmlWriter.Create(body, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    writer.WriteStartElement("s", "Envelope", SoapNamespace);
                    writer.WriteStartElement("s", "Body", SoapNamespace);
                    writer.WriteStartElement(operation + "Response", ServiceNamespace);
                    new DataContractSerializer(result.GetType(), operation + "Result", ServiceNamespace).WriteObject(writer, result);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                Reply(response, 200, "text/xml; charset=utf-8", body.ToArray());
            }
            catch (Exception e)
            {
                try
                {
                    Reply(response, 500, "text/xml; charset=utf-8", Fault(e.Message));
                }
                catch (Exception)
                {
                }
            }
        }

        private object Invoke(string operation, XElement call)
        {
            switch (operation)
            {
                case "GetAPILimits":
                    return GetAPILimits(Parameter(call, "accessToken"));
                case "SearchForGeocaches":
                    return SearchForGeocaches(Parameter<SearchForGeocachesRequest>(call, "request"));
                case "GetMoreGeocaches":
                    return GetMoreGeocaches(Parameter<GetMoreGeocachesRequest>(call, "request"));
                case "GetPocketQueryList":
                    return GetPocketQueryList(Parameter(call, "accessToken"));
                case "GetPocketQueryZippedFile":
                    return GetPocketQueryZippedFile(Parameter(call, "accessToken"), new Guid(Parameter(call, "pocketQueryGuid")));
                default:
                    return null;
            }
        }

        private static string Parameter(XElement call, string name)
        {
            XElement parameter = call.Element(XName.Get(name, ServiceNamespace));
            return parameter == null ? null : parameter.Value;
        }

        private static T Parameter<T>(XElement call, string name)
        {
            XElement parameter = call.Element(XName.Get(name, ServiceNamespace));
            using (XmlReader reader = parameter.CreateReader())
                return (T)new DataContractSerializer(typeof(T), name, ServiceNamespace).ReadObject(reader);
        }

        private static byte[] Fault(string message)
        {
            XNamespace s = SoapNamespace;
            XElement fault = new XElement(s + "Envelope", new XAttribute(XNamespace.Xmlns + "s", SoapNamespace),
                new XElement(s + "Body", new XElement(s + "Fault",
                    new XElement("faultcode", "s:Server"), new XElement("faultstring", message))));
            return Encoding.UTF8.GetBytes(fault.ToString(SaveOptions.DisableFormatting));
        }

        private static void Reply(HttpListenerResponse response, int statusCode, string contentType, byte[] body)
        {
            response.StatusCode = statusCode;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        #endregion
    }
}
