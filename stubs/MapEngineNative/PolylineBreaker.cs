// Stands in for the engine's polyline breaker (PolylineBreakerImpl): it splits an outline that
// crosses itself into simple closed loops (each ends at its first point), so that the areas of the
// loops can be added up one by one.
using System;
using System.Collections.Generic;

namespace MapEngine
{
	public partial class PolylineBreaker
	{
		public unsafe PolylineBreaker()
		{
			impl = NativeObjects.New<PolylineBreakerImpl>(new List<MPoint>());
		}

		/// <summary>The outline to break; it is taken as closed (the last point joins the first).</summary>
		public unsafe void SetPolyline(List<MPoint> nodes)
		{
			List<MPoint> points = NativeObjects.Get<List<MPoint>>(impl);
			points.Clear();
			points.AddRange(nodes);
		}

		/// <summary>
		/// The simple loops of the outline. Walking the outline, a segment that crosses an earlier
		/// one closes the loop between the two at the crossing, which then stands in for that
		/// loop in the rest of the walk.
		/// </summary>
		public unsafe List<List<MPoint>> BreakPolyline()
		{
			List<MPoint> points = NativeObjects.Get<List<MPoint>>(impl);
			List<List<MPoint>> loops = new List<List<MPoint>>();
			if (points.Count == 0)
				return loops;
			List<MPoint> path = new List<MPoint>();
			path.Add(points[0]);
			for (int i = 1; i <= points.Count; i++)
			{
				MPoint next = points[i % points.Count];
				bool crossed = true;
				while (crossed)
				{
					crossed = false;
					MPoint last = path[path.Count - 1];
					// Segments that share the last point are skipped.
					for (int j = 0; j < path.Count - 2; j++)
					{
						MPoint crossing;
						if (!Intersect(path[j], path[j + 1], last, next, out crossing))
							continue;
						List<MPoint> loop = new List<MPoint>();
						loop.Add(crossing);
						loop.AddRange(path.GetRange(j + 1, path.Count - j - 1));
						loop.Add(crossing);
						loops.Add(loop);
						path.RemoveRange(j + 1, path.Count - j - 1);
						path.Add(crossing);
						crossed = true;
						break;
					}
				}
				path.Add(next);
			}
			loops.Add(path);
			return loops;
		}

		/// <summary>Where the segments a-b and c-d cross strictly inside both; false when they do not.</summary>
		private static bool Intersect(MPoint a, MPoint b, MPoint c, MPoint d, out MPoint crossing)
		{
			crossing = MPoint.Invalid;
			double rx = b.x - a.x, ry = b.y - a.y;
			double sx = d.x - c.x, sy = d.y - c.y;
			double denominator = rx * sy - ry * sx;
			if (Math.Abs(denominator) < 1e-15)
				return false;
			double t = ((c.x - a.x) * sy - (c.y - a.y) * sx) / denominator;
			double u = ((c.x - a.x) * ry - (c.y - a.y) * rx) / denominator;
			const double eps = 1e-12;
			if (t <= eps || t >= 1 - eps || u <= eps || u >= 1 - eps)
				return false;
			crossing = new MPoint(a.x + t * rx, a.y + t * ry);
			return true;
		}

		private unsafe void ReleaseUnmanaged()
		{
			if (impl != null)
			{
				Module1.delete(impl);
				impl = null;
			}
		}
	}
}

internal partial class Module1
{
	/// <summary>PolylineBreakerImpl Clear: forgets the outline.</summary>
	internal static unsafe void PolylineBreakerImpl_Clear(PolylineBreakerImpl* impl)
	{
		List<MapEngine.MPoint> points = NativeObjects.Get<List<MapEngine.MPoint>>(impl);
		if (points != null)
			points.Clear();
	}
}
