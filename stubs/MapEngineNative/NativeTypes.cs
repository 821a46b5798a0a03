// Stands in for the native structures of the map engine and renderer (the C++ half of
// MapEngine.dll) that the managed classes hold pointers to. Opaque objects are empty blocks whose
// contents live in the stand-in's own tables (see NativeObjects); the blittable ones keep the
// fields and sizes that the managed classes read and write.
using System.Runtime.InteropServices;

public struct CMapSession { private byte opaque; }
public struct CMapWorkspace
{
	private byte opaque;
	public enum E_MULTITHREAD_POLICY { ONE_MAP_SESSION_PER_THREAD, ONE_MAP_SESSION_FOR_ALL_THREADS }
}
public struct SMemoryResources { private byte opaque; }
public struct CRoutingSession { private byte opaque; }
public struct CDrawMnemLoader { private byte opaque; }
public struct VectorMapsDataProvider { private byte opaque; }
public struct TopoDataProvider { private byte opaque; }
public struct TilesManager { private byte opaque; }
public struct CMapObject { private byte opaque; }
public struct UnmanagedAddrSearchImpl { private byte opaque; }
public struct AddressSearcher { private byte opaque; }
public struct CRoutingExecuter { private byte opaque; }
public struct CStartAndFinishGenerator { private byte opaque; }
public struct CExplicator { private byte opaque; }
public struct CRteConnection { private byte opaque; }
public struct CIntermediatePointsContainer { private byte opaque; }
public struct CPathManager { private byte opaque; }
public struct CPmPathPoint { private byte opaque; }
public struct CManeuversList { private byte opaque; }
public struct CManeuver { private byte opaque; }
public struct CIPInfoArray { private byte opaque; }
public struct SIPInfo { private byte opaque; }
public struct StreetRouteGeometry { private byte opaque; }
public struct PolylineBreakerImpl { private byte opaque; }
public struct CCoordTransform { private byte opaque; }
public struct ScreenRect { private byte opaque; }
public struct ScreenIcon { private byte opaque; }
public struct CDXDrawer { private byte opaque; }
public struct IDirect3DDevice9 { private byte opaque; }
public struct IDirect3DTexture9 { private byte opaque; }
public struct ID3DXMesh { private byte opaque; }
public struct _D3DMATERIAL9 { private byte opaque; }

/// <summary>A geographic point of the engine: x = longitude, y = latitude (16 bytes).</summary>
public struct tag_GPOINT
{
	public double x;
	public double y;
}

/// <summary>Street descriptor of the intersections searcher (map, layer, cell, number in cell).</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
public struct FULLDESCR { private byte opaque; }

/// <summary>A user object as the display list keeps it: id at 0, type at 4, origin at 8.</summary>
public struct UserDataDisplayObject
{
	public int id;
	public int type;
	public int origin;
}

/// <summary>
/// The user-data display list (28 bytes). A set bit of visFlagsVector hides a type (waypoints 1,
/// geocaches 2, user POIs 4, routes 32, tracks 64) or its labels (bits 24 and 25).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
public struct UserDisplayData
{
	public int front_object;
	public int visFlagsVector;
	public int selected_id;
	public int selected_type;
	public int capacity;
}

/// <summary>Options of the vector map drawer (4 bytes).</summary>
public struct VectorMapOptions
{
	public bool map_grid_visible;
	public bool isolines_visible;
	public bool show_dg_watermarks;
	public bool show_ng_watermarks;
}

/// <summary>The four corners of the visible area (64 bytes).</summary>
public struct VisibleRectangle
{
	public double x1, y1, x2, y2, x3, y3, x4, y4;
}

public struct LAYERRECT
{
	public double x0, y0, x1, y1;
}

/// <summary>The camera of a map view; the managed side reads the zoom limits.</summary>
public struct CoordinateSystemBase
{
	public double min_alt;
	public double max_alt;
}

/// <summary>A recorded line: segment pointers at 0, segment count at 8 (16 bytes).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public struct MemoryLineNative
{
	[FieldOffset(0)] public long segments;
	[FieldOffset(8)] public int count;
	[FieldOffset(12)] public int capacity;
}

/// <summary>One segment of a recorded line: points at 0, point count at 8 (24 bytes).</summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
public struct MemoryLineSegmentNative
{
	[FieldOffset(0)] public long points;
	[FieldOffset(8)] public int count;
	[FieldOffset(12)] public int capacity;
	[FieldOffset(16)] public long selected;
}

public enum E_MAP_LANGUAGE
{
	MAP_LANG_ENGLISH_US,
	MAP_LANG_DANISH,
	MAP_LANG_GERMAN,
	MAP_LANG_SPANISH,
	MAP_LANG_FINNISH,
	MAP_LANG_FRENCH,
	MAP_LANG_ITALIAN,
	MAP_LANG_DUTCH,
	MAP_LANG_NORWEGIAN,
	MAP_LANG_PORTUGUESE,
	MAP_LANG_SWEDISH
}

public enum DrawMnemonicsTypeEnum
{
	E_LINE_MNEMONIC,
	E_AREA_MNEMONIC,
	E_POINT_MNEMONIC,
	E_CATEGORY_MNEMONIC,
	E_SHIELD_MNEMONIC
}

/// <summary>Line styles of the skin library.</summary>
public enum LineType
{
	USER_DEFINED,
	SOLID,
	TUNNEL,
	RAILROAD,
	DASHED,
	DOTTED,
	TRANSPORT,
	TEXTELLINE
}

public class DXDrawer
{
	public enum MapObjectType { ELine, EArea, EPoint, ELabel, EPOI, EShield }
}

public class MeasureSyst
{
	public enum MEASURE_SYST { METRIC_MT, US_MT, NAUTICAL_MT, NAUTICAL_US, NAUTICAL_KM }
}

namespace ThreadsInteraction
{
	/// <summary>The engine's named critical sections.</summary>
	public enum CSType
	{
		cmUdsCachedData
	}
}
