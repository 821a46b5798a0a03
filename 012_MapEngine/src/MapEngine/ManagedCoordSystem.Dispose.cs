/*
 * Frees the timer and the native coordinate system, then nulls both fields.
 */
namespace MapEngine
{
    public partial class ManagedCoordSystem
    {
        private unsafe void dispose()
        {
            if (m_timer != null)
                m_timer.Dispose();
            m_timer = null;
            Module1.delete(m_coord_system);
            m_coord_system = null;
        }
    }
}
