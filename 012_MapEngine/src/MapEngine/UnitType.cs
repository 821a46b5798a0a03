/*
 * Unit categories: minimum length, maximum length and speed, numbered 0 to 2.
 */
namespace MapEngine
{
    public enum UnitType
    {
        MIN_LENGTH = 0,
        MAX_LENGTH = 1,
        SPEED = 2
    }
}
