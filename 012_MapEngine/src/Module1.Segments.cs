/*
 * Reads CSegment fields straight from its memory at fixed byte offsets, and trims a trailing
 * underscore-plus-digits tag from names.
 */
using System;

internal partial class Module1
{
    internal static unsafe byte GetSegMapID(CSegment* seg)
    {
        return *((byte*)seg + 10);
    }

    internal static unsafe byte GetSegLayNo(CSegment* seg)
    {
        return *((byte*)seg + 11);
    }

    internal static unsafe uint GetSegCellNumber(CSegment* seg)
    {
        return *(uint*)seg;
    }

    internal static unsafe ushort GetSegNumberInCell(CSegment* seg)
    {
        return *(ushort*)((byte*)seg + 4);
    }

    internal static string StripNumericSuffix(string name)
    {
        int pos = name.LastIndexOf('_');
        // Matches only when exactly 14 characters follow an underscore that isn't first; e.g.
        // "a_12345678901234" returns "a", while any non-digit keeps the whole name.
        if (pos > 0 && pos == name.Length - 15)
        {
            string suffix = name.Substring(pos + 1);
            for (int i = 0; i < suffix.Length; i++)
            {
                if (suffix[i] < '0' || suffix[i] > '9')
                    return name;
            }
            return name.Substring(0, pos);
        }
        return name;
    }
}
