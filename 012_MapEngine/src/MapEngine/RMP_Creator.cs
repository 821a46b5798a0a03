/*
 * Prepares ground-overlay images for RMP creation; each GroundOverlay gives an image source plus
 * its north, south, east and west bounds and a rotation. DownloadAndConvertFiles walks the
 * overlays and downloads HTTP images into a cache folder through WebTools. It converts any image
 * that is not already JPEG into a 24-bit JPEG and rewrites each overlay's icon to the resulting
 * local path. RMPCreator also keeps a cancel flag, which Cancel sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using ManagedTools;
using System.Windows.Forms;


namespace MapEngine
{
    public class GroundOverlay
    {
        public Double north;
        public Double south;
        public Double east;
        public Double west;
        public Double rotation;
        public String icon;

        public GroundOverlay()
        {
            north = Double.MinValue;
            south = Double.MinValue;
            east = Double.MinValue;
            west = Double.MinValue;
            icon = null;
        }
    }

    

    public partial class RMPCreator
    {
        bool cancel;

        public RMPCreator()
        {
            this.cancel = false;
        }

        public void Cancel()
        {
            this.cancel = true;
        }

        private void DownloadAndConvertFiles(List<GroundOverlay> groundOverlays,String cachePath)
        {
            int i = 0;
            foreach (GroundOverlay groundOverlay in groundOverlays)
            {
                String url = groundOverlay.icon;
               
                // The extension is lowercased, so .JPG and .JPEG files also skip conversion.
                String ext = Path.GetExtension(url).ToLower();
            
            if (url.StartsWith("http://"))
            {
                String filePath = cachePath + "\\" + i + ext;
                
                groundOverlay.icon = filePath;
                int size = 0;
                if ( !DownloadFile(url, filePath, ref size))
                    throw new Exception("File failed to load");

                if (ext != ".jpg" && ext != ".jpeg")
                {
                    String convertPath = cachePath + "\\" + i + ".jpg";
                    ConvertToCorrectFormat(groundOverlay.icon,convertPath);
                    groundOverlay.icon = convertPath;
                }
                i++;
            }
            else
            {
                if (ext != ".jpg" && ext != ".jpeg")
                {
                    String convertPath = cachePath + "\\" + i + ".jpg";
                    ConvertToCorrectFormat(groundOverlay.icon,convertPath);
                    groundOverlay.icon = convertPath;
                    i++;
                };
            }
            }
        }
        /// <summary>
        /// Returns false for the three listed results and for any exception. Every other result
        /// writes the first size bytes of the downloaded buffer to filename, creating its folder
        /// first if needed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool DownloadFile(string url,String filename,ref int size)
        {
            try
            {
                byte[] ptr = null;
                switch (WebTools.DownloadData(url, ref ptr, ref size, 0, 0))
                {

                    case DownloadResult.BadRespStatus:

                    case DownloadResult.DownloadAborted:

                    case DownloadResult.BadResponse:

                        return false;

                }
                String directory = Path.GetDirectoryName(filename);
                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                FileStream fileStream = new FileStream(filename, FileMode.Create);


                fileStream.Write(ptr, 0, size);
                fileStream.Flush();
                fileStream.Close();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Redraws the image onto a 24-bit RGB bitmap, which drops any alpha channel, and saves
        /// that as JPEG to dstFile; the source file is only read.
        /// </summary>
        private void ConvertToCorrectFormat(String srcFile,String dstFile)
        {

            Bitmap srcBmp = new Bitmap(srcFile);
            Bitmap colortrBmp = new Bitmap(srcBmp.Width,srcBmp.Height,System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Graphics gr = Graphics.FromImage(colortrBmp);
            Rectangle rect = new Rectangle(0, 0, srcBmp.Width, srcBmp.Height);
            gr.DrawImage(srcBmp, rect, 0, 0, srcBmp.Width, srcBmp.Height, GraphicsUnit.Pixel);
            srcBmp.Dispose();

            colortrBmp.Save(dstFile, ImageFormat.Jpeg);
            colortrBmp.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            
        }

    }
}
