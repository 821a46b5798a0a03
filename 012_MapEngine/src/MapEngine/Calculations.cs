/*
 * Wraps Module1.IntervalLength, handing it each point's y before its x.
 */
namespace MapEngine
{
    public class Calculations
    {

        public static double earthAverRadius = 6370000.0;
        public static double GetIntervalLength(double x0, double y0, double x1, double y1)
        {
            return Module1.IntervalLength(y0, x0, y1, x1);
        }
    }
}
