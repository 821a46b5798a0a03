
/*
 * Keeps a native map session, the routing session and map object derived from it, and a managed
 * list of crossed-street records. Callers read the records through a count, a name and a packed
 * descriptor, each selected by index. The constructor and Reinit both derive the routing session
 * and map object from the given map session through Module1. Reinit and both dispose paths call
 * Clear before anything else.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;


namespace MapEngine
{
    public partial class CStreetsIntersectionsSearcher: IDisposable
    {
	    private unsafe CMapSession* m_map_session;
        private unsafe CRoutingSession* m_rte_session;
        private unsafe CMapObject* m_map_obj;
        /// <summary>
        /// Holds SStreetInfo values; every accessor casts the element back to SStreetInfo by index.
        /// </summary>
        private readonly ArrayList m_crossed_streets = new ArrayList();
        public unsafe CStreetsIntersectionsSearcher(CMapSession* map_session)
        {
            m_map_session = map_session;
            m_rte_session = Module1.GetRoutingSession(map_session);
            m_map_obj = Module1.GetMapObject(m_map_session);
        }
        private void DisposeManaged()
        {
            Clear();
        }
        private void ReleaseNative()
        {
            Clear();
        }
        /// <summary>
        /// Clearing first drops streets found under the previous session before the session
        /// pointers are swapped.
        /// </summary>
        public unsafe void Reinit(CMapSession* map_session)
        {
            Clear();
            m_map_session = map_session;
            m_rte_session = Module1.GetRoutingSession(map_session);
            m_map_obj = Module1.GetMapObject(m_map_session);
        }
        public unsafe Boolean IsInitialized()
        {
            // Initialized means only that GetRoutingSession returned a non-null pointer for the
            // current map session.
            return (m_rte_session != null ? 1 : 0) != 0;
        }
        public UInt32 GetIntersectedStreetsQty()
        {
            return (UInt32)m_crossed_streets.Count;
        }
        /// <summary>
        /// Writes into the caller's buffer at fixed byte offsets: map_id as 16 bits at 0, layer_id
        /// as 16 bits at 2, cell_number as 32 bits at 4, and number_in_cell as 16 bits at 8. It
        /// returns the same pointer. The 16-bit casts drop high bits, so a map_id of 70000 is
        /// stored as 4464. An index past the list throws from ArrayList, as does an index above
        /// int.MaxValue, which turns negative after the cast.
        /// </summary>
        public unsafe FULLDESCR* GetStreetDescr(FULLDESCR* a, UInt32 index)
        {
            *(UInt16*)a = (UInt16)((SStreetInfo)m_crossed_streets[(int)index]).map_id;
            *(UInt16*)((IntPtr)a + 2) = (UInt16)((SStreetInfo)m_crossed_streets[(int)index]).layer_id;
            *(UInt32*)((IntPtr)a + 4) = ((SStreetInfo)m_crossed_streets[(int)index]).cell_number;
            *(UInt16*)((IntPtr)a + 8) = (UInt16)((SStreetInfo)m_crossed_streets[(int)index]).number_in_cell;
            return a;
        }
        public String GetStreetName(UInt32 index)
        {
            return ((SStreetInfo)m_crossed_streets[(int)index]).name;
        }
        /// <summary>
        /// Both branches end in Clear, so explicit disposal and finalization release the same way.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean a)
        {
            if (a)
            {
                DisposeManaged();
            }
            else
            {
                ReleaseNative();
            }
        }

        ~CStreetsIntersectionsSearcher()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
