/*
 * Keeps an ordered list of MapInfo entries and enforces which of them may be active together. Base
 * maps exclude one another. Vector maps (anything other than Base, Raster and LightLayer) from
 * different products switch each other off. Web-service rasters exclude one another. Each state
 * change records the kind of map it touched in m_changed_map_type, which callers read through
 * ChangedMapType. AddMap groups entries by MapType order, SetDefault seeds the Empty.mgi and
 * Basemap.mgi entries, and Save writes the entries to XML together with each map's POI and layer
 * visibility. The file also holds a key type for user objects and a set of hidden object ids.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace MapEngine
{
	public partial class MapsContainer : IDisposable
	{
		/// <summary>
		/// AddMap inserts each new entry before the first one with a larger MapType value, so
		/// entries added through it stay grouped by type in enum order.
		/// </summary>
		protected readonly List<MapInfo> m_maps = new List<MapInfo>();

		/// <summary>
		/// Set by ChangeMapState to the toggled map's type, by ChangeProductState to Raster or
		/// Unknown, and by SetDefault to Unknown.
		/// </summary>
		protected MapType m_changed_map_type;

		/// <summary>
		/// Removes the first entry whose map_path equals the given map's path by exact,
		/// case-sensitive comparison and returns true, or returns false when none matches. It
		/// returns right after the removal, so the loop bound computed beforehand is never used on
		/// the shorter list.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Delete(MapInfo mapInfo, [MarshalAs(UnmanagedType.U1)] bool delete_tied_maps)
		{
			int i = 0;
			int num = this.m_maps.Count - 1;
			while (i <= num)
			{
				if (this.m_maps[i].map_path == mapInfo.map_path)
				{
					this.m_maps.Remove(this.m_maps[i]);
					return true;
				}
				i++;
			}
			return false;
		}

		/// <summary>
		/// Counts entries whose Product tag equals productName. Maps without a product tag report
		/// an empty string, so passing "" counts those.
		/// </summary>
		public int GetMapCountByProduct(string productName)
		{
			int num = 0;
			int num2 = this.m_maps.Count - 1;
			for (int i = 0; i <= num2; i++)
			{
				if (this.m_maps[i].Product == productName)
				{
					num++;
				}
			}
			return num;
		}

		/// <summary>
		/// Sets active on every non-base map of the product whose file exists or which is a web
		/// service. Entries that fail that check are appended to removedMaps but stay in the list.
		/// The caller must pass a non-null list. Returns true when at least one map changed state.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool ChangeProductState(string productName, [MarshalAs(UnmanagedType.U1)] bool active, List<MapInfo> removedMaps)
		{
			// Starts as Raster and drops to Unknown once any changed map is not a raster, so a
			// product made only of rasters reports Raster.
			this.m_changed_map_type = MapType.Raster;
			bool result = false;
			// flag records that a vector map was switched on, which triggers the second pass.
			bool flag = false;
			foreach (MapInfo current in this.m_maps)
			{
				if (current.Product == productName && current.map_type != MapType.Base)
				{
					if (this.MapExists(current))
					{
						current.active = active;
						result = true;
						if (active && current.map_type != MapType.Raster && current.map_type != MapType.Base && current.map_type != MapType.LightLayer)
						{
							flag = true;
						}
						if (current.map_type != MapType.Raster)
						{
							this.m_changed_map_type = MapType.Unknown;
						}
					}
					else
					{
						removedMaps.Add(current);
					}
				}
			}
			// Only one product's vector maps may be active. For example, activating product A's
			// Detailed map turns off product B's POI and Detailed maps but leaves B's rasters and
			// base maps alone.
			if (flag)
			{
				foreach (MapInfo current2 in this.m_maps)
				{
					if (current2.map_type != MapType.Raster && current2.map_type != MapType.Base && current2.map_type != MapType.LightLayer && current2.Product != productName)
					{
						current2.active = false;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Applies the activation rules for one map according to its type. Returns false only for
		/// types without a case here, and leaves such a map's flag untouched.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool ChangeMapState(MapInfo mapInfo, [MarshalAs(UnmanagedType.U1)] bool active)
		{
			// Recorded before the switch, so even an unhandled type updates ChangedMapType.
			this.m_changed_map_type = mapInfo.map_type;
			switch (mapInfo.map_type)
			{
			case MapType.Base:
			{
				// Turning a base map off can leave no base map active, so CheckBasemap picks a
				// replacement and its result becomes the return value.
				if (!active)
				{
					mapInfo.active = false;
					return this.CheckBasemap();
				}
				// Every other base map, matched by a different path, is deactivated before this
				// one is activated.
				int num = this.m_maps.Count - 1;
				for (int i = 0; i <= num; i++)
				{
					if (this.m_maps[i].map_type == MapType.Base && this.m_maps[i].map_path != mapInfo.map_path)
					{
						this.m_maps[i].active = false;
					}
				}
				mapInfo.active = true;
				return true;
			}
			// Activating a detailed map switches off every other vector map of a different
			// product, while maps of the same product stay on.
			case MapType.Detailed:
			{
				mapInfo.active = active;
				if (active)
				{
					foreach (MapInfo current in this.m_maps)
					{
						if (!(current.map_path == mapInfo.map_path))
						{
							MapType map_type = current.map_type;
							if (map_type != MapType.Base && map_type != MapType.Raster && map_type != MapType.LightLayer)
							{
								// With no product tag, the only vector maps kept are POI maps that
								// also lack a product. Other untagged detailed maps are switched
								// off.
								if (mapInfo.Product != "")
								{
									if (current.Product == mapInfo.Product)
									{
										continue;
									}
								}
								else if (current.map_type == MapType.POI && current.Product == "")
								{
									continue;
								}
								current.active = false;
							}
						}
					}
				}
				return true;
			}
			// The same rule as Detailed, except that products are compared directly. An untagged
			// POI map therefore keeps other untagged vector maps on.
			case MapType.POI:
			{
				mapInfo.active = active;
				if (active)
				{
					foreach (MapInfo mi in this.m_maps)
					{
						if (!(mi.map_path == mapInfo.map_path))
						{
							MapType map_type = mi.map_type;
							if (map_type != MapType.Base && map_type != MapType.Raster && map_type != MapType.LightLayer && !(mapInfo.Product == mi.Product))
							{
								mi.active = false;
							}
						}
					}
				}
				return true;
			}
			// Light layers are toggled on their own and affect no other entry.
			case MapType.LightLayer:
				if (!active)
				{
					mapInfo.active = false;
					return true;
				}
				mapInfo.active = true;
				return true;
			// Local raster files can be stacked, but turning on a web-service raster switches off
			// every other raster that IsWebService reports as a web service.
			case MapType.Raster:
			{
				mapInfo.active = active;
				if (active && mapInfo.IsWebService())
				{
					int num2 = this.m_maps.Count - 1;
					for (int j = 0; j <= num2; j++)
					{
						if (this.m_maps[j].map_type == MapType.Raster && this.m_maps[j].map_path != mapInfo.map_path && this.m_maps[j].IsWebService())
						{
							this.m_maps[j].active = false;
						}
					}
				}
				return true;
			}
			default:
				return false;
			}
		}

		/// <summary>
		/// Counts active entries of exactly the given type.
		/// </summary>
		public int GetActiveMapsNumber(MapType type)
		{
			int num = 0;
			int num2 = this.m_maps.Count - 1;
			for (int i = 0; i <= num2; i++)
			{
				if (this.m_maps[i].map_type == type && this.m_maps[i].active)
				{
					num++;
				}
			}
			return num;
		}

		/// <summary>
		/// For Detailed the subtype must also match. For any other type the subtype argument is
		/// ignored.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsExists(MapType type, MapSubtype subtype)
		{
			int i = 0;
			int num = this.m_maps.Count - 1;
			while (i <= num)
			{
				if (this.m_maps[i].map_type == type && (type != MapType.Detailed || subtype == this.m_maps[i].map_subtype))
				{
					return true;
				}
				i++;
			}
			return false;
		}

		/// <summary>
		/// A map counts as present when its path names an existing file or when the native check
		/// recognizes the path as a web service, so provider entries whose path is a name also
		/// pass.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool MapExists(MapInfo map_info)
		{
			return File.Exists(map_info.map_path) || map_info.IsWebService();
		}

		/// <summary>
		/// True when any active entry has the Marine or Lakes subtype. The path constructors derive
		/// those subtypes through GetMapSubtype only for Detailed maps.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsMarineChartActive()
		{
			int i = 0;
			int num = this.m_maps.Count - 1;
			while (i <= num)
			{
				if (this.m_maps[i].active && this.m_maps[i].map_subtype == MapSubtype.Marine)
				{
					return true;
				}
				if (this.m_maps[i].active && this.m_maps[i].map_subtype == MapSubtype.Lakes)
				{
					return true;
				}
				i++;
			}
			return false;
		}

		public int Size
		{
			get
			{
				return this.m_maps.Count;
			}
		}

		/// <summary>
		/// Same lookup as At. An index outside 0..Size-1 throws ArgumentOutOfRangeException.
		/// </summary>
		[SpecialName]
		public MapInfo op_Subscript(int index)
		{
			return this.m_maps[index];
		}

		public MapInfo At(int index)
		{
			return this.m_maps[index];
		}

		public MapType ChangedMapType
		{
			get
			{
				return this.m_changed_map_type;
			}
			set
			{
				this.m_changed_map_type = value;
			}
		}

		/// <summary>
		/// Returns the first entry whose display name matches exactly (case-sensitive), or null.
		/// </summary>
		public MapInfo FindByName(string name)
		{
			int num = this.m_maps.Count - 1;
			for (int i = 0; i <= num; i++)
			{
				if (this.m_maps[i].map_name == name)
				{
					return this.m_maps[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Matches paths case-insensitively by lowering both sides, unlike Delete and AddMap, which
		/// compare paths exactly. Returns the first match or null.
		/// </summary>
		public MapInfo FindByPath(string path)
		{
			int num = this.m_maps.Count - 1;
			for (int i = 0; i <= num; i++)
			{
				if (this.m_maps[i].map_path.ToLower() == path.ToLower())
				{
					return this.m_maps[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Builds a MapsContainerData document with one map_info element per entry and writes it to
		/// fileName. Exceptions from XmlDocument.Save propagate; otherwise the method returns true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Save(string fileName)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));
			string text = null;
			XmlNode xmlNode = xmlDocument.AppendChild(xmlDocument.CreateElement("MapsContainerData"));
			int num = this.m_maps.Count - 1;
			for (int i = 0; i <= num; i++)
			{
				// The Empty.mgi placeholder is not persisted, and SetDefault adds it again when it
				// is missing.
				if (this.m_maps[i].map_path != Application.StartupPath + "\\Empty.mgi")
				{
					string name = "map_info";
					XmlNode xmlNode2 = xmlDocument.CreateNode(XmlNodeType.Element, name, "");
					XmlNode xmlNode3 = xmlDocument.CreateNode(XmlNodeType.Element, "map_name", "");
					xmlNode3.InnerText = this.m_maps[i].map_name;
					xmlNode2.AppendChild(xmlNode3);
					XmlNode xmlNode4 = xmlDocument.CreateNode(XmlNodeType.Element, "map_path", "");
					xmlNode4.InnerText = this.m_maps[i].map_path;
					xmlNode2.AppendChild(xmlNode4);
					switch (this.m_maps[i].map_type)
					{
					case MapType.Base:
						text = "Base";
						break;
					case MapType.Detailed:
						text = "Detailed";
						break;
					case MapType.POI:
						text = "POI";
						break;
					case MapType.LightLayer:
						text = "LightLayer";
						break;
					case MapType.Raster:
						text = "Raster";
						break;
					// InternetData is written under the name WebService.
					case MapType.InternetData:
						text = "WebService";
						break;
					}
					XmlNode xmlNode5 = xmlDocument.CreateNode(XmlNodeType.Element, "map_type", "");
					xmlNode5.InnerText = text;
					xmlNode2.AppendChild(xmlNode5);
					XmlNode xmlNode6 = xmlDocument.CreateNode(XmlNodeType.Element, "is_active", "");
					bool isActive = this.m_maps[i].active;
					// bool.ToString writes True or False.
					xmlNode6.InnerText = isActive.ToString();
					xmlNode2.AppendChild(xmlNode6);
					XmlNode xmlNode7 = xmlDocument.CreateNode(XmlNodeType.Element, "imported", "");
					xmlNode7.InnerText = this.m_maps[i].imported_date;
					xmlNode2.AppendChild(xmlNode7);
					XmlNode xmlNode8 = xmlDocument.CreateNode(XmlNodeType.Element, "bbox", "");
					XmlNode xmlNode9 = xmlDocument.CreateNode(XmlNodeType.Element, "x0", "");
					XmlNode xmlNode10 = xmlDocument.CreateNode(XmlNodeType.Element, "y0", "");
					XmlNode xmlNode11 = xmlDocument.CreateNode(XmlNodeType.Element, "x1", "");
					XmlNode xmlNode12 = xmlDocument.CreateNode(XmlNodeType.Element, "y1", "");
					// double.ToString uses the current culture, so the decimal separator in the
					// file follows the machine's settings.
					double x = this.m_maps[i].map_bbox.x0;
					xmlNode9.InnerText = x.ToString();
					double y = this.m_maps[i].map_bbox.y0;
					xmlNode10.InnerText = y.ToString();
					double x2 = this.m_maps[i].map_bbox.x1;
					xmlNode11.InnerText = x2.ToString();
					double y2 = this.m_maps[i].map_bbox.y1;
					xmlNode12.InnerText = y2.ToString();
					xmlNode8.AppendChild(xmlNode9);
					xmlNode8.AppendChild(xmlNode10);
					xmlNode8.AppendChild(xmlNode11);
					xmlNode8.AppendChild(xmlNode12);
					xmlNode2.AppendChild(xmlNode8);
					// POI and layer visibility follow bbox, and each is omitted when the map has
					// no such data.
					this.SavePOIVisibilityForMap(xmlDocument, xmlNode2, this.m_maps[i]);
					this.SaveLayersVisibilityForMap(xmlDocument, xmlNode2, this.m_maps[i]);
					xmlNode.AppendChild(xmlNode2);
				}
			}
			xmlDocument.Save(fileName);
			return true;
		}

		/// <summary>
		/// Walks the list in order. If it reaches an entry with the same path before the insertion
		/// point, it returns that entry and ignores the argument, so callers should keep the
		/// returned object. Otherwise it inserts before the first larger type, keeping equal types
		/// in arrival order. For example, with entry types A, A, C and A &lt; B &lt; C, a new B
		/// lands at index 2.
		/// </summary>
		public MapInfo AddMap(MapInfo map)
		{
			int num = this.m_maps.Count - 1;
			for (int i = 0; i <= num; i++)
			{
				if (this.m_maps[i].map_path == map.map_path)
				{
					return this.m_maps[i];
				}
				if (this.m_maps[i].map_type > map.map_type)
				{
					this.m_maps.Insert(i, map);
					return map;
				}
			}
			this.m_maps.Add(map);
			return map;
		}

		/// <summary>
		/// If an entry for the provider exists, only its display name is refreshed. Otherwise it
		/// scans the native provider list for that name and adds an inactive-by-default raster
		/// entry whose path is the provider name.
		/// </summary>
		public unsafe void AddPermanentWebServices(string provider_name, string localization_name)
		{
			if (this.IsExists(provider_name))
			{
				MapInfo mapInfo = this.FindByPath(provider_name);
				if (mapInfo != null)
				{
					mapInfo.map_name = localization_name;
				}
			}
			else
			{
				uint num = NativeMethods.GetWebProviderCount();
				uint num2 = 0u;
				while (num2 < num)
				{
					if (new string(NativeMethods.GetWebProviderName(NativeMethods.GetWebProviderAt(num2))) == provider_name)
					{
						MapInfo mapInfo = new MapInfo();
						// Only one named provider starts active; every other provider is added
						// inactive.
						mapInfo.active = (provider_name == "DigitalGlobeDataProvider");
						mapInfo.map_name = localization_name;
						mapInfo.map_path = provider_name;
						mapInfo.map_type = MapType.Raster;
						mapInfo.map_subtype = MapSubtype.Other;
						// The bbox is stored as x0=180, x1=-180, y0=90, y1=-90.
						MWorldRect map_bbox = default(MWorldRect);
						map_bbox.x0 = 180.0;
						map_bbox.x1 = -180.0;
						map_bbox.y0 = 90.0;
						map_bbox.y1 = -90.0;
						mapInfo.map_bbox = map_bbox;
						this.AddMap(mapInfo);
						return;
					}
					num2 += 1u;
				}
			}
		}

		/// <summary>
		/// Ensures entries for Empty.mgi and Basemap.mgi under the application folder exist, both
		/// inactive, with MapInfo deriving their types from their paths. It sets ChangedMapType to
		/// Unknown and returns true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool SetDefault(string default_bm_name)
		{
			if (!this.IsExists(Application.StartupPath + "\\Empty.mgi"))
			{
				this.AddMap(new MapInfo("Empty", Application.StartupPath + "\\Empty.mgi", false));
			}
			if (!this.IsExists(Application.StartupPath + "\\Basemap.mgi"))
			{
				this.AddMap(new MapInfo(default_bm_name, Application.StartupPath + "\\Basemap.mgi", false));
			}
			this.m_changed_map_type = MapType.Unknown;
			return true;
		}

		/// <summary>
		/// Ensures a base map is active, preferring in turn an already active base map, then the
		/// Empty.mgi base entry, then the first base entry in the list. Returns false only when no
		/// base map exists. Because ChangeMapState clears the flag first, the map just turned off
		/// can be reactivated here when it is the first base entry and Empty.mgi is absent.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool CheckBasemap()
		{
			int num = this.m_maps.Count - 1;
			for (int i = 0; i <= num; i++)
			{
				if (this.m_maps[i].map_type == MapType.Base && this.m_maps[i].active)
				{
					return true;
				}
			}
			int num4 = this.m_maps.Count - 1;
			for (int i = 0; i <= num4; i++)
			{
				if (this.m_maps[i].map_type == MapType.Base && this.m_maps[i].map_path == Application.StartupPath + "\\Empty.mgi")
				{
					this.m_maps[i].active = true;
					return true;
				}
			}
			int num5 = this.m_maps.Count - 1;
			for (int i = 0; i <= num5; i++)
			{
				if (this.m_maps[i].map_type == MapType.Base)
				{
					this.m_maps[i].active = true;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Writes POI_Visibility with one category per POICat, holding its ordinal, Visible or
		/// Invisible, and a nested sub_category for each subcategory. Nothing is written when
		/// POIVisData is null. Elements follow list order, so SortPOIVisData beforehand changes the
		/// file order.
		/// </summary>
		protected void SavePOIVisibilityForMap(XmlDocument doc, XmlNode map_node, MapInfo map_info)
		{
			if (map_info.POIVisData != null)
			{
				XmlNode xmlNode = doc.CreateNode(XmlNodeType.Element, "POI_Visibility", "");
				int num = map_info.POIVisData.Count - 1;
				for (int i = 0; i <= num; i++)
				{
					POICat pOICat = map_info.POIVisData[i];
					XmlNode xmlNode2 = doc.CreateNode(XmlNodeType.Element, "category", "");
					XmlNode xmlNode3 = doc.CreateNode(XmlNodeType.Element, "cat_ord", "");
					int catOrd = pOICat.catOrd;
					xmlNode3.InnerText = catOrd.ToString();
					xmlNode2.AppendChild(xmlNode3);
					XmlNode xmlNode4 = doc.CreateNode(XmlNodeType.Element, "cat_visibility", "");
					string innerText;
					if (pOICat.isVisible)
					{
						innerText = "Visible";
					}
					else
					{
						innerText = "Invisible";
					}
					xmlNode4.InnerText = innerText;
					xmlNode2.AppendChild(xmlNode4);
					List<POISubcat> subcats = pOICat.subcats;
					if (subcats != null)
					{
						int num2 = pOICat.subcats.Count - 1;
						for (int j = 0; j <= num2; j++)
						{
							POISubcat pOISubcat = pOICat.subcats[j];
							XmlNode xmlNode5 = doc.CreateNode(XmlNodeType.Element, "sub_category", "");
							XmlNode xmlNode6 = doc.CreateNode(XmlNodeType.Element, "subcat_ord", "");
							int subcatOrd = pOISubcat.subcatOrd;
							xmlNode6.InnerText = subcatOrd.ToString();
							xmlNode5.AppendChild(xmlNode6);
							XmlNode xmlNode7 = doc.CreateNode(XmlNodeType.Element, "subcat_visibility", "");
							string innerText2;
							if (pOISubcat.isVisible)
							{
								innerText2 = "Visible";
							}
							else
							{
								innerText2 = "Invisible";
							}
							xmlNode7.InnerText = innerText2;
							xmlNode5.AppendChild(xmlNode7);
							xmlNode2.AppendChild(xmlNode5);
						}
					}
					xmlNode.AppendChild(xmlNode2);
				}
				map_node.AppendChild(xmlNode);
			}
		}

		/// <summary>
		/// Writes the name, layer_id and Visible or Invisible for each layer, and skips the map
		/// when layer_vis_data is null.
		/// </summary>
		protected void SaveLayersVisibilityForMap(XmlDocument doc, XmlNode map_node, MapInfo map_info)
		{
			if (map_info.layer_vis_data != null)
			{
				XmlNode xmlNode = doc.CreateNode(XmlNodeType.Element, "Layers_Visibility", "");
				int num = map_info.layer_vis_data.Count - 1;
				for (int i = 0; i <= num; i++)
				{
					Layer layer = map_info.layer_vis_data[i];
					XmlNode xmlNode2 = doc.CreateNode(XmlNodeType.Element, "layer", "");
					XmlNode xmlNode3 = doc.CreateNode(XmlNodeType.Element, "name", "");
					xmlNode3.InnerText = layer.name;
					xmlNode2.AppendChild(xmlNode3);
					XmlNode xmlNode4 = doc.CreateNode(XmlNodeType.Element, "layer_id", "");
					int layer_id = layer.layer_id;
					xmlNode4.InnerText = layer_id.ToString();
					xmlNode2.AppendChild(xmlNode4);
					XmlNode xmlNode5 = doc.CreateNode(XmlNodeType.Element, "visibility", "");
					string innerText;
					if (layer.isVisible)
					{
						innerText = "Visible";
					}
					else
					{
						innerText = "Invisible";
					}
					xmlNode5.InnerText = innerText;
					xmlNode2.AppendChild(xmlNode5);
					xmlNode.AppendChild(xmlNode2);
				}
				map_node.AppendChild(xmlNode);
			}
		}

		/// <summary>
		/// A base map counts as the default when its path is Basemap.mgi (case-insensitive). It
		/// also counts when it matches the registered Basemap.mgi entry in file length and in the
		/// IMG_DATE value of both maps' MSF info.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool IsDefaultBaseMap(MapInfo map_info)
		{
			if (map_info.map_type != MapType.Base)
			{
				return false;
			}
			string text = Application.StartupPath + "\\Basemap.mgi";
			if (map_info.map_path.ToLower() == text.ToLower())
			{
				return true;
			}
			MapInfo mapInfo = this.FindByPath(text);
			if (mapInfo == null)
			{
				return false;
			}
			// Both files must exist and be equal in size; this check runs before any date is
			// parsed.
			System.IO.FileInfo fileInfo = new System.IO.FileInfo(mapInfo.map_path);
			System.IO.FileInfo fileInfo2 = new System.IO.FileInfo(map_info.map_path);
			if (!fileInfo.Exists || !fileInfo2.Exists || fileInfo.Length != fileInfo2.Length)
			{
				return false;
			}
			// IMG_DATE values are parsed with en-US rules, and a value DateTime.Parse cannot read
			// throws FormatException.
			CultureInfo provider = new CultureInfo("en-US", true);
			DateTime dateTime = DateTime.MinValue;
			DateTime dateTime2 = DateTime.MinValue;
			// The title at index i pairs with msf_info_values[i].
			int num = mapInfo.msf_info_titles.Count - 1;
			int i;
			for (i = 0; i <= num; i++)
			{
				if (mapInfo.msf_info_titles[i] == "IMG_DATE")
				{
					dateTime = DateTime.Parse(mapInfo.msf_info_values[i], provider);
					break;
				}
			}
			int num2 = map_info.msf_info_titles.Count - 1;
			for (i = 0; i <= num2; i++)
			{
				if (map_info.msf_info_titles[i] == "IMG_DATE")
				{
					dateTime2 = DateTime.Parse(map_info.msf_info_values[i], provider);
					break;
				}
			}
			// A missing IMG_DATE in either map leaves MinValue and yields false, so equal-sized
			// files without dates never count as the default.
			return dateTime != DateTime.MinValue && dateTime2 != DateTime.MinValue && DateTime.Compare(dateTime, dateTime2) == 0;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		/// <summary>
		/// Runs the overridable Dispose(true) and then tells the GC to skip finalization.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Identifies a user object by its type, origin and id. Each typed constructor uses the
	/// LocalUDSData origin and takes the id from the given object.
	/// </summary>
	public class UserObjectDesc
	{
		public UserDataType type;

		public UserDataOrigin orig;

		public uint id;

		public UserObjectDesc(uint id, UserDataType type, UserDataOrigin orig)
		{
			this.id = id;
			this.type = type;
			this.orig = orig;
		}

		public UserObjectDesc(UserObjectsBase.Trip trip)
		{
			this.type = UserDataType.Trip;
			this.orig = UserDataOrigin.LocalUDSData;
			this.id = trip.ID;
		}

		public UserObjectDesc(UserObjectsBase.Address address)
		{
			this.type = UserDataType.AddressBookContact;
			this.orig = UserDataOrigin.LocalUDSData;
			this.id = address.ID;
		}

		public UserObjectDesc(UserObjectsBase.Media media)
		{
			this.type = UserDataType.Media;
			this.orig = UserDataOrigin.LocalUDSData;
			this.id = media.ID;
		}

		public UserObjectDesc(UserObjectsBase.Track track)
		{
			this.type = UserDataType.Track;
			this.orig = UserDataOrigin.LocalUDSData;
			this.id = track.ID;
		}

		public UserObjectDesc(UserObjectsBase.Route route)
		{
			this.type = UserDataType.Route;
			this.orig = UserDataOrigin.LocalUDSData;
			this.id = route.ID;
		}

		public UserObjectDesc(UserObjectsBase.Geocache geocache)
		{
			this.type = UserDataType.Geocache;
			this.orig = UserDataOrigin.LocalUDSData;
			this.id = geocache.ID;
		}

		public UserObjectDesc(UserObjectsBase.Waypoint wayPoint)
		{
			this.type = UserDataType.Waypoint;
			this.orig = UserDataOrigin.LocalUDSData;
			this.id = wayPoint.ID;
		}

		/// <summary>
		/// Reads the native record as three 32-bit ints: id at offset 0, type at offset 4 and
		/// origin at offset 8. The pointer must be valid for at least 12 bytes.
		/// </summary>
		public unsafe UserObjectDesc(UserDataDisplayObject* user_disp_object)
		{
			this.type = (UserDataType)(*(int*)((byte*)user_disp_object + 4));
			this.orig = (UserDataOrigin)(*(int*)((byte*)user_disp_object + 8));
			this.id = (uint)(*(int*)user_disp_object);
		}

		/// <summary>
		/// Two descriptors match only when all three fields match, and op_Equality applies the same
		/// test. A null argument throws NullReferenceException.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsEqual(UserObjectDesc other)
		{
			return this.type == other.type && this.orig == other.orig && this.id == other.id;
		}

		[SpecialName]
		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Equality(UserObjectDesc other)
		{
			return this.type == other.type && this.orig == other.orig && this.id == other.id;
		}
	}
	/// <summary>
	/// An id is visible unless it is a key in hiddenObjects. The stored bool value plays no part in
	/// the result.
	/// </summary>
	public class ObjectsVisData
	{
		private Dictionary<uint, bool> hiddenObjects;

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsVisible(uint id)
		{
			bool result;
			return !this.hiddenObjects.TryGetValue(id, out result);
		}

		public void Clear()
		{
			this.hiddenObjects.Clear();
		}
	}
}
