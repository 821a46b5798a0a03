using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using RAPIWrapper;

namespace MapInfoAccess
{
    public partial class ImageManager
    {
        /// <summary>
        /// The text of a device error code (as given by the device link's GetLastError).
        /// </summary>
        public static string GetErrorMessage(uint errorCode)
        {
            return new Win32Exception((int)errorCode).Message;
        }

        /// <summary>
        /// The whole local file in memory, so the file is not held open while it is parsed.
        /// </summary>
        private static Stream GetImageFileStream(string mapPath)
        {
            FileStream file;
            MemoryStream outputBuffer = new MemoryStream();
            try
            {
                file = new FileStream(mapPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (Exception)
            {
                throw new FileProcessingException(ErrorCode.CannotOpen);
            }
            try
            {
                file.CopyTo(outputBuffer);
            }
            catch (IOException)
            {
                throw new FileProcessingException(ErrorCode.CannotRead);
            }
            finally
            {
                file.Close();
            }
            outputBuffer.Seek(0, SeekOrigin.Begin);
            return outputBuffer;
        }

        /// <summary>
        /// The unit's serial number from its identity file UNIT.xml (in the unit's application
        /// data folder); null when the unit gives none.
        /// </summary>
        private static string GetUnitSerialNo(tnCRemoteAPIWrapper rapiWrapper)
        {
            string appDataPath = "";
            try
            {
                if (rapiWrapper.GetSpecialFolderPath((int)eCommonFolder.QUERYANDCREATE_APPDATADIR, ref appDataPath) == 0)
                {
                    return null;
                }
                XmlDocument unitDoc = new XmlDocument();
                unitDoc.XmlResolver = null;
                unitDoc.Load(GetImageFileStream(appDataPath + "\\UNIT.xml", rapiWrapper));
                XmlNode serialNode = unitDoc.SelectSingleNode("/ValnotixGPS/SerialNumber");
                return (serialNode == null) ? null : serialNode.InnerText;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
