using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using MapSend.Communication;
using Microsoft.Win32;
using RAPIWrapper;

namespace VantagePointLite
{
    /// <summary>
    /// Builds the GUID documents (identity and version of a product) that the update service is
    /// asked about, and reads the service's description of an update.
    /// </summary>
    public static class GUIDProvider
    {
        // names under which the update service knows the desktop programs
        private const string VantagePointID = "VantagePoint";
        private const string LiteID = "VantagePointLite";
        // where the installer of VantagePoint records its folder
        private const string VantagePointUninstallKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{1D21ED4F-3C5E-45C3-9795-8C8CB2AB31DC}";

        /// <summary>
        /// GUID of the unit on the open connection and of each map on it. gpsGUID is null (and maps
        /// null) when the unit's identity can't be read; maps without a path on the unit are left
        /// out.
        /// </summary>
        public static void GetTritonGUIDs(tnCRemoteAPIWrapper rapiWrapper, out XmlDocument gpsGUID, out List<MapGUIDInfo> maps)
        {
            TritonDevice device = new TritonDevice(rapiWrapper);
            gpsGUID = device.GUID;
            maps = null;
            if (gpsGUID == null)
                return;

            maps = new List<MapGUIDInfo>();
            foreach (XmlDocument mapGUID in device.MapsGUIDs)
            {
                XmlNode path = mapGUID.SelectSingleNode("/ValnotixGPS/MapPath");
                if (path == null)
                    continue;
                MapGUIDInfo map = new MapGUIDInfo();
                map.GUID = mapGUID;
                map.pathOnDevice = path.InnerText;
                maps.Add(map);
            }
        }

        /// <summary>
        /// GUID of the installed VantagePoint (version of its exe), null when it isn't installed.
        /// </summary>
        public static XmlDocument GetVPGUID()
        {
            RegistryKey installLocation = Registry.LocalMachine.OpenSubKey(VantagePointUninstallKey);
            if (installLocation == null)
                return null;
            string installDir = installLocation.GetValue("InstallLocation") as string;
            installLocation.Close();
            if (installDir == null || !File.Exists(installDir + "VantagePoint.exe"))
                return null;

            FileVersionInfo version = FileVersionInfo.GetVersionInfo(installDir + "VantagePoint.exe");
            return MakeGUID("VantagePoint", VantagePointID, version.FileMajorPart.ToString(), version.FileMinorPart.ToString(),
                version.FileBuildPart.ToString(), version.FilePrivatePart.ToString());
        }

        /// <summary>
        /// GUID of this program (UpdateManager.Version).
        /// </summary>
        public static XmlDocument GetLiteGUID()
        {
            string[] version = UpdateManager.Version.Split('.');
            return MakeGUID("VantagePoint Lite", LiteID, version[0], version.Length > 1 ? version[1] : "", "", "");
        }

        /// <summary>
        /// Reads the service's GetVersionInfos reply (/ValnotixUpdate: ProductName,
        /// FileVersionNumber, FilePath, FileSize and any number of Description lines). Throws when
        /// the document is not such a reply.
        /// </summary>
        public static ProductVersionInfo GetProductVerInfo(XmlDocument versionInfos)
        {
            if (versionInfos == null || TextOf(versionInfos, "Response") != "VersionInfos")
                throw new ArgumentException("The document is not a VersionInfos reply of the update service.");

            ProductVersionInfo info = new ProductVersionInfo();
            info.name = TextOf(versionInfos, "ProductName");
            info.version = TextOf(versionInfos, "FileVersionNumber");
            info.filePath = TextOf(versionInfos, "FilePath");
            long.TryParse(TextOf(versionInfos, "FileSize"), out info.fileSize);
            foreach (XmlNode line in versionInfos.SelectNodes("/ValnotixUpdate/Description"))
                info.description.Add(line.InnerText);
            return info;
        }

        private static string TextOf(XmlDocument doc, string name)
        {
            XmlNode node = doc.SelectSingleNode("/ValnotixUpdate/" + name);
            return node == null ? null : node.InnerText;
        }

        private static XmlDocument MakeGUID(string modelName, string id, string major, string minor, string internalVersion, string build)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlNode root = doc.AppendChild(doc.CreateElement("ValnotixGPS"));
            root.AppendChild(doc.CreateElement("ModelName")).InnerText = modelName;
            root.AppendChild(doc.CreateElement("ID")).InnerText = id;
            XmlNode version = root.AppendChild(doc.CreateElement("Application")).AppendChild(doc.CreateElement("Version"));
            version.AppendChild(doc.CreateElement("Major")).InnerText = major;
            version.AppendChild(doc.CreateElement("Minor")).InnerText = minor;
            version.AppendChild(doc.CreateElement("Internal")).InnerText = internalVersion;
            version.AppendChild(doc.CreateElement("Build")).InnerText = build;
            return doc;
        }
    }
}
