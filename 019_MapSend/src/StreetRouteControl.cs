using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MapEngine;
using MapSend.Planner;
using MapSend.Properties;

namespace MapSend
{
    /// <summary>
    /// Bottom panel with a route calculated along the streets through a route's via points: the
    /// path drawn on the map and its maneuvers with length and time. The calculation is the map
    /// engine's street routing.
    /// </summary>
    public partial class StreetRouteControl : BottomPanelControl
    {
        private MapSendContext mapsendContext;
        private MainMapView mainView;
        private MainWindowControl2 mainWindowControl;
        private StreetRoute streetRoute;
        private LinearObject3D line3D;

        /// <summary>
        /// Maneuvers in the order of EManeuverNo, each with the name ending of its text
        /// (stringPlannerManeuver...) that is also its icon's name.
        /// </summary>
        private static readonly string[] maneuverNames = {
            "No", "Start", "Left", "SlightLeft", "HardLeft", "Right", "SlightRight", "HardRight",
            "UTurn", "UTurnRight", "EnterFwyLeft", "ExitFwyLeft", "EnterFwyRight", "ExitFwyRight",
            "KeepLeft", "KeepRight", "Continue", "EnterFwyAhead", "ExitFwyAhead", "LeftFork",
            "RightFork", "RoundAboutRight", "RoundAboutLeft", "RoundAboutForw", "Finish", "IntPoint" };

        public StreetRouteControl(MapSendContext context, MainMapView mainView, MainWindowControl2 mainWindowControl)
        {
            InitializeComponent();
            Dock = DockStyle.Fill;

            mapsendContext = context;
            this.mainView = mainView;
            this.mainWindowControl = mainWindowControl;

            listViewManeuvers.SmallImageList = context.CommonIconsList.ImageList;
        }

        public static string GetManeuverName(EManeuverNo maneuver)
        {
            return Resources.ResourceManager.GetString("stringPlannerManeuver" + GetManeuverIconName(maneuver), Resources.Culture);
        }

        public static string GetManeuverIconName(EManeuverNo maneuver)
        {
            int index = (int)maneuver;
            if (index < 0 || index >= maneuverNames.Length)
                index = (int)EManeuverNo.EMN_UNKNOWN_MANEUVER;
            return maneuverNames[index];
        }

        /// <summary>
        /// Calculates the street route through the route's via points (maneuver points it may
        /// hold are left out) and shows it. False when the engine has no routing or finds no path.
        /// </summary>
        public bool CalculateRoute(RouteHolder2 route)
        {
            List<MPoint> points = new List<MPoint>();
            foreach (RouteVpt vpt in route.RouteVpts)
            {
                if (vpt.maneuverType < 0)
                    points.Add(new MPoint(vpt.geoPoint.Longitude, -vpt.geoPoint.Latitude));
            }
            if (points.Count < 2)
                return false;

            streetRoute = mapsendContext.MapEngine.CreateStreetRoute();
            if (streetRoute == null ||
                streetRoute.CalculateRoute(points, EStreetRouteMode.ESRM_QUICKEST) != ERoutingCalcResult.ERCR_OK)
                return false;

            panelExHeader.Text = route.Name.Replace("&", "&&");

            line3D = new LinearObject3D(mainView.MapView, Color.Red, false);
            line3D.BeginUpdate();
            streetRoute.FillLinearObject(line3D);
            line3D.EndUpdate();

            listViewManeuvers.BeginUpdate();
            listViewManeuvers.Items.Clear();
            for (uint i = 0; i < streetRoute.ManeuversQty; i++)
            {
                EManeuverNo maneuver = streetRoute.GetManeuverNo(i);
                ListViewItem item = new ListViewItem(GetManeuverName(maneuver));
                item.ImageIndex = mapsendContext.CommonIconsList.GetIconIndex(UserDataType.Maneuver, GetManeuverIconName(maneuver));
                item.SubItems.Add(MeasureSystem.GetDistanceString(streetRoute.GetManeuverLength(i)));
                item.SubItems.Add(TimeSpan.FromSeconds(Math.Round(streetRoute.GetManeuverTime(i))).ToString());
                item.Tag = streetRoute.GetManeuverPointCoords(i);
                listViewManeuvers.Items.Add(item);
            }
            listViewManeuvers.EndUpdate();

            labelLength.Text = Resources.stringPlannerCalcLength + ": " + MeasureSystem.GetDistanceString(streetRoute.TravelDistance);
            labelTime.Text = Resources.stringPlannerCalcTime + ": " + TimeSpan.FromSeconds(Math.Round(streetRoute.TravelTime)).ToString();

            mainView.MapView.DrawMap(true);
            return true;
        }

        /// <summary>
        /// Takes the path off the map and frees the calculated route.
        /// </summary>
        public override void Deactivate()
        {
            if (line3D != null)
            {
                line3D.Clear();
                line3D = null;
                mainView.MapView.DrawMap(true);
            }
            if (streetRoute != null)
            {
                streetRoute.Dispose();
                streetRoute = null;
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            mainWindowControl.CloseBottomPanel();
        }

        private void listViewManeuvers_DoubleClick(object sender, EventArgs e)
        {
            if (listViewManeuvers.SelectedItems.Count == 0)
                return;
            mainView.GoTo((MPoint)listViewManeuvers.SelectedItems[0].Tag, 500d);
        }
    }
}
