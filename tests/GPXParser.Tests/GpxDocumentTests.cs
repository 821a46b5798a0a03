/*
 * Reads sample.gpx, rebuilds every waypoint, geocache, route and track in a new document through
 * the parser's own setters and Add methods, saves that copy into a temporary directory and reads
 * it back. Both the directly loaded document and the reloaded copy must pass the same value
 * checks, so a field lost by either the reader or the writers fails the test. Each test instance
 * gets its own directory, created in the constructor and removed in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using GPXParser;
using Xunit;

namespace GPXParser.Tests
{
    public class GpxDocumentTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format (32 hex digits, no dashes) gives each instance its own folder, so
        /// test runs never share out.gpx.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "gpxparser-" + Guid.NewGuid().ToString("N"));

        public GpxDocumentTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The recursive flag also deletes the saved out.gpx; without it Delete throws because
            // the folder is not empty.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Writes every object of source into a new document through the parser's own writers.
        /// </summary>
        static GPXDocument CopyThroughWriters(GPXDocument source)
        {
            // Every object below is built against doc, which is the target's XmlDocument read
            // after FillGpxDocument(false) has run on it.
            GPXDocument target = new GPXDocument();
            target.FillGpxDocument(false);
            var doc = target.XmlDocument;

            foreach (GPXWaypoint w in source.Waypoints)
            {
                // Top-level waypoints and geocaches get null as the second argument and no Add
                // call. Only the assertions on the reloaded file show that they reach the saved
                // document.
                var n = new GPXWaypoint(doc, null);
                n.Latitude = w.Latitude; n.Longitude = w.Longitude; n.Elevation = w.Elevation;
                n.Time = w.Time; n.Name = w.Name; n.Cmt = w.Cmt; n.Desc = w.Desc; n.Sym = w.Sym; n.Type = w.Type;
            }
            foreach (GPXGeocache g in source.Geocaches)
            {
                var n = new GPXGeocache(doc, null);
                n.Latitude = g.Latitude; n.Longitude = g.Longitude; n.Time = g.Time;
                n.WaypointName = g.WaypointName; n.URL = g.URL; n.URLName = g.URLName; n.Sym = g.Sym; n.Type = g.Type;
                n.CacheID = g.CacheID; n.Available = g.Available; n.Archived = g.Archived;
                n.Name = g.Name; n.PlacedBy = g.PlacedBy; n.OwnerText = g.OwnerText; n.OwnerID = g.OwnerID;
                n.GroundspeakType = g.GroundspeakType; n.GroundspeakTypeId = g.GroundspeakTypeId;
                n.ContainerText = g.ContainerText; n.ContainerId = g.ContainerId;
                n.Difficulty = g.Difficulty; n.Terrain = g.Terrain; n.Country = g.Country; n.State = g.State;
                n.ShortDescription = g.ShortDescription; n.Long_description = g.Long_description; n.EncodedHints = g.EncodedHints;
                foreach (GPXLog l in g.Logs)
                {
                    var nl = new GPXLog(doc);
                    nl.LogID = l.LogID; nl.Date = l.Date; nl.Type = l.Type; nl.FinderText = l.FinderText;
                    nl.FinderID = l.FinderID; nl.Text = l.Text; nl.TextEncoded = l.TextEncoded;
                    n.AddGPXLog(nl);
                }
                foreach (GPXTravelBug b in g.TravelBugs)
                {
                    var nb = new GPXTravelBug(doc);
                    nb.TBSID = b.TBSID; nb.Ref = b.Ref; nb.Name = b.Name;
                    n.AddGPXTravelBug(nb);
                }
                foreach (GPXAttribute a in g.Attributes)
                {
                    var na = new GPXAttribute(doc);
                    na.AttributeID = a.AttributeID; na.Inc = a.Inc; na.Text = a.Text;
                    n.AddGPXAttribute(na);
                }
            }
            foreach (GPXRoute r in source.Routes)
            {
                var n = new GPXRoute(doc);
                n.Name = r.Name; n.Comment = r.Comment;
                foreach (GPXRoutePoint p in r.RoutePoints)
                {
                    var np = new GPXRoutePoint(doc);
                    np.Latitude = p.Latitude; np.Longitude = p.Longitude; np.Elevation = p.Elevation; np.Time = p.Time;
                    // Only route points that carry a waypoint get one here. Route point 1 in the
                    // sample has none, and the test asserts it is still null after the reload.
                    if (p.gpxWaypoint != null)
                    {
                        // Top-level waypoints pass null here, but this call passes the route
                        // point. The test expects this waypoint back as the route point's
                        // gpxWaypoint and not in d.Waypoints, which must hold exactly one entry.
                        var pw = new GPXWaypoint(doc, np);
                        pw.Name = p.gpxWaypoint.Name; pw.Sym = p.gpxWaypoint.Sym;
                    }
                    // The route point is added only after its coordinates and optional waypoint
                    // have been set.
                    n.AddGPXRoutePoint(np);
                }
            }
            foreach (GPXTrack t in source.Tracks)
            {
                var n = new GPXTrack(doc);
                n.Name = t.Name;
                foreach (GPXTrackSegment s in t.TrackSegments)
                {
                    var ns = new GPXTrackSegment(doc);
                    foreach (GPXTrackPoint p in s.TrackPoints)
                    {
                        var np = new GPXTrackPoint(doc);
                        np.Latitude = p.Latitude; np.Longitude = p.Longitude; np.Elevation = p.Elevation; np.Time = p.Time;
                        ns.AddGPXTrackPoint(np);
                    }
                    n.AddGPXTrackSegment(ns);
                }
            }
            return target;
        }

        [Fact]
        public void LoadSaveLoad_KeepsWaypointsRouteTrackAndGeocache()
        {
            // sample.gpx is looked up beside the test assembly, so it has to be copied to the
            // build output.
            string input = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.gpx");
            string output = Path.Combine(dir, "out.gpx");

            GPXDocument first = new GPXDocument();
            Assert.True(first.LoadDataFromFile(input));
            // The copy is saved, not first, so the written file comes only from values that passed
            // through the writer setters.
            CopyThroughWriters(first).Save(output);
            GPXDocument second = new GPXDocument();
            Assert.True(second.LoadDataFromFile(output));

            // The same checks run on both documents. first tests the reader alone, and second
            // tests the writers followed by the reader.
            foreach (GPXDocument d in new[] { first, second })
            {
                GPXWaypoint w = Assert.Single(d.Waypoints);
                Assert.Equal(("Home", 47.5, 8.25, 410.5), (w.Name, w.Latitude, w.Longitude, w.Elevation));
                Assert.Equal(("front door", "my house", "flag blue", "Waypoint"), (w.Cmt, w.Desc, w.Sym, w.Type));
                // Times are compared after ToUniversalTime, so the check holds whether the parser
                // returns a local or a UTC DateTime.
                Assert.Equal(new DateTime(2010, 5, 1, 12, 0, 0, DateTimeKind.Utc), w.Time.ToUniversalTime());

                GPXGeocache g = Assert.Single(d.Geocaches);
                Assert.Equal(("GC1ABC", "Tiny cache", "1234", 47.61, 8.31), (g.WaypointName, g.Name, g.CacheID, g.Latitude, g.Longitude));
                Assert.Equal((true, false, "me", "me", "42"), (g.Available, g.Archived, g.PlacedBy, g.OwnerText, g.OwnerID));
                Assert.Equal(("Traditional Cache", 2, "Micro", 2), (g.GroundspeakType, g.GroundspeakTypeId, g.ContainerText, g.ContainerId));
                Assert.Equal((1.5, 2.0, "Switzerland", "Zurich"), (g.Difficulty, g.Terrain, g.Country, g.State));
                Assert.Equal(("Short", "Long text", "Under the stone"), (g.ShortDescription, g.Long_description, g.EncodedHints));
                Assert.Equal("Tiny cache", g.URLName);
                GPXLog log = Assert.Single(g.Logs);
                // TextEncoded must come back false. A bool written badly or missing from the file
                // would show up here after the reload.
                Assert.Equal(("7", "Found it", "bob", "9", "TFTC", false), (log.LogID, log.Type, log.FinderText, log.FinderID, log.Text, log.TextEncoded));
                Assert.Equal(new DateTime(2010, 5, 2, 8, 0, 0, DateTimeKind.Utc), log.Date.ToUniversalTime());
                GPXTravelBug bug = Assert.Single(g.TravelBugs);
                Assert.Equal(("5", "TB12", "Bug"), (bug.TBSID, bug.Ref, bug.Name));
                GPXAttribute attr = Assert.Single(g.Attributes);
                Assert.Equal((1, 1, "Dogs"), (attr.AttributeID, attr.Inc, attr.Text));

                GPXRoute r = Assert.Single(d.Routes);
                Assert.Equal(("To work", "short way"), (r.Name, r.Comment));
                Assert.Equal(2, r.RoutePoints.Count);
                // Name and Sym come from the waypoint nested in route point 0, while Elevation
                // comes from the route point itself.
                Assert.Equal(("Start", "Flag", 400.0), (r.RoutePoints[0].gpxWaypoint.Name, r.RoutePoints[0].gpxWaypoint.Sym, r.RoutePoints[0].Elevation));
                Assert.Equal((47.55, 8.27), (r.RoutePoints[1].Latitude, r.RoutePoints[1].Longitude));
                Assert.Null(r.RoutePoints[1].gpxWaypoint);

                GPXTrack t = Assert.Single(d.Tracks);
                Assert.Equal("Walk", t.Name);
                var points = Assert.Single(t.TrackSegments).TrackPoints;
                // Coordinates are compared as exact doubles, so for example 47.501 and 402.5 must
                // be written and parsed back without any change in value.
                Assert.Equal(new[] { (47.5, 8.25, 400.0), (47.501, 8.252, 402.5) },
                             points.Select(p => (p.Latitude, p.Longitude, p.Elevation)).ToArray());
                Assert.Equal(new DateTime(2010, 5, 1, 12, 1, 0, DateTimeKind.Utc), points[1].Time.ToUniversalTime());
            }
        }
    }
}
