using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MapEngine;
using MapSend.Multimedia;
using MapSend.Utils;
using UserObjectsBase;
using Xunit;

namespace MapSend.Tests
{
    /// <summary>
    /// The user-data helpers (UDSAccess) and the media catalogue (MediaContainer).
    /// </summary>
    public class UtilsTests
    {
        private static Waypoint AddWaypoint(UserObjectsManager manager, string name, double lat, double lon)
        {
            Waypoint waypoint = new Waypoint();
            waypoint.Name = name;
            waypoint.Latitude = lat;
            waypoint.Longitude = lon;
            manager.AddUserObject(waypoint, OperationsForEqualObjects.Duplicate);
            return waypoint;
        }

        private static UserObjectsBase.TrackPoint Point(double lat, double lon, DateTime time)
        {
            UserObjectsBase.TrackPoint point = new UserObjectsBase.TrackPoint();
            point.latitude = lat;
            point.longitude = lon;
            point.timeStamp = time;
            return point;
        }

        /// <summary>
        /// New objects get the first free numbered name ("Waypoint 2" after "Waypoint 1"); a
        /// name of one's own is kept while it is free and numbered once it is taken.
        /// </summary>
        [Fact]
        public void DefaultNamesAreTheFirstFree()
        {
            UserObjectsManager manager = new UserObjectsManager();
            AddWaypoint(manager, Properties.Resources.stringUDSWaypoint + " 1", 47, 8);
            Route route = new Route();
            route.Name = "Lakes";
            manager.AddUserObject(route, OperationsForEqualObjects.Duplicate);

            Assert.Equal(Properties.Resources.stringUDSWaypoint + " 2", UDSAccess.GetDefaultWPTName(manager, null));
            Assert.Equal("Summit", UDSAccess.GetDefaultWPTName(manager, "Summit"));
            Assert.Equal("Lakes 1", UDSAccess.GetDefaultRouteName(manager, "Lakes"));
            Assert.Equal("Hills", UDSAccess.GetDefaultTrackName(manager, "Hills"));
            Assert.Equal("VP1", UDSAccess.GetDefaultGeocacheID(manager));
        }

        /// <summary>
        /// A track's length adds up inside each segment only (not the jump between segments),
        /// while its time runs from its first point to its last.
        /// </summary>
        [Fact]
        public void TrackStatisticsCountSegmentsApart()
        {
            DateTime start = new DateTime(2020, 5, 1, 10, 0, 0);
            Track track = new Track();
            TrackSegment first = new TrackSegment();
            first.trackPoints.Add(Point(47.0, 8.0, start));
            first.trackPoints.Add(Point(47.1, 8.0, start.AddMinutes(10)));
            TrackSegment second = new TrackSegment();
            second.trackPoints.Add(Point(48.0, 8.0, start.AddHours(1)));
            second.trackPoints.Add(Point(48.1, 8.2, start.AddMinutes(70)));
            track.TrackSegments.Add(first);
            track.TrackSegments.Add(second);

            double distance, length;
            uint points;
            DateTime created;
            TimeSpan time;
            MWorldRect box;
            UDSAccess.GetTrackInfo(track, new MPoint(8.0, -47.0), out distance, out length, out points, out created, out time, out box);

            double expected = Calculations.GetIntervalLength(8.0, -47.0, 8.0, -47.1) + Calculations.GetIntervalLength(8.0, -48.0, 8.2, -48.1);
            Assert.Equal(expected, length, 3);
            Assert.Equal(4u, points);
            Assert.Equal(TimeSpan.FromMinutes(70), time);
            Assert.Equal(start.AddMinutes(70), created);
            Assert.Equal(0.0, distance, 3);
            // The box is in map units: longitude and negated latitude.
            Assert.Equal(8.0, box.x0, 6);
            Assert.Equal(8.2, box.x1, 6);
            Assert.Equal(-48.1, box.y0, 6);
            Assert.Equal(-47.0, box.y1, 6);
        }

