/*
 * Geometry helpers for points whose x is used as longitude and y as latitude in degrees: polygon
 * area on a sphere, point-to-segment distance and heading between two points. Rectangle area turns
 * the rectangle into four corner points and passes them to the polygon area. The polygon area
 * first splits the points with PolylineBreaker and sums each piece separately. Heading results
 * depend on the shared MeasureSystem pole setting, which also picks the suffix of the text form.
 */
using System;
using System.Collections.Generic;
using MapEngine;

namespace MapSend
{
    static class Calculations
    {
        #region Private Members

        /// <summary>
        /// Sphere radius; the area is scaled by its square, so the area result is in the squared
        /// unit of this value.
        /// </summary>
        private const double earthAverRadius = 6370000;

        #endregion


        #region Public Methods

        /// <summary>
        /// Corners go in order (x0,y0), (x1,y0), (x1,y1), (x0,y1). For a 1°×1° box from latitude 0
        /// to 1, only the top edge adds anything: Coef·sin(1°) ≈ 3.046e-4, times the radius
        /// squared, ≈ 1.24e10.
        /// </summary>
        public static double CalculateArea(MapEngine.MWorldRect worldRect)
        {
            List<MPoint> nodes = new List<MPoint>();
            nodes.Add(new MPoint(worldRect.x0, worldRect.y0));
            nodes.Add(new MPoint(worldRect.x1, worldRect.y0));
            nodes.Add(new MPoint(worldRect.x1, worldRect.y1));
            nodes.Add(new MPoint(worldRect.x0, worldRect.y1));
            return CalculateArea(nodes);
        }
        

        public static double CalculateArea(List<MPoint> nodes)
        {
            double Coef = Math.PI / 180;
            double aa = earthAverRadius;

            PolylineBreaker pb = new PolylineBreaker();
            pb.SetPolyline(nodes);
            // Each piece from the breaker is measured on its own and added as an absolute value,
            // so a piece's winding direction does not change the total.
            List<List<MPoint>> lines = pb.BreakPolyline();
            double sum = 0;

            foreach (List<MPoint> line in lines)
            {
                double sumLine = 0;
                // Pieces of two points or fewer enclose nothing and add zero.
                if (line.Count > 2)
                {
                    // Each consecutive pair is an edge along which latitude is taken to vary
                    // linearly with longitude. The edge adds minus the integral of sin(latitude)
                    // over longitude; summed around a ring, this is the enclosed area divided by
                    // the radius squared.
                    for (int i = 0; i < line.Count - 1; i++)
                    {
                        MPoint p1 = line[i];
                        MPoint p2 = line[i + 1];

                        // For an edge whose latitude changes by less than 1e-7 degrees, the
                        // difference quotient would divide by almost zero, so its limit, minus the
                        // sine of the latitude, is used instead.
                        if (Math.Abs(p2.y - p1.y) < 1e-7)
                        {
                            sumLine += -(p2.x - p1.x) * Coef * Math.Sin(p2.y * Coef);
                        }
                        else
                        {
                            sumLine += (p2.x - p1.x) * Coef *
                                (Math.Cos(p2.y * Coef) - Math.Cos(p1.y * Coef)) / ((p2.y - p1.y) * Coef);
                        }
                    }
                    sumLine *= aa * aa;
                }
                sum += Math.Abs(sumLine);
            }
            return sum;
        }

        public static double GetIntervalLength(double x0, double y0, double x1, double y1)
        {
            return MapEngine.Calculations.GetIntervalLength(x0, y0, x1, y1);
        }

        public static double GetDistFromPointToSegment(
            double pt_x,
            double pt_y,
            double seg_A_x,
            double seg_A_y,
            double seg_B_x,
            double seg_B_y)
        {
            // A zero-length segment has no line through it, so the distance to its single point is
            // returned.
            if (Math.Abs(seg_A_x - seg_B_x) <= Double.Epsilon && Math.Abs(seg_A_y - seg_B_y) <= Double.Epsilon)
            {
                return GetIntervalLength(pt_x, pt_y, seg_A_x, seg_A_y);
            }

            // Line A·x + B·y + C = 0 through both ends; for the segment (0,0)-(2,0) this gives
            // A=0, B=-2, C=0.
            double orienting_A = seg_B_y - seg_A_y;
            double orienting_B = seg_A_x - seg_B_x;
            double orienting_C = seg_A_y * (seg_B_x - seg_A_x) - seg_A_x * (seg_B_y - seg_A_y);

            // Foot of the perpendicular from the point onto that line. For point (1,1) and the
            // segment above, y = 0 and, since A is 0, x = 1, so the result is the distance from
            // (1,0) to (1,1).
            double y = (orienting_A * orienting_A * pt_y - orienting_A * orienting_B * pt_x - orienting_B * orienting_C) / (orienting_A * orienting_A + orienting_B * orienting_B);
            double x = orienting_A != 0
                ? -(orienting_B * y + orienting_C) / orienting_A
                : pt_x;

            double seg_x0 = Math.Min(seg_A_x, seg_B_x);
            double seg_x1 = Math.Max(seg_A_x, seg_B_x);

            double seg_y0 = Math.Min(seg_A_y, seg_B_y);
            double seg_y1 = Math.Max(seg_A_y, seg_B_y);

            // A foot outside the segment's bounding box lies beyond an end. In that case
            // Double.MaxValue is returned instead of the distance to that end, so point (3,1)
            // gives MaxValue.
            if (x < seg_x0 || x > seg_x1 || y < seg_y0 || y > seg_y1)
            {
                return Double.MaxValue;
            }
            else
            {
                return GetIntervalLength(x, y, pt_x, pt_y);
            }
        }

        public static double CalculateHeading(MPoint pt1, MPoint pt2)
        {
            double deltaX = pt2.x - pt1.x;
            double deltaY = pt1.y - pt2.y; // attention - heading counts from north and top

            // The longitude difference is scaled by the cosine of the mean latitude, (y1+y2)·π/360
            // radians, before Atan2, so the angle comes out in radians.
            double heading = Math.Atan2(deltaX * Math.Cos((pt1.y + pt2.y) * Math.PI / 360), deltaY);
            if (MeasureSystem.CurrentPoleEnum == PoleEnum.Magnetic)
            {
                // Magnetic variation is in degrees and is converted to radians before it is added.
                heading += MagVar.GetMagVar(pt1) * Math.PI / 180;
            }
            // Atan2 gives (−π, π], and the variation can push the value further. These loops bring
            // the result into 0 to 2π; for example, −π/2 becomes 3π/2, and exactly 2π is left as
            // is.
            while (heading < 0)
            {
                heading += 2 * Math.PI;
            }
            while (heading > 2 * Math.PI)
            {
                heading -= 2 * Math.PI;
            }

            return heading;
        }

        public static string GetHeading(MPoint pt1, MPoint pt2)
        {
            double heading = CalculateHeading(pt1, pt2);
            heading = heading * 180 / Math.PI;
            string pole = "t";
            if (MeasureSystem.CurrentPoleEnum == PoleEnum.Magnetic)
            {
                pole = "m";
                // Degrees are truncated, not rounded, to two decimals: 123.456 → 12345 → 123.45.
                // The value uses the current culture's number format and is followed by the pole
                // suffix; only the suffix differs between the branches.
                return ((int)(heading * 100) / 100.0).ToString() + "°" + pole;
            }
            else
            {
                return ((int)(heading * 100) / 100.0).ToString() + "°" + pole;
            }
        }

        #endregion


     }
 }
