// Stands in for the native map engine host: the map workspace and its sessions, the tiles manager
// with its cache and the web raster providers, the topographic settings, the 3-D device and the
// process-wide drawing settings. Sessions and tiles caches are plain objects; no vector map,
// topographic data or routing database is available on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>A map session: the map files opened in it, in order (their index is the map id).</summary>
internal class MapSessionObject
{
	public readonly List<string> maps = new List<string>();
}

/// <summary>A tiles cache: tiles by key, and the raster provider it currently draws.</summary>
internal class TilesManagerObject
{
	public readonly Dictionary<string, byte[]> tiles = new Dictionary<string, byte[]>();
	public WebProvider activeProvider;
}

/// <summary>
/// A web raster provider. Its tiles come from the URL pattern that the setting
/// MAPENGINE_TILE_URL gives ({provider}, {z}, {x}, {y} are filled in), by default a tile server on
/// this machine.
/// </summary>
internal class WebProvider
{
	public readonly string name;
	public readonly IntPtr ansiName;

	public WebProvider(string name)
	{
		this.name = name;
		ansiName = Marshal.StringToHGlobalAnsi(name);
	}

	public string GetTileUrl(int zoom, int x, int y)
	{
		string pattern = Environment.GetEnvironmentVariable("MAPENGINE_TILE_URL");
		if (string.IsNullOrEmpty(pattern))
			pattern = "http://127.0.0.1:8765/{provider}/{z}/{x}/{y}";
		return pattern.Replace("{provider}", name).Replace("{z}", zoom.ToString())
			.Replace("{x}", x.ToString()).Replace("{y}", y.ToString());
	}
}

internal static partial class MapEngineWrapper
{
	private static readonly MapSessionObject noSession = new MapSessionObject();
	private static unsafe IDirect3DDevice9* device;
	private static double topoExaggeration = 1.0;
	private static bool topoColorMap;
	private static MeasureSyst.MEASURE_SYST poiMeasureSystem;

	internal static unsafe CMapWorkspace* MCreateMapWorkspace()
	{
		return NativeObjects.New<CMapWorkspace>(new List<IntPtr>());
	}

	internal static unsafe CMapSession* MCreateMapSession(CMapWorkspace* workspace, CMapWorkspace.E_MULTITHREAD_POLICY policy)
	{
		CMapSession* session = NativeObjects.New<CMapSession>(new MapSessionObject());
		List<IntPtr> sessions = NativeObjects.Get<List<IntPtr>>(workspace);
		if (sessions != null)
			sessions.Add((IntPtr)session);
		return session;
	}

	/// <summary>Opens the given map files in the session, replacing the ones it had.</summary>
	internal static unsafe void MSetSessionMaps(CMapSession* session, List<string> map_paths)
	{
		MapSessionObject s = GetSession(session);
		s.maps.Clear();
		s.maps.AddRange(map_paths);
	}

	internal static unsafe MapSessionObject GetSession(CMapSession* session)
	{
		return NativeObjects.Get<MapSessionObject>(session) ?? noSession;
	}

	internal static unsafe void MDestroyMapSession(CMapSession* session)
	{
		if (session != null)
			Module1.delete(session);
	}

	internal static unsafe TilesManager* CreateTilesManager()
	{
		return NativeObjects.New<TilesManager>(new TilesManagerObject());
	}

	/// <summary>Drops the cached tiles; a tile being fetched keeps its empty mark, so it is not fetched again.</summary>
	internal static unsafe void TilesMgrClearCache(TilesManager* tiles_manager)
	{
		TilesManagerObject tm = NativeObjects.Get<TilesManagerObject>(tiles_manager);
		if (tm == null)
			return;
		lock (tm.tiles)
		{
			foreach (string key in new List<string>(tm.tiles.Keys))
			{
				if (tm.tiles[key] != null)
					tm.tiles.Remove(key);
			}
		}
	}

	/// <summary>Makes the named web provider the tiles manager's raster source (null: none).</summary>
	internal static unsafe void TilesMgrSetRasterProvider(TilesManager* tiles_manager, string provider_name)
	{
		TilesManagerObject tm = NativeObjects.Get<TilesManagerObject>(tiles_manager);
		if (tm != null)
			tm.activeProvider = NativeMethods.FindWebProvider(provider_name);
		activeTilesManager = tiles_manager;
	}

	private static unsafe TilesManager* activeTilesManager;

