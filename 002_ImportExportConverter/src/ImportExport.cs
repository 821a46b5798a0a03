/*
 * Detects the format of a GPS data file and converts between such formats and GPX by launching an
 * external command-line converter. GuessFileFormat looks at the file extension and the first
 * characters of the content to pick an EInputFormat. ImportFile turns an input file into a GPX 1.1
 * file, and ExportFile turns a GPX file into a target format. Both fill a per-format argument
 * template with the two paths and pass it to Run, which starts the converter hidden, waits for it
 * and may retry once with a different code page. CSV export skips the converter and is written
 * in-process by ImportExportCSV.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.Xml;

namespace ImportExportConverter
{
    public enum EInputFormat
    {
        IF_UNKNOWN = -1,
        /// <summary>
        /// The W, R and T parts of these names match the -w, -r and -t flags in the argument
        /// templates below.
        /// </summary>
        IF_VALNOTIX_MERIDIAN_W_R_T = 0,
        IF_VALNOTIX_EXPLORIST_W_R_T = 1,
        IF_VALNOTIX_ROADMATE_W = 2,
	    IF_GARMIN_GDB_W_R_T = 3,
	    IF_GARMIN_PCX5_W_R_T = 4,
        IF_TOMTOM_OV2_W = 5,
        IF_GPX_XML_W_R_T = 6,
        IF_GOOGLE_KML_W_R_T = 7,
        IF_GEOCACHING_LOC_W = 8,
        IF_NATIONAL_GEOGRAPHIC_TPO_W_R_T = 9,
        IF_ASCII_CSV_W = 10,
        IF_GEOCACHE_GS = 11,
		IF_GPX_XML_SPEED_TRAPS = 12,
		IF_OZI_EXPLORER_W_R_T = 13,
		// The units' own file types, named by extension. The user profile lists which ones each
		// unit accepts; GuessFileFormat recognises none of them.
		SFP, XML, TRL, RSD, MM_MOD, PGK, ALS, SFZ, PTI, RTE, USR, TXT, TOP
		
    }
    
    public enum EOutputFormat
    {
        /// <summary>
        /// Each value is mapped to an argument template in GetArgumentsLineForExport; a value with
        /// no case there gets a null template.
        /// </summary>
        OF_VALNOTIX_MERIDIAN_W=0,
        OF_VALNOTIX_MERIDIAN_R,
        OF_VALNOTIX_MERIDIAN_T,
        OF_VALNOTIX_EXPLORIST_W,
        OF_VALNOTIX_EXPLORIST_R,
        OF_VALNOTIX_EXPLORIST_T,
        OF_VALNOTIX_ROADMATE_W,
        OF_GPX_XML_W_R_T,
        OF_GOOGLE_KML_W_R_T,
        OF_GEOCACHING_LOC_W,
        OF_NATIONAL_GEOGRAPHIC_TPO_W_R_T,
        OF_ASCII_CSV_W,
        OF_VALNOTIX_MERIDIAN_W_R,
        OF_GEOCACHE_GS,
		OF_OZI_EXPLORER_W_R_T,
    }


    public class ImportExport
    {
        /// <summary>
        /// Returns IF_UNKNOWN for a missing file, an unreadable head or an unrecognised signature.
        /// The tests run in a fixed order and the first match wins, so reordering them changes the
        /// result for content that matches more than one test.
        /// </summary>
        public static EInputFormat GuessFileFormat(string fileName)
        {
            // проверяем, есть ли такой файл
            if (!File.Exists(fileName))
                return EInputFormat.IF_UNKNOWN;

            if(fileName.Length > 4 )
            {
                // Compares the last four characters case-insensitively, so "route.OV2" is
                // recognised by its name alone, without reading the file.
                string endString = fileName.Substring(fileName.Length - 4);
                if (endString.ToUpper().IndexOf(".OV2") == 0)
                {
                    return EInputFormat.IF_TOMTOM_OV2_W;
                }
            }
            
            // определяем формат
            StreamReader sr = new StreamReader(fileName);

            // Only this many leading characters are examined, so a signature that appears later is
            // not seen; GPX is the one case whose whole document is loaded below.
            int iMaxLen = 1048;

            char[] head = new char[iMaxLen];

            int iLen = 0;
            try
            {
                // A short file fills fewer characters, so str is cut to iLen and the length guard
                // in each test keeps Substring in range.
                iLen = sr.ReadBlock(head, 0, iMaxLen);
                sr.Close();
            }
            catch (Exception)
            {
                sr.Close();
                return EInputFormat.IF_UNKNOWN;
            }
            String str = new String(head, 0, iLen);
            // Fixed-offset signatures come first. Each guard makes its substring fit; for example,
            // Length > 11 allows Substring(10, 2), which needs 12 characters.
            if (str.Length > 11 && str.Substring(0, 11) == "OziExplorer")
				return EInputFormat.IF_OZI_EXPLORER_W_R_T;
            if (str.Length > 8 && str.Substring(1, 8) == "VALNOTIX")
                return EInputFormat.IF_VALNOTIX_ROADMATE_W;
            if (str.Length > 4 && str.Substring(0,5) == "MsRcf")
                return EInputFormat.IF_GARMIN_GDB_W_R_T;
            if (str.Length > 11 && str.Substring(10, 2) == "MS")
                return EInputFormat.IF_VALNOTIX_MERIDIAN_W_R_T;
            if (str.Length > 12 && str.Substring(1,4) =="TOPO" && str[12] =='3')
                return EInputFormat.IF_NATIONAL_GEOGRAPHIC_TPO_W_R_T;
            // $PMGNGEO lines mark the geocache variant; any other $PMGN content is treated as the
            // Explorist format.
            if (str.IndexOf("$PMGN") !=-1)
            {
                if (str.IndexOf("$PMGNGEO") != -1)
                {
                    return EInputFormat.IF_GEOCACHE_GS;
                }
                return EInputFormat.IF_VALNOTIX_EXPLORIST_W_R_T;
            }
            if (str.IndexOf("PCX5") != -1)
                return EInputFormat.IF_GARMIN_PCX5_W_R_T;
            // A <gpx head triggers a full XML load. A document that fails to parse returns
            // IF_UNKNOWN and does not fall through to the LOC and KML tests.
            if (str.IndexOf("<gpx") != -1)
			{
				try
				{
					XmlDocument xmld = new XmlDocument();
					xmld.Load(fileName);
					
	                // check if it SpeedTrap
					XmlAttribute creatorNode = xmld.DocumentElement.Attributes["creator"];
					// A GPX whose root has exactly this creator value is classified as a
					// speed-trap list; any other GPX is treated as plain GPX.
					if(creatorNode != null && creatorNode.InnerText == "WDGPS. http://www.alertegps.com")
		                return EInputFormat.IF_GPX_XML_SPEED_TRAPS;
		            return EInputFormat.IF_GPX_XML_W_R_T;
				}
				catch(Exception)
				{
					return EInputFormat.IF_UNKNOWN;
				}
 			}
			// The LOC test comes before the KML test, so a head that contains both "<loc" and
			// "<kml" is reported as LOC.
			if (str.IndexOf("<?xml") != -1 && str.IndexOf("<loc") != -1)
                return EInputFormat.IF_GEOCACHING_LOC_W;
            if (str.IndexOf("<?xml")!=-1 && str.IndexOf("<kml")!=-1)
                return EInputFormat.IF_GOOGLE_KML_W_R_T;

            return EInputFormat.IF_UNKNOWN;
        }

        /// <summary>
        /// Returns false without running anything for unknown, CSV and RoadMate inputs. Formats
        /// with no import template here, such as IF_GEOCACHE_GS or the unit file types, get null,
        /// and String.Format then throws ArgumentNullException.
        /// </summary>
        public static Boolean ImportFile(String inputFileName, String outputGPXFileName, EInputFormat format)
        {
            if (format == EInputFormat.IF_UNKNOWN)
                return false;
            if (format == EInputFormat.IF_ASCII_CSV_W)
                return false;
            if (format == EInputFormat.IF_VALNOTIX_ROADMATE_W)
                return false; 
            String argumentsLine = GetArgumentsLineForImport(format);
            // Quotes are removed because each template already wraps {0} and {1} in double quotes.
            // The :S specifier has no effect, since string arguments are not IFormattable.
            argumentsLine = String.Format(argumentsLine, StripQuotes(inputFileName), StripQuotes(outputGPXFileName));
            return Run(argumentsLine);
        }

        /// <summary>
        /// KML and RoadMate export return false. CSV counts as success only when at least one named
        /// waypoint was written.
        /// </summary>
        public static Boolean ExportFile(String inputGPXFileName, String outputFileName, EOutputFormat format)
        {
            if (format == EOutputFormat.OF_GOOGLE_KML_W_R_T)
                return false;
            if (format == EOutputFormat.OF_VALNOTIX_ROADMATE_W)
                return false; 
            if (format == EOutputFormat.OF_ASCII_CSV_W)
            {
                return ImportExportCSV.ConvertGPXToCSV(inputGPXFileName, outputFileName) > 0;
            }
            String argumentsLine = GetArgumentsLineForExport(format);
            argumentsLine = String.Format(argumentsLine, StripQuotes(inputGPXFileName), StripQuotes(outputFileName));
            return Run(argumentsLine);
        }

        /// <summary>
        /// Keeps null as null and deletes every double-quote character, so a"b becomes ab.
        /// </summary>
        private static String StripQuotes(String value)
        {
            if (value == null)
                return null;
            return value.Replace("\"", "");
        }

        /// <summary>
        /// Returns the result of the last Process.Start call, not the converter's exit code, so a
        /// started run that exits with an error still yields true. The same Process object is
        /// reused for the retry.
        /// </summary>
        private static Boolean Run(string argumentsLine)
        {
            bool bRes = false;
            Process p = new Process();

            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            // First run with the code page of the current culture; then, if the code page wasn't
            // right and the child process failed, run again with code page 1252.
            // Without GPSBabel.exe beside the program (as on Linux), the system's gpsbabel on the
            // PATH runs; that program has no -c (code page) option.
            string babel = Application.StartupPath + "\\GPSBabel.exe";
            // This flag picks the executable and also decides whether the -c option is added and
            // whether a retry is allowed.
            bool bundled = File.Exists(babel);
            p.StartInfo.FileName = bundled ? babel : "gpsbabel";
            // сначала запускаем с указанием кодовой страницы текущей культуры
            // потом если кодовая страница не та и дочерний процесс завершился с ошибкой, запускаем
            // заново с указанием кодовой страницы 1252
            for (int attempt = 1; ; ++attempt)
            {
                int codePage;
                if (attempt == 1)
                {
                    codePage = Thread.CurrentThread.CurrentCulture.TextInfo.ANSICodePage;
                }
                else
                {
                    codePage = 1252;
                }
                // Example: with a culture whose ANSI code page is 1251, the bundled converter gets
                // "-c cp1251 " in front of the template; the system converter gets argumentsLine
                // alone.
                p.StartInfo.Arguments = (bundled ? "-c cp" + codePage + " " : "") + argumentsLine;
                
                bRes = p.Start();

                // Polls every 100 ms, which blocks the calling thread until the child exits;
                // ExitCode can be read only after that.
                while (!p.HasExited)
                {
                    Thread.Sleep(100);
                }
                // Stops once 1252 has been tried, on exit code 0, or when the converter is not
                // bundled. A culture whose own code page is 1252 gets one attempt; any other
                // culture gets at most two.
                if (codePage == 1252 || p.ExitCode == 0 || !bundled)
                    break;
            }

            return bRes;
        }
        
        /// <summary>
        /// Returns a format string whose {0} is the GPX input path and {1} the output path; -o
        /// names the target format. Values without a case return null.
        /// </summary>
        private static String GetArgumentsLineForExport(EOutputFormat format)
        {
            switch (format)
            {
                case EOutputFormat.OF_VALNOTIX_MERIDIAN_W:
                    return "-w -i gpx -f \"{0:S}\" -o mapsend -F \"{1:S}\"";

                case EOutputFormat.OF_VALNOTIX_MERIDIAN_R:
                    return "-r -i gpx -f \"{0:S}\" -o mapsend -F \"{1:S}\"";

                case EOutputFormat.OF_VALNOTIX_MERIDIAN_T:
                    return "-t -i gpx -f \"{0:S}\" -o mapsend -F \"{1:S}\"";

                case EOutputFormat.OF_VALNOTIX_EXPLORIST_W:
                    return "-w -i gpx -f \"{0:S}\" -o valnotixx -F \"{1:S}\"";

                case EOutputFormat.OF_VALNOTIX_EXPLORIST_R:
                    return "-r -i gpx -f \"{0:S}\" -o valnotixx -F \"{1:S}\"";

                case EOutputFormat.OF_VALNOTIX_EXPLORIST_T:
                    return "-t -i gpx -f \"{0:S}\" -o valnotixx -F \"{1:S}\"";

                case EOutputFormat.OF_VALNOTIX_ROADMATE_W:
                    return "-w -i gpx -f \"{0:S}\" -o mapsend -F \"{1:S}\"";

                case EOutputFormat.OF_GPX_XML_W_R_T:
                    return "-w -r -t -i gpx -f \"{0:S}\" -o gpx -F \"{1:S}\"";

                case EOutputFormat.OF_GEOCACHING_LOC_W:
                    return "-w -i gpx -f \"{0:S}\" -o geo -F \"{1:S}\"";

                case EOutputFormat.OF_NATIONAL_GEOGRAPHIC_TPO_W_R_T:
                    return "-w -r -t -i gpx -f \"{0:S}\" -o tpo3 -F \"{1:S}\"";
                case EOutputFormat.OF_ASCII_CSV_W:
                    return "-w -i gpx -f \"{0:S}\" -o csv -F \"{1:S}\"";
                case EOutputFormat.OF_VALNOTIX_MERIDIAN_W_R:
                    return "-r -w -i gpx -f \"{0:S}\" -o mapsend -F \"{1:S}\"";
				case EOutputFormat.OF_OZI_EXPLORER_W_R_T:
					return "-w -r -t -i gpx -f \"{0:S}\" -o ozi -F \"{1:S}\"";
            }
            return null;
        }

        /// <summary>
        /// Each template reads with the -i reader for the source format and writes GPX 1.1. Values
        /// without a case, including the speed-trap and geocache-GS kinds, return null.
        /// </summary>
        private static String GetArgumentsLineForImport(EInputFormat format)
        {
            switch (format)
            {
                case EInputFormat.IF_VALNOTIX_MERIDIAN_W_R_T:
                    return "-w -r -t -i mapsend -f \"{0:S}\" -o gpx,gpxver=1.1 -F \"{1:S}\"";
                case EInputFormat.IF_VALNOTIX_EXPLORIST_W_R_T:
                    return "-w -r -t -i valnotixx -f \"{0:S}\" -o gpx,gpxver=1.1 -F \"{1:S}\"";
                case EInputFormat.IF_VALNOTIX_ROADMATE_W:
                    return "-w -i mapsend -f \"{0:S}\" -o gpx,gpxver=1.1 -F \"{1:S}\"";
                case EInputFormat.IF_GARMIN_GDB_W_R_T:
                    return "-w -r -t -i gdb -f \"{0:S}\" -o gpx,gpxver=1.1 -F \"{1:S}\"";
                case EInputFormat.IF_GARMIN_PCX5_W_R_T:
                    return "-w -r -t -i pcx -f \"{0:S}\" -o gpx,gpxver=1.1 -F \"{1:S}\"";
                case EInputFormat.IF_TOMTOM_OV2_W:
                    return "-w -i tomtom -f \"{0:S}\" -o gpx,gpxver=1.1 -F \"{1:S}\"";
                case EInputFormat.IF_GPX_XML_W_R_T:
                    return "-w -r -t -i gpx -f \"{0:S}\" -o gpx,gpxver=1.1 -F \"{1:S}\"";
                case EInputFormat.IF_GEOCACHING_LOC_W:
                    return "-w -i geo -f \"{0:S}\" -o gpx,gpxver=1.1 -F \"{1:S}\"";
                case EInputFormat.IF_NATIONAL_GEOGRAPHIC_TPO_W_R_T:
                    return "-w -r -t -i tpo3 -f \"{0:S}\" -o gpx,gpxver=1.1 -F \"{1:S}\"";
                case EInputFormat.IF_ASCII_CSV_W:
                    return "-w -i unicsv -f \"{0:S}\" -o gpx,gpxver=1.1 -F \"{1:S}\"";
				case EInputFormat.IF_OZI_EXPLORER_W_R_T:
					return "-w -r -t -i ozi -f \"{0:S}\" -o gpx,gpxver=1.1 -F \"{1:S}\"";
            }
            return null;
        }

    }
}
