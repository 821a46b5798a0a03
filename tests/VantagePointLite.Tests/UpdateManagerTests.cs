/*
 * Runs UpdateManager.CheckUpdatesAvailability end to end against a local UpdateServer. The test
 * builds a folder posing as a unit and points GPS_UNIT_FOLDER at it. It writes package
 * descriptions for the server, connects through ConnectHelper, and redirects the manager's service
 * proxy by reflection. It expects only the base map to be offered: the service's 2.10 must count
 * as newer than the installed 1.9, which holds only when versions are not compared as text, since
 * "2.10" sorts before "1.9".
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UpdateService;
using VantagePointLite.Communication;
using Xunit;

namespace VantagePointLite.Tests
{
    public class UpdateManagerTests : IDisposable
    {
        /// <summary>
        /// Not created up front; the test's CreateDirectory calls create it along with the unit
        /// folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "vplite-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Environment variables are process-wide, so the fake unit folder is cleared before
            // other tests run.
            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", null);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void CheckUpdatesAvailability_UnitWithTwoMaps_OffersOnlyTheMapTheServiceHasANewerVersionOf()
        {
            // A folder posing as the unit: its identity and two base maps, each with its description
            // stream (map:cvg_map.msf) beside it.
            string unit = Path.Combine(dir, "unit");
            string maps = Path.Combine(unit, "HDD", "MAP_DATA");
            Directory.CreateDirectory(Path.Combine(unit, "Windows"));
            Directory.CreateDirectory(maps);
            File.WriteAllText(Path.Combine(unit, "Windows", "UNIT.xml"),
                "<ValnotixGPS><ID>0138</ID><SerialNumber>A1B2</SerialNumber><Application><Version><Major>1</Major><Minor>2</Minor></Version></Application></ValnotixGPS>");
            File.WriteAllText(Path.Combine(maps, "BM.mgi"), "old base map");
            File.WriteAllText(Path.Combine(maps, "BM.mgi:cvg_map.msf"), "PRODUCT_ID=2600108\r\nPRODUCT_VERSION=1.9\r\n");
            File.WriteAllText(Path.Combine(maps, "TOPO.mgi"), "topo map");
            // Installed topo version 3.0 equals the service's, so the topo map must not be
            // offered.
            File.WriteAllText(Path.Combine(maps, "TOPO.mgi:cvg_map.msf"), "PRODUCT_ID=2600200\r\nPRODUCT_VERSION=3.0\r\n");
            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", unit);

            // The service holds version 2.10 of the base map, 3.0 of the topo map and the unit's own
            // firmware version.
            string packages = Path.Combine(dir, "packages");
            Directory.CreateDirectory(packages);
            WritePackage(packages, "BM", "2600108", "MP", "2.10");
            WritePackage(packages, "TOPO", "2600200", "MP", "3.0");
            // ID 0138 and version 1.2 match the unit's ID and Major.Minor in UNIT.xml, which is
            // why firmware is expected to be null.
            WritePackage(packages, "FW", "0138", "FW", "1.2");

            string address = "http://localhost:" + FreePort() + "/";
            using (UpdateServer server = new UpdateServer(packages, address))
            {
                server.Start();
                ConnectionData data = ConnectHelper.Connect();
                UpdateManager manager = new UpdateManager(false);
                // The proxy is pointed at this server's Service.asmx instead of the address from
                // UrlSettings.xml.
                UseService(manager, address + "Service.asmx");

                LookForUpdateResult result = manager.CheckUpdatesAvailability(data.gpsGUID, data.mapsGUIDs);

                Assert.Equal(ConnectionResult.ConnectedSuccessfully, data.status);
                Assert.Equal(LookForUpdateResult.Available, result);
                Assert.Null(manager.AvailableUpdates.firmware);
                Assert.Null(manager.AvailableUpdates.VPLite);
                ProductVersionInfo map = Assert.Single(manager.AvailableUpdates.maps);
                Assert.Equal(ProductType.Map, map.type);
                Assert.Equal("BM map", map.name);
                Assert.Equal("2.10", map.version);
                // The path is relative to the unit folder and uses backslashes.
                Assert.Equal(@"\HDD\MAP_DATA\BM.mgi", map.pathOfFileToBeUpdated);
                // The download URL is the server address plus "files/" plus the FilePath written
                // into BM.xml.
                Assert.Equal(address + "files/BM.zip", map.filePath);
                Assert.Equal(new[] { "BM changes" }, map.description);
            }
        }

        /// <summary>
        /// Writes a placeholder zip and its XML description. ProductName becomes name + " map" and
        /// Description name + " changes", which are the values the assertions expect.
        /// </summary>
        static void WritePackage(string folder, string name, string id, string type, string version)
        {
            File.WriteAllText(Path.Combine(folder, name + ".zip"), name + " package");
            File.WriteAllText(Path.Combine(folder, name + ".xml"),
                "<ValnotixUpdate><ID>" + id + "</ID><SoftwareType>" + type + "</SoftwareType><ProductName>" + name
                + " map</ProductName><FileVersionNumber>" + version + "</FileVersionNumber><FilePath>" + name
                + ".zip</FilePath><Description>" + name + " changes</Description></ValnotixUpdate>");
        }

        // The program reads the service's address from UrlSettings.xml beside its exe; under the test
        // runner that is the runner's folder, so the address is set where the program keeps it.
        static void UseService(UpdateManager manager, string url)
        {
            // The names "updatesChecker" and "service" must match the private fields; if either is
            // renamed, GetField returns null and this throws NullReferenceException.
            object checker = typeof(UpdateManager).GetField("updatesChecker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
            MapSend.AUService.AUService service = (MapSend.AUService.AUService)checker.GetType()
                .GetField("service", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(checker);
            service.Url = url;
        }

        static int FreePort()
        {
            // Binding to port 0 lets the OS choose a free port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The listener is stopped so that UpdateServer can bind the same port.
            listener.Stop();
            return port;
        }
    }
}
