// Stands in for the engine's recorded lines (MemoryLineNative / MemoryLineSegmentNative): points
// kept in native memory, point editing, selection, and thinning (Douglas-Peucker, either to a
// tolerance or to a number of points). Drawing belongs to the 3-D renderer, which this stand-in
// does not have: the map view draws the points itself.
using System;
using System.Collections.Generic;
using MapEngine;

internal partial class Module1
{
	/// <summary>MemoryLineSegmentNative constructor.</summary>
	internal static unsafe MemoryLineSegmentNative* MemoryLineSegment_Construct(MemoryLineSegmentNative* seg)
	{
		seg->points = 0;
		seg->count = 0;
		seg->capacity = 0;
		seg->selected = 0;
		return seg;
	}

	/// <summary>MemoryLineSegmentNative destructor.</summary>
	internal static unsafe void MemoryLineSegment_Destroy(MemoryLineSegmentNative* seg)
	{
		NativeObjects.Free((void*)seg->points);
		seg->points = 0;
		seg->count = 0;
	}

	/// <summary>MemoryLineNative constructor.</summary>
	internal static unsafe MemoryLineNative* MemoryLine_Construct(MemoryLineNative* line)
	{
		line->segments = 0;
		line->count = 0;
		line->capacity = 0;
		return line;
	}

	/// <summary>MemoryLineNative destructor: destroys and frees its segments.</summary>
	internal static unsafe void MemoryLine_Destroy(MemoryLineNative* line)
	{
		MemoryLineSegmentNative** segs = (MemoryLineSegmentNative**)line->segments;
		for (int i = 0; i < line->count; i++)
		{
			MemoryLineSegment_Destroy(segs[i]);
			NativeObjects.Free(segs[i]);
		}
		NativeObjects.Free(segs);
		NativeObjects.Detach(line);
		line->segments = 0;
		line->count = 0;
	}

	internal static unsafe MemoryLineSegmentNative* MemoryLine_AddSegment(MemoryLineNative* line)
	{
		if (line->count == line->capacity)
		{
			int capacity = Math.Max(4, line->capacity * 2);
			MemoryLineSegmentNative** grown = (MemoryLineSegmentNative**)NativeObjects.Alloc((uint)(capacity * sizeof(MemoryLineSegmentNative*)));
			MemoryLineSegmentNative** old = (MemoryLineSegmentNative**)line->segments;
			for (int i = 0; i < line->count; i++)
				grown[i] = old[i];
			NativeObjects.Free(old);
			line->segments = (long)grown;
			line->capacity = capacity;
		}
		MemoryLineSegmentNative* seg = MemoryLineSegment_Construct((MemoryLineSegmentNative*)NativeObjects.Alloc((uint)sizeof(MemoryLineSegmentNative)));
		((MemoryLineSegmentNative**)line->segments)[line->count++] = seg;
		return seg;
	}

	internal static unsafe MemoryLineSegmentNative* MemoryLine_GetSegment(MemoryLineNative* line, int index)
	{
		return ((MemoryLineSegmentNative**)line->segments)[index];
	}

	internal static unsafe void MemoryLineSegment_AddPoint(MemoryLineSegmentNative* seg, MemoryPoint point)
	{
		if (seg->count == seg->capacity)
		{
			int capacity = Math.Max(16, seg->capacity * 2);
			MemoryPoint* grown = (MemoryPoint*)NativeObjects.Alloc((uint)(capacity * sizeof(MemoryPoint)));
			MemoryPoint* old = (MemoryPoint*)seg->points;
			for (int i = 0; i < seg->count; i++)
				grown[i] = old[i];
			NativeObjects.Free(old);
			seg->points = (long)grown;
			seg->capacity = capacity;
		}
		((MemoryPoint*)seg->points)[seg->count++] = point;
	}

	internal static unsafe MemoryPoint* MemoryLineSegment_GetPoint(MemoryLineSegmentNative* seg, int index)
	{
		return (MemoryPoint*)seg->points + index;
	}

	/// <summary>Segment DeletePoints: removes the points at the given indices.</summary>
	internal static unsafe void MemoryLineSegment_DeletePoints(MemoryLineSegmentNative* seg, uint* indices, uint num)
	{
		HashSet<int> doomed = new HashSet<int>();
		for (uint i = 0; i < num; i++)
			doomed.Add((int)indices[i]);
		RemovePoints(seg, doomed, 0);
	}

	/// <summary>Removes the points whose index (counted from first) is listed; returns the point count before.</summary>
	private static unsafe int RemovePoints(MemoryLineSegmentNative* seg, HashSet<int> doomed, int first)
	{
		MemoryPoint* pts = (MemoryPoint*)seg->points;
		int kept = 0;
		for (int i = 0; i < seg->count; i++)
		{
			if (!doomed.Contains(first + i))
				pts[kept++] = pts[i];
		}
		int before = seg->count;
		seg->count = kept;
		return before;
	}

	/// <summary>Line DeletePoints: indices run over all segments in order.</summary>
	internal static unsafe void MemoryLine_DeletePoints(MemoryLineNative* line, uint* indices, uint num)
	{
		HashSet<int> doomed = new HashSet<int>();
		for (uint i = 0; i < num; i++)
			doomed.Add((int)indices[i]);
		int first = 0;
		for (int s = 0; s < line->count; s++)
			first += RemovePoints(MemoryLine_GetSegment(line, s), doomed, first);
		NativeObjects.Detach(line);
	}

	/// <summary>SetSelectedPoints: the selection (indices over all segments) is kept for drawing.</summary>
	internal static unsafe void MemoryLine_SetSelectedPoints(MemoryLineNative* line, int* indices, int num)
	{
		List<int> selected = new List<int>(num);
		for (int i = 0; i < num; i++)
			selected.Add(indices[i]);
		NativeObjects.Attach(line, selected);
	}

