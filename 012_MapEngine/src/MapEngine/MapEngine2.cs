/*
 * Acts as the managed facade over a native map engine. It holds pointers to sessions, data
 * providers and the tiles manager, and passes them into MapEngineWrapper calls. Display settings
 * such as elevation exaggeration, the color map and the measure system change native state, then
 * clear the tile cache and redraw every registered view through ReinitAllViews.
 * CreateMapsInfoManager lazily builds one shared info manager over the search session.
 * SetPOIVisibility and SetLayersVisibility use it while walking the active maps, numbering regions
 * with a running index that is the key for both the info manager and the visibility manager.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
    
namespace MapEngine
{
	public partial class MapEngine2 : IDisposable
	{
		/// <summary>
		/// IsRoutingAvailable, CreateStreetRoute and GetMapObjectTypeName test their pointers
		/// against zero before use; elsewhere these pointers are passed straight into wrapper calls
		/// or returned to callers.
		/// </summary>
		protected unsafe CMapSession* m_vector_maps_prv_session;
		protected unsafe CMapWorkspace* m_map_workspace;
		protected unsafe SMemoryResources* m_mem_resources;
		protected unsafe CMapSession* m_search_session;
		protected unsafe CMapSession* m_inspection_session;
		protected unsafe CMapSession* m_map_objects_session;
		protected unsafe CMapSession* m_topo_maps_prv_session;
		protected unsafe CRoutingSession* m_rte_session;
		protected unsafe CDrawMnemLoader* m_mnem_loader;
		/// <summary>
		/// Created on first call to CreateMapsInfoManager and reused by the address searcher and
		/// the POI and layer visibility methods.
		/// </summary>
		protected MapsInfoManager m_maps_info_man;
		protected unsafe VectorMapsDataProvider* m_vector_maps_provider;
		protected unsafe TopoDataProvider* m_topo_provider;
		protected unsafe TilesManager* m_tiles_manager;
		protected UserDataDisplayContainer m_user_display_data;
		protected ManagedAddressSearcher m_addr_searcher;
		protected MapDisplayOptions m_map_display_options;
		protected UserDisplayOptions m_user_display_options;
		/// <summary>
		/// Views redrawn by RedrawAllMaps and ReinitAllViews, in list order.
		/// </summary>
		protected List<MapView2> m_map_view_container;
		protected CoordinateTransformFactory coordinateTransformFactory;
		protected VisibilityManager m_visibility_man;
		protected DrawResHelper m_draw_res_hlp;
		protected MapMode m_activeMapMode;
		protected MapInfoAccess.MapSkinType m_current_map_skin;
		protected static string dataFolder;

		/// <summary>
		/// Returns false without clearing anything when there is no tiles manager. With reinitViews
		/// set, every view is then redrawn so it does not keep showing tiles from the cleared
		/// cache.
		/// </summary>
		public unsafe bool ClearTilesCache(bool reinitViews)
		{
			TilesManager* tiles_manager = m_tiles_manager;
			if(tiles_manager == null)
				return false;
			MapEngineWrapper.TilesMgrClearCache(tiles_manager);
			if(reinitViews)
				ReinitAllViews();
			return true;
		}

		/// <summary>
		/// Unlike ReinitAllViews, this leaves each view's multithreaded-loading option as it is.
		/// </summary>
		public void RedrawAllMaps()
		{
			for(int i = 0; i < m_map_view_container.Count; i++)
				m_map_view_container[i].DrawMap(true);
		}

		public event EventHandler MapDataChanged;

		public event EventHandler MapClosing;

		public event EventHandler DeviceCreated;

		/// <summary>
		/// Builds a new managed string from the native character pointer returned for the mnemonic
		/// number.
		/// </summary>
		public unsafe string GetIconName(int mnemonic_number)
		{
			return new string(MapEngineWrapper.GetIconName(mnemonic_number));
		}

		/// <summary>
		/// Translates the skin object type into the loader's mnemonic category, for example POI to
		/// the category mnemonic. Returns null when no loader exists or the type has no mapping.
		/// </summary>
		public unsafe string GetMapObjectTypeName(MapSkinObjectType obj_type, int mnemonic_ID)
		{
			if((IntPtr)m_mnem_loader == IntPtr.Zero) return null;
			DrawMnemonicsTypeEnum curr_obj_type;
			switch(obj_type)
			{
				case MapSkinObjectType.Line:
					curr_obj_type = DrawMnemonicsTypeEnum.E_LINE_MNEMONIC;
					break;
				case MapSkinObjectType.Area:
					curr_obj_type = DrawMnemonicsTypeEnum.E_AREA_MNEMONIC;
					break;
				case MapSkinObjectType.Point:
					curr_obj_type = DrawMnemonicsTypeEnum.E_POINT_MNEMONIC;
					break;
				case MapSkinObjectType.POI:
					curr_obj_type = DrawMnemonicsTypeEnum.E_CATEGORY_MNEMONIC;
					break;
				case MapSkinObjectType.Shield:
					curr_obj_type = DrawMnemonicsTypeEnum.E_SHIELD_MNEMONIC;
					break;
				default:
					return null;
			}
			return m_draw_res_hlp.GetMapObjectTypeName(curr_obj_type, mnemonic_ID);
		}

		/// <summary>
		/// Lazily creates one searcher over the search session and the shared info manager; later
		/// calls return the same instance.
		/// </summary>
		public unsafe MapEngine.ManagedAddressSearcher CreateAddressSearcher()
		{
			if(m_addr_searcher == null)
				m_addr_searcher = new ManagedAddressSearcher(m_search_session, CreateMapsInfoManager());
			
			return m_addr_searcher;
		}

		/// <summary>
		/// Same lazy pattern: the first call creates the manager over the search session, and later
		/// calls reuse it.
		/// </summary>
		public unsafe MapEngine.MapsInfoManager CreateMapsInfoManager()
		{
			if(m_maps_info_man == null)
				m_maps_info_man = new MapsInfoManager(m_search_session);
			return m_maps_info_man;
		}

		/// <summary>
		/// Reports NoError, after calling PretendRelease, when a Direct3D device can be obtained;
		/// otherwise converts the wrapper's last device error code to DeviceError.
		/// </summary>
		public static unsafe DeviceError CheckDeviceCreation()
		{
			if(MapEngineWrapper.GetD3DDevice() != null)
			{
				MapEngineWrapper.PretendRelease();
				return DeviceError.NoError;
			}
			return (DeviceError)MapEngineWrapper.GetDevLastErrorCB();
		}

		public unsafe bool IsRoutingAvailable 
		{ 
			get { return (IntPtr)m_rte_session == IntPtr.Zero ? false : true; } 
		}

		public static string DataFolder 
		{ 
			get { return dataFolder; } 
		}

		public bool IsTopoAvailable
		{
			get
			{
				return MapEngineWrapper.HasTopoAccess();
			}
		}

		public bool IsTopoFromDetailedMap
		{
			get
			{
				return MapEngineWrapper.IsTopoFromDetailedMap();
			}
		}

		/// <summary>
		/// Returns null when there is no routing session, the same condition under which
		/// IsRoutingAvailable is false.
		/// </summary>
		public unsafe StreetRoute CreateStreetRoute()
		{
			if((IntPtr)m_rte_session != IntPtr.Zero)
				return new StreetRoute(m_rte_session);
			return null;
		}

		public UserDataDisplayContainer GetUserDataDisplayContainer()
		{
			return m_user_display_data;
		}

		public unsafe TilesManager* GetTilesManager()
		{
			return m_tiles_manager;
		}
		// Advanced options for map display -------------------------------
		public MapDisplayOptions mapDisplayOptions 
		{ 
			get	{ return m_map_display_options; } 
		}
		
		public UserDisplayOptions userDisplayOptions 
		{ 
			get	{ return m_user_display_options; } 
		}

		//-- Misc functions -------------------------------------- ------------------
		public MapMode ActiveMapMode
		{
			get	{ return m_activeMapMode; }
			// Every assignment, even of the current value, redraws all views.
			set
			{
				m_activeMapMode = value;
				ReinitAllViews();
			}
		}

		public unsafe bool RasterDataProviderIsActive()
		{
			return MapEngineWrapper.GetRstDataProviderCB() != null ? true : false;
		}

		/// <summary>
		/// Returns 0 when no raster provider is active; otherwise it returns the fixed value below.
		/// </summary>
		public unsafe int RasterDataProviderImageSize()
		{
			if(!RasterDataProviderIsActive()) return 0;
			MapEngineWrapper.GetRstDataProviderCB();
			return 20000;
		}

		public List<MapView2> MapViewContainer
		{
			get	{ return m_map_view_container; }
		}

		public VisibilityManager VisMgr
		{
			get { return m_visibility_man; }
		}

		public void CreatePrintImage(PrintPageEventArgs rect, string project_name, string copyright)
		{
		}

		// Work with inspection session {{ -------------------------------------------
		public unsafe CMapSession* GetInspectionSession()
		{
			return m_inspection_session;
		}
		// }} ------------------------------------------
		public unsafe CMapSession* CreateMapSession()
		{
			// Each call creates a new session on the shared workspace under the
			// one-session-per-thread policy and returns its raw pointer.
			return MapEngineWrapper.MCreateMapSession(m_map_workspace, CMapWorkspace.E_MULTITHREAD_POLICY.ONE_MAP_SESSION_PER_THREAD);
		}

		/// <summary>
		/// Captures the views' elevations before the exaggeration changes and restores them
		/// afterwards. Cached tiles are then dropped and the views redrawn, because existing tiles
		/// were built with the old exaggeration.
		/// </summary>
		public void SetElevationExaggeration(double new_exxaggeration)
		{
			List<double> xagg = StoreMapViewElevations();
			MapEngineWrapper.TopoSetExaggeration(new_exxaggeration);
			RestoreMapViewElevations(xagg);
			ClearTilesCache(true);
		}

		public double GetElevationExaggeration()
		{
			return MapEngineWrapper.GetElevationAxis();
		}

		/// <summary>
		/// Cached tiles were rendered with the previous color map setting, so the cache is cleared
		/// and the views redrawn.
		/// </summary>
		public void SetColorMap(bool value)
		{
			MapEngineWrapper.TopoSetColorMap(value);
			ClearTilesCache(true);
		}

		public bool GetColorMap()
		{
			return MapEngineWrapper.TopoGetColorMap();
		}

		//*** Set skin ***********************************************************
		public void SetMapSkin(MapInfoAccess.MapSkinType skin, MapsContainer maps)
		{
			m_current_map_skin = skin;
			if(maps != null)
				ActivateMapSkinForCurrentMaps(maps); 
		}

		/// <summary>
		/// The postal-system flag is true only for metric and nautical-metric. The POI database
		/// gets a matching unit system, with any other enum value falling back to nautical km. For
		/// example, US gives flag false and US_MT. The tile cache is then cleared so labels are
		/// redrawn in the new units.
		/// </summary>
		private unsafe void OnMeasureSystemChanged(object sender, EventArgs e)
		{
			bool flag = MeasureSystem.CurrentMeasureSystem == MeasureEnum.NAUTICAL_MT || 
				MeasureSystem.CurrentMeasureSystem == MeasureEnum.METRIC;
			MapEngineWrapper.VectPSetPostalSyst(m_vector_maps_provider, flag);

			switch(MeasureSystem.CurrentMeasureSystem)
			{
				case MeasureEnum.METRIC:
					MapEngineWrapper.POIDBSetMeasSyst(MeasureSyst.MEASURE_SYST.METRIC_MT);
					break;
				case MeasureEnum.US:
					MapEngineWrapper.POIDBSetMeasSyst(MeasureSyst.MEASURE_SYST.US_MT);
					break;
				case MeasureEnum.NAUTICAL_MT:
					MapEngineWrapper.POIDBSetMeasSyst(MeasureSyst.MEASURE_SYST.NAUTICAL_MT);
					break;
				case MeasureEnum.NAUTICAL_US:
					MapEngineWrapper.POIDBSetMeasSyst(MeasureSyst.MEASURE_SYST.NAUTICAL_US);
					break;
				default:
					MapEngineWrapper.POIDBSetMeasSyst(MeasureSyst.MEASURE_SYST.NAUTICAL_KM);
					break;
			}
			ClearTilesCache(true);
		}

		//************************************************************
		// Method name: ReinitAllViews
		// Description: Re-create all map views
		// Parameters: none
		// Return value: no
		//************************************************************
		protected void ReinitAllViews()
		{
			for(int i = 0; i < m_map_view_container.Count; i++)
			{
				MapView2 view = m_map_view_container[i];
				bool old_thread_state = view.Options.MultithreadedLoading;
				view.Options.MultithreadedLoading = false;
				view.DrawMap(true);
				view.Options.MultithreadedLoading = old_thread_state;
			}
		}

		/// <summary>
		/// Reads shaders.xml from the application folder. Each "configuration" element names vertex
		/// ("vs") and pixel ("ps") shader files relative to that folder. The paths are converted to
		/// ANSI strings for the native CreateShaderSet call. Without a device, no shader sets are
		/// created.
		/// </summary>
		protected unsafe void InitShaders()
		{
			XmlDocument document = new XmlDocument();
			// With no resolver, the XML loader does not fetch external resources referenced by the
			// document.
			document.XmlResolver = null;
			document.Load(Application.StartupPath + "\\shaders.xml");
			XmlNodeList list = document.DocumentElement.SelectNodes("configuration");
			IDirect3DDevice9* device = MapEngineWrapper.GetD3DDevice();
			if(device != null)
			{
				for(int i = 0; i < list.Count; i++)
				{
					// GetNamedItem returns null for a missing attribute, so a configuration
					// lacking "vs" or "ps" throws here.
					string vs_file = Application.StartupPath + "\\" + list[i].Attributes.GetNamedItem("vs").Value;
					IntPtr ps_ptr = Marshal.StringToHGlobalAnsi(Application.StartupPath + "\\" + list[i].Attributes.GetNamedItem("ps").Value);
					IntPtr vs_ptr = Marshal.StringToHGlobalAnsi(vs_file);
					// The native call takes the vertex path first and the pixel path second,
					// although the pixel string is built first.
					MapEngineWrapper.CreateShaderSet((sbyte*)vs_ptr.ToPointer(), (sbyte*)ps_ptr.ToPointer(), device);
				}
			}
		}
		//**************************************************
		// These func init. libraries for routing algorithm:
		// database map, algo lib itself, algo lib types, ets.
		// lib connection
		//**************************************************
		protected void InitRouting()
		{

			// Runs the four routing initialisers in this fixed order.
			MapEngineWrapper.InitRoutingDB();
			MapEngineWrapper.InitConnection();
			MapEngineWrapper.InitExplication();
			MapEngineWrapper.InitRoutingAlgorithm();
		}

		/// <summary>
		/// Matches the current UI culture name exactly. Any unlisted culture, such as en-GB or
		/// de-AT, falls back to US English. Norwegian is recognised only by the neutral name "no",
		/// so nb-NO also falls back to US English.
		/// </summary>
		protected E_MAP_LANGUAGE GetLanguageForCosmos()
		{
			string lang_name = Thread.CurrentThread.CurrentUICulture.Name;
			if(lang_name == "en-US") return E_MAP_LANGUAGE.MAP_LANG_ENGLISH_US;
			if(lang_name == "da-DK") return E_MAP_LANGUAGE.MAP_LANG_DANISH;
			if(lang_name == "de-DE") return E_MAP_LANGUAGE.MAP_LANG_GERMAN;
			if(lang_name == "es-ES") return E_MAP_LANGUAGE.MAP_LANG_SPANISH;
			if(lang_name == "fi-FI") return E_MAP_LANGUAGE.MAP_LANG_FINNISH;
			if(lang_name == "fr-FR") return E_MAP_LANGUAGE.MAP_LANG_FRENCH;
			if(lang_name == "it-IT") return E_MAP_LANGUAGE.MAP_LANG_ITALIAN;
			if(lang_name == "nl-NL") return E_MAP_LANGUAGE.MAP_LANG_DUTCH;
			if(lang_name == "no")    return E_MAP_LANGUAGE.MAP_LANG_NORWEGIAN;
			if(lang_name == "pt-PT") return E_MAP_LANGUAGE.MAP_LANG_PORTUGUESE;
			if(lang_name == "sv-SE") return E_MAP_LANGUAGE.MAP_LANG_SWEDISH;
			return E_MAP_LANGUAGE.MAP_LANG_ENGLISH_US;
		}

		/// <summary>
		/// Walks active maps in container order. loc_regs_total is the global region index shared
		/// with the info and visibility managers, and inactive maps are not counted. For example,
		/// with an active non-POI map of 2 regions followed by a Base map of 1 region, the Base
		/// region gets index 2. For each region, saved visibility data that still matches the
		/// session is pushed to the visibility manager; otherwise the data is rebuilt from the
		/// session.
		/// </summary>
		protected void SetPOIVisibility(MapsContainer maps)
		{
			MapsInfoManager maps_info = CreateMapsInfoManager();
			int loc_regs_total = 0;
			unsafe
			{
				
				for(int map_num = 0; map_num < maps.Size; map_num++)
				{
					MapInfo map = maps.At(map_num);
					if(map.active == false)
						continue;
					MapType mt = map.map_type;
					// POI data is present only in these map types, so skip map if type differs
					if(mt != MapType.Base && mt != MapType.Detailed && mt != MapType.POI)
					{
						// Non-POI maps still occupy indices, so all of their regions are skipped
						// in one step.
						loc_regs_total += map.regions_qty;
						continue;
					}
					for(int i = 0; i < map.regions_qty; i++)
					{
						// The same saved category list is checked and applied once per region,
						// each time under that region's own index.
						if(map.POIVisData != null && IsPOIVisibiltyDataCompatible(map, loc_regs_total))
						{
							for(int j = 0; j < map.POIVisData.Count; j++)
							{
								POICat curr_cat = map.POIVisData[j];
								m_visibility_man.SetCatVisibility((uint)loc_regs_total, (uint)curr_cat.catOrd, curr_cat.isVisible);	
								if(curr_cat.subcats != null)
								{
									for(int k = 0; k < curr_cat.subcats.Count; k++)
									{
										POISubcat curr_subcat = curr_cat.subcats[k];
										m_visibility_man.SetSubcatVisibility((uint)loc_regs_total, (uint)curr_cat.catOrd,
											(uint)curr_subcat.subcatOrd, curr_subcat.isVisible);
										curr_subcat.name = maps_info
											.GetPOIInfoForMap((uint)loc_regs_total)
											.GetPOISubcatName((uint)curr_cat.catOrd, (uint)curr_subcat.subcatOrd);
									}
								}
                                // Category and subcategory names are refreshed from the session
                                // even when the saved data is reused.
                                curr_cat.name = maps_info.GetPOIInfoForMap((uint)loc_regs_total).GetPOICatName((uint)curr_cat.catOrd);
							}

						}
						else
						{
							// correct POI map data is missing, load it from session
							ManPoiInMapInfo poi_inf = maps_info.GetPOIInfoForMap((uint)loc_regs_total);
							// Rebuilds only when the session reports categories; otherwise the
							// map's existing POI data is left as it is. Visibility flags come from
							// the visibility manager's current state.
							if(poi_inf != null && poi_inf.POICatsQty > 0)
							{
								map.POIVisData = new List<POICat>();
								for(uint j = 0; j < poi_inf.POICatsQty; j++)
								{
									POICat curr_cat = new POICat();
									curr_cat.catOrd = (int)j;
									curr_cat.name = poi_inf.GetPOICatName(j);	
									curr_cat.isVisible = m_visibility_man.IsCatVisible((uint)loc_regs_total, j); 
									curr_cat.subcats = null;
									uint subcats_qty = poi_inf.GetSubcatsQty(j);
									if(subcats_qty > 0)
									{
										for(uint k = 0; k < subcats_qty; k++)
										{
											string curr_name =  poi_inf.GetPOISubcatName(j, k);
											// Subcategory names containing "nosub", in any case,
											// are left out. IsPOIVisibiltyDataCompatible discounts
											// the same names, so rebuilt lists pass its count
											// check.
											if(curr_name.ToLower().Contains("nosub"))
											{
												continue;
											}
											POISubcat new_subcat = new POISubcat();
											new_subcat.subcatOrd = (int)k;
											new_subcat.name = curr_name;
											new_subcat.isVisible = m_visibility_man.
												IsSubcatVisible((uint)loc_regs_total, j, k);
											
											// A category whose subcategories were all skipped
											// keeps a null list.
											if(curr_cat.subcats == null)
												curr_cat.subcats = new List<POISubcat>();
											curr_cat.subcats.Add(new_subcat);
										}
									}
									map.POIVisData.Add(curr_cat);
								}
							}
						}

						// Advances the global index once per region of a POI-bearing map.
						loc_regs_total++;
					}

					// Sorting happens once per map, after all its regions have been processed.
					map.SortPOIVisData();
				}
			}
		}

		/// <summary>
		/// Null saved data is compatible only when the session has no categories for this index.
		/// Non-null data is compatible when its category count equals the session's, and each
		/// entry's subcategory count equals the session count minus "nosub" names. Session counts
		/// are looked up by each entry's catOrd, not by its position. For example, a session
		/// category with 3 subcategories, one named "NoSub", needs exactly 2 saved subcategories.
		/// Saved data against a session with no categories is incompatible.
		/// </summary>
		protected bool IsPOIVisibiltyDataCompatible(MapInfo map, int mapID)
		{
			ManPoiInMapInfo curr_info = CreateMapsInfoManager().GetPOIInfoForMap((uint)mapID);
			if(map.POIVisData == null)
				return curr_info == null || curr_info.POICatsQty == 0;
			if(curr_info != null && curr_info.POICatsQty > 0)
			{
				if(map.POIVisData.Count != curr_info.POICatsQty)
					return false;
				for(uint i = 0; i < curr_info.POICatsQty; i++)
				{
					int subcats_qty = (int)curr_info.GetSubcatsQty((uint)map.POIVisData[(int)i].catOrd);
                    // The subcategory count is re-queried on every pass of this loop.
                    for (uint k = 0; k < curr_info.GetSubcatsQty((uint)map.POIVisData[(int)i].catOrd); k++)
                    {
                        if (curr_info.GetPOISubcatName((uint)map.POIVisData[(int)i].catOrd, k).ToLower().Contains("nosub"))
                        {
                            subcats_qty--;
                        }
                    }
					if(map.POIVisData[(int)i].subcats == null)
					{
						if(subcats_qty > 0)
							return false;
					}
					else
					{
						if(map.POIVisData[(int)i].subcats.Count != subcats_qty)
							return false;
					}
				}
				return true;
			}
			return false;
		}

		//************************************************************************
		// Method name: SetLayersVisibility
		// Description:
		//	Check maps, init layers visibility map 
		//************************************************************************
		protected void SetLayersVisibility(MapsContainer maps)
		{
			MapsInfoManager maps_info = CreateMapsInfoManager();
			unsafe
			{
				int loc_regs_total = 0;
				for(int map_num = 0; map_num < maps.Size; map_num++)
				{
					MapInfo map = maps.At(map_num);
					if(map.active == false)
						continue;
					MapType mt = map.map_type;
					if(mt != MapType.Base && mt != MapType.Detailed && mt != MapType.POI)
					{
						loc_regs_total += map.regions_qty;
						continue;
					}
					if(map.layer_vis_data == null)
					{
						// when more than one region in map, all layers are equal in all regions, so we can fill layer data for one region only
						// then skip to the next map
						uint layers_qty = maps_info.GetLayersQtyInMap((uint)loc_regs_total);
						map.layer_vis_data = new List<Layer>((int)layers_qty);
						for(uint j = 0; j < layers_qty; j++)
						{
							uint abs_lay_no = maps_info.GetAbsLayNoInMap((uint)loc_regs_total, j);
							Layer curr_layer = new Layer();
							curr_layer.name = maps_info.GetLayerNameInMap((uint)loc_regs_total, j);
							curr_layer.layer_id = (int)j;
							curr_layer.isVisible = m_visibility_man.IsLayerVisible(abs_lay_no);
							map.layer_vis_data.Add(curr_layer);
						}
						// Only the first region was read, so the index skips past all of this
						// map's regions at once.
						loc_regs_total += map.regions_qty;
					}
					else
					{
						for(int i = 0; i < map.regions_qty; i++)
						{
							// On a count mismatch the region is skipped, and its saved data is
							// neither applied nor changed.
							if(map.layer_vis_data.Count == (int)maps_info.GetLayersQtyInMap((uint)loc_regs_total))
							{
								for(int j = 0; j < map.layer_vis_data.Count; j++)
								{
									// Entries with layer_id -1 have no map layer to map to and are
									// not applied.
									if(map.layer_vis_data[j].layer_id != -1)
									{
										uint abs_lay_no = maps_info.GetAbsLayNoInMap((uint)loc_regs_total, (uint)map.layer_vis_data[j].layer_id);
										m_visibility_man.SetLayerVisibility(abs_lay_no, map.layer_vis_data[j].isVisible);
									}
								}
							}
							loc_regs_total++;
						}
					}
				}
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Both the explicit and the finalizer path end in DestroySession.
		/// </summary>
		protected virtual void Dispose(bool isDisposing)
		{
			if (isDisposing)
			{
				DestroySession();
			}
			else
			{
				try
				{
					DestroySession();
				}
				finally { }
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Native sessions are already released by Dispose(true), so finalization is
			// suppressed.
			GC.SuppressFinalize(this);
		}
		#endregion

	}
}
