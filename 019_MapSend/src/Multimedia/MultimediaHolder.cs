using System;
using System.Collections.Generic;
using System.IO;

using MapSend.Utils;
using UserObjectsBase;

namespace MapSend.Multimedia
{
    /// <summary>
    /// The media files attached to one user object, as the media panels edit them: files are
    /// attached and detached in the list, and Save writes the changes to the object (at once when
    /// the holder saves immediately).
    /// </summary>
    public class MultimediaHolder
    {
        /// <summary>
        /// One media file of the object: its path, its MIME type and whether it was detached.
        /// </summary>
        public class MultimediaItem
        {
            public string name;
            public string mimeType;
            public bool isDeleted;
            /// <summary>True while the file is attached in the list only, not yet to the object.</summary>
            internal bool isNew;

            public MultimediaItem(string name, string mimeType)
            {
                this.name = name;
                this.mimeType = mimeType;
            }
        }

        private UserObjectsManager userObjectsManager;
        private UserObject userObject;
        private bool saveImmediately;
        private List<MultimediaItem> items = new List<MultimediaItem>();

        /// <summary>
        /// Holds the media attached to the object.
        /// </summary>
        /// <param name="saveImmediately">True: every attach and detach is written to the object at
        /// once; false: only by Save (a dialog saves on OK).</param>
        public MultimediaHolder(UserObjectsManager userObjectsManager, bool saveImmediately, UserObject userObject)
            : this(userObjectsManager, saveImmediately, userObject, true)
        {
        }

        /// <param name="loadAttached">False starts with an empty list (the media a new geocache log
        /// attaches), true lists the media already attached.</param>
        public MultimediaHolder(UserObjectsManager userObjectsManager, bool saveImmediately, UserObject userObject, bool loadAttached)
        {
            this.userObjectsManager = userObjectsManager ?? (userObject == null ? null : userObject.UserObjectsManager);
            this.saveImmediately = saveImmediately;
            this.userObject = userObject;

            if (loadAttached && userObject != null)
            {
                foreach (Media media in userObject.MediaList)
                    items.Add(new MultimediaItem(media.path, media.type));
            }
        }

        /// <summary>
        /// The media files of the object, detached ones included (isDeleted).
        /// </summary>
        public IEnumerable<MultimediaItem> Multimedia
        {
            get { return items; }
        }

        private MultimediaItem Find(string path)
        {
            foreach (MultimediaItem item in items)
                if (Common.CompareFilePaths(item.name, path) == 0)
                    return item;
            return null;
        }

        /// <summary>
        /// Attaches a file unless it is attached already; false when it was.
        /// </summary>
        public bool AddMultimediaIfNotExist(string path, string mimeType)
        {
            MultimediaItem item = Find(path);
            if (item != null && !item.isDeleted)
                return false;

            if (item != null)
                item.isDeleted = false;
            else
                AddMultimedia(path, mimeType);

            if (saveImmediately)
                Save();
            return true;
        }

        /// <summary>
        /// Attaches a file (written to the object by Save).
        /// </summary>
        public void AddMultimedia(string path, string mimeType)
        {
            MultimediaItem item = new MultimediaItem(path, mimeType);
            item.isNew = true;
            items.Add(item);
        }

        /// <summary>
        /// Detaches a file from the object; with deleteFile the file itself is deleted too. False
        /// when the file is not attached.
        /// </summary>
        public bool DeleteMultimedia(string path, bool deleteFile)
        {
            MultimediaItem item = Find(path);
            if (item == null || item.isDeleted)
                return false;

            item.isDeleted = true;
            if (deleteFile && File.Exists(path))
                File.Delete(path);

            if (saveImmediately)
                Save();
            return true;
        }

        /// <summary>
        /// Writes the attached and detached files to the object.
        /// </summary>
        public void Save()
        {
            if (userObject == null)
                return;

            foreach (MultimediaItem item in items)
            {
                if (item.isDeleted && !item.isNew)
                {
                    foreach (Media media in userObject.MediaList)
                    {
                        if (Common.CompareFilePaths(media.path, item.name) == 0)
                        {
                            userObject.RemoveMedia(media);
                            break;
                        }
                    }
                }
                else if (!item.isDeleted && item.isNew)
                {
                    Media media = new Media();
                    media.path = item.name;
                    media.type = item.mimeType;
                    if (userObjectsManager != null)
                        userObjectsManager.AddMediaToUserObject(media, userObject);
                }
            }

            // What is written is now the object's own state.
            items.RemoveAll(delegate(MultimediaItem item) { return item.isDeleted; });
            foreach (MultimediaItem item in items)
                item.isNew = false;
        }
    }
}
