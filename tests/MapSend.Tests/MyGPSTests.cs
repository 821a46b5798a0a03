using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapSend.CommonControls;
using MapSend.MyGPS;
using MapSend.MyGPS.NewDBScheme;
using mgnUds;
using UserObjectsBase;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace MapSend.Tests
{
    /// <summary>
    /// The "My GPS" jobs of the main window with a folder posing as a Neptune on the device link
    /// (GPS_UNIT_FOLDER).
    /// </summary>
    public class MyGPSTests
    {
        /// <summary>
        /// A unit folder: the unit's identity (a Neptune that may delete base maps), its registry
        /// (the store's schema and volume), its store folder, memory and card.
        /// </summary>
        private static string MakeUnitFolder()
        {
            string unit = Path.Combine(Path.GetTempPath(), "MyGPSTests" + Guid.NewGuid().ToString("N"));
            foreach (string folder in new[] { "Windows", "My Documents", "SDMMC", "HDD/MAP_DATA" })
                Directory.CreateDirectory(Path.Combine(unit, folder));
            File.WriteAllText(Path.Combine(unit, "Windows", "UNIT.xml"),
                "<ValnotixGPS><ID>137</ID><ModelName>Test Neptune</ModelName><SerialNumber>" + Guid.NewGuid().ToString("N") +
                "</SerialNumber><Capabilities><AllowDeleteBM>true</AllowDeleteBM></Capabilities></ValnotixGPS>");
            File.WriteAllText(Path.Combine(unit, "Windows", "Registry.txt"), "SchemaName=uds_base.bin\nVolumeName=uds_base.edb\n");
            return unit;
        }

        /// <summary>
        /// Opens the main window as the program starts (the device search of an earlier window in
        /// this process is forgotten) with the unit connected, runs job once the unit's store is
        /// open, then closes the window. Dialogs that open meanwhile go to answer every 200 ms.
        /// </summary>
        private static void RunWithUnit(string unit, Action<MainFrame2007> job, Action<Form> answer)
        {
            ForgetDevice();
            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", unit);
            MainFrame2007 frame = new MainFrame2007();
            frame.MapsendContext.MyProfile.WelcomeWindow = false;
            frame.MapsendContext.MyProfile.RegionalCachesMode = false;

            Timer dialogs = new Timer() { Interval = 200 };
            dialogs.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    if (form != frame && form.Visible && !(form is WaitDialog) && !form.InvokeRequired)
                        answer(form);
            };
            // The window runs on DoEvents here: under Mono, Application.Run goes on after a
            // window that has shown modal dialogs closes.
            frame.Show();
            dialogs.Start();
            try
            {
                DateTime deadline = DateTime.Now.AddSeconds(30);
                while (frame.MapsendContext.UnitDataManager.RemoteUds.RemoteUds == null && DateTime.Now < deadline)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.NotNull(frame.MapsendContext.UnitDataManager.RemoteUds.RemoteUds);
                job(frame);
            }
            finally
            {
                dialogs.Stop();
                frame.Close();
                ForgetDevice();
                Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", null);
            }
        }

        /// <summary>
        /// Drops the connected unit, the device search and the windows told about the unit, as a
        /// new start of the program finds them.
        /// </summary>
        internal static void ForgetDevice()
        {
            Type currentDevice = typeof(MainFrame2007).Assembly.GetType("MapSend.Communication.CurrentDevice");
            BindingFlags statics = BindingFlags.NonPublic | BindingFlags.Static;
            Thread search = currentDevice.GetField("checkJCPThread", statics).GetValue(null) as Thread;
            currentDevice.GetField("cancelCheckJCPThread", statics).SetValue(null, true);
            if (search != null)
                search.Join(5000);
            currentDevice.GetField("GPSConnectionChanged", statics).SetValue(null, null);
            IDisposable device = currentDevice.GetField("currentProtocol", statics).GetValue(null) as IDisposable;
            currentDevice.GetField("currentProtocol", statics).SetValue(null, null);
            currentDevice.GetField("checkJCPThread", statics).SetValue(null, null);
            currentDevice.GetField("cancelCheckJCPThread", statics).SetValue(null, false);
            try
            {
                if (device != null)
                    device.Dispose();
            }
            catch (IOException)
            {
                // a unit of an earlier test whose folder is gone
            }
        }

        /// <summary>
        /// Clicks a button of the main window's ribbon.
        /// </summary>
        private static void Click(MainFrame2007 frame, string button)
        {
            BaseItem item = (BaseItem)typeof(MainFrame2007).GetField(button, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frame);
            item.RaiseClick();
        }

        /// <summary>
        /// Presses the button of a dialog (a message box too) that gives the result.
        /// </summary>
        private static void Press(Form form, DialogResult result)
        {
            foreach (Button button in AllControls(form).OfType<Button>())
                if (button.DialogResult == result || button.Text.Replace("&", "") == result.ToString())
                {
                    button.PerformClick();
                    return;
                }
            form.Close();
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Answers the sync dialog with OK (once it offers it) and closes every other dialog.
        /// </summary>
        private static Action<Form> AcceptSync()
        {
            HashSet<Form> accepted = new HashSet<Form>();
            return form =>
            {
                if (form is SyncForm)
                {
                    Button ok = Find<Button>(form, "buttonOK");
                    // Clicked once this tick has returned: the click opens the modal wait dialog.
                    if (ok.Enabled && accepted.Add(form))
                        form.BeginInvoke((Action)ok.PerformClick);
                }
                else
                {
                    form.Close();
                }
            };
        }

        internal static int RunTool(string tool, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(tool, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private static bool UnitHasWaypoint(MainFrame2007 frame, string name)
        {
            using (mgnCUdsWayPointList waypoints = frame.MapsendContext.UnitDataManager.RemoteUds.RemoteUds.WayPoint())
                return waypoints.Any(w => (string)w.Name == name);
        }

        /// <summary>
        /// The sync's object tree lists a media file of a kind it does not know under Multimedia.
        /// </summary>
        [Fact]
        public void MediaFileOfUnknownKindIsListed()
        {
            MapSendContext context = new MapSendContext(null);
            try
            {
                MapSend.Utils.UserObjectsList list = new MapSend.Utils.UserObjectsList();
                list.Add("notes.txt", 10);
                using (ObjectsTreeView tree = new ObjectsTreeView(context))
                {
                    tree.SetData(list);
                    Assert.Equal("notes.txt", tree.Nodes[0].Nodes[0].Text);
                }
            }
            finally
            {
                context.Dispose();
            }
        }

        /// <summary>
        /// To GPS puts a waypoint of the PC onto the unit's store; once the PC has lost it, To PC
        /// brings it back from the unit.
        /// </summary>
        [Fact]
        public void ToGpsThenToPcBringsAWaypointBack()
        {
            string unit = MakeUnitFolder();
            string name = "MyGPS" + Guid.NewGuid().ToString("N").Substring(0, 8);
            bool onUnit = false;
            Waypoint back = null;
            RunWithUnit(unit, frame =>
            {
                UserObjectsManager pc = frame.MapsendContext.UserObjectsManager;
                Waypoint waypoint = new Waypoint() { Name = name, Latitude = 47.5, Longitude = 8.25 };
                pc.AddUserObject(waypoint, OperationsForEqualObjects.Duplicate);

                Click(frame, "buttonItemTransfertoGPS");
                onUnit = UnitHasWaypoint(frame, name);

                pc.DeleteUserObject(waypoint);
                Click(frame, "buttonItemTransfertoPC");
                back = pc.Waypoints.FirstOrDefault(w => w.Name == name);
                if (back != null)
                    pc.DeleteUserObject(back);
            }, AcceptSync());

            Assert.True(onUnit);
            Assert.NotNull(back);
            Assert.Equal(47.5, back.Latitude, 6);
            Assert.Equal(8.25, back.Longitude, 6);
            Directory.Delete(unit, true);
        }

        /// <summary>
        /// To GPS onto a Compass (a drive holding SYS\USBTRANS\UNIT_ID.DAT) writes the PC's
        /// waypoint into the unit's Waypoints folder and leaves the unit's field notes
        /// (Geocaches\newlogs.txt) where they are.
        /// </summary>
        [Fact]
        public void ToGpsOntoACompassKeepsItsFieldNotes()
        {
            string root = Path.Combine(Path.GetTempPath(), "MyGPSTests" + Guid.NewGuid().ToString("N"));
            string drive = Path.Combine(root, "E:");
            Directory.CreateDirectory(Path.Combine(drive, "SYS", "USBTRANS"));
            Directory.CreateDirectory(Path.Combine(drive, "Geocaches"));
            File.WriteAllText(Path.Combine(drive, "SYS", "USBTRANS", "UNIT_ID.DAT"),
                "Model name=Compass\r\nID=147\r\nSerial Number=14700001\r\nFirmware version=2.1\r\n");
            string notes = Path.Combine(drive, "Geocaches", "newlogs.txt");
            File.WriteAllText(notes, "GC1234,2024-05-01T10:00Z,Found it,\"TFTC\"\r\n");
            string name = "MyGPS" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Environment.SetEnvironmentVariable("GPS_DRIVE_FOLDER", drive);
            string[] written = null;
            Action<Form> accept = AcceptSync();
            try
            {
                DeviceTests.RunInMainWindow(frame =>
                {
                    DeviceTests.WaitFor(() => Communication.CurrentDevice.DeviceModel == Communication.DeviceProtocol.DeviceModel.Compass);
                    UserObjectsManager pc = frame.MapsendContext.UserObjectsManager;
                    Waypoint waypoint = new Waypoint() { Name = name, Latitude = 47.5, Longitude = 8.25 };
                    pc.AddUserObject(waypoint, OperationsForEqualObjects.Duplicate);
                    try
                    {
                        Click(frame, "buttonItemTransfertoGPS");
                        written = Directory.GetFiles(Path.Combine(drive, "Waypoints"), "*.gpx").Select(File.ReadAllText).ToArray();
                    }
                    finally
                    {
                        pc.DeleteUserObject(waypoint);
                        ForgetDevice();
                    }
                }, form =>
                {
                    // The sync's wait dialog closes itself.
                    if (!(form is WaitDialog))
                        accept(form);
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("GPS_DRIVE_FOLDER", null);
            }

            Assert.Contains(written, gpx => gpx.Contains(name));
            Assert.True(File.Exists(notes));
            Directory.Delete(root, true);
        }

        /// <summary>
        /// To GPS onto a unit whose store has no room left (its folder is a small file system of
        /// its own) ends with the store's "no free space", which the sync reports as such; the
        /// waypoint is not on the unit.
        /// </summary>
        [Fact]
        public void SyncToAFullUnitReportsNoFreeSpace()
        {
            string unit = MakeUnitFolder();
            string store = Path.Combine(unit, "My Documents");
            // A machine that refuses the mount (no privilege for it) can't make the card full.
            if (RunTool("mount", "-t tmpfs -o size=64k tmpfs \"" + store + "\"") != 0)
            {
                Console.WriteLine("SyncToAFullUnitReportsNoFreeSpace: no small file system could be mounted here; not run.");
                Directory.Delete(unit, true);
                return;
            }
            string name = "MyGPS" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string error = null;
            bool onUnit = true;
            Action<Form> accept = AcceptSync();
            try
            {
                RunWithUnit(unit, frame =>
                {
                    UserObjectsManager pc = frame.MapsendContext.UserObjectsManager;
                    Waypoint waypoint = new Waypoint() { Name = name, Latitude = 47.5, Longitude = 8.25, Description = new string('x', 100000) };
                    pc.AddUserObject(waypoint, OperationsForEqualObjects.Duplicate);
                    try
                    {
                        Click(frame, "buttonItemTransfertoGPS");
                        onUnit = UnitHasWaypoint(frame, name);
                    }
                    finally
                    {
                        pc.DeleteUserObject(waypoint);
                    }
                }, form =>
                {
                    SyncForm sync = Application.OpenForms.OfType<SyncForm>().FirstOrDefault();
                    if (sync != null && !(form is SyncForm))
                        error = ((Synchronization)typeof(SyncForm).GetField("syncMan", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sync)).ErrorMessage;
                    accept(form);
                });
            }
            finally
            {
                RunTool("umount", "\"" + store + "\"");
            }

            Assert.Equal(new ResourceManager("MapSend.Properties.Resources", typeof(MainFrame2007).Assembly).GetString("stringUDSSyncStatusNoFreeSpace"), error);
            Assert.False(onUnit);
            Directory.Delete(unit, true);
        }

        /// <summary>
        /// The map screen lists a map on the unit's card, copies it to the PC (a backup, as base
        /// maps of these units are), copies that back into the unit's memory and deletes it there.
        /// </summary>
        [Fact]
        public void MapIsCopiedToThePcBackAndDeletedOnTheUnit()
        {
            string unit = MakeUnitFolder();
            string map = "MyGPS" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".mgi";
            File.WriteAllBytes(Path.Combine(unit, "SDMMC", map), new byte[100000]);
            string backup = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "VantagePoint", "Maps", "Backup", map);
            bool copiedToPC = false, inMemory = false, deleted = false, started = false;
            RunWithUnit(unit, frame =>
            {
                started = true;
                TransferMaps2 screen = TransferMaps2.ActivateTransferMaps(frame.MapsendContext, true);
                ListView device = Find<ListView>(screen, "listViewDevice");
                ListView pc = Find<ListView>(screen, "listViewPC");

                device.Items.Cast<ListViewItem>().Single(i => i.Text == map).Selected = true;
                Find<Button>(screen, "buttonCopyToVantagePoint").PerformClick();
                copiedToPC = File.Exists(backup);

                pc.Items.Cast<ListViewItem>().Single(i => i.Text == map).Selected = true;
                Find<Button>(screen, "buttonCopyToMyGPS").PerformClick();
                inMemory = File.Exists(Path.Combine(unit, "HDD", "MAP_DATA", map));

                foreach (ListViewItem item in device.Items.Cast<ListViewItem>().Where(i => i.Text == map))
                    item.Selected = true;
                Find<Button>(screen, "buttonDeleteOnDevice").PerformClick();
                deleted = !File.Exists(Path.Combine(unit, "HDD", "MAP_DATA", map)) && !File.Exists(Path.Combine(unit, "SDMMC", map));
                TransferMaps2.ActivateTransferMaps(frame.MapsendContext, true);
            }, form =>
            {
                // Before the job only the offer to transfer maps to the new unit comes: No.
                if (!started)
                    Press(form, DialogResult.No);
                else if (form is MapCopyDirection)
                    Find<Button>(form, "buttonMemory").PerformClick();
                else if (!(form is FileCopyProgress2))
                    Press(form, DialogResult.Yes);
            });

            File.Delete(backup);
            Assert.True(copiedToPC);
            Assert.True(inMemory);
            Assert.True(deleted);
            Directory.Delete(unit, true);
        }
    }
}
