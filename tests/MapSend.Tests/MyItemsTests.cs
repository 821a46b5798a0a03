using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapEngine;
using UserObjectsBase;
using Xunit;

namespace MapSend.Tests
{
    /// <summary>
    /// The "My Items" jobs of the main window: the lists of waypoints, geocaches, tracks and
    /// routes, the waypoint and geocache dialogs, the icon picker, saved views, recent places and
    /// coordinate systems, each on a GPX file made for it and driven through the controls' own
    /// handlers.
    /// </summary>
    public class MyItemsTests
    {
        /// <summary>
        /// Three waypoints (A and C with one symbol, B with another), two geocaches, a route and a
        /// track near 47.5N 8.25E, every name starting with tag.
        /// </summary>
        private static string WriteData(string tag)
        {
            string gpx = Path.Combine(Path.GetTempPath(), tag + ".gpx");
            File.WriteAllText(gpx, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<gpx xmlns=\"http://www.topografix.com/GPX/1/0\" version=\"1.0\" creator=\"test\">" +
                "<wpt lat=\"47.5\" lon=\"8.25\"><ele>400</ele><time>2011-06-01T10:00:00Z</time><name>" + tag + " A</name><sym>Flag Orange</sym></wpt>" +
                "<wpt lat=\"47.51\" lon=\"8.26\"><time>2011-06-02T10:00:00Z</time><name>" + tag + " B</name><sym>Flag Blue</sym></wpt>" +
                "<wpt lat=\"47.52\" lon=\"8.27\"><time>2011-06-03T10:00:00Z</time><name>" + tag + " C</name><sym>Flag Orange</sym></wpt>" +
                Cache(tag + "1", "Traditional Cache", "47.53") + Cache(tag + "2", "Unknown Cache", "47.54") +
                "<rte><name>" + tag + " Route</name><rtept lat=\"47.5\" lon=\"8.25\"><name>" + tag + " R1</name></rtept>" +
                "<rtept lat=\"47.55\" lon=\"8.3\"><name>" + tag + " R2</name></rtept></rte>" +
                "<trk><name>" + tag + " Track</name><trkseg>" +
                "<trkpt lat=\"47.5\" lon=\"8.25\"><ele>400</ele><time>2011-06-01T10:00:00Z</time></trkpt>" +
                "<trkpt lat=\"47.501\" lon=\"8.251\"><ele>410</ele><time>2011-06-01T10:01:00Z</time></trkpt>" +
                "<trkpt lat=\"47.502\" lon=\"8.252\"><ele>420</ele><time>2011-06-01T10:02:00Z</time></trkpt>" +
                "</trkseg></trk></gpx>");
            return gpx;
        }

        private static string Cache(string code, string type, string lat)
        {
            return "<wpt lat=\"" + lat + "\" lon=\"8.25\"><time>2011-06-01T00:00:00Z</time><name>" + code + "</name><type>Geocache|" + type + "</type>" +
                "<groundspeak:cache id=\"1\" available=\"True\" archived=\"False\" xmlns:groundspeak=\"http://www.groundspeak.com/cache/1/0/1\">" +
                "<groundspeak:name>Cache " + code + "</groundspeak:name><groundspeak:type>" + type + "</groundspeak:type>" +
                "<groundspeak:container>Small</groundspeak:container><groundspeak:difficulty>2</groundspeak:difficulty>" +
                "<groundspeak:terrain>1.5</groundspeak:terrain></groundspeak:cache></wpt>";
        }

