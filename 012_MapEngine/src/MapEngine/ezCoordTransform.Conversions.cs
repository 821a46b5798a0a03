using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace MapEngine
{
  public abstract partial class CoordinateTransform
  {
    public string Name { get { return name; } }

    /// <summary>
    /// Converts coordinates of the current system back to WGS-84 longitude/latitude, the
    /// latitude in map form (negated, as everywhere the map code uses it).
    /// </summary>
    public unsafe bool ConvertCoordinatesToWGS84(MPoint sourceCS, ref MPoint outCS)
    {
      if (coordinateSystem == geogrWGS84)
      {
        outCS = sourceCS;
        return true;
      }
      double x = sourceCS.x, y = sourceCS.y;
      if (!CS_CoordinateSystem.Transform(coordinateSystem, geogrWGS84, ref x, ref y)) { return false; }
      outCS.x = x;
      outCS.y = -y;
      return true;
    }

    /// <summary>
    /// Frees the coordinate systems this transform holds.
    /// </summary>
    protected unsafe void ReleaseResources()
    {
      if (coordinateSystem != geogrWGS84) { CS_CoordinateSystem.Release(coordinateSystem); }
      CS_CoordinateSystem.Release(geogrWGS84);
      coordinateSystem = null;
      geogrWGS84 = null;
    }

    /// <summary>
    /// Reads one number written with a '.' decimal point.
    /// </summary>
    protected static bool ParseNumber(string text, out double value)
    {
      return double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>
    /// Splits "a, b" (or "a b") into its two parts; false when there are not two.
    /// </summary>
    protected static bool SplitPair(string coordinates, out string first, out string second)
    {
      first = second = null;
      string text = coordinates.Trim();
      int index = text.IndexOf(',');
      if (index < 0) { index = text.IndexOf(' '); }
      if (index < 0) { return false; }
      first = text.Substring(0, index);
      second = text.Substring(index + 1);
      return first.Trim() != "" && second.Trim() != "";
    }
  }

  public partial class GeographicCoordinateTransform
  {
    public unsafe GeographicCoordinateTransform()
    {
      name = "Geographic";
      geogrWGS84 = CS_CoordinateSystem.CreateGeographicWGS84();
      coordinateSystem = geogrWGS84;
      format = GeographicCoordinatesFormat.DegMinSec;
    }

    public override bool ConvertCoordinatesToCurrentCS(MPoint targetCS, ref MPoint outCS)
    {
      outCS = targetCS;
      return true;
    }

    /// <summary>
    /// Longitude then latitude, in the current format: "E15.500000°", "E15°30.000'" or
    /// "E15°30'00.0\"" (W for negative longitudes; y is the map's negated latitude, so a
    /// negative y is N).
    /// </summary>
    public override List<string> GetCoordinatesInfo(double x, double y)
    {
      List<string> strList = new List<string>();
      strList.Add(FormatDegrees(x, 'E', 'W'));
      strList.Add(FormatDegrees(-y, 'N', 'S'));
      return strList;
    }

    /// <summary>
    /// Parses "latitude, longitude", the order GetCoordinatesString writes; y is returned in map
    /// form (negated latitude).
    /// </summary>
    public override CoordinatesError ParseCoordinates(string coordinates, ref double x, ref double y)
    {
      string latText, lonText;
      if (!SplitPair(coordinates, out latText, out lonText)) { return CoordinatesError.LonAndLatError; }
      // A pair written longitude first is recognised by its letters.
      if (latText.ToUpper().IndexOfAny(new char[] { 'E', 'W' }) >= 0 || lonText.ToUpper().IndexOfAny(new char[] { 'N', 'S' }) >= 0)
      {
        string t = latText; latText = lonText; lonText = t;
      }
      return ParseCoordinates(lonText, latText, ref x, ref y);
    }

    public override CoordinatesError ParseCoordinates(string xCoordinate, string yCoordinate, ref double x, ref double y)
    {
      double lon, lat;
      bool lonOk = ParseDegrees(xCoordinate, 'E', 'W', 180.0, out lon);
      bool latOk = ParseDegrees(yCoordinate, 'N', 'S', 90.0, out lat);
      if (!lonOk && !latOk) { return CoordinatesError.LonAndLatError; }
      if (!lonOk) { return CoordinatesError.LongitudeError; }
      if (!latOk) { return CoordinatesError.LatitudeError; }
      x = lon;
      y = -lat;
      return CoordinatesError.OK;
    }

    private string FormatDegrees(double value, char positive, char negative)
    {
      string text = (value < 0 ? negative : positive).ToString();
      CultureInfo inv = CultureInfo.InvariantCulture;
      switch (format)
      {
        case GeographicCoordinatesFormat.Deg:
          return text + GetRoundDeg(value, 6).ToString("0.000000", inv) + "°";
        case GeographicCoordinatesFormat.DegMin:
        {
          int deg = (int)Math.Abs(value);
          double min = GetRoundMin(value, 3);
          if (min >= 60) { deg++; min -= 60; }
          return text + deg.ToString(inv) + "°" + min.ToString("00.000", inv) + "'";
        }
        default:
        {
          double seconds = Math.Round(Math.Abs(value) * 3600.0, 1);
          int deg = (int)(seconds / 3600.0);
          int min = (int)((seconds - deg * 3600.0) / 60.0);
          double sec = seconds - deg * 3600.0 - min * 60.0;
          return text + deg.ToString(inv) + "°" + min.ToString("00", inv) + "'" + sec.ToString("00.0", inv) + "\"";
        }
      }
    }

    /// <summary>
    /// Reads degrees, degrees and minutes, or degrees, minutes and seconds, separated by °, ', "
    /// or spaces, with a hemisphere letter or a minus sign.
    /// </summary>
    private static bool ParseDegrees(string text, char positive, char negative, double max, out double value)
    {
      value = 0;
      string s = text.Trim().ToUpper();
      double sign = 1.0;
      if (s.IndexOf(negative) >= 0) { sign = -sign; s = s.Replace(negative, ' '); }
      else { s = s.Replace(positive, ' '); }
      s = s.Trim();
      if (s.StartsWith("-")) { sign = -sign; s = s.Substring(1); }
      string[] parts = s.Split(new char[] { '°', '\'', '"', ' ' }, StringSplitOptions.RemoveEmptyEntries);
      if (parts.Length < 1 || parts.Length > 3) { return false; }
      double[] numbers = new double[parts.Length];
      for (int i = 0; i < parts.Length; i++)
      {
        if (!ParseNumber(parts[i], out numbers[i]) || numbers[i] < 0) { return false; }
        if (i > 0 && numbers[i] >= 60) { return false; }
      }
      double result = numbers[0];
      if (parts.Length > 1) { result += numbers[1] / 60.0; }
      if (parts.Length > 2) { result += numbers[2] / 3600.0; }
      if (result > max) { return false; }
      value = sign * result;
      return true;
    }
  }

  public partial class CustomCoordinateTransform
  {
    /// <summary>
    /// Works on its own copies of the two systems, so the definition it came from may go.
    /// </summary>
    public unsafe CustomCoordinateTransform(CS_CoordinateSystem* cs_info, CS_CoordinateSystem* geogrWGS84)
    {
      this.coordinateSystem = CS_CoordinateSystem.Create(CS_CoordinateSystem.Get(cs_info));
      this.geogrWGS84 = (geogrWGS84 != null) ? CS_CoordinateSystem.Create(CS_CoordinateSystem.Get(geogrWGS84)) : CS_CoordinateSystem.CreateGeographicWGS84();
      this.name = CS_CoordinateSystem.Get(cs_info).Name;
    }

    protected CustomCoordinateTransform() { }

    public unsafe string WKT
    {
      get
      {
        ProjNet.CoordinateSystems.CoordinateSystem cs = CS_CoordinateSystem.Get(coordinateSystem);
        return cs == null ? null : CS_CoordinateSystem.Definition(cs);
      }
    }

    /// <summary>
    /// targetCS is longitude and map-form (negated) latitude.
    /// </summary>
    public override unsafe bool ConvertCoordinatesToCurrentCS(MPoint targetCS, ref MPoint outCS)
    {
      double x = targetCS.x, y = -targetCS.y;
      if (!CS_CoordinateSystem.Transform(geogrWGS84, coordinateSystem, ref x, ref y)) { return false; }
      outCS.x = x;
      outCS.y = y;
      return true;
    }

    /// <summary>
    /// Parses "easting, northing" as GetCoordinatesString writes it (after the zone for UTM).
    /// </summary>
    public override CoordinatesError ParseCoordinates(string coordinates, ref double x, ref double y)
    {
      string eastText, northText;
      if (!SplitPair(coordinates, out eastText, out northText)) { return CoordinatesError.LonAndLatError; }
      return ParseCoordinates(eastText, northText, ref x, ref y);
    }

    /// <summary>
    /// Reads easting and northing ("500000E", "5538631N" or plain numbers) and converts them to
    /// WGS-84 longitude/latitude.
    /// </summary>
    public override unsafe CoordinatesError ParseCoordinates(string xCoordinate, string yCoordinate, ref double x, ref double y)
    {
      if (coordinateSystem == null) { return CoordinatesError.UTMZoneError; }
      double east, north;
      bool eastOk = ParseNumber(xCoordinate.Trim().ToUpper().TrimEnd('E'), out east);
      bool northOk = ParseNumber(yCoordinate.Trim().ToUpper().TrimEnd('N'), out north);
      if (!eastOk && !northOk) { return CoordinatesError.LonAndLatError; }
      if (!eastOk) { return CoordinatesError.LongitudeError; }
      if (!northOk) { return CoordinatesError.LatitudeError; }
      MPoint wgs84 = new MPoint();
      // ConvertCoordinatesToWGS84 gives the map's negated latitude.
      if (!ConvertCoordinatesToWGS84(new MPoint(east, north), ref wgs84) || !wgs84.IsValid()) { return CoordinatesError.LonAndLatError; }
      x = wgs84.x;
      y = wgs84.y;
      return CoordinatesError.OK;
    }

    public override unsafe bool IsValid() { return coordinateSystem != null; }
  }

  public partial class UTMCoordinateTransform
  {
    public unsafe UTMCoordinateTransform()
    {
      name = "UTM";
      geogrWGS84 = CS_CoordinateSystem.CreateGeographicWGS84();
      coordinateSystem = null;
      zoneName = null;
    }

    /// <summary>
    /// Takes a zone name such as "33U" (number 1-60, latitude band C-X without I and O; a
    /// number alone is a northern zone).
    /// </summary>
    public override bool SetCurrentUTMZone(string zone)
    {
      string text = zone.Trim().ToUpper();
      int digits = 0;
      while (digits < text.Length && char.IsDigit(text[digits])) { digits++; }
      int zoneNum;
      if (digits == 0 || !int.TryParse(text.Substring(0, digits), out zoneNum) || zoneNum < 1 || zoneNum > 60) { return false; }
      string band = text.Substring(digits).Trim();
      if (band.Length > 1 || (band.Length == 1 && "CDEFGHJKLMNPQRSTUVWX".IndexOf(band[0]) < 0)) { return false; }
      bool south = band.Length == 1 && band[0] < 'N';
      zoneName = zoneNum.ToString() + band;
      this.SetCurrentUTMZone(zoneNum, !south);
      return true;
    }

    /// <summary>
    /// Switches the projection to the zone; north false selects the southern-hemisphere false
    /// northing.
    /// </summary>
    private unsafe void SetCurrentUTMZone(int zone, bool north)
    {
      CS_CoordinateSystem.Release(coordinateSystem);
      coordinateSystem = CS_CoordinateSystem.CreateUTM(zone, north);
    }
  }

  public partial class CoordinateTransformCollection
  {
    /// <summary>
    /// Adds the item's definition; a text that describes no coordinate system is not added (the
    /// count stays as it was).
    /// </summary>
    public unsafe void Add(ItemCT item)
    {
      if (this.factory == null) { this.InitializeFactory(); }
      this.factory->AddCoordinateSystemDef(item.WKT);
    }

    private unsafe void InitializeFactory()
    {
      this.factory = COGCSCoordinateSystemFactory.Create(this.fileName);
    }

    private unsafe void ReleaseResources()
    {
      COGCSCoordinateSystemFactory.Release(this.factory);
      this.factory = null;
    }
  }
}

namespace MapEngine
{
  public partial class CoordinateTransformFactory
  {
    /// <summary>
    /// Sets up the shared transforms: geographic (current at first), UTM, and the collections of
    /// user systems (DataFolder\UserCoordinateSystems.txt) and predefined systems
    /// (StartupPath\CoordinateSystems.txt), one WKT definition a line.
    /// </summary>
    public unsafe CoordinateTransformFactory()
    {
      geographicCT = new GeographicCoordinateTransform();
      utmCT = new UTMCoordinateTransform();
      userCTCollection = new CoordinateTransformCollection(MapEngine2.DataFolder + "UserCoordinateSystems.txt", geographicCT.GeogrWGS84);
      predefinedCTCollection = new CoordinateTransformCollection(Application.StartupPath + "\\CoordinateSystems.txt", geographicCT.GeogrWGS84);
      currentCT = geographicCT;
    }
  }
}
