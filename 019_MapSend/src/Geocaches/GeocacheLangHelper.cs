/*
 * Maps the English container-size and log-type names found in geocache data to localized resource
 * strings, and loads log-type icons from PNG files beside the executable. One shared instance is
 * built when the class is first used. Its constructor fills the size dictionaries, the image list
 * and the log-type dictionary, and the other methods only read them. Log entries are rendered as
 * HTML table-row fragments with the icon path, label, reporter and comment HTML-encoded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using UserObjectsBase;

namespace MapSend.Geocaches
{
    //Класс вернет значения на языке ОС. Исходные значения зашиты в коде.
    class GeocacheLangHelper
    {
        /// <summary>
        /// Created on first use of the class, so the constructor's folder scan and image loading
        /// happen at that point.
        /// </summary>
        public static GeocacheLangHelper Instance = new GeocacheLangHelper();

        /// <summary>
        /// Holds 16x16, 32-bit icons keyed by file name without extension. The positions of the
        /// icons are the values GetImageLogIndex returns.
        /// </summary>
        public ImageList ImageLogTypesList;
        /// <summary>
        /// Maps an English log type to its localized label. Types not listed here pass through
        /// LogHtmlInfo unchanged.
        /// </summary>
        public Dictionary<string, string> TypesDict;

        /// <summary>
        /// Only the first six EnglishContSizes entries get a localized name.
        /// </summary>
        Dictionary<string, string> contSizesDict = new Dictionary<string, string>();
        /// <summary>
        /// Maps every EnglishContSizes entry to its position in that array.
        /// </summary>
        Dictionary<string, int> contSizesIndicesDict = new Dictionary<string, int>();

        public GeocacheLangHelper()
        {
            // Assumes EnglishContSizes has at least six distinct entries; a duplicate would make
            // Add throw.
            contSizesDict.Add(UserObjectsBase.Utils.EnglishContSizes[0], Geocaches.GeocacheRes.stringContSzMicro);
            contSizesDict.Add(UserObjectsBase.Utils.EnglishContSizes[1], Geocaches.GeocacheRes.stringContSzSmall);
            contSizesDict.Add(UserObjectsBase.Utils.EnglishContSizes[2], Geocaches.GeocacheRes.stringContSzRegular);
            contSizesDict.Add(UserObjectsBase.Utils.EnglishContSizes[3], Geocaches.GeocacheRes.stringContSzLarge);
            contSizesDict.Add(UserObjectsBase.Utils.EnglishContSizes[4], Geocaches.GeocacheRes.stringContSzVirtual);
            contSizesDict.Add(UserObjectsBase.Utils.EnglishContSizes[5], Geocaches.GeocacheRes.stringContSzOther);

            // Covers the whole array, so entries past index 5 still get an index even though they
            // have no localized name.
            for (int i = 0; i < UserObjectsBase.Utils.EnglishContSizes.Length; i++)
                contSizesIndicesDict.Add(UserObjectsBase.Utils.EnglishContSizes[i], i);

            ImageLogTypesList = new ImageList();
            ImageLogTypesList.ColorDepth = ColorDepth.Depth32Bit;
            ImageLogTypesList.ImageSize = new Size(16, 16);
            // Starts empty so that a missing or unreadable folder leaves an empty image list
            // instead of failing the constructor.
            string[] _types = new string[0];

            try
            {
                string _path = Application.StartupPath + "\\Media\\LogTypes";
                _types = Directory.GetFiles(_path, "*.png", SearchOption.TopDirectoryOnly);
            }
            catch
            { }

            // Counts only images actually added, keeping SetKeyName aligned with list positions
            // when a file fails to load.
            int index = 0;

            foreach (string _typePath in _types)
            {
                try
                {
                    Bitmap _image = new Bitmap(_typePath);
                    MapSend.Utils.Common.CorrectBitmapTransparency(_image);
                    ImageLogTypesList.Images.Add(_image);
                    ImageLogTypesList.Images.Keys[ImageLogTypesList.Images.Count - 1] = _typePath;
                }
                catch (Exception)
                {
                    // A file that cannot be loaded skips the key naming and the index increment as
                    // well.
                    continue;
                }

                // Example: "...\Media\LogTypes\Found it.png" gives "Found it". The name is cut
                // after the last backslash, then before the first dot.
                string _type = _typePath.Substring(_typePath.LastIndexOf('\\') + 1);
                _type = _type.Substring(0, _type.IndexOf('.'));
                ImageLogTypesList.Images.SetKeyName(index, _type);
                ++index;
            }

            // These keys should match the icon file names so that both the label and the image
            // resolve for one type.
            TypesDict = new Dictionary<string, string>();
            TypesDict.Add("Found it", Geocaches.GeocacheRes.stringGeocacheLogFoundIt);
            TypesDict.Add("Didn't find it", Geocaches.GeocacheRes.stringGeocacheLogDidntFindIt);
            TypesDict.Add("Write note", Geocaches.GeocacheRes.stringGeocacheLogWriteNote);
            TypesDict.Add("Needs Archived", Geocaches.GeocacheRes.stringGeocacheLogNeedsArchived);
            TypesDict.Add("Needs Maintenance", Geocaches.GeocacheRes.stringGeocacheLogNeedsMaintenance);
            TypesDict.Add("Archive (show)", Geocaches.GeocacheRes.stringGeocacheLogArchive);
            TypesDict.Add("Attended", Geocaches.GeocacheRes.stringGeocacheLogAttended);
            TypesDict.Add("Enable Listing", Geocaches.GeocacheRes.stringGeocacheLogEnableListing);
            TypesDict.Add("Owner Maintenance", Geocaches.GeocacheRes.stringGeocacheLogOwnerMaintenance);
            TypesDict.Add("Post Reviewer Note", Geocaches.GeocacheRes.stringGeocacheLogPostReviewerNote);
            TypesDict.Add("Publish", Geocaches.GeocacheRes.stringGeocacheLogPublish);
            TypesDict.Add("Retract", Geocaches.GeocacheRes.stringGeocacheLogRetract);
            TypesDict.Add("TB grabbed", Geocaches.GeocacheRes.stringGeocacheLogTBGrabbed);
            TypesDict.Add("TB placed", Geocaches.GeocacheRes.stringGeocacheLogTBPlaced);
            TypesDict.Add("TB retrieved", Geocaches.GeocacheRes.stringGeocacheLogTBRetrieved);
            TypesDict.Add("Temporarily Disable Listing", Geocaches.GeocacheRes.stringGeocacheLogTemporarilyDisableListing);
            TypesDict.Add("Update Coordinates", Geocaches.GeocacheRes.stringGeocacheLogUpdateCoordinates);
            TypesDict.Add("Webcam Photo Taken", Geocaches.GeocacheRes.stringGeocacheLogWebcam);
            TypesDict.Add("Will attend", Geocaches.GeocacheRes.stringGeocacheLogWillAttend);

        }

        public string CorrectContainerName(mgnUds.mgnCUdsGeoCache geoCache)
        {
            // A missing container falls back to entry 5, the one localized as "other".
            if (geoCache.Container.IsNull())
                return UserObjectsBase.Utils.EnglishContSizes[5];

            // Returns the canonical spelling of the entry that matches ignoring case, so "SMALL"
            // yields the array's own form. Unmatched text falls back to entry 5.
            for (int i = 0; i < UserObjectsBase.Utils.EnglishContSizes.Length; i++)
                if (((string)geoCache.Container).ToLower() == UserObjectsBase.Utils.EnglishContSizes[i].ToLower())
                    return UserObjectsBase.Utils.EnglishContSizes[i];
            return UserObjectsBase.Utils.EnglishContSizes[5];
        }

        /// <summary>
        /// Linear, case-insensitive scan of the image keys. Returns -1 when no key matches.
        /// </summary>
        public int GetImageLogIndex(string type)
        {
            int index = 0;
            foreach (string _imageType in ImageLogTypesList.Images.Keys)
            {
                if (_imageType.ToLower() == type.ToLower())
                    return index;
                ++index;
            }
            return -1;
        }

        //Методы для отобращения лога в web-браузере
        public string LogHtmlInfo(string type, string reporter, DateTime foundDate, string comment)
        {
            // Produces two table rows, so the caller must place the result inside its own table.
            string summary = "<tr><td bgcolor = \"FFFFFF\" height = \"10\" valign = \"bottom\">";
            string iconDir = Application.StartupPath + "\\Media\\LogTypes\\";
            // Built from the untranslated type, so an icon file must be named after the English
            // log type.
            string iconPath = iconDir + type + ".png";

            // Translation happens after the path is built, so the label changes but the path does
            // not.
            if (TypesDict.ContainsKey(type))
                type = TypesDict[type];
            string transmitter = Properties.Resources.StringBy + " " + WebUtility.HtmlEncode(reporter);
            // The literal reporter "User" gets a fixed resource string instead of "by" plus a
            // name.
            if (reporter == "User")
                transmitter = Properties.Resources.stringGeocacgeLogAppending;

            summary += "<table border=\"0\" cellspacing=\"0\" width=\"100%\"><td align=\"left\"><img src=\"" + WebUtility.HtmlEncode(iconPath) + "\" border=\"0\" alt=\"" + WebUtility.HtmlEncode(type) + "\" /img><B>  " + foundDate.ToShortDateString() + "  " + transmitter + "</B></td></table>";
            summary += "</td></tr><tr><td valign = \"top\" bgcolor = \"FFFFFF\">";
            // A null comment leaves the cell with only the empty paragraph.
            if (comment != null)
                summary += WebUtility.HtmlEncode(comment);
            summary += "<p></p></td></tr>";

            return summary;
        }

        /// <summary>
        /// Unpacks a GeocacheLog and delegates, using finderText as the reporter.
        /// </summary>
        public string LogHtmlInfo(GeocacheLog log)
        {
            string type = log.Type;
            string reporter = "?";
            reporter = log.finderText;
            DateTime foundDate = log.foundDate;
            string comment = log.text;
            return LogHtmlInfo(type, reporter, foundDate, comment);
        }

        public int ContSizesQty
        {
            // Upper bound for the index-based methods below.
            get { return UserObjectsBase.Utils.EnglishContSizes.Length; }
        }

        public string GetContSizeEnglName(int index)
        {
            // An out-of-range index returns null rather than throwing.
            if (index < 0 || index >= UserObjectsBase.Utils.EnglishContSizes.Length)
                return null;
            return UserObjectsBase.Utils.EnglishContSizes[index];
        }

        /// <summary>
        /// Exact-case lookup. Unknown names return null.
        /// </summary>
        public string GetContSizeLocalName(string engName)
        {
            try
            {
                return contSizesDict[engName];
            }
            catch (KeyNotFoundException) { return null; }
        }

        /// <summary>
        /// Uses the same case-insensitive key scan as GetImageLogIndex but returns the image, or
        /// null when nothing matches.
        /// </summary>
        public Image GetLogTypeImage(string engName)
        {
            int index = 0;
            foreach (string _imageType in ImageLogTypesList.Images.Keys)
            {
                if (_imageType.ToLower() == engName.ToLower())
                    return ImageLogTypesList.Images[index];
                ++index;
            }
            return null;
        }

        /// <summary>
        /// An index that is in range but above 5 has no localized entry, so the caught exception
        /// turns it into null.
        /// </summary>
        public string GetContSizeLocalName(int index)
        {
            if (index < 0 || index >= UserObjectsBase.Utils.EnglishContSizes.Length)
                return null;

            try
            {
                return contSizesDict[UserObjectsBase.Utils.EnglishContSizes[index]];
            }
            catch (KeyNotFoundException) { return null; }
        }

        /// <summary>
        /// Exact-case lookup that returns -1 for an unknown name.
        /// </summary>
        public int GetContSizeIndex(string engName)
        {
            try
            {
                return contSizesIndicesDict[engName];
            }
            catch (KeyNotFoundException) { return (-1); }
        }
    }
}
