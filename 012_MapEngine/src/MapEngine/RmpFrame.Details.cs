using System;
using System.Drawing;

namespace MapEngine
{
    public partial class RmpFrame
    {
        /// <summary>
        /// Detail choices of the RMP package, with the same values as the downloaders' own.
        /// </summary>
        public enum DetailsType
        {
            DG_Best = 1,
            DG_Better,
            DG_Good,
            NG_24000,
            NG_100000,
            NG_Both,
            OSM_Best,
            OSM_Better,
            OSM_Good,
            OCM_Best,
            OCM_Better,
            OCM_Good
        }

        private Rectangle scrRect = Rectangle.Empty;

        /// <summary>
        /// The frame on the screen, in view pixels. Setting it (a drag of the frame) moves the
        /// frame on the ground to what lies under the new rectangle.
        /// </summary>
        public Rectangle ScrRect
        {
            get { return scrRect; }
            set
            {
                scrRect = value;
                MWorldRect world;
                if (isActive && ScreenToWorld(value, out world))
                    worldRect = world;
            }
        }

        public DetailsType DGDetailsType
        {
            get { return (DetailsType)RmpDownloaderDG.detailsType; }
            set { RmpDownloaderDG.detailsType = (RmpDownloaderBase.DetailsType)value; }
        }

        public DetailsType NGDetailsType
        {
            get { return (DetailsType)RmpDownloaderNG.detailsType; }
            set { RmpDownloaderNG.detailsType = (RmpDownloaderBase.DetailsType)value; }
        }

        public int GetMinLevel(DetailsType type)
        {
            return CreateDownloader(type).GetMinLevel((RmpDownloaderBase.DetailsType)type);
        }

        public int GetMaxLevel(DetailsType type)
        {
            return CreateDownloader(type).GetMaxLevel((RmpDownloaderBase.DetailsType)type);
        }

        /// <summary>
        /// Estimated size in bytes of the package of the frame's area from the named provider
        /// ("DG", "NG", "OSM" or "OCM", or the provider's full name) at its current details.
        /// </summary>
        public double FileSize(string providerName)
        {
            return CreateDownloader(providerName).CalculateImagesSizeForCurrentDetailsType(this.worldRect);
        }

        /// <summary>
        /// Lowest level of the package from the named provider at its current details.
        /// </summary>
        public int GetMinLevel(string providerName)
        {
            RmpDownloaderBase downloader = CreateDownloader(providerName);
            return downloader.GetMinLevel(downloader.DetailsType_);
        }

        /// <summary>
        /// Highest level of the package from the named provider at its current details.
        /// </summary>
        public int GetMaxLevel(string providerName)
        {
            RmpDownloaderBase downloader = CreateDownloader(providerName);
            return downloader.GetMaxLevel(downloader.DetailsType_);
        }

        private static RmpDownloaderBase CreateDownloader(string providerName)
        {
            string name = providerName.ToUpper();
            if (name.StartsWith("NG") || name.StartsWith("NATIONALGEOGRAPHIC"))
                return new RmpDownloaderNG("", "", "", "");
            if (name.StartsWith("OSM"))
                return new RmpDownloaderOSM("", "", "", "");
            if (name.StartsWith("OCM"))
                return new RmpDownloaderOCM("", "", "", "");
            return new RmpDownloaderDG("", "", "", "");
        }

        private static RmpDownloaderBase CreateDownloader(DetailsType type)
        {
            if (type <= DetailsType.DG_Good)
                return new RmpDownloaderDG("", "", "", "");
            if (type <= DetailsType.NG_Both)
                return new RmpDownloaderNG("", "", "", "");
            if (type <= DetailsType.OSM_Good)
                return new RmpDownloaderOSM("", "", "", "");
            return new RmpDownloaderOCM("", "", "", "");
        }

        /// <summary>
        /// The frame and its buttons are drawn by the 3-D renderer; the map view draws them from
        /// ScrRect and the buttons' states instead.
        /// </summary>
        private unsafe void DrawScreenRect(IDirect3DDevice9* device)
        {
        }

        private unsafe void DrawButton(RmpFrame.ButtonType type, IDirect3DDevice9* device)
        {
        }

        /// <summary>
        /// The frame holds no textures of its own.
        /// </summary>
        private void Release()
        {
            this.isActive = false;
        }
    }
}
