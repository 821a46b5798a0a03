using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using MapEngine;
using MapSend.Planner;
using MapSend.Search;
using UserObjectsBase;
using Xunit;

namespace MapSend.Tests
{
    /// <summary>
    /// The route planner, the search panel, the go-to dialog and the coordinate inputs,
    /// on the data of MyItemsTests (waypoint A at 47.5N 8.25E, a traditional and an unknown
    /// cache, a two-point route), driven through the controls' own handlers.
    /// </summary>
    public class PlannerSearchTests
    {
        private static MouseEventArgs LeftClick(int x, int y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }

        private static void AssertNear(double expected, double actual, double tolerance)
        {
            Assert.InRange(actual, expected - tolerance, expected + tolerance);
        }

        /// <summary>
        /// Runs the action from a timer of its own once the dialog step has returned, so that the
        /// message boxes the action opens are answered meanwhile.
        /// </summary>
        private static void Later(Action action)
        {
            Timer timer = new Timer() { Interval = 50 };
            timer.Tick += delegate
            {
                timer.Stop();
                action();
            };
            timer.Start();
        }

        /// <summary>
        /// New Route: three clicks on the map and one on waypoint A make four via points; the
        /// third goes up a place and the one then third is deleted; saved under a name, the route
        /// holds the clicked points in that order and A itself, is listed among the routes, and the
        /// planner closes without a question.
        /// </summary>
        [Fact]
        public void PlannedRouteIsSavedWithItsViaPointsAndListed()
        {
            string tag = MyItemsTests.NewTag();
            DialogScript script = new DialogScript();
            MyItemsTests.Run(tag, script, frame =>
            {
                MainMapView view = frame.MainWindowControl.MainView;
                // A is moved where no object of another run lies, so that a click there finds A.
                Waypoint a = frame.MapsendContext.UserObjectsManager.Waypoints.Single(w => w.Name == tag + " A");
                Random random = new Random(tag.GetHashCode());
                a.Latitude = random.NextDouble() * 100 - 50;
                a.Longitude = random.NextDouble() * 300 - 150;
                frame.MapsendContext.UpdateUserDataDisplayContainer(true);
                view.GoTo(a.Longitude, -a.Latitude, 500.0);

                MyItemsTests.Click(frame, "buttonItemPlannerCreatePlanNewRoute_Click");
                RoutePlannerAddListener tool = Assert.IsType<RoutePlannerAddListener>(view.InputListener);
                int cx = view.ClientSize.Width / 2, cy = view.ClientSize.Height / 2;
                int[][] clicks = { new[] { cx - 120, cy - 90 }, new[] { cx + 120, cy - 60 }, new[] { cx + 60, cy + 100 }, new[] { cx, cy } };
                MPoint[] at = clicks.Select(c => view.MapView.inspectionTool.GetCoordinates(new System.Drawing.Point(c[0], c[1])).pos).ToArray();
                foreach (int[] c in clicks)
                    tool.OnMouseClick(view, LeftClick(c[0], c[1]));

                RoutePlannerPanel2 panel = (RoutePlannerPanel2)frame.MainWindowControl.Controls.Find("RoutePlannerPanel2", true)[0];
                try
                {
                    ListView points = MyItemsTests.Get<ListView>(panel, "listViewEx1");
                    Assert.Equal(4, points.Items.Count);
                    // As a click on a row does: selected and focused.
                    points.Items[2].Selected = points.Items[2].Focused = true;
                    MyItemsTests.Click(panel, "buttonUp_Click");
                    points.SelectedItems.Clear();
                    points.Items[2].Selected = points.Items[2].Focused = true;
                    MyItemsTests.Click(panel, "buttonDelete_Click");

                    string name = tag + " Planned";
                    script.Expect<SaveRoute>(dialog =>
                    {
                        MyItemsTests.Get<TextBoxX>(dialog, "textBoxName").Text = name;
                        MyItemsTests.Click(dialog, "buttonXSave_Click");
                    });
                    MyItemsTests.Click(panel, "buttonSave_Click");

                    Route route = frame.MapsendContext.UserObjectsManager.Routes.Single(r => r.Name == name);
                    Assert.Equal(3, route.RoutePoints.Count);
                    AssertNear(at[0].x, route.RoutePoints[0].Longitude, 1e-9);
                    AssertNear(-at[0].y, route.RoutePoints[0].Latitude, 1e-9);
                    AssertNear(at[2].x, route.RoutePoints[1].Longitude, 1e-9);
                    AssertNear(-at[2].y, route.RoutePoints[1].Latitude, 1e-9);
                    Assert.Same(a, route.RoutePoints[2].Waypoint);

                    RoutesControl routes = MyItemsTests.Open<RoutesControl>(frame, "buttonItemMyItemsRoutes_Click");
                    MyItemsTests.Row(MyItemsTests.Get<ListView>(routes, "listViewRoutes"), name);
                    Assert.True(frame.MainWindowControl.PlannerManager.ClosePlanner());
                }
                finally
                {
                    // A route left unsaved by a failure would hold the closing window with its question.
                    panel.Clear();
                    frame.MainWindowControl.PlannerManager.ClosePlanner();
                }
            });
        }

