/*
 * Keeps a per-user list that pairs device serial numbers with region abbreviations, read from
 * Units.xml in the current profile's data folder when constructed and written back by SaveUnits.
 * CheckAndCorrectPID is the entry point: it reads the ID and SerialNumber nodes of an intermediate
 * XML document. For IDs that AutoUpdate.IsExplorist accepts, it gets the region through
 * GetUnitRegion and appends it to the ID text. GetUnitRegion asks the user through UnitRegionForm
 * when a serial is unknown, records the answer and saves at once. The finalizer saves the list
 * again.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;

namespace MapSend.Discover
{
    public class UnitRegions
    {
        MapSendContext mapsendContext;
        List<UnitInfo> unitsList = new List<UnitInfo>();

        public UnitRegions(MapSendContext context)
        {
            mapsendContext = context;
            // A missing file is not an error: the list just starts empty.
            string filename = UserProfile.CurrentProfile.DataFolder + "Units.xml";
            if(!File.Exists(filename))
                return;
            try
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, loading does not fetch external resources such as DTDs that
                // the file refers to.
                document.XmlResolver = null;
                document.Load(filename);

                // Neither the root nor the child element names are checked. A record without
                // SerialNumber or RegionAbbr makes SelectSingleNode return null, and the exception
                // ends the loop in the empty catch, keeping the records read so far.
                foreach (XmlNode node in document.DocumentElement)
                {
                    UnitInfo ui = new UnitInfo();
                    XmlNode sub = node.SelectSingleNode("SerialNumber");
                    ui.serialNumber = sub.InnerText;
                    XmlNode sub2 = node.SelectSingleNode("RegionAbbr");
                    ui.regionAbbr = sub2.InnerText;
                    unitsList.Add(ui);
                }
            }
            catch
            {
               
            }
        }

        /// <summary>
        /// Exceptions are swallowed because nothing can handle them during finalization.
        /// </summary>
        ~UnitRegions()
        {
            try { SaveUnits(); } catch { }
        }

        private void SaveUnits()
        {
            XmlDocument doc = new XmlDocument();
            string filename = UserProfile.CurrentProfile.DataFolder + "Units.xml";
            // Add the XML Declaration
            string style = "1.0";
            // The declaration names the system's default encoding, which is what Save is expected
            // to write.
            string encoding = System.Text.Encoding.Default.BodyName;
            XmlNode node = doc.CreateXmlDeclaration(style, encoding, string.Empty);
            doc.AppendChild(node);
            doc.AppendChild((doc.CreateElement("UnitInformations")));

            int length = unitsList.Count;

            for (int i = 0; i < length; i++)
            {
                // Uses the element names the constructor reads back, so the file round-trips.
                XmlNode info = doc.CreateNode("element", "UnitInfo", "");
                doc.DocumentElement.AppendChild(info);

                XmlNode serialNumber = doc.CreateNode("element", "SerialNumber", "");
                info.AppendChild(serialNumber);
                serialNumber.InnerText = unitsList[i].serialNumber;

                XmlNode regionAbbr = doc.CreateNode("element", "RegionAbbr", "");
                info.AppendChild(regionAbbr);
                regionAbbr.InnerText = unitsList[i].regionAbbr;
            }

            doc.Save(filename);
        }

        private string GetUnitRegion(string serialNumber)
        {
            UnitInfo unit;
            // Linear search with the first match winning. Entries are only added after a miss, so
            // a serial appears at most once.
            foreach(UnitInfo unit2 in unitsList)
            {
                if (unit2.serialNumber == serialNumber)
                {
                    return unit2.regionAbbr;
                }
            }
            UnitRegionForm urf = new UnitRegionForm(mapsendContext);
            // A cancelled dialog records nothing and returns null, so the same serial will be
            // asked about again next time.
            if (urf.ShowDialog(MainFrame2007.Instance) != System.Windows.Forms.DialogResult.OK)
                return null;
            unit = new UnitInfo();
            unit.serialNumber = serialNumber;
            unit.regionAbbr = urf.RegionAbbr;
            unitsList.Add(unit);
            // Saving here keeps the new answer even if the finalizer never runs.
            try { SaveUnits(); } catch { }
            return unit.regionAbbr;
        }

        public bool CheckAndCorrectPID(ref XmlDocument intermediateXML)
        {
            XmlNode intermediateNode = intermediateXML.SelectSingleNode("/ValnotixGPS/ID");
            // False means the document cannot be checked: no ID node, no serial node, or no region
            // chosen.
            if (intermediateNode == null) return false;
            string pid = intermediateNode.InnerText;
            // IDs that are not Explorist pass through unchanged and count as success.
            if (!AutoUpdate.IsExplorist(pid)) {
                return true;
            }
            intermediateNode = intermediateXML.SelectSingleNode("/ValnotixGPS/SerialNumber");
            if (intermediateNode == null) return false;
            string serialNumber = intermediateNode.InnerText;
            string regionAbbrev = GetUnitRegion(serialNumber);

            if (regionAbbrev == null) return false;

            if (intermediateXML != null) 
            {
                // An empty abbreviation leaves the ID as it is but still returns true. Otherwise
                // ID "A1" with region "XY" becomes "A1XY".
                if (regionAbbrev.Length > 0)
                {
                    intermediateNode = intermediateXML.SelectSingleNode("/ValnotixGPS/ID");
                    if (intermediateNode != null)
                    {
                        intermediateNode.InnerText = intermediateNode.InnerText + regionAbbrev;
                    }
                }
            }
            return true;
        }

        public class UnitInfo
        {
            public string serialNumber;
            public string regionAbbr;
        }
    }
}
