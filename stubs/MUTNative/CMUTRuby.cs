// Stands in for the native class CMUTRuby of the vendor's USB file-transfer link ("MUT"), which
// the managed CMUTRubyWrapper holds by pointer. Compiled into 005's project (see Module1.cs).
namespace MUTWrapper
{
    /// <summary>
    /// The native link object: here only whether it is connected to the unit.
    /// </summary>
    public struct CMUTRuby
    {
        internal int connected;
    }
}
