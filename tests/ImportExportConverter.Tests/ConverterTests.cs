/*
 * Exercises the format converter on real files in a private temp folder, which the constructor
 * creates and Dispose removes. It covers format guessing from name and content, CSV to GPX with
 * chosen columns, GPX to CSV and back, and import through an external gpsbabel. Each test writes
 * its input, calls the static converter, then reads the output back with XmlDocument or as lines
 * and compares the parsed values.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using ImportExportConverter;
using Xunit;

namespace ImportExportConverter.Tests
{
    public class ConverterTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so each test gets its own GUID-named folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "converter-" + Guid.NewGuid().ToString("N"));

        public ConverterTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Cases differ by extension and by opening text. The same .gpx extension yields plain GPX,
        /// the speed-trap kind by its creator attribute, or unknown for malformed XML, and .csv is
        /// not recognised.
        /// </summary>
        [Theory]
        [InlineData("points.ov2", "anything", EInputFormat.IF_TOMTOM_OV2_W)]
        [InlineData("a.wpt", "OziExplorer Waypoint File Version 1.1\r\nWGS 84\r\n", EInputFormat.IF_OZI_EXPLORER_W_R_T)]
        [InlineData("a.dat", "#VALNOTIX RoadMate points", EInputFormat.IF_VALNOTIX_ROADMATE_W)]
        [InlineData("a.gdb", "MsRcf garmin database", EInputFormat.IF_GARMIN_GDB_W_R_T)]
        [InlineData("a.ms", "0123456789MS meridian", EInputFormat.IF_VALNOTIX_MERIDIAN_W_R_T)]
        [InlineData("a.tpo", "#TOPO! Ver. 3.0 file", EInputFormat.IF_NATIONAL_GEOGRAPHIC_TPO_W_R_T)]
        [InlineData("a.gs", "$PMGNGEO,4736.60,N,00818.60,E,GC1ABC*5A\r\n$PMGNWPL,x\r\n", EInputFormat.IF_GEOCACHE_GS)]
        [InlineData("a.txt", "$PMGNWPL,4728.0,N,00815.0,E,0000000,M,HOME,,a*00\r\n", EInputFormat.IF_VALNOTIX_EXPLORIST_W_R_T)]
        [InlineData("a.pcx", "H  SOFTWARE NAME & VERSION\r\nI  PCX5 2.09\r\n", EInputFormat.IF_GARMIN_PCX5_W_R_T)]
        [InlineData("a.gpx", "<?xml version=\"1.0\"?><gpx version=\"1.0\" creator=\"me\"><wpt lat=\"1\" lon=\"2\"/></gpx>", EInputFormat.IF_GPX_XML_W_R_T)]
        [InlineData("t.gpx", "<?xml version=\"1.0\"?><gpx version=\"1.0\" creator=\"WDGPS. http://www.alertegps.com\"></gpx>", EInputFormat.IF_GPX_XML_SPEED_TRAPS)]
        [InlineData("bad.gpx", "<?xml version=\"1.0\"?><gpx version=\"1.0\"><wpt></gpx>", EInputFormat.IF_UNKNOWN)]
        [InlineData("a.loc", "<?xml version=\"1.0\"?><loc version=\"1.0\"><waypoint/></loc>", EInputFormat.IF_GEOCACHING_LOC_W)]
        [InlineData("a.kml", "<?xml version=\"1.0\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\"/>", EInputFormat.IF_GOOGLE_KML_W_R_T)]
        [InlineData("a.csv", "name,lat,lon\r\nHome,47.5,8.25\r\n", EInputFormat.IF_UNKNOWN)]
        public void GuessFileFormat_RecognisesEachKind(string name, string content, EInputFormat expected)
        {
            string file = Path.Combine(dir, name);
            File.WriteAllText(file, content);

            Assert.Equal(expected, ImportExport.GuessFileFormat(file));
            // A path that does not exist gives IF_UNKNOWN rather than an exception.
            Assert.Equal(EInputFormat.IF_UNKNOWN, ImportExport.GuessFileFormat(file + ".missing"));
        }

        [Fact]
        public void ConvertCSVToGPX_ReadsChosenColumnsFromFirstLine()
        {
            string csv = Path.Combine(dir, "in.csv");
            string gpx = Path.Combine(dir, "out.gpx");
            // The header, the blank line and the row with latitude 95 (outside -90..90) must all
            // be dropped. The quoted note keeps its semicolon, and the leading space before 47.5
            // is tolerated.
            File.WriteAllText(csv,
                "Name;Lat;Lon;Feet;Note;Ignored\r\n" +
                "Home; 47.5;8.25;1000;\"front; door\";x\r\n" +
                "\r\n" +
                "Bad;95;8.25;0;lat out of range;x\r\n" +
                "Hill;-33.5;151.25;10;top;x\r\n");

            // Columns are mapped in order, and the spec's empty last entry leaves the sixth column
            // unused. alt_ft converts feet to metres and rounds: 1000 × 0.3048 = 304.8 gives 305,
            // and 10 gives 3.048, so 3. The final 2 starts reading at the second line, past the
            // header, and a missing input returns false.
            Assert.True(ImportExportCSV.ConvertCSVToGPX(csv, gpx, ';', "name,lat,lon,alt_ft,desc,", 2));
            Assert.False(ImportExportCSV.ConvertCSVToGPX(csv + ".missing", gpx, ';', "name,lat,lon", 1));

            XmlDocument doc = new XmlDocument();
            doc.Load(gpx);
            Assert.Equal(new[] { "47.5|8.25|Home|305|front; door", "-33.5|151.25|Hill|3|top" },
                         doc.DocumentElement.SelectNodes("wpt").Cast<XmlNode>()
                            .Select(w => string.Join("|", w.Attributes["lat"].Value, w.Attributes["lon"].Value,
                                                     w["name"].InnerText, w["ele"].InnerText, w["cmt"].InnerText)).ToArray());
        }

        [Fact]
        public void ExportFile_ToCsv_WritesNamedWaypointsThatConvertBack()
        {
            string gpx = Path.Combine(dir, "in.gpx");
            string csv = Path.Combine(dir, "out.csv");
            string back = Path.Combine(dir, "back.gpx");
            // The second waypoint has no name and must not reach the CSV. The first has a comment
            // broken across lines and a symbol containing a comma.
            File.WriteAllText(gpx,
@"<?xml version=""1.0""?>
<gpx version=""1.0"">
  <wpt lat=""47.5"" lon=""8.25""><ele>410</ele><name>Home</name><cmt>front door,
left</cmt><sym>Flag, Blue</sym></wpt>
  <wpt lat=""47.6"" lon=""8.3""><desc>no name, skipped</desc></wpt>
  <wpt lat=""-33.5"" lon=""151.25""><name>Hill</name><sym>Summit</sym></wpt>
</gpx>");

            Assert.True(ImportExport.ExportFile(gpx, csv, EOutputFormat.OF_ASCII_CSV_W));

            // Each line holds lat, lon, elevation, name, comment and symbol. The comment's line
            // break becomes a space, fields holding commas are quoted, and Hill's missing ele and
            // cmt become 0 and empty.
            Assert.Equal(new[] { "47.5, 8.25, 410, Home, \"front door, left\", \"Flag, Blue\"", "-33.5, 151.25, 0, Hill, , Summit" },
                         File.ReadAllLines(csv));
            Assert.True(ImportExportCSV.ConvertCSVToGPX(csv, back, ',', "lat,lon,alt_m,name,desc,sym", 1));
            XmlDocument doc = new XmlDocument();
            doc.Load(back);
            XmlNode home = doc.DocumentElement.SelectSingleNode("wpt");
            Assert.Equal(("47.5", "8.25", "410", "Home", "front door, left", "Flag, Blue"),
                         (home.Attributes["lat"].Value, home.Attributes["lon"].Value, home["ele"].InnerText,
                          home["name"].InnerText, home["cmt"].InnerText, home["sym"].InnerText));
            Assert.Equal(2, doc.DocumentElement.SelectNodes("wpt").Count);

            // A GPX whose only waypoint is nameless leaves nothing to export, and the call reports
            // false.
            File.WriteAllText(gpx, "<gpx><wpt lat=\"1\" lon=\"2\"/></gpx>");
            Assert.False(ImportExport.ExportFile(gpx, csv, EOutputFormat.OF_ASCII_CSV_W));
        }

        /// <summary>
        /// Without GPSBabel.exe beside the program, the system's gpsbabel converts: an OziExplorer
        /// waypoint file comes out as GPX. A format it can't read leaves no output.
        /// </summary>
        [Fact]
        public void ImportFile_ConvertsThroughGpsbabelOnThePath()
        {
            string wpt = Path.Combine(dir, "points.wpt");
            string gpx = Path.Combine(dir, "points.gpx");
            File.WriteAllText(wpt, "OziExplorer Waypoint File Version 1.1\r\nWGS 84\r\nReserved 2\r\nReserved 3\r\n" +
                                   "1,HOME,47.5,8.25,,0,1,3,0,65535,front door,0,0,0,-777,6,0,17\r\n");

            // The guessed format is passed straight on, so the .wpt guess also feeds the
            // conversion.
            Assert.True(ImportExport.ImportFile(wpt, gpx, ImportExport.GuessFileFormat(wpt)));
            XmlDocument doc = new XmlDocument();
            doc.Load(gpx);
            XmlNode home = Assert.Single(doc.DocumentElement.ChildNodes.Cast<XmlNode>().Where(n => n.LocalName == "wpt"));
            // Coordinates come out with nine decimals, hence 47.500000000.
            Assert.Equal(("47.500000000", "8.250000000", "HOME"), (home.Attributes["lat"].Value, home.Attributes["lon"].Value, home["name"].InnerText));

            File.Delete(gpx);
            // Forces a format that does not match the content. The return value is ignored; only
            // the absence of a non-empty output is asserted.
            ImportExport.ImportFile(wpt, gpx, EInputFormat.IF_VALNOTIX_MERIDIAN_W_R_T);
            Assert.False(File.Exists(gpx) && new FileInfo(gpx).Length > 0);
        }
    }
}
