// Stands in for the engine's skin library (the drawing styles of map objects: lines, areas,
// points, labels, shields, by mnemonic). The skins are the engine's own files; none is loaded on
// this machine, so the library holds no mnemonics until one is added to it.
using System.Collections.Generic;
using MapEngine;

public class SkinLibWrapper
{
	public struct SColor
	{
		public byte red, green, blue, alpha;
	}

	/// <summary>A bitmap of the skin: 32-bit ARGB pixels, row by row.</summary>
	public struct SBitmap
	{
		public int width;
		public int height;
		public long pixels;
	}

	public struct SPoint
	{
		public SBitmap bitmap;
	}

	public struct SLine
	{
		public int style;
		public SColor lineColor;
		public int widthInPixels;
		public uint hLineSid;
	}

	public struct SLabel
	{
		public int isBitmap;
		public SBitmap bitmap;
		public int isTexture;
		public SBitmap texture;
	}

	/// <summary>A drawing mnemonic of the loaded skin.</summary>
	internal class Mnemonic
	{
		public string name;
		public List<float> patterns = new List<float>();
	}

	internal static readonly Dictionary<DrawMnemonicsTypeEnum, SortedDictionary<int, Mnemonic>> mnemonics =
		new Dictionary<DrawMnemonicsTypeEnum, SortedDictionary<int, Mnemonic>>();

	internal static Mnemonic GetMnemonic(DrawMnemonicsTypeEnum type, int id)
	{
		SortedDictionary<int, Mnemonic> table;
		Mnemonic m;
		return mnemonics.TryGetValue(type, out table) && table.TryGetValue(id, out m) ? m : null;
	}

	internal static string GetMnemonicName(DrawMnemonicsTypeEnum type, int id)
	{
		Mnemonic m = GetMnemonic(type, id);
		return m == null ? null : m.name;
	}

	internal static List<int> GetMnemonicIds(DrawMnemonicsTypeEnum type)
	{
		SortedDictionary<int, Mnemonic> table;
		return mnemonics.TryGetValue(type, out table) ? new List<int>(table.Keys) : new List<int>();
	}
}

namespace MapEngine
{
	public static partial class Utils
	{
		/// <summary>Dash pattern (pixels on, off, ...) of a skin line; empty for a solid line.</summary>
		public static List<float> GetPatterns(int line_sid)
		{
			SkinLibWrapper.Mnemonic m = SkinLibWrapper.GetMnemonic(DrawMnemonicsTypeEnum.E_LINE_MNEMONIC, line_sid);
			return m == null ? new List<float>() : new List<float>(m.patterns);
		}
	}
}