        /// <summary>
        /// A route counts as stops only its points without a manoeuvre, is named from its first
        /// and last waypoints, and takes the time of its length at 40 km/h.
        /// </summary>
        [Fact]
        public void RouteStatisticsCountStopsAndTime()
        {
            UserObjectsManager manager = new UserObjectsManager();
            Route route = new Route();
            route.AddRoutePoint(new RoutePoint(AddWaypoint(manager, "Home", 47.0, 8.0)));
            RoutePoint turn = new RoutePoint(47.2, 8.0);
            turn.maneuverType = 3;
            route.AddRoutePoint(turn);
            route.AddRoutePoint(new RoutePoint(AddWaypoint(manager, "Work", 47.4, 8.0)));

            int stops;
            string origin, destination;
            double length;
            DateTime created;
            TimeSpan time;
            UDSAccess.GetRouteInfo(route, out stops, out origin, out destination, out length, out created, out time);

            Assert.Equal(2, stops);
            Assert.Equal("Home", origin);
            Assert.Equal("Work", destination);
            double expected = Calculations.GetIntervalLength(8.0, -47.0, 8.0, -47.2) + Calculations.GetIntervalLength(8.0, -47.2, 8.0, -47.4);
            Assert.Equal(expected, length, 3);
            // Whole seconds: the time is built from hours, minutes and seconds.
            Assert.InRange(time.TotalSeconds, expected / 40000.0 * 3600.0 - 1, expected / 40000.0 * 3600.0);
        }

        /// <summary>
        /// The search lists the objects whose name starts with the text first, then those that
        /// hold it elsewhere; other objects are left out.
        /// </summary>
        [Fact]
        public void FindListsNameMatchesFirst()
        {
            UserObjectsManager manager = new UserObjectsManager();
            AddWaypoint(manager, "Lake camp", 47, 8);
            AddWaypoint(manager, "Forest", 47, 8);
            AddWaypoint(manager, "Camp fire", 47, 8);

            List<UserObjectHolder> found = UDSAccess.Find(manager, UserDataType.Waypoint, "camp");

            Assert.Equal(new string[] { "Camp fire", "Lake camp" }, found.ConvertAll(h => h.Name).ToArray());
        }

        /// <summary>
        /// The found status is the user's own log of the cache: setting it writes one log, and
        /// changing it rewrites the same log.
        /// </summary>
        [Fact]
        public void FoundStatusIsKeptInOneOwnLog()
        {
            Geocache cache = new Geocache();
            cache.Name = "Old mill";
            GeocacheLog other = UDSAccess.CreateLog(cache);
            other.Type = "Found it";
            DateTime day = new DateTime(2021, 3, 4);

            Assert.Equal(UDSAccess.FoundStatus.NotAttempted, UDSAccess.GetFoundStatus(cache));

            UDSAccess.SetFoundDate(cache, UDSAccess.FoundStatus.Found, day);
            Assert.Equal(UDSAccess.FoundStatus.Found, UDSAccess.GetFoundStatus(cache));
            Assert.Equal(day, UDSAccess.GetFoundDate(cache));
            Assert.True(UDSAccess.IsCacheFound(cache));
            Assert.Equal(2, cache.Logs.Count);
            Assert.Equal("1", UDSAccess.GetDefaultLogID(cache));

            UDSAccess.SetFoundDate(cache, UDSAccess.FoundStatus.NotFound, day.AddDays(1));
            Assert.Equal(UDSAccess.FoundStatus.NotFound, UDSAccess.GetFoundStatus(cache));
            Assert.False(UDSAccess.IsCacheFound(cache));
            Assert.Equal(2, cache.Logs.Count);
        }

        /// <summary>
        /// A long description with a stray closing iframe marker before a map iframe is shown
        /// with the iframe cut out.
        /// </summary>
        [Fact]
        public void CacheDescriptionCutsTheIframeAfterAStrayClosingMarker()
        {
            Geocache cache = new Geocache();
            cache.LongDescription = "Park here.</iframe> <iframe src=\"map.html\"></iframe>Walk north.";

            Assert.Equal("Park here.</iframe> Walk north.", UDSAccess.GetCacheDescription(cache));
        }

