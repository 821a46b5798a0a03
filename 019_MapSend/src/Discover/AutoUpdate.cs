using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DevComponents.DotNetBar;
using MapSend.Communication;
using MapSend.Properties;
using VantagePointLite;

namespace MapSend.Discover
{
    /// <summary>
    /// Asks the update web service whether a newer version of the program, of the connected GPS
    /// unit's firmware or of the maps on the unit exists, and hands what it offers to the main
    /// window (which opens the update wizard).
    /// </summary>
    public static class AutoUpdate
    {
        #region Types

        /// <summary>
        /// What a check looks at: the program (MSP), the unit's firmware, the maps on the unit, or
        /// all of them.
        /// </summary>
        public enum UpdateState
        {
            UPDATE_MSP,
            UPDATE_GPS,
            UPDATE_MAP,
            UPDATE_ALL
        }

        /// <summary>
        /// A newer version exists: UpdateScript is the service's IsLastVersion reply.
        /// </summary>
        public class NewVersionEventArgs : EventArgs
        {
            private XmlDocument updateScript;

            public NewVersionEventArgs(XmlDocument updateScript)
            {
                this.updateScript = updateScript;
            }

            public XmlDocument UpdateScript
            {
                get { return updateScript; }
            }
        }

        public delegate void NewVersionDelegate(object sender, NewVersionEventArgs e);

        /// <summary>
        /// The description of an update (the service's GetVersionInfos reply) and the GUID of the
        /// product it updates (for a map, /ValnotixGPS/MapPath tells where it lies on the unit).
        /// </summary>
        public class NewVersionInfoEventArgs : EventArgs
        {
            private XmlDocument updateScript;
            private XmlDocument intermediateXML;

            public NewVersionInfoEventArgs(XmlDocument updateScript, XmlDocument intermediateXML)
            {
                this.updateScript = updateScript;
                this.intermediateXML = intermediateXML;
            }

            public XmlDocument UpdateScript
            {
                get { return updateScript; }
            }

            public XmlDocument IntermediateXML
            {
                get { return intermediateXML; }
            }
        }

        public delegate void NewVersionInfoDelegate(object sender, NewVersionInfoEventArgs e);

        #endregion

        #region Fields

        /// <summary>
        /// Name under which the update service knows this program.
        /// </summary>
        private const string ProgramID = "VantagePoint";

        public static event NewVersionDelegate NewVersionAvailable;
        public static event NewVersionInfoDelegate NewVersionInfoReceived;

        /// <summary>
        /// The product GUID each offered update (IsLastVersion reply) was asked for.
        /// </summary>
        private static Dictionary<XmlDocument, XmlDocument> offeredProducts = new Dictionary<XmlDocument, XmlDocument>();
        private static UnitRegions unitRegions;
        /// <summary>
        /// The running background check; a check that is no longer this one stops announcing.
        /// </summary>
        private static volatile object currentCheck;

        #endregion

        #region Checks

