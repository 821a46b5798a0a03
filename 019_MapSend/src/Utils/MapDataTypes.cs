/*
 * Builds the fixed table of map categories, each pairing a resource display name and MapType with
 * the least and most items that may be selected. For example, it allows exactly one base map, at
 * most one detailed map, and up to 255 POI, raster or overlay maps.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MapEngine;

namespace MapSend.Utils
{
	public class DataTypeDescription
	{
		public string name;
		public MapEngine.MapType type;
		public int min_selected;
		public int max_selected;
		public TreeNode node;
	}

	public class MapDataTypes : List<DataTypeDescription>
	{
		public MapDataTypes()
		{
			AddType(Properties.Resources.stringMapsBackground, MapType.Base, 1, 1);
			AddType(Properties.Resources.stringMapsDetailed, MapType.Detailed, 0, 1);
			AddType(Properties.Resources.stringMapsPOI, MapType.POI, 0, 255);
			AddType(Properties.Resources.stringMapsRaster, MapType.Raster, 0, 255);
			AddType(Properties.Resources.stringMapsOverlay, MapType.LightLayer, 0, 255);
		}

		/// <summary>
		/// Appends without checking for an existing entry of the same type, so Find would return
		/// the earlier one.
		/// </summary>
		public void AddType(string name, MapType type, int min, int max)
		{
			DataTypeDescription desc = new DataTypeDescription();
			desc.name = name;
			desc.type = type;
			desc.min_selected = min;
			desc.max_selected = max;
			Add(desc);
		}

		/// <summary>
		/// A linear scan that returns the first entry with the given type, or null when none
		/// matches.
		/// </summary>
		public DataTypeDescription Find(MapType type)
		{
			for (int i = 0; i < Count; i++)
			{
				if (this[i].type == type)
					return this[i];
			}
			return null;
		}

	}
}
