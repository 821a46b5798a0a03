// Stands in for the engine's inspection of a map view (InspectionTool): what lies under a pixel of
// the view. User objects are found in the display list by their distance on the screen; map
// objects would come from the vector maps, which no reader opens on this machine.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MapEngine
{
	/// <summary>Counts of objects asked for.</summary>
	public static class Selectable
	{
		/// <summary>Every object (and, as a position, the end of a list).</summary>
		public const int ALL = -1;
	}

	/// <summary>One object found under a pixel: a user object, a map object, or both.</summary>
	public class InspectionInfoBase
	{
		public UserObjectDesc userObjectDesc;
		public CommonMapObjectInfo mapObjectInfo;
		/// <summary>Distance from the pixel asked about, in pixels.</summary>
		public double distance;

		public InspectionInfoBase(UserObjectDesc userObjectDesc, CommonMapObjectInfo mapObjectInfo)
		{
			this.userObjectDesc = userObjectDesc;
			this.mapObjectInfo = mapObjectInfo;
		}
	}

	public class InspectionTool
	{
		public enum ObjectsType
		{
			All,
			UserObjectsOnly,
			MapObjectsOnly,
			UserObjectsPreferred
		}

		/// <summary>How close (pixels) the pointer must be to a point object or a line.</summary>
		private const double PointTolerance = 10;
		private const double LineTolerance = 5;

		private readonly MapView2 view;

		public InspectionTool(MapView2 view)
		{
			this.view = view;
		}

		/// <summary>The world point under the pixel; the ground here is at sea level.</summary>
		public MPoint3D GetCoordinates(Point position)
		{
			MPoint3D point = new MPoint3D();
			point.pos = view.coordinateSystem.ScreenToWorld(position.X, position.Y);
			point.elevation = 0;
			if (!point.pos.IsValid())
				point.Invalidate();
			return point;
		}

		/// <summary>
		/// The objects under the pixel, nearest first (user objects before map objects when they
		/// are preferred); maxCount limits the list (Selectable.ALL: no limit).
		/// </summary>
		public List<InspectionInfoBase> ExecuteObjectsInspection(Point position, int maxCount, ObjectsType type)
		{
			List<InspectionInfoBase> found = new List<InspectionInfoBase>();
			if (type != ObjectsType.MapObjectsOnly)
			{
				foreach (DisplayedObject o in view.GetShownObjects())
				{
					double distance = Distance(o, position);
					double tolerance = o.points.Count == 1 ? PointTolerance : LineTolerance;
					if (distance > tolerance)
						continue;
					InspectionInfoBase info = new InspectionInfoBase(
						new UserObjectDesc(o.id, (UserDataType)o.type, (UserDataOrigin)o.origin), null);
					info.distance = distance;
					found.Add(info);
				}
				// Points win over lines at the same distance; the front object is drawn last, so
				// it comes first among equals.
				found.Reverse();
				found.Sort(delegate(InspectionInfoBase a, InspectionInfoBase b) { return a.distance.CompareTo(b.distance); });
			}
			if (maxCount >= 0 && found.Count > maxCount)
				found.RemoveRange(maxCount, found.Count - maxCount);
			return found;
		}

		private double Distance(DisplayedObject o, Point position)
		{
			PointF p = position;
			PointF first = view.ToScreen(o.points[0]);
			if (o.points.Count == 1)
				return Math.Sqrt((first.X - p.X) * (first.X - p.X) + (first.Y - p.Y) * (first.Y - p.Y));
			double best = double.MaxValue;
			PointF a = first;
			for (int i = 1; i < o.points.Count; i++)
			{
				PointF b = view.ToScreen(o.points[i]);
				best = Math.Min(best, SegmentDistance(p, a, b));
				a = b;
			}
			return best;
		}

		private static double SegmentDistance(PointF p, PointF a, PointF b)
		{
			double dx = b.X - a.X, dy = b.Y - a.Y;
			double length = dx * dx + dy * dy;
			double t = length == 0 ? 0 : ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / length;
			t = Math.Max(0, Math.Min(1, t));
			double x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
			return Math.Sqrt(x * x + y * y);
		}
	}
}
