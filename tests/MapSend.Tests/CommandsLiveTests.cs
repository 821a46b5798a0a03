extern alias LiveStub;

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
    /// Commands of the Live tab, the left pane and the list views, run from the main window
    /// through their own handlers.
    /// </summary>
    public class CommandsLiveTests
    {
        /// <summary>
        /// Find Geocaches of the routes list: the search panel opens beside the map for the chosen
        /// route, and its Close button takes it away again.
        /// </summary>
        [Fact]
        public void FindGeocachesAlongRouteOpensItsPanel()
        {
            string tag = MyItemsTests.NewTag();
            MyItemsTests.Run(tag, new DialogScript(), frame =>
            {
                RoutesControl routes = MyItemsTests.Open<RoutesControl>(frame, "buttonItemMyItemsRoutes_Click");
                ListView rows = MyItemsTests.Get<ListView>(routes, "listViewRoutes");
                ListViewItem row = MyItemsTests.Row(rows, tag + " Route");
                row.Selected = true;
                row.Focused = true;
                MyItemsTests.Click(routes, "buttonXFindGeocaches_Click");

                GeocachesAlongRouteControl panel = frame.MainWindowControl.CurrentCtrlInRightPanel as GeocachesAlongRouteControl;
                Assert.NotNull(panel);
                Assert.EndsWith(tag + " Route", MyItemsTests.Get<Control>(panel, "labelRouteName").Text);
                Assert.Equal(2, MyItemsTests.Get<ListView>(panel, "listViewCaches").Groups.Count);
                DeviceTests.WaitFor(() => !MyItemsTests.Get<System.Threading.Thread>(panel, "searchingThread").IsAlive);
                MyItemsTests.Click(panel, "buttonClose_Click");
                Assert.Null(frame.MainWindowControl.CurrentCtrlInRightPanel);
            });
        }
    
        /// <summary>
        /// Live Caches: the geocaches of the area shown come from the Live service, and when the
        /// map moves on they follow it (none where the service has none).
        /// </summary>
        [Fact]
        public void LiveCachesFollowTheMapWhenItMoves()
        {
            string gpx = Path.GetTempFileName();
            StringBuilder caches = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<gpx xmlns=\"http://www.topografix.com/GPX/1/0\" version=\"1.0\" creator=\"test\">");
            for (int i = 0; i < 3; i++)
                caches.Append("<wpt lat=\"47.50" + i + "\" lon=\"8.25\"><time>2011-06-01T00:00:00Z</time><name>GCLIVE" + i + "</name><type>Geocache|Traditional Cache</type>" +
                    "<groundspeak:cache id=\"" + (7000 + i) + "\" available=\"True\" archived=\"False\" xmlns:groundspeak=\"http://www.groundspeak.com/cache/1/0/1\">" +
                    "<groundspeak:name>Live " + i + "</groundspeak:name><groundspeak:type>Traditional Cache</groundspeak:type></groundspeak:cache></wpt>");
            File.WriteAllText(gpx, caches.Append("</gpx>").ToString());
            using (LiveServer server = new LiveServer("http://localhost:8766/Live/", new[] { gpx }))
            {
                server.Start();
                int shown = -1, afterMove = -1;
                LiveTests.RunInMainWindow(frame =>
                {
                    MainMapView view = frame.MainWindowControl.MainView;
                    GSRegionalCachesManager manager = frame.MapsendContext.RegionalCachesManager;
                    view.GoTo(8.25, -47.501, 3000.0);
                    MyItemsTests.Click(frame, "buttonItemRegionalCachesMode_Click");
                    DeviceTests.WaitFor(() => manager.RegionalCaches.Count == 3);
                    shown = manager.RegionalCaches.Count;

                    view.GoTo(8.25, -46.0, 3000.0);
                    DeviceTests.WaitFor(() => manager.RegionalCaches.Count == 0);
                    afterMove = manager.RegionalCaches.Count;
                    MyItemsTests.Click(frame, "buttonItemRegionalCachesMode_Click");
                }, form => form.Close());

                Assert.Equal(3, shown);
                Assert.Equal(0, afterMove);
            }
            File.Delete(gpx);
        }
    }
}
