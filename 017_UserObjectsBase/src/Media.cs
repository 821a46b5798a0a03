/*
 * Represents one media file attached to user objects. It stores the file's path and type, converts
 * between the parser's GPXMedia and this class, and produces a serializable snapshot. Every
 * constructor takes a fresh ID from a static counter, so IDs are unique only within one run; the
 * snapshot leaves the ID out and records the IDs of the attached user objects instead. On import
 * the type becomes a MIME type derived from the file extension. On export it stays unchanged for
 * Compass and otherwise collapses to a Picture, Video or Sound category.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using GPXParser;
using System.Collections.ObjectModel;

namespace UserObjectsBase
{
    public class Media
    {
        private uint id;
        /// <summary>
        /// Shared counter incremented by every constructor, so the copy constructor gives the copy
        /// a new ID rather than the source's ID.
        /// </summary>
        private static uint newId;
        public string path = "";
        public string type = "";

        internal List<UserObject> userObjects = new List<UserObject>();

        public Media()
        {
            id = newId++;
        }

        /// <summary>
        /// Compares path and type only, ignoring ID and attachments. This is an overload, not an
        /// override of Object.Equals, so collections that use the default comparer still compare
        /// Media instances by reference.
        /// </summary>
        public bool Equals(Media other)
        {
            if (this.path == other.path && this.type == other.type)
            {
                return true;
            }
            return false;
        }

        public ReadOnlyCollection<UserObject> UserObjects
        {
            get { return userObjects.AsReadOnly(); }
        }

        public uint ID
        {
            get { return id; }
        }

        /// <summary>
        /// Copies only path and type; ID and attached objects are left as they are.
        /// </summary>
        internal void Copy(Media other)
        {
            path = other.path;
            type = other.type;
        }

        public Media(Media other)
        {
            id = newId++;
            Copy(other); 
        }

        internal Media(GPXMedia gpxMedia)
        {
            id = newId++;

            path = gpxMedia.Path;
            type = gpxMedia.Type;
            // Replaces the parsed type whenever the extension is recognised; for example, path
            // "a.png" with type "Picture" becomes "image/png".
            type = CorrectType(type, path);
        }

        /// <summary>
        /// Unlinks in both directions: this media is removed from each attached object's media
        /// list, and then its own list of objects is cleared.
        /// </summary>
        internal void Delete()
        {
            foreach (UserObject userObj in userObjects)
            {
                userObj.mediaList.medias.Remove(this);
            }
            userObjects.Clear();
        }

        internal GPXMedia CreateGPXMedia(XmlDocument xmlDocument, ExportDirection exportDirection)
        {
            GPXParser.GPXMedia mediaExtension = new GPXMedia(xmlDocument, exportDirection == ExportDirection.ToCompass);
            mediaExtension.Path = path;
            // Compass receives the stored MIME type unchanged; other targets get the category, so
            // "image/jpeg" is written as "Picture".
            if (exportDirection == ExportDirection.ToCompass)
            {
                mediaExtension.Type = type;
            }
            else
            {
                mediaExtension.Type = CorrectType(type);
            }
            return mediaExtension;
        }

        internal MediaSerialInfo SerialInfo
        {
            get
            {
                MediaSerialInfo info = new MediaSerialInfo();
                info.path = path;
                info.type = type;
                // Records each attached object's ID rather than the object itself.
                foreach (UserObject userObj in userObjects)
                {
                    info.attachedObjsIds.Add(userObj.ID);
                }
                return info;
            }
        }


        [Serializable]
        internal class MediaSerialInfo : ISerializable
        {
            public string path = "";
            public string type = "";
            public List<uint> attachedObjsIds = new List<uint>();

            public MediaSerialInfo()
            {
            }

            private MediaSerialInfo(SerializationInfo info, StreamingContext context)
            {
                path = info.GetString("path");
                type = info.GetString("type");
                // Data without an "attachedObjsIds" entry makes GetValue throw; the catch then
                // keeps the empty list.
                try
                {
                    attachedObjsIds = (List<uint>)info.GetValue("attachedObjsIds", typeof(List<uint>));
                }
                catch { }
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("path", path);
                info.AddValue("type", type);
                info.AddValue("attachedObjsIds", attachedObjsIds, typeof(List<uint>));
            }
        }

        /// <summary>
        /// Maps MIME types to categories without regard to case; any other value, including a
        /// category name, is returned unchanged.
        /// </summary>
        private string CorrectType(string type)
        {
            switch (type.ToLower())
            {
                case "image/jpeg":
                case "image/gif":
                case "image/bmp":
                case "image/png":
                    return "Picture";

                case "video/x-msvideo":
                case "video/mpeg":
                case "video/x-ms-wmv":
                case "video/mp4v-es":
                    return "Video";

                case "audio/x-wav":
                case "audio/mpeg":
                case "audio/x-ms-wma":
                case "audio/aac":
                case "audio/amr":
                    return "Sound";

                default:
                    return type;
            }
        }

        private string CorrectType(string type, string path)
        {
            // GetExtension returns the extension with its leading dot, or an empty string when
            // there is none. The switch is case-sensitive, so "photo.JPG" keeps the incoming type.
            string extension = Path.GetExtension(path);
            switch (extension)
            {
                case ".jpg":
                    return "image/jpeg";
                case ".jpeg":
                    return "image/jpeg";
                case ".gif":
                    return "image/gif";
                case ".bmp":
                    return "image/bmp";
                case ".png":
                    return "image/png";

                case ".wav":
                    return "audio/x-wav";
                case ".mp3":
                    return "audio/mpeg";
                case ".wma":
                    return "audio/x-ms-wma";
                case ".aac":
                    return "audio/aac";
                case ".amr":
                    return "audio/amr";

                case ".avi":
                    return "video/x-msvideo";
                case ".mpg":
                    return "video/mpeg";
                case ".mpeg":
                    return "video/mpeg";
                case ".wmv":
                    return "video/x-ms-wmv";
                case ".mp4":
                    return "video/mp4v-es";

                default:
                    return type;
            }
        }
    }
}
