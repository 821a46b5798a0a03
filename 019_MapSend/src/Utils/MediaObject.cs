using System.IO;
using MapSend.Multimedia;

namespace MapSend.Utils
{
    /// <summary>
    /// A media file met while listing the objects to synchronize (on the PC or on a unit): its
    /// path, its size and its kind of media.
    /// </summary>
    public class MediaObject
    {
        public string fileName;
        public long fileSize;

        public MediaObject(string fileName, long fileSize)
        {
            this.fileName = fileName;
            this.fileSize = fileSize;
        }

        /// <summary>
        /// The kind of media, from the file's extension.
        /// </summary>
        public MediaType Type
        {
            get { return MediaUtils.GetMediaTypeByExt(Path.GetExtension(fileName)); }
        }

        /// <summary>
        /// Share of the synchronization work: one for every 100 KB begun (a waypoint weighs one,
        /// a track fifty).
        /// </summary>
        public int Weight
        {
            get { return (int)(fileSize / 102400) + 1; }
        }
    }
}
