using System.Collections.Generic;
using System.IO;

using MapEngine;
using MapSend.Multimedia;
using MapSend.MyGPS;

namespace MapSend.Utils
{
    /// <summary>
    /// An object found in the GPX files of a unit (udsObject), or a media file on it
    /// (mediaObject), as listed by GPXObjectsList.
    /// </summary>
    public class GPXObjectInfo
    {
        /// <summary>
        /// What a GPX file says of one of its objects.
        /// </summary>
        public class GPXUserObjectInfo
        {
            /// <summary>Unique name of the object on the unit (a geocache's waypoint code).</summary>
            public string uniqID = "";
            public string name = "";
            public UserDataType type;
            /// <summary>The GPX file that holds the object.</summary>
            public string gpxFileName;
            /// <summary>Names of the media files linked to the object; null when none.</summary>
            public List<string> attachedMedia;

            /// <summary>
            /// Takes over the media of another entry of the same object.
            /// </summary>
            public void ConcatMedia(GPXUserObjectInfo other)
            {
                if (other.attachedMedia == null)
                    return;
                if (attachedMedia == null)
                    attachedMedia = new List<string>();
                attachedMedia.AddRange(other.attachedMedia);
            }
        }

        public GPXUserObjectInfo udsObject;
        public MediaObject mediaObject;

        /// <summary>
        /// Kind of the object (Media for a media file).
        /// </summary>
        public UserDataType Type
        {
            get
            {
                if (udsObject != null)
                    return udsObject.type;
                return UserDataType.Media;
            }
        }

        /// <summary>
        /// Kind of media of a media file; Unknown for the other objects.
        /// </summary>
        public MediaType MediaType
        {
            get { return mediaObject != null ? mediaObject.Type : MediaType.Unknown; }
        }

        /// <summary>
        /// Name of the object (a media file's name without its folder).
        /// </summary>
        public string Name
        {
            get
            {
                if (udsObject != null)
                    return udsObject.name;
                if (mediaObject != null)
                    return Path.GetFileName(mediaObject.fileName);
                return "";
            }
        }

        /// <summary>
        /// Share of the synchronization work (MyGPS.ObjectsWeights; a media file by its size).
        /// </summary>
        public int Weight
        {
            get
            {
                if (mediaObject != null)
                    return mediaObject.Weight;
                return UserObjectsList.UserObjectInfo.WeightOf(Type);
            }
        }
    }
}
