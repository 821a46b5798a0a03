using System;
using System.Collections.Generic;

namespace MapEngine
{
    public partial class StreetRoute
    {
        /// <summary>
        /// Keeps the routing session; the executer, connection generator, explicator and path
        /// containers are the routing engine's, which comes with its database.
        /// </summary>
        private unsafe void Init(CRoutingSession* rte_session)
        {
            m_rte_session = rte_session;
            m_path_bnd_box.Invalidate();
            m_is_initialized = rte_session != null;
        }

        private unsafe void Release()
        {
            Module1.delete(m_man_to_ip_accordance);
            m_man_to_ip_accordance = null;
            m_is_initialized = false;
        }

        /// <summary>
        /// Joins the points to the road network; without a routing engine no point can be joined.
        /// </summary>
        private ERoutingCalcResult Connect(List<MPoint> segment)
        {
            List<List<MPoint>> route = new List<List<MPoint>>();
            route.Add(segment);
            return Connect(route);
        }

        private ERoutingCalcResult Connect(List<List<MPoint>> route)
        {
            m_failed_connections_qty = 0;
            foreach (List<MPoint> segment in route)
            {
                foreach (MPoint point in segment)
                {
                    if (!m_is_initialized)
                    {
                        m_failed_connections_qty++;
                        m_failed_connection = point;
                    }
                }
            }
            return m_failed_connections_qty > 0 ? ERoutingCalcResult.ERCR_CONNECTION_FAIL : ERoutingCalcResult.ERCR_OK;
        }

        private ERoutingCalcResult CalculateRouteInner(EStreetRouteMode routing_mode)
        {
            return m_is_initialized ? ERoutingCalcResult.ERCR_NO_PATH_FOUND : ERoutingCalcResult.ERCR_RTE_METHOD_NOT_SUPPORTED;
        }
    }
}
