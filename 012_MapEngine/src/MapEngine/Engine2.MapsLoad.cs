/*
 * Rebuilds the map list from the XML written by Save. Each map_info element becomes a MapInfo with
 * its active flag, import date, bounding box and, when saved, its POI-category and layer
 * visibility, and AddMap then appends it. The two visibility readers return null when their
 * section is absent, which is kept apart from an empty list. The base-map defaults are applied
 * after reading, whether or not the file existed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace MapEngine
{
	public partial class MapsContainer
	{
		/// <summary>True when a map with this path (compared case-insensitively) is in the list.</summary>
		public bool IsExists(string map_path)
		{
			return this.FindByPath(map_path) != null;
		}

		/// <summary>
		/// Reads the list written by Save. Maps whose file is gone (web services excepted) are
		/// dropped; then the placeholder and default base maps are added when missing and one base
		/// map is made active.
		/// </summary>
		public bool Load(string fileName, string default_bm_name)
		{
			// The list is emptied first, so with no file it holds only what SetDefault and
			// CheckBasemap add.
			this.m_maps.Clear();
			if (System.IO.File.Exists(fileName))
			{
				XmlDocument document = new XmlDocument();
				// With no resolver, loading does not fetch external DTDs or entities that the file
				// refers to.
				document.XmlResolver = null;
				document.Load(fileName);
				foreach (XmlNode node in document.DocumentElement.SelectNodes("map_info"))
				{
					MapInfo map = new MapInfo(node.SelectSingleNode("map_name").InnerText, node.SelectSingleNode("map_path").InnerText, false);
					// A map that MapExists rejects is skipped before its other elements are read,
					// so it never reaches AddMap.
					if (!this.MapExists(map))
						continue;
					// Each of these elements has to be present and parse; a missing element or an
					// unparseable value throws out of Load.
					map.active = bool.Parse(node.SelectSingleNode("is_active").InnerText);
					map.imported_date = node.SelectSingleNode("imported").InnerText;
					XmlNode bbox = node.SelectSingleNode("bbox");
					map.map_bbox = new MWorldRect(double.Parse(bbox.SelectSingleNode("x0").InnerText), double.Parse(bbox.SelectSingleNode("y0").InnerText),
						double.Parse(bbox.SelectSingleNode("x1").InnerText), double.Parse(bbox.SelectSingleNode("y1").InnerText));
					map.POIVisData = LoadPOIVisibilityForMap(node);
					map.layer_vis_data = LoadLayersVisibilityForMap(node);
					this.AddMap(map);
				}
			}
			this.SetDefault(default_bm_name);
			this.CheckBasemap();
			return true;
		}

		protected List<POICat> LoadPOIVisibilityForMap(XmlNode map_node)
		{
			XmlNode visibility = map_node.SelectSingleNode("POI_Visibility");
			if (visibility == null)
				return null;
			List<POICat> categories = new List<POICat>();
			foreach (XmlNode node in visibility.SelectNodes("category"))
			{
				POICat category = new POICat();
				category.catOrd = int.Parse(node.SelectSingleNode("cat_ord").InnerText);
				// Only the exact text Visible counts; any other text, including other casing,
				// reads as hidden.
				category.isVisible = node.SelectSingleNode("cat_visibility").InnerText == "Visible";
				foreach (XmlNode subNode in node.SelectNodes("sub_category"))
				{
					POISubcat subcategory = new POISubcat();
					subcategory.subcatOrd = int.Parse(subNode.SelectSingleNode("subcat_ord").InnerText);
					subcategory.isVisible = subNode.SelectSingleNode("subcat_visibility").InnerText == "Visible";
					// subcats stays null for a category that has no sub_category elements.
					if (category.subcats == null)
						category.subcats = new List<POISubcat>();
					category.subcats.Add(subcategory);
				}
				categories.Add(category);
			}
			return categories;
		}

		protected List<Layer> LoadLayersVisibilityForMap(XmlNode map_node)
		{
			XmlNode visibility = map_node.SelectSingleNode("Layers_Visibility");
			if (visibility == null)
				return null;
			List<Layer> layers = new List<Layer>();
			foreach (XmlNode node in visibility.SelectNodes("layer"))
			{
				Layer layer = new Layer();
				layer.name = node.SelectSingleNode("name").InnerText;
				layer.layer_id = int.Parse(node.SelectSingleNode("layer_id").InnerText);
				layer.isVisible = node.SelectSingleNode("visibility").InnerText == "Visible";
				layers.Add(layer);
			}
			return layers;
		}
	}
}
