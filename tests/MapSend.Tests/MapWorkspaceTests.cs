using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using MapEngine;
using UserObjectsBase;
using Xunit;

namespace MapSend.Tests
{
    public class MapWorkspaceTests
    {
        /// <summary>
        /// Opens the main window, runs the test on its map once the window is shown, then closes
        /// it; a failure of the test is thrown again here.
        /// </summary>
        internal static void InMainWindow(Action<MainFrame2007, MainMapView> test)
        {
            MainFrame2007 frame = new MainFrame2007();
            Assert.False(frame.IsDisposed);
            // No welcome dialog: nobody is there to close it.
            frame.MapsendContext.MyProfile.WelcomeWindow = false;
            ExceptionDispatchInfo failure = null;
            Timer timer = new Timer();
            timer.Interval = 500;
            timer.Tick += delegate
            {
                timer.Stop();
                try
                {
                    test(frame, frame.MainWindowControl.MainView);
                }
                catch (Exception e)
                {
                    failure = ExceptionDispatchInfo.Capture(e);
                }
                LiveTests.Close(frame);
            };
            frame.Load += delegate { timer.Start(); };
            LiveTests.ShowUntilClosed(frame);
            if (failure != null)
                failure.Throw();
        }

        private static MouseEventArgs LeftClick(Point p)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
        }

