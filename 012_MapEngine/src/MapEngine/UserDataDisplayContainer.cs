/*
 * Owns the native UserDisplayData block that holds the user objects to be drawn (waypoints,
 * geocaches, routes, tracks), together with a managed legends container and visibility data. The
 * constructor allocates and constructs the block; Clear and DeleteObject change it while holding
 * the cmUdsCachedData lock, and Add sends cached data to the typed Add overloads according to its
 * UDSType. GetNativeObject hands out the raw pointer, for example to UserDisplayOptions, and
 * holders must stop using it once Dispose has destructed and freed the block.
 */
using System;

using System.Windows.Forms;
using ThreadsInteraction;

namespace MapEngine
{
    public partial class UserDataDisplayContainer : IDisposable
    {
        protected unsafe UserDisplayData* m_data;
        protected TrackLegendsContainer legendsContainer;
        private ObjectsVisData visibilityData;
        public unsafe UserDataDisplayContainer()
        {
            // The block is 28 bytes, built by UserDatDispConstruct with 128u. If construction
            // throws, the finally block frees it, the same pattern MapDisplayOptions uses.
            UserDisplayData* allocated = (UserDisplayData*)Module1.@new(28u);
            UserDisplayData* constructed;
            bool is_constructed = false;
            try
            {
                if (allocated != null)
                {
                    constructed = Module1.UserDatDispConstruct(allocated, 128u);
                }
                else
                {
                    constructed = null;
                }
                is_constructed = true;
            }
            finally
            {
                if (!is_constructed)
                {
                    Module1.delete(allocated);
                }
            }
            m_data = constructed;
            legendsContainer = new TrackLegendsContainer();
            visibilityData = new ObjectsVisData();

        }

        #region IDisposable Members

        private void Destroy()
        {

            ReleaseNativeData();
        }
        private unsafe void ReleaseNativeData()
        {

            // The destructor call runs before delete, and the field is nulled afterwards, so a
            // repeated Dispose finds null and does nothing.
            UserDisplayData* userDisplayData = m_data;
            if (userDisplayData != null)
            {
                Module1.UserDatDispDestruct(userDisplayData);
                Module1.delete(userDisplayData);
                m_data = null;
            }

        }

        #endregion

        public TrackLegendsContainer GetTrackLegendsContainer()
        {
            return legendsContainer;
        }

        public unsafe void Clear()
        {
            // The same critical section as DeleteObject, so a clear cannot interleave with a
            // delete.
            Module1.CSLock(CSType.cmUdsCachedData, -1);
            Module1.UserDatDispClear(m_data);
            Module1.CSUnlock(CSType.cmUdsCachedData);
        }

        /// <summary>
        /// Route-like types (route, track, optimized route) first get UserDatDispDelRoute. Every
        /// type then goes through UserDatDispDeleteObject, and its result is returned. The lock is
        /// held across both calls, so no other holder of it sees a half-deleted route.
        /// </summary>
        public unsafe bool DeleteObject(uint id, uint type, uint origin)
        {
            Module1.CSLock(CSType.cmUdsCachedData, -1);

            switch (type)
            {
                case (uint)UDSCachedData.UDStype.UDS_T_ROUTE: //uint 32
                case (uint)UDSCachedData.UDStype.UDS_T_TRACK://uint 64
                case (uint)UDSCachedData.UDStype.UDS_T_OPTROUTE: //uint 128
                    Module1.UserDatDispDelRoute(m_data, id, type, origin);
                    break;
                default:
                    break;
            }

            bool is_bad_obj = Module1.UserDatDispDeleteObject(m_data, id, type, origin);
            Module1.CSUnlock(CSType.cmUdsCachedData);

            return is_bad_obj;
        }

        /// <summary>
        /// Unlike Clear and DeleteObject, this call and ResetSelectedIcon take no lock.
        /// </summary>
        public unsafe void SetSelectedIcon(uint id, uint type)
        {
            Module1.UserDatDispSetSelectedObject(m_data, id, type);
        }

        public unsafe void ResetSelectedIcon()
        {
            Module1.UserDatDispResetSelectedObject(m_data);
        }
        
        /// <summary>
        /// Waypoints and geocaches pass remove_existing through, while routes and tracks ignore it.
        /// Any other type, including UDS_T_OPTROUTE, is dropped without error.
        /// </summary>
        public void Add(UDSCachedData cachedData, bool remove_existing)
        {
            switch ((uint)cachedData.UDSType)
            {
                case (uint)UDSCachedData.UDStype.UDS_T_WAYPOINT:
                    Add((WaypointCachedData)cachedData, remove_existing);
                    break;
                case (uint)UDSCachedData.UDStype.UDS_T_GEOCACHE:
                    Add((GeocacheCachedData)cachedData, remove_existing);
                    break;
                case (uint)UDSCachedData.UDStype.UDS_T_ROUTE:
                    Add((RouteCachedData)cachedData);
                    break;
                case (uint)UDSCachedData.UDStype.UDS_T_TRACK:
                    Add((TrackCachedData)cachedData);
                    break;
                default:
                    break;
            }
        }

        public ObjectsVisData GetObjectsVisData()
        {
            return visibilityData;
        }

        /// <summary>
        /// The pointer stays owned by this object and becomes invalid after Dispose.
        /// </summary>
        public unsafe UserDisplayData* GetNativeObject()
        {
            return m_data;
        }

        public unsafe bool IsStreetRouteExist()
        {
            // Checks only for the optimized-route type.
            return Module1.StreetRouteExists(m_data, (uint)UDSCachedData.UDStype.UDS_T_OPTROUTE, 0);
        }

        /// <summary>
        /// Adds connections to the line in this order: start point, end point, then each entry of
        /// the path manager's ip array. In each call, the second pointer is a fixed byte offset
        /// into the same native record, so it depends on that record's layout.
        /// </summary>
        protected unsafe void AddRouteConnections(StreetRoute street_route, StreetRouteGeometry* line)
        {
            CPathManager* path_manager = street_route.PathManager;

            //adding start route geometry
            Module1.StreetRouteGeometry_AddConnection(line, Module1.CPmPathPoint_get_Geometry(Module1.CPathManager_get_start_point(path_manager)), (tag_GPOINT*)((byte*)Module1.CPmPathPoint_get_GeographicCoordinates(Module1.CPathManager_get_start_point(path_manager)) + 40));

            //adding end route geometry
            Module1.StreetRouteGeometry_AddConnection(line, Module1.CPmPathPoint_get_Geometry(Module1.CPathManager_get_end_point(path_manager)), (tag_GPOINT*)((byte*)Module1.CPmPathPoint_get_GeographicCoordinates(Module1.CPathManager_get_end_point(path_manager)) + 40));
            CIPInfoArray* route_points_arr = Module1.CPathManager_get_ip_array(path_manager);

            uint i;
            // The size is read again on each pass, and the index is narrowed to ushort for GetAt.
            for (i = 0; i < Module1.CIPInfoArray_get_GetSize(route_points_arr); i++)
            {
                SIPInfo* point = Module1.CIPInfoArray_get_GetAt(route_points_arr, (ushort)i);
                Module1.StreetRouteGeometry_AddConnection(line, (tag_GPOINT*)point, (tag_GPOINT*)((byte*)point + 24));
            }
        }

        /// <summary>
        /// Both branches end in ReleaseNativeData; the legends container and visibility data are
        /// left to the garbage collector.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                Destroy();
            }
            else
            {
                ReleaseNativeData();
            }
        }



        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
