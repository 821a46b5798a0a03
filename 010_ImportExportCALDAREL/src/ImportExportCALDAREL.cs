/*
 * Keeps a fixed table that pairs icon names beginning with "gb" with local category names, and
 * picks a category name not yet taken in a UDS exchange context. The only instance is created
 * privately during type initialization, and its constructor fills the static table that both icon
 * lookups scan. GetCategoryName adds a growing number to a base name and asks GetCategoryByName,
 * which walks the context's categories, until no category matches. Each icon lookup returns the
 * first matching pair and falls back to a fixed default name.
 */
using System;
using System.Collections.Generic;

using mgnUds;

namespace ImportExportCALDAREL
{
    /// <summary>    
    ///     This is the singleton instance for the application.
    /// </summary>
    public class ImportExportCALDAREL
    {
        /// <summary>
        /// Pairs in insertion order. One original name can map to several local names and one local
        /// name to several originals, so each lookup returns the earliest pair that matches, and
        /// the order of the Add calls decides the result.
        /// </summary>
        private static List<IconNameConformity> conformityTable;

        /// <summary>
        /// Signature for a callback that takes a category name and returns a string.
        /// </summary>
        public delegate string SelectionCategoryName(string categoryName);

        /// <summary>
        /// Runs once, through the static field initializer below, and assigns the static table, so
        /// the table exists before any static method body can run.
        /// </summary>
        private ImportExportCALDAREL()
        {
            conformityTable = new List<IconNameConformity>();

            conformityTable.Add(new IconNameConformity("gbairport", "Airport"));
            conformityTable.Add(new IconNameConformity("gbamusement_park", "Amusement Park"));

            // Three local names share gbatm, so each of them maps back to gbatm, while gbatm maps
            // forward only to "ATM US", the first of the three.
            conformityTable.Add(new IconNameConformity("gbatm", "ATM US"));
            conformityTable.Add(new IconNameConformity("gbatm", "ATM Euro"));
            conformityTable.Add(new IconNameConformity("gbatm", "International ATM"));

            conformityTable.Add(new IconNameConformity("gbbank", "Bank"));
            conformityTable.Add(new IconNameConformity("gbborder_crossing", "Border Crossing"));
            conformityTable.Add(new IconNameConformity("gbbus_station", "Transportation"));
            conformityTable.Add(new IconNameConformity("gbbusiness_facility", "Business Facility"));

            conformityTable.Add(new IconNameConformity("gbcamping", "Campground"));
            conformityTable.Add(new IconNameConformity("gbcamping", "Campfire"));

            // Both entries use the local name "Automotive Services", so a reverse lookup of that
            // name yields gbvehicle_repair because it comes first.
            conformityTable.Add(new IconNameConformity("gbvehicle_repair", "Automotive Services"));
            conformityTable.Add(new IconNameConformity("gbcar_dealer", "Automotive Services"));

            conformityTable.Add(new IconNameConformity("gbcasino", "Casino"));
            conformityTable.Add(new IconNameConformity("gbcinema", "Cinema"));
            conformityTable.Add(new IconNameConformity("gbcity_center2", "City"));
            conformityTable.Add(new IconNameConformity("gbcity_hall", "Public Buildings"));
            conformityTable.Add(new IconNameConformity("gbshopping_center", "Shopping"));
            conformityTable.Add(new IconNameConformity("gbclothing", "Dept Store"));
            conformityTable.Add(new IconNameConformity("gbcommunity_center", "Civic Center"));
            
            conformityTable.Add(new IconNameConformity("gbrailway_station", "Train Station"));
            conformityTable.Add(new IconNameConformity("gbcommuter_rail", "Train Station"));
            conformityTable.Add(new IconNameConformity("gbdefault", "Default"));
            conformityTable.Add(new IconNameConformity("gbemergency", "Emergency Services"));
            conformityTable.Add(new IconNameConformity("gbentertainment", "Entertainment"));
            conformityTable.Add(new IconNameConformity("gbferry_station", "Ferry"));

            // The spelling with the slash and the one without both map back to gbgas_station, and
            // the forward lookup gives the slash form.
            conformityTable.Add(new IconNameConformity("gbgas_station", "Gasoline/Petrol"));
            conformityTable.Add(new IconNameConformity("gbgas_station", "Gasoline Petrol"));

            conformityTable.Add(new IconNameConformity("gbgolf_course", "Golf"));
            conformityTable.Add(new IconNameConformity("gbgrocery_store", "Grocery and Convenience Store"));
            conformityTable.Add(new IconNameConformity("gbhair", "Salon"));

            conformityTable.Add(new IconNameConformity("gbhealth", "Health Services"));
            conformityTable.Add(new IconNameConformity("gbhealth", "First Aid"));
            
            conformityTable.Add(new IconNameConformity("gbhistorical_monument", "Historic Monument"));

            conformityTable.Add(new IconNameConformity("gbhome", "House 1"));
            conformityTable.Add(new IconNameConformity("gbhome", "House 2"));
            conformityTable.Add(new IconNameConformity("gbhome", "Home Improvement"));

            conformityTable.Add(new IconNameConformity("gbhospital", "Hospital"));
            conformityTable.Add(new IconNameConformity("gbhotel", "Hotel"));
            conformityTable.Add(new IconNameConformity("gblibrary", "Library"));
            conformityTable.Add(new IconNameConformity("gbmarina", "Marina"));
            conformityTable.Add(new IconNameConformity("gbmisc", "Other Services"));
            conformityTable.Add(new IconNameConformity("gbmuseum", "Museum"));
            conformityTable.Add(new IconNameConformity("gbnightlife", "Night Life"));

            // "Parking" is also listed under gbparking_garage further down, but this entry comes
            // first, so "Parking" maps back to gbopen_parking.
            conformityTable.Add(new IconNameConformity("gbopen_parking", "Parking"));
            
            conformityTable.Add(new IconNameConformity("gbpark_ride", "Park Ride"));
            conformityTable.Add(new IconNameConformity("gbparking_garage", "Parking"));
            conformityTable.Add(new IconNameConformity("gbparks", "Park/Recreation"));
            conformityTable.Add(new IconNameConformity("gbparks", "Park Recreation"));
            conformityTable.Add(new IconNameConformity("gbpolice_station", "Police Department"));

            // These two local names already appear under gbparks above, so they map back to
            // gbparks and never to gbrecreation, while gbrecreation still maps forward to
            // "Park/Recreation".
            conformityTable.Add(new IconNameConformity("gbrecreation", "Park/Recreation"));
            conformityTable.Add(new IconNameConformity("gbrecreation", "Park Recreation"));
            
            conformityTable.Add(new IconNameConformity("gbrentacar", "Rental Car"));
            conformityTable.Add(new IconNameConformity("gbrest_area", "Rest Area"));

            conformityTable.Add(new IconNameConformity("gbrestaurant", "Restaurant"));
            conformityTable.Add(new IconNameConformity("gbrestaurant", "Coffee"));

            conformityTable.Add(new IconNameConformity("gbschool", "Education"));
            conformityTable.Add(new IconNameConformity("gbski_resort", "Ski Resort"));
            conformityTable.Add(new IconNameConformity("gbspeedtrap", "Speed Trap"));
            conformityTable.Add(new IconNameConformity("gbsport_arena", "Exhibition Places"));
            conformityTable.Add(new IconNameConformity("gbsports_centre", "Sports Complex"));
            conformityTable.Add(new IconNameConformity("gbtheater", "Entertainment"));
            conformityTable.Add(new IconNameConformity("gbtourist_attraction", "Tourist Attraction"));
            conformityTable.Add(new IconNameConformity("gbtourist_office", "Information"));
            conformityTable.Add(new IconNameConformity("gbuniversity", "Education"));
            conformityTable.Add(new IconNameConformity("gbwinery", "Winery"));

            conformityTable.Add(new IconNameConformity("gbworship", "Religion/Spirituality"));
            conformityTable.Add(new IconNameConformity("gbworship", "Religion Spirituality"));
        }

