
namespace MapEngine
{
  /// <summary>
  /// Класс, реализующий запись слоя для работы с ним через SerializerLayers
  /// </summary>
  public class Layer
  {
    /// <summary>
    /// Plain record filled through SerializerLayers; it has no behaviour.
    /// </summary>
    public Layer() { }

    /// <summary>
    /// Имя слоя
    /// </summary>
    public string name;

    /// <summary>
    /// Номер слоя
    /// </summary>
    public int layer_id;

    /// <summary>
    /// Флаг видимости данного слоя
    /// </summary>
    public bool isVisible;
  }
}
