// Stands in for the engine's user-data display list: the waypoints, geocaches, routes, tracks and
// addresses drawn over the map, the selected object, and the optimised-route geometry. The list is
// a plain object tied to the UserDisplayData block.
using System.Collections.Generic;

/// <summary>One object of the display list: its key, label, icon and geometry (lon/lat).</summary>
internal class DisplayedObject
{
	public uint id;
	public uint type;
	public uint origin;
	public string name;
	public string icon;
	public readonly List<tag_GPOINT> points = new List<tag_GPOINT>();
	public int color;
}

internal class UserDisplayList
{
	public readonly List<DisplayedObject> objects = new List<DisplayedObject>();
	/// <summary>Lines of the optimised (street) route, each a list of points.</summary>
	public readonly List<List<tag_GPOINT>> streetRoute = new List<List<tag_GPOINT>>();

	public int Find(uint id, uint type, uint origin)
	{
		return objects.FindIndex(o => o.id == id && o.type == type && o.origin == origin);
	}
}

internal partial class Module1
{
	internal static unsafe UserDisplayList GetUserDisplayList(UserDisplayData* data)
	{
		return NativeObjects.Get<UserDisplayList>(data);
	}

	internal static unsafe UserDisplayData* UserDatDispConstruct(UserDisplayData* data, uint capacity)
	{
		data->front_object = -1;
		data->visFlagsVector = 0;
		data->selected_id = -1;
		data->selected_type = 0;
		data->capacity = (int)capacity;
		NativeObjects.Attach(data, new UserDisplayList());
		return data;
	}

	internal static unsafe void UserDatDispDestruct(UserDisplayData* data)
	{
		NativeObjects.Detach(data);
	}

	internal static unsafe void UserDatDispClear(UserDisplayData* data)
	{
		UserDisplayList list = GetUserDisplayList(data);
		list.objects.Clear();
		list.streetRoute.Clear();
		UserDatDispResetSelectedObject(data);
	}

	/// <summary>Adds the object, or replaces the one with the same key.</summary>
	internal static unsafe void UserDatDispAddObject(UserDisplayData* data, DisplayedObject obj)
	{
		UserDisplayList list = GetUserDisplayList(data);
		int index = list.Find(obj.id, obj.type, obj.origin);
		if (index >= 0)
			list.objects[index] = obj;
		else
			list.objects.Add(obj);
	}

	internal static unsafe bool UserDatDispHasObject(UserDisplayData* data, uint id, uint type, uint origin)
	{
		return GetUserDisplayList(data).Find(id, type, origin) >= 0;
	}

	/// <summary>Drops the geometry of a route or track, keeping the entry itself.</summary>
	internal static unsafe void UserDatDispDelRoute(UserDisplayData* data, uint id, uint type, uint origin)
	{
		UserDisplayList list = GetUserDisplayList(data);
		int index = list.Find(id, type, origin);
		if (index >= 0)
			list.objects[index].points.Clear();
		if (type == 128u)
			list.streetRoute.Clear();
	}

	/// <summary>Removes the object; true when it was not in the list.</summary>
	internal static unsafe bool UserDatDispDeleteObject(UserDisplayData* data, uint id, uint type, uint origin)
	{
		UserDisplayList list = GetUserDisplayList(data);
		int index = list.Find(id, type, origin);
		if (index < 0)
			return true;
		list.objects.RemoveAt(index);
		if (data->selected_id == (int)id && data->selected_type == (int)type)
			UserDatDispResetSelectedObject(data);
		return false;
	}

	internal static unsafe void UserDatDispSetSelectedObject(UserDisplayData* data, uint id, uint type)
	{
		data->selected_id = (int)id;
		data->selected_type = (int)type;
	}

	internal static unsafe void UserDatDispResetSelectedObject(UserDisplayData* data)
	{
		data->selected_id = -1;
		data->selected_type = 0;
	}

	internal static unsafe bool StreetRouteExists(UserDisplayData* data, uint type, int index)
	{
		return GetUserDisplayList(data).streetRoute.Count > index;
	}

	/// <summary>Adds a connection line from a path point to the road it joins.</summary>
	internal static unsafe void StreetRouteGeometry_AddConnection(StreetRouteGeometry* line, tag_GPOINT* from, tag_GPOINT* to)
	{
		List<List<tag_GPOINT>> lines = NativeObjects.Get<List<List<tag_GPOINT>>>(line);
		if (lines != null)
			lines.Add(new List<tag_GPOINT> { *from, *to });
	}
}
