namespace MapSend.UserProfile
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Implicit values 0 to 6; eXplorist is the default value.
    /// </summary>
    public enum GPSType
    {
        eXplorist,
        Triton,
        MiniULC,
        OneTouch,
        TritonX,
        Valnotix,
        None
    }
}
