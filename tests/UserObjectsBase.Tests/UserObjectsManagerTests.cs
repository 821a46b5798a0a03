/*
 * Tests UserObjectsManager by importing a sample GPX file, merging an equal waypoint under each
 * OperationsForEqualObjects value, exporting to GPX and importing again, and binary-serializing
 * the manager and a TrackLegend. Each test compares a manager's contents as the sorted text lines
 * that Describe builds against SampleObjects, so a change to either must keep the two in step.
 * Route links are checked by reference, so a test fails if a route point holds an equal copy
 * rather than the listed Waypoint instance. Each test instance works in its own temp folder,
 * created in the constructor and deleted in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UserObjectsBase;
using Xunit;

namespace UserObjectsBase.Tests
{
    public class UserObjectsManagerTests : IDisposable
    {
        /// <summary>
        /// Read from the test output folder, so sample.gpx must be copied there on build.
        /// </summary>
        static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.gpx");
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each test instance gets a
        /// distinct folder name.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "userobjects-" + Guid.NewGuid().ToString("N"));

        public UserObjectsManagerTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The recursive delete also removes any export.gpx a test wrote.
            Directory.Delete(dir, true);
        }

        static UserObjectsManager ImportSample()
        {
            UserObjectsManager manager = new UserObjectsManager();
            // The assert makes a failed import fail here, before any comparison runs.
            Assert.True(manager.Import(Sample, ImportDirection.FromGPXFile, true, true, true, true, true));
            return manager;
        }

        /// <summary>
        /// One line per object with the fields the tests compare, sorted.
        /// </summary>
        static string[] Describe(UserObjectsManager m)
        {
            // Sorting with ordinal order makes the result independent of collection order. Null or
            // empty fields still leave their spaces, so "Start" ends in two spaces and an unlinked
            // route point ends in a comma. Timestamps go to UTC in the "s" pattern, so the lines
            // do not depend on the local time zone.
            return m.Waypoints.Select(w => $"wpt {w.Name} {w.Latitude} {w.Longitude} {w.Elevation} {w.SymbolName} {w.Comment} {w.Description}")
                .Concat(m.Geocaches.Select(g => $"gc {g.WaypointName} {g.Name} {g.Latitude} {g.Longitude} {g.CacheID} {g.GeocacheType} {g.ContainerText} " +
                                                $"{g.Difficulty} {g.Terrain} {g.OwnerText} {g.Hint} {g.Url} logs:{string.Join("|", g.Logs.Select(l => l.Type))}"))
                .Concat(m.Routes.Select(r => $"rte {r.Name} {r.Comment} " +
                                             string.Join(" ", r.RoutePoints.Select(p => $"{p.Latitude},{p.Longitude},{p.Waypoint?.Name}"))))
                .Concat(m.Tracks.Select(t => $"trk {t.Name} " +
                                             string.Join(" ", t.TrackSegments.SelectMany(s => s.trackPoints)
                                                               .Select(p => $"{p.latitude},{p.longitude},{p.elevation},{p.timeStamp.ToUniversalTime():s}"))))
                .OrderBy(s => s, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// Already in ordinal order: "gc" &lt; "rte" &lt; "trk" &lt; "wpt", and "wpt Home" &lt;
        /// "wpt Start".
        /// </summary>
        static readonly string[] SampleObjects =
        {
            "gc GC1ABC Tiny cache 47.61 8.31 1234 Traditional Cache Micro 1.5 2 me Under the stone http://www.geocaching.com/seek/cache_details.aspx?wp=GC1ABC logs:Found it",
            "rte To work short way 47.5,8.25,Start 47.55,8.27,",
            "trk Walk 47.5,8.25,400,2010-05-01T12:00:00 47.501,8.252,402.5,2010-05-01T12:01:00",
            "wpt Home 47.5 8.25 410.5 Flag Blue front door my house",
            "wpt Start 47.5 8.25 400 Flag Orange  ",
        };

        [Fact]
        public void Import_LoadsGpxFile_AndSecondImportReplacesEqualObjects()
        {
            // A missing file makes Import return false rather than throw.
            Assert.False(new UserObjectsManager().Import(Path.Combine(dir, "missing.gpx"), ImportDirection.FromGPXFile, true, true, true, true, true));

            UserObjectsManager manager = ImportSample();
            Assert.Equal(SampleObjects, Describe(manager));
            Waypoint start = manager.Waypoints.Single(w => w.Name == "Start");
            // The route point refers to the same instance that is listed in Waypoints.
            Assert.Same(start, manager.Routes[0].RoutePoints[0].Waypoint);

            // Importing the same file again leaves each object listed once, with a new Start
            // instance and the route relinked to it.
            Assert.True(manager.Import(Sample, ImportDirection.FromGPXFile, true, true, true, true, true));

            Assert.Equal(SampleObjects, Describe(manager));
            Waypoint newStart = manager.Waypoints.Single(w => w.Name == "Start");
            Assert.NotSame(start, newStart);
            Assert.Same(newStart, manager.Routes[0].RoutePoints[0].Waypoint);
        }

        /// <summary>
        /// Arguments: the merge operation, whether the stored waypoint was edited first, the
        /// expected count of "Start" waypoints, and whether the incoming one ends up linked to the
        /// route.
        /// </summary>
        [Theory]
        [InlineData(OperationsForEqualObjects.Duplicate, false, 2, false)]
        [InlineData(OperationsForEqualObjects.Replace, false, 1, true)]
        [InlineData(OperationsForEqualObjects.Skip, false, 1, false)]
        [InlineData(OperationsForEqualObjects.Synchronize, false, 1, true)]
        [InlineData(OperationsForEqualObjects.Synchronize, true, 1, false)]
        public void AddUserObject_MergesEqualWaypointByOperation(OperationsForEqualObjects operation, bool storedEdited,
                                                                 int expectedCount, bool newOneLinked)
        {
            UserObjectsManager manager = ImportSample();
            Waypoint stored = manager.Waypoints.Single(w => w.Name == "Start");
            // Changing Comment after import is enough for Synchronize to keep the stored waypoint,
            // as the last data row expects.
            if (storedEdited)
                stored.Comment = "edited";
            // Latitude differs by 0.000001, yet the rows with a count of 1 show it is still
            // treated as equal to the stored waypoint.
            Waypoint incoming = new Waypoint { Name = "Start", Latitude = 47.500001, Longitude = 8.25, Comment = "incoming" };

            manager.AddUserObject(incoming, operation);

            Assert.Equal(expectedCount, manager.Waypoints.Count(w => w.Name == "Start"));
            // With Duplicate both are kept; otherwise exactly one of incoming and stored remains,
            // chosen by newOneLinked.
            Assert.Equal(expectedCount == 2 || newOneLinked, manager.Waypoints.Contains(incoming));
            Assert.Equal(expectedCount == 2 || !newOneLinked, manager.Waypoints.Contains(stored));
            // The route point follows the kept waypoint; with Duplicate it stays on the stored
            // one.
            Assert.Same(newOneLinked ? incoming : stored, manager.Routes[0].RoutePoints[0].Waypoint);
        }

        [Fact]
        public void Export_WritesGpxFileThatImportsToTheSameObjects()
        {
            UserObjectsManager manager = ImportSample();
            string file = Path.Combine(dir, "export.gpx");

            // Export runs as StartExport, one Export call per object, then EndExport with the
            // target file.
            manager.StartExport(ExportDirection.ToGPXFile);
            foreach (UserObject o in manager.Waypoints.Cast<UserObject>().Concat(manager.Geocaches).Concat(manager.Routes).Concat(manager.Tracks))
                manager.Export(o);
            manager.EndExport(file);

            UserObjectsManager reloaded = new UserObjectsManager();
            Assert.True(reloaded.Import(file, ImportDirection.FromGPXFile, true, true, true, true, true));
            Assert.Equal(SampleObjects, Describe(reloaded));
            // No file with "tmp" appended to the target's name is left beside it.
            Assert.False(File.Exists(file + "tmp"));
        }

        [Fact]
        public void BinarySaveAndLoad_RestoresObjectsAndRouteLinks()
        {
            UserObjectsManager manager = ImportSample();
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();

            formatter.Serialize(stream, manager);
            stream.Position = 0;
            UserObjectsManager loaded = (UserObjectsManager)formatter.Deserialize(stream);

            // Serializing the manager leaves IsModified false.
            Assert.False(manager.IsModified);
            Assert.Equal(SampleObjects, Describe(loaded));
            Waypoint start = loaded.Waypoints.Single(w => w.Name == "Start");
            Assert.Same(start, loaded.Routes[0].RoutePoints[0].Waypoint);
            // Deserialized waypoints point back to the new manager, not to the original.
            Assert.Same(loaded, start.UserObjectsManager);
        }

        [Fact]
        public void BinarySaveAndLoad_KeepsTheLegendDefaultColour()
        {
            TrackLegend legend = new TrackLegend();
            legend.SpeedInfo.defaultColor = System.Drawing.Color.Red;
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();

            formatter.Serialize(stream, legend);
            stream.Position = 0;
            TrackLegend loaded = (TrackLegend)formatter.Deserialize(stream);

            // Compared through ToArgb because Color equality also compares the named-color state,
            // not only the ARGB value.
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), loaded.SpeedInfo.defaultColor.ToArgb());
        }
    }
}
