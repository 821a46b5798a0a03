using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ImageryService;
using MapEngine;
using MapSend.Communication;
using MapSend.Discover;
using MapSend.RMP;
using Microsoft.CSharp;
using UpdateService;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace MapSend.Tests
{
    /// <summary>
    /// The update check against the local update service (stubs/UpdateService, at the address the
    /// program's app.config gives), and the imagery login and RMP download against the local
    /// imagery servers (stubs/ImageryService).
    /// </summary>
    public class DiscoverRmpTests
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>The DigitalGlobe account of the program, asking the local subscription service.</summary>
        private class LocalDigitalGlobeUserData : DigitalGlobeUserData
        {
            private readonly string url;

            public LocalDigitalGlobeUserData(MyProfile profile, string url) : base(profile)
            {
                this.url = url;
            }

            protected override string ServiceUrl
            {
                get { return url; }
            }
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Members).GetValue(owner);
        }

        private static void Call(object owner, string method)
        {
            owner.GetType().GetMethod(method, Members).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Starts the imagery servers on free ports (the program finds the time server through
        /// NTP_SERVER and the tiles through MAPENGINE_TILE_URL); the tiles come from tilesFolder.
        /// </summary>
        private static ImageryServer StartImageryServer(string tilesFolder)
        {
            int timePort = FreePort();
            ImageryServer server = new ImageryServer(tilesFolder, "http://localhost:" + FreePort() + "/",
                "http://127.0.0.1:" + FreePort() + "/", timePort);
            server.Start();
            // The tiles' port is this server's alone: its connections are kept for a second (with
            // none kept, Mono now and then aborted a tile download).
            System.Net.ServicePointManager.FindServicePoint(new Uri(server.TilePrefix)).MaxIdleTime = 1000;
            Environment.SetEnvironmentVariable("NTP_SERVER", "127.0.0.1:" + server.TimePort);
            Environment.SetEnvironmentVariable("MAPENGINE_TILE_URL", server.TilePrefix + "{provider}/{z}/{x}/{y}");
            return server;
        }

        /// <summary>
        /// Discover > Updates > Program finds the newer version on the service and hands it on; the
        /// update wizard, modal over the main window, offers it, downloads the package and unpacks
        /// it, starts the updater and closes the main window, so that the updater starts the new
        /// program alone.
        /// </summary>
        [Fact]
        public void ProgramUpdateIsOfferedDownloadedAndUnpackedAndClosesTheProgram()
        {
            string name = "VP" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string packages = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), name)).FullName;
            using (ZipArchive zip = ZipFile.Open(Path.Combine(packages, name + ".zip"), ZipArchiveMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("Update_Files/readme.txt").Open()))
                    writer.Write("new version");
                // The package's own updater, which the wizard starts in place of Update.exe: here a
                // program that ends at once.
                string updater = Path.Combine(packages, "VPUpdate.exe");
                new CSharpCodeProvider().CompileAssemblyFromSource(
                    new CompilerParameters() { GenerateExecutable = true, OutputAssembly = updater },
                    "static class Updater { static void Main() { } }");
                zip.CreateEntryFromFile(updater, "VPUpdate.exe");
            }
            File.WriteAllText(Path.Combine(packages, name + ".xml"),
                "<ValnotixUpdate><ID>VantagePoint</ID><SoftwareType>SW</SoftwareType><ProductName>VantagePoint</ProductName>"
                + "<FileVersionNumber>99.0</FileVersionNumber><FilePath>" + name + ".zip</FilePath></ValnotixUpdate>");

            // The program's settings file, which points the update service here, is not read in the
            // test runner's domain: the setting is given as the file gives it.
            MapSend.Properties.Settings.Default["VantagePoint_AUService_AUService"] = "http://localhost:8090/Service.asmx";
            // Main windows of earlier tests stay subscribed to the static events: only this test and
            // its window listen.
            foreach (string e in new[] { "NewVersionAvailable", "NewVersionInfoReceived" })
                typeof(AutoUpdate).GetField(e, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            AutoUpdate.NewVersionInfoEventArgs offered = null;
            AutoUpdate.NewVersionInfoReceived += (sender, e) => offered = e;
            // The windows of earlier tests are told of no unit any more.
            MyGPSTests.ForgetDevice();
            MainFrame2007 frame = new MainFrame2007();
            frame.MapsendContext.MyProfile.WelcomeWindow = false;
            frame.MapsendContext.MyProfile.RegionalCachesMode = false;
            // The wizard is answered Yes; a message box (no update, no service) would wait for a
            // user: it is closed. Should the window outlive the update, its loop is ended after a
            // minute.
            List<string> messages = new List<string>();
            string offer = null;
            bool stopped = false;
            DateTime deadline = DateTime.Now.AddSeconds(60);
            Timer dialogs = new Timer() { Interval = 200 };
            dialogs.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form == frame || !form.Visible || form.InvokeRequired)
                        continue;
                    if (!(form is UpdateWizard))
                    {
                        messages.Add(form.Text);
                        form.Close();
                    }
                    else if (offer == null)
                    {
                        offer = Field<Control>(form, "labelNotificationDescription").Text;
                        Call(form, "buttonYes_Click");
                    }
                }
                if (DateTime.Now > deadline)
                {
                    stopped = true;
                    Application.ExitThread();
                }
            };
            Timer start = new Timer() { Interval = 500 };
            start.Tick += delegate
            {
                start.Stop();
                Call(frame, "buttonItemDiscoverUpdateMapSend_Click");
            };
            frame.Load += delegate { dialogs.Start(); start.Start(); };
            using (UpdateServer server = new UpdateServer(packages, "http://localhost:8090/"))
            {
                server.Start();
                Application.Run(frame);
            }
            dialogs.Stop();
            LiveTests.Close(frame);
            // The closed window is told of no unit any more.
            MyGPSTests.ForgetDevice();
            Assert.Empty(messages);
            Assert.NotNull(offered);
            Assert.Equal("VantagePoint", offered.IntermediateXML.SelectSingleNode("/ValnotixGPS/ID").InnerText);
            Assert.EndsWith("/files/" + name + ".zip", offered.UpdateScript.SelectSingleNode("/ValnotixUpdate/FilePath").InnerText);
            Assert.Contains("VantagePoint v99.0", offer);
            Assert.Equal("new version", File.ReadAllText(Path.Combine(Path.GetTempPath(), "MVP_Downloads", name, "Update_Files", "readme.txt")));
            Assert.False(stopped, "the main window's message loop went on after the updater started");
            Directory.Delete(packages, true);
        }

        /// <summary>
        /// Logging in to the imagery provider with an account that has no subscription lists no unit
        /// and says so: no unit becomes active, so nothing can be downloaded.
        /// </summary>
        [Fact]
        public void LoginWithoutSubscriptionFindsNoUnit()
        {
            string tiles = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tiles" + Guid.NewGuid().ToString("N"))).FullName;
            using (ImageryServer server = StartImageryServer(tiles))
            {
                LocalDigitalGlobeUserData account = new LocalDigitalGlobeUserData(new MyProfile(), server.ServicePrefix + "dg/Service.asmx");
                using (ProviderUserLogin login = new ProviderUserLogin(account))
                {
                    login.Show();
                    Field<Control>(login, "textBoxLogin").Text = "user@example.com";
                    Field<Control>(login, "textBoxPassword").Text = "secret";
                    Call(login, "buttonLogin_Click");

                    Assert.True(Field<Control>(login, "labelNoSubscription").Visible);
                    Assert.False(Field<Control>(login, "buttonOK").Enabled);
                    Assert.Empty(account.DeviceInfoList);
                    Assert.Null(account.ActiveDevice);
                    Assert.Equal("user@example.com", account.Login);
                }
            }
            Directory.Delete(tiles, true);
        }

        /// <summary>
        /// The MyValnotix site password is saved in the profile file encoded, as the other site
        /// passwords are, and the next profile reads it back.
        /// </summary>
        [Fact]
        public void SavedSitePasswordIsNotPlainTextAndLoadsBack()
        {
            MyProfile profile = new MyProfile();
            profile.MyValnotixPassword = "secret";
            Assert.True(profile.Save());
            Assert.DoesNotContain("secret", File.ReadAllText(Field<string>(profile, "xmlFilePath")));
            Assert.Equal("secret", new MyProfile().MyValnotixPassword);
        }

        /// <summary>
        /// Behind the subscription check: the account's subscribed unit is chosen, an area is
        /// selected on the map and created with the settings form's levels; its tiles are downloaded
        /// from the tile server into an RMP package, which is copied to the connected unit.
        /// </summary>
        [Fact]
        public void SubscribedAreaIsDownloadedIntoAnRmpPackageOnTheUnit()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rmp" + Guid.NewGuid().ToString("N"));
            string unit = Path.Combine(dir, "unit");
            foreach (string folder in new[] { "Windows", "My Documents", "SDMMC", "HDD/MAP_DATA" })
                Directory.CreateDirectory(Path.Combine(unit, folder));
            File.WriteAllText(Path.Combine(unit, "Windows", "UNIT.xml"),
                "<ValnotixGPS><ID>137</ID><ModelName>Test Neptune</ModelName><SerialNumber>S1</SerialNumber></ValnotixGPS>");
            File.WriteAllText(Path.Combine(unit, "Windows", "Registry.txt"), "SchemaName=uds_base.bin\nVolumeName=uds_base.edb\n");

            // Tiles of a small area at every level the download asks for (6 to 20).
            MWorldRect area = new MWorldRect(8.2500, 47.5000, 8.2506, 47.5006);
            string tiles = Path.Combine(dir, "tiles");
            byte[] jpeg;
            using (Bitmap bitmap = new Bitmap(8, 8))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Jpeg);
                jpeg = stream.ToArray();
            }
            int tileCount = 0;
            for (int level = 6; level <= 20; level++)
            {
                int n = 1 << level;
                for (int x = (int)((area.x0 + 180) / 360 * n); x <= (int)((area.x1 + 180) / 360 * n); x++)
                    for (int y = (int)((90 - area.y1) / 180 * n); y <= (int)((90 - area.y0) / 180 * n); y++)
                    {
                        string file = Path.Combine(tiles, "DigitalGlobeDataProvider", level.ToString(), x.ToString(), y + ".jpg");
                        Directory.CreateDirectory(Path.GetDirectoryName(file));
                        File.WriteAllBytes(file, jpeg);
                        tileCount++;
                    }
            }

            string mapName = "Area " + Guid.NewGuid().ToString("N").Substring(0, 6);
            string onUnit = Path.Combine(unit, "SDMMC", mapName + ".rmp");
            List<string> messages = new List<string>();
            string package = null;
            using (ImageryServer server = StartImageryServer(tiles))
            {
                server.AddSubscription(ImageryServer.DigitalGlobe, "user@example.com", new Subscription()
                {
                    Model = "Test Neptune", SerialNumber = "S1", ContentType = "Imagery",
                    ExpirationDate = DateTime.Today.AddDays(30), Description = "One year"
                });
                RunWithUnit(unit, frame =>
                {
                    LocalDigitalGlobeUserData account = new LocalDigitalGlobeUserData(frame.MapsendContext.MyProfile,
                        server.ServicePrefix + "dg/Service.asmx");
                    Assert.Equal(ProviderUserDataBase.QueryResult.Ok, account.RequestUserData("user@example.com", "secret"));
                    ProviderUserDataBase.DeviceInfo device = Assert.Single(account.DeviceInfoList);
                    Assert.Equal(ProviderUserDataBase.RegistrationStatus.Subscribed, device.RegStatus(account.ConnectTime));
                    account.SetActiveDevice(0);

                    MainMapView view = frame.MainWindowControl.MainView;
                    RMPListener listener = new RMPListener(view, frame.MapsendContext, account);
                    Assert.True(listener.CanUse());
                    view.InputListener = listener;
                    view.MapView.rmpFrame.WorldRect = area;
                    listener.RmpCreate();
                    package = UserProfile.CurrentProfile.MapsFolder + mapName + ".rmp";

                    DateTime deadline = DateTime.Now.AddSeconds(60);
                    while (!File.Exists(onUnit) && DateTime.Now < deadline)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                    // Let the copy's closing message come and go.
                    for (int i = 0; i < 20; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                }, form =>
                {
                    if (form is RmpSettingsForm)
                    {
                        Field<Control>(form, "textBoxMapName").Text = mapName;
                        Call(form, "buttonCreate_Click");
                    }
                    else if (!(form is RmpDownloadForm) && !(form is RMPSaveToMyGPSForm))
                    {
                        messages.Add(form.Text);
                        form.Close();
                    }
                });
            }

            Assert.True(File.Exists(onUnit), "the package is not on the unit");
            byte[] bytes = File.ReadAllBytes(onUnit);
            Assert.Equal(File.ReadAllBytes(package), bytes);
            Assert.Contains("UNIT_ID=S1", Encoding.ASCII.GetString(bytes));
            // Directory of 4 entries, then rmp.ini, cvg_map.msf and the tile index, which starts
            // with the number of tiles.
            int indexOffset = BitConverter.ToInt32(bytes, 4 + 2 * 24 + 16);
            Assert.Equal(tileCount, BitConverter.ToInt32(bytes, indexOffset));
            File.Delete(package);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Opens the main window with the unit folder connected (the device search of an earlier
        /// window in this process is forgotten), runs job once the unit is found, then closes the
        /// window. Dialogs that open meanwhile go to answer every 200 ms.
        /// </summary>
        private static void RunWithUnit(string unit, Action<MainFrame2007> job, Action<Form> answer)
        {
            Type currentDevice = typeof(CurrentDevice);
            BindingFlags statics = BindingFlags.NonPublic | BindingFlags.Static;
            IDisposable old = currentDevice.GetField("currentProtocol", statics).GetValue(null) as IDisposable;
            if (old != null)
                old.Dispose();
            currentDevice.GetField("currentProtocol", statics).SetValue(null, null);
            currentDevice.GetField("checkJCPThread", statics).SetValue(null, null);
            currentDevice.GetField("cancelCheckJCPThread", statics).SetValue(null, false);

            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", unit);
            MainFrame2007 frame = new MainFrame2007();
            frame.MapsendContext.MyProfile.WelcomeWindow = false;
            frame.MapsendContext.MyProfile.RegionalCachesMode = false;
            ExceptionDispatchInfo failure = null;

            Timer dialogs = new Timer() { Interval = 200 };
            dialogs.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    if (form != frame && form.Visible && !form.InvokeRequired)
                        answer(form);
            };
            DateTime found = DateTime.Now.AddSeconds(30);
            Timer start = new Timer() { Interval = 200 };
            start.Tick += delegate
            {
                if (CurrentDevice.Device == null && DateTime.Now < found)
                    return;
                // The job runs from the window's own loop, once the dialogs the unit brought are answered.
                if (Application.OpenForms.Cast<Form>().Any(f => f != frame && f.Visible && f.Modal && !f.InvokeRequired))
                    return;
                start.Stop();
                try
                {
                    Assert.NotNull(CurrentDevice.Device);
                    job(frame);
                }
                catch (Exception e)
                {
                    failure = ExceptionDispatchInfo.Capture(e);
                }
                frame.Close();
            };
            frame.Load += delegate { dialogs.Start(); start.Start(); };
            try
            {
                // The window runs on DoEvents here: under Mono, Application.Run goes on after a
                // window that has shown modal dialogs closes.
                frame.Show();
                while (!frame.IsDisposed)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            }
            finally
            {
                dialogs.Stop();
                Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", null);
            }
            if (failure != null)
                failure.Throw();
        }
    }
}