        /// <summary>
        /// A via point selected with no row focused moves up a place.
        /// </summary>
        [Fact]
        public void PlannerMovesAPointSelectedButNotFocused()
        {
            MapWorkspaceTests.InMainWindow((frame, view) =>
            {
                MyItemsTests.Click(frame, "buttonItemPlannerCreatePlanNewRoute_Click");
                RoutePlannerAddListener tool = Assert.IsType<RoutePlannerAddListener>(view.InputListener);
                int cx = view.ClientSize.Width / 2, cy = view.ClientSize.Height / 2;
                tool.OnMouseClick(view, LeftClick(cx - 100, cy));
                tool.OnMouseClick(view, LeftClick(cx + 100, cy));
                RoutePlannerPanel2 panel = (RoutePlannerPanel2)frame.MainWindowControl.Controls.Find("RoutePlannerPanel2", true)[0];
                try
                {
                    ListView points = MyItemsTests.Get<ListView>(panel, "listViewEx1");
                    object second = points.Items[1].Tag;
                    points.Items[1].Selected = true;
                    Assert.Null(points.FocusedItem);
                    MyItemsTests.Click(panel, "buttonUp_Click");
                    Assert.Same(second, points.Items[0].Tag);
                }
                finally
                {
                    panel.Clear();
                    frame.MainWindowControl.PlannerManager.ClosePlanner();
                }
            });
        }

        /// <summary>
        /// A copy of a route is refused under no name and under the name of a route in use, and
        /// saved under a new one with the points of the original.
        /// </summary>
        [Fact]
        public void SavingARouteRefusesAnEmptyOrTakenName()
        {
            string tag = MyItemsTests.NewTag();
            DialogScript script = new DialogScript();
            MyItemsTests.Run(tag, script, frame =>
            {
                RoutesControl routes = MyItemsTests.Open<RoutesControl>(frame, "buttonItemMyItemsRoutes_Click");
                MyItemsTests.Row(MyItemsTests.Get<ListView>(routes, "listViewRoutes"), tag + " Route").Selected = true;
                script.Expect<SaveRoute>(dialog => Later(() =>
                {
                    TextBoxX name = MyItemsTests.Get<TextBoxX>(dialog, "textBoxName");
                    name.Text = " ";
                    MyItemsTests.Click(dialog, "buttonXSave_Click");
                    name.Text = tag + " Route";
                    MyItemsTests.Click(dialog, "buttonXSave_Click");
                    name.Text = tag + " Copy";
                    MyItemsTests.Click(dialog, "buttonXSave_Click");
                }));
                script.ExpectMessage(DialogResult.OK);
                script.ExpectMessage(DialogResult.OK);
                MyItemsTests.Click(routes, "Duplicate_Click");

                Assert.Equal(new[] {
                    string.Format(Properties.Resources.stringEditEnterName, Properties.Resources.stringUDSRoute),
                    string.Format(Properties.Resources.stringEditAlreadyUsed, Properties.Resources.stringCommonName) }, script.Messages);
                UserObjectsManager data = frame.MapsendContext.UserObjectsManager;
                Assert.Equal(2, data.Routes.Single(r => r.Name == tag + " Copy").RoutePoints.Count);
                Assert.Single(data.Routes, r => r.Name == tag + " Route");
            });
        }