	internal static unsafe List<int> MemoryLine_GetSelectedPoints(MemoryLineNative* line)
	{
		return NativeObjects.Get<List<int>>(line) ?? new List<int>();
	}

	/// <summary>Draws the line through the 3-D device; the GDI+ map view draws it instead.</summary>
	internal static unsafe void MemoryLine_Draw(MemoryLineNative* line, IDirect3DDevice9* device, CCoordTransform* cnv, ScreenRect* sr)
	{
	}

	/// <summary>Segment Simplify to a tolerance (degrees).</summary>
	internal static unsafe bool MemoryLineSegment_Simplify(MemoryLineSegmentNative* seg, double eps)
	{
		double[] rank = RankPoints(seg);
		return KeepRanked(new[] { (IntPtr)seg }, new[] { rank }, r => r > eps);
	}

	/// <summary>Segment Simplify to at most count points.</summary>
	internal static unsafe bool MemoryLineSegment_Simplify(MemoryLineSegmentNative* seg, int count)
	{
		return SimplifySegments(new[] { (IntPtr)seg }, count);
	}

	/// <summary>Line Simplify to a tolerance (degrees), segment by segment.</summary>
	internal static unsafe bool MemoryLine_Simplify(MemoryLineNative* line, double eps)
	{
		bool changed = false;
		for (int s = 0; s < line->count; s++)
			changed |= MemoryLineSegment_Simplify(MemoryLine_GetSegment(line, s), eps);
		return changed;
	}

	/// <summary>Line Simplify to at most count points over all segments; segment ends stay.</summary>
	internal static unsafe bool MemoryLine_Simplify(MemoryLineNative* line, int count)
	{
		IntPtr[] segs = new IntPtr[line->count];
		for (int s = 0; s < line->count; s++)
			segs[s] = (IntPtr)MemoryLine_GetSegment(line, s);
		return SimplifySegments(segs, count);
	}

	private static unsafe bool SimplifySegments(IntPtr[] segs, int count)
	{
		double[][] ranks = new double[segs.Length][];
		List<double> all = new List<double>();
		for (int s = 0; s < segs.Length; s++)
		{
			ranks[s] = RankPoints((MemoryLineSegmentNative*)segs[s]);
			all.AddRange(ranks[s]);
		}
		if (count >= all.Count)
			return false;
		all.Sort();
		all.Reverse();
		// Points at least as significant as the count-th one stay; ties beyond the count go.
		double threshold = count > 0 ? all[count - 1] : double.PositiveInfinity;
		// The ties share what the more significant points (and the ends) leave of the count.
		int budget = count;
		foreach (double r in all)
			if (r > threshold || double.IsPositiveInfinity(r))
				budget--;
		return KeepRanked(segs, ranks, r =>
		{
			if (r > threshold || double.IsPositiveInfinity(r))
				return true;
			if (r == threshold && budget > 0)
			{
				budget--;
				return true;
			}
			return false;
		});
	}

	private static unsafe bool KeepRanked(IntPtr[] segs, double[][] ranks, Func<double, bool> keep)
	{
		bool changed = false;
		for (int s = 0; s < segs.Length; s++)
		{
			MemoryLineSegmentNative* seg = (MemoryLineSegmentNative*)segs[s];
			MemoryPoint* pts = (MemoryPoint*)seg->points;
			int kept = 0;
			for (int i = 0; i < seg->count; i++)
			{
				if (keep(ranks[s][i]))
					pts[kept++] = pts[i];
			}
			changed |= kept != seg->count;
			seg->count = kept;
		}
		return changed;
	}

	/// <summary>
	/// Douglas-Peucker significance of each point: the distance from the chord at which the
	/// recursion picks it. The ends of the segment are infinitely significant.
	/// </summary>
	private static unsafe double[] RankPoints(MemoryLineSegmentNative* seg)
	{
		MemoryPoint* pts = (MemoryPoint*)seg->points;
		int n = seg->count;
		double[] rank = new double[n];
		if (n == 0)
			return rank;
		rank[0] = rank[n - 1] = double.PositiveInfinity;
		Stack<KeyValuePair<int, int>> spans = new Stack<KeyValuePair<int, int>>();
		spans.Push(new KeyValuePair<int, int>(0, n - 1));
		while (spans.Count > 0)
		{
			KeyValuePair<int, int> span = spans.Pop();
			int best = -1;
			double bestDistance = -1;
			for (int i = span.Key + 1; i < span.Value; i++)
			{
				double d = DistanceToChord(pts[i], pts[span.Key], pts[span.Value]);
				if (d > bestDistance)
				{
					bestDistance = d;
					best = i;
				}
			}
			if (best < 0)
				continue;
			// A point never ranks above the point that split its parent span.
			double parent = Math.Min(rank[span.Key], rank[span.Value]);
			rank[best] = Math.Min(bestDistance, parent);
			spans.Push(new KeyValuePair<int, int>(span.Key, best));
			spans.Push(new KeyValuePair<int, int>(best, span.Value));
		}
		return rank;
	}

	private static double DistanceToChord(MemoryPoint p, MemoryPoint a, MemoryPoint b)
	{
		double dx = b.longitude - a.longitude, dy = b.latitude - a.latitude;
		double len2 = dx * dx + dy * dy;
		double t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.longitude - a.longitude) * dx + (p.latitude - a.latitude) * dy) / len2));
		double ex = a.longitude + t * dx - p.longitude, ey = a.latitude + t * dy - p.latitude;
		return Math.Sqrt(ex * ex + ey * ey);
	}
}
