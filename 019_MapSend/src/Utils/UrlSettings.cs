/*
 * Holds the service and web page addresses the application uses, with built-in defaults. Load can
 * replace them from an XML file beside the executable. Until Load runs, each property returns its
 * built-in default. After Load, a property holds the file value where its element was readable,
 * and the default otherwise.
 */
namespace MapSend.Utils
{
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// All values live in static fields, so one Load call changes them for the whole process.
    /// </summary>
    public static class URLSettings
    {
        private static string eCommerceURL = "http://services.vendor.example";
        private static string AuServiceURL = "http://services.vendor.example/Service.asmx";
        private static string AutoLoginURL = "https://services.vendor.example/AutoLogin.asmx";
        private static string CreateAccountURL = "https://www.vendor.example/users/ssl_profileCountry.asp";
        private static string MyAccountURL = "https://www.vendor.example/users/ssl_login.asp";
        private static string SupportURL = "http://support.vendor.example/support/index.php?_m=knowledgebase&_a=view&parentcategoryid=2&pcid=0&nav=0";
        private static string SubmitTicketURL = "http://support.vendor.example/support/index.php?_m=tickets&_a=submit";
        private static string DGSubscriptionURL = "http://www.vendor.example/Digital-Globe-Satellite-Imagery";
        private static string NGSubscriptionURL = "http://www.vendor.example/National-Geographic-TOPO-Maps";
        private static string DGServiceURL = "http://services.vendor.example/dg/Service.asmx";
        private static string NGServiceURL = "http://services.vendor.example/dg/Service.asmx";

        /// <summary>
        /// Filled from the file element named AutoUpdate, not AuService.
        /// </summary>
        public static string AuService
        {
            get
            {
                return AuServiceURL;
            }
        }

        public static string ECommerce
        {
            get
            {
                return eCommerceURL;
            }
        }

        public static string AutoLogin
        {
            get
            {
                return AutoLoginURL;
            }
        }

        public static string CreateAccount
        {
            get
            {
                return CreateAccountURL;
            }
        }

        public static string MyAccount
        {
            get
            {
                return MyAccountURL;
            }
        }

        public static string Support
        {
            get
            {
                return SupportURL;
            }
        }

        public static string SubmitTicket
        {
            get
            {
                return SubmitTicketURL;
            }
        }

        public static string DGSubscription
        {
            get
            {
                return DGSubscriptionURL;
            }
        }

        public static string NGSubscription
        {
            get
            {
                return NGSubscriptionURL;
            }
        }

        public static string DGService
        {
            get
            {
                return DGServiceURL;
            }
        }

        public static string NGService
        {
            get
            {
                return NGServiceURL;
            }
        }

        /// <summary>
        /// Expects a root element UrlSettings with one child element per value, whose text is used
        /// as it stands, surrounding whitespace included.
        /// </summary>
        public static void Load()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, the document cannot pull in external DTDs or entities while
            // loading.
            doc.XmlResolver = null;
            try
            {
                // A missing file or malformed XML throws here, and the outer catch then keeps
                // every default.
                doc.Load(Application.StartupPath + "\\Data\\UrlSettings.xml");
                // If the root element is missing, node is null, and each read below throws and
                // keeps its default.
                XmlNode node = doc.SelectSingleNode("UrlSettings");
                try
                {
                    // Each element is read in its own try, so one missing element only keeps that
                    // value's default: SelectSingleNode returns null and the InnerText access
                    // throws.
                    eCommerceURL = node.SelectSingleNode("ECommerce").InnerText;
                }
                catch
                {
                }
                try
                {
                    AuServiceURL = node.SelectSingleNode("AutoUpdate").InnerText;
                }
                catch
                {
                }
                try
                {
                    AutoLoginURL = node.SelectSingleNode("AutoLogin").InnerText;
                }
                catch
                {
                }
                try
                {
                    CreateAccountURL = node.SelectSingleNode("CreateAccount").InnerText;
                }
                catch
                {
                }
                try
                {
                    MyAccountURL = node.SelectSingleNode("MyAccount").InnerText;
                }
                catch
                {
                }
                try
                {
                    SupportURL = node.SelectSingleNode("Support").InnerText;
                }
                catch
                {
                }
                try
                {
                    SubmitTicketURL = node.SelectSingleNode("SubmitTicket").InnerText;
                }
                catch
                {
                }
                try
                {
                    DGSubscriptionURL = node.SelectSingleNode("DGSubscription").InnerText;
                }
                catch
                {
                }
                try
                {
                    NGSubscriptionURL = node.SelectSingleNode("NGSubscription").InnerText;
                }
                catch
                {
                }
                try
                {
                    DGServiceURL = node.SelectSingleNode("DGService").InnerText;
                }
                catch
                {
                }
                try
                {
                    // NGService has its own element, so it can be configured separately from
                    // DGService even though both defaults are equal.
                    NGServiceURL = node.SelectSingleNode("NGService").InnerText;
                }
                catch
                {
                }
            }
            catch
            {
            }
        }
    }
}
