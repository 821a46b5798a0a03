/*
 * Holds download helpers that report outcomes as DownloadResult codes, a lazily filled auth key,
 * and CorrectTexture, which decodes an image, stretches equal horizontal bands of it into rows
 * given by a pixel table on a 256x256 canvas, and re-encodes the result as PNG.
 */
using System;
using System.IO;
using System.Drawing;


namespace ManagedTools
{
    /// <summary>
    /// Each value is numbered explicitly, with Ok as zero.
    /// </summary>
    public enum DownloadResult
    {
        Ok = 0,
        UnknownError = 1,
        TimeoutError = 2,
        Unavailable = 3,
        Forbidden = 4,
        BadRespStatus = 5,
        DownloadAborted = 6,
        BadResponse = 7

    }

    public partial class WebTools
    {

        private static string auth_key = "";
        public static string NGAuthKey
        {
            get
            {
                // Each read that finds the field empty calls SetNGCodeAuthKey before returning it.
                if (auth_key == "")
                {
                    SetNGCodeAuthKey("YOUR_NG_AUTH_KEY");
                }
                return auth_key;    
            }
        }
        

        public static EventHandler UpdateNGAuthKey;
        public static DownloadResult DownloadData(string url, ref byte[] data, ref int dataSize)
        {
            // Forwards to the fuller overload with both extra arguments zero.
            return DownloadData(url, ref data, ref dataSize, 0, 0);
        }

        public static DownloadResult DownloadFile(string url, string filename, ref int dataSize)
        {
            return DownloadFile(url, filename, ref dataSize, 0, 0);
        }

        private unsafe static byte[] CorrectTexture (ref byte[] data, int size, ref int newSize, int* pixelsTable, int tableSize)
        {
            newSize = size;

            // Returns the input unchanged, with newSize equal to size, when the table is null or
            // shorter than two entries, or its first two entries differ by 13 to 19.
            if (tableSize < 2 || pixelsTable == null || pixelsTable[1] - pixelsTable[0] < 20 && pixelsTable[1] - pixelsTable[0]>12)
            {
                return data;
            }
            
                MemoryStream stream = new MemoryStream(data);
            
                Image image = Image.FromStream(stream);
            
                Bitmap newPhoto = new Bitmap(256,256);

                Graphics newPhoto_graphics = Graphics.FromImage(newPhoto);
            
                // With tableSize 4 each source band is 64 pixels; for table {0,40,100,180}, source
                // y 64–128 fills destination y 40–100, and the last band ends at 256.
                float rowHeaderSize = (float)256 / tableSize;

                for (int row = 0; row < tableSize; row ++)
                {
                    RectangleF srcRect = new RectangleF(0, row * rowHeaderSize, 256, rowHeaderSize);

                    float rowEnd;

                    if (row == tableSize - 1)
                        rowEnd = 256;
                    else
                        rowEnd = pixelsTable[row + 1];

                    float rowHeight = rowEnd - pixelsTable[row];

                    RectangleF destRect = new RectangleF(0, pixelsTable[row], 256, rowHeight);


                    newPhoto_graphics.DrawImage(image, destRect, srcRect, GraphicsUnit.Pixel);
                }

                newPhoto_graphics.Dispose();
                // The image is disposed before its stream because GDI+ needs the stream open while
                // the image lives.
                image.Dispose();
                stream.Dispose();

                stream = new MemoryStream();

                newPhoto.Save(stream, System.Drawing.Imaging.ImageFormat.Png);

                newSize = (int)stream.Length;

                newPhoto.Dispose();

                return stream.ToArray();

        }

    }
}
