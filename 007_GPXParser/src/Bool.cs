/*
 * Holds a boolean that can be unset: IsNull stays true until Value is assigned, so a missing flag
 * differs from an explicit false.
 */
using System;

namespace GPXParser
{
  public class Bool
  {
    bool value;
    bool isNull = true;

    public Bool()
    {
      isNull = true;
    }

    public bool IsNull
    {
      get
      {
        return isNull;
      }
    }

    public bool Value
    {
      get
      {
        return value;
      }
      set
      {
        this.value = value;
        isNull = false;
      }
    }

    /// <summary>
    /// Tries Boolean.Parse first, then accepts "1" or "0"; any other input, null included, leaves
    /// IsNull true.
    /// </summary>
    public static Bool Parse(string value)
    {
      Bool b = new Bool();
      try
      {
        b.Value = Boolean.Parse(value);
        return b;
      }
      catch
      {
      }

      if (value == "1")
      {
        b.Value = true;
      }
      if (value == "0")
      {
        b.Value = false;
      }
      return b;
    }
  }
}
