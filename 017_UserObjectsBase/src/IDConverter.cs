/*
 * Translates numeric IDs for cache types, container sizes and log types into their text and back,
 * using three dictionaries loaded lazily from XML files whose paths are held in the internal
 * static fields. On first use, each public lookup calls the matching Parse method. That method
 * replaces the dictionary before it reads the file, so a missing or malformed file leaves an empty
 * dictionary that is never reparsed, and every later lookup of that kind returns its fallback. The
 * path fields must therefore be set before the first lookup of their kind.
 */
using System.Xml;
using System.Collections.Generic;
using GPXParser;

namespace UserObjectsBase
{
    public class IDConverter
    {
        /// <summary>
        /// Null means "not loaded yet"; after the first Parse call this holds a dictionary even if
        /// loading failed.
        /// </summary>
        private static Dictionary<int, string> cacheTypesIds = null;
        private static Dictionary<int, string> containersIds = null;
        private static Dictionary<int, string> logTypesIds = null;

        /// <summary>
        /// Read only by the first lookup of its kind; changing it later has no effect because the
        /// dictionary is no longer null.
        /// </summary>
        internal static string cacheTypesXmlFile = "";
        internal static string containersXmlFile = "";
        internal static string logTypesXmlFile = "";

        public static string GetCacheTypeTextById(int id)
        {
            if (cacheTypesIds == null)
            {
                ParseCacheTypesXml();
            }
            // Unknown IDs, which after a failed load means every ID, return the text "Unknown"
            // instead of throwing.
            if (cacheTypesIds.ContainsKey(id))
            {
                return cacheTypesIds[id];
            }

            return "Unknown";
        }

        public static int GetCacheTypeIdByText(string type)
        {
            if (cacheTypesIds == null)
            {
                ParseCacheTypesXml();
            }
            // Matching is exact and case-sensitive. ContainsValue already scans every value, so a
            // found text costs two linear passes, and when several IDs share a text the first pair
            // in enumeration order wins.
            if (cacheTypesIds.ContainsValue(type))
            {
                foreach (KeyValuePair<int, string> pair in cacheTypesIds)
                {
                    if (pair.Value == type)
                    {
                        return pair.Key;
                    }
                }
            }

            // Fixed fallback returned when the text is absent or the file could not be loaded.
            return 8;
        }

        public static string GetContainerTextById(int id)
        {
            if (containersIds == null)
            {
                ParseContainersXml();
            }
            if (containersIds.ContainsKey(id))
            {
                return containersIds[id];
            }

            return "Unknown";
        }

        public static int GetContainerIdByText(string container)
        {
            if (containersIds == null)
            {
                ParseContainersXml();
            }
            if (containersIds.ContainsValue(container))
            {
                foreach (KeyValuePair<int, string> pair in containersIds)
                {
                    if (pair.Value == container)
                    {
                        return pair.Key;
                    }
                }
            }

            return 1;
        }

        public static string GetLogTextById(int id)
        {
            if (logTypesIds == null)
            {
                ParseLogTypesXml();
            }
            if (logTypesIds.ContainsKey(id))
            {
                return logTypesIds[id];
            }

            return "Unknown";
        }

        public static int GetLogIdByText(string log)
        {
            if (logTypesIds == null)
            {
                ParseLogTypesXml();
            }
            if (logTypesIds.ContainsValue(log))
            {
                foreach (KeyValuePair<int, string> pair in logTypesIds)
                {
                    if (pair.Value == log)
                    {
                        return pair.Key;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns false when the file cannot be loaded or its root is not "cachetypes", and true
        /// otherwise, though the lookups ignore the result. Each "cachetype" child with an "id"
        /// attribute adds its integer ID and its inner text; for example, &lt;cachetype
        /// id="5"&gt;Sample&lt;/cachetype&gt; adds 5 mapped to "Sample".
        /// </summary>
        private static bool ParseCacheTypesXml()
        {
            cacheTypesIds = new Dictionary<int, string>();

            XmlDocument xmlDocument = new XmlDocument();
            // A null resolver stops the loader from fetching any external DTD or entity that the
            // file references.
            xmlDocument.XmlResolver = null;
            try
            {
                xmlDocument.Load(cacheTypesXmlFile);
            }
            catch
            {
                return false;
            }

            // On the document node, a bare name selects only the root element, so the root must be
            // named "cachetypes".
            XmlNode cachetypesNode = xmlDocument.SelectSingleNode("cachetypes");
            if (cachetypesNode == null)
            {
                return false;
            }

            XmlNodeList cachetypeNodeList = cachetypesNode.SelectNodes("cachetype");
            foreach (XmlNode cachetypeNode in cachetypeNodeList)
            {
                try
                {
                    XmlAttribute idAttrib = cachetypeNode.Attributes["id"];
                    if (idAttrib != null)
                    {
                        // A non-integer ID makes int.Parse throw, and a repeated ID makes Add
                        // throw. The empty catch skips only that node, so the first of any
                        // duplicate IDs is kept.
                        int id = int.Parse(idAttrib.InnerText);
                        string text = cachetypeNode.InnerText;

                        cacheTypesIds.Add(id, text);
                    }
                }
                catch { }
            }

            return true;
        }

        /// <summary>
        /// Same scheme as ParseCacheTypesXml, with root "containers" and child elements
        /// "container".
        /// </summary>
        private static bool ParseContainersXml()
        {
            containersIds = new Dictionary<int, string>();

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            try
            {
                xmlDocument.Load(containersXmlFile);
            }
            catch
            {
                return false;
            }

            XmlNode containersNode = xmlDocument.SelectSingleNode("containers");
            if (containersNode == null)
            {
                return false;
            }

            XmlNodeList containerNodeList = containersNode.SelectNodes("container");
            foreach (XmlNode containerNode in containerNodeList)
            {
                try
                {
                    XmlAttribute idAttrib = containerNode.Attributes["id"];
                    if (idAttrib != null)
                    {
                        int id = int.Parse(idAttrib.InnerText);
                        string text = containerNode.InnerText;

                        containersIds.Add(id, text);
                    }
                }
                catch { }
            }

            return true;
        }

        /// <summary>
        /// Same scheme again, with root "logtypes" and child elements "logtype".
        /// </summary>
        private static bool ParseLogTypesXml()
        {
            logTypesIds = new Dictionary<int, string>();

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            try
            {
                xmlDocument.Load(logTypesXmlFile);
            }
            catch
            {
                return false;
            }

            XmlNode logtypesNode = xmlDocument.SelectSingleNode("logtypes");
            if (logtypesNode == null)
            {
                return false;
            }

            XmlNodeList logtypeNodeList = logtypesNode.SelectNodes("logtype");
            foreach (XmlNode logtypeNode in logtypeNodeList)
            {
                try
                {
                    XmlAttribute idAttrib = logtypeNode.Attributes["id"];
                    if (idAttrib != null)
                    {
                        int id = int.Parse(idAttrib.InnerText);
                        string text = logtypeNode.InnerText;

                        logTypesIds.Add(id, text);
                    }
                }
                catch { }
            }

            return true;
        }
    }
}
