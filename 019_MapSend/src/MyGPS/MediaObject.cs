using System.IO;

using MapSend.Multimedia;

namespace MapSend.Utils
{
    /// <summary>
    /// A media file met by a sync (on the PC or on the unit): its full path and size; the type
    /// comes from the file's extension.
    /// </summary>
    public class MediaObject
    {
        public string fileName;
        public long size;

        public MediaObject(string fileName, long size)
        {
            this.fileName = fileName;
            this.size = size;
        }

        public MediaType Type
        {
            get { return MediaUtils.GetMediaTypeByExt(Path.GetExtension(fileName)); }
        }
    }
}
