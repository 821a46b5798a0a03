using System;
using System.Collections.Generic;
using System.IO;

namespace MapEngine
{ 
  /// <summary>
  /// Перечисление тайпов возможных преобразований координат
  /// </summary>
  public enum CoordinateTransformType { Geographic = 0, UTM, Custom };

  /// <summary>
  /// Абстрактный класс предка для всех преобразователей координат
  /// </summary>
  public abstract partial class CoordinateTransform
  {
    /// <summary>
    /// Конструктор класса
    /// </summary>
    public CoordinateTransform() {}

     /// <summary>
     /// Имя системы координат
     /// </summary>
     protected string name;

     /// <summary>
     /// Объект, описывающий текущую систему координат
     /// </summary>
     protected unsafe CS_CoordinateSystem* coordinateSystem;

     /// <summary>
     /// Объект, описывающий систему координат с типом Geographic и датумом WGS84
     /// </summary>
     protected unsafe CS_CoordinateSystem* geogrWGS84;

     /// <summary>
     /// Выполняет установку текущей UTM зоны. Для остальных сиситем координат не реализован
     /// </summary>
     /// <param name="zone">Устанавливаемой UTM зоны в строковом виде.</param>
     /// <returns>Результат установки</returns>
     public virtual bool SetCurrentUTMZone(string zone) 
     { 
       // The base transform has no zones, so it always reports failure; only the UTM transform
       // overrides this.
       return false;
     }

     /// <summary>
     /// Выполняет преобразование координат из текущей системы координат
     /// в заданную
     /// </summary>
     /// <param name="targetCS">Преобразуемые координаты в формате .mp</param>
     /// <param name="outCS">Выходные координаты в формате .mp</param>
     /// <returns>Результат преобразования</returns>
     public abstract bool ConvertCoordinatesToCurrentCS(MPoint targetCS, ref MPoint outCS);

     /// <summary>
     /// Вычисляет координаты по долготе и широте в формате WGS-84 в текущей системе координат
     /// и переводит их в строковое представление
     /// </summary>
     /// <param name="x">Долгота в формате .mp</param>
     /// <param name="y">Широта в формате .mp</param>
     /// <returns>Строковое представление координат точки</returns>
     public abstract List<string> GetCoordinatesInfo(double x, double y);

     /// <summary>
     /// Вычисляет координаты по долготе и широте в формате WGS-84 в текущей системе координат
     /// и переводит их в строковое представление
     /// </summary>
     /// <param name="x">Долгота в формате .mp</param>
     /// <param name="y">Широта в формате .mp</param>
     /// <returns>Строковое представление координат точки</returns>
     public abstract string GetCoordinatesString(double x, double y);

     /// <summary>
     /// Парсит строку в значения координат
     /// </summary>
     /// <param name="coordinates">Строка</param>
     /// <param name="x">Координата по долготе</param>
     /// <param name="y">Координата по широте</param>
     /// <returns>Результат в виде перечисления</returns>
     public abstract CoordinatesError ParseCoordinates(string coordinates, ref double x, ref double y);

     /// <summary>
     /// Парсит пару строк в значения координат
     /// </summary>
     /// <param name="xCoordinate">Координата по долготе в строковом формате</param>
     /// <param name="yCoordinate">Координата по широте в строковом формате</param>
     /// <param name="x">Координата по долготе</param>
     /// <param name="y">Координата по широте</param>
     /// <returns>Результат в виде перечисления</returns>
     public abstract CoordinatesError ParseCoordinates(string xCoordinate, string yCoordinate,
       ref double x, ref double y);

     /// <summary>
     /// Проверяет, является ли текущая система координат валидной
     /// </summary>
     /// <returns>Результат проверки</returns>
     public abstract bool IsValid();

     /// <summary>
     /// Getter для типа системы координат
     /// </summary>
     public abstract CoordinateTransformType Type { get; }
  }

  /// <summary>
  /// Преобразователь координат для географической системы координат (lat/lon)
  /// </summary>
  public partial class GeographicCoordinateTransform: CoordinateTransform, IDisposable
  {
    /// <summary>
    /// Формат записи координат
    /// </summary>
    public GeographicCoordinatesFormat format;

    /// <summary>
    /// Указатель фабрики для работы с системами координат
    /// </summary>
    private unsafe COGCSCoordinateSystemFactory* factory;

