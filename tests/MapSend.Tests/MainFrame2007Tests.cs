/*
 * Runs the main window end to end: a GPX file holding one uniquely named waypoint is queued for
 * opening, and a timer started on Load closes the window a second later so that Application.Run
 * returns. The test then checks that the waypoint reached the user data and that closing wrote the
 * layout file, which is deleted first so a leftover cannot pass.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UserObjectsBase;
using Xunit;

namespace MapSend.Tests
{
    public class MainFrame2007Tests
    {
        /// <summary>
        /// The start of Program.Main: the window opens the file given on the command line into the
        /// user's data, and closing it saves the layout.
        /// </summary>
        [Fact]
        public void MainWindowOpensQueuedGpxAndSavesLayoutOnClose()
        {
            // The GUID makes the name unique, so the final check cannot match a waypoint already
            // in the user data.
            string name = "MapSendTests" + Guid.NewGuid().ToString("N");
            string gpx = Path.Combine(Path.GetTempPath(), name + ".gpx");
            File.WriteAllText(gpx, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<gpx xmlns=\"http://www.topografix.com/GPX/1/0\" version=\"1.0\" creator=\"test\">" +
                "<wpt lat=\"47.5\" lon=\"8.25\"><name>" + name + "</name><sym>Flag Orange</sym></wpt></gpx>");
            string layout = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "VantagePoint", "Users", "User1", "Layout.xml");
            File.Delete(layout);
            try
            {
                MainFrame2007 frame = new MainFrame2007();
                Assert.False(frame.IsDisposed);
                // Taken before the run so it can still be checked after the window has closed.
                UserObjectsManager userData = frame.MapsendContext.UserObjectsManager;
                // No welcome dialog: nobody is there to close it.
                frame.MapsendContext.MyProfile.WelcomeWindow = false;
                frame.AddFilesToOpeningFilesQueue(new string[] { gpx });

                Timer timer = new Timer();
                timer.Interval = 1000;
                // Stopping first keeps the tick from firing again; Close ends Application.Run.
                timer.Tick += delegate { timer.Stop(); frame.Close(); };
                frame.Load += delegate { timer.Start(); };
                Application.Run(frame);

                Assert.Contains(userData.Waypoints, w => w.Name == name);
                Assert.True(File.Exists(layout));
            }
            finally
            {
                // Only the GPX file is removed; the layout written on close stays.
                File.Delete(gpx);
            }
        }
    }
}
