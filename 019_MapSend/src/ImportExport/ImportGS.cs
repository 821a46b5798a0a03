using System;
using System.Globalization;
using System.IO;
using UserObjectsBase;

namespace ImportExportGS
{
    /// <summary>
    /// Reads a unit's geocache file (.gs): one text sentence per line, $PMGNGEO for a geocache and
    /// $PMGNWPL for a plain waypoint, each ending in a *checksum.
    /// </summary>
    public class ImportGS
    {
        /// <summary>
        /// $PMGNGEO,lat,N|S,lon,E|W,altitude,M|F,code,name,placed by,hint,cache type,placed
        /// (DDMMYYY, years since 1900),last found,difficulty,terrain.
        /// $PMGNWPL,lat,N|S,lon,E|W,altitude,M|F,name,comment,icon.
        /// Coordinates are ddmm.mmm. Other sentences and lines that can't be read are skipped; an
        /// equal object already in the collection is left as is. Throws if the file is missing.
        /// </summary>
        static public void Import(string fileName, UserObjectsManager userObjectsManager)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException(fileName);
            }

            foreach (string fileLine in File.ReadAllLines(fileName))
            {
                string line = fileLine.Trim();
                int checksum = line.LastIndexOf('*');
                if (checksum != -1)
                {
                    line = line.Substring(0, checksum);
                }
                string[] fields = line.Split(',');

                try
                {
                    if (fields[0] == "$PMGNGEO" && fields.Length > 7)
                    {
                        Geocache geoCache = new Geocache();
                        geoCache.Latitude = ReadCoordinate(fields[1], fields[2], "S");
                        geoCache.Longitude = ReadCoordinate(fields[3], fields[4], "W");
                        geoCache.Elevation = ReadAltitude(fields[5], fields[6]);
                        geoCache.WaypointName = fields[7];
                        // The code doubles as the cache ID, as in LOC files.
                        geoCache.CacheID = fields[7];
                        geoCache.Name = Field(fields, 8);
                        geoCache.PlacedBy = Field(fields, 9);
                        geoCache.Hint = Field(fields, 10);
                        geoCache.GeocacheType = Field(fields, 11);
                        string placed = Field(fields, 12);
                        if (placed.Length == 7)
                        {
                            geoCache.time = new DateTime(1900 + int.Parse(placed.Substring(4, 3)),
                                                         int.Parse(placed.Substring(2, 2)),
                                                         int.Parse(placed.Substring(0, 2)));
                        }
                        if (Field(fields, 14) != "")
                        {
                            geoCache.Difficulty = double.Parse(fields[14], CultureInfo.InvariantCulture);
                        }
                        if (Field(fields, 15) != "")
                        {
                            geoCache.Terrain = double.Parse(fields[15], CultureInfo.InvariantCulture);
                        }
                        userObjectsManager.AddUserObject(geoCache, OperationsForEqualObjects.Skip);
                    }
                    else if (fields[0] == "$PMGNWPL" && fields.Length > 7)
                    {
                        Waypoint wpt = new Waypoint();
                        wpt.Latitude = ReadCoordinate(fields[1], fields[2], "S");
                        wpt.Longitude = ReadCoordinate(fields[3], fields[4], "W");
                        wpt.Elevation = ReadAltitude(fields[5], fields[6]);
                        wpt.Name = fields[7];
                        wpt.Comment = Field(fields, 8);
                        wpt.SymbolName = Field(fields, 9);
                        userObjectsManager.AddUserObject(wpt, OperationsForEqualObjects.Skip);
                    }
                }
                catch (FormatException)
                {
                    // Skip to next line
                }
                catch (ArgumentException)
                {
                    // Skip to next line (a date out of range)
                }
            }
        }

        static string Field(string[] fields, int index)
        {
            return index < fields.Length ? fields[index] : "";
        }

        /// <summary>
        /// ddmm.mmm (dddmm.mmm) to degrees, negative in the given hemisphere.
        /// </summary>
        static double ReadCoordinate(string value, string hemisphere, string negativeHemisphere)
        {
            double ddmm = double.Parse(value, CultureInfo.InvariantCulture);
            double degrees = Math.Floor(ddmm / 100);
            degrees += (ddmm - degrees * 100) / 60;
            return hemisphere == negativeHemisphere ? -degrees : degrees;
        }

        /// <summary>
        /// The altitude in metres; F marks feet.
        /// </summary>
        static double ReadAltitude(string value, string unit)
        {
            if (value == "")
            {
                return 0;
            }
            double altitude = double.Parse(value, CultureInfo.InvariantCulture);
            return unit == "F" ? altitude * 0.3048 : altitude;
        }
    }
}