        /// <summary>
        /// GoTo puts the camera over the point at the height asked; a click of the zoom-in tool
        /// halves the height and leaves the point clicked where it was on the screen; a right
        /// click goes back to plain navigation.
        /// </summary>
        [Fact]
        public void GoToAndZoomInToolMoveTheCamera()
        {
            InMainWindow((frame, view) =>
            {
                ManagedCoordSystem camera = view.MapView.coordinateSystem;
                Assert.True(view.GoTo(8.25, -47.5, 1500.0));
                Assert.Equal(8.25, camera.Center.pos.x, 6);
                Assert.Equal(-47.5, camera.Center.pos.y, 6);
                Assert.Equal(1500.0, camera.Center.elevation, 3);

                view.InputListener = new ZoomInListener(view, frame.MapsendContext);
                Point click = new Point(view.ClientSize.Width / 4, view.ClientSize.Height / 3);
                MPoint before = view.MapView.inspectionTool.GetCoordinates(click).pos;
                view.InputListener.OnMouseDown(view, LeftClick(click));
                MPoint after = view.MapView.inspectionTool.GetCoordinates(click).pos;
                Assert.Equal(750.0, camera.Center.elevation, 3);
                Assert.InRange(after.x - before.x, -1e-6, 1e-6);
                Assert.InRange(after.y - before.y, -1e-6, 1e-6);

                view.InputListener.OnMouseDown(view, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
                Assert.IsType<NavigationListener>(view.InputListener);
            });
        }

        /// <summary>
        /// A click of the waypoint tool opens the new-waypoint dialog for the point clicked; saved,
        /// the waypoint is in the user's data at that point and is found on the map there.
        /// </summary>
        [Fact]
        public void PlaceWayPointToolCreatesAndShowsTheWaypoint()
        {
            InMainWindow((frame, view) =>
            {
                MapSendContext context = frame.MapsendContext;
                view.GoTo(8.25, -47.5, 1500.0);
                view.InputListener = new PlaceWayPointListener(view, context);
                Point click = new Point(view.ClientSize.Width / 3, view.ClientSize.Height / 2);
                MPoint point = view.MapView.inspectionTool.GetCoordinates(click).pos;
                HashSet<uint> known = new HashSet<uint>(context.UserObjectsManager.Waypoints.Select(w => w.ID));

                // The dialog is modal: it is saved from a timer while it is open.
                Timer save = new Timer();
                save.Interval = 300;
                save.Tick += delegate
                {
                    Form dialog = Application.OpenForms.OfType<WaypointCreate>().FirstOrDefault();
                    if (dialog == null)
                        return;
                    save.Stop();
                    ((IButtonControl)dialog.Controls.Find("buttonSave", true)[0]).PerformClick();
                };
                save.Start();
                view.InputListener.OnMouseDown(view, LeftClick(click));
                save.Stop();

                Waypoint created = context.UserObjectsManager.Waypoints.Single(w => !known.Contains(w.ID));
                // The dialog shows the coordinates as text, which rounds them a little.
                Assert.InRange(created.Longitude - point.x, -1e-4, 1e-4);
                Assert.InRange(created.Latitude + point.y, -1e-4, 1e-4);
                List<InspectionInfoBase> found = view.MapView.inspectionTool.ExecuteObjectsInspection(
                    click, Selectable.ALL, InspectionTool.ObjectsType.UserObjectsOnly);
                Assert.Contains(found, info => info.userObjectDesc.type == UserDataType.Waypoint && info.userObjectDesc.id == created.ID);
                context.UserObjectsManager.DeleteUserObject(created);
            });
        }
        /// <summary>
        /// A left press of plain navigation drags the map: the point grabbed follows the pointer,
        /// and the release brings navigation back.
        /// </summary>
        [Fact]
        public void DraggingTheMapKeepsTheGrabbedPointUnderThePointer()
        {
            InMainWindow((frame, view) =>
            {
                view.GoTo(8.25, -47.5, 1500.0);
                NavigationListener navigation = new NavigationListener(view, frame.MapsendContext);
                view.InputListener = navigation;
                Point start = new Point(view.ClientSize.Width / 2, view.ClientSize.Height / 2);
                Point end = new Point(start.X + 60, start.Y + 40);
                MPoint grabbed = view.MapView.inspectionTool.GetCoordinates(start).pos;

                view.InputListener.OnMouseDown(view, LeftClick(start));
                Assert.IsType<PawListener>(view.InputListener);
                view.InputListener.OnMouseMove(view, LeftClick(end));
                MPoint under = view.MapView.inspectionTool.GetCoordinates(end).pos;
                Assert.InRange(under.x - grabbed.x, -1e-6, 1e-6);
                Assert.InRange(under.y - grabbed.y, -1e-6, 1e-6);
                view.InputListener.OnMouseUp(view, LeftClick(end));
                Assert.Same(navigation, view.InputListener);
            });
        }

        /// <summary>
        /// A map let go while it moves glides on (as after a drag); once the glide is over, the
        /// status bar names the waypoint under the pointer again.
        /// </summary>
        [Fact]
        public void AfterTheGlideTheStatusBarNamesTheWaypointAgain()
        {
            InMainWindow((frame, view) =>
            {
                NavigationListener navigation = Assert.IsType<NavigationListener>(view.InputListener);
                navigation.SetContinuousScroll(new PointF(0.001f, 0f));
                // The glide is over once the map has stood still for half a second.
                MPoint last = view.MapView.coordinateSystem.Center.pos;
                DateTime moved = DateTime.Now;
                DeviceTests.WaitFor(() =>
                {
                    MPoint now = view.MapView.coordinateSystem.Center.pos;
                    if (now.x != last.x || now.y != last.y)
                        moved = DateTime.Now;
                    last = now;
                    return (DateTime.Now - moved).TotalMilliseconds > 500;
                });

                Point pointer = new Point(view.ClientSize.Width / 3, view.ClientSize.Height / 3);
                MPoint point = view.MapView.inspectionTool.GetCoordinates(pointer).pos;
                Waypoint waypoint = new Waypoint() { Name = "Glide", Latitude = -point.y, Longitude = point.x };
                frame.MapsendContext.UserObjectsManager.AddUserObject(waypoint, OperationsForEqualObjects.Duplicate);
                frame.MapsendContext.UpdateUserDataDisplayContainer(true);
                try
                {
                    Assert.Equal("Glide", navigation.GetStatusBarInspectionText(pointer));
                }
                finally
                {
                    frame.MapsendContext.UserObjectsManager.DeleteUserObject(waypoint);
                }
            });
        }

        /// <summary>
        /// Printing the map window draws the map inside the page's margins and nothing outside.
        /// </summary>
        [Fact]
        public void PrintPageDrawsTheMapInsideTheMargins()
        {
            InMainWindow((frame, view) =>
            {
                MainWindowControl2 window = frame.MainWindowControl;
                window.printControl = new PrintControl(view.MapView);
                using (Bitmap page = new Bitmap(850, 1100))
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    Rectangle margins = new Rectangle(50, 50, 750, 1000);
                    PrintPageEventArgs e = new PrintPageEventArgs(g, margins, new Rectangle(0, 0, 850, 1100), new PageSettings());
                    Assert.True(window.PrintPage(e, "(c)"));
                    Assert.NotEqual(Color.White.ToArgb(), page.GetPixel(margins.X + 20, margins.Y + 20).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), page.GetPixel(10, 10).ToArgb());
                }
            });
        }

        /// <summary>
        /// Browse maps: a map added from a file is listed under the file's name, and its View,
        /// when the file's description gives its area (BBOX: west, south, east, north), puts the
        /// camera over that area.
        /// </summary>
        [Fact]
        public void BrowseMapsViewGoesToTheMapsArea()
        {
            string path = Path.Combine(Path.GetTempPath(), "MapWorkspaceTests" + Guid.NewGuid().ToString("N") + ".imi");
            File.WriteAllText(path, "product=Paris\r\nBBOX=2.25,48.82,2.40,48.90\r\n");
            try
            {
                InMainWindow((frame, view) =>
                {
                    string err = null;
                    MapInfo map = frame.MapsendContext.AddMap(path, true, true, ref err);
                    frame.MapsendContext.RaiseMapsContainerChanged(null);
                    LeftControlPanel.MapBrowserNew browser = frame.MainWindowControl.mapBrowser;
                    TreeView tree = DeviceTests.Field<TreeView>(browser, "treeViewMaps");
                    tree.SelectedNode = tree.Nodes.Find("Detailed," + path, true).Single();
                    Assert.Equal(Path.GetFileNameWithoutExtension(path), map.map_name);
                    DeviceTests.Call(browser, "buttonView_Click");

                    MPoint center = view.MapView.coordinateSystem.Center.pos;
                    Assert.Equal(2.325, center.x, 6);
                    Assert.Equal(-48.86, center.y, 6);
                    frame.MapsendContext.DeleteMap(map, false);
                });
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Browse maps at the pane's default width: View, Add and Delete lie inside the pane's toolbar.
        /// </summary>
        [Fact]
        public void BrowseMapsButtonsFitTheDefaultPane()
        {
            InMainWindow((frame, view) =>
            {
                LeftControlPanel.MapBrowserNew browser = frame.MainWindowControl.mapBrowser;
                Panel toolBar = DeviceTests.Field<Panel>(browser, "panelToolBar");
                Rectangle pane = Rectangle.Intersect(toolBar.RectangleToScreen(toolBar.ClientRectangle),
                    browser.Parent.RectangleToScreen(browser.Parent.ClientRectangle));
                ToolStrip strip = DeviceTests.Field<DevComponents.DotNetBar.RibbonBar>(browser, "ribbonBar1").Controls.OfType<ToolStrip>().Single();
                foreach (string text in new[] { "View", "Add", "Delete" })
                {
                    ToolStripItem button = strip.Items.Cast<ToolStripItem>().Single(i => i.Text == text);
                    Rectangle bounds = strip.RectangleToScreen(button.Bounds);
                    Assert.True(button.Visible && pane.Contains(bounds), text + " " + bounds + " outside " + pane);
                }
            });
        }
    }
}