        /// <summary>
        /// One row of the table, an original icon name and its local name, both kept as public
        /// fields.
        /// </summary>
        private class IconNameConformity
        {
            public string originalIconName;
            public string localIconName;

            public IconNameConformity(string originalIconName, string localIconName)
            {
                this.originalIconName = originalIconName;
                this.localIconName = localIconName;
            }
        }

        /// <summary>
        /// Its initializer runs the private constructor during type initialization, so every static
        /// member sees a filled table.
        /// </summary>
        private static readonly ImportExportCALDAREL importExportCALDAREL = new ImportExportCALDAREL();

        /// <summary>
        /// Always adds a suffix, even when the bare startName is free. Example: with categories
        /// "imported_1" and "Imported_2" already present, startName "Imported" tries "Imported_1"
        /// and "Imported_2", both matching without regard to case, and returns "Imported_3".
        /// </summary>
        public static string GetCategoryName(string startName, mgnCUdsGpxExchange UDSContext)
        {
            int n = 1;
            string categoryName = null;

            // The loop ends only when no category in the context has the candidate name, so the
            // result never matches an existing category at the time of the call.
            categoryName = startName + "_" + n;
            while (GetCategoryByName(categoryName, UDSContext) != null)
            {
                n = n + 1;
                categoryName = startName + "_" + n;
            }

            return categoryName;
        }