	/// <summary>The active raster data provider, or null when no raster map is shown.</summary>
	internal static unsafe void* GetRstDataProviderCB()
	{
		TilesManagerObject tm = NativeObjects.Get<TilesManagerObject>(activeTilesManager);
		return (tm == null || tm.activeProvider == null) ? null : (void*)tm.activeProvider.ansiName;
	}

	/// <summary>The renderer's device: one block stands for it; creating it always succeeds here.</summary>
	internal static unsafe IDirect3DDevice9* GetD3DDevice()
	{
		if (device == null)
			device = (IDirect3DDevice9*)NativeObjects.Alloc(16);
		return device;
	}

	internal static void PretendRelease() { }

	/// <summary>Last device error: 0, as the device is always created.</summary>
	internal static int GetDevLastErrorCB() { return 0; }

	/// <summary>Shader programs are compiled by the 3-D renderer, which this stand-in does not have.</summary>
	internal static unsafe bool CreateShaderSet(sbyte* vs_file, sbyte* ps_file, IDirect3DDevice9* device)
	{
		return File.Exists(new string(vs_file)) && File.Exists(new string(ps_file));
	}

	internal static double GetElevationAxis() { return topoExaggeration; }
	internal static void TopoSetExaggeration(double value) { topoExaggeration = value; }
	internal static void TopoSetColorMap(bool value) { topoColorMap = value; }
	internal static bool TopoGetColorMap() { return topoColorMap; }
	/// <summary>No topographic (DEM) data on this machine.</summary>
	internal static bool HasTopoAccess() { return false; }
	internal static bool IsTopoFromDetailedMap() { return false; }

	internal static void POIDBSetMeasSyst(MeasureSyst.MEASURE_SYST system) { poiMeasureSystem = system; }
	internal static unsafe void VectPSetPostalSyst(VectorMapsDataProvider* provider, bool metric) { }

	/// <summary>No routing database here: each step reports that it could not start.</summary>
	internal static bool InitRoutingDB() { return false; }
	internal static bool InitConnection() { return false; }
	internal static bool InitExplication() { return false; }
	internal static bool InitRoutingAlgorithm() { return false; }

	/// <summary>Icon names come from the loaded skin; no skin library is loaded here.</summary>
	internal static unsafe char* GetIconName(int mnemonic_number)
	{
		return (char*)emptyName;
	}
	private static readonly IntPtr emptyName = Marshal.StringToHGlobalUni("");
}

internal static class NativeMethods
{
	private static readonly List<WebProvider> webProviders = new List<WebProvider>
	{
		new WebProvider("DigitalGlobeDataProvider"),
		new WebProvider("NGDataProvider"),
		new WebProvider("OSMDataProvider"),
		new WebProvider("OCMDataProvider"),
	};

	internal static uint GetWebProviderCount() { return (uint)webProviders.Count; }
	internal static unsafe void* GetWebProviderAt(uint index) { return (void*)webProviders[(int)index].ansiName; }
	internal static unsafe sbyte* GetWebProviderName(void* provider) { return (sbyte*)provider; }

	internal static WebProvider FindWebProvider(string name)
	{
		return webProviders.Find(p => p.name == name);
	}

	/// <summary>A map path that names a web provider instead of a file.</summary>
	internal static unsafe bool IsWebServicePath(sbyte* path)
	{
		return path != null && FindWebProvider(new string(path)) != null;
	}

	/// <summary>
	/// Subtype code of a detailed map: 1 topographic, 2 routable, 3 marine, 4 lakes; the engine
	/// reads it from the map's header, here it follows the file kind (.tpo is topographic).
	/// </summary>
	internal static unsafe uint GetMapSubtypeCode(sbyte* path)
	{
		return Path.GetExtension(new string(path)).ToLower() == ".tpo" ? 1u : 2u;
	}
}

internal partial class Module1
{
	private static double lodMultiplier = 1.0;

	internal static double GetLODMultiplier() { return lodMultiplier; }
	internal static void SetLODMultiplier(double value) { lodMultiplier = value; }
	internal static double GetElevationAxis() { return MapEngineWrapper.GetElevationAxis(); }
	internal static bool GetColorMap() { return MapEngineWrapper.TopoGetColorMap(); }
	/// <summary>The renderer's device (for the position model).</summary>
	internal static unsafe IDirect3DDevice9* GetD3DDevice() { return MapEngineWrapper.GetD3DDevice(); }

	internal static unsafe VectorMapOptions* VectorMapOptionsConstruct(VectorMapOptions* options)
	{
		options->map_grid_visible = false;
		options->isolines_visible = true;
		options->show_dg_watermarks = false;
		options->show_ng_watermarks = false;
		return options;
	}
}
