/*
 * Keeps a list of device serial numbers that persists in Units.xml in the current profile's data
 * folder. The constructor loads the file when it exists, IsUnitInfoExist checks a device's serial
 * number against the list and adds it when unseen, and Save writes the whole list back, which the
 * finalizer also calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;

namespace MapSend.MyGPS
{
    public class UnitInfo
    {
        public String serialNumber;

        public UnitInfo()
        {
        }
    }

    /// <summary>
    /// Менеджер данных об известных устройствах
    /// </summary>
    public class UnitsInfoMan
    {
        private List<UnitInfo> unitsList = new List<UnitInfo>();
        public UnitsInfoMan()
        {
            // The folder string is joined directly to the file name, so DataFolder must end with a
            // path separator.
            String path = UserProfile.CurrentProfile.DataFolder + "Units.xml";
            try
            {
                if (File.Exists(path))
                {
                    XmlDocument document = new XmlDocument();
                    // With no resolver, external references in the file are not fetched while
                    // loading.
                    document.XmlResolver = null;
                    document.Load(path);

                    // Each child of the root element is one device; a child without SerialNumber
                    // throws, and the empty catch then stops loading while keeping the entries
                    // already read.
                    foreach (XmlNode node in document.DocumentElement)
                    {
                        UnitInfo unitInfo = new UnitInfo();
                        XmlNode serNode = node.SelectSingleNode("SerialNumber");

                        unitInfo.serialNumber = serNode.InnerText;

                        unitsList.Add(unitInfo);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Существует ли информация об устройстве
        /// </summary>
        /// <param name="GUID">Информация об устройстве</param>
        public Boolean IsUnitInfoExist(XmlDocument GUID)
        {
            // Returns true for a known serial; an unknown one is added to the list, so a second
            // call for the same device returns true, and the addition stays in memory until Save.
            String serialNumber = Utils.GPSInfoReader.GetSerialNumber(GUID);

            foreach (UnitInfo unitInfo in unitsList)
            {
                if (unitInfo.serialNumber == serialNumber)
                    return true;
            }

            UnitInfo unitInfoNew = new UnitInfo();
            unitInfoNew.serialNumber = serialNumber;
            unitsList.Add(unitInfoNew);

            return false;
        }

        public void Save()
        {
            XmlDocument document = new XmlDocument();
            String path = UserProfile.CurrentProfile.DataFolder + "Units.xml";
            document.AppendChild(document.CreateXmlDeclaration("1.0", System.Text.Encoding.Default.BodyName, String.Empty));
            document.AppendChild(document.CreateElement("UnitInformations"));

            Int32 count = unitsList.Count;
            // Writes one UnitInfo element with a SerialNumber child per device, the shape the
            // constructor reads back.
            for (Int32 i = 0; i < count; i++)
            {
                XmlNode node = document.CreateNode(XmlNodeType.Element, "UnitInfo", "");
                document.DocumentElement.AppendChild(node);

                XmlNode serNode = document.CreateNode(XmlNodeType.Element, "SerialNumber", "");
                node.AppendChild(serNode);
                serNode.InnerText = unitsList[i].serialNumber;
            }

            // The file is replaced with the whole list each time.
            document.Save(path);
        }

        ~UnitsInfoMan()
        {
            Save();
        }
    }
}
