/*
 * Empties the collected crossed streets so a new search starts from nothing.
 */
namespace MapEngine
{
    public partial class CStreetsIntersectionsSearcher
    {
        public void Clear()
        {
            m_crossed_streets.Clear();
        }
    }
}
