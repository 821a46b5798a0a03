using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using RAPIWrapper;

namespace MapEngine
{
	public partial class MapInfo
	{
		public string map_name;

		public string map_path;

		public MapType map_type;

		public MapSubtype map_subtype;

		/// <summary>
		/// Every constructor here sets this to null, and the tag properties then return empty
		/// strings.
		/// </summary>
		public Dictionary<string, string> tags;

		/// <summary>
		/// Short date string in the current culture, taken when the entry is built from a path.
		/// </summary>
		public string imported_date;

		public bool active;

		public int regions_qty;

		public MWorldRect map_bbox;

		public List<POICat> POIVisData;

		public List<Layer> layer_vis_data;

		/// <summary>
		/// Paired with msf_info_values by index.
		/// </summary>
		public List<string> msf_info_titles;

		public List<string> msf_info_values;

		public string copyright;

		public Bitmap map_logo;

		public MapInfo(string map_path, [MarshalAs(UnmanagedType.U1)] bool active)
		{
			// The name is the text after the last backslash or slash with its extension cut off; a
			// path such as "C:\\maps\\Europe.img" gives "Europe". A file name with no dot makes
			// LastIndexOf return -1 and Substring throw.
			string mapName = map_path.Substring(map_path.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
			this.map_name = mapName.Substring(0, mapName.LastIndexOf('.'));
			this.map_path = map_path;
			this.map_type = GetMapType(map_path);
			this.map_subtype = MapInfo.GetMapSubtype(this.map_type, map_path);
			this.active = active;
			this.imported_date = DateTime.Today.ToShortDateString();
			this.map_bbox = GetBBox(map_path, this.map_type);
			this.POIVisData = null;
			this.layer_vis_data = null;
			this.regions_qty = 0;
			this.tags = null;
			if (this.map_type != MapType.Unknown && this.ReadInfoFromMSF())
			{
				this.ReadLogoPicture();
				this.ReadCopyright();
			}
		}

		/// <summary>
		/// Behaves like the path-only constructor but keeps the given display name instead of
		/// deriving it from the file name.
		/// </summary>
		public MapInfo(string map_name, string map_path, [MarshalAs(UnmanagedType.U1)] bool active)
		{
			this.map_name = map_name;
			this.map_path = map_path;
			this.map_type = GetMapType(map_path);
			this.map_subtype = MapInfo.GetMapSubtype(this.map_type, map_path);
			this.active = active;
			this.imported_date = DateTime.Today.ToShortDateString();
			this.map_bbox = GetBBox(map_path, this.map_type);
			this.POIVisData = null;
			this.layer_vis_data = null;
			this.regions_qty = 0;
			this.tags = null;
			if (this.map_type != MapType.Unknown && this.ReadInfoFromMSF())
			{
				this.ReadLogoPicture();
				this.ReadCopyright();
			}
		}

		public MapInfo()
		{
			this.POIVisData = null;
			this.layer_vis_data = null;
			this.regions_qty = 0;
			this.msf_info_titles = null;
			this.msf_info_values = null;
			this.copyright = "";
			this.map_logo = null;
			this.tags = null;
		}

		/// <summary>
		/// Marshals map_path to an ANSI string for the native check and releases it when the using
		/// block ends.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsWebService()
		{
			using (ANSIString path = new ANSIString(this.map_path))
			{
				return NativeMethods.IsWebServicePath(path);
			}
		}

		/// <summary>
		/// Sorts each category's subcategories when there are at least two, and then sorts the
		/// categories themselves, both by name ignoring case.
		/// </summary>
		public void SortPOIVisData()
		{
			List<POICat> poivisData = this.POIVisData;
			if (poivisData != null)
			{
				int num = poivisData.Count - 1;
				for (int i = 0; i <= num; i++)
				{
					if (this.POIVisData[i].subcats != null && this.POIVisData[i].subcats.Count > 1)
					{
						this.POIVisData[i].subcats.Sort(new MapInfo.POISubCatsComparer());
					}
				}
				this.POIVisData.Sort(new MapInfo.POICatsComparer());
			}
		}

		/// <summary>
		/// Only Detailed maps query the native subtype; other types return Unknown. After the shift
		/// by one, native code 1 maps to Topo, 2 to Routable, 3 to Marine and 4 to Lakes, and any
		/// other value leaves Other.
		/// </summary>
		public unsafe static MapSubtype GetMapSubtype(MapType map_type, string map_path)
		{
			MapSubtype result = MapSubtype.Unknown;
			if (map_type == MapType.Detailed)
			{
				result = MapSubtype.Other;
				IntPtr intPtr = Marshal.StringToHGlobalAnsi(map_path);
				switch ((int)NativeMethods.GetMapSubtypeCode((sbyte*)intPtr.ToPointer()) - 1)
				{
				case 0:
					result = MapSubtype.Topo;
					break;
				case 1:
					result = MapSubtype.Routable;
					break;
				case 2:
					result = MapSubtype.Marine;
					break;
				case 3:
					result = MapSubtype.Lakes;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// An empty string here is how ChangeMapState recognizes a map with no product.
		/// </summary>
		public string Product
		{
			get
			{
				Dictionary<string, string> dictionary = this.tags;
				string result;
				if (dictionary != null && dictionary.ContainsKey("product"))
				{
					result = this.tags["product"];
				}
				else
				{
					result = "";
				}
				return result;
			}
		}

		public string SkinDay
		{
			get
			{
				Dictionary<string, string> dictionary = this.tags;
				string result;
				if (dictionary != null && dictionary.ContainsKey("day_skin"))
				{
					result = this.tags["day_skin"];
				}
				else
				{
					result = "";
				}
				return result;
			}
		}

		public string SkinNight
		{
			get
			{
				Dictionary<string, string> dictionary = this.tags;
				string result;
				if (dictionary != null && dictionary.ContainsKey("night_skin"))
				{
					result = this.tags["night_skin"];
				}
				else
				{
					result = "";
				}
				return result;
			}
		}

		/// <summary>
		/// Compares lowered names with culture-sensitive string.Compare, so a null name throws.
		/// </summary>
		private class POICatsComparer : IComparer<POICat>
		{
			public virtual int Compare(POICat x, POICat y)
			{
				return string.Compare(x.name.ToLower(), y.name.ToLower());
			}
		}

		private class POISubCatsComparer : IComparer<POISubcat>
		{
			public virtual int Compare(POISubcat x, POISubcat y)
			{
				return string.Compare(x.name.ToLower(), y.name.ToLower());
			}
		}
	}
}
