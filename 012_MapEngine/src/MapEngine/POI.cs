using System.Collections.Generic;
using System.Drawing;

namespace MapEngine
{
  /// <summary>
  /// Класс, реализующий доступ к данным рельефа
  /// </summary>
  public class TopDataAccess
  {
    /// <summary>
    /// Получение значений высот по заданной паре значений WGS84 (долгота, широта)
    /// </summary>
    /// <param name="points">Массив точек в WGS84</param>
    /// <returns>Массив высот для каждой точки</returns>
    public unsafe static List<double> GetElevation(List<PointF> points)
    {
      // Returns null on null input or when the elevation lookup reports failure.
      if (points == null) { return null; }
      int num_points = points.Count;
      // Sixteen bytes per point. Counts that would overflow the unsigned size request the maximum
      // size instead.
      tag_GPOINT* gpoints = (tag_GPOINT*)Module1.Allocate(
          (num_points > 0x0FFFFFFF) ? uint.MaxValue : ((uint)num_points * 16));
      for (int i = 0; i < num_points; i++)
      {
        (*(gpoints + i)).x = points[i].X;
        (*(gpoints + i)).y = points[i].Y;
      }

      double* records;
      // Eight bytes per elevation double, with the same overflow guard.
      if (num_points <= 0x1FFFFFFF)
        records = (double*)Module1.Allocate((uint)num_points * 8);
      else
        records = (double*)Module1.Allocate(uint.MaxValue);
      // On failure, records is not freed here; only gpoints is released.
      if (Module1.GetElevations(gpoints, num_points, records) == 0)
      {
        Module1.Free(gpoints);
        return null;
      }
      Module1.Free(gpoints);
      List<double> response = new List<double>();
      // The output keeps the order of the input points.
      for (int i = 0; i < num_points; i++) response.Add(*(records + i));
      Module1.Free(records);
      return response;
    }
  }

  /// <summary>
  /// Класс, реализующий запись подкатегории POI для работы с ним через SerializerPOI
  /// </summary>
  public class POISubcat
  {
    public POISubcat() { }

    /// <summary>
    /// Порядок POI
    /// </summary>
    public int subcatOrd;

    /// <summary>
    /// Имя POI
    /// </summary>
    public string name;

    /// <summary>
    /// Флаг видимости данного POI
    /// </summary>
    public bool isVisible;
  }

  /// <summary>
  /// Класс, реализующий запись категории POI для работы с ним через SerializerPOI
  /// </summary>
  public class POICat
  {
    /// <summary>
    /// Sort order, name, visibility and child subcategories are read and written through
    /// SerializerPOI.
    /// </summary>
    public POICat() { }

    /// <summary>
    /// Порядок категорий POI
    /// </summary>
    public int catOrd;

    /// <summary>
    /// Имя категории POI
    /// </summary>
    public string name;

    /// <summary>
    /// Флаг видимости данной категории POI
    /// </summary>
    public bool isVisible;

    /// <summary>
    /// Подкатегории данной категории POI
    /// </summary>
    public List<POISubcat> subcats;
  }
}
