/*
 * Tests KML import into a UserObjectsManager and KML export through the static ExportKML calls.
 * Import tests write a small KML file and check which placemarks become waypoints or routes, and
 * how coordinates, elevations and times are read. The export test feeds one object of each kind
 * between StartExport and EndExport. It then parses the written file back through Placemarks,
 * which flattens each placemark to one string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using ImportExportKML;
using UserObjectsBase;
using Xunit;

namespace ImportExportKML.Tests
{
    public class KmlTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "kml-" + Guid.NewGuid().ToString("N"));

        public KmlTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Import_PointBecomesWaypoint_LineStringBecomesRoute()
        {
            string file = Path.Combine(dir, "in.kml");
            // There are three placemarks: a named point, an unnamed point that must be skipped,
            // and a named line inside a folder. Coordinates are lon,lat,ele, and the line's tuples
            // are separated by uneven spaces.
            File.WriteAllText(file,
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<kml xmlns=""http://www.opengis.net/kml/2.2"">
  <Document>
    <Placemark><name>Summit</name><description>top</description><TimeStamp><when>2010-05-01T12:00:00Z</when></TimeStamp>
      <Point><coordinates>8.25,47.5,412.5</coordinates></Point></Placemark>
    <Placemark><description>no name, skipped</description><Point><coordinates>8,47,0</coordinates></Point></Placemark>
    <Folder><name>Walks</name>
      <Placemark><name>Ridge</name><description>walk</description>
        <LineString><coordinates>8.25,47.5,400 8.26,47.51,410.6  8.27,47.52,420 </coordinates></LineString></Placemark>
    </Folder>
  </Document>
</kml>");
            UserObjectsManager manager = new UserObjectsManager();

            // With both flags true, points and lines are imported; the same call with both false,
            // below, imports neither.
            ImportKML.Import(file, manager, true, true);

            Waypoint w = Assert.Single(manager.Waypoints);
            // Latitude and longitude come back from KML's lon,lat order. Elevation 412.5 becomes
            // 413, so import rounds halves up. The symbol defaults to Flag Orange, and the
            // description becomes Comment.
            Assert.Equal(("Summit", 47.5, 8.25, 413.0), (w.Name, w.Latitude, w.Longitude, w.Elevation));
            Assert.Equal(("Flag Orange", "top"), (w.SymbolName, w.Comment));
            // The when value is UTC; comparing after ToUniversalTime makes the check independent
            // of the kind the time is stored with.
            Assert.Equal(new DateTime(2010, 5, 1, 12, 0, 0, DateTimeKind.Utc), w.time.ToUniversalTime());
            Route r = Assert.Single(manager.Routes);
            Assert.Equal(("Ridge", "walk"), (r.Name, r.Comment));
            // 410.6 rounds to 411, while 400 and 420 stay as they are.
            Assert.Equal(new[] { (47.5, 8.25, 400.0), (47.51, 8.26, 411.0), (47.52, 8.27, 420.0) },
                         r.RoutePoints.Select(p => (p.Latitude, p.Longitude, p.Elevation)).ToArray());

            UserObjectsManager none = new UserObjectsManager();
            ImportKML.Import(file, none, false, false);
            Assert.Empty(none.Waypoints);
            Assert.Empty(none.Routes);
        }

        [Fact]
        public void Import_LineStringTuplesOnSeparateLines_AllBecomeRoutePoints()
        {
            string file = Path.Combine(dir, "lines.kml");
            File.WriteAllText(file,
"<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document>\n" +
"<Placemark><name>Ridge</name><LineString><coordinates>\n\t8.25,47.5,400\n\t8.26,47.51,410\r\n\t8.27,47.52,420\n</coordinates></LineString></Placemark>\n" +
"</Document></kml>\n");
            UserObjectsManager manager = new UserObjectsManager();

            ImportKML.Import(file, manager, true, true);

            Assert.Equal(new[] { (47.5, 8.25, 400.0), (47.51, 8.26, 410.0), (47.52, 8.27, 420.0) },
                         Assert.Single(manager.Routes).RoutePoints.Select(p => (p.Latitude, p.Longitude, p.Elevation)).ToArray());
        }

        [Fact]
        public void Export_WritesOneFolderOfPlacemarksPerKind()
        {
            // Elevation 410.7 is expected as 410 in the output, so export truncates where import
            // rounds.
            Waypoint waypoint = new Waypoint { Name = "Home", Latitude = 47.5, Longitude = 8.25, Elevation = 410.7, Comment = "door" };
            waypoint.time = new DateTime(2010, 5, 1, 12, 0, 0, DateTimeKind.Utc);
            // No time is set here; the expected when is the default built below from a local date
            // converted to UTC.
            Geocache geocache = new Geocache { WaypointName = "GC1ABC", Name = "Tiny cache", Latitude = 47.61, Longitude = 8.31 };
            Route route = new Route { Name = "To work", Comment = "short" };
            route.AddRoutePoint(new RoutePoint(47.5, 8.25) { Elevation = 400 });
            route.AddRoutePoint(new RoutePoint(47.55, 8.27));
            Track track = new Track { Name = "Walk", Comment = "morning" };
            TrackSegment segment = new TrackSegment();
            segment.trackPoints.Add(new TrackPoint { latitude = 47.5, longitude = 8.25, elevation = 400.9, timeStamp = new DateTime(2010, 5, 1, 12, 1, 0, DateTimeKind.Utc) });
            segment.trackPoints.Add(new TrackPoint { latitude = 47.501, longitude = 8.252 });
            track.TrackSegments.Add(segment);
            string file = Path.Combine(dir, "out.kml");

            // The export calls take no document, so ExportKML holds the collection between them.
            // StartExport begins it, each Export call adds a placemark and returns true, and
            // EndExport writes the file.
            ExportKML.StartExport();
            Assert.True(ExportKML.ExportWayPoint(waypoint));
            Assert.True(ExportKML.ExportGeoCache(geocache));
            Assert.True(ExportKML.ExportRoute(route));
            Assert.True(ExportKML.ExportTrack(track));
            ExportKML.EndExport(file);

            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            Assert.Equal("kml", doc.DocumentElement.Name);
            string cacheTime = new DateTime(2000, 1, 1).ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss");
            // There is one folder per kind, in this order. The geocache name gets a (Geocache)
            // suffix and its Name becomes the description. A route has no when, a track's when is
            // its one point time, and missing elevations are written as 0.
            Assert.Equal(new[]
            {
                "WayPoints|Home|door|8.25,47.5,410|2010-05-01T12:00:00",
                "GeoCaches|GC1ABC (Geocache)|Tiny cache|8.31,47.61,0|" + cacheTime,
                "Routes|To work|short|8.25,47.5,400 8.27,47.55,0|",
                "Tracks|Walk|morning|8.25,47.5,400 8.252,47.501,0|2010-05-01T12:01:00",
            }, Placemarks(doc));
        }

        /// <summary>
        /// folder|name|description|coordinates|when for each placemark, in document order.
        /// </summary>
        static string[] Placemarks(XmlDocument doc)
        {
            List<string> result = new List<string>();
            // local-name() matches elements whatever their KML namespace, which a plain name test
            // would miss. The ../ path then reads the enclosing folder's name.
            foreach (XmlNode folder in doc.SelectNodes("//*[local-name()='Folder']"))
            {
                foreach (XmlNode p in folder.SelectNodes("*[local-name()='Placemark']"))
                {
                    // Missing nodes become empty strings, so a placemark without a time still
                    // yields five fields.
                    string Text(string path) => p.SelectSingleNode(path)?.InnerText.Trim() ?? "";
                    result.Add(string.Join("|", Text("../*[local-name()='name']"), Text("*[local-name()='name']"),
                                           Text("*[local-name()='description']"), Text(".//*[local-name()='coordinates']"),
                                           Text("*[local-name()='TimeStamp']/*[local-name()='when']")));
                }
            }
            return result.ToArray();
        }
    }
}
