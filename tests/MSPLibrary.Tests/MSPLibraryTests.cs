/*
 * Tests the device, compression, download and registry helpers. Device tests point the library at
 * a temp folder through the GPS_UNIT_FOLDER or GPS_DRIVE_FOLDER environment variables, and Dispose
 * clears both. The zip tests share MakeZip, which builds an archive with one query.gpx entry. The
 * registry test writes under a GUID subkey of HKCU\Software\MSPLibraryTests and deletes that tree
 * afterwards.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using MSPLibrary;
using Xunit;

namespace MSPLibrary.Tests
{
    public class MSPLibraryTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "msplib-" + Guid.NewGuid().ToString("N"));

        public MSPLibraryTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Environment variables are process-wide, so leaving them set would redirect the
            // device lookup of later tests.
            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", null);
            Environment.SetEnvironmentVariable("GPS_DRIVE_FOLDER", null);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void GetDeviceGUID_MassStorageUnit_BuildsTheIdentityFromUnitIdDat()
        {
            // No unit on the device link or the USB link; a folder posing as a mass-storage unit.
            Directory.CreateDirectory(Path.Combine(dir, "USBTRANS"));
            // The file holds key=value lines; SW Version 3.12 is split at the dot into Major 3 and
            // Minor 12.
            File.WriteAllText(Path.Combine(dir, "USBTRANS", "UNIT_ID.DAT"),
                "Model=eXplorist 510\r\nID=0116\r\nSerial Number=A1B2C3\r\nSD=2048\r\nSW Version=3.12\r\n");
            // The drive folder serves as the unit's root, where USBTRANS\UNIT_ID.DAT is looked up.
            Environment.SetEnvironmentVariable("GPS_DRIVE_FOLDER", dir);

            XmlDocument doc;
            using (Device device = new Device())
            {
                doc = device.GetDeviceGUID();
            }

            // Each key of the file maps to its own node, and SD becomes Hardware/SDCardSize.
            Assert.Equal("eXplorist 510", doc.SelectSingleNode("/ValnotixGPS/ModelName").InnerText);
            Assert.Equal("0116", doc.SelectSingleNode("/ValnotixGPS/ID").InnerText);
            Assert.Equal("A1B2C3", doc.SelectSingleNode("/ValnotixGPS/SerialNumber").InnerText);
            Assert.Equal("2048", doc.SelectSingleNode("/ValnotixGPS/Hardware/SDCardSize").InnerText);
            Assert.Equal("3", doc.SelectSingleNode("/ValnotixGPS/Application/Major").InnerText);
            Assert.Equal("12", doc.SelectSingleNode("/ValnotixGPS/Application/Minor").InnerText);
        }

        [Fact]
        public void GetDeviceGUID_UnitOnDeviceLink_ReadsUnitXml()
        {
            // UNIT.xml in the unit's \Windows folder, written with its byte-order mark as the unit
            // does (the reader skips the first character).
            Directory.CreateDirectory(Path.Combine(dir, "Windows"));
            File.WriteAllText(Path.Combine(dir, "Windows", "UNIT.xml"), "<ValnotixGPS><ID>0138</ID><SerialNumber>SN4711</SerialNumber></ValnotixGPS>", Encoding.UTF8);
            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", dir);

            XmlDocument doc;
            using (Device device = new Device())
            {
                doc = device.GetDeviceGUID();
            }

            Assert.Equal("0138", doc.SelectSingleNode("/ValnotixGPS/ID").InnerText);
            Assert.Equal("SN4711", doc.SelectSingleNode("/ValnotixGPS/SerialNumber").InnerText);
        }

        [Fact]
        public void SetDeviceGUID_AfterGetDeviceGUID_IsReadBack()
        {
            Directory.CreateDirectory(Path.Combine(dir, "Windows"));
            File.WriteAllText(Path.Combine(dir, "Windows", "UNIT.xml"), "<ValnotixGPS><ID>0138</ID><SerialNumber>SN4711</SerialNumber></ValnotixGPS>", Encoding.UTF8);
            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", dir);
            XmlDocument written = new XmlDocument();
            written.LoadXml("<ValnotixGPS><ID>0139</ID></ValnotixGPS>");

            XmlDocument doc;
            using (Device device = new Device())
            {
                // Reads once, writes the new document, then reads again. The second read must
                // return exactly the written XML, not the file's original ID 0138.
                device.GetDeviceGUID();
                Assert.True(device.SetDeviceGUID(written));
                doc = device.GetDeviceGUID();
            }

            Assert.Equal(written.OuterXml, doc.OuterXml);
        }

        [Fact]
        public void Uncompress_ZipArchive_UnpacksItsFiles()
        {
            string zip = MakeZip();
            // The destination is given as a directory path ending in a backslash.
            string output = Path.Combine(dir, "out") + "\\";

            Compress compress = new Compress();
            compress.SetSourceFileName(zip);
            compress.SetDestinationDirectoryName(output);

            Assert.True(compress.Uncompress());
            Assert.Equal("<gpx/>", File.ReadAllText(Path.Combine(dir, "out", "query.gpx")));
            // Unpacking again over the same files fails instead of overwriting them.
            Assert.False(compress.Uncompress());
        }

        [Fact]
        public void Downloader_ZipFile_IsDownloadedAndUnpacked()
        {
            string zip = MakeZip();
            string downloads = Path.Combine(dir, "downloads");
            Directory.CreateDirectory(downloads);

            Downloader downloader = new Downloader("Time remaining:", "Speed:", "KB/s", "% done");
            // The local zip is passed as a file URI, and the download goes into the downloads
            // folder.
            downloader.setFile(new Uri(zip).AbsoluteUri, downloads);
            downloader.setAutoExecute(false);
            downloader.setAutoUncompress(true);
            // Keeping the downloaded file lets the last assertion find pq.zip.
            downloader.setAutoDeleteFile(false);
            downloader.start();
            // The download runs in the background. Polling every 50 ms for at most 30 seconds
            // bounds the wait; a timeout shows up as IsInProgress still true.
            DateTime deadline = DateTime.Now.AddSeconds(30);
            while (downloader.IsInProgress() && DateTime.Now < deadline)
            {
                Thread.Sleep(50);
            }
            downloader.Dispose();

            Assert.False(downloader.IsInProgress());
            Assert.True(downloader.UncompressSuccesfully);
            Assert.Equal("<gpx/>", File.ReadAllText(Path.Combine(downloader.UncompressDir, "query.gpx")));
            Assert.True(File.Exists(Path.Combine(downloads, "pq.zip")));
        }

        [Fact]
        public void Register_SetThenGet_ReturnsTheValue()
        {
            string company = @"MSPLibraryTests\" + Guid.NewGuid().ToString("N");
            Register register = new Register();
            try
            {
                // Nothing is stored yet under the fresh subkey, so the value reads as null.
                Assert.Null(register.GetRegistery(company, "AutoCheckUpdate"));

                // Writing twice checks that the second value replaces the first.
                register.SetRegistery(company, "AutoCheckUpdate", "False");
                register.SetRegistery(company, "AutoCheckUpdate", "True");

                Assert.Equal("True", register.GetRegistery(company, "AutoCheckUpdate"));
                Assert.Null(register.GetRegistery(company, "Missing"));
            }
            finally
            {
                register.Dispose();
                // Removes the whole test tree; false means a missing key raises nothing.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\MSPLibraryTests", false);
            }
        }

        private string MakeZip()
        {
            string zip = Path.Combine(dir, "pq.zip");
            // Disposing the writer and the archive before returning flushes the single entry to
            // disk.
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            using (StreamWriter writer = new StreamWriter(archive.CreateEntry("query.gpx").Open()))
            {
                writer.Write("<gpx/>");
            }
            return zip;
        }
    }
}
