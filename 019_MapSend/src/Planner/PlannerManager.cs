using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapEngine;
using MapSend.Utils;

namespace MapSend.Planner
{
	/// <summary>
	/// Runs the route planner: shows the planner panel in the map window's left panel with a new or
	/// an edited route, switches the map tool that adds via points by clicking, and offers to save
	/// a changed route before the planner closes.
	/// </summary>
	public class PlannerManager
	{
		private MapSendContext mapsendContext;
		private MainMapView mainView;
		private MapWindowControl mapWindow;
		private RoutePlannerPanel2 plannerPanel;

		/// <summary>
		/// Set while the panel takes a street route's maneuvers, whose own ViaPointsModified must
		/// not start another calculation.
		/// </summary>
		private bool isExplicating;

		/// <summary>
		/// The overview map needs nothing from the planner here.
		/// </summary>
		public PlannerManager(MapSendContext context, MainMapView mainView, MapWindowControl mapWindow, OverviewControl overviewMap)
		{
			mapsendContext = context;
			this.mainView = mainView;
			this.mapWindow = mapWindow;

			// One panel serves every planning session: it subscribes to the context and the map
			// view for its lifetime.
			plannerPanel = new RoutePlannerPanel2(this, context, mainView);
			plannerPanel.Dock = DockStyle.Fill;
			plannerPanel.ViaPointsModified += new RouteViaPointsModified(OnViaPointsModified);
		}

		/// <summary>
		/// True while the planner panel is shown.
		/// </summary>
		private bool IsActive
		{
			get { return mapWindow.LeftPanel.Controls.Contains(plannerPanel); }
		}

		/// <summary>
		/// Starts a route under a default name with the given via points (none when null).
		/// </summary>
		public void StartNewRoute(List<RouteVpt> vpts)
		{
			if (!ClosePlanner())
				return;

			string name = UDSAccess.GetDefaultRouteName(mapsendContext.UserObjectsManager, null);
			OpenPlanner(new RouteHolder2(name, mapsendContext, vpts));
		}

		/// <summary>
		/// Opens a stored route in the planner to go on editing it.
		/// </summary>
		public void ContinueRoute(UserObjectsBase.Route route)
		{
			if (!ClosePlanner())
				return;

			OpenPlanner(new RouteHolder2(route, false, mapsendContext));
		}

		/// <summary>
		/// Name, comment and media of a route in the save dialog. True when the route was written.
		/// </summary>
		public bool ModifyRouteProperties(RouteHolder2 route)
		{
			SaveRoute dlg = new SaveRoute(mapsendContext, route, false,
				Properties.Resources.stringPlannerRouteProperties, null, null);
			dlg.ShowDialog();
			if (!dlg.IsWritten)
				return false;

			mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
			return true;
		}

		/// <summary>
		/// Switches the map tool that adds a via point at each click on or off.
		/// </summary>
		public void ActivateRouteConstructing(bool activate)
		{
			if (activate)
				mainView.InputListener = new RoutePlannerAddListener(mainView, mapsendContext, plannerPanel);
			else if (mainView.InputListener is RoutePlannerAddListener)
				mainView.InputListener = new NavigationListener(mainView, mapsendContext);

			MainFrame2007.Instance.SetInstrumentStates();
		}

		/// <summary>
		/// Closes the planner after offering to save a changed route. False when the user cancels
		/// or the route is not saved; the planner then stays open.
		/// </summary>
		public bool ClosePlanner()
		{
			if (!IsActive)
				return true;

			if (!OfferToSave())
				return false;

			ActivateRouteConstructing(false);
			plannerPanel.Clear();

			mapWindow.LeftPanel.Controls.Remove(plannerPanel);
			mapWindow.LeftPanel.Visible = false;
			mapWindow.LeftSplitter.Visible = false;
			return true;
		}

		/// <summary>
		/// False when the program must not close: the user cancelled saving the route.
		/// </summary>
		public bool CloseApplication()
		{
			if (!IsActive)
				return true;

			return OfferToSave();
		}

		private void OpenPlanner(RouteHolder2 route)
		{
			if (!IsActive)
			{
				mapWindow.LeftPanel.Width = plannerPanel.Width;
				mapWindow.LeftPanel.Controls.Add(plannerPanel);
				mapWindow.LeftPanel.Visible = true;
				mapWindow.LeftSplitter.Visible = true;
			}

			plannerPanel.ActivateRoute(route);
			ActivateRouteConstructing(true);
		}

		/// <summary>
		/// Asks whether to save a changed route: Yes saves (false when the save dialog is
		/// cancelled), No drops the changes, Cancel returns false.
		/// </summary>
		private bool OfferToSave()
		{
			if (!plannerPanel.IsModified)
				return true;

			DialogResult res = MessageBoxEx.Show(plannerPanel, Properties.Resources.stringPlannerOfferToSave,
				Properties.Resources.StringWarning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (res == DialogResult.Cancel)
				return false;
			if (res == DialogResult.Yes)
				return plannerPanel.SaveRoute();
			return true;
		}

		/// <summary>
		/// Where the engine can route along streets, the route between the via points is
		/// calculated again and its maneuvers go into the planner's list. Without street routing
		/// the route runs straight from via point to via point.
		/// </summary>
		private void OnViaPointsModified(object sender, EventArgs e)
		{
			if (isExplicating || !mapsendContext.MapEngine.IsRoutingAvailable)
				return;

			List<MPoint> points = new List<MPoint>();
			foreach (RouteVpt vpt in plannerPanel.ActiveSegment)
			{
				if (vpt.maneuverType < 0)
					points.Add(new MPoint(vpt.geoPoint.Longitude, -vpt.geoPoint.Latitude));
			}
			if (points.Count < 2)
				return;

			StreetRoute streetRoute = mapsendContext.MapEngine.CreateStreetRoute();
			if (streetRoute.CalculateRoute(points, EStreetRouteMode.ESRM_QUICKEST) == ERoutingCalcResult.ERCR_OK)
			{
				isExplicating = true;
				plannerPanel.AddExplication(streetRoute);
				isExplicating = false;
			}
			streetRoute.Dispose();
		}
	}
}