        /// <summary>
        ///     Return category if find, null else..
        /// </summary>
        /// <param name="categoryName">The name of the category.</param>
        /// <param name="UDSContext">The context from which the category must be get.</param>
        private static mgnCUdsCategory GetCategoryByName(string categoryName, mgnCUdsGpxExchange UDSContext)
        {
            mgnCUdsCategoryList catl = null;
            mgnCUdsCategory cat = null;

            // The list is rewound before the walk, and the first category whose name matches is
            // returned.
            catl = UDSContext.Category();
            catl.Reset();
            while (catl.MoveNext())
            {
                cat = catl.Get();
                // Comparison ignores case through ToLower, which uses the current culture. A
                // category with a null name is skipped.
                if (!cat.Name.IsNull() && ((string)cat.Name).ToLower() == categoryName.ToLower())
                    return cat;
            }
            return null;
        }

        /// <summary>
        /// Case-insensitive forward lookup through ToUpper on both sides; the input must not be
        /// null, since ToUpper is called on it. Example: "GBHOME" matches the first gbhome pair and
        /// yields "House 1".
        /// </summary>
        private static String GetLocalIconName(String originalIconName)
        {
            int iConform = 0;
            while (iConform < conformityTable.Count)
            {
                if (conformityTable[iConform].originalIconName.ToUpper() == originalIconName.ToUpper())
                {
                    return conformityTable[iConform].localIconName;
                }
                else
                {
                    iConform = iConform + 1;
                }
            }
            // Any name missing from the table falls back to the local "Default" name.
            return "Default";
        }

        /// <summary>
        /// Reverse of GetLocalIconName over the same table, with the same first-match rule and the
        /// same ToUpper comparison, so "parking" yields gbopen_parking.
        /// </summary>
        private static String GetOriginalIconName(String localIconName)
        {
            int iConform = 0;
            while (iConform < conformityTable.Count)
            {
                if (conformityTable[iConform].localIconName.ToUpper() == localIconName.ToUpper())
                {
                    return conformityTable[iConform].originalIconName;
                }
                else
                {
                    iConform = iConform + 1;
                }
            }
            // Unknown local names fall back to "gbdefault", the original name that the table pairs
            // with "Default".
            return "gbdefault";
        }
    }

    /// <summary>
    /// Beep is 0 and the following members count up by one, so Count is 3, equal to the number of
    /// tones listed before it.
    /// </summary>
    public enum Tone
    {
        Beep = 0,
        Bell,
        Chime,
        Count
    };
}
