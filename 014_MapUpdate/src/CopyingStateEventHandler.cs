namespace MapUpdate
{
    /// <summary>
    /// Делегат, который описывает событие изменения состояния копирования файла
    /// </summary>
    /// <param name="sender">Тот, кто устанавливает прогрессбар</param>
    /// <param name="e">Сведения о ходе копирования</param>
    public delegate void CopyingStateEventHandler(object sender, CopyInfo e);
}
