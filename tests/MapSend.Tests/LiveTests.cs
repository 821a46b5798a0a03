extern alias LiveStub;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MapSend.GroundSpeakAPI;
using Xunit;
using LiveServer = LiveStub::LiveService.LiveServer;

namespace MapSend.Tests
{
    /// <summary>
    /// The geocaching Live jobs of the main window against the local Live service stand-in, which
    /// listens at the address the program's app.config gives the client endpoint.
    /// </summary>
    public class LiveTests
    {
        private const string ServiceAddress = "http://localhost:8766/Live/";

        /// <summary>
        /// A GPX file of count geocaches with fresh codes, north of (47.5, 8.25) at 100 m steps, so
        /// the first ones are the nearest.
        /// </summary>
        private static List<string> WriteCaches(string file, int count)
        {
            string prefix = "GC" + Guid.NewGuid().ToString("N").Substring(0, 4).ToUpper();
            List<string> codes = new List<string>();
            StringBuilder gpx = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<gpx xmlns=\"http://www.topografix.com/GPX/1/0\" version=\"1.0\" creator=\"test\">");
            for (int i = 0; i < count; i++)
            {
                string code = prefix + i.ToString("00");
                codes.Add(code);
                gpx.AppendFormat(CultureInfo.InvariantCulture,
                    "<wpt lat=\"{0}\" lon=\"8.25\"><time>2011-06-01T00:00:00Z</time><name>{1}</name><type>Geocache|Traditional Cache</type>" +
                    "<groundspeak:cache id=\"{2}\" available=\"True\" archived=\"False\" xmlns:groundspeak=\"http://www.groundspeak.com/cache/1/0/1\">" +
                    "<groundspeak:name>Cache {1}</groundspeak:name><groundspeak:type>Traditional Cache</groundspeak:type>" +
                    "<groundspeak:container>Small</groundspeak:container><groundspeak:difficulty>2</groundspeak:difficulty>" +
                    "<groundspeak:terrain>1.5</groundspeak:terrain><groundspeak:long_description html=\"False\">Under the stone {1}</groundspeak:long_description>" +
                    "</groundspeak:cache></wpt>", 47.5 + i * 0.0009, code, 1000 + i);
            }
            File.WriteAllText(file, gpx.Append("</gpx>").ToString());
            return codes;
        }

