using System;
using System.Xml;

namespace VantagePointLite
{
    /// <summary>
    /// Version of a product: Major, Minor, Internal and Build, compared in that order as numbers.
    /// Parts that are missing or not numbers count as 0.
    /// </summary>
    public class VersionInfo
    {
        private int[] parts = new int[4];

        /// <summary>
        /// A local document is a product's GUID: /ValnotixGPS/FirmwarePackage/Version or else
        /// /ValnotixGPS/Application/Version with Major, Minor, Internal and Build. A remote
        /// document is the update service's reply: /ValnotixUpdate/FileVersionNumber, e.g. "2.1".
        /// </summary>
        public VersionInfo(XmlDocument doc, bool isRemote)
        {
            if (isRemote)
            {
                XmlNode number = doc.SelectSingleNode("/ValnotixUpdate/FileVersionNumber");
                if (number != null)
                {
                    string[] numbers = number.InnerText.Split('.');
                    for (int i = 0; i < numbers.Length && i < parts.Length; i++)
                        parts[i] = ToNumber(numbers[i]);
                }
            }
            else
            {
                XmlNode version = doc.SelectSingleNode("/ValnotixGPS/FirmwarePackage/Version");
                if (version == null)
                    version = doc.SelectSingleNode("/ValnotixGPS/Application/Version");
                if (version != null)
                {
                    parts[0] = ToNumber(version["Major"]);
                    parts[1] = ToNumber(version["Minor"]);
                    parts[2] = ToNumber(version["Internal"]);
                    parts[3] = ToNumber(version["Build"]);
                }
            }
        }

        public static bool operator >(VersionInfo a, VersionInfo b)
        {
            return Compare(a, b) > 0;
        }

        public static bool operator <(VersionInfo a, VersionInfo b)
        {
            return Compare(a, b) < 0;
        }

        private static int Compare(VersionInfo a, VersionInfo b)
        {
            for (int i = 0; i < a.parts.Length; i++)
            {
                if (a.parts[i] != b.parts[i])
                    return a.parts[i].CompareTo(b.parts[i]);
            }
            return 0;
        }

        private static int ToNumber(XmlNode node)
        {
            return node == null ? 0 : ToNumber(node.InnerText);
        }

        private static int ToNumber(string text)
        {
            int number;
            return int.TryParse(text.Trim(), out number) ? number : 0;
        }
    }
}
