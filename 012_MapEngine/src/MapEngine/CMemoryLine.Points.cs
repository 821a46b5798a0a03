using System;
using System.Collections.Generic;

namespace MapEngine
{
    public partial class MemoryLineSegment
    {
        public unsafe void AddLinePoint(MemoryPoint point)
        {
            Module1.MemoryLineSegment_AddPoint(this.segmentNative, point);
        }

        public unsafe MemoryPoint GetLinePoint(int index)
        {
            return *Module1.MemoryLineSegment_GetPoint(this.segmentNative, index);
        }

        public unsafe void SetLinePoint(int index, MemoryPoint point)
        {
            *Module1.MemoryLineSegment_GetPoint(this.segmentNative, index) = point;
        }
    }

    public partial class MemoryLine
    {
        public unsafe MemoryLineSegment AddNewLineSegment()
        {
            return new MemoryLineSegment(Module1.MemoryLine_AddSegment(this.lineNative));
        }

        /// <summary>
        /// The segment is a view on this line's memory; it stays valid while the line lives.
        /// </summary>
        public unsafe MemoryLineSegment GetLineSegment(int index)
        {
            return new MemoryLineSegment(Module1.MemoryLine_GetSegment(this.lineNative, index));
        }

        /// <summary>
        /// Number of points over all segments.
        /// </summary>
        public int GetPointsCount()
        {
            int count = 0;
            for (int i = 0; i < GetSegmentsCount(); i++)
                count += GetLineSegment(i).GetPointsCount();
            return count;
        }

        /// <summary>
        /// Point by its index over all segments, in order.
        /// </summary>
        public MemoryPoint GetMemoryPoint(int index)
        {
            int segment = FindSegment(ref index);
            return GetLineSegment(segment).GetLinePoint(index);
        }

        public void SetMemoryPoint(int index, MemoryPoint point)
        {
            int segment = FindSegment(ref index);
            GetLineSegment(segment).SetLinePoint(index, point);
        }

        /// <summary>
        /// Selects the points inside the rectangle with the two corners (longitude/latitude) and
        /// returns their indices over all segments.
        /// </summary>
        public List<int> SetSelectedPoints(MPoint corner0, MPoint corner1)
        {
            List<int> selected = new List<int>();
            int count = GetPointsCount();
            for (int i = 0; i < count; i++)
            {
                MemoryPoint p = GetMemoryPoint(i);
                if (p.longitude >= Math.Min(corner0.x, corner1.x) && p.longitude <= Math.Max(corner0.x, corner1.x) &&
                    p.latitude >= Math.Min(corner0.y, corner1.y) && p.latitude <= Math.Max(corner0.y, corner1.y))
                    selected.Add(i);
            }
            SetSelectedPoints(selected);
            return selected;
        }

        /// <summary>
        /// Turns an index over all segments into the segment number and the index inside it.
        /// </summary>
        private int FindSegment(ref int index)
        {
            for (int i = 0; i < GetSegmentsCount(); i++)
            {
                int count = GetLineSegment(i).GetPointsCount();
                if (index < count)
                    return i;
                index -= count;
            }
            throw new ArgumentOutOfRangeException("index");
        }
    }
}
