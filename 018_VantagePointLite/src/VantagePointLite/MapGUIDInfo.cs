using System;
using System.Xml;

namespace VantagePointLite
{
    /// <summary>
    /// Identity of one map on the device and where the map lies there.
    /// </summary>
    public class MapGUIDInfo
    {
        public XmlDocument GUID;
        public string pathOnDevice;
    }
}
