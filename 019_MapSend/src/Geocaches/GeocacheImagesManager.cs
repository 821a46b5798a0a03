/*
 * Loads and resizes the images used to display geocache properties: attribute icons, availability,
 * travel bugs, container size, difficulty and terrain stars, and found status. One shared
 * instance, built through a private constructor, reads these files from folders under the
 * application's startup directory and scales each one to a fixed size. Later lookups return the
 * same Image objects instead of reading the files again. The getter methods map a Geocache's
 * fields, or a status value, to one of these cached images and return null where no image fits.
 * Type icons are handled differently: they are fetched on first request from the context's common
 * icon list and kept in a dictionary keyed by icon name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MapEngine;
using UserObjectsBase;
using System.Drawing;
using MapSend.Utils;

namespace MapSend.Geocaches
{
    class GeocacheImagesManager
    {
        /// <summary>
        /// Created when the class is first used, so every image file is read at that moment. The
        /// constructor is private, so this field holds the only instance.
        /// </summary>
        public static GeocacheImagesManager Instance = new GeocacheImagesManager();

        /// <summary>
        /// Holds two entries for each attribute id from 1 to 66, a yes variant and a no variant,
        /// which makes 132 entries in all. GetAttributeImage searches this list one entry at a
        /// time.
        /// </summary>
        private List<AttributeInfo> attributeInfos = new List<AttributeInfo>();

        /// <summary>
        /// Pairs an attribute id and its yes/no flag with a 30x30 image. The image stays null if
        /// the file is missing or fails to load, because the constructor swallows the exception.
        /// </summary>
        private class AttributeInfo
        {
            public int id;
            public bool yes;
            public Image image;
            private string folder = System.Windows.Forms.Application.StartupPath + "\\Media\\Attributes\\";

            public AttributeInfo(int id, bool yes)
            {
                this.id = id;
                this.yes = yes;
                string fileName = GetFileName();

                //try to load the image
                try
                {
                    // The existence check skips missing files without throwing. The Bitmap(Image,
                    // Size) constructor then draws a 30x30 copy of the loaded file.
                    if (File.Exists(fileName))
                        image = new Bitmap(new Bitmap(fileName), new Size(30, 30));
                }
                catch { } 
            }

            /// <summary>
            /// Pads the id to at least two digits. For example, id 7 gives "07-yes.gif" or
            /// "07-no.gif" in the Attributes folder, while id 42 stays "42".
            /// </summary>
            private string GetFileName()
            {
                string s = "";

                s = id.ToString();
                while(s.Length < 2)
                    s = "0" + s;

                if (yes)
                    return folder + s + "-yes.gif";
                else
                    return folder + s + "-no.gif";
            }
            
        }

        private Image attributeBlankImage;

        private Image travelBugImage;
        private Image travelBugImageSmall;
        private Image availableImage;
        private Image notAvailableImage;
        private Image archivedImage;
        private Image availableImageSmall;
        private Image notAvailableImageSmall;
        private Image archivedImageSmall;

        //cached images for container size
        private Image microContainerImage;
        private Image smallContainerImage;
        private Image regularContainerImage;
        private Image largeContainerImage;
        private Image virtualContainerImage;
        private Image otherContainerImage;

        //cached objects
        Dictionary<string, Image> cachedTypeImages = new Dictionary<string, Image>();

        /// <summary>
        /// There are ten star images, one for each half-star step from 0 to 5, except 0.5. Each is
        /// scaled to 61x13, and GetStarsImage chooses among them.
        /// </summary>
        private Image stars0Image;
        private Image stars1Image;
        private Image stars1_5Image;
        private Image stars2Image;
        private Image stars2_5Image;
        private Image stars3Image;
        private Image stars3_5Image;
        private Image stars4Image;
        private Image stars4_5Image;
        private Image stars5Image;

        private Image singleStarImage;

        private Image foundImage;
        private Image notFoundImage;
        private Image needsMaintenanceImage;
        private Image notAttemptedImage;

        /// <summary>
        /// The attribute images are loaded first, and each is guarded on its own. Everything after
        /// them shares one try block, so if any file fails, the catch swallows the error. Every
        /// field assigned after that point then stays null, and the related getters return null.
        /// </summary>
        private GeocacheImagesManager()
        {
            try
            {
                //attributes images
                for (int i = 1; i <= 66; i++)
                {
                    attributeInfos.Add(new AttributeInfo(i, true));
                    attributeInfos.Add(new AttributeInfo(i, false));
                }

                // Unlike the attribute icons, this file and the ones below are not checked for
                // existence first. A missing file throws and ends the rest of the loading
                // sequence.
                attributeBlankImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Attributes\\attribute-blank.gif")), new Size(30, 30));

                //travel bug and availability images
                travelBugImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Travel_bugs.png")), new Size(32, 32));
                travelBugImageSmall = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Travel_bugs_small.png")), new Size(16, 16));

                availableImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Available.png")), new Size(32, 32));
                notAvailableImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Not_available.png")), new Size(32, 32));
                archivedImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Archived.png")), new Size(32, 32));
                availableImageSmall = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Available_small.png")), new Size(16, 16));
                notAvailableImageSmall = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Not_available_small.png")), new Size(16, 16));
                archivedImageSmall = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Archived_small.png")), new Size(16, 16));

                // All container-size images share the same 45x12 size.
                microContainerImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Micro.png")), new Size(45, 12));
                smallContainerImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Small.png")), new Size(45, 12));
                regularContainerImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Regular.png")), new Size(45, 12));
                largeContainerImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Large.png")), new Size(45, 12));
                virtualContainerImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Virtual.png")), new Size(45, 12));
                otherContainerImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Other.png")), new Size(45, 12));

                //stars images
                stars0Image = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Stars0.png")), new Size(61, 13));
                stars1Image = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Stars1.png")), new Size(61, 13));
                stars1_5Image = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Stars1_5.png")), new Size(61, 13));
                stars2Image = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Stars2.png")), new Size(61, 13));
                stars2_5Image = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Stars2_5.png")), new Size(61, 13));
                stars3Image = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Stars3.png")), new Size(61, 13));
                stars3_5Image = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Stars3_5.png")), new Size(61, 13));
                stars4Image = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Stars4.png")), new Size(61, 13));
                stars4_5Image = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Stars4_5.png")), new Size(61, 13));
                stars5Image = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Stars5.png")), new Size(61, 13));

                singleStarImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\SingleStar.png")), new Size(16, 16));

                foundImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Found.png")), new Size(16, 16));
                notFoundImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Not_found.png")), new Size(16, 16));
                needsMaintenanceImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Needs_maintenance.png")), new Size(16, 16));
                notAttemptedImage = new Bitmap((Image)(new Bitmap(Application.StartupPath + "\\Media\\Library\\Not_attempted.png")), new Size(16, 16));


            }
            catch { }
        }

        /// <summary>
        /// returns the geocaching type image (with different image if the cache was found)
        /// </summary>
        public Image GetTypeImage(MapSendContext mapsendContext, Geocache geoCache)
        {
            // If GeocacheType is empty, iconName stays empty. All untyped caches then share the
            // single dictionary entry under "", whatever their found status.
            string iconName = "";
            if (geoCache.GeocacheType != "")
            {
                // Found caches get a "Found_" prefix. For example, type "Traditional" becomes
                // "Found_Traditional", which is cached separately from the unfound icon.
                if (UDSAccess.IsCacheFound(geoCache))
                    iconName = "Found_";
                iconName += geoCache.GeocacheType;
            }

            //look if this last image is cached
            if (cachedTypeImages.ContainsKey(iconName))
                return cachedTypeImages[iconName];

            //the image is not cached, so try to find it and cache it
            Image image = mapsendContext.CommonIconsList.GetIcon(UserDataType.Waypoint, iconName);
            // Whatever GetIcon returns, null included, is stored under the name, so that name is
            // never looked up again. The key does not include mapsendContext, so the icon from the
            // first context that asked for a name is returned for every later context.
            cachedTypeImages.Add(iconName, image);
            return image;
        }

        public Image GetDifficultyImage(Geocache geoCache)
        {
            return GetStarsImage(geoCache.Difficulty);
        }

        public Image GetTerrainImage(Geocache geoCache)
        {
            return GetStarsImage(geoCache.Terrain);
        }

        /// <summary>
        /// Doubles the rating and truncates it, so half steps become whole numbers. For example,
        /// 2.5 gives 5 and stars2_5Image, and 3.7 gives 7.4, truncated to 7, which shows 3.5 stars.
        /// A rating of 0.5 gives 1, which has no case, so it returns null. Ratings of 5.5 or more,
        /// or -0.5 or less, also return null.
        /// </summary>
        private Image GetStarsImage(double starsCount)
        {
            switch ((int)(starsCount * 2))
            {
                case 0: return stars0Image;
                case 2: return stars1Image;
                case 3: return stars1_5Image;
                case 4: return stars2Image;
                case 5: return stars2_5Image;
                case 6: return stars3Image;
                case 7: return stars3_5Image;
                case 8: return stars4Image;
                case 9: return stars4_5Image;
                case 10: return stars5Image;

                default:
                    return null;
            }
        }

        public Image GetStarImage()
        {
            return singleStarImage;
        }

        /// <summary>
        /// Any status other than Found, NotFound or NeedsMaintenance falls back to the
        /// not-attempted image.
        /// </summary>
        public Image GetFoundStatusImage(UDSAccess.FoundStatus foundStatus)
        {
            if (foundStatus == UDSAccess.FoundStatus.Found)
                return foundImage;
            else if (foundStatus == UDSAccess.FoundStatus.NotFound)
                return notFoundImage;
            else if (foundStatus == UDSAccess.FoundStatus.NeedsMaintenance)
                return needsMaintenanceImage;
            else
                return notAttemptedImage;
        }

        /// <summary>
        /// Lower-cases the container text and compares it with the English names that
        /// GeocacheLangHelper returns for size indices 0 to 4. Empty text, or text that matches
        /// none of them, gets the other-container image.
        /// </summary>
        public Image GetContainerImage(Geocache geoCache)
        {
            if (geoCache.ContainerText == "")
                return otherContainerImage;

            string s = geoCache.ContainerText.ToLower();
            if (s == GeocacheLangHelper.Instance.GetContSizeEnglName(0).ToLower())
                return microContainerImage;
            if (s == GeocacheLangHelper.Instance.GetContSizeEnglName(1).ToLower())
                return smallContainerImage;
            if (s == GeocacheLangHelper.Instance.GetContSizeEnglName(2).ToLower())
                return regularContainerImage;
            if (s == GeocacheLangHelper.Instance.GetContSizeEnglName(3).ToLower())
                return largeContainerImage;
            if (s == GeocacheLangHelper.Instance.GetContSizeEnglName(4).ToLower())
                return virtualContainerImage;

            return otherContainerImage;
        }
        
        /// <summary>
        /// Archived takes precedence over Available, so an archived cache shows the archived image
        /// even when Available is true. The small flag picks the 16x16 variant instead of the 32x32
        /// one.
        /// </summary>
        public Image GetAvailableImage(Geocache geoCache, bool small)
        {
            if (geoCache.Archived)
            {
                if (!small)
                    return archivedImage;
                else
                    return archivedImageSmall;
            }

            if (geoCache.Available)
            {
                if (!small)
                    return availableImage;
                else
                    return availableImageSmall;
            }

            if (!small)
                return notAvailableImage;
            else
                return notAvailableImageSmall;
        }

        /// <summary>
        /// Returns null when the cache has no travel bugs, so callers must handle a missing image.
        /// </summary>
        public Image GetTravelBugImage(Geocache geoCache, bool small)
        {
            if (geoCache.TravelBugs.Count > 0)
            {
                if (!small)
                    return travelBugImage;
                else
                    return travelBugImageSmall;
            }

            return null;
        }

        /// <summary>
        /// Returns null for ids outside 1 to 66. It also returns null for attributes whose file was
        /// missing or failed to load, because their entry exists but its image is null.
        /// </summary>
        public Image GetAttributeImage(int id, bool yes)
        {
            foreach (AttributeInfo attributeInfo in attributeInfos)
                if (attributeInfo.id == id && attributeInfo.yes == yes)
                    return attributeInfo.image;

            return null;
        }

        /// <summary>
        /// Returns null if loading stopped before this image was assigned.
        /// </summary>
        public Image GetAttributeBlankImage()
        {
            return attributeBlankImage;
        }
    }
}
