using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using MapInfoAccess;

namespace MapEngine
{
	public partial class MapInfo
	{
		/// <summary>
		/// The kind of map follows the file: .mgi base map, .imi and .tpo detailed maps, .poi POI
		/// map, .lgt light layer, .rmp raster; a web provider's name is a raster too.
		/// </summary>
		public static MapType GetMapType(string map_path)
		{
			using (ANSIString path = new ANSIString(map_path))
			{
				unsafe
				{
					if (NativeMethods.IsWebServicePath(path))
						return MapType.Raster;
				}
			}
			switch (Path.GetExtension(map_path).ToLower())
			{
				case ".mgi":
					return MapType.Base;
				case ".imi":
				case ".tpo":
					return MapType.Detailed;
				case ".poi":
					return MapType.POI;
				case ".lgt":
					return MapType.LightLayer;
				case ".rmp":
					return MapType.Raster;
				default:
					return MapType.Unknown;
			}
		}

		/// <summary>
		/// The area a map covers, from the BBOX entry of its description ("west,south,east,north"
		/// in degrees), in world units (x longitude, y negated latitude). Web services cover the
		/// world; a map without the entry gets an invalid box.
		/// </summary>
		public static MWorldRect GetBBox(string map_path, MapType map_type)
		{
			MWorldRect bbox = new MWorldRect();
			bbox.Invalidate();
			Dictionary<string, string> msf = ReadMSF(map_path);
			string text;
			if (msf != null && msf.TryGetValue("BBOX", out text))
			{
				string[] parts = text.Split(',');
				double[] values = new double[4];
				if (parts.Length == 4)
				{
					int i = 0;
					while (i < 4 && double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
						i++;
					if (i == 4)
						bbox = new MWorldRect(values[0], -values[3], values[2], -values[1]);
				}
			}
			return bbox;
		}

		/// <summary>The map's description, or null when it has none or it cannot be read.</summary>
		private static Dictionary<string, string> ReadMSF(string map_path)
		{
			if (!File.Exists(map_path))
				return null;
			try
			{
				return ImageManager.GetParsedMSFFile(map_path);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Keeps every entry of the description in msf_info_titles/msf_info_values (in file order)
		/// and the lower-case ones as tags (product, day_skin, night_skin, ...); REGIONS gives the
		/// number of regions (1 when absent). False when the map has no description.
		/// </summary>
		public bool ReadInfoFromMSF()
		{
			Dictionary<string, string> msf = ReadMSF(this.map_path);
			if (msf == null)
				return false;
			this.msf_info_titles = new List<string>();
			this.msf_info_values = new List<string>();
			this.tags = new Dictionary<string, string>();
			foreach (KeyValuePair<string, string> item in msf)
			{
				this.msf_info_titles.Add(item.Key);
				this.msf_info_values.Add(item.Value);
				if (item.Key == item.Key.ToLower())
					this.tags[item.Key] = item.Value;
			}
			int regions;
			string text;
			this.regions_qty = (msf.TryGetValue("REGIONS", out text) && int.TryParse(text, out regions)) ? regions : 1;
			return true;
		}

		/// <summary>The LOGO entry names a picture beside the map file.</summary>
		public void ReadLogoPicture()
		{
			this.map_logo = null;
			int index = (this.msf_info_titles == null) ? -1 : this.msf_info_titles.IndexOf("LOGO");
			if (index < 0)
				return;
			string logo = Path.Combine(Path.GetDirectoryName(this.map_path), this.msf_info_values[index]);
			if (File.Exists(logo))
				this.map_logo = new Bitmap(logo);
		}

		/// <summary>The COPYRIGHT entry of the description; "" when absent.</summary>
		public void ReadCopyright()
		{
			int index = (this.msf_info_titles == null) ? -1 : this.msf_info_titles.IndexOf("COPYRIGHT");
			this.copyright = (index < 0) ? "" : this.msf_info_values[index];
		}
	}
}