        internal static string NewTag()
        {
            return "MyItems" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Runs job in the main window with the data of tag imported, answering its dialogs by
        /// script; rethrows what failed on the way.
        /// </summary>
        internal static void Run(string tag, DialogScript script, Action<MainFrame2007> job)
        {
            string gpx = WriteData(tag);
            // The import's progress closes by itself once the file is read.
            script.Allow<MapSend.MyGPS.UDSUploadFile>();
            Exception failure = null;
            try
            {
                LiveTests.RunInMainWindow(frame =>
                {
                    try
                    {
                        frame.MapsendContext.ImportData(new List<string>() { gpx }, null);
                        frame.MapsendContext.RefreshUserData();
                        job(frame);
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                    finally
                    {
                        // The objects made for the test leave the user's data again.
                        UserObjectsManager data = frame.MapsendContext.UserObjectsManager;
                        foreach (UserObject o in data.Waypoints.Cast<UserObject>().Concat(data.Geocaches).Concat(data.Routes).Concat(data.Tracks)
                            .Where(o => o.Name.Contains(tag)).ToList())
                            data.DeleteUserObject(o);
                    }
                }, script.Answer);
            }
            finally
            {
                File.Delete(gpx);
            }
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            script.Check();
        }

        #region Reflection on the controls' own members

        internal static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        internal static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m == null)
                    continue;
                try
                {
                    return m.Invoke(o, args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            throw new MissingMethodException(o.GetType().Name, name);
        }

        internal static void Click(object o, string handler)
        {
            Call(o, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Opens a list from the My Items tab of the ribbon.
        /// </summary>
        internal static T Open<T>(MainFrame2007 frame, string handler) where T : PrintableControl
        {
            Click(frame, handler);
            T list = frame.ActiveMainControl as T;
            Assert.NotNull(list);
            return list;
        }

        /// <summary>
        /// The rows showing tag in a column (the geocaches list has the type's icon first).
        /// </summary>
        private static List<ListViewItem> Rows(ListView list, string tag)
        {
            return list.Items.Cast<ListViewItem>().Where(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text.Contains(tag))).ToList();
        }

        internal static ListViewItem Row(ListView list, string text)
        {
            return list.Items.Cast<ListViewItem>().Single(i => i.Text == text);
        }

        private static void Select(ListView list, string text)
        {
            Select(list, Row(list, text));
        }

        private static void Select(ListView list, ListViewItem row)
        {
            foreach (ListViewItem item in list.SelectedItems.Cast<ListViewItem>().ToList())
                item.Selected = false;
            row.Selected = true;
            row.Focused = true;
        }

        #endregion

        /// <summary>
        /// The waypoints list shows the user's waypoints grouped by symbol when sorted by type and
        /// turns the order round on a second click; Add refuses an empty name and a name in use,
        /// then saves; Duplicate saves a copy under a new name; Delete asks first (No keeps the
        /// waypoint); Return shows the waypoint on the map; the list prints.
        /// </summary>
        [Fact]
        public void WaypointsListSortsAddsCopiesDeletesShowsAndPrints()
        {
            string tag = NewTag();
            DialogScript script = new DialogScript();
            Run(tag, script, frame =>
            {
                UserObjectsManager data = frame.MapsendContext.UserObjectsManager;
                WaypointsControl list = Open<WaypointsControl>(frame, "buttonItemMyItemsWaypoints_Click");
                ListView rows = Get<ListView>(list, "waypointsList");
                Assert.Equal(new[] { tag + " A", tag + " B", tag + " C" }, Rows(rows, tag).Select(i => i.Text).Where(t => t.Length == tag.Length + 2).OrderBy(t => t));

                // Sorted by type, the waypoints are grouped by symbol.
                int typeColumn = Get<ColumnHeader>(list, "columnHeaderType").DisplayIndex;
                Call(list, "waypointsList_ColumnClick", null, new ColumnClickEventArgs(typeColumn));
                Assert.Same(Row(rows, tag + " A").Group, Row(rows, tag + " C").Group);
                Assert.Equal(Row(rows, tag + " B").SubItems[1].Text, Row(rows, tag + " B").Group.Header, StringComparer.OrdinalIgnoreCase);

                // By name, and the other way round on the second click.
                int nameColumn = Get<ColumnHeader>(list, "columnHeaderName").DisplayIndex;
                Call(list, "waypointsList_ColumnClick", null, new ColumnClickEventArgs(nameColumn));
                List<string> order = Rows(rows, tag).Select(i => i.Text).ToList();
                Call(list, "waypointsList_ColumnClick", null, new ColumnClickEventArgs(nameColumn));
                order.Reverse();
                Assert.Equal(order, Rows(rows, tag).Select(i => i.Text).ToList());
                Assert.True(order.SequenceEqual(order.OrderBy(t => t, StringComparer.CurrentCulture)) ||
                    order.SequenceEqual(order.OrderByDescending(t => t, StringComparer.CurrentCulture)));

                // Add: an empty name and a name in use are refused, the dialog stays open.
                script.Expect<WaypointCreate>(dialog =>
                {
                    TextBox name = Get<TextBox>(dialog, "textBoxName");
                    name.Text = "";
                    Click(dialog, "buttonSave_Click");
                    Assert.False(dialog.IsDisposed);
                    name.Text = tag + " B";
                    Click(dialog, "buttonSave_Click");
                    Assert.False(dialog.IsDisposed);
                    name.Text = tag + " New";
                    Click(dialog, "buttonSave_Click");
                });
                script.ExpectMessage(DialogResult.OK);
                script.ExpectMessage(DialogResult.OK);
                Click(list, "Add_Click");
                Assert.Equal(2, script.Messages.Count);
                Assert.Single(data.Waypoints, w => w.Name == tag + " New");
                Assert.Single(data.Waypoints, w => w.Name == tag + " B");
                Assert.Contains(Rows(rows, tag), i => i.Text == tag + " New");

                // Duplicate A: a copy in the same place under a new name.
                Select(rows, tag + " A");
                script.Expect<WaypointCreate>(dialog =>
                {
                    Assert.NotEqual(tag + " A", Get<TextBox>(dialog, "textBoxName").Text);
                    Click(dialog, "buttonSave_Click");
                });
                Click(list, "Duplicate_Click");
                List<Waypoint> atA = data.Waypoints.Where(w => w.Name.StartsWith(tag + " A") && Math.Abs(w.Latitude - 47.5) < 1e-6 && Math.Abs(w.Longitude - 8.25) < 1e-6).ToList();
                Assert.Equal(2, atA.Count);

                // Delete asks first: No keeps the waypoint, Yes deletes it.
                Select(rows, tag + " New");
                script.ExpectMessage(DialogResult.No);
                Click(list, "Delete_Click");
                Assert.Single(data.Waypoints, w => w.Name == tag + " New");
                Select(rows, tag + " New");
                script.ExpectMessage(DialogResult.Yes);
                Click(list, "Delete_Click");
                Assert.DoesNotContain(data.Waypoints, w => w.Name == tag + " New");
                Assert.DoesNotContain(Rows(rows, tag), i => i.Text == tag + " New");

                // The list prints onto a page (with the main window's printer, as the print command gives it).
                list.printControl = Get<PrintControl>(frame, "prntControl");
                using (Bitmap page = new Bitmap(850, 1100))
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    list.PrintPage(new PrintPageEventArgs(g, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), new PageSettings()), "(c)");
                    // The table of the rows is drawn inside the margins.
                    Assert.True(Enumerable.Range(0, 250 / 3).SelectMany(y => Enumerable.Range(0, 750 / 3).Select(x => page.GetPixel(50 + x * 3, 50 + y * 3).ToArgb())).Any(argb => argb != Color.White.ToArgb()));
                }

                // Return shows the selected waypoint on the map.
                Select(rows, tag + " B");
                Call(list, "waypointsList_KeyDown", null, new KeyEventArgs(Keys.Return));
                Assert.IsNotType<WaypointsControl>(frame.ActiveMainControl);
            });
        }

        /// <summary>
        /// The geocaches, tracks and routes lists show the user's objects; sorted by name they
        /// turn round on a second click; Delete asks first and then deletes.
        /// </summary>
        [Fact]
        public void GeocachesTracksAndRoutesListsSortAndDelete()
        {
            string tag = NewTag();
            DialogScript script = new DialogScript();
            script.Allow<MapSend.CommonControls.DeleteUDSObjectsForm>();
            Run(tag, script, frame =>
            {
                UserObjectsManager data = frame.MapsendContext.UserObjectsManager;

                GeocachesControl caches = Open<GeocachesControl>(frame, "buttonItemMyItemsGeocaches_Click");
                ListView cacheRows = Get<ListView>(caches, "geocachesList");
                Assert.Equal(2, Rows(cacheRows, tag).Count);
                Select(cacheRows, Rows(cacheRows, tag + "1").Single());
                script.ExpectMessage(DialogResult.Yes);
                Click(caches, "Delete_Click");
                Assert.DoesNotContain(data.Geocaches, c => c.WaypointName == tag + "1");
                Assert.Single(Rows(cacheRows, tag));

                TracksControl tracks = Open<TracksControl>(frame, "buttonItemMyItemsTracks_Click");
                ListView trackRows = Get<ListView>(tracks, "listViewTracks");
                Select(trackRows, tag + " Track");
                script.ExpectMessage(DialogResult.Yes);
                Click(tracks, "Delete_Click");
                Assert.DoesNotContain(data.Tracks, t => t.Name == tag + " Track");
                Assert.Empty(Rows(trackRows, tag));

                RoutesControl routes = Open<RoutesControl>(frame, "buttonItemMyItemsRoutes_Click");
                ListView routeRows = Get<ListView>(routes, "listViewRoutes");
                Assert.Single(Rows(routeRows, tag + " Route"));
                Select(routeRows, tag + " Route");
                script.ExpectMessage(DialogResult.Yes);
                Click(routes, "Delete_Click");
                Assert.DoesNotContain(data.Routes, r => r.Name == tag + " Route");
                Assert.Empty(Rows(routeRows, tag + " Route"));
            });
        }

        /// <summary>
        /// Deleting a geocache that is no longer in the user's data deletes nothing.
        /// </summary>
        [Fact]
        public void GeocacheAlreadyGoneDeletesNothing()
        {
            MapSendContext context = new MapSendContext(null);
            try
            {
                List<UserObjectDesc> deleted = new List<UserObjectDesc>();
                MapSend.CommonControls.DeleteUDSObjectsForm.DeleteObjects(context,
                    new List<UserObjectDesc>() { new UserObjectDesc(uint.MaxValue, UserDataType.Geocache, UserDataOrigin.LocalUDSData) }, true, null, deleted);
                Assert.Empty(deleted);
            }
            finally
            {
                context.Dispose();
            }
        }

        /// <summary>
        /// Add in the geocaches list: the dialog refuses an empty ID, an ID in use and an empty
        /// name, then saves the new geocache; Duplicate saves a copy under a new ID.
        /// </summary>
        [Fact]
        public void GeocacheIsCreatedAndCopied()
        {
            string tag = NewTag();
            DialogScript script = new DialogScript();
            Run(tag, script, frame =>
            {
                UserObjectsManager data = frame.MapsendContext.UserObjectsManager;
                GeocachesControl list = Open<GeocachesControl>(frame, "buttonItemMyItemsGeocaches_Click");
                ListView rows = Get<ListView>(list, "geocachesList");

                script.Expect<GeocacheDetails>(dialog =>
                {
                    TextBox id = Get<TextBox>(dialog, "textBoxCacheID");
                    TextBox name = Get<TextBox>(dialog, "textBoxName");
                    id.Text = "";
                    Click(dialog, "buttonSave_Click");
                    id.Text = tag + "2";
                    Click(dialog, "buttonSave_Click");
                    id.Text = tag + "3";
                    name.Text = "";
                    Click(dialog, "buttonSave_Click");
                    Assert.False(dialog.IsDisposed);
                    name.Text = "Cache " + tag + "3";
                    Click(dialog, "buttonSave_Click");
                });
                script.ExpectMessage(DialogResult.OK);
                script.ExpectMessage(DialogResult.OK);
                script.ExpectMessage(DialogResult.OK);
                Click(list, "Add_Click");
                Assert.Equal(3, script.Messages.Count);
                Geocache created = data.Geocaches.Single(c => c.WaypointName == tag + "3");
                Assert.Equal("Cache " + tag + "3", created.Name);
                Assert.Single(data.Geocaches, c => c.WaypointName == tag + "2");

                Select(rows, Rows(rows, tag + "1").Single());
                string newId = null;
                script.Expect<GeocacheDetails>(dialog =>
                {
                    newId = Get<TextBox>(dialog, "textBoxCacheID").Text;
                    Click(dialog, "buttonSave_Click");
                });
                Click(list, "Duplicate_Click");
                Assert.NotEqual(tag + "1", newId);
                Assert.Equal(2, data.Geocaches.Count(c => c.Name == "Cache " + tag + "1"));
            });
        }

        /// <summary>
        /// A double-click on the map where waypoint A, the route and the track start shows what
        /// lies there in the object info; selecting the waypoint shows its name and details.
        /// </summary>
        [Fact]
        public void ObjectInfoShowsTheObjectsUnderTheMouse()
        {
            string tag = NewTag();
            DialogScript script = new DialogScript();
            Run(tag, script, frame =>
            {
                MainMapView map = frame.MainWindowControl.MainView;
                map.GoTo(8.25, -47.5, 1500);
                map.MapView.DrawMap(true);
                List<string> folders = null;
                script.Expect<ObjectInfoForm2>(dialog =>
                {
                    TreeView tree = Get<TreeView>(dialog, "treeViewObjects");
                    folders = tree.Nodes.Cast<TreeNode>().Select(n => (string)n.Tag).ToList();
                    tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == "Waypoint")
                        .Nodes.Cast<TreeNode>().Single(n => n.Text == tag + " A");
                    Assert.Contains(tag + " A", Get<LabelX>(dialog, "labelName").Text);
                    Assert.NotEmpty(Get<ListView>(dialog, "listViewInfo").Items);
                    Click(dialog, "buttonClose_Click");
                });
                map.InputListener.OnMouseDoubleClick(map, new MouseEventArgs(MouseButtons.Left, 2, map.ClientSize.Width / 2, map.ClientSize.Height / 2, 0));
                Assert.Contains("Track", folders);
            });
        }