        /// <summary>
        /// With no icons loaded (icon folder missing), a lookup falls back to its type's default
        /// icon once and then finds none.
        /// </summary>
        [Fact]
        public void IconLookupWithoutIconsFindsNone()
        {
            IconsImageListCommon icons = new IconsImageListCommon(new System.Drawing.Size(16, 16));

            Assert.Equal(-1, icons.GetIconIndex(UserDataType.Waypoint, "Summit"));
            Assert.Equal(-1, icons.GetIconIndex(UserDataType.AddressBookContact, "Friend"));
            Assert.Equal(-1, icons.GetIconIndex(UserDataType.MovingMap, "Car"));
        }

        private static string NewPicture(string folder)
        {
            string file = Path.Combine(folder, "UtilsTests" + Guid.NewGuid().ToString("N") + ".png");
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(4, 4))
            {
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                    graphics.Clear(System.Drawing.Color.Red);
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
            return file;
        }

        /// <summary>
        /// A picture added to the library is copied into the image folder and catalogued; hiding
        /// it takes it off the map; deleting it removes the file, the entry and its attachments.
        /// </summary>
        [Fact]
        public void MediaContainerAddsHidesAndDeletes()
        {
            string source = NewPicture(Path.GetTempPath());
            string local = null;
            MapSendContext context = new MapSendContext(null);
            try
            {
                MediaContainer container = context.MediaContainer;
                MediaUtils.CopyMediaResult result = container.AddMultiMediaFile(source, null, out local);

                Assert.Equal(MediaUtils.CopyMediaResult.Copied, result);
                Assert.True(File.Exists(local));
                Assert.Equal(0, Common.CompareFilePaths(MediaUtils.GetLocalMediaFolder(MediaType.Image) + Path.GetFileName(source), local));
                Assert.NotNull(container.GetByFileName(local));

                container.ShowOnMap(local, false);
                Assert.False(container.IsVisibleOnMap(local.ToUpper()));
                container.ShowOnMap(local, true);
                Assert.True(container.IsVisibleOnMap(local));

                Waypoint waypoint = AddWaypoint(context.UserObjectsManager, "UtilsTests", 47, 8);
                new MultimediaHolder(context.UserObjectsManager, true, waypoint).AddMultimediaIfNotExist(local, "image/png");
                Assert.Single(waypoint.MediaList);

                Assert.True(container.DeleteMediaFile(local));
                Assert.False(File.Exists(local));
                Assert.Null(container.GetByFileName(local));
                Assert.Empty(waypoint.MediaList);
                context.UserObjectsManager.DeleteUserObject(waypoint);
            }
            finally
            {
                context.Dispose();
                File.Delete(source);
                if (local != null)
                    File.Delete(local);
            }
        }

        /// <summary>
        /// A picture imported into the library (kept under the user's media folder) shows its
        /// thumbnail and its own size, and is listed once, also after a change of the user's data
        /// has made the library look through its folders again.
        /// </summary>
        [Fact]
        public void ImportedPictureIsListedOnceWithItsThumbnailAndSize()
        {
            string source = NewPicture(Path.GetTempPath());
            string local = null;
            MapSendContext context = new MapSendContext(null);
            try
            {
                context.MediaContainer.AddMultiMediaFile(source, null, out local);
                context.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
                MediaContainer.MediaItem item = context.MediaContainer.GetByFileName(local);

                Assert.Single(context.MediaContainer.MediaItems, listed => listed.name.EndsWith(Path.GetFileName(source)));
                Assert.NotNull(item.GetBigPicture());
                Assert.Equal(new System.Drawing.Size(4, 4), item.GetPictureSize());
            }
            finally
            {
                context.Dispose();
                File.Delete(source);
                if (local != null)
                    File.Delete(local);
            }
        }

