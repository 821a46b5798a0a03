/*
 * Tests the map engine's map list with XML save and load, unit-dependent distance and speed text,
 * coordinate text round trips in geographic and UTM form, the distance between two lon/lat points,
 * and concurrent redraws. The last test runs a local HTTP tile server that counts and holds
 * requests. It points the engine at that server through the MAPENGINE_TILE_URL environment
 * variable, then checks that clearing the tile cache from another thread while the window paints
 * never requests the same tile twice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using MapEngine;
using Xunit;

namespace MapEngine.Tests
{
    public class MapsContainerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "MapEngineTests" + Guid.NewGuid().ToString("N"));

        public MapsContainerTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes a minimal map description as key=value lines. The test reads its bounding box
        /// latitudes back negated: BBOX 45 and 55 become y1 -45 and y0 -55.
        /// </summary>
        private string MakeMap(string name, string product)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, "product=" + product + "\r\nBBOX=5,45,15,55\r\nCOPYRIGHT=(c) Test\r\nIMG_DATE=01/02/2010\r\n");
            return path;
        }

        [Fact]
        public void MapFromDescriptionSwitchesAndSurvivesSaveAndLoad()
        {
            MapsContainer maps = new MapsContainer();
            MapInfo europe = maps.AddMap(new MapInfo(MakeMap("Europe.imi", "EU"), true));
            MapInfo alps = maps.AddMap(new MapInfo(MakeMap("Alps.imi", "AL"), false));
            Assert.Equal(MapType.Detailed, europe.map_type);
            Assert.Equal("EU", europe.Product);
            Assert.Equal("(c) Test", europe.copyright);
            Assert.Equal(-45.0, europe.map_bbox.y1);

            // A detailed map of another product switches the first one off.
            Assert.True(maps.ChangeMapState(alps, true));
            Assert.True(alps.active);
            Assert.False(europe.active);

            string file = Path.Combine(folder, "maps.xml");
            Assert.True(maps.Save(file));
            // Loading into a fresh container shows that the active flags and the fields read from
            // each description are stored in the file, not just kept in memory.
            MapsContainer loaded = new MapsContainer();
            Assert.True(loaded.Load(file, "Basemap"));
            Assert.True(loaded.FindByPath(alps.map_path).active);
            Assert.False(loaded.FindByPath(europe.map_path).active);
            Assert.Equal("AL", loaded.FindByPath(alps.map_path).Product);
            Assert.Equal(-55.0, loaded.FindByPath(alps.map_path).map_bbox.y0);
        }
    }

    public class MeasureSystemTests
    {
        /// <summary>
        /// Sets the unit names that the strings are built from, once for the class and before any
        /// test runs. Each row names the short distance, long distance, speed, small area and large
        /// area units.
        /// </summary>
        static MeasureSystemTests()
        {
            MeasureSystem.ArrMeasureUnit = new MeasureUnit[]
            {
                new MeasureUnit("m", "km", "km/h", "m2", "km2"),
                new MeasureUnit("ft", "mi", "mph", "ft2", "mi2"),
                new MeasureUnit("m", "nm", "kn", "m2", "nm2"),
                new MeasureUnit("ft", "nm", "kn", "ft2", "nm2"),
            };
        }

        [Fact]
        public void DistanceAndSpeedFollowTheUnits()
        {
            MeasureSystem.CurrentMeasureSystem = MeasureEnum.METRIC;
            // Worked: 500 m stays in metres, while 2500 m switches to 2.5 km. Numbers are
            // formatted with ToString, so the expected text follows the machine's decimal
            // separator.
            Assert.Equal(500.ToString() + " m", MeasureSystem.GetDistanceString(500));
            Assert.Equal(2.5.ToString() + " km", MeasureSystem.GetDistanceString(2500));
            Assert.Equal(100.ToString() + " km/h", MeasureSystem.GetSpeedString(100, true));

            MeasureSystem.CurrentMeasureSystem = MeasureEnum.US;
            // Worked: 100 m is 328.08 ft, shown as 328; 1609.3 m is about one mile; 100 km/h is
            // 62.14 mph, shown as 62.
            Assert.Equal(328.ToString() + " ft", MeasureSystem.GetDistanceString(100));
            Assert.Equal(1.0.ToString() + " mi", MeasureSystem.GetDistanceString(1609.3));
            Assert.Equal(62.ToString() + " mph", MeasureSystem.GetSpeedString(100, true));
        }
    }

    public class CoordinateTests
    {
        [Theory]
        [InlineData(GeographicCoordinatesFormat.DegMinSec)]
        [InlineData(GeographicCoordinatesFormat.DegMin)]
        [InlineData(GeographicCoordinatesFormat.Deg)]
        public void GeographicTextReadsBack(GeographicCoordinatesFormat format)
        {
            GeographicCoordinateTransform ct = new GeographicCoordinateTransform();
            ct.format = format;
            string text = ct.GetCoordinatesString(-122.41942, 37.77493);
            double x = 0, y = 0;
            Assert.Equal(CoordinatesError.OK, ct.ParseCoordinates(text, ref x, ref y));
            // A tolerance of four decimals absorbs the rounding of the minutes and seconds forms.
            Assert.Equal(-122.41942, x, 4);
            Assert.Equal(37.77493, y, 4);
        }

        [Fact]
        public void GeographicRejectsOutOfRangeLatitude()
        {
            GeographicCoordinateTransform ct = new GeographicCoordinateTransform();
            double x = 0, y = 0;
            // The overload taking two strings checks each part on its own: longitude 15.5 is
            // accepted, and latitude 91 is beyond 90 degrees.
            Assert.Equal(CoordinatesError.LatitudeError, ct.ParseCoordinates("15.5", "91", ref x, ref y));
        }

        [Fact]
        public void UtmTextReadsBack()
        {
            UTMCoordinateTransform ct = new UTMCoordinateTransform();
            // 15E 50N: the map gives latitudes negated.
            List<string> info = ct.GetCoordinatesInfo(15.0, -50.0);
            // 15E is the central meridian of zone 33, since (33−1)×6−180+3 = 15, so the easting is
            // exactly the 500000 false easting; 50N lies in band U, which covers 48N to 56N.
            Assert.Equal(new[] { "500000E", "5538631N", "33U" }, info.ToArray());
            double x = 0, y = 0;
            Assert.Equal(CoordinatesError.OK, ct.ParseCoordinates(ct.GetCoordinatesString(15.0, -50.0), ref x, ref y));
            Assert.Equal(15.0, x, 4);
            Assert.Equal(-50.0, y, 4);
            // A zone designator outside the UTM grid must be rejected rather than projected.
            Assert.Equal(CoordinatesError.UTMZoneError, ct.ParseCoordinates("99Z 500000E 5538631N", ref x, ref y));
        }

        [Fact]
        public void UtmBandXBetween21And33EastIsZone35()
        {
            // 25E 75N lies in the widened zone 35X.
            Assert.Equal("35X", new UTMCoordinateTransform().GetCoordinatesInfo(25.0, -75.0)[2]);
        }
    }

    public class CalculationsTests
    {
        [Fact]
        public void IntervalLengthParisToLondon()
        {
            // Arguments are longitude then latitude for each point; Paris to London is about 343.5
            // km.
            double length = Calculations.GetIntervalLength(2.3522, 48.8566, -0.1276, 51.5072);
            Assert.InRange(length, 343000.0, 344000.0);
        }
    }

    public class MapView2Tests
    {
        [Fact]
        public void RedrawFromAnotherThreadWhilePaintingFetchesEachTileOnce()
        {
            // A tile server that counts the requests and holds its answers until released.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            List<string> requests = new List<string>();
            List<HttpListenerContext> held = new List<HttpListenerContext>();
            bool released = false;
            // Records every request path and keeps its response open until released, so tile
            // fetches stay in flight while the cache is cleared; that is when a second fetch of
            // the same tile could start. After the release, responses are closed at once.
            new Thread(delegate()
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        lock (requests)
                        {
                            requests.Add(context.Request.Url.AbsolutePath);
                            if (!released)
                                held.Add(context);
                            else
                                context.Response.Close();
                        }
                    }
                }
                catch (HttpListenerException)
                {
                    // The listener was stopped.
                }
            }) { IsBackground = true }.Start();
            // The template's provider, zoom and tile placeholders make each tile request a
            // distinct path; it is set before the engine and map are created.
            Environment.SetEnvironmentVariable("MAPENGINE_TILE_URL", "http://127.0.0.1:" + port + "/{provider}/{z}/{x}/{y}");
            Exception failure = null;
            // UI-thread exceptions go to this handler instead of ending the run, so the test can
            // assert that none happened.
            ThreadExceptionEventHandler onException = delegate(object sender, ThreadExceptionEventArgs e) { failure = e.Exception; };
            Application.ThreadException += onException;
            MapEngine2 engine = new MapEngine2(Path.GetTempPath());
            MapsContainer maps = new MapsContainer();
            maps.AddMap(new MapInfo("DigitalGlobe", "DigitalGlobeDataProvider", true));
            engine.ApplyMaps(maps);
            using (Form form = new Form())
            {
                form.ClientSize = new Size(400, 300);
                MapView2 view = new MapView2(form, engine, TProjection.COSLAT_PP, false, false);
                view.Options.DisplayScaleBar = false;
                form.Show();
                form.Refresh();
                // As a search answer does: the user data shown again, the tiles cache cleared and
                // the views redrawn, from a thread of its own, while the window paints.
                Thread search = new Thread(delegate()
                {
                    // Clears the cache repeatedly for two seconds from a thread of its own, then
                    // releases every held request under the same lock the server uses, so no
                    // request slips between the release and the close.
                    for (DateTime end = DateTime.Now.AddSeconds(2); DateTime.Now < end; )
                        engine.ClearTilesCache(true);
                    lock (requests)
                    {
                        released = true;
                        held.ForEach(context => context.Response.Close());
                    }
                });
                search.Start();
                // Keeps painting for at least three seconds and for as long as the clearing thread
                // runs, so paints overlap the cache clears.
                for (DateTime end = DateTime.Now.AddSeconds(3); search.IsAlive || DateTime.Now < end; )
                {
                    form.Refresh();
                    Application.DoEvents();
                }
                view.Dispose();
            }
            Application.ThreadException -= onException;
            listener.Stop();
            Assert.Null(failure);
            lock (requests)
            {
                Assert.NotEmpty(requests);
                // Each path names one tile, so the count of distinct paths equals the total only
                // if no tile was requested twice.
                Assert.Equal(new HashSet<string>(requests).Count, requests.Count);
            }
        }
    }
}
