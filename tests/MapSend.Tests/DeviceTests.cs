using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapSend.Communication;
using MapSend.Tracks;
using UserObjectsBase;
using Xunit;

namespace MapSend.Tests
{
    /// <summary>
    /// The device layer: units found in folders posing as them (GPS_DRIVE_FOLDER for the units
    /// the PC sees as a drive, GPS_UNIT_FOLDER for the device link) and the NMEA sentences of a
    /// serial GPS (GPS_NMEA_FILE).
    /// </summary>
    public class DeviceTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "DeviceTests" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GPS_DRIVE_FOLDER", null);
            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", null);
            Environment.SetEnvironmentVariable("GPS_NMEA_FILE", null);
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        /// <summary>
        /// Writes the files (path, text, path, text, ...) into a folder named like a drive root and
        /// sets it as GPS_DRIVE_FOLDER.
        /// </summary>
        private string Drive(params string[] filesAndTexts)
        {
            string drive = Path.Combine(root, "E:");
            for (int i = 0; i < filesAndTexts.Length; i += 2)
            {
                string file = Path.Combine(drive, filesAndTexts[i]);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, filesAndTexts[i + 1]);
            }
            Environment.SetEnvironmentVariable("GPS_DRIVE_FOLDER", drive);
            return drive;
        }

        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Runs an event handler of the owner, as a click on its control does.
        /// </summary>
        internal static void Call(object owner, string handler)
        {
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Opens the main window, runs job once it is up, then closes it. Dialogs that open
        /// meanwhile go to answer, or else are closed (a question is so answered No), so that none
        /// waits for a user.
        /// </summary>
        internal static void RunInMainWindow(Action<MainFrame2007> job, Action<Form> answer = null)
        {
            // The windows of earlier tests are told of no unit any more.
            MyGPSTests.ForgetDevice();
            MainFrame2007 frame = new MainFrame2007();
            frame.MapsendContext.MyProfile.WelcomeWindow = false;
            frame.MapsendContext.MyProfile.RegionalCachesMode = false;
            Exception failure = null;
            System.Windows.Forms.Timer dialogs = new System.Windows.Forms.Timer() { Interval = 200 };
            dialogs.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form != frame && form.Visible && !form.InvokeRequired)
                    {
                        if (answer != null)
                            answer(form);
                        else
                            form.Close();
                    }
                }
            };
            System.Windows.Forms.Timer start = new System.Windows.Forms.Timer() { Interval = 500 };
            start.Tick += delegate
            {
                start.Stop();
                try
                {
                    job(frame);
                }
                catch (Exception e)
                {
                    failure = e;
                }
                finally
                {
                    LiveTests.Close(frame);
                }
            };
            frame.Load += delegate { dialogs.Start(); start.Start(); };
            LiveTests.ShowUntilClosed(frame);
            dialogs.Stop();
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>
        /// Presses the dialog's button of that text (a message box's Yes or No), or closes it.
        /// </summary>
        internal static void Press(Form dialog, string button)
        {
            Button found = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == button);
            if (found != null)
                found.PerformClick();
            else
                dialog.Close();
        }

        internal static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        private const string TouchUnitId = "Model name=Touch\r\nID=148\r\nSerial Number=15012345\r\nFirmware version=3.2\r\n";

        [Fact]
        public void TouchFolderIsFoundAtStartDroppedAndFoundAgain()
        {
            Drive("SYS/USBTRANS/UNIT_ID.DAT", TouchUnitId);

            RunInMainWindow(frame =>
            {
                ButtonItem sync = Field<ButtonItem>(frame, "buttonItemGPSSync");
                Assert.Equal(DeviceProtocol.DeviceModel.Touch, CurrentDevice.DeviceModel);
                Assert.True(sync.Enabled);

                Call(frame, "buttonItemMyGPSToolsDisconnect_Click");
                Assert.Null(CurrentDevice.Device);
                Assert.False(sync.Enabled);

                Call(frame, "buttonItemMyGPSToolsReconnect_Click");
                Assert.Equal(DeviceProtocol.DeviceModel.Touch, CurrentDevice.DeviceModel);
                Assert.True(sync.Enabled);
                CurrentDevice.DisconnectDevice();
            });
        }

        [Fact]
        public void TritonIsFoundThroughTheDeviceLinkDroppedAndFoundAgain()
        {
            string unit = Path.Combine(root, "unit");
            Directory.CreateDirectory(Path.Combine(unit, "Windows"));
            File.WriteAllText(Path.Combine(unit, "Windows", "UNIT.xml"), "<ValnotixGPS><ModelName>Triton 500</ModelName><ID>138</ID></ValnotixGPS>");
            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", unit);
            // The device-link poll is one thread per process, which a closing main window ends.
            typeof(CurrentDevice).GetField("checkJCPThread", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(CurrentDevice).GetField("cancelCheckJCPThread", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

            RunInMainWindow(frame =>
            {
                // The poll finds the unit on its own thread; the window hears of it a moment later.
                ButtonItem disconnect = Field<ButtonItem>(frame, "buttonItemMyGPSToolsDisconnect");
                WaitFor(() => disconnect.Enabled);
                Assert.Equal(DeviceProtocol.DeviceModel.Neptune_1, CurrentDevice.DeviceModel);

                Call(frame, "buttonItemMyGPSToolsDisconnect_Click");
                Assert.Null(CurrentDevice.Device);
                Assert.False(disconnect.Enabled);
                Assert.True(Field<ButtonItem>(frame, "buttonItemMyGPSToolsReconnect").Enabled);

                Call(frame, "buttonItemMyGPSToolsReconnect_Click");
                WaitFor(() => disconnect.Enabled);
                Assert.Equal(DeviceProtocol.DeviceModel.Neptune_1, CurrentDevice.DeviceModel);
                CurrentDevice.DisconnectDevice();
            });
        }

        [Fact]
        public void ExploristIsFoundByItsUnitIdFile()
        {
            string drive = Drive("USBTRANS/UNIT_ID.DAT",
                "Application=eXplorist\r\nModel=eXplorist 500\r\nID=118\r\nSerial Number=01234567\r\nSW Version=2.10\r\n");

            ExploristDevice device = ExploristDevice.Create();

            Assert.Equal(DeviceProtocol.DeviceModel.explorist_500, device.Model);
            Assert.True(device.CanTransferMaps);
            Assert.Equal(drive.Substring(0, drive.Length - 1), device.DriveLetter);
        }

        [Fact]
        public void CompassIsFoundByItsIdAndTouchRefusesIt()
        {
            Drive("SYS/USBTRANS/UNIT_ID.DAT", "Model name=Compass\r\nID=147\r\nSerial Number=14700001\r\nFirmware version=2.1\r\n");

            Assert.Equal(DeviceProtocol.DeviceModel.Compass, CompassDevice.Create().Model);
            Assert.Null(TouchDevice.Create());
        }

        [Fact]
        public void TouchIsFoundAndNamesItsFolders()
        {
            string drive = Drive("SYS/USBTRANS/UNIT_ID.DAT", TouchUnitId);

            TouchDevice device = TouchDevice.Create();

            Assert.Equal(DeviceProtocol.DeviceModel.Touch, device.Model);
            // The first four characters of the serial number become the unit's ID.
            Assert.Equal("1501", device.GUID.SelectSingleNode("/ValnotixGPS/ID").InnerText);
            Assert.Equal(drive + "\\Geocaches", device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Geocaches));
        }

        /// <summary>
        /// A Touch keeps its base maps in its own MAP folder: their space is the unit's drive's,
        /// also with the unit's card in (a small file system of its own), which holds the detail maps.
        /// </summary>
        [Fact]
        public void TouchBaseMapsSpaceIsTheUnitsWithItsCardIn()
        {
            Drive("SYS/USBTRANS/UNIT_ID.DAT", TouchUnitId);
            TouchDevice device = TouchDevice.Create();
            string image = Path.Combine(root, "card.img"), disk = Path.Combine(root, "card"), card = Path.Combine(disk, "F:");
            Directory.CreateDirectory(disk);
            using (FileStream file = File.Create(image))
                file.SetLength(2 << 20);
            bool mounted;
            try
            {
                mounted = MyGPSTests.RunTool("mke2fs", "-q -F \"" + image + "\"") == 0 && MyGPSTests.RunTool("mount", "-o loop \"" + image + "\" \"" + disk + "\"") == 0;
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // No such tool here.
                mounted = false;
            }
            // A machine that can't make and mount a small file system can't give the card a disk of its own.
            if (!mounted)
            {
                Console.WriteLine("TouchBaseMapsSpaceIsTheUnitsWithItsCardIn: no card file system could be mounted here; not run.");
                return;
            }
            try
            {
                Directory.CreateDirectory(Path.Combine(card, "USBTRANS"));
                File.WriteAllText(Path.Combine(card, "USBTRANS", "UNIT_ID.DAT"), TouchUnitId);
                Environment.SetEnvironmentVariable("GPS_DRIVE_FOLDER", card);
                ulong free, total, totalFree;

                Assert.True(device.GetDiskFreeSpace(DeviceProtocol.SpecialFolder.DetailMaps, out free, out total, out totalFree));
                Assert.Equal((ulong)new DriveInfo(disk).TotalSize, total);
                Assert.True(device.GetDiskFreeSpace(DeviceProtocol.SpecialFolder.BaseMaps, out free, out total, out totalFree));
                Assert.Equal((ulong)new DriveInfo(root).TotalSize, total);
            }
            finally
            {
                MyGPSTests.RunTool("umount", "\"" + disk + "\"");
            }
        }

        [Fact]
        public void MiniULCIsFoundByItsUnitXml()
        {
            Drive("APP/Unit.xml", "<ValnotixGPS><ModelName>Mini</ModelName><ModelNumber>12</ModelNumber><ID>700</ID></ValnotixGPS>",
                "SYS/USBTRANS/Unit_id.dat", "firmware version=3.5\r\n");

            MiniULCDevice device = MiniULCDevice.Create();

            Assert.Equal(DeviceProtocol.DeviceModel.MiniULC, device.Model);
            Assert.Equal("Mini 12", device.GUID.SelectSingleNode("/ValnotixGPS/ModelName").InnerText);
            Assert.Equal("3", device.GUID.SelectSingleNode("/ValnotixGPS/FirmwarePackage/Version/Major").InnerText);
        }

        [Fact]
        public void GgaGivesTheFix()
        {
            NMEA.GPSFix fix = new NMEA.GPSFix("$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47");

            // The map's y is the negated latitude.
            Assert.Equal(-(48 + 7.038 / 60), fix.latitude, 9);
            Assert.Equal(11 + 31.0 / 60, fix.longitude, 9);
            Assert.Equal(545.4, fix.altitude, 9);
            Assert.Equal(1, fix.fixQuality);
            Assert.Equal(8, fix.numSatellites);
            Assert.Equal(new DateTime(2000, 1, 1, 12, 35, 19, DateTimeKind.Utc).TimeOfDay, fix.timeStamp.ToUniversalTime().TimeOfDay);
        }

        [Fact]
        public void GgaInFeetAndSouthWest()
        {
            NMEA.GPSFix fix = new NMEA.GPSFix("$GPGGA,000001,3345.000,S,07030.000,W,2,05,1.0,100.0,F,0.0,M,,*47");

            Assert.Equal(33.75, fix.latitude, 9);
            Assert.Equal(-70.5, fix.longitude, 9);
            Assert.Equal(30.48, fix.altitude, 9);
        }

        [Fact]
        public void RmcGivesSpeedInKilometresAndCourseInRadians()
        {
            NMEA.GPSGPRMC rmc = new NMEA.GPSGPRMC("$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W*6A");

            Assert.Equal(NMEA.GPSGPRMC.MessageMode.A, rmc.mode);
            Assert.Equal(-(48 + 7.038 / 60), rmc.latitude, 9);
            Assert.Equal(1.853 * 22.4, rmc.speed, 9);
            Assert.Equal(84.4 * Math.PI / 180, rmc.course, 9);
        }

        [Fact]
        public void GsaListsTheSatellitesInUse()
        {
            NMEA.GPSGPGSA gsa = new NMEA.GPSGPGSA("$GPGSA,A,3,04,05,,09,12,,,24,,,,,2.5,1.3,2.1*39");

            Assert.Equal(NMEA.GPSGPGSA.ReceiverMode.Auto, gsa.mode);
            Assert.Equal(NMEA.GPSGPGSA.Regime.Regime3D, gsa.regime);
            Assert.Equal(new List<int> { 4, 5, 9, 12, 24 }, gsa.SatelliteId);
        }

        [Fact]
        public void GsvGivesFourSatellitesAndAnUntrackedOneHasNoSignal()
        {
            NMEA.GPSGPGSV gsv = new NMEA.GPSGPGSV("$GPGSV,2,1,08,01,40,083,46,02,17,308,,12,07,344,39,14,22,228,45*75");

            Assert.Equal(2, gsv.messagesCount);
            Assert.Equal(8, gsv.satelliteCount);
            Assert.Equal(4, gsv.infoSatellites.Count);
            Assert.Equal(83, gsv.infoSatellites[0].azimuth, 9);
            Assert.Equal(46, gsv.infoSatellites[0].SNR);
            Assert.Equal(0, gsv.infoSatellites[1].SNR);
        }

        [Fact]
        public void VtgGivesTheCourse()
        {
            NMEA.GPSGPVTG vtg = new NMEA.GPSGPVTG("$GPVTG,054.7,T,034.4,M,005.5,N,010.2,K*48");

            Assert.Equal(54.7 * Math.PI / 180, vtg.course, 9);
        }

        [Fact]
        public void SentencesOfTheWrongShapeAreRefused()
        {
            // A GSV with fewer than four satellites, a VTG without its checksum, an RMC read as GGA.
            Assert.ThrowsAny<Exception>(() => new NMEA.GPSGPGSV("$GPGSV,2,2,08,01,40,083,46*75"));
            Assert.ThrowsAny<Exception>(() => new NMEA.GPSGPVTG("$GPVTG,054.7,T,034.4,M,005.5,N,010.2,K"));
            Assert.ThrowsAny<Exception>(() => new NMEA.GPSFix("$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W*6A"));
        }

        /// <summary>
        /// A unit on the device link names its NMEA port (MudPort.txt); GPS_NMEA_FILE stands for
        /// what the port sends.
        /// </summary>
        private void SerialGps(string sentences)
        {
            string unit = Path.Combine(root, "unit");
            Directory.CreateDirectory(unit);
            File.WriteAllText(Path.Combine(unit, "MudPort.txt"), "COM7");
            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", unit);
            string file = Path.Combine(root, "gps.nmea");
            File.WriteAllText(file, sentences);
            Environment.SetEnvironmentVariable("GPS_NMEA_FILE", file);
        }

        private List<NMEA.GPSFix> ReadFixes(bool emulation, UserObjectsManager manager, int count)
        {
            List<NMEA.GPSFix> fixes = new List<NMEA.GPSFix>();
            NMEA.GPSFixEventHandler handler = delegate (NMEA.GPSFix fix) { lock (fixes) fixes.Add(fix); };
            NMEA.GPSFixReceived += handler;
            try
            {
                Assert.True(NMEA.Start(emulation, manager));
                Assert.True(NMEA.IsActive());
                DateTime end = DateTime.Now.AddSeconds(10);
                while (fixes.Count < count && DateTime.Now < end)
                    Thread.Sleep(100);
            }
            finally
            {
                NMEA.Stop();
                NMEA.GPSFixReceived -= handler;
                // The reader ends at its next look at the stop flag; the next test starts after.
                Thread reader = (Thread)typeof(NMEA).GetField("readThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                reader.Join(5000);
            }
            Assert.False(NMEA.IsActive());
            lock (fixes)
                return new List<NMEA.GPSFix>(fixes);
        }

        [Fact]
        public void SerialGpsFixesArriveInOrderWhateverTheirChecksum()
        {
            // The reader checks no checksum (the emulator's sentences carry a fixed one); lines
            // that are too short or are no GPS sentences are dropped.
            SerialGps("$GPGGA,100000,4807.000,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47\r\n" +
                      "$GP\r\n$PMGNST,02.12,3,T,534,05.0,+03327,00*40\r\n" +
                      "$GPGGA,100001,4808.000,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*00\r\n");

            List<NMEA.GPSFix> fixes = ReadFixes(false, new UserObjectsManager(), 2);

            Assert.Equal(2, fixes.Count);
            Assert.Equal(-(48 + 7.0 / 60), fixes[0].latitude, 9);
            Assert.Equal(-(48 + 8.0 / 60), fixes[1].latitude, 9);
        }

        [Fact]
        public void EmulatorReplaysTheFirstTrack()
        {
            SerialGps("");
            Track track = new Track();
            TrackSegment segment = new TrackSegment();
            foreach (double lat in new double[] { 48.1, 48.2 })
            {
                TrackPoint point = new TrackPoint();
                point.latitude = lat;
                point.longitude = 11.5;
                segment.trackPoints.Add(point);
            }
            track.TrackSegments.Add(segment);
            UserObjectsManager manager = new UserObjectsManager();
            manager.AddUserObject(track, OperationsForEqualObjects.Duplicate);

            List<NMEA.GPSFix> fixes = ReadFixes(true, manager, 3);

            Assert.Equal(-48.1, fixes[0].latitude, 6);
            Assert.Equal(11.5, fixes[0].longitude, 6);
            Assert.Equal(-48.2, fixes[1].latitude, 6);
            // After the last point it starts again.
            Assert.Equal(-48.1, fixes[2].latitude, 6);
        }

        /// <summary>
        /// The unit names its port, but the port does not open: Start says so (the error shown is
        /// closed).
        /// </summary>
        [Fact]
        public void GpsPortThatDoesNotOpenIsNotStarted()
        {
            SerialGps("");
            Environment.SetEnvironmentVariable("GPS_NMEA_FILE", Path.Combine(root, "missing.nmea"));
            RunInMainWindow(frame =>
            {
                Assert.False(NMEA.Start(false, frame.MapsendContext.UserObjectsManager));
                Assert.False(NMEA.IsActive());
            });
            // The window's device-link poll ends before a next window starts its own.
            Thread poll = (Thread)typeof(CurrentDevice).GetField("checkJCPThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            if (poll != null)
                poll.Join(5000);
        }

        [Fact]
        public void LiveGpsFromTheSerialStandInMovesTheMap()
        {
            string sentences = "";
            for (int second = 10; second < 20; second++)
                sentences += "$GPGGA,1000" + second + ",4807.000,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47\r\n";
            SerialGps(sentences);

            RunInMainWindow(frame =>
            {
                MainMapView map = frame.MainWindowControl.MainView;
                Call(frame, "buttonItemGPSLoggingStart_Click");
                WaitFor(() => Math.Abs(map.GetCenterPoint().pos.y + 48 + 7.0 / 60) < 1e-3);
                // The map follows the position (its y is the negated latitude).
                Assert.Equal(-(48 + 7.0 / 60), map.GetCenterPoint().pos.y, 3);
                Call(frame, "buttonItemGPSLoggingStop_Click");
            },
            // Closing, the window offers to save the logged track: No.
            dialog => Press(dialog, "No"));
            // The position reader and the window's handlers of its sentences go with the program,
            // as it ends here.
            NMEA.Stop();
            foreach (FieldInfo handlers in typeof(NMEA).GetFields(BindingFlags.NonPublic | BindingFlags.Static).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
                handlers.SetValue(null, null);
            ((Thread)typeof(NMEA).GetField("readThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Join(5000);
            // The track left unsaved goes with the program, as it ends here: the next window would
            // offer it again on closing.
            typeof(GPSLog).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }
}
