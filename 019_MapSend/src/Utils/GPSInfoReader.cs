using System.Xml;

namespace MapSend.Utils
{
    /// <summary>
    /// Reads the unit's identity document (the GUID XML that the device classes build, root
    /// ValnotixGPS). Each method returns null when the document or the value is missing.
    /// </summary>
    public static class GPSInfoReader
    {
        public static string GetModelName(XmlDocument guid)
        {
            return GetText(guid, "/ValnotixGPS/ModelName");
        }

        public static string GetSerialNumber(XmlDocument guid)
        {
            return GetText(guid, "/ValnotixGPS/SerialNumber");
        }

        /// <summary>
        /// The software version as "major.minor": the application's version, or the firmware
        /// package's where the unit gives no application version.
        /// </summary>
        public static string GetSoftVersion(XmlDocument guid)
        {
            string major = GetText(guid, "/ValnotixGPS/Application/Version/Major");
            string minor = GetText(guid, "/ValnotixGPS/Application/Version/Minor");
            if (major == null)
            {
                major = GetText(guid, "/ValnotixGPS/FirmwarePackage/Version/Major");
                minor = GetText(guid, "/ValnotixGPS/FirmwarePackage/Version/Minor");
            }
            if (major == null)
                return null;
            return major + "." + (minor ?? "0");
        }

        private static string GetText(XmlDocument guid, string path)
        {
            if (guid == null)
                return null;
            XmlNode node = guid.SelectSingleNode(path);
            return node == null ? null : node.InnerText;
        }
    }
}