        /// <summary>
        /// A picture hidden from the map is still hidden after a restart, when the
        /// library has read the saved set back and found the picture again in its folder; imported
        /// again then, it is listed once.
        /// </summary>
        [Fact]
        public void HiddenPictureStaysHiddenAfterARestartAndIsListedOnceWhenImportedAgain()
        {
            string source = NewPicture(Path.GetTempPath());
            string local = null;
            MapSendContext context = new MapSendContext(null);
            ListOfMedia list = null;
            try
            {
                context.MediaContainer.AddMultiMediaFile(source, null, out local);
                context.MediaContainer.ShowOnMap(local, false);
                context.Dispose();

                context = new MapSendContext(null);
                MediaContainer.MediaItem rescanned = context.MediaContainer.MediaItems.Find(listed => listed.name.EndsWith(Path.GetFileName(source)));
                Assert.False(context.MediaContainer.IsVisibleOnMap(rescanned.name));

                // As ListOfMedia.ImportMedia does: copy the file in, then list it under the path
                // the copy reports.
                list = new ListOfMedia(context, true);
                context.MediaContainer.AddMultiMediaFile(source, list, out local);
                typeof(ListOfMedia).GetMethod("AddListItem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list,
                    new object[] { new MediaContainer.MediaItem(local, MediaUtils.GetMimeType(Path.GetExtension(local)), File.GetLastWriteTime(local)) });
                System.Windows.Forms.ListView listView = (System.Windows.Forms.ListView)list.Controls[0];
                Assert.Single(listView.Items.Cast<System.Windows.Forms.ListViewItem>(), item => item.Text == Path.GetFileNameWithoutExtension(source));
            }
            finally
            {
                if (list != null)
                {
                    list.Release();
                    list.Dispose();
                }
                context.Dispose();
                File.Delete(source);
                if (local != null)
                    File.Delete(local);
            }
        }

        /// <summary>
        /// A picture attached to a waypoint shows in the waypoint's media button (with its size)
        /// and in the waypoint's map tooltip, not the placeholder of a picture that can't be read.
        /// </summary>
        [Fact]
        public void AttachedPictureShowsInItsButtonAndMapTooltip()
        {
            string source = NewPicture(Path.GetTempPath());
            string local = null;
            DeviceTests.RunInMainWindow(frame =>
            {
                MapSendContext context = frame.MapsendContext;
                context.MediaContainer.AddMultiMediaFile(source, null, out local);
                Waypoint waypoint = AddWaypoint(context.UserObjectsManager, "UtilsTests", 47, 8);
                try
                {
                    new MultimediaHolder(context.UserObjectsManager, true, waypoint).AddMultimediaIfNotExist(local, "image/png");

                    Assert.Equal(new System.Drawing.Size(4, 4), new PictureButton3(local, true, context.UserObjectsManager).SrcImageSize);
                    DevComponents.DotNetBar.SuperTooltipInfo tip = ToolTipCreator.CreateUserObjTip(
                        context.GetObjectHolder(new UserObjectDesc(waypoint)), context.CommonIconsListSmall, context.UserObjectsManager);
                    Assert.Equal(System.Drawing.Color.Red.ToArgb(), ((System.Drawing.Bitmap)tip.FooterImage).GetPixel(31, 31).ToArgb());
                }
                finally
                {
                    context.MediaContainer.DeleteMediaFile(local);
                    context.UserObjectsManager.DeleteUserObject(waypoint);
                }
            });
            File.Delete(source);
        }

        /// <summary>
        /// A media panel's holder attaches a file once and detaches it again.
        /// </summary>
        [Fact]
        public void MultimediaHolderAttachesOnceAndDetaches()
        {
            UserObjectsManager manager = new UserObjectsManager();
            Waypoint waypoint = AddWaypoint(manager, "Bridge", 47, 8);
            MultimediaHolder holder = new MultimediaHolder(manager, false, waypoint);

            Assert.True(holder.AddMultimediaIfNotExist("/tmp/a.jpg", "image/jpeg"));
            Assert.False(holder.AddMultimediaIfNotExist("/tmp/A.jpg", "image/jpeg"));
            Assert.Empty(waypoint.MediaList);
            holder.Save();
            Assert.Single(waypoint.MediaList);

            Assert.True(holder.DeleteMultimedia("/tmp/a.jpg", false));
            holder.Save();
            Assert.Empty(waypoint.MediaList);
        }
    }
}