        /// <summary>
        /// The geocache tab finds the user's caches holding the text and of the type chosen; a
        /// click on the result centres the map on the cache.
        /// </summary>
        [Fact]
        public void GeocacheSearchFindsTheTypeAskedAndGoesToTheResult()
        {
            string tag = MyItemsTests.NewTag();
            DialogScript script = new DialogScript();
            MyItemsTests.Run(tag, script, frame =>
            {
                MyItemsTests.Click(frame, "buttonSearch_Click");
                SearchManager search = Assert.IsType<SearchManager>(frame.MainWindowControl.CurrentCtrlInRightPanel);
                SearchParamsControl parameters = MyItemsTests.Get<SearchParamsControl>(search, "paramsControl");
                MyItemsTests.Click(parameters, "buttonGeocache_Click");
                GeocacheParamsControl caches = parameters.GeocacheSearchControl;
                MyItemsTests.Get<TextBoxX>(caches, "textBoxContaining").Text = tag;
                ComboBoxEx types = MyItemsTests.Get<ComboBoxEx>(caches, "comboBoxType");
                types.SelectedItem = types.Items.Cast<object>().OfType<ComboItem>().Single(i => i.Text == "Traditional Cache");
                MyItemsTests.Click(search, "buttonSearch_Click");

                Geocache found = Assert.Single(search.FoundCaches).Geocache;
                Assert.Equal(tag + "1", found.WaypointName);

                SearchResultControl results = MyItemsTests.Get<SearchResultControl>(search, "resultControl");
                ListView list = MyItemsTests.Get<ListView>(results, "listViewUserData");
                list.Items[0].Selected = true;
                MyItemsTests.Call(results, "listViewUserData_MouseClick", list, LeftClick(0, 0));
                MPoint centre = frame.MainWindowControl.MainView.MapView.coordinateSystem.Center.pos;
                AssertNear(found.Longitude, centre.x, 1e-6);
                AssertNear(-found.Latitude, centre.y, 1e-6);
                MyItemsTests.Click(frame, "buttonSearch_Click");
            });
        }

        /// <summary>
        /// Each coordinate input gives back the point it shows: geographic degrees, UTM easting,
        /// northing and zone, and the grid of a custom system; a grid easting that is no number is
        /// refused by the custom input.
        /// </summary>
        [Fact]
        public unsafe void CoordinateInputsReadTheirSystemsAndRefuseAMalformedEntry()
        {
            MapWorkspaceTests.InMainWindow((frame, view) =>
            {
                CoordinateTransform current = CoordinateTransformFactory.currentCT;
                MPoint point = new MPoint(8.5125, -47.25);
                try
                {
                    CoordinateTransformFactory.currentCT = CoordinateTransformFactory.GeographicCT;
                    ICoordinatesInput input = new CoordInputGeographic();
                    input.MapPoint = point;
                    AssertNear(point.x, input.MapPoint.x, 1.0 / 3600);
                    AssertNear(point.y, input.MapPoint.y, 1.0 / 3600);

                    CoordinateTransformFactory.currentCT = CoordinateTransformFactory.UTMCT;
                    input = new CoordInputUTM();
                    input.MapPoint = point;
                    AssertNear(point.x, input.MapPoint.x, 1e-4);
                    AssertNear(point.y, input.MapPoint.y, 1e-4);

                    string systems = Path.Combine(Path.GetDirectoryName(typeof(MainFrame2007).Assembly.Location), "CoordinateSystems.txt");
                    CoordinateTransformFactory.currentCT = new CoordinateTransformCollection(systems, CoordinateTransformFactory.GeographicCT.GeogrWGS84).op_Subscript(0).CoordinateTransform;
                    CoordInputCustom custom = new CoordInputCustom();
                    custom.MapPoint = point;
                    AssertNear(point.x, custom.MapPoint.x, 1e-4);
                    AssertNear(point.y, custom.MapPoint.y, 1e-4);
                    MyItemsTests.Get<TextBox>(custom, "textBoxLon").Text = "12x";
                    Assert.Equal(CoordinatesError.LongitudeError, Assert.Throws<CoordInputException>(() => custom.MapPoint).Status);
                }
                finally
                {
                    CoordinateTransformFactory.currentCT = current;
                }
            });
        }

