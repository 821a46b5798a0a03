/*
 * Measurement systems: metric, US, and two nautical variants, numbered 0 to 3.
 */
namespace MapEngine
{
    public enum MeasureEnum
    {
        METRIC = 0,
        US = 1,
        NAUTICAL_MT = 2,
        NAUTICAL_US = 3
    }
}
