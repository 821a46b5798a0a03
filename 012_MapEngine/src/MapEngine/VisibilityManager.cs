/*
 * Controls what the map shows at three levels: categories and subcategories of a given map, whole
 * layers, and drawn object types by mnemonic id. Category calls first turn a map id into a layer
 * index through the map session. uint.MaxValue from that lookup means no such map, and the call
 * returns false. Layer calls go straight to the data provider. Object-type calls convert
 * MapSkinObjectType to the DXDrawer enum and act on the global drawer. The data provider can be
 * replaced later; the map session is fixed at construction.
 */
using System;
using System.Runtime.InteropServices;

namespace MapEngine
{
    public class VisibilityManager
    {
        unsafe CMapSession* m_map_ses;
        /// <summary>
        /// Replaceable through ResetMapsDataProvider; every category and layer call uses whichever
        /// provider is current.
        /// </summary>
        unsafe VectorMapsDataProvider* m_maps_data_prv;

        public unsafe VisibilityManager(CMapSession* map_ses, VectorMapsDataProvider* maps_data_prv)
        {
            m_map_ses = map_ses;
            m_maps_data_prv = maps_data_prv;
        }

        public unsafe void ResetMapsDataProvider(VectorMapsDataProvider* maps_data_prv)
        {
            m_maps_data_prv = maps_data_prv;
        }

        #region Managing of Categories and Subcategories

        /// <summary>
        /// An unknown map id returns false, the same as a hidden category, so callers cannot tell
        /// the two apart here.
        /// </summary>
        public unsafe Boolean IsCatVisible( UInt32 map_id, UInt32 catOrd )
        {
            uint map_layer_index = Module1.GetMapLayerIndex(m_map_ses, map_id);
            if (map_layer_index != uint.MaxValue)
            {
                return Module1.IsCategoryVisible(m_maps_data_prv, map_layer_index, catOrd);
            }
            return false;
        }


        public unsafe Boolean IsSubcatVisible( UInt32 map_id, UInt32 catOrd, UInt32 subcatOrd )
        {
            uint map_layer_index = Module1.GetMapLayerIndex(m_map_ses, map_id);
            if (map_layer_index != uint.MaxValue)
            {
                return Module1.IsSubcategoryVisible(m_maps_data_prv, map_layer_index, catOrd, subcatOrd);
            }
            return false;
        }


        /// <summary>
        /// The return value only reports whether the map id resolved to a layer, not whether the
        /// visibility changed.
        /// </summary>
        public unsafe Boolean SetCatVisibility( UInt32 map_id, UInt32 catOrd, [MarshalAs(UnmanagedType.U1)]Boolean isVisible )
        {
            uint map_layer_index = Module1.GetMapLayerIndex( m_map_ses, map_id );
            if ( map_layer_index != uint.MaxValue )
            {
                Module1.SetCategoryVisibility(m_maps_data_prv, map_layer_index, catOrd, isVisible);
                return true;
            }
            return false;
        }


        public unsafe Boolean SetSubcatVisibility(UInt32 map_id, UInt32 catOrd, UInt32 subcatOrd, [MarshalAs(UnmanagedType.U1)]Boolean isVisible)
        {
            uint map_layer_index = Module1.GetMapLayerIndex(m_map_ses, map_id);
            if (map_layer_index != uint.MaxValue)
            {
                Module1.SetSubcategoryVisibility(m_maps_data_prv, map_layer_index, catOrd, subcatOrd, isVisible);
                return true;
            }
            return false;
        }
 
        /// <summary>
        /// Takes a layer number as is; unlike the category calls, no map id is resolved through the
        /// session.
        /// </summary>
        public unsafe Boolean IsLayerVisible( UInt32 layerNo )
        {
	        return Module1.IsLayerVisible(m_maps_data_prv, layerNo);
        }
        public unsafe void SetLayerVisibility( UInt32 layerNo, [MarshalAs(UnmanagedType.U1)]Boolean isVisible)
        {
	        Module1.SetLayerVisibility(m_maps_data_prv, layerNo, isVisible);
        }

        #endregion

        #region Managing of map objects by their types and mnemonic ids

        /// <summary>
        /// Object types outside the six mapped ones are ignored without any call to the drawer.
        /// </summary>
        public unsafe void SetMapObjectsVisibility(
                                MapSkinObjectType obj_type,
                                Int32 mnemonic_id, 
                                [MarshalAs(UnmanagedType.U1)]Boolean is_visible
                                )
        {
            DXDrawer.MapObjectType map_obj_type;

            switch(obj_type)
            {
                case MapSkinObjectType.Line:
                    map_obj_type = DXDrawer.MapObjectType.ELine;
                    break;

                case MapSkinObjectType.Area:
                    map_obj_type = DXDrawer.MapObjectType.EArea;
                    break;

                case MapSkinObjectType.Point:
                    map_obj_type = DXDrawer.MapObjectType.EPoint;
                    break;

                case MapSkinObjectType.Label:
                    map_obj_type = DXDrawer.MapObjectType.ELabel;
                    break;

                case MapSkinObjectType.POI:
                    map_obj_type = DXDrawer.MapObjectType.EPOI;
                    break;

                case MapSkinObjectType.Shield:
                    map_obj_type = DXDrawer.MapObjectType.EShield;
                    break;

                default:
                    return;
            }

            Module1.SetMapObjectsVisibility( Module1.GetDXDrawer(), map_obj_type, mnemonic_id, is_visible);
        }

        /// <summary>
        /// Unmapped object types report true, so they count as visible.
        /// </summary>
        public unsafe Boolean IsMapObjectVisible(
                                MapSkinObjectType obj_type, 
                                Int32 mnemonic_id
                                )
        {
            DXDrawer.MapObjectType map_obj_type;

            switch(obj_type)
            {
                case MapSkinObjectType.Line:
                    map_obj_type = DXDrawer.MapObjectType.ELine;
                    break;

                case MapSkinObjectType.Area:
                    map_obj_type = DXDrawer.MapObjectType.EArea;
                    break;

                case MapSkinObjectType.Point:
                    map_obj_type = DXDrawer.MapObjectType.EPoint;
                    break;

                case MapSkinObjectType.Label:
                    map_obj_type = DXDrawer.MapObjectType.ELabel;
                    break;

                case MapSkinObjectType.POI:
                    map_obj_type = DXDrawer.MapObjectType.EPOI;
                    break;

                case MapSkinObjectType.Shield:
                    map_obj_type = DXDrawer.MapObjectType.EShield;
                    break;

                default:
                    return true;
            }

            return Module1.IsMapObjectVisible( Module1.GetDXDrawer(), map_obj_type, mnemonic_id);
        }

       
        /// <summary>
        /// Acts on the global drawer only; the data provider's category and layer settings are not
        /// passed in.
        /// </summary>
        public unsafe void MakeAllMapObjectsVisible()
        {
            Module1.MakeAllMapObjectsVisible(Module1.GetDXDrawer());
        }

        #endregion
    }
}
