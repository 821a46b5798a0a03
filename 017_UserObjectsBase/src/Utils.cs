/*
 * Normalizes fields of user objects and maps free-form cache type, waypoint symbol and container
 * names onto fixed canonical spellings. CorrectObjectFields checks the object's runtime type and
 * applies the route, waypoint and geocache rules in that order. It then restores the isModified
 * flag to its earlier value. The lookup methods ignore case and treat unknown input differently:
 * geocache types become "Unknown Cache", waypoint symbols become "Flag Orange" or null, and
 * container names become "Other".
 */
using System;
using GPXParser;

namespace UserObjectsBase
{
    public class Utils
    {
        /// <summary>
        /// Canonical container size names. Index 5, "Other", is the result for empty or
        /// unrecognised container text.
        /// </summary>
        private static string[] englishContSizes = { "Micro", "Small", "Regular", "Large", "Virtual", "Other" };

        /// <summary>
        /// The handler is optional. When it is null, unknown waypoint symbols are replaced with the
        /// default symbol; when it is given, they are left null so that the handler can set them.
        /// </summary>
        internal static void CorrectObjectFields(UserObject userObject, UserObjectsManager.CorrectWaypointIconNameHandler OnCorrectWaypointIconName)
        {
            // Saved first and restored at the end, so the object's modified flag after this method
            // equals its value before, whatever the setters below do to it.
            bool ismodified = userObject.isModified;

            // Each as-cast is tested on its own, so an object matching more than one of these
            // types receives every matching correction, in this order.
            Route route = userObject as Route;
            if (route != null)
            {
                foreach (RoutePoint routePoint in route.RoutePoints)
                {
                    // Only route points that reference a geocache and have no time are changed;
                    // they receive the fixed DateTime built below. Points with a time or without a
                    // geocache are left alone.
                    if (routePoint.timeStamp == DateTime.MinValue &&
                        routePoint.Geocache != null)
                    {
                        routePoint.timeStamp = new DateTime(2000, 1, 1);
                    }
                }
            }

            Waypoint waypoint = userObject as Waypoint;
            if (waypoint != null)
            {
                // Any unrecognised symbol becomes "Flag Orange" here unless a correction handler was supplied.
                waypoint.SymbolName = GetWaypointType(waypoint.SymbolName, OnCorrectWaypointIconName == null);
                // The test sees the symbol after normalization, so an input of "crossed square" in
                // any letter case also qualifies, and IsChildWaypoint decides the rest.
                if (waypoint.SymbolName == "Crossed Square" && waypoint.IsChildWaypoint())
                {
                    // For child waypoints Compass puts their (primary)parent name into "type" field.
                    // We need only child waypoint name from this string.
                    int index = waypoint.WaypointType.LastIndexOf('|');
                    // LastIndexOf returns -1 when there is no '|', and a '|' at index 0 leaves
                    // nothing before it, so both cases skip extraction. For example,
                    // "Parent|Parking Area" yields "Parking Area".
                    if (index > 0)
                    {
                        waypoint.SymbolName = waypoint.WaypointType.Substring(index + 1);
                        // makeDefault is true here whatever the handler is, so an unknown child
                        // name becomes "Flag Orange" rather than null.
                        waypoint.SymbolName = GetWaypointType(waypoint.SymbolName, true);
                    }
                    // Reached when there was no usable '|' or when the extracted name was itself
                    // "Crossed Square"; either way the child waypoint ends up as "Reference
                    // Point".
                    if (waypoint.SymbolName == "Crossed Square")
                    {
                        waypoint.SymbolName = "Reference Point";
                    }
                }

                // SymbolName is null here only for an unrecognised symbol when a handler was
                // supplied (or if the setter alters it); the handler is then the fallback.
                if (waypoint.SymbolName == null)
                {
                    if (OnCorrectWaypointIconName != null)
                    {
                        OnCorrectWaypointIconName.Invoke(waypoint);
                    }
                }
            }

            Geocache geocache = userObject as Geocache;
            if (geocache != null)
            {
                // Unknown or null type text comes back as "Unknown Cache".
                geocache.GeocacheType = GetGeocacheType(geocache.GeocacheType);
                // Replaces the container text with one of the English size names, or "Other" when
                // none matches.
                geocache.ContainerText = CorrectContainerName(geocache);
            }

            // Must stay after every assignment above; moved any earlier, an assignment's effect on
            // the flag, if any, would remain.
            userObject.isModified = ismodified;
        }

