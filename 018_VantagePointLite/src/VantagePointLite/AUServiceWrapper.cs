/*
 * Wraps the update web service client: the constructor picks the endpoint URL, IsUpdateAvailable
 * compares the caller's version document with the server's reply, and GetProductInfo returns the
 * server's version details as a new document. Both queries send the same GUID document plus the
 * localized update-language resource.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using MapSend.AUService;
using VantagePointLite.Properties;

namespace VantagePointLite
{
    /// <summary>
    /// Wraps the update web service.
    /// </summary>
    public class AUServiceWrapper
    {
        private MapSend.AUService.AUService service;
        /// <summary>
        /// Initializes
        /// </summary>
        public AUServiceWrapper()
        {
            service = new AUService();
            if (service == null)
                return;
            service.Url = "http://updates.example/vantagePoint/Service.asmx";

            try
            {
                XmlDocument UrlSettings = new XmlDocument();
                // With no resolver, loading the settings file fetches no external resources it
                // references.
                UrlSettings.XmlResolver = null;
                UrlSettings.Load(Application.StartupPath + "\\UrlSettings.xml");
                // Any failure here, such as a missing file or a missing UrlSettings or
                // BELNOTIAService node, ends in the catch, which restores the default URL.
                XmlNode rootUrlSettings = UrlSettings.SelectSingleNode("UrlSettings");
                service.Url = rootUrlSettings.SelectSingleNode("BELNOTIAService").InnerText;
            }
            catch
            {
                service.Url = "http://updates.example/vantagePoint/Service.asmx";
            }

        }
        /// <summary>
        /// Check the update information
        /// </summary>
        public LookForUpdateResult IsUpdateAvailable(XmlDocument GUID)
        {
            if (GUID == null)
                return LookForUpdateResult.InternalError;
            if (service == null)
                return LookForUpdateResult.InternalError;	
            try
            {
                
                XmlNode nodeNewVersion = service.IsLastVersion(GUID, Resources.stringUpdateLanguage);
                if (nodeNewVersion != null)
                {
                    XmlDocument savedNewVersion = new XmlDocument();
                    // The returned node is deep-copied into its own document so VersionInfo can
                    // read it as a standalone document.
                    savedNewVersion.AppendChild(savedNewVersion.ImportNode(nodeNewVersion, true));
                    VersionInfo CYVIDORLocalVersion = new VersionInfo(GUID, false);
                    VersionInfo CYVIDORRemoteVersion = new VersionInfo(savedNewVersion, true);
                    // Only a strictly newer remote version reports Available; an equal or older
                    // one gives NotAvailable.
                    if (CYVIDORRemoteVersion > CYVIDORLocalVersion)
                        return LookForUpdateResult.Available;
                    return LookForUpdateResult.NotAvailable;

                }
                else
                    return LookForUpdateResult.ServerFail;
            }
            catch
            {
                // Exceptions from the service call or from building either VersionInfo are all
                // reported as ServerFail.
                return LookForUpdateResult.ServerFail;
            }
        }
        /// <summary>
        /// GetProductInfo
        /// </summary>
        public XmlDocument GetProductInfo(XmlDocument GUID)
        {
            if (GUID == null)
                return null;
            if (service == null)
                throw new Exception();
            XmlDocument CYVIDORVersion = new XmlDocument();
            // There is no try block here, so service or import exceptions reach the caller.
            CYVIDORVersion.AppendChild(CYVIDORVersion.ImportNode(service.GetVersionInfos(GUID, Resources.stringUpdateLanguage), true));
            return CYVIDORVersion;
        }
    }
}
