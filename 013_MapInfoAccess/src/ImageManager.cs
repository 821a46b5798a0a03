/*
 * Reads a key=value map descriptor file, either from a device through the remote API wrapper or by
 * path alone, and parses it into a dictionary that the other methods read. GetParsedMSFFile
 * fetches a stream and passes it to ParseFile. MakeDocument turns that dictionary into an XML
 * document rooted at ValnotixGPS, holding the model name, ID, part number and a split version. The
 * remote GetImageInfo overload also appends the unit's serial number. GetProductName and
 * GetSkinFileName compare keys after lowering them, while MakeDocument looks up exact uppercase
 * keys.
 */
using System;
using System.Xml;
using System.IO;
using RAPIWrapper;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;

namespace MapInfoAccess
{
    /// <summary>
    /// Selects the key GetSkinFileName looks for: day_skin for Day, night_skin for Night.
    /// </summary>
    public enum MapSkinType
    {
        Day = 0,
        Night = 1
    }

    /// <summary>
    /// Carried by the FileProcessingException that GetImageFileStream throws: CannotOpen when the
    /// handle is invalid, CannotRead when a read call fails.
    /// </summary>
    public enum ErrorCode
    {
        OK = 0,
        CannotOpen = 1,
        CannotRead = 2
    }

    public partial class ImageManager
    {
        public static XmlDocument GetImageInfo(string mapPath, tnCRemoteAPIWrapper rapiWrapper)
        {
            XmlDocument xmldoc = null;
            XmlNode node = null;
            string serialNumberFromUnit = null;
            XmlNode xmlNode;

            XmlNode parentNode = null;
            xmlNode = null;
            // Open and read failures throw from here instead of returning null. A null document
            // means the file had no usable product data, and in that case no serial number is
            // added.
            xmldoc = MakeDocument(GetParsedMSFFile(mapPath, rapiWrapper), Path.GetFileName(mapPath));
            if (null != xmldoc)
            {
                serialNumberFromUnit = GetUnitSerialNo(rapiWrapper);

                // A non-null document from MakeDocument always has a ValnotixGPS root, so
                // parentNode is found. SerialNumber is added only when the unit returns a value.
                if (serialNumberFromUnit != null)
                {
                    parentNode = xmldoc.SelectSingleNode("ValnotixGPS");
                    node = xmldoc.CreateNode(XmlNodeType.Element, "SerialNumber", "");
                    node.InnerText = serialNumberFromUnit;
                    parentNode.AppendChild(node);
                }
            }
            return xmldoc;
        }

        public static XmlDocument GetImageInfo(string mapPath)
        {
            XmlDocument xmldoc = MakeDocument(GetParsedMSFFile(mapPath), Path.GetFileName(mapPath));
            return xmldoc;
        }

        public static Dictionary<string, string> GetParsedMSFFile(string mapPath, tnCRemoteAPIWrapper rapiWrapper)
        {
            Stream inputStream = null;

            // The suffix is appended to mapPath to name the descriptor that is read through the
            // wrapper.
            inputStream = GetImageFileStream(mapPath + ":cvg_map.msf", rapiWrapper);
            return (inputStream == null) ? null : ParseFile(inputStream);
        }

        public static Dictionary<string, string> GetParsedMSFFile(string mapPath)
        {
            Stream inputStream = null;

            inputStream = GetImageFileStream(mapPath);
            return (inputStream == null) ? null : ParseFile(inputStream);
        }

        public static string GetProductName(string mapPath)
        {
            Dictionary<string, string> dict = null;
            dict = GetParsedMSFFile(mapPath);
            if (dict == null)
            {
                return "";
            }

            // Keys are lowered before comparing, so PRODUCT and product both match, and the first
            // match in enumeration order wins. An empty string covers both a missing file and a
            // missing key.
            foreach (KeyValuePair<string, string> item in dict)
            {
                if (item.Key.ToLower() == "product" || item.Key.ToLower() == "prouduct")
                {
                    return item.Value;
                }
            }

            return "";
        }

