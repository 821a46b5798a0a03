// Stands in for the vendor's update web service (the SOAP service that the update clients call
// IsLastVersion and GetVersionInfos on, and the server their downloads come from). It answers from
// a folder of update packages: each package is a file (program, firmware or map update, usually a
// zip) with a version XML beside it, e.g. BM_NA_MX.xml:
//   <ValnotixUpdate>
//     <ID>2600108</ID>                          one or more: the products it updates, matched with
//                                               /ValnotixGPS/ID of the GUID the client sends
//     <SoftwareType>MP</SoftwareType>           SW, FW or MP
//     <ProductName>North America base map</ProductName>
//     <FileVersionNumber>2.0</FileVersionNumber>
//     <FilePath>BM_NA_MX.zip</FilePath>         the package file, in the same folder
//     <Description>...</Description>            any number, and anything else the clients read
//   </ValnotixUpdate>
// Both calls answer with the newest package for the product: its version XML with Response
// ("LastVersion" or "VersionInfos") added, FilePath turned into this server's download address
// and FileSize / FileDate filled in from the file. Without a package for the product the answer
// is <ValnotixUpdate><Response>NoUpdate</Response></ValnotixUpdate>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace UpdateService
{
    /// <summary>
    /// The HTTP server: SOAP calls are POSTed to any address, packages are downloaded with a GET
    /// of files/&lt;file name&gt;.
    /// </summary>
    public class UpdateServer : IDisposable
    {
        public const string DefaultPrefix = "http://localhost:8090/";

        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string ServiceNamespace = "http://tempuri.org/";
        private const string FilesPath = "files/";

        private readonly string packagesFolder;
        private readonly HttpListener listener = new HttpListener();
        private Thread thread;

        /// <param name="packagesFolder">The folder of update packages and their version XML.</param>
        /// <param name="prefix">The address served, ending in '/', e.g. http://localhost:8090/.</param>
        public UpdateServer(string packagesFolder, string prefix)
        {
            this.packagesFolder = Path.GetFullPath(packagesFolder);
            Prefix = prefix;
            listener.Prefixes.Add(prefix);
        }

        public string Prefix { get; private set; }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            listener.Close();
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
                        SendFile(context);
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

        #region SOAP calls

        private void AnswerCall(HttpListenerContext context)
        {
            XmlDocument request = new XmlDocument();
            request.XmlResolver = null;
            request.Load(context.Request.InputStream);
            XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
            ns.AddNamespace("soap", SoapNamespace);
            ns.AddNamespace("s", ServiceNamespace);
            XmlElement call = request.SelectSingleNode("/soap:Envelope/soap:Body/*", ns) as XmlElement;

            string response;
            if (call != null && call.LocalName == "IsLastVersion")
            {
                response = "LastVersion";
            }
            else if (call != null && call.LocalName == "GetVersionInfos")
            {
                response = "VersionInfos";
            }
            else
            {
                SendFault(context, "Unknown call " + (call == null ? "" : call.LocalName));
                return;
            }
            XmlNode id = call.SelectSingleNode("s:GUID/*/ID", ns);
            XmlDocument package = id == null ? null : FindNewestPackage(id.InnerText.Trim());
            XmlDocument answer = MakeAnswer(package, response, "http://" + context.Request.Url.Authority + "/");
            Console.WriteLine("{0} {1}: {2}", call.LocalName, id == null ? "(no ID)" : id.InnerText.Trim(),
                package == null ? "no update" : "version " + VersionOf(package));

            context.Response.ContentType = "text/xml; charset=utf-8";
            using (XmlWriter writer = XmlWriter.Create(context.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNamespace);
                writer.WriteStartElement("Body", SoapNamespace);
                writer.WriteStartElement(call.LocalName + "Response", ServiceNamespace);
                writer.WriteStartElement(call.LocalName + "Result", ServiceNamespace);
                answer.DocumentElement.WriteTo(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        private static void SendFault(HttpListenerContext context, string message)
        {
            context.Response.StatusCode = 500;
            context.Response.ContentType = "text/xml; charset=utf-8";
            byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNamespace
                + "\"><soap:Body><soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + System.Security.SecurityElement.Escape(message)
                + "</faultstring></soap:Fault></soap:Body></soap:Envelope>");
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        /// <summary>
        /// The version XML of the newest package that lists the product ID, null when none does.
        /// </summary>
        private XmlDocument FindNewestPackage(string productID)
        {
            XmlDocument newest = null;
            foreach (string file in Directory.GetFiles(packagesFolder, "*.xml"))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                try
                {
                    doc.Load(file);
                }
                catch (XmlException)
                {
                    continue;
                }
                if (doc.DocumentElement.Name != "ValnotixUpdate")
                {
                    continue;
                }
                bool listed = false;
                foreach (XmlNode id in doc.SelectNodes("/ValnotixUpdate/ID"))
                {
                    listed |= id.InnerText.Trim() == productID;
                }
                if (listed && (newest == null || CompareVersions(VersionOf(doc), VersionOf(newest)) > 0))
                {
                    newest = doc;
                }
            }
            return newest;
        }

        private XmlDocument MakeAnswer(XmlDocument package, string response, string serverAddress)
        {
            XmlDocument answer = new XmlDocument();
            if (package == null)
            {
                answer.LoadXml("<ValnotixUpdate><Response>NoUpdate</Response></ValnotixUpdate>");
                return answer;
            }
            answer.AppendChild(answer.ImportNode(package.DocumentElement, true));
            XmlElement root = answer.DocumentElement;
            root.PrependChild(answer.CreateElement("Response")).InnerText = response;

            XmlNode filePath = root.SelectSingleNode("FilePath");
            if (filePath != null)
            {
                string fileName = filePath.InnerText.Trim();
                filePath.InnerText = serverAddress + FilesPath + Uri.EscapeDataString(fileName);
                System.IO.FileInfo file = new System.IO.FileInfo(Path.Combine(packagesFolder, fileName));
                if (file.Exists && root.SelectSingleNode("FileSize") == null)
                {
                    root.AppendChild(answer.CreateElement("FileSize")).InnerText = file.Length.ToString(CultureInfo.InvariantCulture);
                }
                if (file.Exists && root.SelectSingleNode("FileDate") == null)
                {
                    root.AppendChild(answer.CreateElement("FileDate")).InnerText = file.LastWriteTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
            }
            return answer;
        }

        private static string VersionOf(XmlDocument package)
        {
            XmlNode version = package.SelectSingleNode("/ValnotixUpdate/FileVersionNumber");
            return version == null ? "" : version.InnerText;
        }

        /// <summary>
        /// Compares dotted versions part by part as numbers ("2.10" is newer than "2.9").
        /// </summary>
        private static int CompareVersions(string a, string b)
        {
            string[] partsA = a.Split('.');
            string[] partsB = b.Split('.');
            for (int i = 0; i < Math.Max(partsA.Length, partsB.Length); i++)
            {
                int result = NumberOf(partsA, i).CompareTo(NumberOf(partsB, i));
                if (result != 0)
                {
                    return result;
                }
            }
            return 0;
        }

        private static long NumberOf(string[] parts, int index)
        {
            long number;
            return index < parts.Length && long.TryParse(parts[index].Trim(), out number) ? number : 0;
        }

        #endregion

        #region downloads

        /// <summary>
        /// Sends files/&lt;name&gt; from the packages folder; 404 for anything else.
        /// </summary>
        private void SendFile(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimStart('/');
            string name = path.StartsWith(FilesPath) ? Uri.UnescapeDataString(path.Substring(FilesPath.Length)) : "";
            string file = Path.Combine(packagesFolder, name);
            if (name.Length == 0 || name.IndexOfAny(new char[] { '/', '\\' }) >= 0 || name == ".." || !File.Exists(file))
            {
                context.Response.StatusCode = 404;
                return;
            }
            using (FileStream stream = File.OpenRead(file))
            {
                context.Response.ContentType = "application/octet-stream";
                context.Response.ContentLength64 = stream.Length;
                stream.CopyTo(context.Response.OutputStream);
            }
        }

        #endregion
    }
}