        /// <summary>
        /// Of two geographic inputs, as the region dialog has, one switched to decimal degrees
        /// leaves the other reading the degrees, minutes and seconds it shows.
        /// </summary>
        [Fact]
        public void GeographicInputKeepsItsFormatWhenAnotherSwitches()
        {
            MapWorkspaceTests.InMainWindow((frame, view) =>
            {
                MPoint point = new MPoint(8.5125, -47.25);
                CoordInputGeographic first = new CoordInputGeographic(), second = new CoordInputGeographic();
                GeographicCoordinatesFormat start = first.InputType;
                MyItemsTests.Get<CheckBoxX>(second, "radioButtonDegMinSec").Checked = true;
                second.MapPoint = point;
                MyItemsTests.Get<CheckBoxX>(first, "radioButtonDecimalDeg").Checked = true;
                AssertNear(point.x, second.MapPoint.x, 1.0 / 3600);
                first.InputType = start;
            });
        }

        /// <summary>
        /// The search panel's Go to link: in UTM a wrong zone is refused with its message and the
        /// dialog stays; with the right zone the map centres on the point entered.
        /// </summary>
        [Fact]
        public void GoToRefusesAWrongZoneAndCentresTheMapOnThePoint()
        {
            string tag = MyItemsTests.NewTag();
            DialogScript script = new DialogScript();
            CoordinateTransform current = CoordinateTransformFactory.currentCT;
            MPoint point = new MPoint(9.0, -46.0);
            MyItemsTests.Run(tag, script, frame =>
            {
                try
                {
                    CoordinateTransformFactory.currentCT = CoordinateTransformFactory.UTMCT;
                    MyItemsTests.Click(frame, "buttonSearch_Click");
                    SearchManager search = Assert.IsType<SearchManager>(frame.MainWindowControl.CurrentCtrlInRightPanel);
                    AllParamsControl all = MyItemsTests.Get<SearchParamsControl>(search, "paramsControl").SmartSearchControl;
                    script.Expect<GoTo>(dialog => Later(() =>
                    {
                        CoordInputUTM input = (CoordInputUTM)MyItemsTests.Get<Panel>(dialog, "panelCoordinates").Controls[0];
                        ((ICoordinatesInput)input).MapPoint = point;
                        TextBox zone = MyItemsTests.Get<TextBox>(input, "textBoxUTMZoneName");
                        string right = zone.Text;
                        zone.Text = "99Z";
                        MyItemsTests.Click(dialog, "buttonOK_Click");
                        zone.Text = right;
                        MyItemsTests.Click(dialog, "buttonOK_Click");
                    }));
                    script.ExpectMessage(DialogResult.OK);
                    MyItemsTests.Call(all, "labelGoTo_MarkupLinkClick", null, new MarkupLinkClickEventArgs("", "goto"));

                    Assert.Equal(new[] { Properties.Resources.stringCoordsErrWrongZoneName }, script.Messages);
                    MPoint centre = frame.MainWindowControl.MainView.MapView.coordinateSystem.Center.pos;
                    AssertNear(point.x, centre.x, 1e-4);
                    AssertNear(point.y, centre.y, 1e-4);
                    MyItemsTests.Click(frame, "buttonSearch_Click");
                }
                finally
                {
                    CoordinateTransformFactory.currentCT = current;
                }
            });
        }
    }
}
