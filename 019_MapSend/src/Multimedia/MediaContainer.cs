/*
 * Keeps an in-memory catalogue of media files found in the local media folders, split into audio
 * (which also holds recordings), image, video and other lists, and tells listeners through
 * MediaContainerUpdated when items are added or removed. Each MediaItem loads and caches its
 * thumbnails, map textures and coordinates only when asked. Coordinates come from the file name
 * or, for images, from EXIF GPS tags. The container fills itself at construction and again on
 * user-data changes by scanning folders, while a one-second timer prunes items whose files have
 * disappeared. A set of hidden paths controls map visibility; it is read from MediaItems.dat in
 * the profile data folder on the first scan and written back on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;
using MapSend.Utils;
using MapEngine;


namespace MapSend.Multimedia
{
    /// <summary>
    /// Dispose stops the timer and saves the hidden set, so it should be called when the container
    /// is no longer used.
    /// </summary>
    public class MediaContainer
    {
        /// <summary>
        /// One media file with thumbnails, map textures and coordinates that are each built on
        /// first request and then cached.
        /// </summary>
        public class MediaItem : IEquatable<MediaItem>
        {
            /// <summary>
            /// Full path of the file; Equals compares only this value, ignoring case.
            /// </summary>
            public string name;
            public string mimeType;

            /// <summary>
            /// Last write time recorded when the item was created; IsContentModified compares the
            /// file against it, while DeleteMediaFile builds lookup items with DateTime.MinValue
            /// because only the name matters for removal.
            /// </summary>
            DateTime modified;

            /// <summary>
            /// Original pixel size, filled as a side effect of the first successful thumbnail load;
            /// 0x0 means not known yet.
            /// </summary>
            System.Drawing.Size imageSize = new System.Drawing.Size(0, 0);
            Bitmap pic128_128;
            Bitmap pic96_96;

            /// <summary>
            /// Starts invalid and stays invalid if GetCoordinates finds nothing;
            /// coordinatesObtained makes that lookup run only once.
            /// </summary>
            MPoint coordinates = MPoint.Invalid;
            bool coordinatesObtained;

            /// <summary>
            /// Cached map textures; null means not built yet or failed, so GetTextureSet tries
            /// again on the next call.
            /// </summary>
            DisplayObjectTextureSet textureSet;

            public MediaItem(string name, string mimeType, DateTime modified)
            {
                this.name = name;
                this.mimeType = mimeType;
                this.modified = modified;
            }

            /// <summary>
            /// Compares the stored path strings without normalization, so 'a\b' and 'a/b' differ;
            /// List.Remove uses this through IEquatable.
            /// </summary>
            public bool Equals(MediaItem obj)
            {
                return name.ToLower().Equals(obj.name.ToLower());
            }

            public bool IsContentModified
            {
                get
                {
                    // True when the file's write time differs from the recorded one;
                    // AddFileToContainer uses this to replace stale items during a rescan.
                    return System.IO.File.GetLastWriteTime(name) != modified;
                }
            }

            /// <summary>
            /// Returns a thumbnail bounded by 128x128 for image items, and null for other types or
            /// when loading fails; the result stays cached until Clear.
            /// </summary>
            public Bitmap GetBigPicture()
            {
                if (MediaUtils.GetMediaTypeByMime(mimeType) != MediaType.Image)
                {
                    return null;
                }

                if (pic128_128 == null)
                {
                    try
                    {
                        // Backslashes are turned into the platform separator before the file is
                        // opened.
                        Bitmap bmp = new Bitmap(name.Replace('\\', System.IO.Path.DirectorySeparatorChar));

                        // Only the first successful load records the original size, so either
                        // thumbnail method can fill it.
                        if ((imageSize.Width == 0) && (imageSize.Height == 0))
                        {
                            imageSize.Width = bmp.Width;
                            imageSize.Height = bmp.Height;
                        }
                        pic128_128 = MediaUtils.ResizePicture(bmp, new System.Drawing.Size(128, 128), true, false);
                        bmp.Dispose();
                    }
                    catch
                    {
                        // A failed load leaves the cache empty, so the next call tries the file
                        // again.
                        pic128_128 = null;
                    }
                }

                return pic128_128;
            }

            /// <summary>
            /// Works like GetBigPicture but keeps its own 96x96 cache; whichever method runs first
            /// fills imageSize.
            /// </summary>
            public Bitmap GetSmallPicture()
            {
                if (MediaUtils.GetMediaTypeByMime(mimeType) != MediaType.Image)
                {
                    return null;
                }

                if (pic96_96 == null)
                {
                    try
                    {
                        Bitmap bmp = new Bitmap(name.Replace('\\', System.IO.Path.DirectorySeparatorChar));

                        if ((imageSize.Width == 0) && (imageSize.Height == 0))
                        {
                            imageSize.Width = bmp.Width;
                            imageSize.Height = bmp.Height;
                        }
                        pic96_96 = MediaUtils.ResizePicture(bmp, new System.Drawing.Size(96, 96), true, false);
                        bmp.Dispose();
                    }
                    catch
                    {
                        pic96_96 = null;
                    }
                }

                return pic96_96;
            }

            /// <summary>
            /// Builds and caches the textures the map draws for this item, chosen by media type:
            /// scaled copies of image content, or the stock audio or video icon.
            /// </summary>
            public DisplayObjectTextureSet GetTextureSet()
            {
                if (textureSet == null)
                {
                    try
                    {
                        switch (MediaUtils.GetMediaTypeByMime(mimeType))
                        {
                            case MediaType.Image:
                                // Image content
                                textureSet = new DisplayObjectTextureSet();

                                Bitmap originalImage = new Bitmap(name.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                                Size originalSize = originalImage.Size;

                                // put correct original icon height
                                double iconHeight = (double)originalSize.Height / (double)originalSize.Width;
                                // The height-to-width ratio is clamped to 0.2..1: a 100x400
                                // portrait gives 4 and becomes 1, a 400x100 landscape keeps 0.25,
                                // and 1000x100 gives 0.1 and becomes 0.2.
                                if (iconHeight > 1)
                                {
                                    iconHeight = 1;
                                }
                                if (iconHeight < 0.2)
                                {
                                    iconHeight = 0.2;
                                }

                                textureSet.SetIconHeightPercent(iconHeight);

                                // A larger texture is only made when the source has a side beyond
                                // its threshold: a 40x30 image gets the 32 and 16 textures but no
                                // 64, and a 20x20 image gets only 16. The 16 texture is always
                                // made.
                                if ((originalSize.Width > 48) || (originalSize.Height > 48))
                                {
                                    Bitmap resizedImage_64 = MediaUtils.ResizePicture(originalImage,
                                        new Size(64, 64), true, true);
                                    // The resized bitmap is disposed straight after AddTexture,
                                    // which relies on AddTexture not holding on to it.
                                    textureSet.AddTexture(resizedImage_64, 64);
                                    resizedImage_64.Dispose();
                                }

                                if ((originalSize.Width > 24) || (originalSize.Height > 24))
                                {
                                    Bitmap resizedImage_32 = MediaUtils.ResizePicture(originalImage,
                                        new Size(32, 32), true, true);
                                    textureSet.AddTexture(resizedImage_32, 32);
                                    resizedImage_32.Dispose();
                                }

                                Bitmap resizedImage_16 = MediaUtils.ResizePicture(originalImage,
                                    new Size(16, 16), true, true);
                                textureSet.AddTexture(resizedImage_16, 16);
                                resizedImage_16.Dispose();

                                originalImage.Dispose();

                                break;
                            case MediaType.Recording:
                            case MediaType.Audio:
                                {
                                    textureSet = new DisplayObjectTextureSet();
                                    // The 32-pixel texture is the resource bitmap itself and is
                                    // not disposed; only the scaled 16-pixel copy is.
                                    Bitmap audioIcon32 = Properties.Resources.imageAudio;
                                    textureSet.AddTexture(audioIcon32, 32);
                                    Bitmap audioIcon16 = MediaUtils.ResizePicture(audioIcon32,
                                        new Size(16, 16), true, false);
                                    textureSet.AddTexture(audioIcon16, 16);
                                    audioIcon16.Dispose();
                                }
                                break;
                            case MediaType.Video:
                                {
                                    textureSet = new DisplayObjectTextureSet();
                                    Bitmap videoIcon32 = Properties.Resources.imageVideo;
                                    textureSet.AddTexture(videoIcon32, 32);
                                    Bitmap videoIcon16 = MediaUtils.ResizePicture(videoIcon32,
                                        new Size(16, 16), true, false);
                                    textureSet.AddTexture(videoIcon16, 16);
                                    videoIcon16.Dispose();
                                }
                                break;
                            // Unknown types get no texture set, so every call repeats the type
                            // check.
                            default:
                                textureSet = null;
                                break;
                        }
                    }
                    catch
                    {
                        // Any load or resize failure drops a partly built set, so a later call
                        // starts over.
                        textureSet = null;
                    }
                }

                return textureSet;
            }

            /// <summary>
            /// Turns an EXIF GPS value of three unsigned rationals (type 5, 24 bytes) for degrees,
            /// minutes and seconds into decimal degrees; any other shape throws.
            /// </summary>
            private double ParseCoordinateFromExif(System.Drawing.Imaging.PropertyItem p)
            {
                if ((p.Type != 5) || (p.Len != 24))
                {
                    throw new Exception("Incorrect PropertyItem");
                }

                double v32d = BitConverter.ToUInt32(p.Value, 0);
                double div1 = BitConverter.ToUInt32(p.Value, 4);
                double v32m = BitConverter.ToUInt32(p.Value, 8);
                double div2 = BitConverter.ToUInt32(p.Value, 12) * 60d;
                double v32s = (double)BitConverter.ToUInt32(p.Value, 16);
                double div3 = BitConverter.ToUInt32(p.Value, 20) * 3600d;

                // Each numerator is divided by its denominator and scaled: 51/1, 30/1, 36/1 gives
                // 51 + 30/60 + 36/3600 = 51.51.
                return v32d / div1 + v32m / div2 + v32s / div3;
            }

            /// <summary>
            /// Scans the uppercased name for a letter followed by digits: W or E plus 8 digits sets
            /// x, N or S plus 7 digits sets y, both in steps of 0.00001. E and S give positive
            /// values, W and N negative. Throws when the result fails IsValid.
            /// </summary>
            private MPoint ParseCoordinatesFromFileName(string name)
            {
                MPoint mpoint = MPoint.Invalid;

                name = name.ToUpper();
                int length = name.Length;
                // The loop stops 8 characters before the end; a Substring running past the end or
                // non-digit text throws and is swallowed, so the scan just moves on to the next
                // character.
                for (int i = 0; i < length - 7; i++)
                {
                    char c = name[i];
                    try
                    {
                        if ((c == 'W') || (c == 'E'))
                        {
                            string substring = name.Substring(i + 1, 8);
                            uint v = uint.Parse(substring);
                            // Example: 'E01234567' gives x = 1234567 * 0.00001 = 12.34567, and
                            // 'W01234567' gives -12.34567.
                            mpoint.x = (c == 'E') ? v * 0.00001 : -v * 0.00001;

                            // Together with the loop's own increment, this resumes the scan right
                            // after the digits.
                            i += 8;
                        }

                        if ((c == 'N') || (c == 'S'))
                        {
                            string substring = name.Substring(i + 1, 7);
                            uint v = uint.Parse(substring);
                            // Example: 'N1234567' gives y = -12.34567 and 'S1234567' gives
                            // 12.34567, the same sign rule as the EXIF path, where N also flips
                            // the sign.
                            mpoint.y = (c == 'S') ? v * 0.00001 : -v * 0.00001;

                            i += 7;
                        }                        
                    }
                    catch
                    {
                    }
                }

                if (!mpoint.IsValid())
                {
                    throw new Exception("Cannot extract coordinates from the file name");
                }

                return mpoint;
            }

            /// <summary>
            /// Returns the item's position, looked up once and cached; MPoint.Invalid when nothing
            /// could be read.
            /// </summary>
            public MPoint GetCoordinates()
            {
                if (!coordinatesObtained)
                {
                    // Set before the lookup, so a failing file is not parsed again on every call.
                    coordinatesObtained = true;

                    try
                    {
                        switch (MediaUtils.GetMediaTypeByMime(mimeType))
                        {
                            case MediaType.Image:
                                try
                                {
                                    // Images try the file name first; if that throws, the EXIF GPS
                                    // tags are read instead.
                                    coordinates = ParseCoordinatesFromFileName(
                                        System.IO.Path.GetFileNameWithoutExtension(name).ToUpper());
                                }
                                catch
                                {
                                    // GPS tag ids 1 to 4 hold latitude ref, latitude, longitude
                                    // ref and longitude; a missing tag throws from
                                    // GetPropertyItem, and the outer catch then sets Invalid.
                                    Bitmap bmp = new Bitmap(name.Replace('\\', System.IO.Path.DirectorySeparatorChar));

                                    // read latitude hemisphere identifier and the latitude itself
                                    coordinates.y = ParseCoordinateFromExif(bmp.GetPropertyItem(2));
                                    // The ref tag holds an ASCII letter; reading two bytes as a
                                    // char yields that letter when the second byte is zero.
                                    char c = BitConverter.ToChar(bmp.GetPropertyItem(1).Value, 0);
                                    if ((c == 'N') || (c == 'n'))
                                    {
                                        // North latitudes become negative y, the same rule as in
                                        // the file-name parser.
                                        coordinates.y = -coordinates.y;
                                    }

                                    // read longitude hemisphere identifier and the longitude itself
                                    coordinates.x = ParseCoordinateFromExif(bmp.GetPropertyItem(4));
                                    c = BitConverter.ToChar(bmp.GetPropertyItem(3).Value, 0);
                                    if ((c == 'W') || (c == 'w'))
                                    {
                                        // West longitudes become negative x; east stays positive.
                                        coordinates.x = -coordinates.x;
                                    }

                                    bmp.Dispose();
                                }
                                break;
                            case MediaType.Recording:
                            case MediaType.Audio:
                                coordinates = ParseCoordinatesFromFileName(
                                    System.IO.Path.GetFileNameWithoutExtension(name).ToUpper());
                                break;
                            case MediaType.Video:
                                coordinates = ParseCoordinatesFromFileName(
                                    System.IO.Path.GetFileNameWithoutExtension(name).ToUpper());
                                break;
                        }
                    }
                    catch
                    {
                        // Any failure, including one after y was already set, resets the result to
                        // Invalid.
                        coordinates = MPoint.Invalid;
                    }
                }

                return coordinates;
            }

            /// <summary>
            /// Returns the original image size, loading the big thumbnail if no thumbnail has
            /// recorded it yet; stays 0x0 for non-images or unreadable files.
            /// </summary>
            public System.Drawing.Size GetPictureSize()
            {
                if ((imageSize.Width == 0) && (imageSize.Height == 0))
                {
                    // the size is not loaded yet -> load
                    pic128_128 = GetBigPicture();
                }

                return imageSize;
            }

            /// <summary>
            /// Drops both cached thumbnails and the size, so the next request reloads from disk;
            /// textures and coordinates stay cached.
            /// </summary>
            public void Clear()
            {
                pic128_128 = null;
                pic96_96 = null;

                imageSize.Width = 0;
                imageSize.Height = 0;
            }
        }

        /// <summary>
        /// Limits deserialization of MediaItems.dat to strings, string arrays,
        /// HashSet&lt;string&gt; and the string equality comparer; any other type name throws
        /// SerializationException, which UpdateContent turns into an empty set.
        /// </summary>
        sealed class HiddenItemsBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == "System.String" || typeName == "System.String[]" ||
                    (typeName.StartsWith("System.Collections.Generic.HashSet`1[[System.String,", StringComparison.Ordinal) && typeName.EndsWith("]]", StringComparison.Ordinal)) ||
                    (typeName.StartsWith("System.Collections.Generic.GenericEqualityComparer`1[[System.String,", StringComparison.Ordinal) && typeName.EndsWith("]]", StringComparison.Ordinal)))
                {
                    // The type is loaded from the assembly name that the stream supplies; the
                    // 'true' argument makes a failed load throw.
                    return Type.GetType(typeName + ", " + assemblyName, true);
                }

                throw new System.Runtime.Serialization.SerializationException("Unexpected type in media items data");
            }
        }

        /// <summary>
        /// Provides the user-object store whose media attachments are searched and deleted, and the
        /// UserDataChanged event that triggers rescans.
        /// </summary>
        MapSendContext mapsendContext;

        public event MediaContainerChangedEventHandler MediaContainerUpdated;

        /// <summary>
        /// Items are kept per category; recordings share the audio list, as GetItemsListByFileExt
        /// shows.
        /// </summary>
        List<MediaItem> audioItems = new List<MediaItem>();
        List<MediaItem> imageItems = new List<MediaItem>();
        List<MediaItem> videoItems = new List<MediaItem>();
        List<MediaItem> otherItems = new List<MediaItem>();

        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread rather than alongside other UI work
        /// on these lists.
        /// </summary>
        Timer timer = new Timer();
        /// <summary>
        /// Set by Dispose so that a Tick already queued does nothing.
        /// </summary>
        bool isDisposed = false;

        /// <summary>
        /// Scans the media folders once before the timer starts; MediaContainerUpdated cannot have
        /// subscribers yet, so this first scan raises no event that outside code sees.
        /// </summary>
        public MediaContainer(MapSendContext mapsendContext)
        {
            this.mapsendContext = mapsendContext;

            mapsendContext.UserDataChanged += new UserDataChangedEventHandler(OnUserDataChanged);

            UpdateContent();

            timer.Interval = 1000;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        public List<MediaItem> MediaItems
        {
            get
            {
                // Builds a new list on every call, in the order audio, image, video, other;
                // changing it leaves the container as it is, though the items themselves are
                // shared.
                List<MediaItem> itemsList = new List<MediaItem>(audioItems.Count + imageItems.Count + videoItems.Count + otherItems.Count);
                itemsList.AddRange(audioItems);
                itemsList.AddRange(imageItems);
                itemsList.AddRange(videoItems);
                itemsList.AddRange(otherItems);
                return itemsList;
            }
        }

        /// <summary>
        /// Returns every user-object media entry whose path matches the file under
        /// Common.CompareFilePaths; the list is empty when none does.
        /// </summary>
        public List<UserObjectsBase.Media> GetAttachedMediaList(string name)
        {
            List<UserObjectsBase.Media> attachedMedia = new List<UserObjectsBase.Media>();

            foreach (UserObjectsBase.Media media in mapsendContext.UserObjectsManager.MediaList)
            {
                if (Common.CompareFilePaths(name, media.path) == 0)
                {
                    attachedMedia.Add(media);
                }
            }

            return attachedMedia;
        }

        /// <summary>
        /// Stops the timer and writes the hidden set to MediaItems.dat in the profile data folder,
        /// replacing any earlier file; any write failure is ignored.
        /// </summary>
        public void Dispose()
        {
            timer.Dispose();
            isDisposed = true;

            if (hiddenItems != null)
            {
                try
                {
                    System.IO.Stream stream = new System.IO.FileStream(MapSend.UserProfile.CurrentProfile.DataFolder + "MediaItems.dat",
                        System.IO.FileMode.Create,
                        System.IO.FileAccess.Write,
                        System.IO.FileShare.None);

                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                    bf.Serialize(stream, hiddenItems);
                    stream.Flush();
                    stream.Close();
                    stream.Dispose();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Copies the file into the default media folder and registers the copy when the copy
        /// result allows it; localPath receives the copied path or stays null. Unrecognized
        /// extensions return IncorrectFormat before any copy.
        /// </summary>
        public MapSend.Multimedia.MediaUtils.CopyMediaResult AddMultiMediaFile(string fileName, Control control, out string localPath)
        {
            localPath = null;

            string ext = System.IO.Path.GetExtension(fileName).ToLower();

            List<MediaItem> mediaItemList = GetItemsListByFileExt(ext);
            if (mediaItemList == null)
            {
                return MediaUtils.CopyMediaResult.IncorrectFormat;
            }

            string mimeType = MediaUtils.GetMimeType(ext);

            MediaUtils.CopyMediaResult res = MediaUtils.CopyMediaResult.Failed;
            localPath = MediaUtils.CopyMediaToDefaultFolder(fileName, control, out res);
            if (localPath != null && localPath != "")
            {
                // The container is refreshed when the copy produced a file in place (copied,
                // already there or overwritten). Other results return without touching the lists.
                if ((res == MediaUtils.CopyMediaResult.Copied) || (res == MediaUtils.CopyMediaResult.AlreadyExist) || (res == MediaUtils.CopyMediaResult.Overwritten))
                {
                    bool isAdded = false;
                    // isAdded becomes true only when a new or changed item is stored, so copying
                    // over a known, unchanged file raises no event.
                    AddFileToContainer(localPath, ref isAdded);
                    if (isAdded && MediaContainerUpdated != null)
                    {
                        MediaContainerUpdated.Invoke(this, new MediaContainerEventArgs(MediaContainerEventType.Added, localPath));
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Removes the file's map attachments, deletes it from disk and drops its item. The
        /// deletions run before the extension check, so an unrecognized extension still loses the
        /// file but returns false and raises no event.
        /// </summary>
        public bool DeleteMediaFile(string fileName)
        {
            DeleteMediaFromUDS(fileName);

            string ext = System.IO.Path.GetExtension(fileName.ToLower()).ToLower();

            List<MediaItem> mediaItemList = GetItemsListByFileExt(ext);
            if (mediaItemList == null)
            {
                return false;
            }

            string mimeType = MediaUtils.GetMimeType(ext);
            // A new item is enough for Remove, since Equals compares only names, ignoring case.
            MediaItem mediaItem = new MediaItem(fileName, mimeType, DateTime.MinValue);
            mediaItemList.Remove(mediaItem);

            // Removed is raised even when no item matched.
            if (MediaContainerUpdated != null)
            {
                MediaContainerUpdated.Invoke(this, new MediaContainerEventArgs(MediaContainerEventType.Removed, fileName));
            }

            return true;
        }

        /// <summary>
        /// Maps an extension to its category list; returns null when MediaUtils has no MIME type
        /// for it, and types without a list of their own fall back to otherItems.
        /// </summary>
        private List<MediaItem> GetItemsListByFileExt(string extension)
        {
            string mimeType = MediaUtils.GetMimeType(extension);
            if (mimeType == "")
            {
                return null;
            }

            List<MediaItem> mediaItemsList = null;
            switch (MediaUtils.GetMediaTypeByExt(extension))
            {
                case MediaType.Recording:
                case MediaType.Audio:
                    mediaItemsList = audioItems;
                    break;
                case MediaType.Image:
                    mediaItemsList = imageItems;
                    break;
                case MediaType.Video:
                    mediaItemsList = videoItems;
                    break;
                default:
                    mediaItemsList = otherItems;
                    break;
            }

            return mediaItemsList;
        }

        /// <summary>
        /// Deletes the user-object media entries that point at the file, raising an ObjectDeleted
        /// event for each, then deletes the file itself and ignores any error.
        /// </summary>
        void DeleteMediaFromUDS(string fileName)
        {
            List<UserObjectsBase.Media> deleteMediaList = new List<UserObjectsBase.Media>();
            foreach (UserObjectsBase.Media media in mapsendContext.UserObjectsManager.MediaList)
            {
                if (Common.CompareFilePaths(fileName, media.path) == 0)
                {
                    deleteMediaList.Add(media);
                }
            }

            // Matches are collected first and deleted in this second loop, so MediaList is not
            // changed while it is being enumerated.
            for (int i = 0; i < deleteMediaList.Count; i++)
            {
                // The descriptor is built before DeleteMedia runs, while the entry still exists.
                UserObjectDesc uoDesc = new UserObjectDesc(deleteMediaList[i]);
                mapsendContext.UserObjectsManager.DeleteMedia(deleteMediaList[i]);
                mapsendContext.RaiseUserDataChanged(this, new UserDataChangedEventArgs(UserDataChangedState.ObjectDeleted, uoDesc));

            }

            // Also delete the physical data

            try
            {
                if (System.IO.File.Exists(fileName))
                {
                    System.IO.File.Delete(fileName);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rescans the current and older-layout folders for every media type, loads the hidden set
        /// only on the first call, and raises a single Added event with a null path if any scan
        /// stored an item.
        /// </summary>
        private void UpdateContent()
        {
            bool isAdded = false;
            bool isAdd = false;
            // Each scan resets its out flag, so the results are OR-ed into isAdded one at a time.
            ObtainDataFromDir(MediaUtils.GetLocalMediaFolder(MediaType.Audio), out isAdd);
            isAdded |= isAdd;
            ObtainDataFromDir(MediaUtils.GetLocalMediaFolder(MediaType.Image), out isAdd);
            isAdded |= isAdd;
            ObtainDataFromDir(MediaUtils.GetLocalMediaFolder(MediaType.Recording), out isAdd);
            isAdded |= isAdd;
            ObtainDataFromDir(MediaUtils.GetLocalMediaFolder(MediaType.Video), out isAdd);
            isAdded |= isAdd;
            ObtainDataFromDir(MediaUtils.GetLocalMediaFolder(MediaType.Unknown), out isAdd);
            isAdded |= isAdd;

            ObtainDataFromDir(MediaUtils.GetLocalMediaFolderForOldVer(MediaType.Audio), out isAdd);
            isAdded |= isAdd;
            ObtainDataFromDir(MediaUtils.GetLocalMediaFolderForOldVer(MediaType.Image), out isAdd);
            isAdded |= isAdd;
            ObtainDataFromDir(MediaUtils.GetLocalMediaFolderForOldVer(MediaType.Recording), out isAdd);
            isAdded |= isAdd;
            ObtainDataFromDir(MediaUtils.GetLocalMediaFolderForOldVer(MediaType.Video), out isAdd);
            isAdded |= isAdd;
            ObtainDataFromDir(MediaUtils.GetLocalMediaFolderForOldVer(MediaType.Unknown), out isAdd);
            isAdded |= isAdd;

            // A missing or unreadable file, or a rejected type, leaves an empty set.
            if (hiddenItems == null)
            {
                try
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    bf.Binder = new HiddenItemsBinder();
                    System.IO.Stream stream2 = new System.IO.FileStream(MapSend.UserProfile.CurrentProfile.DataFolder + "MediaItems.dat", System.IO.FileMode.Open);
                    hiddenItems = (HashSet<string>)bf.Deserialize(stream2);
                    stream2.Close();
                    stream2.Dispose();
                }
                catch
                {
                    hiddenItems = new HashSet<string>();
                }
            }

            if (isAdded && (MediaContainerUpdated != null))
            {
                MediaContainerUpdated.Invoke(this, new MediaContainerEventArgs(MediaContainerEventType.Added, null));
            }
        }

        /// <summary>
        /// Stores a file unless its type is Unknown or an unchanged item with the same path already
        /// exists; a changed file replaces its item. isAdded is only ever set to true, so callers
        /// can accumulate it across files.
        /// </summary>
        private void AddFileToContainer(string file, ref bool isAdded)
        {
            if (MediaUtils.GetMediaTypeByExt(System.IO.Path.GetExtension(file).ToLower()) != MediaType.Unknown)
            {
                try
                {
                    // Any error while looking up or storing skips this file without changing
                    // isAdded.
                    List<MediaItem> mediaItemList = GetItemsListByFileExt(System.IO.Path.GetExtension(file));
                    MediaItem curMediaItem = null;
                    bool replaceItem = false;
                    foreach (MediaItem mi in mediaItemList)
                    {
                        if (Common.CompareFilePaths(mi.name, file) == 0)
                        {
                            curMediaItem = mi;
                            if (curMediaItem.IsContentModified)
                            {
                                // the file has modified
                                replaceItem = true;
                            }
                            break;
                        }
                    }

                    if (curMediaItem != null)
                    {
                        if (replaceItem)
                        {
                            mediaItemList.Remove(curMediaItem);
                        }
                        else
                        {
                            return;
                        }
                    }

                    string mimeType = MediaUtils.GetMimeType(System.IO.Path.GetExtension(file));
                    MediaItem mediaItem = new MediaItem(file, mimeType, System.IO.File.GetLastWriteTime(file));
                    mediaItemList.Add(mediaItem);
                    isAdded = true;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Adds every file under the folder and its subfolders; a missing folder is skipped and
        /// isAdded stays false.
        /// </summary>
        private void ObtainDataFromDir(string directory, out bool isAdded)
        {
            isAdded = false;
            if (!System.IO.Directory.Exists(directory))
            {
                return;
            }

            string[] files = System.IO.Directory.GetFiles(directory, "*.*", System.IO.SearchOption.AllDirectories);
            foreach (string file in files)
            {
                AddFileToContainer(file, ref isAdded);
            }
        }

        /// <summary>
        /// Removes items whose files no longer exist, walking backwards so RemoveAt does not shift
        /// entries not yet visited; returns true if anything was removed.
        /// </summary>
        bool UpdateMediaList(List<MediaItem> list)
        {
            bool removedFromList = false;

            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (!System.IO.File.Exists(list[i].name))
                {
                    list.RemoveAt(i);
                    removedFromList = true;
                }
            }

            return removedFromList;
        }

        /// <summary>
        /// Matches the stored path string without normalization, ignoring case; returns null when
        /// no item matches.
        /// </summary>
        public MediaItem GetByFileName(string name)
        {
            foreach (MediaItem item in MediaItems)
            {
                if (name.ToLower() == item.name.ToLower())
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Normalized, lower-cased paths of items hidden from the map; null until the first scan
        /// loads it.
        /// </summary>
        HashSet<string> hiddenItems;

        /// <summary>
        /// A null set means nothing has been hidden yet, so everything is visible.
        /// </summary>
        public bool IsVisibleOnMap(string filename)
        {
            filename = Common.NormalizePath(filename);
            if (hiddenItems == null)
            {
                return true;
            }
            else
            {
                // Keys are normalized, lower-cased paths, so visibility ignores case, '/' or '\'
                // and doubled separators, as Common.CompareFilePaths does.
                return !hiddenItems.Contains(filename.ToLower());
            }
        }

        /// <summary>
        /// Adds or removes the normalized, lower-cased path, and creates the set if the first scan
        /// has not run; changes are only saved by Dispose.
        /// </summary>
        public void ShowOnMap(string filename, bool visible)
        {
            filename = Common.NormalizePath(filename);
            if (hiddenItems == null)
            {
                hiddenItems = new HashSet<string>();
            }

            if (visible)
            {
                if (hiddenItems.Contains(filename.ToLower()))
                {
                    hiddenItems.Remove(filename.ToLower());
                }
            }
            else
            {
                if (!hiddenItems.Contains(filename.ToLower()))
                {
                    hiddenItems.Add(filename.ToLower());
                }
            }
        }

        /// <summary>
        /// Ignores deletions of objects whose type value is not 2048; every other change, including
        /// such deletions, triggers a full rescan.
        /// </summary>
        void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
        {
            if ((e.State == UserDataChangedState.ObjectDeleted) && ((int)e.Object.type != 2048))
            {
                return;
            }

            UpdateContent();
        }

        void timer_Tick(object sender, EventArgs e)
        {
            if (isDisposed)
            {
                return;
            }

            // The || short-circuits, so one tick prunes lists only up to the first one that lost a
            // file; the lists after it are checked on later ticks.
            bool removedFromList = UpdateMediaList(audioItems) || UpdateMediaList(imageItems) ||
                UpdateMediaList(videoItems) || UpdateMediaList(otherItems);
            if (removedFromList && (MediaContainerUpdated != null))
            {
                // The event carries a null path because more than one item may have gone.
                MediaContainerUpdated.Invoke(this, new MediaContainerEventArgs(MediaContainerEventType.Removed, null));
            }
        }
    }
}
