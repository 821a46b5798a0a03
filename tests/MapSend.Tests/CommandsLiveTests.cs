using System.Linq;
using System.Windows.Forms;
using Xunit;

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
    }
}
