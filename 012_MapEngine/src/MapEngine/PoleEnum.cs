/*
 * North reference choice: Magnetic is 0 and True is 1.
 */
namespace MapEngine
{
    public enum PoleEnum
    {
        Magnetic = 0,
        True = 1,
    }
}