    private void Destroy()
    {
      ReleaseResources();
    }

    /// <summary>
    /// Geographic output is latitude first: item 1 then item 0, the reverse of the custom transform
    /// order.
    /// </summary>
    public override string GetCoordinatesString(double x, double y)
    {
      List<string> strRes = this.GetCoordinatesInfo(x, y);
      // Returns an empty string instead of indexing a short list when fewer than two parts come
      // back.
      if (strRes.Count < 2) { return ""; }
      return strRes[1] + ", " + strRes[0];
    }

    public override bool IsValid() { return true; }

    public unsafe CS_CoordinateSystem* GeogrWGS84 { get { return geogrWGS84; } }

    public override CoordinateTransformType Type { get { return CoordinateTransformType.Geographic; } }

    /// <summary>
    /// Rounds the absolute value to the given number of decimals, so the sign is dropped here.
    /// Results below 0.0001 become 0. Example: -12.34567 with accuracy 3 gives 12.346.
    /// </summary>
    private double GetRoundDeg(double value, int accuracy)
    {
      double t1 = Math.Floor(Math.Pow(10, accuracy) * Math.Abs(value) + 0.5);
      double newVal = t1 / Math.Pow(10, accuracy);
      if (newVal < 0.0001)
      {
        newVal = 0;
      }
      return newVal;
    }

    /// <summary>
    /// Returns only the minutes part of |value|, rounded. Example: 12.5 with accuracy 1 gives 30.0;
    /// whole degrees must be taken separately.
    /// </summary>
    private double GetRoundMin(double value, int accuracy)
    {
      double temp = Math.Abs(value);
      int wholeDeg = (int)temp;
      double minutes = (temp - wholeDeg) * 60;
      double t1 = Math.Floor(Math.Pow(10, accuracy) * minutes + 0.5);
      minutes = t1 / Math.Pow(10, accuracy);
      return minutes;
    }

