using System;
using System.Collections.Generic;

namespace MapSend.Tracks
{
  /// <summary>
  /// The class contains standard TT colors
  /// </summary>
  public class TouchTrackColor
  {
    /// <summary>
    /// 32-bit color comparer
    /// </summary>
    private class ColorsComparer : IEqualityComparer<uint>
    {
      /// <summary>
      /// Every value here must be distinct, since the constructor adds each to a dictionary keyed
      /// by colour and a duplicate would throw.
      /// </summary>
      public System.Array colorsList = new Color[] { new Color("AZURE_TRACK", 0xFFC6E3C6), 
                                          new Color("BLUE_TRACK", 0xFF00FFFF),
                                          new Color("BROWN_TRACK", 0xFF9C2021),
                                          new Color("DARK_BLUE_TRACK", 0xFF0000FF),
                                          new Color("DARK_BROWN_TRACK", 0xFF840000),
                                          new Color("GREY_TRACK", 0xFFF7F3C6),
                                          new Color("GREEN_TRACK", 0xFF007900),
                                          new Color("MAGENTA_TRACK", 0xFFFF00FF),
                                          new Color("ORANGE_TRACK", 0xFFFF9E00),
                                          new Color("RED_TRACK", 0xFFFF0000),
                                          new Color("VIOLET_TRACK", 0xFF000084),
                                          new Color("YELLOW_TRACK", 0xFFFFFF00)
      };
      private Dictionary<uint, int> colorsSet = new Dictionary<uint, int>(12);

      /// <summary>
      /// Constructor
      /// </summary>
      public ColorsComparer()
      {
        foreach (Color col in colorsList)
        {
          colorsSet.Add(col.color, 0);
        }
      }

      /// <summary>
      /// Compare two colors with tollerance
      /// </summary>
      /// <param name="color_x">Color 1</param>
      /// <param name="color_y">Color 2</param>
      /// <returns></returns>
      public bool Equals(uint color_x, uint color_y)
      {
        uint col1;
        uint col2;
        // A value that is one of the twelve standard colours compares as itself; any other value
        // is first snapped to its nearest standard colour, so two different foreign colours are
        // equal when they share a nearest neighbour.
        if (colorsSet.ContainsKey(color_x))
          col1 = color_x;
        else
          col1 = CastColor(color_x);

        if (colorsSet.ContainsKey(color_y))
          col2 = color_y;
        else
          col2 = CastColor(color_y);

        // standard comparsion
        return col1 == col2;
      }

      /// <summary>
      /// Get Hash Code
      /// </summary>
      /// <param name="col">Color</param>
      /// <returns></returns>
      public int GetHashCode(uint col)
      {
        // The hash must use the same snapping as Equals, so colours that compare equal land in the
        // same bucket of a dictionary that uses this comparer.
        if (colorsSet.ContainsKey(col))
          return (int)col;
        else
          return (int)CastColor(col);
      }

      /// <summary>
      /// Cast foreign color to standard TT color
      /// </summary>
      /// <param name="inColor"></param>
      /// <returns></returns>
      private uint CastColor(uint inColor)
      {
        // Ties keep the earlier list entry, since only a strictly smaller distance replaces the
        // current choice.
        int minDist = int.MaxValue;
        uint castedColor = 0;

        foreach (Color col in colorsList)
        {
          int dist = CalcSqrDistBetweenColors(col.color, inColor);
          if (dist < minDist)
          {
            castedColor = col.color;
            minDist = dist;
            if (dist == 0)
              break;
          }
        }

        return castedColor;
      }

      /// <summary>
      /// Calculates a square sum of the difference between the colors components
      /// </summary>
      /// <param name="col1">The first color</param>
      /// <param name="col2">The second color</param>
      /// <returns></returns>
      private int CalcSqrDistBetweenColors(uint col1, uint col2)
      {
        // The alpha byte is masked off, so two colours that differ only in alpha are at distance
        // zero.
        if ((col1 & 0x00ffffff) == (col2 & 0x00ffffff))
          return 0;

        // calculates the square sum of the difference between the colors components
        int bVal1 = (int)(col1 & 0x0000ff);
        int bVal2 = (int)(col2 & 0x0000ff);
        int bDiff = bVal2 - bVal1;

        int gVal1 = (int)((col1 >> 8) & 0x0000ff);
        int gVal2 = (int)((col2 >> 8) & 0x0000ff);
        int gDiff = gVal2 - gVal1;

        int rVal1 = (int)((col1 >> 16) & 0x0000ff);
        int rVal2 = (int)((col2 >> 16) & 0x0000ff);
        int rDiff = rVal2 - rVal1;

        // The largest result is 3 × 255² = 195075, well within int range. For example, 0xFF9C2021
        // against 0xFFFF0000 gives 99² + 32² + 33² = 12914.
        return bDiff * bDiff + gDiff * gDiff + rDiff * rDiff;
      }

      /// <summary>
      /// A single color descriptor
      /// </summary>
      public class Color
      {
        /// <summary>
        /// Color mnemonic name
        /// </summary>
        public string mnemonic;
        /// <summary>
        /// Color value
        /// </summary>
        public uint color;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mnemonic">Color mnemonic name</param>
        /// <param name="color">Color vlue</param>
        public Color(string mnemonic, uint color)
        {
          this.mnemonic = mnemonic;
          this.color = color;
        }
      }
    }

    private ColorsComparer colorCmp = new ColorsComparer();
    private Dictionary<uint, string> touchColorsDict;

    private Dictionary<string, uint> mnemonicsDict = new Dictionary<string, uint>(12);

    /// <summary>
    /// Constructor
    /// </summary>
    public TouchTrackColor()
    {
      // Lookups in this dictionary use the tolerant comparer, so any colour finds the name of its
      // nearest standard colour.
      touchColorsDict = new Dictionary<uint, string>(12, colorCmp);

      foreach (ColorsComparer.Color c in colorCmp.colorsList)
      {
        mnemonicsDict.Add(c.mnemonic, c.color);
        // Adding a standard colour that the comparer treats as equal to one already added would
        // throw, so the twelve must stay mutually distinct.
        touchColorsDict.Add(c.color, c.mnemonic);
      }
    }

    /// <summary>
    /// Get the color by its mnemonic name
    /// </summary>
    /// <param name="mnemonic">Mnemonic name</param>
    /// <returns>Color RGB value</returns>
    public uint GetColorByMnemonic(string mnemonic)
    {
      // An unknown name gives 0, which matches none of the standard colours because all of them
      // have alpha 0xFF.
      if (!mnemonicsDict.ContainsKey(mnemonic))
        return 0;
      return mnemonicsDict[mnemonic];
    }

    /// <summary>
    /// Get the mnemonic name by the color
    /// </summary>
    /// <param name="color">Color</param>
    /// <returns>Mnemonic name</returns>
    public string GetMnemonicByColor(uint color)
    {
      // Any colour value finds an entry through the tolerant comparer, so this returns the nearest
      // standard name instead of throwing.
      return touchColorsDict[color];
    }

    /// <summary>
    /// Interchange red and blue components
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    public static uint InterchangeRAndBInColor(uint color)
    {
      uint r = (color & 0xFF0000) >> 16;
      uint g = (color & 0x00FF00) >> 8;
      uint b = (color & 0x0000FF);
      // The result always has alpha 0xFF, whatever the input alpha was. For example, 0x00123456
      // becomes 0xFF563412.
      return ((uint)0xFF << 24) + (b << 16) + (g << 8) + r;

    }
  }
}
