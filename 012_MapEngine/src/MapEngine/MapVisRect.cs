/*
 * MCameraParams groups three camera angles. MVisibleRect owns a native visible-rectangle block
 * that its constructor fills from a layer rectangle and Dispose frees. Its margin methods take
 * minima and maxima over all four corners, so they yield the bounding box of any corner layout,
 * not only the axis-aligned one the constructor builds. GetMaxVisibleArea clamps that box to
 * longitude and latitude ranges.
 */
using System;

using MapEngine;

namespace MapEngine
{
    public struct MCameraParams
    {
        public double angle, theta, phi;
        public MCameraParams(double angle, double theta, double phi)
        {
            this.angle = angle;
            this.theta = theta;
            this.phi = phi;
        }
    }

	public class MVisibleRect : IDisposable
	{
        /// <summary>
        /// Native corner storage: allocated by the constructor, released by Dispose.
        /// </summary>
        public unsafe VisibleRectangle* visible_rect;
        
		/// <summary>
		/// Corners are numbered around the rectangle: 1 is (x0,y0) left-top, 2 is (x0,y1)
		/// left-bottom, 3 is (x1,y1) right-bottom, and 4 is (x1,y0) right-top. They are filled only
		/// when the allocation returns non-null.
		/// </summary>
		public unsafe MVisibleRect(LAYERRECT* vis_rect)
		{
			visible_rect = (VisibleRectangle*)MapEngineWrapper.@new(64);
            if(visible_rect != null)
            {
                visible_rect->x1 = vis_rect->x0; visible_rect->y1 = vis_rect->y0;
                visible_rect->x2 = vis_rect->x0; visible_rect->y2 = vis_rect->y1;
                visible_rect->x4 = vis_rect->x1; visible_rect->y4 = vis_rect->y0;
                visible_rect->x3 = vis_rect->x1; visible_rect->y3 = vis_rect->y1;
            }
		}

		/// <summary>
		/// Takes the corner bounding box and clamps each edge independently. For example, x0 = -200
		/// and y1 = 95 become -180 and 90.
		/// </summary>
		public MWorldRect GetMaxVisibleArea()
		{
			MWorldRect res = new MWorldRect();
			res.x0 = GetLeftMargin();
			res.y0 = GetTopMargin();
			res.x1 = GetRightMargin();
			res.y1 = GetBottomMargin();
			// lon [-180..180]
			if(res.x0 < -180.0) res.x0 = -180.0;
			if(res.x0 > 180.0 ) res.x0 = 180.0;
			if(res.x1 < -180.0) res.x1 = -180.0;
			if(res.x1 > 180.0 ) res.x1 = 180.0;
			// lat [-90..90]
			if(res.y0 < -90.0) res.y0 = -90.0;
			if(res.y0 > 90.0 ) res.y0 = 90.0;
			if(res.y1 < -90.0) res.y1 = -90.0;
			if(res.y1 > 90.0 ) res.y1 = 90.0;
			return res;
		}

        /// <summary>
        /// The minimum over all four corners rather than a fixed corner, so the value holds
        /// whatever shape the corners form.
        /// </summary>
        public unsafe double GetLeftMargin()
        {
            VisibleRectangle* vr = visible_rect;
            return Math.Min(Math.Min(vr->x1, vr->x2), Math.Min(vr->x3, vr->x4));
        }

        public unsafe double GetRightMargin()
        {
            VisibleRectangle* vr = visible_rect;
            return Math.Max(Math.Max(vr->x1, vr->x2), Math.Max(vr->x3, vr->x4));
        }

        /// <summary>
        /// Top is the smallest y and bottom the largest, matching the constructor's use of y0 for
        /// both top corners.
        /// </summary>
        public unsafe double GetTopMargin()
        {
            VisibleRectangle* vr = visible_rect;
            return Math.Min(Math.Min(vr->y1, vr->y2), Math.Min(vr->y3, vr->y4));
        }

        public unsafe double GetBottomMargin()
        {
            VisibleRectangle* vr = visible_rect;
            return Math.Max(Math.Max(vr->y1, vr->y2), Math.Max(vr->y3, vr->y4));
        }

        /// <summary>
        /// Point 1, which the constructor sets from (x0,y0).
        /// </summary>
        public unsafe MPoint GetLeftTop()
        {
            VisibleRectangle* vr = visible_rect;
            MPoint res = new MPoint(vr->x1, vr->y1);
            return res;
        }

        /// <summary>
        /// Point 4, set from (x1,y0).
        /// </summary>
        public unsafe MPoint GetRightTop()
        {
            VisibleRectangle* vr = visible_rect;
            MPoint res = new MPoint(vr->x4, vr->y4);
            return res;
        }

        /// <summary>
        /// Point 2, set from (x0,y1).
        /// </summary>
        public unsafe MPoint GetLeftBottom()
        {
            VisibleRectangle* vr = visible_rect;
            MPoint res = new MPoint(vr->x2, vr->y2);
            return res;
        }

        /// <summary>
        /// Point 3, set from (x1,y1).
        /// </summary>
        public unsafe MPoint GetRightBottom()
        {
            VisibleRectangle* vr = visible_rect;
            MPoint res = new MPoint(vr->x3, vr->y3);
            return res;
        }
        
        #region IDisposable Members

        /// <summary>
        /// Both paths hand the native block back to the wrapper's delete.
        /// </summary>
        protected unsafe virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                MapEngineWrapper.delete(visible_rect);
            }
            else
            {
                try
                {
                    MapEngineWrapper.delete(visible_rect);
                }
                finally
                {
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion


    }
}