        /// <summary>
        /// Overload without a handler, so unknown waypoint symbols always become "Flag Orange".
        /// </summary>
        internal static void CorrectObjectFields(UserObject userObject)
        {
            CorrectObjectFields(userObject, null);
        }

        /// <summary>
        /// Lowercases the input and matches several aliases per type, returning one canonical
        /// spelling. For example, "Mystery/Puzzle Cache" and "puzzle cache" both return "Unknown
        /// Cache", and "MultiCache" returns "Multi-cache". A null input makes ToLower throw inside
        /// the try, the catch absorbs it, and the method also ends at "Unknown Cache".
        /// </summary>
        public static string GetGeocacheType(string type)
        {
            try
            {
                switch (type.ToLower())
                {
                    // Three spellings, including the abbreviated one, all map to the single event
                    // name "Cache In Trash Out Event".
                    case "cito event cache":
                    case "cache in trash out event cache":
                    case "cache in trash out event":
                        return "Cache In Trash Out Event";
                    case "earthcache":
                        return "Earthcache";
                    case "event cache":
                    case "geocaching event (event cache)":
                        return "Event Cache";
                    case "letterbox hybrid":
                    case "letterbox hybridcache":
                    case "letterbox (hybrid)":
                        return "Letterbox Hybrid";
                    case "mega-event cache":
                        return "Mega-Event Cache";
                    // All four multi-cache aliases, including the forms with a bracketed
                    // description, return "Multi-cache" with a lowercase c.
                    case "multi-cache":
                    case "multicache":
                    case "multi-stage cache (multicache)":
                    case "multi-cache (offset cache)":
                        return "Multi-cache";
                    case "project ape cache":
                        return "Project APE Cache";
                    case "traditional cache":
                        return "Traditional Cache";
                    // The plain name and three puzzle-style aliases share this result, which is
                    // also the fallback below, so a recognised puzzle type and an unrecognised one
                    // look the same to callers.
                    case "unknown cache":
                    case "mystery":
                    case "mystery/puzzle cache":
                    case "puzzle cache":
                        return "Unknown Cache";
                    case "virtual cache":
                        return "Virtual Cache";
                    case "webcam cache":
                        return "Webcam Cache";
                    case "locationless cache":
                    case "locationless (reverse) cache":
                        return "Locationless (Reverse) Cache";
                    case "gps adventures maze exhibit":
                    case "gps adventures exhibit":
                        return "GPS Adventures Exhibit";
                }
            }
            catch { }
            
            // Reached by any string that matches no case, so every unrecognised type is reported
            // the same way as an unknown cache.
            return "Unknown Cache";
        }

        

