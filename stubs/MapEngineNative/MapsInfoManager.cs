// Stands in for the engine's maps information manager: the contents (layers, POI categories,
// object groups) of the vector maps opened in a map session. No vector map reader is available on
// this machine, so every opened map reports no layers and no POI database.
using System.Collections.Generic;

namespace MapEngine
{
	public partial class ManGroupInfo
	{
	}

	/// <summary>POI categories and subcategories of one map.</summary>
	public partial class ManPoiInMapInfo
	{
		internal readonly List<string> categories = new List<string>();
		internal readonly List<List<string>> subcategories = new List<List<string>>();

		public uint POICatsQty
		{
			get { return (uint)categories.Count; }
		}

		public string GetPOICatName(uint cat)
		{
			return categories[(int)cat];
		}

		public uint GetSubcatsQty(uint cat)
		{
			return (uint)subcategories[(int)cat].Count;
		}

		public string GetPOISubcatName(uint cat, uint subcat)
		{
			return subcategories[(int)cat][(int)subcat];
		}
	}

	public partial class MapsInfoManager
	{
		private unsafe CMapSession* m_session;

		public unsafe MapsInfoManager(CMapSession* session)
		{
			m_session = session;
		}

		/// <summary>The POI database of a map of the session (without categories here).</summary>
		public ManPoiInMapInfo GetPOIInfoForMap(uint map_id)
		{
			ManPoiInMapInfo info = new ManPoiInMapInfo();
			info.mapId = map_id;
			return info;
		}

		public uint GetLayersQtyInMap(uint map_id)
		{
			return 0;
		}

		public uint GetAbsLayNoInMap(uint map_id, uint layer)
		{
			return uint.MaxValue;
		}

		public string GetLayerNameInMap(uint map_id, uint layer)
		{
			return null;
		}
	}

	/// <summary>Names of the skin's drawing mnemonics.</summary>
	public class DrawResHelper
	{
		public string GetMapObjectTypeName(DrawMnemonicsTypeEnum type, int mnemonic_id)
		{
			return SkinLibWrapper.GetMnemonicName(type, mnemonic_id);
		}
	}

	/// <summary>A map object found by a search or an inspection.</summary>
	public abstract partial class MapObjectInfoBase
	{
	}

	/// <summary>A polyline drawn over the map.</summary>
	public partial class LinearObject3D
	{
		private readonly List<MPoint> nodes = new List<MPoint>();

		public void AddNode(MPoint point)
		{
			nodes.Add(point);
		}
	}
}
