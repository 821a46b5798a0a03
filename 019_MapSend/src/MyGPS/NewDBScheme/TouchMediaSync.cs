using System;

using MapSend.Multimedia;

namespace MapSend.MyGPS.NewDBScheme
{
    /// <summary>
    /// Media of a Touch unit live under its Multimedia folder: images in Images, audio and
    /// recordings in Audio, video in Video. The geocache description images that a sync writes
    /// under Images\Geocaches are no user media and are not listed.
    /// </summary>
    public class TouchMediaSync : MassStorageMediaSync
    {
        public TouchMediaSync()
            : base(Communication.DeviceProtocol.DeviceModel.Touch)
        {
        }

        public override bool IsMediaSyncPossible
        {
            get { return true; }
        }

        protected override bool AcceptRemoteMediaAtEnumeration(string filePath)
        {
            return filePath.ToLower().IndexOf("\\geocaches\\") < 0;
        }

        protected override string RemoteMediaFolder
        {
            get { return Communication.CurrentDevice.Device.GetSpecialFolderPath(Communication.DeviceProtocol.SpecialFolder.Multimedia) + "\\"; }
        }

        protected override string GetRemoteMediaFolderByType(MediaType mediaType)
        {
            switch (mediaType)
            {
                case MediaType.Image:
                    return RemoteMediaFolder + "Images\\";
                case MediaType.Audio:
                case MediaType.Recording:
                    return RemoteMediaFolder + "Audio\\";
                case MediaType.Video:
                    return RemoteMediaFolder + "Video\\";
                default:
                    return RemoteMediaFolder;
            }
        }
    }
}
