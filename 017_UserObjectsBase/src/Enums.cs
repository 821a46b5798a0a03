namespace UserObjectsBase
{
    /// <summary>
    /// Source of imported data; Track treats FromTouch differently from the other values.
    /// </summary>
    public enum ImportDirection { FromVPBase, FromGPXFile, FromTouch,FromCompass };
    /// <summary>
    /// Target of exported data; Track treats ToTouch and ToVPBase differently from the other
    /// values.
    /// </summary>
    public enum ExportDirection { ToVPBase, ToGPXFile, ToTouch,ToCompass, ToGarmin } ;
    /// <summary>
    /// Operations to consider when two objects for the operation are equal
    /// These operations are also used when the domain object for an object with a unique Id does not exist
    /// KeepPC: the PC's version stays (a transfer to the unit replaces, one to the PC skips); the
    /// sync of 019 turns it into Replace or Skip before it gets here.
    /// </summary>
    public enum OperationsForEqualObjects { Duplicate,Replace,Skip, Synchronize, KeepPC};
}
