/*
 * Shows a media file as a fixed-size button: an image file becomes a scaled thumbnail, while
 * audio, recordings, video and .txt files get a stock icon and caption. The constructor sets the
 * button size first, because both SetPicture overloads size their output from FixedSize.
 * Double-clicking opens the file through Utils.Common.OpenFile. The tooltip content is built only
 * when it is about to appear, from the file name, the objects manager and the original image size
 * recorded while loading.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapSend.Utils;
using UserObjectsBase;
using MapSend.CommonControls;
using MapSend.Properties;
using System.IO;

namespace MapSend.Multimedia
{
    /// <summary>
    /// The button that shows the picture and opens the media file by DoubleClick
    /// </summary>
    public class PictureButton3 : ButtonItem
    {
        /// <summary>
        /// Border for ButtonItem
        /// </summary>
        private const int borderSize = 12;

        /// <summary>
        /// MediaName 
        /// </summary>
        private string mediaFileName;

        /// <summary>
        /// SrcImage Size
        /// </summary>
        private Size srcImageSize;

        /// <summary>
        /// UserObjectsManager
        /// </summary>
        private UserObjectsManager userObjectsManager;

        /// <summary>
        /// Super Tooltip
        /// </summary>
        private SuperTooltip tooltip;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fileName">Full Path to File</param>
        /// <param name="bigSize">Whether the bigger button size is used</param>
        /// <param name="userObjectsManager">UserObjectsManager</param>
        public PictureButton3(string fileName, bool bigSize, UserObjectsManager userObjectsManager)
        {
            this.mediaFileName = fileName;
            this.userObjectsManager = userObjectsManager;
            if (bigSize)
            {
                // The size has to be set before SetPicture, which draws and scales against
                // FixedSize.
                FixedSize = new Size(118, 118);
            }
            else
            {
                FixedSize = new Size(100, 100);
            }
            // All instances share the same option group name.
            OptionGroup = "PictureButton3";
            DoubleClick += new EventHandler(OnDoubleClick);
            SetPicture(fileName);
            //tooltip
            SuperTooltipInfo tooltipInfo = new SuperTooltipInfo();
            this.tooltip = new SuperTooltip();
            tooltip.SetSuperTooltip(this, tooltipInfo);
            tooltip.MaximumWidth = 500;
            tooltip.TooltipDuration = borderSize;
            tooltip.DefaultFont = new Font("Arial", 10, FontStyle.Regular);
            // Content is filled in for each display, so the tooltip starts from an empty
            // SuperTooltipInfo.
            tooltip.BeforeTooltipDisplay +=
                new SuperTooltipEventHandler(tooltip_BeforeTooltipDisplay);
        }

        /// <summary>
        /// gets media file name
        /// </summary>
        public string MediaName
        {
            get { return mediaFileName; }
        }

        /// <summary>
        /// Orginal size of picture
        /// </summary>
        public Size SrcImageSize
        {
            get { return srcImageSize; }
        }

        /// <summary>
        /// Loads picture into the button
        /// </summary>
        /// <param name="fileName">Full path to the image</param>
        private void SetPicture(string fileName)
        {
            // Known media extensions go to the typed overload and ".txt", compared
            // case-insensitively, gets the text icon; if Image is still null afterwards the method
            // returns.
            string fileExt = Path.GetExtension(fileName);
            MediaType mediaType = MediaUtils.GetMediaTypeByExt(fileExt);
            if (mediaType != MediaType.Unknown)
            {
                this.SetPicture(fileName, mediaType);
            }
            else if (fileExt.ToLower() == ".txt")
            {
                Image = Resources.imageText;
                ImagePosition = eImagePosition.Top;
                Text = Resources.stringMediaTypeText;
            }
            if (Image == null)
            {
                return;
            }
            Size srcSize = new Size(Image.Width, Image.Height);
            // The usable area is FixedSize minus borderSize in each dimension, and larger images
            // are shrunk, never enlarged, by dividing both sides by the larger ratio: a 128x64
            // icon in a 100 button gives ratios 1.45 and 0.73 against 88, so it becomes 88x44.
            Size resizedSize = new Size(FixedSize.Width - borderSize, FixedSize.Height - borderSize);
            if (srcSize.Width > resizedSize.Width || srcSize.Height > resizedSize.Height)
            {
                double ratioWidth = ((double)srcSize.Width) / resizedSize.Width;
                double ratioHeight = ((double)srcSize.Height) / resizedSize.Height;
                double biggestRatio = Math.Max(ratioWidth, ratioHeight);
                srcSize.Width = (int)Math.Floor(srcSize.Width / biggestRatio);
                srcSize.Height = (int)Math.Floor(srcSize.Height / biggestRatio);
                ImageFixedSize = srcSize;
            }
        }

        /// <summary>
        /// Loads picture into the button
        /// </summary>
        /// <param name="fileName">Full path to the image</param>
        /// <param name="mediaType">Type of the media file</param>
        private void SetPicture(string fileName, MediaType mediaType)
        {
            switch (mediaType)
            {
                case MediaType.Image:
                    try
                    {
                        // Backslashes become the platform's separator before the file is opened.
                        Bitmap srcImage = new Bitmap(fileName.Replace('\\', Path.DirectorySeparatorChar));
                        Bitmap dstImage = new Bitmap(FixedSize.Width, FixedSize.Height);
                        Graphics g = Graphics.FromImage(dstImage);
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                        // Only this branch assigns srcImageSize, so other media keep the default
                        // empty size.
                        srcImageSize = srcImage.Size;
                        // Fits the longer side to the canvas and keeps proportions, while Math.Min
                        // stops small images growing: 400x200 on a 100x100 canvas draws 100x50 at
                        // (0,25), and 40x20 stays 40x20 at (30,40).
                        int biggestSize = Math.Max(srcImageSize.Width, srcImageSize.Height);
                        int width = Math.Min(dstImage.Width * srcImageSize.Width / biggestSize, srcImage.Width);
                        int heigh = Math.Min(dstImage.Height * srcImageSize.Height / biggestSize, srcImage.Height);
                        Rectangle rect = new Rectangle((dstImage.Width - width) / 2, (dstImage.Height - heigh) / 2, width, heigh);
                        g.DrawImage(srcImage, rect);
                        // The canvas is the full button size, so the calling overload then shrinks
                        // it to the bordered area, e.g. 100x100 to 88x88.
                        this.Image = dstImage;
                        ImagePosition = eImagePosition.Top;
                        srcImage.Dispose();
                    }
                    catch
                    {
                        // Any failure while loading or drawing falls back to the generic image
                        // icon and caption.
                        Image = Resources.imageImage;
                        ImagePosition = eImagePosition.Top;
                        Text = Resources.stringMediaTypeImage;
                    }
                    break;
                case MediaType.Audio:
                // Recordings share the audio icon and caption.
                case MediaType.Recording:
                    Image = Resources.imageAudio;
                    ImagePosition = eImagePosition.Top;
                    Text = Resources.stringMediaTypeAudio;
                    break;
                case MediaType.Video:
                    Image = Resources.imageVideo;
                    ImagePosition = eImagePosition.Top;
                    Text = Resources.stringMediaTypeVideo;
                    break;
            }
        }

        /// <summary>
        /// Opens the file through the shared helper; the double-click handler calls this too.
        /// </summary>
        public void ShowMedia()
        {
            Utils.Common.OpenFile(mediaFileName);
        }

        /// <summary>
        /// Doubleclick eventhandler
        /// </summary>
        private void OnDoubleClick(object sender, EventArgs e)
        {
            ShowMedia();
        }

        /// <summary>
        /// Tooltip processing
        /// </summary>
        /// <param name="sender">SuperTooltip</param>
        /// <param name="e">SuperTooltipEventArgs</param>
        private void tooltip_BeforeTooltipDisplay(object sender, SuperTooltipEventArgs e)
        {
            // A position below the cursor's screen Y is pulled up to 25 pixels below the cursor,
            // and positions at or above it are kept.
            if (e.Location.Y > Cursor.Position.Y)
            {
                e.Location.Y = Cursor.Position.Y + 25;
            }
            SuperTooltipInfo displayTooltipInfo = ToolTipCreator.CreateMultimediaTip(
                this.mediaFileName, userObjectsManager, srcImageSize);
            // Copies the four fields into the event's own info object, which is the one shown.
            e.TooltipInfo.BodyImage = displayTooltipInfo.BodyImage;
            e.TooltipInfo.BodyText = displayTooltipInfo.BodyText;
            e.TooltipInfo.HeaderText = displayTooltipInfo.HeaderText;
            e.TooltipInfo.Color = displayTooltipInfo.Color;
        }
    }
}
