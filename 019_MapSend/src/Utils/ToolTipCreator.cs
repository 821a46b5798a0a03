/*
 * Builds DotNetBar SuperTooltipInfo objects for what the map shows: user objects, cached POI and
 * raster data, address book contacts, address objects, region frames, map objects, map info and
 * multimedia files. Each static builder fills the header, body and optional images from its source
 * and ends by applying GetColor, which follows the main frame's Office 2007 color scheme. Attached
 * media become thumbnails that CreateComplexBitmap merges into one grid bitmap, used as the footer
 * image. Most builders return null instead of a tooltip when their source is null, uninitialized
 * or yields no header text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using MapEngine;
using MapSend.Properties;
using UserObjectsBase;
namespace MapSend.Utils {
    class ToolTipCreator {

        /// <summary>
        /// A URL of this length or shorter counts as absent, so a five-character URL still gives a
        /// plain-text header.
        /// </summary>
        private const int LINK_URL_MIN_LENGTH = 5;
        private const int MM_IMAGE_MAX_COLS = 3;
        private const int MM_IMAGE_MAX_SIZE = 64;
        private const int MM_IMAGE_CELL_PADDING = 10;
        /// <summary>
        /// Each grid cell is a 64-pixel image slot plus a 10-pixel gap, 74 pixels in all;
        /// CreateComplexBitmap drops the gap after the last column and row.
        /// </summary>
        private const int MM_IMAGE_CELL_SIZE = MM_IMAGE_MAX_SIZE + MM_IMAGE_CELL_PADDING;

        #region Tooltips creators
        //user objects tooltip.
        public static SuperTooltipInfo CreateUserObjTip(UserObjectHolder userObjectHolder, IconsImageListCommon imageList,
            UserObjectsManager userObjectsManager ) {
            if( userObjectHolder == null || !userObjectHolder.Initialized )
                return null;
            List<Bitmap> images = new List<Bitmap>();
            
            if( userObjectHolder.MediaList != null ) {
                foreach( Media m in userObjectHolder.MediaList )
                {
                    String path = m.path;
                    // Media whose file is missing add no thumbnail.
                    if( !System.IO.File.Exists(path) )
                        continue;

                    String extension = System.IO.Path.GetExtension(path).ToLower();
                    String mimeType = MapSend.Multimedia.MediaUtils.GetMimeType(extension);
                    MapSend.Multimedia.MediaType type = MapSend.Multimedia.MediaUtils.GetMediaTypeByMime(mimeType);

                    // Media types other than image, video, audio or recording add nothing, and any
                    // failure, even while loading a placeholder, just skips that entry.
                    try
                    {
                        if( type == MapSend.Multimedia.MediaType.Image ) {
                            try {
                                // Backslashes in the stored path become the platform separator; an
                                // image that fails to load is shown as the generic image icon
                                // instead.
                                images.Add(new Bitmap(m.path.Replace('\\', System.IO.Path.DirectorySeparatorChar)));
                            }
                            catch {
                                images.Add(new Bitmap(Resources.imageImage));
                            }
                        }
                        else if( type == MapSend.Multimedia.MediaType.Video ) {
                            images.Add(new Bitmap(Resources.imageVideo));
                        }
                        else if( type == MapSend.Multimedia.MediaType.Audio ||
                            type == MapSend.Multimedia.MediaType.Recording ) {
                            images.Add(new Bitmap(Resources.imageAudio));
                        }
                    }
                    catch{
                        continue;
                    }
                }
            }

            SuperTooltipInfo info = new SuperTooltipInfo();

            // The name is wrapped in a link only when the URL is longer than LINK_URL_MIN_LENGTH.
            if( userObjectHolder.URL != null && userObjectHolder.URL.Length > LINK_URL_MIN_LENGTH )
                info.HeaderText = "<a href = \"" + userObjectHolder.URL + "\">" +
                    userObjectHolder.NameUI + "</a>";
            else
                info.HeaderText = userObjectHolder.NameUI;

            info.BodyText = userObjectHolder.ToolTipText;
            info.BodyImage = imageList.GetIcon(userObjectHolder, userObjectsManager);
            info.FooterImage = CreateComplexBitmap(images, MM_IMAGE_MAX_COLS);
            // The source bitmaps are released once composed, since CreateComplexBitmap has drawn
            // them into a new bitmap.
            foreach( Bitmap b in images )
                b.Dispose();
            // Footer text is set only when media produced a footer image.
            if( info.FooterImage != null )
                info.FooterText = " ";
            info.Color = GetColor();
            return info;
        }
        //pois and rasters tooltip.
        public static SuperTooltipInfo CreateUserObjTip(UDSCachedData cachedData,
            IconsImageListCommon imageList
        ) {
            if( cachedData == null )
                return null;

            SuperTooltipInfo tip = new SuperTooltipInfo();
            tip.HeaderText = cachedData.Name;
            List<String> userObjectKeyNames = new List<String>(),
                userObjectKeyValues = new List<String>();
            // Each key name is followed directly by its value, with markup removed and whitespace
            // trimmed; entries are separated by newlines, with none after the last, and the body
            // stays unset if the conversion reports failure.
            if( UDSAccess.GetStringRepresentationOfCachedData(cachedData, ref userObjectKeyNames, ref userObjectKeyValues) ) {
                tip.BodyText = "";
                for( int i = 0; i < userObjectKeyNames.Count; i++ ) {
                    tip.BodyText += userObjectKeyNames[i] + Common.RemoveTags(userObjectKeyValues[i]).Trim();
                    if( userObjectKeyNames.Count > i + 1 )
                        tip.BodyText += "\n";
                }
            }
            tip.BodyImage = imageList.GetIcon(cachedData.UDSType, cachedData.SymbolName); ;
            tip.Color = GetColor();
            return tip;
        }
        public static SuperTooltipInfo CreateAddressBookTip(Contact contact, Address address, IconsImageListCommon imageList) {
            SuperTooltipInfo tip = new SuperTooltipInfo();
            tip.HeaderText = contact.NameOrCompany + " (" + address.Type + ")";
            tip.BodyText += Resources.stringObjInfoAddress + " " + address.AddressString;
            tip.BodyImage = imageList.GetIcon(UserDataType.AddressBookContact, contact.Icon);

            tip.Color = GetColor();

            return tip;
        }
        //address tooltips
        public static SuperTooltipInfo CreateAddressObjTip(AddressObjectInfo addressObjInfo) {
            if( addressObjInfo == null )
                return null;
            SuperTooltipInfo tip = new SuperTooltipInfo();
            string objName = addressObjInfo.GetObjectName();

            List<StringDescriptionItem> desc = addressObjInfo.GetTextualDescriptionOfObject();
            // The header needs at least two description items and joins the first two; with fewer,
            // the object name is used.
            if( addressObjInfo != null && desc != null && desc.Count > 1 ) {
                tip.HeaderText = desc[0].value + " " + desc[1].value;

                for( int i = 2; i < desc.Count; i++ ) {
                    // From the third item on, non-empty values are joined with commas, and a value
                    // equal to the item before it is skipped. For example, "Main St", "12",
                    // "Springfield", "Springfield", "IL" give the header "Main St 12" and the body
                    // "Springfield, IL".
                    if( desc[i].value != "" ) {
                        // Case 92714
                        if( i == 2 || desc[i].value != desc[i - 1].value ) {
                            if( tip.BodyText != "" )
                                tip.BodyText += ", ";
                            tip.BodyText += desc[i].value;
                        }
                    }
                }
            }
            else
                tip.HeaderText = objName;
            tip.Color = GetColor(); ;
            if( tip.FooterImage != null )
                tip.FooterText = " ";
            return tip;
        }
        //rmp tooltip
        public static SuperTooltipInfo CreateRmpObjTip( RmpFrame rmpFrame, string providerName) {
            if( rmpFrame == null )
                return null;

            // Without the region info resource text there is no header, so no tooltip is made.
            string name = Resources.stringRegionInfo;
            if( name == null || name.Length == 0 )
                return null;

            SuperTooltipInfo tip = new SuperTooltipInfo();

            // The file size is looked up for the given provider and formatted by
            // Common.FormateFileSize; the area is computed from the frame's world rectangle.
            double fileSize = rmpFrame.FileSize(providerName);
            string fileSizeString = Common.FormateFileSize(fileSize);

            tip.HeaderText = name;
            tip.BodyText = Resources.stringSize + " " + fileSizeString;
            tip.BodyText += "\n";
            tip.BodyText += Resources.stringArea + " " +
                MeasureSystem.GetAreaString(Calculations.CalculateArea(rmpFrame.WorldRect));
            tip.BodyText += "\n";

            tip.Color = GetColor(); ;
            if( tip.FooterImage != null )
                tip.FooterText = " ";
            return tip;
        }

        public static SuperTooltipInfo CreateMapObjTip( CommonMapObjectInfo mapObjectInfo) {
            if( mapObjectInfo == null )
                return null;
            String header = mapObjectInfo.ToolTipHeader();
            if( header == null || header.Length == 0 )
                return null;

            SuperTooltipInfo tip = new SuperTooltipInfo();
            // French text is chosen when the UI culture's English name starts with "fr", as
            // "French (Canada)" does.
            bool french = System.Threading.Thread.CurrentThread.CurrentUICulture.EnglishName.ToLower().StartsWith("fr");
            String text = mapObjectInfo.ToolTipText(french);
            String url = mapObjectInfo.URL();
            List<MultimediaStream> mediaStreams = mapObjectInfo.GetMultiMediaStream();
            if( mediaStreams != null && mediaStreams.Count > 0 ) {
                List<Bitmap> images = new List<Bitmap>(); 
                foreach( MultimediaStream ms in mediaStreams ) {
                    // Text streams are shown with a fixed text icon; any other stream that cannot
                    // be decoded as a bitmap is left out of the footer.
                    if( ms.file_type == "txt" )
                        images.Add(Resources.imageText);
                    else
                        try {
                            images.Add(new Bitmap(ms.stream));
                        }
                        catch( Exception e ) {
                            e.ToString();
                        }
                }
                tip.FooterImage = CreateComplexBitmap(images, MM_IMAGE_MAX_COLS);
            }

            if( url == null || url.Length == 0 )
                tip.HeaderText = header;
            else
                tip.HeaderText = "<a href = \"" + url + "\">" + header + "</a>";
            tip.BodyText = text;

            tip.Color = GetColor(); ;
            if( tip.FooterImage != null )
                tip.FooterText = " ";
            return tip;
        }

        public static SuperTooltipInfo CreateMapInfoTip( MapInfo map) {
            SuperTooltipInfo tip = new SuperTooltipInfo();

            List<string> names = new List<string>();
            List<string> values = new List<string>();
            string info = ""; //urlFileName
            // Common.GetMapInfo fills the parallel name and value lists; each pair becomes one
            // line, with no newline after the last.
            Common.GetMapInfo(map, ref names, ref values, ref info);
            for( int i = 0; i < names.Count; i++ ) {
                tip.BodyText += names[i] + " " + values[i];
                if( i != names.Count - 1 )
                    tip.BodyText += "\n";
            }

            tip.Color = GetColor();
            return tip;
        }

        public static SuperTooltipInfo CreateMultimediaTip( String path, UserObjectsManager userObjectsManager, Size imageSize) {
            SuperTooltipInfo tip = new SuperTooltipInfo();
            tip.HeaderText = System.IO.Path.GetFileNameWithoutExtension(path);
            // image type
            tip.BodyText = Resources.stringObjInfoType + " " + MapSend.Multimedia.MediaUtils.GetMimeType(System.IO.Path.GetExtension(path).ToLower());
            // Pixel dimensions are added only when the extension maps to the image type; imageSize
            // is used as the caller passes it.
            if( MapSend.Multimedia.MediaUtils.GetMediaTypeByExt(System.IO.Path.GetExtension(path).ToLower()) ==
                MapSend.Multimedia.MediaType.Image ) {
                tip.BodyText += ", " + imageSize.Width.ToString() + " x " + imageSize.Height.ToString();
            }
            tip.BodyText += "\n" + Resources.stringMapInfoPath + " " + path;
            // attached objects
            bool first = true;
            // Each manager media entry with the same file path adds its attached object's name.
            // The first name gets the attached-to label, later names follow after commas, and
            // entries without a name are skipped.
            foreach( Media m in userObjectsManager.MediaList ) {
                if( Common.CompareFilePaths(path, m.path) == 0 ) {
                    String objName = MapSend.Multimedia.MediaUtils.GetAttachedObjName(m);
                    if( objName != null ) {
                        if( first ) {
                            tip.BodyText += "\n" + Resources.stringUDSMediaAttachedTo +" " + objName;
                            first = false;
                        }
                        else
                            tip.BodyText += ", " +  objName;
                    }
                }
            }

            tip.Color = GetColor(); ;
            return tip;
        }

        /// <summary>
        /// Lays the bitmaps out row by row in a grid of at most maxCols columns, scales each to 64
        /// pixels on its longer side without enlarging it, and centers it in its cell; an empty
        /// list gives null. For example, five bitmaps with three columns give 2 rows and a 212 x
        /// 138 result, and a 200 x 100 image is drawn at 64 x 32.
        /// </summary>
        private static Bitmap CreateComplexBitmap(List<Bitmap> srcBitmaps, int maxCols) {
            int count = srcBitmaps.Count;
            if( count < 1 )
                return null;

            int cols = 1;
            if( maxCols > 1 && count > 1 )
                cols = Math.Min(maxCols, count);
            // Rounds the row count up, so 4 images in 3 columns need 2 rows.
            int rows = count / cols;
            if( rows * cols < count )
                rows++;

            int width = cols * MM_IMAGE_CELL_SIZE - MM_IMAGE_CELL_PADDING;
            int height = rows * MM_IMAGE_CELL_SIZE - MM_IMAGE_CELL_PADDING;
            Bitmap res = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(res);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            for( int r = 0; r < rows; r++ )
                for( int c = 0; c < cols; c++ ) {
                    int i = r * cols + c;
                    if( i < count ) {
                        Size s = srcBitmaps[i].Size;

                        int max = Math.Max(s.Width, s.Height);
                        // Scaling by the longer side keeps the aspect ratio, and Min keeps small
                        // images at their own size, so 32 x 16 stays 32 x 16.
                        int imgWidth = Math.Min(MM_IMAGE_MAX_SIZE * s.Width / max, s.Width);
                        int imgHeight = Math.Min(MM_IMAGE_MAX_SIZE * s.Height / max, s.Height);
                        Rectangle r1 = new Rectangle(
                            c * MM_IMAGE_CELL_SIZE + MM_IMAGE_MAX_SIZE / 2 - imgWidth / 2,
                            r * MM_IMAGE_CELL_SIZE + MM_IMAGE_MAX_SIZE / 2 - imgHeight / 2,
                            imgWidth,
                            imgHeight
                        );
                        g.DrawImage(srcBitmaps[i], r1);
                    }
                }
            return res;
        }

        /// <summary>
        /// Maps the main frame's Black, Silver and Blue color schemes each to a fixed tooltip color
        /// value; any other scheme gets the default color.
        /// </summary>
        private static eTooltipColor GetColor() {
            switch( MainFrame2007.Instance.ColorScheme ) {
                case eOffice2007ColorScheme.Black:
                    return (eTooltipColor)15;
                case eOffice2007ColorScheme.Silver:
                    return (eTooltipColor)17;
                case eOffice2007ColorScheme.Blue:
                    return (eTooltipColor)9;
                default:
                    return eTooltipColor.Default;

            }
        }

        #endregion
    }
}
