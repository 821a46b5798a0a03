// Stands in for the imagery providers' servers that 019 talks to:
// - the DigitalGlobe and National Geographic subscription web services (SOAP 1.1, namespace
//   "Valnotix"): authenticateUser, vantagepoint_digitalglobe_v1 and
//   vantagepoint_nationalgeographic_v1. Any e-mail with a password signs in; an account has no
//   subscription unless a caller (a test) adds one with AddSubscription. The subscription reply is
//   an XML text: <user><email/><subscriptions><subscription><Model/><SerialNumber/><ContentType/>
//   <ExpirationDate/><Description/></subscription>...</subscriptions></user>;
// - the internet time server (SNTP over UDP) that the subscription expiry is judged by: it answers
//   with this machine's clock;
// - the tile servers of the RMP downloads: GET <tile address><provider>/<z>/<x>/<y> sends
//   <tiles folder>/<provider>/<z>/<x>/<y>.jpg, 404 when there is no such tile.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace ImageryService
{
    /// <summary>
    /// One subscription of an account: the GPS unit it is for and when it ends.
    /// </summary>
    public class Subscription
    {
        public string Model;
        public string SerialNumber;
        public string ContentType;
        public DateTime ExpirationDate;
        public string Description;
    }

    public class ImageryServer : IDisposable
    {
        public const string DefaultServicePrefix = "http://localhost:8092/";
        public const string DefaultTilePrefix = "http://127.0.0.1:8765/";
        public const int DefaultTimePort = 8123;

        /// <summary>The subscription services' products, as in their call names.</summary>
        public const string DigitalGlobe = "digitalglobe";
        public const string NationalGeographic = "nationalgeographic";

        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string ServiceNamespace = "Valnotix";

        private readonly string tilesFolder;
        private readonly HttpListener listener = new HttpListener();
        private readonly UdpClient timeServer;
        /// <summary>Subscriptions by product and e-mail (lower case).</summary>
        private readonly Dictionary<string, List<Subscription>> subscriptions = new Dictionary<string, List<Subscription>>();

        /// <param name="tilesFolder">Folder of the tiles: &lt;provider&gt;/&lt;z&gt;/&lt;x&gt;/&lt;y&gt;.jpg.</param>
        /// <param name="servicePrefix">Address of the subscription services, ending in '/'.</param>
        /// <param name="tilePrefix">Address of the tiles, ending in '/'.</param>
        /// <param name="timePort">UDP port of the time server.</param>
        public ImageryServer(string tilesFolder, string servicePrefix, string tilePrefix, int timePort)
        {
            this.tilesFolder = Path.GetFullPath(tilesFolder);
            ServicePrefix = servicePrefix;
            TilePrefix = tilePrefix;
            listener.Prefixes.Add(servicePrefix);
            if (tilePrefix != servicePrefix)
            {
                listener.Prefixes.Add(tilePrefix);
            }
            timeServer = new UdpClient(new IPEndPoint(IPAddress.Loopback, timePort));
            TimePort = ((IPEndPoint)timeServer.Client.LocalEndPoint).Port;
        }

        public string ServicePrefix { get; private set; }
        public string TilePrefix { get; private set; }
        public int TimePort { get; private set; }

        /// <summary>
        /// Gives the account (product: DigitalGlobe or NationalGeographic) a subscription.
        /// </summary>
        public void AddSubscription(string product, string email, Subscription subscription)
        {
            lock (subscriptions)
            {
                string key = product + "/" + email.ToLowerInvariant();
                List<Subscription> list;
                if (!subscriptions.TryGetValue(key, out list))
                {
                    subscriptions[key] = list = new List<Subscription>();
                }
                list.Add(subscription);
            }
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
            thread = new Thread(ServeTime);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            listener.Close();
            timeServer.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    if (context.Request.HttpMethod == "POST")
                    {
                        AnswerCall(context);
                    }
                    else
                    {
                        SendTile(context);
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        #region Subscription services

        private void AnswerCall(HttpListenerContext context)
        {
            XmlDocument request = new XmlDocument();
            request.XmlResolver = null;
            request.Load(context.Request.InputStream);
            XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
            ns.AddNamespace("soap", SoapNamespace);
            ns.AddNamespace("v", ServiceNamespace);
            XmlElement call = request.SelectSingleNode("/soap:Envelope/soap:Body/*", ns) as XmlElement;
            string name = call == null ? "" : call.LocalName;

            string result;
            if (name == "authenticateUser")
            {
                result = SignsIn(Text(call, "v:username", ns), Text(call, "v:password", ns)) ? "true" : "false";
            }
            else if (name == "vantagepoint_digitalglobe_v1" || name == "vantagepoint_nationalgeographic_v1")
            {
                string product = name == "vantagepoint_digitalglobe_v1" ? DigitalGlobe : NationalGeographic;
                result = UserData(product, Text(call, "v:email", ns), Text(call, "v:password", ns));
            }
            else
            {
                context.Response.StatusCode = 500;
                WriteText(context, "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNamespace
                    + "\"><soap:Body><soap:Fault><faultcode>soap:Client</faultcode><faultstring>Unknown call "
                    + System.Security.SecurityElement.Escape(name) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>");
                return;
            }
            Console.WriteLine("{0}: {1}", name, result.Length > 60 ? result.Substring(0, 60) + "..." : result);

            StringBuilder body = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(body, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNamespace);
                writer.WriteStartElement("Body", SoapNamespace);
                writer.WriteStartElement(name + "Response", ServiceNamespace);
                writer.WriteElementString(name + "Result", ServiceNamespace, result);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            WriteText(context, "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + body);
        }

        private static string Text(XmlElement call, string path, XmlNamespaceManager ns)
        {
            XmlNode node = call.SelectSingleNode(path, ns);
            return node == null ? "" : node.InnerText;
        }

        private static void WriteText(HttpListenerContext context, string text)
        {
            byte[] bytes = new UTF8Encoding(false).GetBytes(text);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Any e-mail with a password signs in.</summary>
        private static bool SignsIn(string email, string password)
        {
            return email.Trim().Length > 0 && password.Length > 0;
        }

        /// <summary>
        /// The account's subscriptions as the services' XML text; a plain error text when the
        /// sign-in fails.
        /// </summary>
        private string UserData(string product, string email, string password)
        {
            if (!SignsIn(email, password))
            {
                return "Invalid e-mail or password.";
            }
            XmlDocument doc = new XmlDocument();
            XmlElement user = (XmlElement)doc.AppendChild(doc.CreateElement("user"));
            user.AppendChild(doc.CreateElement("email")).InnerText = email;
            XmlElement list = (XmlElement)user.AppendChild(doc.CreateElement("subscriptions"));
            lock (subscriptions)
            {
                List<Subscription> found;
                if (subscriptions.TryGetValue(product + "/" + email.Trim().ToLowerInvariant(), out found))
                {
                    foreach (Subscription s in found)
                    {
                        XmlElement item = (XmlElement)list.AppendChild(doc.CreateElement("subscription"));
                        item.AppendChild(doc.CreateElement("Model")).InnerText = s.Model;
                        item.AppendChild(doc.CreateElement("SerialNumber")).InnerText = s.SerialNumber;
                        item.AppendChild(doc.CreateElement("ContentType")).InnerText = s.ContentType;
                        item.AppendChild(doc.CreateElement("ExpirationDate")).InnerText = s.ExpirationDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                        item.AppendChild(doc.CreateElement("Description")).InnerText = s.Description;
                    }
                }
            }
            return doc.OuterXml;
        }

        #endregion

        #region Tiles

        /// <summary>
        /// Sends &lt;provider&gt;/&lt;z&gt;/&lt;x&gt;/&lt;y&gt; from the tiles folder; 404 for anything else.
        /// </summary>
        private void SendTile(HttpListenerContext context)
        {
            string[] parts = context.Request.Url.AbsolutePath.Trim('/').Split('/');
            int number;
            bool valid = parts.Length == 4 && parts[0].Length > 0 && parts[0].IndexOf("..") < 0;
            for (int i = 1; valid && i < 4; i++)
            {
                valid = int.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out number);
            }
            string file = valid ? Path.Combine(tilesFolder, parts[0], parts[1], parts[2], parts[3] + ".jpg") : null;
            if (file == null || !File.Exists(file))
            {
                context.Response.StatusCode = 404;
                return;
            }
            byte[] bytes = File.ReadAllBytes(file);
            context.Response.ContentType = "image/jpeg";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        #endregion

        #region Time server

        /// <summary>
        /// Answers each SNTP request (mode 3) with this machine's clock (mode 4, stratum 1).
        /// </summary>
        private void ServeTime()
        {
            while (true)
            {
                IPEndPoint client = null;
                byte[] request;
                try
                {
                    request = timeServer.Receive(ref client);
                }
                catch (Exception)
                {
                    return; // stopped
                }
                if (request.Length < 48 || (request[0] & 7) != 3)
                {
                    continue;
                }
                byte[] answer = new byte[48];
                answer[0] = (byte)((request[0] & 0x38) | 4);
                answer[1] = 1;
                Array.Copy(request, 40, answer, 24, 8); // the client's transmit time is our originate time
                byte[] now = TimeStamp(DateTime.UtcNow);
                Array.Copy(now, 0, answer, 16, 8);
                Array.Copy(now, 0, answer, 32, 8);
                Array.Copy(now, 0, answer, 40, 8);
                timeServer.Send(answer, answer.Length, client);
            }
        }

        /// <summary>Seconds and fraction since 1900-01-01 UTC, big-endian.</summary>
        private static byte[] TimeStamp(DateTime utc)
        {
            double milliseconds = (utc - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            ulong seconds = (ulong)(milliseconds / 1000);
            ulong fraction = (ulong)((milliseconds % 1000) * 0x100000000L / 1000);
            ulong value = (seconds << 32) | fraction;
            byte[] bytes = new byte[8];
            for (int i = 7; i >= 0; i--)
            {
                bytes[i] = (byte)value;
                value >>= 8;
            }
            return bytes;
        }

        #endregion
    }
}