        /// <summary>
        /// The icon picker behind "More" of a geocache's symbol buttons: the icon checked there
        /// becomes the type the geocache is saved with.
        /// </summary>
        [Fact]
        public void IconPickerChoosesTheGeocacheType()
        {
            string tag = NewTag();
            DialogScript script = new DialogScript();
            Run(tag, script, frame =>
            {
                GeocachesControl list = Open<GeocachesControl>(frame, "buttonItemMyItemsGeocaches_Click");
                script.Expect<GeocacheDetails>(dialog =>
                {
                    Get<TextBox>(dialog, "textBoxCacheID").Text = tag + "9";
                    Get<TextBox>(dialog, "textBoxName").Text = "Cache " + tag + "9";
                    SelectIconControl icons = Get<SelectIconControl>(dialog, "iconControl");
                    Click(icons, "ButtonMore_Click");
                    Assert.Equal("Unknown Cache", icons.CurrentIcon);
                    Click(dialog, "buttonSave_Click");
                });
                script.Expect<SelectIconForm>(picker =>
                {
                    ItemPanel panel = Get<ItemPanel>(picker, "itemPanel1");
                    foreach (ButtonItem item in panel.Items.OfType<ButtonItem>())
                        item.Checked = item.Name == "Unknown Cache";
                    Click(picker, "buttonOK_Click");
                });
                Click(list, "Add_Click");
                Assert.Equal("Unknown Cache", frame.MapsendContext.UserObjectsManager.Geocaches.Single(c => c.WaypointName == tag + "9").GeocacheType);
            });
        }