        /// <summary>
        /// Opens the main window, runs job once it is up, then closes it. Dialogs that open meanwhile
        /// are handed to answer (every 200 ms), which closes what it doesn't expect, so that no modal
        /// dialog waits for a user.
        /// </summary>
        internal static void RunInMainWindow(Action<MainFrame2007> job, Action<Form> answer)
        {
            MainFrame2007 frame = new MainFrame2007();
            frame.MapsendContext.MyProfile.WelcomeWindow = false;
            frame.MapsendContext.MyProfile.RegionalCachesMode = false;
            // A token left by another run is from another service: sign in afresh.
            frame.MapsendContext.MyProfile.AccessToken = null;

            Timer dialogs = new Timer() { Interval = 200 };
            dialogs.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    if (form != frame && form.Visible && !form.InvokeRequired)
                        answer(form);
            };
            Timer start = new Timer() { Interval = 500 };
            start.Tick += delegate
            {
                start.Stop();
                try
                {
                    job(frame);
                }
                finally
                {
                    Close(frame);
                }
            };
            frame.Load += delegate { dialogs.Start(); start.Start(); };
            try
            {
                ShowUntilClosed(frame);
            }
            finally
            {
                dialogs.Stop();
            }
        }

        /// <summary>
        /// Shows the window and runs its events until it is closed. Not Application.Run: under
        /// Mono that goes on after a window that has shown modal dialogs closes.
        /// </summary>
        internal static void ShowUntilClosed(MainFrame2007 frame)
        {
            frame.Show();
            while (!frame.IsDisposed)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Closes the window; one that Mono's modal loops left disabled, and so doesn't close,
        /// goes as the end of the program would take it.
        /// </summary>
        internal static void Close(MainFrame2007 frame)
        {
            frame.Close();
            if (!frame.IsDisposed)
                frame.Dispose();
        }

        private static GSFilter RadiusFilter(MainFrame2007 frame, int maxDownloadCount)
        {
            PointRadiusFilter around = new PointRadiusFilter()
            {
                Point = new LatLngPoint() { Latitude = 47.5, Longitude = 8.25 },
                DistanceInMeters = 10000
            };
            return new GSFilter(frame.MapsendContext, "Live " + Guid.NewGuid().ToString("N"),
                new List<BaseGeocacheFilter>() { around }, maxDownloadCount);
        }

        /// <summary>
        /// A web filter search of a Premium account pages through the service 10 geocaches at a
        /// time and stops at the filter's maximum: the 25 nearest of 30 geocaches come in full.
        /// </summary>
        [Fact]
        public void WebSearchPagesUpToTheFiltersMaximum()
        {
            string gpx = Path.GetTempFileName();
            List<string> codes = WriteCaches(gpx, 30);
            using (LiveServer server = new LiveServer(ServiceAddress, new[] { gpx }) { Premium = true })
            {
                server.Start();
                List<UserObjectsBase.Geocache> found = null;
                GSFilter filter = null;
                RunInMainWindow(frame =>
                {
                    // Signed in, as the filter dialog does before a web search.
                    Assert.NotNull(frame.MapsendContext.GroundSpeakAPIWebService.AccessToken);
                    filter = RadiusFilter(frame, 25);
                    // The form runs the search when shown and closes itself when it ends.
                    new ProgressFilterForm(filter, frame.MapsendContext, true).ShowDialog(frame);
                    found = frame.MapsendContext.UserObjectsManager.Geocaches.Where(gc => codes.Contains(gc.WaypointName)).ToList();
                }, form => { if (!(form is ProgressFilterForm)) form.Close(); });

                Assert.Equal(codes.Take(25).OrderBy(c => c), found.Select(gc => gc.WaypointName).OrderBy(c => c));
                Assert.All(found, gc => Assert.True(filter.Contains(gc)));
                Assert.All(found, gc => Assert.StartsWith("Under the stone", gc.LongDescription));
            }
            File.Delete(gpx);
        }

        /// <summary>
        /// A Basic account is told so when it signs in, and before a web search it is asked for
        /// full or lite geocaches; lite (the form's choice) downloads them without descriptions.
        /// </summary>
        [Fact]
        public void BasicAccountIsWarnedAndGetsLiteGeocaches()
        {
            string gpx = Path.GetTempFileName();
            List<string> codes = WriteCaches(gpx, 22);
            using (LiveServer server = new LiveServer(ServiceAddress, new[] { gpx }))
            {
                server.Start();
                List<string> shown = new List<string>();
                List<UserObjectsBase.Geocache> found = null;
                RunInMainWindow(frame =>
                {
                    Assert.NotNull(frame.MapsendContext.GroundSpeakAPIWebService.AccessToken);
                    Assert.Equal(MembershipLevel.Basic, frame.MapsendContext.GroundSpeakAPIWebService.MembershipLevel);
                    new ProgressFilterForm(RadiusFilter(frame, 100), frame.MapsendContext, true).ShowDialog(frame);
                    found = frame.MapsendContext.UserObjectsManager.Geocaches.Where(gc => codes.Contains(gc.WaypointName)).ToList();
                }, form =>
                {
                    if (form is BasicAccountUpgradeForm)
                    {
                        shown.Add("upgrade");
                        form.Close();
                    }
                    else if (form is BasicAccountWarningForm)
                    {
                        shown.Add("warning");
                        ((Button)form.Controls["buttonContinue"]).PerformClick();
                    }
                    else if (!(form is ProgressFilterForm))
                    {
                        form.Close();
                    }
                });

                Assert.Equal(new[] { "upgrade", "warning" }, shown);
                Assert.Equal(22, found.Count);
                Assert.All(found, gc => Assert.True(gc.IsLite && string.IsNullOrEmpty(gc.LongDescription)));
            }
            File.Delete(gpx);
        }

        /// <summary>
        /// The pocket-query dialog lists the account's queries; OK downloads the checked one's zipped
        /// GPX and imports its geocaches, marked with the query's name as their source.
        /// </summary>
        [Fact]
        public void PocketQueryIsListedAndImported()
        {
            string folder = Path.Combine(Path.GetTempPath(), "LiveTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string gpx = Path.Combine(folder, "Around the lake.gpx");
            List<string> codes = WriteCaches(gpx, 3);
            using (LiveServer server = new LiveServer(ServiceAddress, new[] { gpx }) { Premium = true })
            {
                server.Start();
                List<UserObjectsBase.Geocache> imported = null;
                RunInMainWindow(frame =>
                {
                    PocketQueries dialog = new PocketQueries(frame.MapsendContext);
                    dialog.Show(frame);
                    ListView queries = (ListView)dialog.Controls["listPocketQueries"];
                    Assert.Equal("Around the lake", queries.Items.Cast<ListViewItem>().Single().Text);
                    queries.Items[0].Checked = true;
                    ((Button)dialog.Controls["buttonOK"]).PerformClick();
                    dialog.Close();
                    imported = frame.MapsendContext.UserObjectsManager.Geocaches.Where(gc => codes.Contains(gc.WaypointName)).ToList();
                    // The import's progress closes by itself once the file is read.
                }, form => { if (!(form is PocketQueries) && !(form is MapSend.MyGPS.UDSUploadFile)) form.Close(); });

                Assert.Equal(codes.OrderBy(c => c), imported.Select(gc => gc.WaypointName).OrderBy(c => c));
                Assert.All(imported, gc => Assert.EndsWith("\\Around the lake", gc.Source));
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Live, Filters: OK with an empty name says so and leaves the dialog open with the settings
        /// made in it.
        /// </summary>
        [Fact]
        public void FilterWithoutANameKeepsTheDialogOpen()
        {
            List<string> messages = new List<string>();
            bool clicked = false, answered = false;
            decimal radius = 0;
            RunInMainWindow(frame => DeviceTests.Call(frame, "buttonItemFilters_Click"), form =>
            {
                if (!(form is FilterForm))
                {
                    messages.Add(form.Text);
                    form.Close();
                }
                else if (!clicked)
                {
                    clicked = true;
                    DeviceTests.Field<TextBox>(form, "textBoxName").Text = "";
                    DeviceTests.Field<NumericUpDown>(form, "numericRadius").Value = 25;
                    // Clicked once this tick has returned: the click opens a modal message.
                    form.BeginInvoke((Action)delegate
                    {
                        DeviceTests.Field<Button>(form, "buttonOK").PerformClick();
                        answered = true;
                    });
                }
                else if (answered)
                {
                    // A tick after OK and its message: the dialog is still there.
                    radius = DeviceTests.Field<NumericUpDown>(form, "numericRadius").Value;
                    form.Close();
                }
            });

            Assert.Equal(new[] { Properties.Resources.StringError }, messages);
            Assert.Equal(25, radius);
        }
    }
}
