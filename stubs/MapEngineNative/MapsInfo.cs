// Stands in for the rest of the engine's maps information manager: the maps opened in the map
// session (their types and names come from their files), their layers, object groups and POI
// databases, and the drawing attributes of the layers from the skin. The contents of vector maps
// come from the native map readers, which this machine lacks: every map reports no layers, groups
// or POI categories, and layers have no drawing attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace MapEngine
{
	/// <summary>A colour of the skin (red, green, blue, alpha).</summary>
	public class DrawingColor
	{
		public byte r, g, b, a;

		public DrawingColor(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>One stroke of a line style.</summary>
	public class SingleLineAttributes
	{
		public LineStyle style = LineStyle.None;
		public short width;
		public DrawingColor color = new DrawingColor(0, 0, 0, 0);
	}

	/// <summary>How the skin draws a line layer: the wide line (bottom and centre) and the narrow line.</summary>
	public class LineAttributes
	{
		public SingleLineAttributes wide_line_bottom = new SingleLineAttributes();
		public SingleLineAttributes wide_line_centre = new SingleLineAttributes();
		public SingleLineAttributes narrow_line = new SingleLineAttributes();
	}

	/// <summary>How the skin fills an area layer.</summary>
	public class AreaAttributes
	{
		public AreaFillType fill_type = AreaFillType.Color;
		public DrawingColor color = new DrawingColor(0, 0, 0, 0);
		public string texture_file_name;
		public LineStyle borderStyle = LineStyle.None;
	}

	/// <summary>How the skin draws a point layer.</summary>
	public class PointAttributes
	{
		public string texture_file_name;
	}

	/// <summary>The drawing attributes of the layers of the opened maps.</summary>
	public class LayerDrawInfo
	{
		/// <summary>The fill of the land where no layer draws (the map's background).</summary>
		public static AreaAttributes GetDefaultAreaAttributes()
		{
			AreaAttributes attributes = new AreaAttributes();
			attributes.color = new DrawingColor(238, 234, 222, 255);
			return attributes;
		}

		/// <summary>Null: the layer draws no lines.</summary>
		public LineAttributes GetLineAttributes(int abs_layer_no)
		{
			return null;
		}

		public AreaAttributes GetAreaAttributes(int abs_layer_no)
		{
			return null;
		}

		public PointAttributes GetPointAttributes(int abs_layer_no)
		{
			return null;
		}
	}

	/// <summary>A layer of a map: the kind of its objects and the skin mnemonics they use.</summary>
	public class LayerInfo
	{
		public ObjectType ObjType = ObjectType.NotVisible;
		public List<int> ObjectMnemonics = new List<int>();
	}

	public partial class ManGroupInfo
	{
		public bool IsPOIGroup;
		public string Name = "";
		/// <summary>The record type of the group; ushort.MaxValue when it has none.</summary>
		public ushort RecTypeInd = ushort.MaxValue;
		public uint RecordsQty;
	}

	public partial class ManPoiInMapInfo
	{
		internal uint mapId;

		public uint MapId
		{
			get { return mapId; }
		}

		public bool ContainsPOI
		{
			get { return categories.Count > 0; }
		}

		/// <summary>UInt32.MaxValue: the category has no icon of its own.</summary>
		public uint GetPOICatIconID(uint cat)
		{
			return uint.MaxValue;
		}

		public uint GetPOICatMnemonicID(uint cat)
		{
			return uint.MaxValue;
		}

		public uint GetPOISubcatIconID(uint cat, uint subcat)
		{
			return uint.MaxValue;
		}

		public uint GetPOISubcatMnemonicID(uint cat, uint subcat)
		{
			return uint.MaxValue;
		}
	}

	public partial class MapsInfoManager
	{
		private readonly LayerDrawInfo drawInfo = new LayerDrawInfo();

		/// <summary>Raised when the maps of the session change.</summary>
		public event EventHandler MapsInfoManagerUpdated;

		private unsafe List<string> Maps
		{
			get { return MapEngineWrapper.GetSession(m_session).maps; }
		}

		/// <summary>The number of maps opened in the session (a map's index is its id).</summary>
		public uint MapsQty
		{
			get { return (uint)Maps.Count; }
		}

		public MapType GetMapType(uint map_id)
		{
			return map_id < Maps.Count ? MapInfo.GetMapType(Maps[(int)map_id]) : MapType.Unknown;
		}

		public string GetMapName(uint map_id)
		{
			return map_id < Maps.Count ? Path.GetFileNameWithoutExtension(Maps[(int)map_id]) : "";
		}

		/// <summary>The name of the map image (file) the map belongs to.</summary>
		public string GetImageName(uint map_id)
		{
			return map_id < Maps.Count ? Path.GetFileName(Maps[(int)map_id]) : "";
		}

		/// <summary>The POI database of the base map (the first map of the session).</summary>
		public ManPoiInMapInfo BaseMapPOIInfo
		{
			get { return GetPOIInfoForMap(0); }
		}

		public uint GetGroupsQtyInMap(uint map_id)
		{
			return 0;
		}

		public uint GetSearchGroupsQtyInMap(uint map_id)
		{
			return 0;
		}

		public uint GetGroupIndexRelInMap(uint map_id, uint search_group)
		{
			return uint.MaxValue;
		}

		public ManGroupInfo GetLayerGroupInfoInMap(uint map_id, uint group)
		{
			return new ManGroupInfo();
		}

		public LayerInfo GetLayerInfo(uint abs_layer_no)
		{
			return new LayerInfo();
		}

		public LayerDrawInfo DrawInfo
		{
			get { return drawInfo; }
		}

		internal void RaiseUpdated()
		{
			if (MapsInfoManagerUpdated != null)
				MapsInfoManagerUpdated(this, EventArgs.Empty);
		}
	}
}