        /// <summary>
        /// Saving the current view: an empty name and the name of a fixed place are refused; the
        /// saved place is in the regions menu and takes the map back to the saved centre.
        /// </summary>
        [Fact]
        public void CurrentViewIsSavedAndTakenBackTo()
        {
            string tag = NewTag();
            DialogScript script = new DialogScript();
            Run(tag, script, frame =>
            {
                ManagedCoordSystem camera = frame.MainWindowControl.MainView.MapView.coordinateSystem;
                MPoint3D saved = camera.Center;
                MapPlacesList places = frame.MapsendContext.MapPlaces;
                string fixedName = places.First(p => !p.CanDelete).Name;

                script.Expect<SaveCurrentViewForm>(dialog =>
                {
                    TextBox name = Get<TextBox>(dialog, "textBoxName");
                    name.Text = " ";
                    Click(dialog, "buttonOK_Click");
                    name.Text = fixedName;
                    Click(dialog, "buttonOK_Click");
                    Assert.False(dialog.IsDisposed);
                    name.Text = tag;
                    Click(dialog, "buttonOK_Click");
                });
                script.ExpectMessage(DialogResult.OK);
                script.ExpectMessage(DialogResult.OK);
                Click(frame, "SaveCurrentViewClick");
                MapPlaceBase place = places.Single(p => p.Name == tag);

                MPoint3D elsewhere = saved;
                elsewhere.pos = new MPoint(saved.pos.x + 10, saved.pos.y + 5);
                camera.Center = elsewhere;
                place.OnClick(place.Button, EventArgs.Empty);
                Assert.Equal(saved.pos.x, camera.Center.pos.x, 6);
                Assert.Equal(saved.pos.y, camera.Center.pos.y, 6);
                places.Delete(place);
            });
        }

