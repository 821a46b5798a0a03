/*
 * Holds native routing objects for one routing session: start and finish connections, intermediate
 * points, a path manager and a maneuvers list. It also keeps a native int array that maps each
 * maneuver to a via-point number. CalculateRoute clears the previous state, calls Connect, and
 * runs CalculateRouteInner only when Connect returns ERCR_OK. The maneuver accessors read fields
 * at fixed byte offsets in native maneuver records. Each one checks the index against the 16-bit
 * maneuver count stored at offset 20 of the list. Both disposal paths end in Release.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;




namespace MapEngine
{
    public partial class StreetRoute : IDisposable
    {
        unsafe private CRoutingSession* m_rte_session;
        
        unsafe private CRoutingExecuter* m_rte_executer;
        unsafe private CStartAndFinishGenerator* m_connection_gen;
        unsafe private CExplicator* m_explicator;

        unsafe private CRteConnection *m_start;
        unsafe private CRteConnection *m_finish;

        unsafe private CIntermediatePointsContainer* m_int_pts_cont;
        unsafe private CPathManager* m_path_manager;
        unsafe private CManeuversList* m_man_list;

        private MWorldRect m_path_bnd_box;
        private Double m_path_length;
        private Double m_path_time;

        /// <summary>
        /// One int per maneuver, built by ObtainMansToIPAccordance. Clear deletes it and sets it to
        /// null.
        /// </summary>
        unsafe private int* m_man_to_ip_accordance;

        private int m_failed_connections_qty;
        private MPoint m_failed_connection;
        private Boolean m_are_uncompatible_maps_exist;

        private bool m_is_initialized;

        /// <summary>
        /// Инициализация объекта
        /// </summary>
        /// <param name="rte_session">Указатель на патрошный rouiting session</param>
        unsafe public StreetRoute( CRoutingSession* rte_session )
        {
            m_is_initialized = false;
            Init(rte_session);
        }

        private void ReleaseNative()
        {
            Release();
        }

        private void DisposeManaged()
        {
            this.ReleaseNative();
        }

        /// <summary>
        /// Clearing first means a failed Connect leaves no stale path or maneuvers behind; in that
        /// case the Connect result is returned and no route is calculated.
        /// </summary>
        public ERoutingCalcResult CalculateRoute(List<MPoint> segment, EStreetRouteMode routing_mode)
        {
            Clear();

            ERoutingCalcResult res =Connect(segment);

            if (res != ERoutingCalcResult.ERCR_OK)
            {
                return res;
            }

            return CalculateRouteInner(routing_mode);
        }

        /// <summary>
        /// Same sequence as the single-segment overload, but Connect receives a list of point
        /// lists.
        /// </summary>
        public ERoutingCalcResult CalculateRoute( List< List<MPoint> > route, EStreetRouteMode routing_mode )
        {
            Clear();
            ERoutingCalcResult res = Connect(route); 

            if (res != ERoutingCalcResult.ERCR_OK)
            {
                return res;
            }

            return CalculateRouteInner(routing_mode);
        }

        public Boolean AreNonCompatibleMapsExist
        {
            get
            {
                return m_are_uncompatible_maps_exist;
            }
        }

        unsafe public CPathManager* PathManager
        {
            get
            {
                return m_path_manager;
            }
        }

        unsafe public CManeuversList* ManeuversList
        {
            get
            {
                return m_man_list;
            }
        }

        public MWorldRect PathBndBox
        {
            get
            {
                return m_path_bnd_box;
            }
        }

        /// <summary>
        /// The count is read as 16 bits at byte offset 20 of the native list, so it cannot exceed
        /// 65535.
        /// </summary>
        unsafe public UInt32 ManeuversQty
        {
            get
            {
                return *(UInt16*)((byte*)m_man_list + 20);
            }
        }

        unsafe public UInt32 ViaPointsQty
        {
            get
            {
                return Module1.GetIntermediatePointsCount(m_int_pts_cont);
            }
        }
        public Double TravelDistance
        {
            get
            {
                return m_path_length;
            }
        }

        public Double TravelTime
        {
            get
            {
                return m_path_time;
            }
        }

        public int FailedConnectionsQty
        {
            get
            {
                return m_failed_connections_qty;
            }
        }

        public MPoint FailedConnection
        {
            get
            {
                return m_failed_connection;
            }
        }

        /// <summary>
        /// An out-of-range index returns the (-1, -1) sentinel. Otherwise the x and y doubles are
        /// read from byte offset 104 of the maneuver record.
        /// </summary>
        unsafe public MPoint GetManeuverPointCoords(UInt32 man_index)
        {
            MPoint mp = new MPoint(-1.0, -1.0);

            CManeuversList* ptr_mans_list = m_man_list;

            if (man_index < *(UInt16*)((byte*)ptr_mans_list + 20))
            {
                tag_GPOINT* coords = (tag_GPOINT*)((byte*)Module1.GetManeuver(ptr_mans_list, man_index) + 104);
                mp.x = *(double*)coords;
                mp.y = *((double*)coords + 1);

            }

            return mp;
        }

        /// <summary>
        /// Reads the 32-bit type at offset 124, the same field ObtainMansToIPAccordance tests. An
        /// out-of-range index gives EMN_UNKNOWN_MANEUVER.
        /// </summary>
        unsafe public EManeuverNo GetManeuverNo(UInt32 man_index)
        {
            CManeuversList* ptr_mans_list = m_man_list;
            EManeuverNo man_no = EManeuverNo.EMN_UNKNOWN_MANEUVER;

            if (man_index < *(UInt16*)((byte*)ptr_mans_list + 20))
            {
                man_no = (EManeuverNo)(*(Int32*)((byte*)Module1.GetManeuver(ptr_mans_list, man_index) + 124));
            }

            return man_no;
        }
        
        /// <summary>
        /// No bounds check: man_index must be below ManeuversQty, and the mapping must already be
        /// built and not cleared since.
        /// </summary>
        unsafe public int GetViaPointNoForManeuver(UInt32 man_index)
        {
            return m_man_to_ip_accordance[man_index];
        }

        /// <summary>
        /// Returns -1 for an out-of-range index; otherwise reads the float at offset 164.
        /// </summary>
        unsafe public float GetManeuverLength(UInt32 man_index)
        {
            CManeuversList* ptr_mans_list = m_man_list;
            float length = -1.0F;

            if (man_index < *(UInt16*)((byte*)ptr_mans_list + 20))
            {
                length = *(float*)((byte*)Module1.GetManeuver(ptr_mans_list, man_index) + 164);
            }
            return length;
        }


        /// <summary>
        /// Returns -1 for an out-of-range index; otherwise reads the float at offset 168.
        /// </summary>
        unsafe public float GetManeuverTime(UInt32 man_index)
        {
            CManeuversList* ptr_mans_list = m_man_list;
            float time = -1.0F;

            if (man_index < *(UInt16*)((byte*)ptr_mans_list + 20))
            {
                time = *(float*)((byte*)Module1.GetManeuver(ptr_mans_list, man_index) + 168);
            }
            return time;
        }


        /// <summary>
        /// Starts at maneuver 1, so maneuver 0 adds no nodes. For each maneuver it reads the point
        /// count at offset 180 and allocates 16 bytes per point, two doubles each, so 3 points take
        /// 48 bytes. It fetches the points and appends every one to the line in order. A nonzero
        /// result from GetManeuverVectors counts as success. The loop ends after the last maneuver
        /// or after the first maneuver whose fetch returns 0.
        /// </summary>
        unsafe public void FillLinearObject(LinearObject3D line)
        {
            UInt32 vectors_num;
            UInt32 man_index = 1;
            tag_GPOINT* vectors;

            Int32 failure;
            do
            {
                if (man_index >= *(UInt16*)((byte*)m_man_list + 20))
                {
                    break;
                }

                vectors_num = (UInt32)(*(Int32*)((byte*)Module1.GetManeuver(m_man_list, man_index) + 180));

                // Shifting a count above 0xFFFFFFF left by 4 would overflow 32 bits, so the
                // largest size is requested instead.
                if (vectors_num <= 0xFFFFFFF)
                {
                    vectors = (tag_GPOINT*)Module1.AllocateArray(vectors_num << 4);
                }
                else
                {
                    vectors = (tag_GPOINT*)Module1.AllocateArray(uint.MaxValue);
                }

                failure = Module1.GetManeuverVectors(Module1.GetManeuver(m_man_list, man_index), m_rte_session, vectors, vectors_num);

                if ((failure != 0) && (vectors_num > 0))
                {
                    tag_GPOINT* p = vectors;
                    UInt32 p_qty = vectors_num;

                    do
                    {
                        MPoint point = new MPoint();

                        point.x = *(Double*)p;
                        point.y = *((Double*)p + 1);

                        line.AddNode(point);

                        p = (tag_GPOINT*)((byte*)p + 16);
                        p_qty--;


                    } while (p_qty > 0);
                }

                // The buffer is freed on every pass, including the pass whose fetch failed.
                Module1.FreeArray(vectors);

                ++man_index;

            } while (failure != 0);

        }


        unsafe public CRoutingSession* GetRoutingSession()
        {
            return m_rte_session;
        }

        /// <summary>
        /// Empties the native containers without freeing them, but deletes the mapping array and
        /// nulls it so later reads must wait for a rebuild.
        /// </summary>
        unsafe private void Clear()
        {
            Module1.ClearConnection(m_start);
            Module1.ClearConnection(m_finish);
            Module1.ClearIntermediatePoints(m_int_pts_cont);
            Module1.ClearPathManager(m_path_manager);
            Module1.ClearManeuversList(m_man_list);
            Module1.delete(m_man_to_ip_accordance);
            m_man_to_ip_accordance = null;
        }

        /// <summary>
        /// Numbers the maneuvers whose type field equals 25 from 0 upward and marks every other
        /// maneuver -1. For example, types [7, 25, 3, 25] give [-1, 0, -1, 1]. Any earlier array is
        /// deleted before the new one is allocated.
        /// </summary>
        unsafe private void ObtainMansToIPAccordance()
        {
            int i;
            int man_qty = *(UInt16*)((byte*)m_man_list + 20);
            int point_qty;


            if (m_man_to_ip_accordance != null)
            {
                Module1.delete(m_man_to_ip_accordance);
            }

            if( man_qty <= 0x3FFFFFFF )//1073741823
            {
                // Allocates 4 bytes per maneuver.
                m_man_to_ip_accordance = (int*)Module1.AllocateArray((uint)(man_qty << 2));
            }
            else
            {
                m_man_to_ip_accordance = (int*)Module1.AllocateArray(0xFFFFFFFF);
            }

            point_qty = 0;

            for (i = 0; i < man_qty; ++i)
            {
                if (*(Int32*)((byte*)Module1.GetManeuver(m_man_list, (uint)i) + 124) == 25)
                {
                    m_man_to_ip_accordance[i] = point_qty;
                    ++point_qty;
                }
                else
                {
                    m_man_to_ip_accordance[i] = -1;
                }
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Both paths run ReleaseNative, which calls Release.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean a)
        {
            if (a)
            {
                this.DisposeManaged();
            }
            else
            {
                this.ReleaseNative();
            }
        }

        ~StreetRoute()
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
