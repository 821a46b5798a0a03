/*
 * Maps numeric attribute ids to display text read from attributes.xml in the application's Data
 * folder, loading the table lazily on the first lookup and keeping it in a static dictionary
 * shared by every caller.
 */
using System.Collections.Generic;

using System.Xml;
using System.Windows.Forms;

namespace MapSend.Geocaches
{
    public class AttributesTypesConverter
    {
        static Dictionary<int, string> attributesIds;

		static public string GetAttributeTextById(int id)
        {
			// Load runs only while the dictionary is null, and it assigns an empty dictionary
			// before reading, so a failed load is never retried and every id then yields Unknown.
			if (attributesIds == null)
			{
				Load();
			}

            if (attributesIds.ContainsKey(id))
            {
                return attributesIds[id];
            }
            return "Unknown";
        }

        static private bool Load()
        {
            attributesIds = new Dictionary<int, string>();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                xmlDoc.Load(Application.StartupPath + @"\Data" + @"\attributes.xml");
            }
            catch
            {
                return false;
            }

            XmlNode rootLevel;
            XmlNodeList xml_nodelist;

            rootLevel = xmlDoc.SelectSingleNode("attributes");
            if (rootLevel == null)
            {
                return false;
            }

            xml_nodelist = rootLevel.SelectNodes("attribute");

            foreach (XmlNode subNode in xml_nodelist)
            {
                try
                {
                    XmlAttribute xmlAttribute;

                    xmlAttribute = subNode.Attributes["id"];
                    if (xmlAttribute != null)
                    {
                        int id = int.Parse(xmlAttribute.InnerText);
                        string text = subNode.InnerText;

						// A duplicate id throws here and a non-numeric id throws in Parse; the
						// empty catch below skips that node, so the first entry for an id wins.
						attributesIds.Add(id, text);
                    }
                }
                catch
                {
                }
            }

            return true;
        }
    }
}
