/*
 * Converts between GPX waypoints and separator-delimited text rows in-process, parsing numbers
 * with the invariant culture. ConvertGPXToCSV writes one row per named wpt under the GPX root and
 * quotes fields that contain a comma. ConvertCSVToGPX splits each row with Separated, which
 * rejoins quoted fields that the separator broke apart. It then maps columns to GPX attributes and
 * elements through a comma-separated list of field names. Rows that fail to convert are dropped
 * without notice.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;

namespace ImportExportConverter
{
    public class ImportExportCSV
    {
        static CGPXFormatProvider gpxFormatProvider = new CGPXFormatProvider();
        private static IFormatProvider GPXFormatProvider
        {
            get { return gpxFormatProvider; }
        }

        /// <summary>
        /// Turns each control character (code below 32) into a space, then makes one pass that
        /// replaces double spaces with single ones. A CR+LF between words becomes two spaces and
        /// then one, but three spaces in a row shrink only to two.
        /// </summary>
        private static String Comment(String cmt)
        {
            char[] chars = cmt.ToCharArray(0, cmt.Length);
            for(int i = 0; i<chars.Length; i++)
            {
                if(chars[i] < 32)
                {
                    chars[i] = (char) 32;
                }
            }
            String ret = new String(chars);
            return ret.Replace("  ", " ");
        }
        /// <summary>
        /// Returns the number of rows written. Only direct children of the root named wpt are read;
        /// a wpt without a name child is skipped, and one lacking a lat or lon attribute throws
        /// NullReferenceException.
        /// </summary>
        internal static int ConvertGPXToCSV(String GPXFile, String CSVFile)
        {
            int NumWaypoints = 0;
            XmlDocument source = new XmlDocument();
            source.Load(GPXFile);
            StreamWriter streamCsv = new StreamWriter(CSVFile);
            foreach (XmlNode node in source.DocumentElement)
            {
                if (node.Name == "wpt")
                {
                    String lat, lon;
                    String nameStr = null, eleStr = null;
                    String cmtStr = "";
                    String symStr = null;
                    foreach(XmlNode node1 in node)
                    {
                        if (node1.Name == "name")
                        {
                            nameStr = node1.InnerText;
                        }
                        if (node1.Name == "ele")
                        {
                            eleStr = node1.InnerText;
                        }
                        if (node1.Name == "cmt")
                        {
                            cmtStr = Comment(node1.InnerText);
                        }
                        if (node1.Name == "sym")
                        {
                            symStr = node1.InnerText;
                        }
                    }
                    lat = node.Attributes["lat"].InnerText;
                    lon = node.Attributes["lon"].InnerText;

                    if (nameStr != null)
                    {
                        String str;
                        // Row layout is lat, lon, ele (0 when absent), name, cmt, then sym only
                        // when present. Example: lat 55.75, lon 37.6 and name "Home, sweet" with
                        // no ele or cmt give 55.75, 37.6, 0, "Home, sweet", and an empty last
                        // field.
                        str = GetModificationString(lat) + ", " + GetModificationString(lon);
                        if (eleStr == null)
                        {
                            str = str + ", 0";
                        }
                        else
                        {
                            str = str + ", " + GetModificationString(eleStr);
                        }
                        str = str + ", " + GetModificationString(nameStr);
                        str = str + ", " + GetModificationString(cmtStr);
                        if(symStr != null)
                        {
                            str = str + ", " + GetModificationString(symStr);
                        }
                        streamCsv.WriteLine(str);
                        NumWaypoints++;
                    }
                }
            }
            streamCsv.Close();
            return NumWaypoints;
        }

        /// <summary>
        /// Adds surrounding double quotes only when the value contains a comma; quotes already
        /// inside the value stay as they are.
        /// </summary>
        internal static String GetModificationString(String str)
        {
            if(str.Contains(","))
            {
                return "\"" + str + "\"";
            }
            return str;
        }
        /// <summary>
        /// Splits on the separator, drops one leading space and the surrounding quotes of each new
        /// field. An opening quote with no closing quote sets add to false. Later pieces are then
        /// appended with the separator restored, and no space trimmed, until a piece ends in a
        /// quote. Example with a comma separator: 1, "a, b", c gives the fields 1, "a, b" and c.
        /// </summary>
        static private List<String> Separated(String str, Char separator, String[] types)
        {
            String[] names = str.Split(new Char[] { separator });
            List<String> retList = new List<string>();
            Boolean add = true;

            for(int i = 0; i<names.Length; i++)
            {
                if(add == false)
                {
                    if (names[i].Length > 0 && names[i][names[i].Length-1] == '\"')
                    {
                        names[i] = names[i].Remove(names[i].Length-1, 1);
                        add = true;
                    }
                    retList[retList.Count - 1] = retList[retList.Count - 1] + separator + names[i];
                    continue;
                }
                if(names[i].Length>0)
                {
                    if (names[i][0] == ' ')
                    {
                        names[i] = names[i].Remove(0, 1);
                    }
                }
                if (names[i].Length > 0)
                {
                    if (names[i][0] == '\"')
                    {
                        names[i] = names[i].Remove(0, 1);
                        if (names[i].Length > 0 && names[i][names[i].Length - 1] == '\"')
                        {
                            names[i] = names[i].Remove(names[i].Length - 1, 1);
                        }
                        else
                        {
                            add = false;
                        }
                    }
                }
                retList.Add(names[i]);
            }
            return retList;
        }
        /// <summary>
        /// Returns false only when the CSV file is missing; otherwise it writes GPXFile, even when
        /// no row converts. fieldsLine is split on commas whatever the data separator is, and
        /// column i takes the field name at position i.
        /// </summary>
        static public Boolean ConvertCSVToGPX(String CSVFile, String GPXFile, Char separator, String fieldsLine, int firstLine)
        {
            if (!File.Exists(CSVFile))
            {
                return false;
            }
            XmlDocument destination = new XmlDocument();

            // The root is a bare gpx element with no namespace or version attribute.
            destination.AppendChild(destination.CreateXmlDeclaration("1.0", Encoding.UTF8.BodyName, null));
            XmlNode xmlnode = destination.AppendChild(destination.CreateElement("gpx"));
            String[] lineStr = fieldsLine.Split(new Char[]{','});
            StreamReader streamCsv = new StreamReader(CSVFile);

            while(true)
            {
                String textLine = streamCsv.ReadLine();
                if (textLine == null)
                    break;
                // The counter is decremented before the test, so line number firstLine is the
                // first one processed: 2 skips one header line, while 0 or 1 skip none.
                firstLine--;
                if(firstLine>0)
                    continue;
                if (textLine.Length == 0)
                    continue;
                // An exception in a row discards the whole row, because wptNode is appended only
                // after every column succeeds. Causes include a non-numeric or out-of-range
                // coordinate, fewer columns than field names, or a field name that is not a valid
                // XML name.
                try
                {
                    List<String> names = Separated(textLine, separator, lineStr);
                    XmlNode wptNode = destination.CreateNode(XmlNodeType.Element, "wpt", "");
                    for (int i = 0; i<lineStr.Length; i++)
                    {
                        // An empty field name leaves that column out, so "lat,lon,,name" ignores
                        // the third column.
                        if(lineStr[i] == "")
                        {
                            continue;
                        }
                        if(lineStr[i] == "lat")
                        {
                            XmlAttribute attr = destination.CreateAttribute(lineStr[i]);
                            Double d = Convert.ToDouble(names[i], GPXFormatProvider);
                            if(d < -90 || d >90)
                                throw new Exception();
                            // The attribute keeps the original text; the parsed value only checks
                            // the range, [-90, 90] here and [-180, 180] for lon.
                            attr.Value = names[i];
                            wptNode.Attributes.Append(attr);
                            continue;
                        }
                        if(lineStr[i] == "lon")
                        {
                            XmlAttribute attr = destination.CreateAttribute(lineStr[i]);
                            Double d = Convert.ToDouble(names[i], GPXFormatProvider);
                            if (d < -180 || d > 180)
                                throw new Exception();
                            attr.Value = names[i];
                            wptNode.Attributes.Append(attr);
                            continue;
                        }
                        XmlNode node;
                        if(lineStr[i] == "desc")
                        {
                            node = destination.CreateNode(XmlNodeType.Element, "cmt", "");
                        }
                        else if(lineStr[i] == "alt_m" || lineStr[i] == "alt_ft")
                        {
                            node = destination.CreateNode(XmlNodeType.Element, "ele", "");
                        }
                        else
                        {
                            node = destination.CreateNode(XmlNodeType.Element, lineStr[i], "");
                        }
                        wptNode.AppendChild(node);
                        if (lineStr[i] == "alt_ft")
                        {
                            // Feet become whole metres, rounded half up: 1000 ft gives 304.8 + 0.5
                            // = 305.3, which floors to 305.
                            node.InnerText = ((int)Math.Floor(Convert.ToDouble(names[i], GPXFormatProvider) * 0.3048 + 0.5)).ToString();
                        }
                        else
                        {
                            node.InnerText = names[i];
                        }
                    }
                    xmlnode.AppendChild(wptNode);
                }
                catch (Exception)
                {
                }
            }
            streamCsv.Close();
            destination.Save(GPXFile);
            return true;
        }
    }
}
