/*
 * Maps file extensions and MIME types to media categories through one static table, and builds
 * helpers on it. The helpers copy media into per-category folders, build an open-file dialog
 * filter, fill exchange settings, describe the object a media item is attached to, fetch shell
 * icons and shrink pictures to fit a box. The lookup methods scan supportedMediaTypes in order and
 * return the first match. GetExtensionsList feeds GetFileDialogFilter from the same table, and
 * SetConstantsToUDS emits one settings entry per row. CopyMediaToDefaultFolder chains GetMimeType
 * and GetMediaTypeByMime to pick the destination folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using MapEngine;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace MapSend.Multimedia
{
    public class MediaUtils
    {
        /// <summary>
        /// One table row linking a category, a lowercase extension with its leading dot, and a MIME
        /// type.
        /// </summary>
        private struct MediaTypeDesc
        {
            public MediaType type;
            public string extension;
            public string mimeType;

            public MediaTypeDesc(MediaType type, String mime, String ext)
            {
                this.type = type;
                extension = ext;
                mimeType = mime;
            }
        }

        /// <summary>
        /// Entries are lowercase because the lookups lowercase only their argument before comparing
        /// with ==. Several extensions share a MIME type (".jpg" and ".jpeg", ".mpg" and ".mpeg"),
        /// and each lookup returns the first matching row, so row order decides ties.
        /// </summary>
        private static MediaTypeDesc[] supportedMediaTypes = new MediaTypeDesc[] {
            new MediaTypeDesc(MediaType.Image, "image/jpeg", ".jpg"),
            new MediaTypeDesc(MediaType.Image, "image/jpeg", ".jpeg"),
            new MediaTypeDesc(MediaType.Image, "image/gif", ".gif"),
            new MediaTypeDesc(MediaType.Image, "image/bmp", ".bmp"),
            new MediaTypeDesc(MediaType.Image, "image/png", ".png"),
            new MediaTypeDesc(MediaType.Audio, "audio/x-wav", ".wav"),
            new MediaTypeDesc(MediaType.Audio, "audio/mpeg", ".mp3"),
            new MediaTypeDesc(MediaType.Audio, "audio/x-ms-wma", ".wma"),
            new MediaTypeDesc(MediaType.Recording, "audio/aac", ".aac"),
            new MediaTypeDesc(MediaType.Recording, "audio/amr", ".amr"),
            new MediaTypeDesc(MediaType.Video, "video/x-msvideo", ".avi"),
            new MediaTypeDesc(MediaType.Video, "video/mpeg", ".mpg"),
            new MediaTypeDesc(MediaType.Video, "video/mpeg", ".mpeg"),
            new MediaTypeDesc(MediaType.Video, "video/x-ms-wmv", ".wmv"),
            new MediaTypeDesc(MediaType.Video, "video/mp4v-es", ".mp4")
        };

        /// <summary>
        /// The argument must include the leading dot: ".JPG" becomes ".jpg" and yields Image, while
        /// "jpg" yields Unknown. A null argument throws on ToLower.
        /// </summary>
        public static MediaType GetMediaTypeByExt(String extension)
        {
            foreach (MediaTypeDesc desc in supportedMediaTypes)
            {
                if (extension.ToLower() == desc.extension)
                    return desc.type;
            }
            return MediaType.Unknown;
        }

        /// <summary>
        /// Returns the category of the first row with this MIME type; for example "video/mpeg"
        /// yields Video from the ".mpg" row, and unmatched types give Unknown.
        /// </summary>
        public static MediaType GetMediaTypeByMime(String mimeType)
        {
            foreach (MediaTypeDesc desc in supportedMediaTypes)
            {
                if (mimeType.ToLower() == desc.mimeType)
                    return desc.type;
            }
            return MediaType.Unknown;
        }

        /// <summary>
        /// Gives an empty string rather than null for unknown extensions, which GetMediaTypeByMime
        /// then maps to Unknown.
        /// </summary>
        public static String GetMimeType(String extension)
        {
            foreach (MediaTypeDesc desc in supportedMediaTypes)
            {
                if (extension.ToLower() == desc.extension)
                    return desc.mimeType;
            }
            return "";
        }

        /// <summary>
        /// The category name is appended straight after MediaFolder with no separator added, and
        /// the trailing backslash lets a file name be appended directly.
        /// </summary>
        public static String GetLocalMediaFolder(MediaType type)
        {
            return MapSend.UserProfile.CurrentProfile.MediaFolder + type.ToString() + "\\";
        }

        public static String GetLocalMediaFolderForOldVer(MediaType type)//вернет "StartupPath\Attach\Image\" например
        {
            return Application.StartupPath + "\\Attach\\" + type.ToString() + "\\";
        }

        /// <summary>
        /// Dereferences Communication.CurrentDevice, so it needs a current device to be set.
        /// </summary>
        public static String GetRemoteMediaFolder(MediaType type)
        {
            return MapSend.Communication.CurrentDevice.GetMediaFolderPath(type);
        }

        /// <summary>
        /// Outcome of a copy attempt, reported through CopyMediaToDefaultFolder's out parameter.
        /// </summary>
        public enum CopyMediaResult
        {
            Copied,
            Overwritten,
            AlreadyExist,
            IncorrectFormat,

            Failed
        }
        /// <summary>
        /// Copies a media file into the local folder for its category and returns the destination
        /// path. The result stays Copied when the type is unknown (null returned) and when the
        /// source already is the destination (source path returned), so callers must check the
        /// return value to tell these cases apart.
        /// </summary>
        public static string CopyMediaToDefaultFolder(String srcName, System.Windows.Forms.Control control, out CopyMediaResult result)
        {
            result = CopyMediaResult.Copied;

            // The type is found in two steps, extension to MIME and then MIME to category; ".mp4"
            // gives "video/mp4v-es" and then Video.
            String ext = Path.GetExtension(srcName).ToLower();
            String filename = Path.GetFileName(srcName);
            String Mime = GetMimeType(ext);
            MediaType type = GetMediaTypeByMime(Mime);
            if (type == MediaType.Unknown)
                return null;

            String localFolder = GetLocalMediaFolder(type);
            // For example "D:\pics\a.JPG" goes to the Image folder as "a.JPG", keeping the file
            // name's original case.
            String destName = localFolder + filename;
            // The case-insensitive compare matches Windows path rules, and the early return keeps
            // a file from being copied onto itself.
            if (destName.ToLower() == srcName.ToLower())
                return srcName;

            bool aborted = false;
            // Each path is passed with an extra trailing '\0', forming a one-entry null-terminated
            // list.
            bool ok = FileOperationWrapper.FileOp(control, MapEngine.EFileOpType.EFOT_COPY,
                srcName + '\0', destName + '\0',
                0x10u,
                null, out aborted);

            if (ok)
            {
                // Resetting the attributes clears flags such as read-only carried over from the
                // source, so the stored copy can later be overwritten or deleted.
                File.SetAttributes(destName, FileAttributes.Normal);
                return destName;
            }

            result = CopyMediaResult.Failed;
            return null;
        }

        /// <summary>
        /// Builds the extensions for one dialog filter entry. Unknown collects every row for the
        /// all-media entry, Audio also takes the Recording rows, and Recording returns an empty
        /// list so it gets no entry of its own. For example, Audio yields .wav, .mp3, .wma, .aac
        /// and .amr.
        /// </summary>
        private static List<string> GetExtensionsList(MediaType mediaType)
        {
            List<String> result = new List<String>();
            if (mediaType == MediaType.Recording)
                return result;

            foreach (MediaTypeDesc desc in supportedMediaTypes)
            {
                if (mediaType == MediaType.Unknown || desc.type == mediaType)
                    result.Add(desc.extension);
                else if (mediaType == MediaType.Audio && desc.type == MediaType.Recording)
                    result.Add(desc.extension); //audio can include recording also
            }
            return result;
        }

        /// <summary>
        /// Walks the integers from Image to Unknown and casts each back to MediaType, so it depends
        /// on that numeric order. Each non-empty group adds "Label (*.a, *.b)|*.a;*.b", giving the
        /// label and pattern pairs that a file dialog filter uses.
        /// </summary>
        public static String GetFileDialogFilter()
        {
            String filter = "";
            for (int i = (int)MediaType.Image; i <= (int)MediaType.Unknown; i++)
            {
                List<String> exts = GetExtensionsList((MediaType)i);
                if (exts.Count == 0)
                    continue;
                switch ((MediaType)i)
                {
                    case MediaType.Image: filter += MapSend.Properties.Resources.stringFileFormatPicture + " ("; break;
                    case MediaType.Audio: filter += MapSend.Properties.Resources.stringFileFormatAudio + " ("; break;
                    // This label is never emitted in practice, because GetExtensionsList returns
                    // no extensions for Recording.
                    case MediaType.Recording: filter += MapSend.Properties.Resources.stringFileFormatAudio + " ("; break;
                    case MediaType.Video: filter += MapSend.Properties.Resources.stringFileFormatVideo + " ("; break;
                    case MediaType.Unknown: filter += MapSend.Properties.Resources.stringFileFormatAllMedia + " ("; break;
                }
                foreach (String e in exts)
                {
                    filter += '*' + e;
                    // IndexOf finds the first occurrence, which still marks the last item
                    // correctly because no extension repeats in the table.
                    if (exts.IndexOf(e) != exts.Count - 1)
                        filter += ", ";
                }
                filter += ")|";
                foreach (String e in exts)
                {
                    filter += '*' + e;
                    if (exts.IndexOf(e) != exts.Count - 1)
                        filter += ";";
                }
                // The Unknown group closes the string, so it gets no trailing bar.
                if( i != (int)MediaType.Unknown)
                    filter += '|';
            }
            return filter;
        }

        /// <summary>
        /// Clears the context and adds one settings entry per table row, so shared MIME types
        /// appear once per extension. Local conversion points both the PC and unit paths at the
        /// startup-relative folder; otherwise the PC path is the profile folder and the unit path
        /// comes from the connected device. Trailing backslashes are stripped in both cases.
        /// </summary>
        public static void SetConstantsToUDS(mgnUds.mgnCUdsGpxExchange context, bool forLocalConversion)
        {
            context.Clear();
            foreach (MediaTypeDesc desc in supportedMediaTypes)
            {
                mgnUds.UdsSettings settings = new mgnUds.UdsSettings();
                settings.csMimeType = desc.mimeType;
                settings.csExt = desc.extension;
                if (forLocalConversion)
                {//для калибровки пути нужны были старые, в старую папку, но без последнего слэша почему-то
                    //выяснил, что для старых карточек было нужно
                    settings.csPcPath = GetLocalMediaFolderForOldVer(desc.type).TrimEnd('\\');
                    settings.csUnitPath = GetLocalMediaFolderForOldVer(desc.type).TrimEnd('\\');
                }
                else
                {
                    settings.csPcPath = GetLocalMediaFolder(desc.type).TrimEnd('\\');
                    settings.csUnitPath = GetRemoteMediaFolder(desc.type).TrimEnd('\\');
                }
                context.Add(settings);
            }
        }

        /// <summary>
        /// Describes the first attached object that is a geocache, route, track or waypoint, as a
        /// localized kind label plus a quoted name; other kinds are skipped, and null means none
        /// matched. The first matching type check wins if one of these classes derives from
        /// another.
        /// </summary>
        public static String GetAttachedObjName(UserObjectsBase.Media media)
        {
            foreach (UserObjectsBase.UserObject obj in media.UserObjects)
            {
                if (obj is UserObjectsBase.Geocache)
                    return Properties.Resources.stringUDSGeocache + " '" + (obj as UserObjectsBase.Geocache).Name + "'";
                else if (obj is UserObjectsBase.Route)
                    return Properties.Resources.stringUDSRoute + " '" + (obj as UserObjectsBase.Route).Name + "'";
                else if (obj is UserObjectsBase.Track)
                    return Properties.Resources.stringUDSTrack + " '" + (obj as UserObjectsBase.Track).Name + "'";
                else if (obj is UserObjectsBase.Waypoint)
                {
                    UserObjectsBase.Waypoint pnt = obj as UserObjectsBase.Waypoint;
                    String name = MapSend.Utils.UDSAccess.GetWaypointNameWithoutCoords(pnt);
                    String print = name;
                    // The URL name is added only when it is present and differs from the name;
                    // name "A1" with UrlName "Camp" prints "A1 (Camp)".
                    if( pnt.UrlName != "" && pnt.UrlName != name )
                        print += " (" + pnt.UrlName + ")";
                    return Properties.Resources.stringUDSWaypoint + " '" + print + "'";
                }
            }
            return null;
        }

        public static Icon GetFileIcon(String file, bool large)
        {
            SHFILEINFO sh = new SHFILEINFO();
            // SHGFI_LARGEICON is zero, so the large variant differs only by leaving out
            // SHGFI_SMALLICON.
            uint flags = large ? Win32.SHGFI_ICON | Win32.SHGFI_LARGEICON : Win32.SHGFI_ICON | Win32.SHGFI_SMALLICON;
            Win32.SHGetFileInfo(file, 0, ref sh, (uint)Marshal.SizeOf(sh), flags);
            // The shell returns a handle; Icon.FromHandle does not take ownership, so an owned
            // copy is returned and the shell's handle is destroyed here.
            Icon icon;
            using (Icon shellIcon = Icon.FromHandle(sh.hIcon))
                icon = (Icon)shellIcon.Clone();
            Win32.DestroyIcon(sh.hIcon);
            return icon;
        }

        /// <summary>
        /// Native declarations for the shell icon lookup and icon release used by GetFileIcon.
        /// </summary>
        class Win32
        {
            public const uint SHGFI_ICON = 0x000000100;     // get icon
            public const uint SHGFI_LARGEICON = 0x000000000;    // get large icon
            public const uint SHGFI_SMALLICON = 0x000000001;    // get small icon
            [System.Runtime.InteropServices.DllImport("user32.dll")]
            public static extern bool DestroyIcon(IntPtr hIcon);
            [System.Runtime.InteropServices.DllImport("shell32.dll")]
            public static extern IntPtr SHGetFileInfo(
                    string pszPath,
                    uint dwFileAttributes,
                    ref SHFILEINFO psfi,
                    uint cbSizeFileInfo,
                    uint uFlags
                );
        };

        /// <summary>
        /// The fixed string lengths of 260 and 80 must match the native buffers, so that
        /// Marshal.SizeOf reports the structure size the shell expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        };

        /// <summary>
        /// Scales an image down to fit inside size while keeping its aspect ratio; images already
        /// within bounds keep their size and are never enlarged. With placeAtCenter the canvas is
        /// the full requested size with the picture centered. Null input or any exception returns
        /// null.
        /// </summary>
        public static Bitmap ResizePicture(Bitmap srcImage, Size size, bool placeAtCenter, bool addFrameRect)
        {
            if (srcImage == null)
                return null;
            try
            {
                Size newSize = new Size();
                if (srcImage.Size.Width <= size.Width && srcImage.Size.Height <= size.Height)
                    newSize = srcImage.Size;
                else
                {
                    // The larger ratio marks the dimension that overflows more, so it sets the
                    // scale: 800x400 into 200x200 gives wR 4 and hR 2, hence 200x100.
                    double wR = (double)srcImage.Size.Width / (double)size.Width;
                    double hR = (double)srcImage.Size.Height / (double)size.Height;
                    if (wR >= hR)
                    {
                        newSize.Width = size.Width;
                        newSize.Height = (int)Math.Round((double)srcImage.Height / wR);
                    }
                    else
                    {
                        newSize.Width = (int)Math.Round((double)srcImage.Width / hR);
                        newSize.Height = size.Height;
                    }
                }
                Bitmap dstImage = placeAtCenter ? new Bitmap(size.Width, size.Height) : new Bitmap(newSize.Width, newSize.Height);
                Graphics g = Graphics.FromImage(dstImage);
                g.InterpolationMode = InterpolationMode.HighQualityBilinear;

                int x = 0, y = 0;
                if (placeAtCenter)
                {
                    // Continuing that example, centering 200x100 in 200x200 gives x 0 and y 50.
                    x = (size.Width - newSize.Width) / 2;
                    y = (size.Height - newSize.Height) / 2;
                }
                Rectangle destRect = new Rectangle(x, y, newSize.Width, newSize.Height);

                // The frame takes two pixels from each side of the picture area, an outer black
                // line and then a white one, and the image fills what remains; a 200x100 area
                // leaves 196x96 for the image.
                if (addFrameRect)
                {
                    g.FillRectangle(Brushes.Black, destRect);
                    destRect.Inflate(-1, -1);
                    g.FillRectangle(Brushes.White, destRect);
                    destRect.Inflate(-1, -1);
                }

                g.DrawImage(srcImage, destRect);
                return dstImage;
            }
            catch { }
            return null;
        }
    }
}
