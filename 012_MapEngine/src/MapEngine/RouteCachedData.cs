using System;
using System.Collections.Generic;
using mgnUds;
using UserObjectsBase;

namespace MapEngine
{
	// дополнительные данные для посещённого маршрута. --> изнач кеш не задумывался как самостоятельный объект, поэтому данные немного дублируются 
	public class RouteCachedData: UDSCachedData  
	{
		private UserDataOrigin origin;

		private uint RID;
		private UserObjectsBase.Route route;
		private List<RoutePointCachedData> points;
		private string name;
		private string comment;

		/// <summary>
		/// From a route of a store (the unit's): its via points in segment order make the
		/// geometry. As in Assign, the part decides what is read; origin and ID always are.
		/// </summary>
		public RouteCachedData(mgnCUdsRoute route, UserDataOrigin origin, UDSObjectPart part)
		{
			this.origin = origin;
			this.RID = route.RID;
			if (part == UDSObjectPart.WithoutGeometry || part == UDSObjectPart.Full)
			{
				this.name = route.Name;
				this.comment = route.Comment;
			}
			if (part == UDSObjectPart.OnlyGeometry || part == UDSObjectPart.Full)
			{
				this.points = new List<RoutePointCachedData>();
				foreach (mgnCUdsRouteSegment seg in route.RouteSegments())
					foreach (mgnCUdsViaPoint vpt in seg.ViaPointList)
						if (!vpt.GeoPoint.IsNull())
							this.points.Add(new RoutePointCachedData(vpt));
			}
		}

#region Overrides
		/// <summary>
		/// Geometry is shared by reference, not copied: both entries then hold the same point list.
		/// The route object itself is never assigned here.
		/// </summary>
		public override void Assign(UDSCachedData another, UDSObjectPart part_to_assign)
		{
			if(another.UDSType == UserDataType.Route)
			{
				RouteCachedData another_route = ((RouteCachedData)another);
				if(part_to_assign == UDSObjectPart.WithoutGeometry || part_to_assign == UDSObjectPart.Full)
				{
					this.origin = another_route.origin;
					this.RID = another_route.RID;
					this.name = another_route.name;
					this.comment = another_route.comment;
				}
				if(part_to_assign == UDSObjectPart.OnlyGeometry || part_to_assign == UDSObjectPart.Full)
				{
					this.points = another_route.points;
				}
			}
		}
		public override UserDataOrigin Origin
		{
			get { return origin; }
		}

		public override UInt32 ID
		{
			get { return RID; }
		}

		public virtual UserObjectsBase.Route Route
		{
			get { return route; }
		}
		public override UserDataType UDSType
		{
			get { return MapEngine.UserDataType.Route; }
		}

		public override string Name
		{
			get { return name; }
		}

		public override string Comment
		{
			get { return comment; }
		}

		public override string SymbolName
		{
			get { return ""; }
		}
#endregion
		/// <summary>
		/// Starts inverted (x0=180, x1=-180, y0=90, y1=-90) so the first point sets every edge.
		/// With no points, or null points, that inverted box is returned as is.
		/// </summary>
		public MWorldRect WorldRect
		{
			get
			{
				MWorldRect wr;
				wr.x0 = 180;
				wr.x1 = -180;
				wr.y0 = 90;
				wr.y1 = -90;
	
				List<RoutePointCachedData> _points;
				_points = this.points;

				if(_points == null)
					return wr;

				for(int i=0; i<_points.Count; i++)
				{
					if(points[i].lon < wr.x0)
						wr.x0 = points[i].lon;
					if(points[i].lon > wr.x1)
						wr.x1 = points[i].lon;
					// Latitude is negated so y grows southward; a point at lat 50 gives y = -50.
					if(-points[i].lat < wr.y0)
						wr.y0 = -points[i].lat;
					if(-points[i].lat > wr.y1)
						wr.y1 = -points[i].lat;
				}
				return wr;
			}
		}

		public List<RoutePointCachedData> Points
		{
			get { return points; }
		}

		/// <summary>
		/// From a route of the user's data: its points make the geometry. As in Assign, the part
		/// decides what is read; origin, ID and the route itself always are.
		/// </summary>
		public RouteCachedData(UserObjectsBase.Route route, UserDataOrigin origin, UDSObjectPart part)
		{
			this.origin = origin;
			this.RID = route.ID;
			this.route = route;
			if (part == UDSObjectPart.WithoutGeometry || part == UDSObjectPart.Full)
			{
				this.name = route.Name;
				this.comment = route.Comment;
			}
			if (part == UDSObjectPart.OnlyGeometry || part == UDSObjectPart.Full)
			{
				this.points = new List<RoutePointCachedData>();
				foreach (RoutePoint point in route.RoutePoints)
					this.points.Add(new RoutePointCachedData(point));
			}
		}
		#region Overrides
		/// <summary>
		/// Loaded means a point list exists; an empty list still counts as loaded.
		/// </summary>
		public override bool IsGeometryLoaded
		{
			get { return points != null; }
		}
		#endregion
	}
}