        public static string GetSkinFileName(string mapPath, MapSkinType skinType)
        {
            Dictionary<string, string> dict = null;
            dict = GetParsedMSFFile(mapPath);

            if (dict == null)
            {
                return "";
            }

            // Only the key that matches skinType counts; the other skin's key is passed over. An
            // empty string is returned when there is no file or no matching key.
            foreach (KeyValuePair<string, string> item in dict)
            {
                if (skinType == MapSkinType.Day && item.Key.ToLower() == "day_skin")
                {
                    return item.Value;
                }
                else if (skinType == MapSkinType.Night && item.Key.ToLower() == "night_skin")
                {
                    return item.Value;
                }
            }
            return "";
        }

        private static Stream GetImageFileStream(string mapPath, tnCRemoteAPIWrapper rapiWrapper)
        {
            uint hFile;
            int i = 0;
            uint dwBytesRead;
            const uint MAX_BUFFER_SIZE = (1024 * 96);
            IntPtr pBuffer;
            MemoryStream outputBuffer = null;
            // uint.MaxValue is the invalid-handle result. The throw comes before any buffer is
            // allocated, so nothing needs releasing here.
            hFile = rapiWrapper.CreateFileA(mapPath, 3u, 0u, 4u, 0u);
            if (hFile == uint.MaxValue)
            {
                throw new FileProcessingException(ErrorCode.CannotOpen);
            }
            // A single 96 KB (98304-byte) unmanaged buffer is reused for every read call.
            pBuffer = Marshal.AllocHGlobal((int)(MAX_BUFFER_SIZE));
            outputBuffer = new MemoryStream();

            while (true)
            {
                dwBytesRead = 0;
                // On a failed read, the buffer and handle are released before throwing, because
                // the caller never receives either of them.
                if (rapiWrapper.ReadFile(hFile, ref pBuffer, MAX_BUFFER_SIZE, ref dwBytesRead) == false)
                {
                    Marshal.FreeHGlobal(pBuffer);
                    rapiWrapper.CloseHandle(hFile);
                    throw new FileProcessingException(ErrorCode.CannotRead);
                }
                // A read that returns zero bytes marks end of file. This is the loop's only normal
                // exit.
                if (dwBytesRead == 0)
                {
                    break;
                }
                unsafe
                {
                    for (i = 0; i < dwBytesRead; i++)
                    {
                        // Exactly dwBytesRead bytes are copied. A final partial read of 500 bytes
                        // adds 500 bytes, not the full buffer.
                        outputBuffer.WriteByte(*((byte*)pBuffer.ToPointer() + i));
                    }
                }
            }
            // The stream is rewound so ParseFile reads from the first byte rather than from the
            // end of the written data.
            outputBuffer.Seek(0, System.IO.SeekOrigin.Begin);
            Marshal.FreeHGlobal(pBuffer);
            rapiWrapper.CloseHandle(hFile);
            return outputBuffer;
        }

        private static XmlDocument MakeDocument(Dictionary<string, string> MSFDict, string mapName)
        {
            XmlDocument xmldoc = null;

            XmlNode xmlNode;
            XmlNode node = null;

            string productNumber = null;
            string version = null;
            string modelName = null;
            string agilePartNo = null;
            string build = null;

            int dot_position;

            string majorVersion = null;
            string minorVersion = null;

            productNumber = version = agilePartNo = build = modelName = "";
            xmlNode = null;
            node = null;


            // A null or empty dictionary skips everything below and returns null.
            if (MSFDict != null && MSFDict.Count != 0)
            {
                if (MSFDict.ContainsKey("PRODUCT_ID"))
                    productNumber = MSFDict["PRODUCT_ID"];
                if (MSFDict.ContainsKey("PRODUCT_VERSION"))
                    version = MSFDict["PRODUCT_VERSION"];
                if (MSFDict.ContainsKey("AGILE_PART_NO"))
                    agilePartNo = MSFDict["AGILE_PART_NO"];
                if (MSFDict.ContainsKey("BUILD"))
                    build = MSFDict["BUILD"];

                // This is the fallback when PRODUCT_ID or PRODUCT_VERSION is missing. One specific
                // BUILD value gets a fixed product number and version "1.0". Otherwise, any
                // product number or part number gets version "1.0". With neither, no document is
                // produced.
                if (productNumber == "" || version == "")
                {
                    if (build.ToLower() == "bm_nrbm_namx_0002.00")
                    {
                        productNumber = "2600108";
                        version = "1.0";
                    }
                    else if (productNumber != "" || agilePartNo != "")
                        version = "1.0";
                    else
                        return null;
                }

                xmldoc = new XmlDocument();
                xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null));

