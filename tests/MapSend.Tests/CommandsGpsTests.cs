using System;
using System.IO;
using System.Linq;
using System.Xml;
using MapSend.Communication;
using MapSend.MyGPS;
using RAPIWrapper;
using Xunit;

namespace MapSend.Tests
{
    /// <summary>
    /// Commands of the GPS and Discover ribbon tabs on folders posing as units (GPS_DRIVE_FOLDER,
    /// GPS_UNIT_FOLDER).
    /// </summary>
    public class CommandsGpsTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "CommandsGpsTests" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GPS_DRIVE_FOLDER", null);
            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", null);
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        /// <summary>
        /// GPS, GPS Maps on an eXplorist (a drive holding USBTRANS\UNIT_ID.DAT) opens the map
        /// screen: the unit stays connected while the screen reads its folders.
        /// </summary>
        [Fact]
        public void GpsMapsOpensTheMapScreenOfAnExplorist()
        {
            string drive = Path.Combine(root, "E:");
            Directory.CreateDirectory(Path.Combine(drive, "USBTRANS"));
            File.WriteAllText(Path.Combine(drive, "USBTRANS", "UNIT_ID.DAT"),
                "Application=eXplorist\r\nModel=eXplorist 500\r\nID=118\r\nSerial Number=01234567\r\nSW Version=2.10\r\n");
            Environment.SetEnvironmentVariable("GPS_DRIVE_FOLDER", drive);

            DeviceTests.RunInMainWindow(frame =>
            {
                Assert.Equal(DeviceProtocol.DeviceModel.explorist_500, CurrentDevice.DeviceModel);
                DeviceTests.Call(frame, "buttonItemGPSBrowseMaps_Click");
                Assert.IsType<TransferMaps2>(frame.ActiveMainControl);
                Assert.NotNull(CurrentDevice.Device);
                CurrentDevice.DisconnectDevice();
            });
        }

        /// <summary>
        /// GPS, GPS Maps with no unit connected says that the unit is not connected.
        /// </summary>
        [Fact]
        public void GpsMapsWithoutAUnitSaysItIsNotConnected()
        {
            string message = null;
            DeviceTests.RunInMainWindow(frame =>
            {
                Assert.Null(CurrentDevice.Device);
                DeviceTests.Call(frame, "buttonItemGPSBrowseMaps_Click");
            }, dialog => { message = DialogScript.MessageText(dialog); dialog.Close(); });
            Assert.Equal(Properties.Resources.stringGPSErrNotConnected, message);
        }

        /// <summary>
        /// Discover, Updates, Maps asks the service about the maps on the unit: the unit's map is
        /// listed with its description (map.mgi:cvg_map.msf beside it) and where it lies, and the
        /// unit's map folder is left as it was, check after check.
        /// </summary>
        [Fact]
        public void MapCheckListsTheUnitsMapAndLeavesTheUnitAsItWas()
        {
            string maps = Path.Combine(root, "HDD", "MAP_DATA");
            Directory.CreateDirectory(Path.Combine(root, "Windows"));
            Directory.CreateDirectory(maps);
            File.WriteAllText(Path.Combine(root, "Windows", "UNIT.xml"), "<ValnotixGPS><ID>137</ID><SerialNumber>12345678</SerialNumber></ValnotixGPS>");
            File.WriteAllText(Path.Combine(maps, "BASE.mgi"), "map");
            File.WriteAllText(Path.Combine(maps, "BASE.mgi:cvg_map.msf"), "PRODUCT_ID=2600200\r\nPRODUCT_VERSION=1.0\r\n");
            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", root);

            tnCRemoteAPIWrapper link = new tnCRemoteAPIWrapper();
            Assert.Equal(0, link.RapiInitEx());
            TritonDevice unit = new TritonDevice(link);
            try
            {
                unit.MapsGUIDs.ToList();
                XmlDocument map = Assert.Single(unit.MapsGUIDs);
                Assert.Equal("2600200", map.SelectSingleNode("/ValnotixGPS/ID").InnerText);
                Assert.Equal(@"\HDD\MAP_DATA\BASE.mgi", map.SelectSingleNode("/ValnotixGPS/MapPath").InnerText);
            }
            finally
            {
                unit.Dispose();
            }
            Assert.Equal(new[] { "BASE.mgi", "BASE.mgi:cvg_map.msf" },
                Directory.GetFiles(maps).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        }
    }
}
