/*
 * Step a transfer is in, from Idle (0) to PostProcessingFile (4).
 */
namespace MapSend.MyGPS.NewDBScheme
{
    using System.Runtime.CompilerServices;

    public enum CurrentAction
    {
        Idle,
        Enumeration,
        Transfering,
        SavingToFile,
        PostProcessingFile
    }
}