        /// <summary>
        /// Maps a symbol name to its canonical capitalization by exact match that ignores case; for
        /// example, "PARKING AREA" returns "Parking Area". When nothing matches, or when a null
        /// type makes ToLower throw into the empty catch, makeDefault decides between "Flag Orange"
        /// and null. That null result is what lets CorrectObjectFields pass the waypoint to its
        /// correction handler.
        /// </summary>
        public static string GetWaypointType(string type, bool makeDefault)
        {
            try
            {
                // Only whole names match after lowercasing. Extra spaces or other punctuation miss
                // unless a separate case lists that spelling.
                switch (type.ToLower())
                {
                    case "aerial":
                        return "Aerial";
                    case "airport":
                        return "Airport";
                    case "amusement park":
                        return "Amusement Park";
                    case "animal tracks":
                        return "Animal Tracks";
                    case "arrow 1":
                        return "Arrow 1";
                    case "arrow 2":
                        return "Arrow 2";
                    case "atm":
                        return "ATM";
                    // "atm", "atm_eu" and "atm_int" are separate symbols, each kept with its own
                    // uppercase form.
                    case "atm_eu":
                        return "ATM_EU";
                    case "atm_int":
                        return "ATM_INT";
                    case "auto repair":
                        return "Auto Repair";
                    case "award dinosaur 1":
                        return "Award Dinosaur 1";
                    case "award dinosaur 2":
                        return "Award Dinosaur 2";
                    case "award dinosaur 3":
                        return "Award Dinosaur 3";
                    case "award flower":
                        return "Award Flower";
                    case "award insect 1":
                        return "Award Insect 1";
                    case "award insect 2":
                        return "Award Insect 2";
                    case "award insect 3":
                        return "Award Insect 3";
                    case "award nature":
                        return "Award Nature";
                    case "award tree":
                        return "Award Tree";
                    case "bank":
                        return "Bank";
                    case "beach":
                        return "Beach";
                    case "bear sighting":
                        return "Bear Sighting";
                    case "binoculars":
                        return "Binoculars";
                    case "boating":
                        return "Boating";
                    case "bog":
                        return "Bog";
                    case "border crossing":
                        return "Border Crossing";
                    case "box":
                        return "Box";
                    case "box 2":
                        return "Box 2";
                    case "box 3":
                        return "Box 3";
                    case "box 4":
                        return "Box 4";
                    case "bridge":
                        return "Bridge";
                    case "business facility":
                        return "Business Facility";
                    case "business services":
                        return "Business Services";
                    case "camp fire":
                        return "Camp Fire";
                    case "campground":
                        return "Campground";
                    case "camping":
                        return "Camping";
                    case "car":
                        return "Car";
                    case "car wash":
                        return "Car Wash";
                    case "casino":
                        return "Casino";
                    case "cave":
                        return "Cave";
                    case "cinema":
                        return "Cinema";
                    case "city":
                        return "City";
                    case "civic center":
                        return "Civic Center";
                    case "cliff":
                        return "Cliff";
                    case "coffee":
                        return "Coffee";
                    case "court":
                        return "Court";
                    case "crater":
                        return "Crater";
                    // This exact result is what CorrectObjectFields tests for child waypoints; the
                    // numbered variants such as "Crossed Square 2" do not trigger that handling.
                    case "crossed square":
                        return "Crossed Square";
                    case "crossed square 2":
                        return "Crossed Square 2";
                    case "crossed square 3":
                        return "Crossed Square 3";
                    case "crossed square 4":
                        return "Crossed Square 4";
                    case "crossed square 5":
                        return "Crossed Square 5";
                    case "cultural places":
                        return "Cultural Places";
                    case "currents":
                        return "Currents";
                    case "danger":
                        return "Danger";
                    case "default poi":
                        return "Default POI";
                    case "dept store, clothing":
                        return "Dept Store, Clothing";
                    case "dinosaur 1":
                        return "Dinosaur 1";
                    case "dinosaur 2":
                        return "Dinosaur 2";
                    case "dinosaur 3":
                        return "Dinosaur 3";
                    case "duck blind":
                        return "Duck Blind";
                    case "dumpster":
                        return "Dumpster";
                    case "education":
                        return "Education";
                    case "emergency":
                        return "Emergency";
                    case "entertainment":
                        return "Entertainment";
                    case "exhibitions":
                        return "Exhibitions";
                    case "exit poi":
                        return "Exit POI";
                    case "falls":
                        return "Falls";
                    case "fee access":
                        return "Fee Access";
                    case "ferry terminal":
                        return "Ferry Terminal";
                    case "final location":
                        return "Final Location";
                    case "fire":
                        return "Fire";
                    case "fire department":
                        return "Fire Department";
                    case "first aid":
                        return "First Aid";
                    case "fishing":
                        return "Fishing";
                    case "fixed nav aid":
                        return "Fixed Nav Aid";
                    case "flag black":
                        return "Flag Black";
                    case "flag black and white checked":
                        return "Flag Black and White Checked";
                    case "flag blue":
                        return "Flag Blue";
                    case "flag brown":
                        return "Flag Brown";
                    case "flag gray":
                        return "Flag Gray";
                    case "flag green":
                        return "Flag Green";
                    // The default symbol returned when makeDefault is true is also listed here, so
                    // normalizing a default result again leaves it unchanged.
                    case "flag orange":
                        return "Flag Orange";
                    case "flag pink":
                        return "Flag Pink";
                    case "flag purple":
                        return "Flag Purple";
                    case "flag red":
                        return "Flag Red";
                    case "flag white":
                        return "Flag White";
                    case "flag yellow":
                        return "Flag Yellow";
                    case "float buoy":
                        return "Float Buoy";
                    case "flower 1":
                        return "Flower 1";
                    case "flower 2":
                        return "Flower 2";
                    case "flower 3":
                        return "Flower 3";
                    case "forest woods":
                        return "Forest Woods";
                    case "fuel":
                        return "Fuel";
                    case "gallery":
                        return "Gallery";
                    case "geyser":
                        return "Geyser";
                    case "glacier":
                        return "Glacier";
                    case "golf":
                        return "Golf";
                    case "grocery":
                        return "Grocery";
                    case "handicap":
                        return "Handicap";
                    case "health services":
                        return "Health Services";
                    case "historic monument":
                        return "Historic Monument";
                    case "home":
                        return "Home";
                    case "home improvement":
                        return "Home Improvement";
                    case "hospital":
                        return "Hospital";
                    case "hotel":
                        return "Hotel";
                    case "house":
                        return "House";
                    case "house 2":
                        return "House 2";
                    case "hunting blind":
                        return "Hunting Blind";
                    // Both the slash spelling and the space spelling lead to the same
                    // "Hunting/Fishing" result.
                    case "hunting/fishing":
                        return "Hunting/Fishing";
                    case "hunting fishing":
                        return "Hunting/Fishing";
                    case "hunting platform":
                        return "Hunting Platform";
                    case "insect 1":
                        return "Insect 1";
                    case "insect 2":
                        return "Insect 2";
                    case "insect 3":
                        return "Insect 3";
                    case "kayak":
                        return "Kayak";
                    case "landmark":
                        return "Landmark";
                    case "large city":
                        return "Large City";
                    case "library":
                        return "Library";
                    case "lighthouse":
                        return "Lighthouse";
                    case "lookout":
                        return "Lookout";
                    case "major city":
                        return "Major City";
                    case "marina":
                        return "Marina";
                    case "medium city":
                        return "Medium City";
                    case "moon":
                        return "Moon";
                    case "museum":
                        return "Museum";
                    case "nightlife":
                        return "Nightlife";
                    case "obstruction":
                        return "Obstruction";
                    case "ocean currents":
                        return "Ocean Currents";
                    case "office":
                        return "Office";
                    case "oil field":
                        return "Oil Field";
                    case "other services":
                        return "Other Services";
                    case "park and ride":
                        return "Park and Ride";
                    case "park recreation":
                        return "Park Recreation";
                    case "parking":
                        return "Parking";
                    case "parking area":
                        return "Parking Area";
                    case "pharmacy":
                        return "Pharmacy";
                    case "picnic table":
                        return "Picnic Table";
                    case "plus":
                        return "Plus";
                    case "policy":
                        return "Policy";
                    case "potable water":
                        return "Potable water";
                    case "public buildings":
                        return "Public Buildings";
                    case "question":
                        return "Question";
                    case "question to answer":
                        return "Question to Answer";
                    case "race track":
                        return "Race Track";
                    case "ranger":
                        return "Ranger";
                    // CorrectObjectFields assigns this name to child waypoints, and because it is
                    // listed here, normalizing such a waypoint again keeps it.
                    case "reference point":
                        return "Reference Point";
                    case "refuse station":
                        return "Refuse Station";
                    case "religion":
                        return "Religion";
                    case "rental car":
                        return "Rental Car";
                    case "resort":
                        return "Resort";
                    case "resort-island":
                        return "Resort-Island";
                    case "resort (ski)":
                        return "Resort (Ski)";
                    case "rest area":
                        return "Rest Area";
                    case "rest room":
                        return "Rest Room";
                    case "restaurant":
                        return "Restaurant";
                    case "road access":
                        return "Road Access";
                    case "rock fall":
                        return "Rock Fall";
                    case "rocks-marine":
                        return "Rocks-Marine";
                    case "ruins":
                        return "Ruins";
                    case "rv service":
                        return "RV Service";
                    case "salon":
                        return "Salon";
                    case "school":
                        return "School";
                    case "shelter":
                        return "Shelter";
                    case "shooting":
                        return "Shooting";
                    case "shopping":
                        return "Shopping";
                    case "shower":
                        return "Shower";
                    case "sight seeing":
                        return "Sight Seeing";
                    case "small city":
                        return "Small City";
                    case "snowflake":
                        return "Snowflake";
                    case "social services":
                        return "Social Services";
                    case "souding-marine":
                        return "Souding-Marine";
                    case "speed traps":
                        return "Speed Traps";
                    case "sport - basketball":
                        return "Sport - Basketball";
                    case "sport - football":
                        return "Sport - Football";
                    case "sport - soccer":
                        return "Sport - Soccer";
                    case "sports arena":
                        return "Sports Arena";
                    case "sports recreation":
                        return "Sports Recreation";
                    case "spring":
                        return "Spring";
                    case "stages of a multicache":
                        return "Stages of a Multicache";
                    case "star":
                        return "Star";
                    case "steep ascent descent":
                        return "Steep Ascent Descent";
                    case "storage":
                        return "Storage";
                    case "summit":
                        return "Summit";
                    case "sun":
                        return "Sun";
                    case "swimming":
                        return "Swimming";
                    case "target":
                        return "Target";
                    case "thumb tack":
                        return "Thumb Tack";
                    case "tourist info":
                        return "Tourist Info";
                    case "trail crossing":
                        return "Trail Crossing";
                    // "trail head", "trailhead" and "trail_head" are separate cases with separate
                    // results: "Trail Head", "Trailhead" and "Trail_Head". Normalization keeps the
                    // input's spacing style and does not merge them.
                    case "trail head":
                        return "Trail Head";
                    case "trail head (biking)":
                        return "Trail Head (Biking)";
                    case "trail head (equestrian)":
                        return "Trail Head (Equestrian)";
                    case "trail head (motorcycling)":
                        return "Trail Head (Motorcycling)";
                    case "trailhead":
                        return "Trailhead";
                    case "train station":
                        return "Train Station";
                    case "transportation":
                        return "Transportation";
                    case "tree":
                        return "Tree";
                    case "truck service":
                        return "Truck Service";
                    case "veterinarian":
                        return "Veterinarian";
                    case "well":
                        return "Well";
                    case "winery":
                        return "Winery";
                    case "wrench":
                        return "Wrench";
                    // From here on, the names use underscores, such as "blood_trail" becoming
                    // "Blood_Trail"; each keeps its underscores and capitalizes every word.
                    case "antelope":
                        return "Antelope";
                    case "bear":
                        return "Bear";
                    case "bedding":
                        return "Bedding";
                    case "blind":
                        return "Blind";
                    case "blood_trail":
                        return "Blood_Trail";
                    case "boar":
                        return "Boar";
                    case "campsite":
                        return "Campsite";
                    case "campsite_hike":
                        return "Campsite_Hike";
                    case "caution":
                        return "Caution";
                    case "caution_hike":
                        return "Caution_Hike";
                    case "custom_marker":
                        return "Custom_Marker";
                    case "custom_marker_hike":
                        return "Custom_Marker_Hike";
                    case "deer":
                        return "Deer";
                    case "dropping_hike":
                        return "Dropping_Hike";
                    case "droppings":
                        return "Droppings";
                    case "elk":
                        return "Elk";
                    case "fishing_spot":
                        return "Fishing_Spot";
                    case "fishing_spot_hike":
                        return "Fishing_Spot_Hike";
                    case "food":
                        return "Food";
                    case "game":
                        return "Game";
                    case "game_hike":
                        return "Game_Hike";
                    case "game_trail":
                        return "Game_Trail";
                    case "game_trail_hike":
                        return "Game_Trail_Hike";
                    case "hit":
                        return "Hit";
                    case "moose":
                        return "Moose";
                    case "parking_hike":
                        return "Parking_Hike";
                    case "parking_hunt":
                        return "Parking_Hunt";
                    case "plant":
                        return "Plant";
                    case "predator_sighting":
                        return "Predator_Sighting";
                    case "prints":
                        return "Prints";
                    case "rub":
                        return "Rub";
                    case "scrape":
                        return "Scrape";
                    case "shed":
                        return "Shed";
                    case "sheep":
                        return "Sheep";
                    case "shot":
                        return "Shot";
                    case "small_game":
                        return "Small_Game";
                    case "stand":
                        return "Stand";
                    case "summit_hike":
                        return "Summit_Hike";
                    case "summit_hunt":
                        return "Summit_Hunt";
                    case "trail_cam":
                        return "Trail_Cam";
                    case "trail_head":
                        return "Trail_Head";
                    case "trail_head_hunt":
                        return "Trail_Head_Hunt";
                    case "turkey":
                        return "Turkey";
                    case "unknown_sighting":
                        return "Unknown_Sighting";
                    case "unknown_sighting_hike":
                        return "Unknown_Sighting_Hike";
                    case "upland_fowl":
                        return "Upland_Fowl";
                    case "viewpoint":
                        return "Viewpoint";
                    case "viewpoint_hike":
                        return "Viewpoint_Hike";
                    case "water":
                        return "Water";
                    case "water_fowl":
                        return "Water_Fowl";
                    case "water_hike":
                        return "Water_Hike";
                    // Unmatched names leave the switch and reach the makeDefault choice below.
                    default:
                        break;
                }
            }
            catch { }

            // makeDefault alone decides between a usable default symbol and null, so a caller
            // passing false must be ready for null.
            if (makeDefault)
            {
                return "Flag Orange";
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Compares the container text with the size names without regard to case and returns the
        /// canonical form; for example, "small" gives "Small". Empty text, or a name not in the
        /// list such as "Medium", gives "Other".
        /// </summary>
        public static string CorrectContainerName(Geocache geoCache)
        {
            // Empty text is handled before the loop and gets the same "Other" that the loop's
            // fallthrough would give.
            if (geoCache.ContainerText == "")
            {
                return englishContSizes[5];
            }
            // Scans all six names. Since no two names differ only in case, at most one can match,
            // so the scan order does not change the result.
            for (int i = 0; i < englishContSizes.Length; i++)
            {
                if (geoCache.ContainerText.ToLower() == englishContSizes[i].ToLower())
                {
                    return englishContSizes[i];
                }
            }
            return englishContSizes[5];
        }

        /// <summary>
        /// Returns the same array instance that CorrectContainerName reads, not a copy, with
        /// "Other" at index 5.
        /// </summary>
        public static string[] EnglishContSizes
        {
            get
            {
                return englishContSizes;
            }
        }
    }
}
