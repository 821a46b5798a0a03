/*
 * Wraps a native address-search object and a CStreetsIntersectionsSearcher built on the same map
 * session. Queries pick address or POI results by search type and pass them to Module1 calls on
 * the native object. A Boolean flag chooses the address searcher when true and the POI searcher
 * when false. Intersection counts come from the managed intersections searcher instead. Reinit
 * moves both onto a new session, and disposal destroys and frees the native object at most once.
 */
using System;
using System.Runtime.InteropServices;

namespace MapEngine
{
    public partial class ManagedAddressSearcher : IDisposable
    {
        private unsafe CMapSession* m_map_session;
        private unsafe UnmanagedAddrSearchImpl* m_addr_searcher_impl;
        private CStreetsIntersectionsSearcher m_intersections_searcher;
        private MapsInfoManager m_maps_info_man;
        public unsafe ManagedAddressSearcher(CMapSession* p_map_session, MapsInfoManager maps_info_man)
        {
            m_map_session = p_map_session;
            m_maps_info_man = maps_info_man;
            // Reserves a raw 376-byte block. If the allocation returns null, no construction
            // happens and the searcher pointer stays null.
            UnmanagedAddrSearchImpl* impl_memory = (UnmanagedAddrSearchImpl*)Module1.@new(376u);
            Boolean is_constructed = false;
            UnmanagedAddrSearchImpl* impl;
            // is_constructed becomes true only after ConstructAddrSearchImpl returns. If
            // construction throws, the finally block frees the raw block and the exception then
            // propagates out of the constructor.
            try
            {
                if (impl_memory != null)
                {
                    impl = Module1.ConstructAddrSearchImpl(impl_memory, p_map_session);
                }
                else
                {
                    impl = null;
                }
                is_constructed = true;
            }
            finally
            {
                if (!is_constructed)
                {
                    Module1.delete((void*)impl_memory);
                }
            }
            // The intersections searcher is created only after the native object has been built
            // and stored.
            m_addr_searcher_impl = impl;
            m_intersections_searcher = new CStreetsIntersectionsSearcher(p_map_session);
        }

        /// <summary>
        /// Managed disposal only runs the native release, so Dispose(true) and the finalizer do the
        /// same work.
        /// </summary>
        private void DisposeManaged()
        {
            this.ReleaseNative();
        }

        /// <summary>
        /// Destroys the native searcher before freeing its memory; a null pointer is skipped. The
        /// pointer is cleared afterwards, so a second call does nothing.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            UnmanagedAddrSearchImpl* _ptr = this.m_addr_searcher_impl;
            if ((IntPtr)_ptr != IntPtr.Zero)
            {
                this.m_addr_searcher_impl = null;
                Module1.DestroyAddrSearchImpl(_ptr);
                Module1.delete((void*)_ptr);
            }
        }

        public unsafe void Reinit(CMapSession* p_new_map_session)
        {

            m_map_session = p_new_map_session;

            // The native object and the intersections searcher are both moved to the new session,
            // so results from either come from the same map data.
            Module1.SetMapSession(m_addr_searcher_impl, p_new_map_session);
            m_intersections_searcher.Reinit(p_new_map_session);
        }
        public unsafe void Clear()
        {
            Module1.ClearAddrSearchImpl(m_addr_searcher_impl);
        }
        /// <summary>
        /// Stops two AddressSearcher sub-objects that sit at byte offsets 8 and 144 inside the
        /// native object.
        /// </summary>
        public unsafe void Stop()
        {
            UnmanagedAddrSearchImpl* impl = m_addr_searcher_impl;
            Module1.StopAddressSearcher((AddressSearcher*)((IntPtr)impl + 8));
            Module1.StopAddressSearcher((AddressSearcher*)((IntPtr)impl + 144));
        }
        /// <summary>
        /// A completed search is finalized on every call that finds it complete, not only on the
        /// first such call.
        /// </summary>
        public unsafe Boolean IsStopped([MarshalAs(UnmanagedType.U1)]Boolean is_address_searching)
        {
            Boolean is_complete = Module1.IsAddressSearchComplete(m_addr_searcher_impl, is_address_searching);
            if (is_complete)
            {
                Module1.FinalizeAddressSearch(m_addr_searcher_impl, is_address_searching);
            }
            return is_complete;
        }
        /// <summary>
        /// True only when the search is both complete and canceled; a search still running returns
        /// false.
        /// </summary>
        public unsafe Boolean IsMaxResultsNumReached([MarshalAs(UnmanagedType.U1)]Boolean is_address_searching)
        {
            return Module1.IsAddressSearchComplete(m_addr_searcher_impl, is_address_searching) && Module1.IsAddressSearchCanceled(m_addr_searcher_impl, is_address_searching);
        }
        /// <summary>
        /// EST_INTERSECTIONS and any other type fall to the default and return 0.
        /// </summary>
        public unsafe UInt32 GetTotal(ESearchType search_type)
        {
            switch (search_type)
            {
                case ESearchType.EST_ADDRESS:
                    return Module1.GetAddressMatchCount(m_addr_searcher_impl, true);

                case ESearchType.EST_POI:
                    return Module1.GetAddressMatchCount(m_addr_searcher_impl, false);

                default:
                    return 0u;
            }
        }
        /// <summary>
        /// Uses the same type-to-flag mapping as GetTotal; intersection searches report position 0.
        /// </summary>
        public unsafe UInt32 GetCurPos(ESearchType search_type)
        {
            switch (search_type)
            {
                case ESearchType.EST_ADDRESS:
                    return Module1.GetAddressPageCount(m_addr_searcher_impl, true);

                case ESearchType.EST_POI:
                    return Module1.GetAddressPageCount(m_addr_searcher_impl, false);

                default:
                    return 0u;
            }
        }
        /// <summary>
        /// Unlike GetTotal and GetCurPos, this count also covers intersections, taken from the
        /// managed intersections searcher.
        /// </summary>
        public unsafe UInt32 GetFoundCount(ESearchType search_type)
        {
            switch (search_type)
            {
                case ESearchType.EST_ADDRESS:
                    return Module1.GetAddressSearchProgress(m_addr_searcher_impl, true);

                case ESearchType.EST_POI:
                    return Module1.GetAddressSearchProgress(m_addr_searcher_impl, false);

                case ESearchType.EST_INTERSECTIONS:
                    return m_intersections_searcher.GetIntersectedStreetsQty();

                default:
                    return 0u;
            }
        }
        /// <summary>
        /// Any search type other than address or POI, including intersections, yields null.
        /// </summary>
        public MapObjectInfoBase CreateMapObjInfo(ESearchType search_type, Int32 index)
        {
            switch (search_type)
            {
                case ESearchType.EST_ADDRESS:
                    return CreateAddressObjInfo(index);

                case ESearchType.EST_POI:
                    return CreatePOIObjInfo(index);

                default:
                    return null;
            }
        }
        public Boolean IsIntersectionsSearcherInitialized()
        {
            return m_intersections_searcher.IsInitialized();
        }
        #region IDisposable Members
        /// <summary>
        /// Both branches end in ReleaseNative, which nulls the pointer, so a finalizer after
        /// Dispose finds nothing to free.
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

        ~ManagedAddressSearcher()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
