using System;
using System.Drawing;
using System.IO;
using System.Xml;

namespace MapEngine
{
	unsafe public partial class SkinIconDrawer
	{
		/// <summary>
		/// A bitmap of the skin (32-bit ARGB pixels, row by row); null when it is empty.
		/// </summary>
		unsafe static public Bitmap CreateBitmap(SkinLibWrapper.SBitmap* bitmap)
		{
			if (bitmap == null || bitmap->width <= 0 || bitmap->height <= 0 || bitmap->pixels == 0)
				return null;
			Bitmap result = new Bitmap(bitmap->width, bitmap->height);
			uint* pixels = (uint*)bitmap->pixels;
			for (int y = 0; y < bitmap->height; y++)
				for (int x = 0; x < bitmap->width; x++)
					result.SetPixel(x, y, Color.FromArgb((int)pixels[y * bitmap->width + x]));
			return result;
		}

		/// <summary>
		/// A width x height strip filled with the texture repeated.
		/// </summary>
		unsafe static public Bitmap CreateBitmap(int width, int height, SkinLibWrapper.SBitmap* texture)
		{
			Bitmap tile = CreateBitmap(texture);
			if (tile == null || width <= 0 || height <= 0)
				return null;
			Bitmap result = new Bitmap(width, height);
			using (Graphics graphics = Graphics.FromImage(result))
			using (TextureBrush brush = new TextureBrush(tile))
				graphics.FillRectangle(brush, 0, 0, width, height);
			return result;
		}
	}

	public partial class TrackLegendsContainer
	{
		/// <summary>
		/// Reads DataFolder\TracksLegends.xml: one TrackLegend element per track, with its Origin
		/// and ID and the DataInfo elements of the legend.
		/// </summary>
		private void Load()
		{
			string fileName = MapEngine2.DataFolder + "TracksLegends.xml";
			if (!File.Exists(fileName))
				return;
			XmlDocument document = new XmlDocument();
			document.Load(fileName);
			foreach (XmlNode legendNode in document.DocumentElement.SelectNodes("TrackLegend"))
			{
				UserDataOrigin origin = (UserDataOrigin)Enum.Parse(typeof(UserDataOrigin), legendNode.SelectSingleNode("Origin").InnerText);
				uint id = uint.Parse(legendNode.SelectSingleNode("ID").InnerText);
				TrackLegendInfo info = new TrackLegendInfo();
				info.Load(legendNode);
				legendsInfo[new TrackFullID(origin, id)] = info;
			}
		}
	}
}
