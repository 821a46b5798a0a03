/*
 * Tests ImageManager reading a map's identity from its description. The description comes either
 * from a local .msf file or from a map on a unit reached through the RAPI wrapper, whose folder is
 * set by GPS_UNIT_FOLDER; Dispose clears that variable. Results are XML documents read back by
 * path.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using MapInfoAccess;
using RAPIWrapper;
using Xunit;

namespace MapInfoAccess.Tests
{
    public class ImageManagerTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "mapinfo-" + Guid.NewGuid().ToString("N"));

        public ImageManagerTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", null);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void GetImageInfo_LocalDescription_BuildsTheMapIdentity()
        {
            string msf = Path.Combine(dir, "Europe.msf");
            // Spaces around = are tolerated. PRODUCT_VERSION 2.10 splits into Major 2 and Minor
            // 10, and ModelName is the file name itself.
            File.WriteAllText(msf, "PRODUCT_ID = 2600200\r\nPRODUCT_VERSION=2.10\r\nAGILE_PART_NO=37-0001\r\n");

            XmlDocument doc = ImageManager.GetImageInfo(msf);

            Assert.Equal("Europe.msf", doc.SelectSingleNode("/ValnotixGPS/ModelName").InnerText);
            Assert.Equal("2600200", doc.SelectSingleNode("/ValnotixGPS/ModelNumber").InnerText);
            Assert.Equal("37-0001", doc.SelectSingleNode("/ValnotixGPS/AgilePartNo").InnerText);
            Assert.Equal("2", doc.SelectSingleNode("/ValnotixGPS/Application/Version/Major").InnerText);
            Assert.Equal("10", doc.SelectSingleNode("/ValnotixGPS/Application/Version/Minor").InnerText);
        }

        [Fact]
        public void GetImageInfo_MapOnTheUnit_AddsTheUnitSerialNumber()
        {
            // The unit folder: the map's description stream beside the map, the unit's identity
            // file (with its byte-order mark, as the unit writes it) in \Windows.
            Directory.CreateDirectory(Path.Combine(dir, "HDD", "MAP_DATA"));
            Directory.CreateDirectory(Path.Combine(dir, "Windows"));
            // On NTFS, the colon makes this an alternate data stream named cvg_map.msf of the .mgi
            // file, so the description lives inside the map file's streams.
            File.WriteAllText(Path.Combine(dir, "HDD", "MAP_DATA", "BM_NA_MX.mgi:cvg_map.msf"), "BUILD=BM_NRBM_NAMX_0002.00\r\n");
            File.WriteAllText(Path.Combine(dir, "Windows", "UNIT.xml"), "<ValnotixGPS><ID>0138</ID><SerialNumber>SN4711</SerialNumber></ValnotixGPS>", Encoding.UTF8);
            Environment.SetEnvironmentVariable("GPS_UNIT_FOLDER", dir);
            tnCRemoteAPIWrapper rapi = new tnCRemoteAPIWrapper();
            // The test requires the result 0 before the wrapper is used.
            Assert.Equal(0, rapi.RapiInitEx());

            // The map path is given in the unit's own form, rooted at the unit folder. The wrapper
            // is disposed as soon as the document is built.
            XmlDocument doc = ImageManager.GetImageInfo(@"\HDD\MAP_DATA\BM_NA_MX.mgi", rapi);
            rapi.Dispose();

            // The known base-map build stands for its product number and version 1.0.
            Assert.Equal("2600108", doc.SelectSingleNode("/ValnotixGPS/ModelNumber").InnerText);
            Assert.Equal("1", doc.SelectSingleNode("/ValnotixGPS/Application/Version/Major").InnerText);
            Assert.Equal("SN4711", doc.SelectSingleNode("/ValnotixGPS/SerialNumber").InnerText);
        }

        [Fact]
        public void GetProductName_MissingDescription_ThrowsCannotOpen()
        {
            // A description file that does not exist surfaces as FileProcessingException carrying
            // CannotOpen.
            FileProcessingException e = Assert.Throws<FileProcessingException>(() => ImageManager.GetProductName(Path.Combine(dir, "none.msf")));
            Assert.Equal(ErrorCode.CannotOpen, e.ErrorCode);
        }
    }
}
