/*
 * Declares native-layout structs in namespace std with static copy and assign helpers. The
 * NativeBlock24 and NativeCopyable helpers forward both pointers to Module1, and NativeMarker's
 * Assign does nothing.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace std
{
    #region Structs

    /// <summary>
    /// Size = 24 fixes the struct at 24 bytes even though it declares no fields.
    /// </summary>
    [MiscellaneousBits(64), DebugInfoInPDB, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 24)]
    unsafe struct NativeBlock24
    {
        [SpecialName]
        internal static void CopyFrom(NativeBlock24* a, NativeBlock24* b)
        {
            Module1.CopyNativeBlock24(a, b);
        }
    }

    [MiscellaneousBits(64), DebugInfoInPDB, NativeCppClass]
    unsafe struct NativeMarker
    {
        [SpecialName]
        internal static void Assign(NativeMarker* a, NativeMarker* b)
        {
        }
    }

    [MiscellaneousBits(64), DebugInfoInPDB, NativeCppClass]
    unsafe struct NativeCopyable
    {
        [SpecialName]
        internal static void Assign(NativeCopyable* a, NativeCopyable* b)
        {
            Module1.AssignNativeCopyable(a, b);
        }
    }

    #endregion
}
