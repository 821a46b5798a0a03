/*
 * Found-state filter values; Any has the value 0 and is the default.
 */
namespace MapSend.Search
{
    using System.Runtime.CompilerServices;

    public enum FoundStatus
    {
        Any,
        Found,
        NotFound,
        NeedsMaintenance,
        NotAttempted,
        NotFoundAndNotAttempted
    }
}
