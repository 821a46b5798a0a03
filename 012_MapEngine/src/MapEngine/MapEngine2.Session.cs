using System;
using System.Collections.Generic;
using System.IO;

namespace MapEngine
{
	public partial class MapEngine2
	{
		/// <summary>
		/// Opens the engine on the data folder (MapSession.xml and the other session files live
		/// there, the path ends with a backslash): the map workspace and its sessions, the vector,
		/// topographic and tiles providers, the user-data display list, the display options, the
		/// visibility switches and the coordinate transforms. Routing is set up only where its
		/// database is present.
		/// </summary>
		public unsafe MapEngine2(string data_folder)
		{
			dataFolder = data_folder;
			m_map_workspace = MapEngineWrapper.MCreateMapWorkspace();
			m_vector_maps_prv_session = CreateMapSession();
			m_search_session = CreateMapSession();
			m_inspection_session = CreateMapSession();
			m_map_objects_session = CreateMapSession();
			m_topo_maps_prv_session = CreateMapSession();
			m_vector_maps_provider = Module1.CreateVectorMapsDataProvider();
			m_tiles_manager = MapEngineWrapper.CreateTilesManager();
			InitRouting();
			m_rte_session = Module1.GetRoutingSession(m_search_session);
			m_draw_res_hlp = new DrawResHelper();
			m_map_view_container = new List<MapView2>();
			m_user_display_data = new UserDataDisplayContainer();
			m_map_display_options = new MapDisplayOptions();
			m_user_display_options = new UserDisplayOptions(m_user_display_data.GetNativeObject());
			m_visibility_man = new VisibilityManager(m_vector_maps_prv_session, m_vector_maps_provider);
			coordinateTransformFactory = new CoordinateTransformFactory();
			m_activeMapMode = MapMode.Normal;
			m_current_map_skin = MapInfoAccess.MapSkinType.Day;
			MeasureSystem.MeasureSystemChanged += OnMeasureSystemChanged;
		}

		/// <summary>
		/// Opens the active maps in the sessions (in list order, a map's position is its id), sets
		/// the raster source to the active web service, applies the saved POI and layer
		/// visibility and tells the views.
		/// </summary>
		public unsafe void ApplyMaps(MapsContainer maps)
		{
			if (MapClosing != null)
				MapClosing(this, EventArgs.Empty);
			List<string> paths = new List<string>();
			string raster_provider = null;
			for (int i = 0; i < maps.Size; i++)
			{
				MapInfo map = maps.At(i);
				if (!map.active)
					continue;
				if (map.map_type == MapType.Raster && map.IsWebService())
					raster_provider = map.map_path;
				else
					paths.Add(map.map_path);
			}
			MapEngineWrapper.MSetSessionMaps(m_vector_maps_prv_session, paths);
			MapEngineWrapper.MSetSessionMaps(m_search_session, paths);
			MapEngineWrapper.MSetSessionMaps(m_inspection_session, paths);
			MapEngineWrapper.MSetSessionMaps(m_map_objects_session, paths);
			MapEngineWrapper.TilesMgrSetRasterProvider(m_tiles_manager, raster_provider);
			m_activeMapMode = (raster_provider != null && paths.Count == 0) ? MapMode.Raster : MapMode.Normal;
			SetPOIVisibility(maps);
			SetLayersVisibility(maps);
			ActivateMapSkinForCurrentMaps(maps);
			ClearTilesCache(false);
			if (m_maps_info_man != null)
				m_maps_info_man.RaiseUpdated();
			if (MapDataChanged != null)
				MapDataChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Makes the skin of the active maps' product current for the chosen day or night mode;
		/// the skin file sits beside the map.
		/// </summary>
		protected void ActivateMapSkinForCurrentMaps(MapsContainer maps)
		{
			for (int i = 0; i < maps.Size; i++)
			{
				MapInfo map = maps.At(i);
				if (!map.active || map.Product == "")
					continue;
				string skin = (m_current_map_skin == MapInfoAccess.MapSkinType.Day) ? map.SkinDay : map.SkinNight;
				if (skin != "" && File.Exists(Path.Combine(Path.GetDirectoryName(map.map_path), skin)))
				{
					m_active_skin_file = Path.Combine(Path.GetDirectoryName(map.map_path), skin);
					break;
				}
			}
			RedrawAllMaps();
		}

		protected string m_active_skin_file;

		/// <summary>The skin file in use (null: the built-in one).</summary>
		public string ActiveSkinFile
		{
			get { return m_active_skin_file; }
		}

		/// <summary>
		/// The camera heights of the views, which are kept over an elevation exaggeration change.
		/// </summary>
		protected unsafe List<double> StoreMapViewElevations()
		{
			List<double> elevations = new List<double>();
			for (int i = 0; i < m_map_view_container.Count; i++)
				elevations.Add(m_map_view_container[i].CameraElevation);
			return elevations;
		}

		protected void RestoreMapViewElevations(List<double> elevations)
		{
			for (int i = 0; i < m_map_view_container.Count && i < elevations.Count; i++)
				m_map_view_container[i].CameraElevation = elevations[i];
		}

		/// <summary>
		/// True when RMP packages are made from the raster source alone (an active raster
		/// provider), so the area is picked in raster mode.
		/// </summary>
		public bool RasterDataProviderUseOnlyRasterModeForRMP()
		{
			return RasterDataProviderIsActive();
		}

		/// <summary>
		/// Saves the options and closes the display list, the sessions and the providers.
		/// </summary>
		protected unsafe void DestroySession()
		{
			MeasureSystem.MeasureSystemChanged -= OnMeasureSystemChanged;
			if (m_addr_searcher != null)
				m_addr_searcher.Dispose();
			m_addr_searcher = null;
			if (m_user_display_options != null)
				m_user_display_options.Dispose();
			m_user_display_options = null;
			if (m_map_display_options != null)
				m_map_display_options.Dispose();
			m_map_display_options = null;
			if (m_user_display_data != null)
				m_user_display_data.Dispose();
			m_user_display_data = null;
			MapEngineWrapper.MDestroyMapSession(m_vector_maps_prv_session);
			MapEngineWrapper.MDestroyMapSession(m_search_session);
			MapEngineWrapper.MDestroyMapSession(m_inspection_session);
			MapEngineWrapper.MDestroyMapSession(m_map_objects_session);
			MapEngineWrapper.MDestroyMapSession(m_topo_maps_prv_session);
			m_vector_maps_prv_session = m_search_session = m_inspection_session = m_map_objects_session = m_topo_maps_prv_session = null;
			Module1.delete(m_tiles_manager);
			m_tiles_manager = null;
			Module1.delete(m_vector_maps_provider);
			m_vector_maps_provider = null;
			Module1.delete(m_map_workspace);
			m_map_workspace = null;
		}
	}
}
