using System;
using System.Collections.Generic;
using MapEngine;
using MapSend.Utils;
using UserObjectsBase;

namespace MapSend.Planner
{
	/// <summary>
	/// A route of the user's data together with its points as RouteVpt objects, the form in which
	/// the planner and the route lists edit them. The points are copied back into the route only by
	/// Write.
	/// </summary>
	public class RouteHolder2
	{
		private MapSendContext mapsendContext;
		private Route route;
		private List<RouteVpt> routeVpts = new List<RouteVpt>();

		/// <summary>
		/// Holds a stored route. With duplicate set the holder gets a new, unsaved route with the
		/// same comment and points, so saving it adds a copy.
		/// </summary>
		public RouteHolder2(Route route, bool duplicate, MapSendContext context)
		{
			mapsendContext = context;
			if (duplicate)
			{
				this.route = new Route();
				this.route.Comment = route.Comment;
			}
			else
			{
				this.route = route;
			}
			foreach (RoutePoint rp in route.RoutePoints)
			{
				RouteVpt vpt = new RouteVpt(routeVpts);
				vpt.geoPoint.Latitude = rp.Latitude;
				vpt.geoPoint.Longitude = rp.Longitude;
				vpt.timeStamp = rp.timeStamp;
				if (rp.maneuverType >= 0)
					vpt.maneuverType = rp.maneuverType;
				if (rp.Address != null)
					vpt.userObj = new UserObjectHolder(rp.Address);
				else if (rp.Geocache != null)
					vpt.userObj = new UserObjectHolder(rp.Geocache);
				else if (rp.Waypoint != null)
					vpt.userObj = new UserObjectHolder(rp.Waypoint);
				routeVpts.Add(vpt);
			}
		}

		/// <summary>
		/// A new, unsaved route under the given name, starting with the given points (none when
		/// null).
		/// </summary>
		public RouteHolder2(string name, MapSendContext context, List<RouteVpt> vpts)
		{
			mapsendContext = context;
			route = new Route();
			route.Name = name;
			if (vpts != null)
				routeVpts.AddRange(vpts);
		}

		public Route Route
		{
			get { return route; }
		}

		public string Name
		{
			get { return route.Name; }
			set { route.Name = value; }
		}

		/// <summary>
		/// The live list: callers add, insert and remove points in it directly.
		/// </summary>
		public List<RouteVpt> RouteVpts
		{
			get { return routeVpts; }
		}

		public int PointsQty
		{
			get { return routeVpts.Count; }
		}

		public RouteVpt FirstVpt
		{
			get { return routeVpts.Count > 0 ? routeVpts[0] : null; }
		}

		public RouteVpt LastVpt
		{
			get { return routeVpts.Count > 0 ? routeVpts[routeVpts.Count - 1] : null; }
		}

		/// <summary>
		/// Bounding box of the points in map coordinates (y is the negated latitude). With no
		/// points it stays inverted (x0 > x1), as UserObjectHolder.WorldRect does.
		/// </summary>
		public MWorldRect WorldRect
		{
			get
			{
				MWorldRect wr = new MWorldRect(180, 90, -180, -90);
				foreach (RouteVpt vpt in routeVpts)
				{
					wr.x0 = Math.Min(wr.x0, vpt.geoPoint.Longitude);
					wr.x1 = Math.Max(wr.x1, vpt.geoPoint.Longitude);
					wr.y0 = Math.Min(wr.y0, -vpt.geoPoint.Latitude);
					wr.y1 = Math.Max(wr.y1, -vpt.geoPoint.Latitude);
				}
				return wr;
			}
		}

		/// <summary>
		/// Brings the points up to date after the user's data changed: a point whose object was
		/// deleted keeps only its position, the others follow their object's position.
		/// </summary>
		public void Update()
		{
			foreach (RouteVpt vpt in routeVpts)
			{
				if (vpt.userObj == null)
					continue;
				if (!vpt.userObj.IsValid(mapsendContext.UserObjectsManager))
				{
					vpt.userObj = null;
					continue;
				}
				MPoint pos = vpt.userObj.Position;
				vpt.geoPoint.Longitude = pos.x;
				vpt.geoPoint.Latitude = -pos.y;
			}
		}

		/// <summary>
		/// Replaces the route's points with the holder's and stores the route in the user's data.
		/// A point keeps its link to the waypoint, geocache or address it was made from.
		/// </summary>
		public bool Write()
		{
			route.ClearRoutePoints();
			foreach (RouteVpt vpt in routeVpts)
			{
				RoutePoint rp;
				UserObjectHolder uoh = vpt.userObj;
				if (uoh != null && uoh.Address != null)
					rp = new RoutePoint(uoh.Address);
				else if (uoh != null && uoh.Geocache != null)
					rp = new RoutePoint(uoh.Geocache);
				else if (uoh != null && uoh.Waypoint != null)
					rp = new RoutePoint(uoh.Waypoint);
				else
					rp = new RoutePoint(vpt.geoPoint.Latitude, vpt.geoPoint.Longitude);
				rp.timeStamp = vpt.timeStamp;
				if (vpt.maneuverType >= 0)
					rp.maneuverType = vpt.maneuverType;
				route.AddRoutePoint(rp);
			}
			try
			{
				mapsendContext.UserObjectsManager.AddUserObject(route, OperationsForEqualObjects.Replace);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
	}
}
