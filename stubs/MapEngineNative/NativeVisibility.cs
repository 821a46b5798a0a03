// Stands in for the visibility switches of the vector maps data provider (POI categories and
// subcategories per map layer, map layers) and of the drawer (map objects by type and mnemonic):
// hidden entries are kept in tables; everything not listed is visible.
using System.Collections.Generic;

internal class VisibilityTables
{
	public readonly HashSet<string> hidden = new HashSet<string>();

	public bool IsVisible(string key) { return !hidden.Contains(key); }

	public void Set(string key, bool visible)
	{
		if (visible)
			hidden.Remove(key);
		else
			hidden.Add(key);
	}
}

internal partial class Module1
{
	private static readonly VisibilityTables drawerTables = new VisibilityTables();
	private static readonly VisibilityTables noProviderTables = new VisibilityTables();
	private static unsafe CDXDrawer* drawer;

	private static unsafe VisibilityTables GetTables(VectorMapsDataProvider* provider)
	{
		return NativeObjects.Get<VisibilityTables>(provider) ?? noProviderTables;
	}

	internal static unsafe VectorMapsDataProvider* CreateVectorMapsDataProvider()
	{
		return NativeObjects.New<VectorMapsDataProvider>(new VisibilityTables());
	}

	/// <summary>Layer index of a map of the session; uint.MaxValue when the session has no such map.</summary>
	internal static unsafe uint GetMapLayerIndex(CMapSession* session, uint map_id)
	{
		return map_id < MapEngineWrapper.GetSession(session).maps.Count ? map_id : uint.MaxValue;
	}

	internal static unsafe bool IsCategoryVisible(VectorMapsDataProvider* provider, uint map_layer_index, uint cat)
	{
		return GetTables(provider).IsVisible("c" + map_layer_index + "/" + cat);
	}

	internal static unsafe void SetCategoryVisibility(VectorMapsDataProvider* provider, uint map_layer_index, uint cat, bool visible)
	{
		GetTables(provider).Set("c" + map_layer_index + "/" + cat, visible);
	}

	internal static unsafe bool IsSubcategoryVisible(VectorMapsDataProvider* provider, uint map_layer_index, uint cat, uint subcat)
	{
		return GetTables(provider).IsVisible("s" + map_layer_index + "/" + cat + "/" + subcat);
	}

	internal static unsafe void SetSubcategoryVisibility(VectorMapsDataProvider* provider, uint map_layer_index, uint cat, uint subcat, bool visible)
	{
		GetTables(provider).Set("s" + map_layer_index + "/" + cat + "/" + subcat, visible);
	}

	internal static unsafe bool IsLayerVisible(VectorMapsDataProvider* provider, uint layer)
	{
		return GetTables(provider).IsVisible("l" + layer);
	}

	internal static unsafe void SetLayerVisibility(VectorMapsDataProvider* provider, uint layer, bool visible)
	{
		GetTables(provider).Set("l" + layer, visible);
	}

	internal static unsafe CDXDrawer* GetDXDrawer()
	{
		if (drawer == null)
			drawer = NativeObjects.New<CDXDrawer>(drawerTables);
		return drawer;
	}

	internal static unsafe bool IsMapObjectVisible(CDXDrawer* drawer, DXDrawer.MapObjectType type, int mnemonic_id)
	{
		return NativeObjects.Get<VisibilityTables>(drawer).IsVisible(type + "/" + mnemonic_id);
	}

	internal static unsafe void SetMapObjectsVisibility(CDXDrawer* drawer, DXDrawer.MapObjectType type, int mnemonic_id, bool visible)
	{
		NativeObjects.Get<VisibilityTables>(drawer).Set(type + "/" + mnemonic_id, visible);
	}

	internal static unsafe void MakeAllMapObjectsVisible(CDXDrawer* drawer)
	{
		NativeObjects.Get<VisibilityTables>(drawer).hidden.Clear();
	}
}
