using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MapEngine;
using MapSend.Communication;
using MapSend.MapControls;
using MapSend.MeasureDist;
using MapSend.Tracks;
using UserObjectsBase;
using Xunit;

namespace MapSend.Tests
{
    /// <summary>
    /// The measuring tool, the GPS log and the track dialogs of the main window.
    /// </summary>
    public class LeftPaneTracksTests
    {
        private static object Field(object obj, string name)
        {
            return obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        private static void Click(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>Great-circle length in metres between world points (y is the negated latitude).</summary>
        private static double Haversine(MPoint a, MPoint b)
        {
            double rad = Math.PI / 180;
            double dLat = (b.y - a.y) * rad, dLon = (b.x - a.x) * rad;
            double h = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(a.y * rad) * Math.Cos(b.y * rad) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * MapEngine.Calculations.earthAverRadius * Math.Asin(Math.Sqrt(h));
        }

        private static TrackPoint TrackPt(double lat, double lon, DateTime time)
        {
            TrackPoint point = new TrackPoint();
            point.latitude = lat;
            point.longitude = lon;
            point.timeStamp = time;
            return point;
        }

        /// <summary>
        /// Three clicks of the ribbon's measure tool give two legs whose length, in the chosen
        /// units, is that of the clicked points; a change of the units shows it again in them.
        /// </summary>
        [Fact]
        public void MeasureToolAddsTheLegsOfTheClickedPoints()
        {
            MapWorkspaceTests.InMainWindow((frame, view) =>
            {
                MeasureEnum units = MeasureSystem.CurrentMeasureSystem;
                try
                {
                    MeasureSystem.CurrentMeasureSystem = MeasureEnum.METRIC;
                    Assert.True(view.GoTo(8.25, -47.5, 5000.0));
                    MeasureDistTool tool = frame.MainWindowControl.MeasureTool;
                    view.InputListener = new MeasureDistListener(view, frame.MapsendContext, tool);

                    Size size = view.ClientSize;
                    Point[] clicks = { new Point(size.Width / 4, size.Height / 4), new Point(size.Width * 3 / 4, size.Height / 4), new Point(size.Width * 3 / 4, size.Height * 3 / 4) };
                    double expected = 0;
                    MPoint last = new MPoint();
                    for (int i = 0; i < clicks.Length; i++)
                    {
                        MPoint p = view.MapView.inspectionTool.GetCoordinates(clicks[i]).pos;
                        view.InputListener.OnMouseClick(view, new MouseEventArgs(MouseButtons.Left, 1, clicks[i].X, clicks[i].Y, 0));
                        if (i > 0)
                            expected += Haversine(last, p);
                        last = p;
                    }
                    Assert.True(expected > 1000);

                    Control results = tool.MeasureResultsControl;
                    Assert.Equal(MeasureSystem.GetDistanceString(expected), results.Controls.Find("labelTotalDist", true)[0].Text);
                    Assert.Equal("2", results.Controls.Find("labelLegs", true)[0].Text);

                    MeasureSystem.CurrentMeasureSystem = MeasureEnum.US;
                    Assert.Equal(MeasureSystem.GetDistanceString(expected), results.Controls.Find("labelTotalDist", true)[0].Text);
                    Assert.EndsWith(MeasureSystem.CurrentMeasureUnit.maxLengthUnitName, results.Controls.Find("labelTotalDist", true)[0].Text);

                    // The first right click ends the line, the second goes back to navigation.
                    view.InputListener.OnMouseDown(view, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
                    Assert.True(tool.Stopped);
                    view.InputListener.OnMouseDown(view, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
                    Assert.IsType<NavigationListener>(view.InputListener);
                }
                finally
                {
                    MeasureSystem.CurrentMeasureSystem = units;
                }
            });
        }

        /// <summary>
        /// The GPS log records the emulated positions (the emulator replays the first track) and
        /// saves them as a new track, in the hemisphere they came from.
        /// </summary>
        [Fact]
        public void GPSLogSavesTheEmulatedPositionsAsATrack()
        {
            // The unit on the device link names its NMEA port; the emulator needs the port open.
            WithSerialGps("", (frame, view) =>
            {
                UserObjectsManager manager = frame.MapsendContext.UserObjectsManager;
                if (manager.Tracks.Count == 0)
                {
                    Track replayed = new Track();
                    replayed.Name = "Replayed";
                    TrackSegment segment = new TrackSegment();
                    segment.trackPoints.Add(TrackPt(48.1, 11.5, DateTime.Now));
                    segment.trackPoints.Add(TrackPt(48.2, 11.6, DateTime.Now.AddMinutes(1)));
                    replayed.TrackSegments.Add(segment);
                    manager.AddUserObject(replayed, OperationsForEqualObjects.Duplicate);
                }
                List<TrackPoint> source = new List<TrackPoint>();
                foreach (TrackSegment segment in manager.Tracks[0].TrackSegments)
                    source.AddRange(segment.trackPoints);
                int tracks = manager.Tracks.Count;
                try
                {
                    GPSLog.Start(frame.MapsendContext, view, true);
                    Assert.True(GPSLog.IsActive());
                    DateTime end = DateTime.Now.AddSeconds(3);
                    while (DateTime.Now < end)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                    GPSLog.Stop();
                    Application.DoEvents();
                    Assert.False(GPSLog.IsActive());
                    Assert.True(GPSLog.NeedToSave);

                    SaveGPSLog();
                    Assert.False(GPSLog.NeedToSave);

                    Assert.Equal(tracks + 1, manager.Tracks.Count);
                    Track logged = manager.Tracks[manager.Tracks.Count - 1];
                    List<TrackPoint> points = logged.TrackSegments[0].trackPoints;
                    Assert.True(points.Count >= 3, points.Count + " points");
                    foreach (TrackPoint p in points)
                        Assert.Contains(source, s => Math.Abs(s.latitude - p.latitude) < 1e-4 && Math.Abs(s.longitude - p.longitude) < 1e-4);
                }
                finally
                {
                    NMEA.Stop();
                    GPSLog.Clear();
                    Thread reader = (Thread)typeof(NMEA).GetField("readThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                    if (reader != null)
                        reader.Join(5000);
                }
            });
        }

        /// <summary>A GGA sentence of the given fix quality.</summary>
        private const string Gga = "$GPGGA,120000,4807.038,N,01131.000,E,{0},08,0.9,545.4,M,46.9,M,,*47\r\n";

        /// <summary>
        /// Runs the test in the main window with a serial GPS that sends the sentences (from their
        /// start at each recording). The GPS log of an earlier window, which draws on that window's
        /// map, is dropped before and after.
        /// </summary>
        private static void WithSerialGps(string sentences, Action<MainFrame2007, MainMapView> test)
        {
            string root = Path.Combine(Path.GetTempPath(), "LeftPaneTracks" + Guid.NewGuid().ToString("N"));
            string unit = Path.Combine(root, "unit");
            Directory.CreateDirectory(unit);
            File.WriteAllText(Path.Combine(unit, "MudPort.txt"), "COM7");
            File.WriteAllText(Path.Combine(root, "gps.nmea"), sentences);
            bool checking = CurrentDevice.CheckForJCPDevice;
            MapWorkspaceTests.InMainWindow((frame, view) =>
            {
                CurrentDevice.CheckForJCPDevice = false;
                Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", unit);
                Environment.SetEnvironmentVariable("GPS_NMEA_FILE", Path.Combine(root, "gps.nmea"));
                ForgetGPSLog();
                try
                {
                    test(frame, view);
                }
                finally
                {
                    ForgetGPSLog();
                    Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", null);
                    Environment.SetEnvironmentVariable("GPS_NMEA_FILE", null);
                    CurrentDevice.CheckForJCPDevice = checking;
                    Directory.Delete(root, true);
                }
            });
        }

        private static void ForgetGPSLog()
        {
            FieldInfo field = typeof(GPSLog).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
            object log = field.GetValue(null);
            if (log == null)
                return;
            NMEA.GPSFixReceived -= (NMEA.GPSFixEventHandler)Delegate.CreateDelegate(typeof(NMEA.GPSFixEventHandler), log,
                typeof(GPSLog).GetMethod("GPSFixReceived", BindingFlags.NonPublic | BindingFlags.Instance));
            NMEA.NoNMEAMessages -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), log,
                typeof(GPSLog).GetMethod("NoNMEAMessages", BindingFlags.NonPublic | BindingFlags.Instance));
            field.SetValue(null, null);
        }

        /// <summary>Records what the serial GPS sends in a second and a half, then stops.</summary>
        private static void Record(MainFrame2007 frame, MainMapView view)
        {
            GPSLog.Start(frame.MapsendContext, view, false);
            DateTime end = DateTime.Now.AddSeconds(1.5);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            GPSLog.Stop();
            ((Thread)typeof(NMEA).GetField("readThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Join(5000);
            Application.DoEvents();
        }

        /// <summary>Saves the GPS log; a save dialog takes the default name.</summary>
        private static void SaveGPSLog()
        {
            System.Windows.Forms.Timer save = new System.Windows.Forms.Timer() { Interval = 200 };
            save.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                    if (form is GPSLogSaveForm)
                    {
                        Click(form, "buttonSave_Click");
                        return;
                    }
            };
            save.Start();
            Assert.True(GPSLog.Save());
            save.Stop();
        }

        /// <summary>
        /// A GPS log saved, recorded on and saved again updates the track that it was saved to.
        /// </summary>
        [Fact]
        public void GPSLogSavedAgainUpdatesItsTrack()
        {
            WithSerialGps(string.Format(Gga, 1) + string.Format(Gga, 1), (frame, view) =>
            {
                UserObjectsManager manager = frame.MapsendContext.UserObjectsManager;
                int tracks = manager.Tracks.Count;
                Record(frame, view);
                SaveGPSLog();
                Record(frame, view);
                SaveGPSLog();

                Assert.Equal(tracks + 1, manager.Tracks.Count);
                Assert.Equal(4, manager.Tracks[tracks].TrackSegments[0].trackPoints.Count);
            });
        }

        /// <summary>
        /// Fixes of quality 0, which a receiver sends while it has no satellite lock, are not
        /// recorded.
        /// </summary>
        [Fact]
        public void GPSLogRecordsNoFixOfQualityZero()
        {
            WithSerialGps(string.Format(Gga, 0) + string.Format(Gga, 0), (frame, view) =>
            {
                int fixes = 0;
                NMEA.GPSFixEventHandler count = delegate { Interlocked.Increment(ref fixes); };
                NMEA.GPSFixReceived += count;
                Record(frame, view);
                NMEA.GPSFixReceived -= count;

                Assert.Equal(2, fixes);
                Assert.False(GPSLog.HasPoints);
            });
        }

        /// <summary>
        /// Opens the full-screen profile's chart on the track in a window, runs the test, closes it.
        /// </summary>
        private static void InProfile(Track track, Action<ProfileDetailsControl> test)
        {
            using (Form form = new Form())
            {
                ProfileDetailsControl profile = new ProfileDetailsControl();
                profile.Dock = DockStyle.Fill;
                form.Controls.Add(profile);
                form.Show();
                profile.Track = track;
                test(profile);
            }
        }

        private static Track NewTrack(params TrackPoint[] points)
        {
            Track track = new Track();
            TrackSegment segment = new TrackSegment();
            segment.trackPoints.AddRange(points);
            track.TrackSegments.Add(segment);
            return track;
        }

        /// <summary>
        /// The profile of a track of a single point is drawn on the timer's tick without failing.
        /// </summary>
        [Fact]
        public void ProfileOfAOnePointTrackIsDrawn()
        {
            InProfile(NewTrack(TrackPt(47.5, 8.0, new DateTime(2010, 5, 1, 10, 0, 0))),
                profile => Click(profile, "drawTimer_Tick"));
        }

        /// <summary>
        /// The mouse wheel, either way, over the profile right after a double-click has reset it draws
        /// it again.
        /// </summary>
        [Fact]
        public void ProfileTakesTheMouseWheelRightAfterAReset()
        {
            DateTime t = new DateTime(2010, 5, 1, 10, 0, 0);
            InProfile(NewTrack(TrackPt(47.5, 8.0, t), TrackPt(47.5, 8.1, t.AddMinutes(10))), profile =>
            {
                Click(profile, "drawTimer_Tick");
                foreach (int delta in new int[] { 120, -120 })
                {
                    profile.FullExtent();
                    profile.GetType().GetMethod("ProfileDetailsControl_OnMouseWheel", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(profile, new object[] { profile, new MouseEventArgs(MouseButtons.None, 0, 10, 10, delta) });
                }
                Assert.True(profile.ZoomInEnabled());
            });
        }

        /// <summary>
        /// A track turned into a route of at most four points keeps its ends and its corner; the
        /// points of the straight stretches, equally insignificant, fill no more than the rest.
        /// </summary>
        [Fact]
        public void ConvertToRouteKeepsTheEndsAndTheCornerWithinTheCount()
        {
            MapWorkspaceTests.InMainWindow((frame, view) =>
            {
                UserObjectsManager manager = frame.MapsendContext.UserObjectsManager;
                Track track = new Track();
                track.Name = "Corner " + Guid.NewGuid().ToString("N");
                TrackSegment segment = new TrackSegment();
                DateTime t = new DateTime(2010, 5, 1, 10, 0, 0);
                // East along 47.5 N, then north along 8.5 E: the corner is the sixth point.
                for (int i = 0; i <= 5; i++)
                    segment.trackPoints.Add(TrackPt(47.5, 8.0 + 0.1 * i, t.AddMinutes(i)));
                for (int i = 1; i <= 5; i++)
                    segment.trackPoints.Add(TrackPt(47.5 + 0.1 * i, 8.5, t.AddMinutes(5 + i)));
                track.TrackSegments.Add(segment);
                manager.AddUserObject(track, OperationsForEqualObjects.Duplicate);

                using (ConvertToRoute dlg = new ConvertToRoute(frame.MapsendContext, track))
                {
                    string name = ((Control)Field(dlg, "textBoxName")).Text;
                    ((NumericUpDown)Field(dlg, "numericMaxOfNumber")).Value = 4;
                    Click(dlg, "buttonConvert_Click");
                    Assert.Equal(DialogResult.OK, dlg.DialogResult);

                    Route route = null;
                    foreach (Route r in manager.Routes)
                        if (r.Name == name)
                            route = r;
                    Assert.NotNull(route);
                    Assert.Equal(4, route.RoutePoints.Count);
                    Assert.Equal(47.5, route.RoutePoints[0].Latitude, 6);
                    Assert.Equal(8.0, route.RoutePoints[0].Longitude, 6);
                    Assert.Contains(route.RoutePoints, p => Math.Abs(p.Latitude - 47.5) < 1e-6 && Math.Abs(p.Longitude - 8.5) < 1e-6);
                    Assert.Equal(48.0, route.RoutePoints[3].Latitude, 6);
                    Assert.Equal(8.5, route.RoutePoints[3].Longitude, 6);
                }
            });
        }
    }
}
