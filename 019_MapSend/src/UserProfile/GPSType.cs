namespace MapSend.UserProfile
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Implicit values 0 to 3; eXplorist is the default value.
    /// </summary>
    public enum GPSType
    {
        eXplorist,
        Triton,
        MiniULC,
        OneTouch
    }
}
