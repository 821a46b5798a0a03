/*
 * Holds the icon images of a folder in an ImageList and remembers which icons were picked most
 * recently. Names listed in a saved Order.txt load first, then any other PNG in the folder, so the
 * saved order becomes the image order. Each pick stamps an icon with a rising counter,
 * GetRecentIndices orders icons by those stamps, and Save, also run from the finalizer, writes
 * that order back to Order.txt. fileName and usedIndex grow only together with imageList.Images,
 * so one index means the same icon in all three.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using UserObjectsBase;

namespace MapSend.Utils
{
    public class IconsImageList
    {
        /// <summary>
        /// Next stamp for a pick. It starts at 1, so a stamp of 0 in usedIndex means never picked.
        /// </summary>
        private int operationNumber = 1;
        string defaultFileName = null;
        private List<string> fileName;
        private ImageList imageList;
        private List<int> usedIndex;

        ~IconsImageList()
        {
            Save();
        }
        
        /// <summary>
        /// Writes every icon name, one per line, with the most recently picked first and
        /// never-picked ones last. Any I/O error is swallowed.
        /// </summary>
        public void Save()
        {
            List<int> recentIndices = GetRecentIndices();
            try
            {
                StreamWriter sw = File.CreateText(defaultFileName);
                for (int i = 0; i < recentIndices.Count; i++)
                {
                    string imageName = fileName[recentIndices[i]].Replace('/', ' ');
                    sw.WriteLine(imageName);
                }
                sw.Close();
            }
            catch { }
        }

        /// <summary>
        /// iconsDirectory is joined to file names by plain concatenation, so it has to end with a
        /// separator. Order.txt lines are bare icon names with ".png" appended; the folder scan
        /// that follows skips names already loaded.
        /// </summary>
        public IconsImageList(string iconsDirectory, Size iconsSize)
        {
            fileName = new List<string>();
            usedIndex = new List<int>();

            imageList = new ImageList();
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = iconsSize;

            defaultFileName = iconsDirectory + "Order.txt";
            if (File.Exists(defaultFileName))
            {
                StreamReader sr = File.OpenText(defaultFileName);
                while (true)
                {
                    string str = sr.ReadLine();
                    if (str == null) break;

                    AddIconFile(iconsDirectory + str + ".png");

                }
                sr.Close();
            }

            string[] files = Directory.GetFiles(iconsDirectory, "*.png", SearchOption.TopDirectoryOnly);
            foreach (string file in files)
            {
                AddIconFile(file);
            }
        }

        /// <summary>
        /// Returns false for a path without a dot, an unsupported name, a name already loaded
        /// (ignoring case) or an image that fails to load. The name is the text after the last
        /// slash or backslash, up to the first dot: "icons\Flag.png" gives "Flag" before
        /// CorrectIconName runs.
        /// </summary>
        public bool AddIconFile(String file)
        {
            string name = null;
            try
            {
                // Under Mono the folder keeps its backslashes and the file joins it with a slash.
                name = file.Substring(file.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                name = name.Substring(0, name.IndexOf('.'));
            }
            catch
            {
                return false;
            }

            name = CorrectIconName(name);
            if (name == null)
            {
                return false;
            }

            for (int i = 0; i < fileName.Count; i++)
            {
                if (fileName[i].ToLower() == name.ToLower())
                {
                    return false;
                }
            }

            try
            {
                Bitmap bitmap = new Bitmap(file.Replace('\\', Path.DirectorySeparatorChar));
                Common.CorrectBitmapTransparency(bitmap);
                imageList.Images.Add(bitmap);
            }
            catch (Exception)
            {
                return false;
            }
            // Added only after the bitmap loads, which keeps the three lists aligned.
            fileName.Add(name);
            imageList.Images.SetKeyName(imageList.Images.Count - 1, name);
            usedIndex.Add(0);
            return true;
        }

        public ImageList ImageList
        {
            get { return imageList; }
        }

        public List<string> FileNames
        {
            get { return fileName; }
        }

        public Image GetIconByName(string name)
        {
            int index = 0;
            name = name.ToLower();
            foreach (string key in imageList.Images.Keys)
            {
                if (key.ToLower() == name)
                {
                    return imageList.Images[index];
                }
                index++;
            }
            return null;
        }

        /// <summary>
        /// Maps a file or type name to its canonical form, or to null if unsupported. A "found_"
        /// prefix in any case becomes "Found_" when a supported geocache type follows it.
        /// </summary>
        private string CorrectIconName(string name)
        {
            if (IconsTypes.IsWaypointTypeSupported(name))
            {
                return UserObjectsBase.Utils.GetWaypointType(name, false);
            }
            else if (IconsTypes.IsGeocacheTypeSupported(name))
            {
                return UserObjectsBase.Utils.GetGeocacheType(name);
            }
            else if (name.ToLower().StartsWith("found_") && IconsTypes.IsGeocacheTypeSupported(name.Substring(6)))
            {
                return "Found_" + UserObjectsBase.Utils.GetGeocacheType(name.Substring(6));
            }
            return null;
        }

        /// <summary>
        /// Unlike GetIconByName, it first normalizes the name through CorrectIconName; it returns
        /// -1 for names that are unsupported or not loaded.
        /// </summary>
        public int GetImageIndex(string name)
        {
            name = CorrectIconName(name);
            if (name == null)
            {
                return -1;
            }

            name = name.ToLower();
            int index = 0;
            foreach (string key in imageList.Images.Keys)
            {
                if (key.ToLower() == name)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        public bool ImageSelected(string imageName)
        {
            imageName = imageName.ToLower();
            int i = 0;
            foreach (string key in imageList.Images.Keys)
            {
                if (key.ToLower() == imageName)
                {
                    usedIndex[i] = operationNumber++;
                    return true;
                }
                i++;
            }
            return false;
        }

        /// <summary>
        /// The index must be a valid icon index; nothing checks its range.
        /// </summary>
        public void ImageSelected(int index)
        {
            usedIndex[index] = operationNumber++;
        }

        /// <summary>
        /// Returns 0 both for an icon never picked and for a name not in the list.
        /// </summary>
        public int GetUsedIndex(string imageName)
        {
            imageName = imageName.ToLower();
            int i = 0;
            foreach (string key in imageList.Images.Keys)
            {
                if (key.ToLower() == imageName)
                {
                    return usedIndex[i];
                }
                i++;
            }
            return 0;
        }

        /// <summary>
        /// Each pass takes the largest stamp below the last one taken, starting from a bound of
        /// 10,000,000, so picked icons come out newest first. Stamps are unique, so no icon
        /// repeats. Passes stop when no stamp above 0 is left, and never-picked icons then follow
        /// in load order. Example: stamps [0, 5, 2, 0] give [1, 2, 0, 3].
        /// </summary>
        public List<int> GetRecentIndices()
        {
            List<int> recent = new List<int>();

            int prevIndex = 10000000;
            while (true)
            {
                int maxIndex = -1;
                int maxIndexIndex = -1;
                for (int i = 0; i < usedIndex.Count; i++)
                {
                    if (usedIndex[i] > maxIndex &&
                        usedIndex[i] < prevIndex)
                    {
                        maxIndex = usedIndex[i];
                        maxIndexIndex = i;
                    }
                }
                if (maxIndex <= 0)
                {
                    break;
                }
                prevIndex = maxIndex;
                recent.Add(maxIndexIndex);
            }
            for (int i = 0; i < usedIndex.Count; i++)
            {
                if (usedIndex[i] == 0)
                {
                    recent.Add(i);
                }
            }

            return recent;
        }
    }
}