    /// <summary>
    /// Both paths end in ReleaseResources; the disposing path goes through Destroy.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        Destroy();
      }
      else
      {
        ReleaseResources();
      }
    }

    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
  }

  /// <summary>
  /// Преобразователь координат для пользовательских и предустановленных систем координат
  /// </summary>
  public partial class CustomCoordinateTransform : CoordinateTransform
  {
    /// <summary>
    /// Rounds the projected coordinates to whole units. Easting is tagged "E" and northing "N". The
    /// list order is easting, northing.
    /// </summary>
    public override List<string> GetCoordinatesInfo(double x, double y)
    {
      List<string> strList;                                                     
      string strNS = "", strEW = "";
      string dmsToStrBuf;
      MPoint lonLatInGeogr = new MPoint();
      lonLatInGeogr.x = x;
      lonLatInGeogr.y = y;
      MPoint coordsDSPMercator = new MPoint();
      // The return value is ignored, so if conversion fails the output is built from a zero point.
      this.ConvertCoordinatesToCurrentCS(lonLatInGeogr, ref coordsDSPMercator);

      int round;
      // Floor(v + 0.5) rounds halves upward. Example: 2.5 gives 3 and -2.5 gives -2.
      round = (int)Math.Floor(coordsDSPMercator.x + 0.5);
      dmsToStrBuf = round.ToString();
      strEW = strEW + dmsToStrBuf + "E";
      round = (int)Math.Floor(coordsDSPMercator.y + 0.5);
      dmsToStrBuf = round.ToString();
      strNS = strNS + dmsToStrBuf + "N";
      strList = new List<string>();
      strList.Add(strEW);
      strList.Add(strNS);
      return strList;
    }

    public override string GetCoordinatesString(double x, double y)
    {
      List<string> strRes = this.GetCoordinatesInfo(x, y);
      if (strRes.Count < 2) { return ""; }
      return strRes[0] + ", " + strRes[1];
    }

    public override CoordinateTransformType Type { get { return CoordinateTransformType.Custom; } }
  }

  /// <summary>
  /// Преобразователь координат для разновидности пользовательских систем координат с типом UTM
  /// </summary>
  public partial class UTMCoordinateTransform : CustomCoordinateTransform, IDisposable
  {
    /// <summary>
    /// Имя текущей UTM зоны
    /// </summary>
    private string zoneName;

    /// <summary>
    /// Указатель фабрики для работы с системами координат
    /// </summary>
    private unsafe COGCSCoordinateSystemFactory* factory;

    private void Destroy()
    {
      ReleaseResources();
    }

    /// <summary>
    /// Chooses the zone from the point itself before projecting, so one instance can switch zones
    /// between calls.
    /// </summary>
    public override bool ConvertCoordinatesToCurrentCS(MPoint targetCS, ref MPoint outCS)
    {
      if (!this.SetCurrentUTMZone(targetCS.x, targetCS.y)) { return false; }
      return base.ConvertCoordinatesToCurrentCS(targetCS, ref outCS);
    }

    public override List<string> GetCoordinatesInfo(double x, double y)
    {
      List<string> strRes = new List<string>();
      // Returns an empty list when no UTM zone covers the point. This means GetCoordinatesString
      // sees fewer than three items and returns "".
      if(!this.SetCurrentUTMZone(x, y)) { return strRes; }
      List<string> temp = base.GetCoordinatesInfo(x, y);
      foreach( string item in temp)
      {
        strRes.Add(item);
      }
      // The zone name is appended last, giving the order easting, northing, zone.
      strRes.Add(zoneName);
      return strRes;
    }

    public override string GetCoordinatesString(double x, double y)
    {
      List<string> strRes = GetCoordinatesInfo(x, y);
      if (strRes.Count < 3) { return ""; }
      // Shown as zone first. Example: "33U, 500000E, 5500000N".
      return strRes[2] + ", " + strRes[0] + ", " + strRes[1];
    }

    /// <summary>
    /// The first token (up to a space or comma) is taken as the zone name. The remainder goes to
    /// the base parser as the coordinate pair.
    /// </summary>
    public override CoordinatesError ParseCoordinates(string coordinates, ref double x, ref double y)
    {
      string res = coordinates;
      if (coordinates.Length > 0)
        while (res[0] == ' ')
        {
          res = res.Remove(0, 1);
          if (res.Length == 0)
            break;
	      }
      // Сплит строки по пробелу
      int indexSpace = res.IndexOf(" ");
      // The separator is whichever of space or comma comes first; -1 means that separator is
      // absent.
      int indexComa = res.IndexOf(",");
      int index = (indexComa < 0) ? indexSpace : ((indexSpace < 0) ? indexComa : ((indexSpace < indexComa) ? indexSpace : indexComa));
      if (index < 0) { index = res.Length; }
      string xCoord = res.Substring(0, index);
      // When the zone is the last or only token, res still holds it and is passed on unchanged.
      if (index < res.Length - 1)
      {
        res = res.Remove(0, index + 1);
      }

      if (!this.SetCurrentUTMZone(xCoord)) { return CoordinatesError.UTMZoneError; }
      return base.ParseCoordinates(res, ref x, ref y);
    }

    /// <summary>
    /// Computes the zone name from longitude/latitude and switches to it only when it differs.
    /// Latitude comes in map form (negated: north is negative), so -84 is the northern limit.
    /// Returns false north of 84 degrees or outside zones 1–60.
    /// </summary>
    private bool SetCurrentUTMZone(double coordX, double coordY)
    {
      // Latitude bands from north to south: index 0 is X at the top (72–84 degrees). Each step
      // south covers 8 degrees down to C.
      string letters = "XWVUTSRQPNMLKJHGFEDC";
      if (coordY >= -84.0)
      {
        int num = 0;
        // Everything at 72 degrees north and above maps to index 0, the 12-degree X band.
        // Example: 50 degrees north (coordY -50) gives (30/8) = 3, letter U.
        if (coordY > -72.0)
        {
          num = (int)((coordY + 80.0) / 8.0);
          if (num < 0) { return false; }
        }
        if (num < letters.Length)
        {
          int zoneNum = 0;
          // Index 0 (band X) uses the widened zones 31, 33, 35, 37 exceptions as coded here: 0–9
          // gives 31, 9–21 gives 33, 21–33 gives 35 and 33–42 gives 37.
          if (num == 0)
          {	
            if (coordX > 0 && coordX <= 9)
            {
              zoneNum = 31;
            }
            else if (coordX > 9 && coordX <= 21)
            {
              zoneNum = 33;
            }
            else if (coordX > 21 && coordX <= 33)
            {
              zoneNum = 35;
            }
            else if (coordX > 33 && coordX <= 42)
            {
              zoneNum = 37;
            }
            else
            {
              zoneNum = (int)((coordX + 180.0) / 6.0 + 1);
            }
          }
          else if (num == 2)
          {
            if (coordX > 0 && coordX <= 3)
            {
              zoneNum = 31;
            }
            else if (coordX > 3 && coordX <= 12)
            {
              zoneNum = 32;
            }
            else
            {
              zoneNum = (int)((coordX + 180.0) / 6.0 + 1);
            }
          }
          else
          {
            // Standard 6-degree zones. Example: longitude 15 gives (195/6)+1 = 33.
            zoneNum = (int)((coordX + 180.0) / 6.0 + 1);
          }
          int buf = zoneNum;
          string zoneNumStr = buf.ToString();
          zoneNumStr = zoneNumStr + letters[num];
          // If the zone is unchanged, no reconfiguration is made.
          if (zoneName == zoneNumStr) { return true; }

          if (zoneNum >= 1 && zoneNum <= 60)
          {
            zoneName = zoneNumStr;
            // Map latitudes are negated, so a negative coordY is in the northern hemisphere.
            byte northernHemisphere = coordY < 0 ? (byte)1 : (byte)0;
            this.SetCurrentUTMZone(zoneNum, northernHemisphere == 1);
            return true;
          }
        }
      }
      return false;
    }

    public override bool IsValid() { return true; }

    public override CoordinateTransformType Type { get { return CoordinateTransformType.UTM; } }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        Destroy();
      }
      else
      {
        ReleaseResources();
      }
    }

    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
  }

  /// <summary>
  /// Класс, описывающий единичный элемент пользовательской системы координат в  коллекции пользовательских систем координат
  /// </summary>
  public class ItemCT
  {
    /// <summary>
    /// Имя пользовательской системы координат
    /// </summary>
     private string name;

    /// <summary>
     /// Описание пользовательской системы координат в формате Well-Known Text
     /// </summary>
     private string wkt;

     /// <summary>
     /// Преобразователь для пользовательских и предустановленных систем координат
     /// </summary>
     private CustomCoordinateTransform customCT;

     /// <summary>
     /// Конструктор структуры ItemCT
     /// </summary>
     public unsafe ItemCT(CS_CoordinateSystem* cs_info, CS_CoordinateSystem* geogrWGS84)
     {
       CustomCoordinateTransform ct = new CustomCoordinateTransform(cs_info, geogrWGS84);
       this.customCT = ct;
       wkt = ct.WKT;
       name = customCT.Name;
     }

     public ItemCT(string wktString)
     {
       wkt = wktString;
       name = null;
       customCT = null;
     }

     /// <summary>
     /// Getter для имени пользовательской системы координат
     /// </summary>
     public string Name { get { return name; } }

     /// <summary>
     /// Getter для описания пользовательской системы координат в формате Well-Known Text
     /// </summary>
     public string WKT { get { return wkt; } }

     /// <summary>
     /// Getter для преобразователя для пользовательских и предустановленных систем координат
     /// </summary>
     public CustomCoordinateTransform CoordinateTransform {get { return customCT; }}
  }

  /// <summary>
  /// Класс, описывающий коллекцию пользовательских систем координат
  /// </summary>
  public partial class CoordinateTransformCollection: IDisposable
  {
    /// <summary>
    /// Указатель фабрики для работы с системами координат
    /// </summary>
    private unsafe COGCSCoordinateSystemFactory* factory;

    /// <summary>
    /// Имя файла, где хранится описание пользовательских систем координат
    /// </summary>
    private string fileName;

    /// <summary>
    /// Объект, описывающий систему координат типа Geographic и датумом WGS84
    /// </summary>
    private unsafe CS_CoordinateSystem* geogrWGS84;

    /// <summary>
    /// The factory is created lazily on first access, so a collection whose file is missing stays
    /// without a factory until it is used.
    /// </summary>
    public unsafe CoordinateTransformCollection(string fileName, CS_CoordinateSystem* geogrWGS84)
    {
      this.fileName = fileName;
      this.geogrWGS84 = geogrWGS84;
      this.factory = null;
    }

    private void Destroy()
    {
      ReleaseResources();
    }

    public unsafe int Count
    {
      get
      {
        if(this.factory == null)
          { this.InitializeFactory(); }
        // Every accessor first makes sure the factory exists, because csInfo is read through it.
        return this.factory->csInfo->count;
      }
    }

    public unsafe void Clear()
    {
      if (this.factory == null) { this.InitializeFactory(); }
      this.factory->ClearCoordinateSystemDefinitions();
    }

    public unsafe void RemoveAt(int index)
    {
      if (this.factory == null) { this.InitializeFactory(); }
      COGCSInfoArray* csInfo = this.factory->csInfo;
      // Out-of-range indices are ignored silently.
      if (index >= 0 && index < csInfo->count)
      {
        CS_Info* csDefArrItem = csInfo->GetCSInfoByIndex(index);
        this.factory->RemoveCoordinateSystemDef(csDefArrItem);
      }
    }

    /// <summary>
    /// Operator subscript
    /// </summary>
    /// <param name="num">Номер элемента на пользовательской системы координат</param>
    /// <returns>Значение коллекции пользовательских систем координат для заданного индекса</returns>
    public unsafe ItemCT op_Subscript(int num)
    {
      if (this.factory == null) { this.InitializeFactory(); }
      COGCSInfoArray* csInfo = this.factory->csInfo;
      if (num >= 0 && num < csInfo->count)
      {
        CS_Info* csDefArrItem = csInfo->GetCSInfoByIndex(num);
        return new ItemCT((CS_CoordinateSystem*)csDefArrItem, geogrWGS84);
      }
      // Out-of-range indices return null instead of throwing.
      return null;
    }

    /// <summary>
    /// Getter имени файла, где хранится описание пользовательских систем координат
    /// </summary>
    public string FileName { get { return this.fileName; } }

    /// <summary>
    /// Проверяет существует ли описанный файл
    /// </summary>
    /// <returns>Результат проверки</returns>
    public unsafe bool IsEmpty()
    {
      // The collection counts as empty only while no factory is loaded and the file does not
      // exist.
      if (this.factory == null && !File.Exists(this.fileName)) { return true; }
      return false;
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        Destroy();
      }
      else
      {
        ReleaseResources();
      }
    }

    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
  }

  /// <summary>
  /// Singleton класс - фабрика всех преобразователей координат, с которыми работает SDK
  /// </summary>
  public partial class CoordinateTransformFactory: IDisposable
  {
    /// <summary>
    /// Текущий преобразователь
    /// </summary>
    public static CoordinateTransform currentCT;

    /// <summary>
    /// Коллекция пользовательских систем координат
    /// </summary>
    private static CoordinateTransformCollection userCTCollection;

    /// <summary>
    /// Коллекция предустановленных систем координат
    /// </summary>
    private static CoordinateTransformCollection predefinedCTCollection;

    /// <summary>
    /// Преобразователь географической системы координат
    /// </summary>
    private static GeographicCoordinateTransform geographicCT;

    /// <summary>
    /// Преобразователь UTM системы координат
    /// </summary>
    private static UTMCoordinateTransform utmCT;

    public static CoordinateTransformCollection UserCTCollection { get { return userCTCollection; } }

    public static CoordinateTransformCollection PredefinedCTCollection { get { return predefinedCTCollection; } }

    public static GeographicCoordinateTransform GeographicCT { get { return geographicCT; } }

    public static UTMCoordinateTransform UTMCT { get { return utmCT; } }

    /// <summary>
    /// Returns "baseName N" with the smallest N from 1 upward that no user system already uses.
    /// Example: if "UTM 1" is taken, "UTM 2" is returned.
    /// </summary>
    public static string GetDefaultCSName(string baseName)
    {
      int num = 1;
      string left = baseName + " ";
      string text = left + num.ToString();
      if (CSNameIsUsed(text))
      {
        do
        {
          num++;
          text = left + num.ToString();
        }
        while (CSNameIsUsed(text));
      }
      return text;
    }

    public static bool CSNameIsUsed(string CSName)
    {
      for (int i = 0; i < userCTCollection.Count; i++)
      {
        // Compares only the third '/'-separated part of each stored name. Names with a different
        // number of parts yield null and never match.
        if (GetZoneName(userCTCollection.op_Subscript(i).Name) == CSName) 
        { 
          return true;
        }
      }
      return false;
    }

    private static string GetZoneName(string fullName)
    {
      string zone = null;
      char[] separator = new char[] { '/' };
      string[] strArray = fullName.Split(separator);
      if (strArray.Length == 3) { zone = strArray[2]; }
      return zone;
    }

    protected virtual void Dispose(bool disposing)
    {
    }

    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }

    static CoordinateTransformFactory()
    {
    }
  }

  /// <summary>
  /// Класс, содержащий статические функции для работы с координатами 
  /// </summary>
  public class CoordinatesConvertor
  {
    /// <summary>
    /// Projects the point and converts it back. The system counts as valid only if the round trip
    /// returns within 0.00001 degrees on both axes.
    /// </summary>
    public static bool CSIsValidForCoordinates(double x, double y)
    {
      MPoint coordsInCurrentCS = new MPoint();
      MPoint coordsWGS84 = new MPoint();
      MPoint point = new MPoint();
      point.x = x;
      point.y = y;
      if (!CoordinateTransformFactory.currentCT.ConvertCoordinatesToCurrentCS(point, ref coordsInCurrentCS))
      {
        return false;
      }
      coordsWGS84 = new MPoint();
      CoordinateTransformFactory.currentCT.ConvertCoordinatesToWGS84(coordsInCurrentCS, ref coordsWGS84);
      // Both longitudes are shifted into the range 0–360 so that, for example, -10 and 350 compare
      // equal.
      if (coordsWGS84.x > 360) { coordsWGS84.x -= 360; }
      if (coordsWGS84.x < 0) { coordsWGS84.x += 360; }
      if (point.x > 360) { point.x -= 360; }
      if (point.x < 0) { point.x += 360; }
      byte result = (System.Math.Abs((coordsWGS84.x - point.x)) < 0.00001
        && System.Math.Abs((coordsWGS84.y - point.y)) < 0.00001) ? (byte)1 : (byte)0;
      return result == 1;
    }

    /// <summary>
    /// Parses a pair of coordinate texts in the current coordinate system into a point
    /// (longitude and map-form latitude).
    /// </summary>
    public static CoordinatesError ParseCoordinates(string xCoordinate, string yCoordinate, ref MPoint point)
    {
      return CoordinateTransformFactory.currentCT.ParseCoordinates(xCoordinate, yCoordinate, ref point.x, ref point.y);
    }

    /// <summary>
    /// Parses a geographic longitude ("12.5W", "E12°30'").
    /// </summary>
    public static CoordinatesError ParseLongitude(string str, ref double longitude)
    {
      double x = 0, y = 0;
      CoordinatesError err = CoordinateTransformFactory.GeographicCT.ParseCoordinates(str, "0", ref x, ref y);
      if (err == CoordinatesError.OK) { longitude = x; }
      return err;
    }

    /// <summary>
    /// Parses a geographic latitude ("80N"); the value comes back in map form (negated).
    /// </summary>
    public static CoordinatesError ParseLatitude(string str, ref double latitude)
    {
      double x = 0, y = 0;
      CoordinatesError err = CoordinateTransformFactory.GeographicCT.ParseCoordinates("0", str, ref x, ref y);
      if (err == CoordinatesError.OK) { latitude = y; }
      return err;
    }

    public static double ParseElevation(string str)
    {
      str = str.ToUpper();
      string strUnits = MeasureSystem.CurrentMeasureUnit.minLengthUnitName.ToUpper();
      string strMetricUnits = MeasureSystem.MetricMeasureUnit.minLengthUnitName.ToUpper();
      int index = str.IndexOf(strUnits);
      double res;
      if (index < 0)
      {
        index = str.IndexOf(strMetricUnits);
        if (index < 0)
        {
          res = System.Convert.ToDouble(str);
          res = MeasureSystem.CurrentSmallToMetersUnits(res);
        }
        else // strMetricUnits
        {
          // Text with the metric suffix is already in meters, so no conversion is applied.
          str = str.Remove(index, strMetricUnits.Length);
          res = System.Convert.ToDouble(str);
        }
      }
      else // strUnits
      {
        str = str.Remove(index, strUnits.Length);
        res = System.Convert.ToDouble(str);
        res = MeasureSystem.CurrentSmallToMetersUnits(res);
      }
      return res;
    }
  }

  /// <summary>
  /// Структура, описывающая текущую систему измерений для одного типа измеряемой величины
  /// </summary>
  public class MeasureUnit
  {
    public string minLengthUnitName;
    public string maxLengthUnitName;
    public string speedUnitName;
    public string minAreaUnitName;
    public string maxAreaUnitName;

    public MeasureUnit(string minLengthUnit, string maxnLengthUnit, string speedUnit, 
      string minAreaUnit, string maxAreaUnit)
    {
      this.minLengthUnitName = minLengthUnit;
      this.maxLengthUnitName = maxnLengthUnit;
      this.speedUnitName = speedUnit;
      this.minAreaUnitName = minAreaUnit;
      this.maxAreaUnitName = maxAreaUnit;
    }
  }

  /// <summary>
  /// Класс, описывающий тукщую система измерений и функции для работы с ней
  /// </summary>
  public class MeasureSystem
  {
    public static event EventHandler MeasureSystemChanged;

    /// <summary>
    /// Массив текущих систем измерений для всех типов измеряемых величин
    /// </summary>
    private static MeasureUnit[] measureUnits;

    /// <summary>
    /// Nautical metric keeps meters for small lengths; both US variants use feet (0.3048 m).
    /// </summary>
    public static double MetersToCurrentSmallUnits(double distance)
    {
      switch (currentMeasureSystem)
      {
        case MeasureEnum.METRIC: return distance;
        case MeasureEnum.US: return distance / 0.3048;
        case MeasureEnum.NAUTICAL_MT: return distance;
        case MeasureEnum.NAUTICAL_US: return distance / 0.3048;
        default:
          return distance;
      }
    }

    /// <summary>
    /// Large units are km, statute miles (1609.3 m) or nautical miles (1853 m).
    /// </summary>
    public static double MetersToCurrentLargeUnits(double distance)
    {
      switch (currentMeasureSystem)
      {
        case MeasureEnum.METRIC: return distance / 1000;
        case MeasureEnum.US: return distance / 1609.3;
        case MeasureEnum.NAUTICAL_MT: return distance / 1853;
        case MeasureEnum.NAUTICAL_US: return distance / 1853;
        default:
          return distance / 1000;
      }
    }

    public static double KmHrToCurrentSpeedUnits(double speed)
    {
      switch (currentMeasureSystem)
      {
        case MeasureEnum.METRIC: return speed;
        case MeasureEnum.US: return speed / 1.609;
        case MeasureEnum.NAUTICAL_MT: return speed / 1.853;
        case MeasureEnum.NAUTICAL_US: return speed / 1.853;
        default:
          return speed;
      }
    }

    public static double CurrentSmallToMetersUnits(double distance)
    {
      switch(currentMeasureSystem)
      {
        case MeasureEnum.METRIC: return distance;
        case MeasureEnum.US: return distance * 0.3048;
        case MeasureEnum.NAUTICAL_MT: return distance;
        case MeasureEnum.NAUTICAL_US: return distance * 0.3048;
        default:
          return distance;
      }
    }

    public static double CurrentToKmUnits(double distance)
    {
      switch (currentMeasureSystem)
      {
        case MeasureEnum.METRIC: return distance * 1000;
        case MeasureEnum.US: return distance * 1609.3;
        case MeasureEnum.NAUTICAL_MT: return distance * 1853;
        case MeasureEnum.NAUTICAL_US: return distance * 1853;
        default:
          return distance * 1000;
      }
    }

    public static double CurrentToKmHrSpeedUnits(double speed)
    {
      switch (currentMeasureSystem)
      {
        case MeasureEnum.METRIC: return speed;
        case MeasureEnum.US: return speed * 1.609;
        case MeasureEnum.NAUTICAL_MT: return speed * 1.853;
        case MeasureEnum.NAUTICAL_US: return speed * 1.853;
        default:
          return speed;
      }
    }

    public static MeasureUnit MetricMeasureUnit
    {
      get{return measureUnits[(int)MeasureEnum.METRIC];}
    }

    public static MeasureUnit CurrentMeasureUnit
    {
      get{return measureUnits[(int)currentMeasureSystem];}
    }

    /// <summary>
    /// Getter текущей системы измерений
    /// </summary>
    public static MeasureEnum CurrentMeasureSystem
    {
      get{return currentMeasureSystem;}
      set
      {
        currentMeasureSystem = value;
        EventHandler handler = MeasureSystemChanged;
        EventArgs e = EventArgs.Empty;
        if (handler != null)
        {
          handler(null, e);
        }
      }
    }

    private static PoleEnum currentPole = PoleEnum.True;

    /// <summary>
    /// Getter текущего типа полюса
    /// </summary>
    public static PoleEnum CurrentPoleEnum
    {
      get { return currentPole; }
      set
      {
        currentPole = value;
        EventHandler handler = MeasureSystemChanged;
        EventArgs e = EventArgs.Empty;
        if (handler != null)
        {
          handler(null, e);
        }
      }
    }

    /// <summary>
    /// Defaults to US until it is changed; measureUnits must be assigned before any formatting
    /// call.
    /// </summary>
    static MeasureEnum currentMeasureSystem = MeasureEnum.US;

    /// <summary>
    /// Форматирует расстояние согласно текущей системе измерений в строку
    /// <param name="distance">Расстояние в метрах</param>
    /// <returns>Отформатированная строка</returns>
    /// </summary>
    public static string GetDistanceString(double distance)
    {
      // Below 1000 small units, the value is shown whole. Example: 900 m in US gives 2953 feet,
      // which crosses the threshold and is shown as 0.559 miles.
      double meters = System.Math.Floor(MetersToCurrentSmallUnits(distance) + 0.5);
      MeasureUnit mUnit = measureUnits[(int)currentMeasureSystem];
      if (meters < 1000)
        return meters.ToString() + " " + mUnit.minLengthUnitName;
      else
      {
        double km = System.Math.Floor(MetersToCurrentLargeUnits(distance) * 1000 + 0.5) * 0.001;
        mUnit = measureUnits[(int)currentMeasureSystem];
        return km.ToString() + " " + mUnit.maxLengthUnitName;
      }
    }

    public static string GetSpeedString(double speed, bool round)
    {
      double speedRes = KmHrToCurrentSpeedUnits(speed);
      if (round) { speedRes = Math.Round(speedRes); }
      MeasureUnit mUnit = measureUnits[(int)currentMeasureSystem];
      return speedRes.ToString() + " " + mUnit.speedUnitName;
    }

    public static string GetDistanceStringLargeUnit(double distance)
    {
      double km = System.Math.Floor(MetersToCurrentLargeUnits(distance) * 1000 + 0.5) * 0.001;
      MeasureUnit mUnit = measureUnits[(int)currentMeasureSystem];
      return km.ToString() + " " + mUnit.maxLengthUnitName;
    }

    public static string GetDistanceStringSmallUnit(double distance)
    {
      MeasureUnit mUnit;
      double meters = System.Math.Floor(MetersToCurrentSmallUnits(distance) + 0.5);
      mUnit = measureUnits[(int)currentMeasureSystem];
      return meters.ToString() + " " + mUnit.minLengthUnitName;
    }

    public static string GetElevationString(double elevation)
    {
      MeasureUnit mUnit;
      double meters = System.Math.Floor(MetersToCurrentSmallUnits(elevation) + 0.5);
      mUnit = measureUnits[(int)currentMeasureSystem];
      return meters.ToString() + " " + mUnit.minLengthUnitName;
    }

    public static string GetAreaString(double area)
    {
      // Applying the small-unit conversion twice turns m² into ft² for US. The value is truncated
      // to 3 decimals rather than rounded.
      double sqK = System.Math.Floor(MeasureSystem.MetersToCurrentSmallUnits(
        MeasureSystem.MetersToCurrentSmallUnits(area)) * 1000) * 0.001;
      // Switches to large units from one million small square units upward.
      if (sqK < 1000000)
      {
        MeasureUnit mUnit = measureUnits[(int)currentMeasureSystem];
        return sqK.ToString() + " " + mUnit.minAreaUnitName;
      }
      else
      {
        double sqM = System.Math.Floor(MetersToCurrentLargeUnits(
          MetersToCurrentLargeUnits(area)) * 1000) * 0.001;
        MeasureUnit mUnit = measureUnits[(int)currentMeasureSystem];
        return sqM.ToString() + " " + mUnit.maxAreaUnitName;
      }
    }

    public static MeasureUnit[] ArrMeasureUnit { set { MeasureSystem.measureUnits = value; } }
  }
}
