// Stands in for the vendor's device-link wrapper (RAPI): the types its callers use besides
// tnCRemoteAPIWrapper.
using System;

namespace RAPIWrapper
{
    /// <summary>
    /// Special folders of the unit, as passed to tnCRemoteAPIWrapper.GetSpecialFolderPath. Each is
    /// created on the unit when it is queried.
    /// </summary>
    public enum eCommonFolder
    {
        QUERYANDCREATE_BASEMAPSDIR = 0x7000,
        QUERYANDCREATE_UDSDATADIR = 0x7001,
        QUERYANDCREATE_USBUPDATEDIR = 0x7002,
        QUERYANDCREATE_APPDATADIR = 0x7004,
        QUERYANDCREATE_DETAILMAPSDIR = 0x7005
    }

    /// <summary>
    /// One entry found by FindFirstFileW / FindNextFileW.
    /// </summary>
    public class FindData
    {
        public enum FileAttribute
        {
            FILE_ATTRIBUTE_DIRECTORY = 0x10
        }

        public string fileName;
        public uint nFileSizeHigh;
        public uint nFileSizeLow;
        public uint fileAttributes;
    }

    /// <summary>
    /// The unit's time zone, in minutes: UTC = local time + Bias + DaylightBias.
    /// </summary>
    public class MGN_TIME_ZONE_INFORMATION
    {
        public int Bias;
        public int DaylightBias;
    }
}