        /// <summary>
        /// Checks now, asked by the user: each update found goes to NewVersionInfoReceived; the
        /// user is told when nothing newer exists or the service can't be reached.
        /// </summary>
        public static void CheckUpdate(MapSendContext context, UpdateState state)
        {
            List<XmlDocument> products = GetProducts(context, state);
            if (products == null)
            {
                MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringGPSErrNotConnected, Resources.StringError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            bool found = false;
            try
            {
                AUService.AUService service = new AUService.AUService();
                foreach (XmlDocument product in products)
                {
                    XmlDocument updateScript = GetNewerVersion(service, product);
                    if (updateScript != null)
                    {
                        found = true;
                        GetNewVersionInfo(updateScript);
                    }
                }
            }
            catch
            {
                MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringAutoUpdateErrConnectFail, Resources.StringError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!found)
            {
                MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringAutoUpdateLastVer, Resources.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Checks in the background unless the user turned automatic checks off (in the update
        /// wizard); each newer version found is announced through NewVersionAvailable. Failures
        /// are silent.
        /// </summary>
        public static void CheckUpdateAsync(UpdateState state, MapSendContext context)
        {
            MSPLibrary.Register register = new MSPLibrary.Register();
            string autoCheck = register.GetRegistery(@"Valnotix\VantagePoint\Settings", "AutoCheckUpdate");
            register.Dispose();
            if (autoCheck != null && !Boolean.Parse(autoCheck))
            {
                return;
            }

            object check = new object();
            currentCheck = check;
            Thread checkThread = new Thread(delegate ()
            {
                try
                {
                    List<XmlDocument> products = GetProducts(context, state);
                    if (products == null)
                    {
                        return;
                    }
                    AUService.AUService service = new AUService.AUService();
                    foreach (XmlDocument product in products)
                    {
                        if (currentCheck != check)
                        {
                            return;
                        }
                        XmlDocument updateScript = GetNewerVersion(service, product);
                        if (updateScript != null && currentCheck == check && NewVersionAvailable != null)
                        {
                            NewVersionAvailable(null, new NewVersionEventArgs(updateScript));
                        }
                    }
                }
                catch
                {
                }
            });
            checkThread.IsBackground = true;
            checkThread.Start();
        }

        /// <summary>
        /// Stops the background check: nothing more is announced from it.
        /// </summary>
        public static void CancelAsync()
        {
            currentCheck = null;
        }

        /// <summary>
        /// Asks the service for the description of an update that IsLastVersion offered and hands
        /// it, with the product's GUID, to NewVersionInfoReceived.
        /// </summary>
        public static void GetNewVersionInfo(XmlDocument updateScript)
        {
            XmlDocument product;
            lock (offeredProducts)
            {
                if (updateScript == null || !offeredProducts.TryGetValue(updateScript, out product))
                {
                    return;
                }
                offeredProducts.Remove(updateScript);
            }

            XmlDocument versionInfos = new XmlDocument();
            try
            {
                AUService.AUService service = new AUService.AUService();
                versionInfos.AppendChild(versionInfos.ImportNode(service.GetVersionInfos(product, Resources.stringAutoUpdateLanguage), true));
            }
            catch
            {
                MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringAutoUpdateErrConnectFail, Resources.StringError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (NewVersionInfoReceived != null)
            {
                NewVersionInfoReceived(null, new NewVersionInfoEventArgs(versionInfos, product));
            }
        }

        /// <summary>
        /// Explorist units (product IDs 112, 118, 119, 121, 132, 133, 134, also with the leading
        /// 0 of their unit file) need their region added to the ID.
        /// </summary>
        public static bool IsExplorist(string pid)
        {
            switch (pid)
            {
                case "112":
                case "0112":
                case "132":
                case "0132":
                case "118":
                case "0118":
                case "133":
                case "0133":
                case "119":
                case "0119":
                case "134":
                case "0134":
                case "121":
                case "0121":
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The GUIDs of the products the check looks at; null when the unit is needed and not
        /// connected (or its region prompt was cancelled).
        /// </summary>
        private static List<XmlDocument> GetProducts(MapSendContext context, UpdateState state)
        {
            List<XmlDocument> products = new List<XmlDocument>();
            if (state == UpdateState.UPDATE_MSP || state == UpdateState.UPDATE_ALL)
            {
                products.Add(GetProgramGUID());
            }

            DeviceProtocol device = CurrentDevice.Device;
            if (device == null || device.GUID == null)
            {
                return (state == UpdateState.UPDATE_GPS || state == UpdateState.UPDATE_MAP) ? null : products;
            }

            if (state == UpdateState.UPDATE_GPS || state == UpdateState.UPDATE_ALL)
            {
                XmlDocument deviceGUID = (XmlDocument)device.GUID.Clone();
                if (!CorrectPID(context, ref deviceGUID))
                {
                    return null;
                }
                products.Add(deviceGUID);
            }
            if (state == UpdateState.UPDATE_MAP || state == UpdateState.UPDATE_ALL)
            {
                List<XmlDocument> maps = device.MapsGUIDs;
                if (maps != null)
                {
                    products.AddRange(maps);
                }
            }
            return products;
        }

        /// <summary>
        /// Adds an Explorist unit's region to its ID (asking the user on the UI thread when the
        /// unit is new).
        /// </summary>
        private static bool CorrectPID(MapSendContext context, ref XmlDocument deviceGUID)
        {
            if (unitRegions == null)
            {
                unitRegions = new UnitRegions(context);
            }
            MainFrame2007 mainFrame = MainFrame2007.Instance;
            if (mainFrame != null && mainFrame.InvokeRequired)
            {
                object[] args = new object[] { deviceGUID };
                bool ok = (bool)mainFrame.Invoke(new CorrectPIDDelegate(unitRegions.CheckAndCorrectPID), args);
                deviceGUID = (XmlDocument)args[0];
                return ok;
            }
            return unitRegions.CheckAndCorrectPID(ref deviceGUID);
        }

        private delegate bool CorrectPIDDelegate(ref XmlDocument intermediateXML);

        /// <summary>
        /// The service's IsLastVersion reply when it offers a newer version than the product's
        /// own, else null. Throws when the service can't be reached.
        /// </summary>
        private static XmlDocument GetNewerVersion(AUService.AUService service, XmlDocument product)
        {
            XmlNode reply = service.IsLastVersion(product, Resources.stringAutoUpdateLanguage);
            if (reply == null)
            {
                return null;
            }
            XmlDocument updateScript = new XmlDocument();
            updateScript.AppendChild(updateScript.ImportNode(reply, true));
            if (!(new VersionInfo(updateScript, true) > new VersionInfo(product, false)))
            {
                return null;
            }
            lock (offeredProducts)
            {
                offeredProducts[updateScript] = product;
            }
            return updateScript;
        }

        /// <summary>
        /// The GUID of this program: its ID and the version of its assembly.
        /// </summary>
        private static XmlDocument GetProgramGUID()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlNode root = doc.AppendChild(doc.CreateElement("ValnotixGPS"));
            root.AppendChild(doc.CreateElement("ModelName")).InnerText = Resources.ApplicationName;
            root.AppendChild(doc.CreateElement("ID")).InnerText = ProgramID;
            XmlNode versionNode = root.AppendChild(doc.CreateElement("Application")).AppendChild(doc.CreateElement("Version"));
            versionNode.AppendChild(doc.CreateElement("Major")).InnerText = version.Major.ToString();
            versionNode.AppendChild(doc.CreateElement("Minor")).InnerText = version.Minor.ToString();
            versionNode.AppendChild(doc.CreateElement("Internal")).InnerText = version.Build.ToString();
            versionNode.AppendChild(doc.CreateElement("Build")).InnerText = version.Revision.ToString();
            return doc;
        }

        #endregion
    }
}