                XmlNode nNode = xmldoc.AppendChild(xmldoc.CreateElement("ValnotixGPS"));
                xmlNode = xmldoc.CreateNode(XmlNodeType.Element, "ModelName", "");
                xmlNode.InnerText = mapName;
                nNode.AppendChild(xmlNode);

                xmlNode = xmldoc.CreateNode(XmlNodeType.Element, "ModelNumber", "");
                xmlNode.InnerText = productNumber;
                nNode.AppendChild(xmlNode);

                xmlNode = xmldoc.CreateNode(XmlNodeType.Element, "ID", "");
                xmlNode.InnerText = productNumber;
                nNode.AppendChild(xmlNode);

                xmlNode = xmldoc.CreateNode(XmlNodeType.Element, "AgilePartNo", "");
                xmlNode.InnerText = agilePartNo;
                nNode.AppendChild(xmlNode);

                XmlNode buildNode = xmldoc.CreateNode(XmlNodeType.Element, "Application", "");

                // Process the Version string to create the version node
                XmlNode versionNode = xmldoc.CreateNode(XmlNodeType.Element, "Version", "");
                // Only a dot after the first character splits the version. "2.15" gives Major "2"
                // and Minor "15". "3" gives Major "3" and Minor "". ".5" has its dot at position
                // 0, so Major becomes ".5" and Minor "".
                dot_position = version.IndexOf('.');
                majorVersion = (dot_position > 0) ? version.Substring(0, dot_position) : version;
                minorVersion = (dot_position > 0) ? version.Substring(dot_position + 1, version.Length - dot_position - 1) : "";

                XmlNode majorNode = xmldoc.CreateNode(XmlNodeType.Element, "Major", "");
                majorNode.InnerText = majorVersion;
                versionNode.AppendChild(majorNode);

                XmlNode minorNode = xmldoc.CreateNode(XmlNodeType.Element, "Minor", "");
                minorNode.InnerText = minorVersion;
                versionNode.AppendChild(minorNode);

                XmlNode internalNode = xmldoc.CreateNode(XmlNodeType.Element, "Internal", "");
                // not used, yet
                versionNode.AppendChild(internalNode);

                XmlNode buildNodeVersion = xmldoc.CreateNode(XmlNodeType.Element, "Build", "");
                // not used, yet
                versionNode.AppendChild(buildNodeVersion);
                buildNode.AppendChild(versionNode);

                // The Application element is attached last, after its Version child is complete.
                nNode.AppendChild(buildNode);
            }
            return xmldoc;
        }

        private static Dictionary<string, string> ParseFile(Stream inFile)
        {
            string line;
            int equals_position;
            Dictionary<string, string> result = null;
            if (inFile == null)
                return null;

            result = new Dictionary<string, string>();
            string key;
            string value;
            StreamReader sr = null;
            line = null;
            key = null;
            value = null;

            // Bytes are decoded as Windows-1252 (code page 1252), not UTF-8.
            sr = new StreamReader(inFile, Encoding.GetEncoding(1252));
            while (true)
            {
                line = sr.ReadLine();
                if (line == null)
                    break;
                // The split is at the first '=', so the value may contain more '='. "BUILD = a=b"
                // gives key "BUILD" and value "a=b". Lines without '=' are skipped.
                equals_position = line.IndexOf("=");
                if (equals_position != -1)
                {
                    key = line.Substring(0, equals_position).Trim();
                    value = line.Substring(equals_position + 1).Trim();
                    // Keys are trimmed and stored case-sensitively. A key that repeats makes
                    // Dictionary.Add throw ArgumentException.
                    result.Add(key, value);
                }
            }
            return result;
        }
    }
}
