
namespace MapEngine
{
  /// <summary>
  /// Структура, описывающая точки в формате .mp
  /// </summary>
  public struct MPoint3D
  {
    public MPoint3D(double x, double y, double elevation)
    {
      this.pos = new MPoint(x, y);
      this.elevation = elevation;
    }

    /// <summary>
    /// Координаты точки (долгота, широта) в формате WGS84
    /// </summary>
    public MPoint pos;
    /// <summary>
    /// Высота в метрах относительно уровня моря
    /// </summary>
    public double elevation;

    /// <summary>
    /// Проверка, является ли точка корректной
    /// </summary>
    /// <returns>Результат проверки</returns>
    public bool IsValid() { return pos.IsValid(); }

    /// <summary>
    /// Задание точки с некорректнм значением
    /// </summary>
    public void Invalidate()
    {
      // Both coordinates are set to float.MaxValue, which IsValid on the position is expected to
      // reject; elevation is left unchanged.
      pos.x = float.MaxValue;
      pos.y = float.MaxValue;
    }
  }

  /// <summary>
  /// Axis-aligned rectangle in longitude/latitude degrees, with x0/y0 as the lower-left and x1/y1
  /// as the upper-right corner.
  /// </summary>
  public struct MWorldRect
  {
    /// <summary>
    /// Конструктор прямоугольника
    /// </summary>
    /// <param name="x0">Левый край</param>
    /// <param name="y0">Нижний край</param>
    /// <param name="x1">Правый край</param>
    /// <param name="y1">Верхний край</param>
    public MWorldRect(double x0, double y0, double x1, double y1) 
    { 
      // Arguments are stored exactly as given, so a reversed rectangle (x1 < x0) is accepted here
      // and only reported by IsValid.
      this.x0 = x0; 
      this.x1 = x1; 
      this.y0 = y0; 
      this.y1 = y1; 
    }

    /// <summary>
    /// Левый край
    /// </summary>
    public double x0;

    /// <summary>
    /// Правый край
    /// </summary>
    public double x1;

    /// <summary>
    /// Нижний край
    /// </summary>
    public double y0;

    /// <summary>
    /// Верхний край
    /// </summary>
    public double y1;

    /// <summary>
    /// Проверка корректности прямоугольника
    /// </summary>
    /// <returns>Результат проверки</returns>
    public bool IsValid() { return (x1 >= x0 && y1 >= y0) ? true : false; }

    /// <summary>
    /// Задание невалидного прямоугольника
    /// </summary>
    public void Invalidate() { x0 = 180; y0 = 90; x1 = -180; y1 = -90; }

    /// <summary>
    /// Раздвигает прямоугольник по горизонтали и вертикали на заданный процент
    /// </summary>
    /// <param name="value">Величина процента раздвижения</param>
    public void Inflate(double value) 
    { 
      // Keeps the centre fixed and scales both half-extents by value, so 1 leaves the rectangle
      // unchanged. Example: x from 10 to 20 with value 1.2 gives 9 to 21.
      double cx = (x0 + x1) * 0.5f, cy = (y0 + y1) * 0.5f;
      double dx = (x1 - x0) * 0.5f * value, dy = (y1 - y0) * 0.5f * value;
      x0 = cx - dx;
      x1 = cx + dx;
      y0 = cy - dy;
      y1 = cy + dy;
    }
  }
}
