/*
 * Wraps native polyline objects for managed callers. MemoryLine owns a native line made of
 * segments, MemoryLineSegment wraps one segment, and MemoryPoint carries one position with
 * altitude, time and speed. Each wrapper holds a raw pointer and passes work such as point
 * deletion, simplification and drawing to Module1 functions. Counts are read straight from fixed
 * offsets in the native memory. A MemoryLine is built empty, from a Track, or by copying another
 * line, and is filled segment by segment through AddNewLineSegment and AddLinePoint. Native memory
 * is destroyed and freed through Dispose or the finalizer; a segment wrapped around an existing
 * pointer is never freed by its wrapper.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UserObjectsBase;
using ManagedTools;

namespace MapEngine
{
    /// <summary>
    /// Plain value record for one point of a line; when built from a track point, altitude is
    /// filled from the point's elevation.
    /// </summary>
    public struct MemoryPoint
    {
        public double longitude;
        public double latitude;
        public double altitude;
        public DateTime timeStamp;
        public double speed;

        public MemoryPoint(double longitude, double latitude, double altitude, DateTime timeStamp, double speed)
        {
            this.longitude = longitude;
            this.latitude = latitude;
            this.altitude = altitude;
            this.timeStamp = timeStamp;
            this.speed = speed;
        }
    }

    public partial class MemoryLineSegment:IDisposable
    {
        /// <summary>
        /// True only when this wrapper allocated the native segment itself; when it is false,
        /// ReleaseUnmanaged frees nothing.
        /// </summary>
        private bool deleteAll;
        private unsafe MemoryLineSegmentNative* segmentNative;
        /// <summary>
        /// Wraps a segment whose memory belongs to someone else; deleteAll stays false, so
        /// disposing this wrapper leaves the native segment alive.
        /// </summary>
        public unsafe MemoryLineSegment(MemoryLineSegmentNative* segmentNative)
        {
            this.segmentNative = segmentNative;
            this.deleteAll = false;
        }

        /// <summary>
        /// Allocates its own 24-byte native segment and owns it. If MemoryLineSegment_Construct throws, the raw block is
        /// deleted before rethrowing so nothing leaks; a null allocation leaves segmentNative null.
        /// </summary>
        public unsafe MemoryLineSegment()
        {
            MemoryLineSegmentNative* native = (MemoryLineSegmentNative*)Module1.@new(24u);
            try
            {
                segmentNative = (native != null) ? Module1.MemoryLineSegment_Construct(native) : null;
            }
            catch
            {
                Module1.delete(native);
                throw;
            }
            deleteAll = true;
        }

        /// <summary>
        /// Runs only if Dispose was not called, because Dispose suppresses finalization; it reaches
        /// the same ReleaseUnmanaged path.
        /// </summary>
        ~MemoryLineSegment()
        {
            Dispose(false);
        }

        /// <summary>
        /// Destroys and then frees the native segment and nulls the pointer, so a second call from
        /// Dispose or the finalizer does nothing.
        /// </summary>
        private unsafe void ReleaseUnmanaged()
        {
            if (this.deleteAll)
            {
                MemoryLineSegmentNative* native = this.segmentNative;
                if (native != null)
                {
                    Module1.MemoryLineSegment_Destroy(native);
                    Module1.delete(native);
                    this.segmentNative = null;
                }
            }
        }
        private void DisposeManaged()
        {
            ReleaseUnmanaged();
        }
        /// <summary>
        /// Reads the point count as a 32-bit int at byte offset 8 of the native segment; the
        /// pointer must be non-null.
        /// </summary>
        public unsafe int GetPointsCount()
        {
            return *((int*)((byte*)this.segmentNative + 8));
        }
        /// <summary>
        /// Copies the indices into a native buffer of 4 bytes each, for example 3 indices give 12
        /// bytes. A count above 0x3fffffff would overflow num*4, so the size is clamped to
        /// uint.MaxValue instead of wrapping to a small buffer. The buffer is freed after MemoryLineSegment_DeletePoints
        /// returns.
        /// </summary>
        public unsafe void DeletePoints(List<int> points)
        {
            uint num = (uint)points.Count;
            uint cb = (num > 0x3fffffff) ? uint.MaxValue : (num * 4);
            uint* pTarget = (uint*)Module1.NewArray(cb);
            for (uint i = 0; i < num; i++)
            {
                pTarget[i] = (uint)points[(int)i];
            }
            Module1.MemoryLineSegment_DeletePoints(segmentNative, pTarget, num);
            Module1.DeleteArray(pTarget);
        }

        /// <summary>
        /// Both Simplify overloads go straight to native code, one with an int count and the other
        /// with a double eps; the native bool comes back marshalled as a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Simplify(int count)
        {
            return Module1.MemoryLineSegment_Simplify(this.segmentNative, count);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Simplify(double eps)
        {
            return Module1.MemoryLineSegment_Simplify(this.segmentNative, eps);
        }
        #region IDisposable Members
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DisposeManaged();
            }
            else
            {
                ReleaseUnmanaged();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    public partial class MemoryLine:IDisposable
    {
        /// <summary>
        /// Copied from a Track's ID or from another line; nothing in this class passes it, Name or
        /// Comment to native code.
        /// </summary>
        public uint TID;
        public string Name;
        public string Comment;

        /// <summary>
        /// Owned native line; every native call below receives it, and it is nulled once released.
        /// </summary>
        private unsafe MemoryLineNative* lineNative;
        /// <summary>
        /// Owns a 16-byte native line; if MemoryLine_Construct throws, the raw block is deleted before rethrowing.
        /// TID uint.MaxValue marks a line with no track ID.
        /// </summary>
        public unsafe MemoryLine()
        {
            MemoryLineNative* native = (MemoryLineNative*)Module1.@new(16u);
            try
            {
                lineNative = (native != null) ? Module1.MemoryLine_Construct(native) : null;
            }
            catch
            {
                Module1.delete(native);
                throw;
            }
            TID = uint.MaxValue;
            Name = null;
            Comment = null;
        }

        /// <summary>
        /// Name and Comment are copied before native allocation, so they are set even if
        /// construction throws. The native line is then mirrored from the track: one new segment
        /// per track segment and one MemoryPoint per track point, with elevation stored as
        /// altitude.
        /// </summary>
        public unsafe MemoryLine(Track track)
        {
            this.TID = track.ID;
            this.Name = track.Name;
            this.Comment = track.Comment;
            MemoryLineNative* native = (MemoryLineNative*)Module1.@new(16u);
            try
            {
                this.lineNative = (native != null) ? Module1.MemoryLine_Construct(native) : null;
            }
            catch
            {
                Module1.delete(native);
                throw;
            }
            foreach (TrackSegment seg in track.TrackSegments)
            {
                MemoryLineSegment tseg = AddNewLineSegment();
                foreach (TrackPoint p in seg.trackPoints)
                {
                    MemoryPoint point = new MemoryPoint(p.longitude, p.latitude, p.elevation, p.timeStamp, p.speed);
                    tseg.AddLinePoint(point);
                }
            }
        }

        /// <summary>
        /// Deep copy: a separate native line is allocated and every point of every segment of other
        /// is re-added, so the two lines share no native memory. Example: a source with 2 segments
        /// of 3 and 5 points gives 2 new segments and 8 AddLinePoint calls.
        /// </summary>
        public unsafe MemoryLine(MemoryLine other)
        {
            TID = other.TID;
            Name = other.Name;
            Comment = other.Comment;
            MemoryLineNative* native = (MemoryLineNative*)Module1.@new(16u);
            try
            {
                lineNative = (native != null) ? Module1.MemoryLine_Construct(native) : null;
            }
            catch
            {
                Module1.delete(native);
                throw;
            }
            int segCount = other.GetSegmentsCount();
            for (int i = 0; i < segCount; i++)
            {
                MemoryLineSegment seg = AddNewLineSegment();
                MemoryLineSegment seg1 = other.GetLineSegment(i);
                int ptsCount = seg1.GetPointsCount();
                for (int j = 0; j < ptsCount; j++)
                {
                    MemoryPoint pt = seg1.GetLinePoint(j);
                    seg.AddLinePoint(pt);
                }
            }
        }

        ~MemoryLine()
        {
            Dispose(false);
        }

        /// <summary>
        /// Destroys and frees the native line, then nulls the pointer, so a repeat call from
        /// Dispose or the finalizer is a no-op.
        /// </summary>
        private unsafe void ReleaseUnmanaged()
        {
            MemoryLineNative* native = this.lineNative;
            if (native != null)
            {
                Module1.MemoryLine_Destroy(native);
                Module1.delete(native);
                this.lineNative = null;
            }
        }
        private void DisposeManaged()
        {
            ReleaseUnmanaged();
        }

        /// <summary>
        /// The segment count is the 32-bit int at byte offset 8 of the native line.
        /// </summary>
        public unsafe int GetSegmentsCount()
        {
            return *((int*)((byte*)this.lineNative + 8));
        }

        public unsafe void Draw(IDirect3DDevice9* device, CCoordTransform* cnv, ScreenRect* sr)
        {
            Module1.MemoryLine_Draw(this.lineNative, device, cnv, sr);
        }
        /// <summary>
        /// Same drawing as the other overload, with the transform taken from
        /// ManagedCoordSystem.GetNativeObject and cast to CCoordTransform*.
        /// </summary>
        public unsafe void Draw(IDirect3DDevice9* device, ManagedCoordSystem cs, ScreenRect* sr)
        {
            Module1.MemoryLine_Draw(this.lineNative, device, (CCoordTransform*)cs.GetNativeObject(), sr);
        }
        /// <summary>
        /// Copies the indices into a temporary native int array, passes it with its count to the
        /// native line, and frees it after the call returns. For more than 0x3fffffff indices, the
        /// size -1 becomes uint.MaxValue when cast, the same clamp DeletePoints uses.
        /// </summary>
        public unsafe void SetSelectedPoints(List<int> selectedPoints)
        {
            int num = selectedPoints.Count;
            int cb = (num > 0x3fffffff) ? -1 : (num * 4);
            int* pTarget = (int*)Module1.NewArray((uint)cb);
            for (int i = 0; i < num; i++)
            {
                pTarget[i] = selectedPoints[i];
            }
            Module1.MemoryLine_SetSelectedPoints(this.lineNative, pTarget, num);
            Module1.DeleteArray(pTarget);
        }
        /// <summary>
        /// Same copy, call and free sequence as MemoryLineSegment.DeletePoints, applied to the
        /// whole line.
        /// </summary>
        public unsafe void DeletePoints(List<int> points)
        {
            uint num = (uint) points.Count;
            uint cb = (num > 0x3fffffff) ? uint.MaxValue : (num*4);
            uint* pTarget = (uint*) Module1.NewArray(cb);
            for (uint i = 0; i < num; i++)
            {
                pTarget[i] = (uint)points[(int) i];
            }
            Module1.MemoryLine_DeletePoints(this.lineNative, pTarget, num);
            Module1.DeleteArray(pTarget);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Simplify(int count)
        {
            return Module1.MemoryLine_Simplify(this.lineNative, count);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Simplify(double eps)
        {
            return Module1.MemoryLine_Simplify(this.lineNative, eps);
        }
        #region IDisposable Members

        /// <summary>
        /// DisposeManaged only calls ReleaseUnmanaged, so both branches release the native line in
        /// the same way.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DisposeManaged();
            }
            else
            {
                ReleaseUnmanaged();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
