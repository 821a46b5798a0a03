/*
 * Tests reading and writing geocaches in the LOC format through the static class aliased as Loc.
 * ImportSample writes a two-cache file into the test's temp folder and imports it. Describe
 * flattens each geocache to one pipe-separated string, sorted ordinally so comparisons do not
 * depend on import order.
 */
using System;
using System.IO;
using System.Linq;
using UserObjectsBase;
using Xunit;
using Loc = ImportExportLOC.ImportExportLOC;

namespace ImportExportLOC.Tests
{
    public class LocTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "loc-" + Guid.NewGuid().ToString("N"));

        public LocTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Fields are waypoint name, cache ID, name, lat, lon, type, URL and URL text. The second
        /// cache has no link, so its last two fields are empty, and its name keeps the &lt; and
        /// &amp; taken from CDATA.
        /// </summary>
        static readonly string[] Caches =
        {
            "GC1ABC|GC1ABC|Tiny cache by me|47.61|8.31|Traditional Cache|http://www.geocaching.com/seek/cache_details.aspx?wp=GC1ABC|Cache Details",
            "GC2XYZ|GC2XYZ|Second <one> & more|-33.5|151.25|Traditional Cache||",
        };

        static string[] Describe(UserObjectsManager m)
        {
            return m.Geocaches.Select(g => string.Join("|", g.WaypointName, g.CacheID, g.Name, g.Latitude, g.Longitude, g.GeocacheType, g.Url, g.UrlName))
                              .OrderBy(s => s, StringComparer.Ordinal).ToArray();
        }

        UserObjectsManager ImportSample()
        {
            string file = Path.Combine(dir, "in.loc");
            File.WriteAllText(file,
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<loc version=""1.0"" src=""Groundspeak"">
<waypoint>
  <name id=""GC1ABC""><![CDATA[Tiny cache by me]]></name>
  <coord lat=""47.61"" lon=""8.31""/>
  <type>Geocache</type>
  <link text=""Cache Details"">http://www.geocaching.com/seek/cache_details.aspx?wp=GC1ABC</link>
</waypoint>
<waypoint>
  <name id=""GC2XYZ""><![CDATA[Second <one> & more]]></name>
  <coord lat=""-33.5"" lon=""151.25""/>
  <type>Geocache</type>
</waypoint>
</loc>");
            UserObjectsManager manager = new UserObjectsManager();
            Loc.Import(file, manager);
            return manager;
        }

        [Fact]
        public void Import_ReadsGeocaches_AndSkipsOnesAlreadyStored()
        {
            UserObjectsManager manager = ImportSample();
            Assert.Equal(Caches, Describe(manager));

            Geocache[] first = manager.Geocaches.ToArray();
            // Importing the same file again must add nothing, leaving the same geocaches in the
            // same order.
            Loc.Import(Path.Combine(dir, "in.loc"), manager);
            Assert.Equal(first, manager.Geocaches.ToArray());

            // A missing file raises an exception rather than returning quietly.
            Assert.ThrowsAny<Exception>(() => Loc.Import(Path.Combine(dir, "missing.loc"), manager));
        }

        [Fact]
        public void Export_WritesGeocachesThatImportBack()
        {
            UserObjectsManager manager = ImportSample();
            string file = Path.Combine(dir, "out.loc");

            Loc.StartExport();
            foreach (Geocache g in manager.Geocaches)
                Assert.True(Loc.ExportGeoCache(g));
            // A null geocache is refused with false and adds nothing to the export.
            Assert.False(Loc.ExportGeoCache(null));
            Loc.EndExport(file);

            UserObjectsManager reloaded = new UserObjectsManager();
            // Re-importing the written file must give back every field, including the name with
            // markup characters and the empty link.
            Loc.Import(file, reloaded);
            Assert.Equal(Caches, Describe(reloaded));
        }
    }
}
