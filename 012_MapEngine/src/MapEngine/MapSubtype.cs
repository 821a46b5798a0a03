/*
 * Map subtypes, where First and Routable share the value 0.
 */
namespace MapEngine
{
    public enum MapSubtype
    {
        First = 0,
        Routable = 0,
        Topo = 1,
        Marine = 2,
        Lakes = 3,
        Other = 4,
        Total = 6,
        Unknown = 5,
    }
}