        /// <summary>
        /// A waypoint saved in its dialog goes to the front of the recent places, and leaves them
        /// when it is deleted.
        /// </summary>
        [Fact]
        public void RecentPlacesFollowTheSavedWaypoint()
        {
            string tag = NewTag();
            DialogScript script = new DialogScript();
            Run(tag, script, frame =>
            {
                RecentPlacesList recent = frame.MapsendContext.RecentPlaces;
                WaypointsControl list = Open<WaypointsControl>(frame, "buttonItemMyItemsWaypoints_Click");
                ListView rows = Get<ListView>(list, "waypointsList");
                Select(rows, tag + " C");
                script.Expect<WaypointCreate>(dialog => Click(dialog, "buttonSave_Click"));
                Click(list, "Edit_Click");
                Waypoint c = frame.MapsendContext.UserObjectsManager.Waypoints.Single(w => w.Name == tag + " C");
                Assert.Equal(c.ID, recent[0].id);
                Assert.Equal(UserDataType.Waypoint, recent[0].type);

                Select(rows, tag + " C");
                script.ExpectMessage(DialogResult.Yes);
                Click(list, "Delete_Click");
                Assert.DoesNotContain(recent, d => d.type == UserDataType.Waypoint && d.id == c.ID);
            });
        }

        /// <summary>
        /// Coordinate systems from Preferences: a predefined system is picked, a custom one is
        /// refused with an empty name or a name in use and then created, and choosing UTM turns
        /// the coordinates of the waypoints list into UTM.
        /// </summary>
        [Fact]
        public unsafe void CoordinateSystemsArePickedCreatedAndFollowed()
        {
            string tag = NewTag();
            string predefined = Path.Combine(Path.GetTempPath(), tag + ".txt");
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(MainFrame2007).Assembly.Location), "CoordinateSystems.txt"), predefined);
            DialogScript script = new DialogScript();
            try
            {
                Run(tag, script, frame =>
                {
                    // The program reads its predefined systems beside itself; here that is the
                    // test runner's folder, so the factory is given the program's file.
                    typeof(CoordinateTransformFactory).GetField("predefinedCTCollection", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null,
                        new CoordinateTransformCollection(predefined, CoordinateTransformFactory.GeographicCT.GeogrWGS84));

                    WaypointsControl list = Open<WaypointsControl>(frame, "buttonItemMyItemsWaypoints_Click");
                    ListView rows = Get<ListView>(list, "waypointsList");
                    int coordsColumn = Get<ColumnHeader>(list, "columnHeaderCoordinates").Index;
                    Assert.StartsWith("N47°30'", Row(rows, tag + " A").SubItems[coordsColumn].Text);

                    string custom = "Grid " + tag;
                    script.Expect<CooordinateSystemsForm>(dialog =>
                    {
                        ComboBox names = Get<ComboBox>(dialog, "comboBoxUserCSNames");
                        Click(dialog, "NewClick");
                        Assert.Equal("UTM/NAD83/Zone 10N", names.Items[names.SelectedIndex].ToString());
                        Click(dialog, "buttonCreate_Click");
                        Assert.EndsWith("/" + custom, names.Items[names.SelectedIndex].ToString());
                        names.SelectedIndex = 1;
                        Click(dialog, "OKClick");
                    });
                    script.Expect<PredefinedCoordinateSystems>(dialog =>
                    {
                        TreeView tree = Get<TreeView>(dialog, "treeView");
                        tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "UTM").Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Zone 10N");
                        Click(dialog, "AddClick");
                    });
                    script.Expect<CreateCoordinateSystem>(dialog =>
                    {
                        TextBox name = Get<TextBox>(dialog, "textBoxCSName");
                        name.Text = "";
                        Click(dialog, "buttonCreate_Click");
                        name.Text = "Zone 10N";
                        Click(dialog, "buttonCreate_Click");
                        Assert.False(dialog.IsDisposed);
                        name.Text = custom;
                        Click(dialog, "buttonCreate_Click");
                    });
                    script.ExpectMessage(DialogResult.OK);
                    script.ExpectMessage(DialogResult.OK);
                    Click(frame, "buttonItemPreferencesCoordinates_Click");

                    Assert.Equal(2, script.Messages.Count);
                    Assert.Equal(CoordinateTransformType.UTM, CoordinateTransformFactory.currentCT.Type);
                    Assert.StartsWith("32T, ", Row(rows, tag + " A").SubItems[coordsColumn].Text);

                    // The systems added here leave the user's list again.
                    CoordinateTransformCollection user = CoordinateTransformFactory.UserCTCollection;
                    for (int i = user.Count - 1; i >= 0; i--)
                    {
                        string name = user.op_Subscript(i).Name;
                        if (name == "UTM/NAD83/Zone 10N" || name.EndsWith("/" + custom))
                            user.RemoveAt(i);
                    }
                });
            }
            finally
            {
                File.Delete(predefined);
            }
        }

        /// <summary>
        /// The object info of a user's geocache and a live one: the live geocache is listed in the
        /// Geocaching Live folder under the geocaches.
        /// </summary>
        [Fact]
        public void ObjectInfoListsALiveGeocacheAfterALocalOne()
        {
            string tag = NewTag();
            Run(tag, new DialogScript(), frame =>
            {
                Geocache cache = frame.MapsendContext.UserObjectsManager.Geocaches.Single(c => c.WaypointName == tag + "1");
                frame.MapsendContext.UpdateWebGeocaches(new List<Geocache>() { cache });
                List<InspectionInfoBase> objects = new List<InspectionInfoBase>() {
                    new InspectionInfoBase(new UserObjectDesc(cache), null),
                    new InspectionInfoBase(new UserObjectDesc(cache.ID, UserDataType.Geocache, UserDataOrigin.WebData), null) };
                try
                {
                    using (ObjectInfoForm2 form = new ObjectInfoForm2(objects, frame.MapsendContext))
                    {
                        TreeNode caches = Get<TreeView>(form, "treeViewObjects").Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == "Geocache");
                        TreeNode live = caches.Nodes.Cast<TreeNode>().Single(n => n.Tag as string == "Geocaching Live");
                        Assert.Equal(2, caches.Nodes.Count);
                        Assert.Single(live.Nodes);
                    }
                }
                finally
                {
                    frame.MapsendContext.UpdateWebGeocaches(null);
                }
            });
        }

        /// <summary>
        /// A point of the route selected with no row focused stays selected when the routes list
        /// is shown again in other units.
        /// </summary>
        [Fact]
        public void RoutesListRedrawsWithAPointSelectedButNotFocused()
        {
            string tag = NewTag();
            Run(tag, new DialogScript(), frame =>
            {
                RoutesControl routes = Open<RoutesControl>(frame, "buttonItemMyItemsRoutes_Click");
                Select(Get<ListView>(routes, "listViewRoutes"), tag + " Route");
                ListView points = Get<ListView>(routes, "listViewPointsOnRoute");
                Assert.Equal(2, points.Items.Count);
                points.Items[1].Selected = true;
                Assert.Null(points.FocusedItem);
                Call(routes, "OnMeasureSystemChanged", null, EventArgs.Empty);
                Assert.True(points.Items[1].Selected);
            });
        }

        /// <summary>
        /// The profile of a track whose first point has no time still offers the time and speed
        /// views, counted from the first point with a time.
        /// </summary>
        [Fact]
        public void TrackProfileTimesStartAtTheFirstTimedPoint()
        {
            string tag = NewTag();
            Run(tag, new DialogScript(), frame =>
            {
                Track track = frame.MapsendContext.UserObjectsManager.Tracks.Single(t => t.Name == tag + " Track");
                track.TrackSegments[0].trackPoints[0].timeStamp = DateTime.MinValue;
                ProfileControl profile = frame.MainWindowControl.MainView.ProfileControl;
                profile.Track = track;
                Assert.True(profile.ProfileConditionAcces[1]);
                profile.Track = null;
            });
        }
    }

    /// <summary>
    /// Answers the modal dialogs that open while a job runs, in the order they are expected
    /// (message boxes get the given answer, their text is kept); a dialog that nothing expects is
    /// cancelled and noted, unless its kind is allowed to close by itself.
    /// </summary>
    internal class DialogScript
    {
        private readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> steps = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        private readonly HashSet<Form> busy = new HashSet<Form>();
        private readonly Dictionary<Form, int> waiting = new Dictionary<Form, int>();
        private readonly List<Type> allowed = new List<Type>();
        private Exception failure;

        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Unexpected = new List<string>();

        public void Expect<T>(Action<T> act) where T : Form
        {
            steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T, f => act((T)f)));
        }

        public void ExpectMessage(DialogResult answer)
        {
            steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => MessageText(f) != null, f =>
            {
                Messages.Add(MessageText(f));
                f.DialogResult = answer;
            }));
        }

        public void Allow<T>() where T : Form
        {
            allowed.Add(typeof(T));
        }

        public void Answer(Form form)
        {
            // A form of another thread (the splash screen, which closes itself) is left alone.
            if (!form.Modal || busy.Contains(form) || allowed.Contains(form.GetType()) || form.InvokeRequired)
                return;
            if (steps.Count > 0 && steps.Peek().Key(form))
            {
                Action<Form> act = steps.Dequeue().Value;
                busy.Add(form);
                // The step runs from the dialog's own message loop, not inside this timer's tick:
                // Mono fires no tick of a timer while one is running, so the dialogs that the step
                // opens would never be answered.
                form.BeginInvoke((Action)delegate
                {
                    try
                    {
                        act(form);
                    }
                    catch (Exception e)
                    {
                        if (failure == null)
                            failure = e;
                        if (!form.IsDisposed)
                            form.Close();
                    }
                    finally
                    {
                        busy.Remove(form);
                    }
                });
                return;
            }
            // Another dialog is waited for: this one gets five seconds before it is closed.
            int ticks;
            waiting.TryGetValue(form, out ticks);
            waiting[form] = ++ticks;
            if (steps.Count > 0 && ticks < 25)
                return;
            Unexpected.Add(form.GetType().Name + ": " + (MessageText(form) ?? form.Text));
            form.DialogResult = DialogResult.Cancel;
            form.Close();
        }

        public void Check()
        {
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            Assert.Empty(Unexpected);
            Assert.Empty(steps);
        }

        /// <summary>
        /// The text of a message box (Mono's MessageBoxForm), null for another form.
        /// </summary>
        public static string MessageText(Form form)
        {
            if (form.GetType().Name != "MessageBoxForm")
                return null;
            return (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }
    }
}
