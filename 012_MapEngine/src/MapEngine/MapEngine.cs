/*
 * Holds several loosely joined parts of a map engine. RmpDownloaderBase and its four subclasses
 * turn a detail setting into a zoom-level range, estimate download size from an image count, and
 * run a download on its own thread, which callers poll through counter properties and steer with
 * Cancel and Pause. Encryptor sends strings through native memory and a native routine in both
 * directions. SkinIconDrawer draws line, point and label styles into small preview bitmaps.
 * DataInfo and TrackLegendInfo read legend thresholds and colors from XML, TrackLegendsContainer
 * keys legends by track, and WaypointCachedData lets a waypoint's descriptive fields and its
 * coordinates be loaded separately.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace MapEngine
{
	/// <summary>
	/// Bundles the arguments of StartDownload into one object, because ParameterizedThreadStart
	/// hands the thread method a single object.
	/// </summary>
	public class RMPMapInfo
	{
		public MWorldRect wr;
		public int minLevel;
		public int maxLevel;
		public string unitID;
		public string cachePath;
		public string rmpFileName;

		public RMPMapInfo(MWorldRect wr, int minLevel, int maxLevel, string unitID, string cachePath, string rmpFileName)
		{
			this.wr = wr;
			this.minLevel = minLevel;
			this.maxLevel = maxLevel;
			this.unitID = unitID;
			this.cachePath = cachePath;
			this.rmpFileName = rmpFileName;
		}
	}

	public unsafe class Encryptor
	{
        /// <summary>
        /// Copies the bytes into native memory, decrypts them in place with the native routine
        /// (false selects decryption), and builds a string from the result. A null array returns
        /// null.
        /// </summary>
        public static unsafe string Decrypt(byte[] bytes)
		{
            if (bytes == null)
                return null;

			int count = bytes.Length;
			byte *p = (byte*)KernelTools.UDS_getMem(count);

			IntPtr ip = new IntPtr((void*)p);
			Marshal.Copy(bytes, 0, ip, count);

            KernelTools.UDS__encrypt_decrypt(p, count, false);
            
            // Reads from the decrypted buffer up to its first zero byte, so any bytes after that
            // zero are not part of the string.
            string line = new string((sbyte*)p);
            // The string already holds its own copy of the characters, so the native buffer can be
            // freed before returning.
            KernelTools.UDS_freeMem(p);

            return line;
		}

        public static unsafe byte[] Encrypt(string buffer)
		{
            if (buffer == null)
                return null;

			// One byte more than the string length makes room for the terminating zero. For "abc",
			// count is 4 and the returned array has 4 bytes.
			int count = buffer.Length + 1;
            sbyte* p = (sbyte*)KernelTools.UDS_getMem(count);

            sbyte* sp2 = ANSIString.Convert(buffer);
            sbyte* phelp1 = p;

            // The zero is written before the loop tests for it, so the terminator ends up inside
            // the buffer that is encrypted.
            while (true)
            {
				sbyte b = *sp2;
                *phelp1 = b;
                sp2++;
                phelp1++;

				if (b == 0)
                    break;
			}

            // Encrypts the whole buffer in place, terminator included (true selects encryption),
            // before it is copied into the managed array.
            KernelTools.UDS__encrypt_decrypt(p, count, true);

			byte[] bytes = new byte[count];

			IntPtr ip = new IntPtr((void*)p);
            Marshal.Copy(ip, bytes, 0, count);
            KernelTools.UDS_freeMem(p);

            return bytes;
		}
	}

	public abstract partial class RmpDownloaderBase
	{
		/// <summary>
		/// The members are numbered 1 to 12 in declaration order. Each downloader maps only its own
		/// group in GetMinLevel and GetMaxLevel, and any other value falls through to that class's
		/// default case.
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

		protected string localizationProviderName;
		protected string localizationProductName;
		protected string localizationCopyright;
		protected string contact;

		/// <summary>
		/// Progress counters and state that derived classes update. The read-only properties below
		/// expose them to callers that poll while the download thread runs.
		/// </summary>
		protected int imagesCount;
		protected int downloadImagesCount;
		protected int packageCount;
		protected int imagesSize;
		protected int downloadImagesSize;
		protected int internetImagesSize;
		protected bool downloadComplete;
		/// <summary>
		/// Plain flags, set through Cancel and the Pause property. Derived classes can read them
		/// because they are protected fields.
		/// </summary>
		protected bool cancel;
		protected bool pause;

		protected int downloadThreadsCount;

		protected LevelInfo[] levelInfos;

		public delegate void RMPCreateComplete();
		public event RMPCreateComplete CreateComplete;
		/// <summary>
		/// Handlers run synchronously on the thread that calls this method. When no handler is
		/// attached, nothing happens.
		/// </summary>
		protected void raise_CreateComplete()
		{
			if (CreateComplete != null)
				CreateComplete();
		}

		public delegate void RMPCacheIsEmpty();
		public event RMPCacheIsEmpty CacheIsEmpty;
		protected void raise_CacheIsEmpty()
		{
			if (CacheIsEmpty != null)
				CacheIsEmpty();
		}

		/// <summary>
		/// Each subclass supplies the size estimate, the detail setting with its level range, and
		/// the work that runs on the download thread.
		/// </summary>
		public abstract double CalculateImagesSize(MWorldRect wr, int minLevel, int maxLevel);
		public abstract double CalculateImagesSizeForCurrentDetailsType(MWorldRect wr);
		public abstract DetailsType DetailsType_
		{
			get;
			set;
		}

		public abstract int GetMinLevel(DetailsType type);
		public abstract int GetMaxLevel(DetailsType type);
		protected abstract int ImageSize();
		protected abstract void Download(object @object);
		protected abstract void CreateRMP(RMPMapInfo rmpMapInfo);

		public RmpDownloaderBase(string localizationProviderName, string localizationProductName, string localizationCopyright, string contact)
		{
			this.localizationProviderName = localizationProviderName;
			this.localizationProductName = localizationProductName;
			this.localizationCopyright = localizationCopyright;
			this.contact = contact;
			downloadThreadsCount = 0;

			downloadImagesCount = 0;
			packageCount = 0;
			downloadImagesSize = 0;
			internetImagesSize = 0;
			downloadComplete = false;
			cancel = false;
			pause = false;
		}

		/// <summary>
		/// Creates the cache folder if needed, then starts Download on a new thread and returns at
		/// once. Results show up only through the counters, DownloadComplete and the events.
		/// </summary>
		public void StartDownload(MWorldRect wr, int minLevel, int maxLevel, string unitID, string cachePath, string rmpFileName)
		{
			if (!Directory.Exists(cachePath))
				Directory.CreateDirectory(cachePath);

			// The thread is not marked as a background thread, so it can keep the process alive
			// until Download returns.
			Thread thread = new Thread(new ParameterizedThreadStart(Download));

			RMPMapInfo rmpMapInfo = new RMPMapInfo(wr, minLevel, maxLevel, unitID, cachePath, rmpFileName);

			thread.Start(rmpMapInfo);
		}

		public int ImagesCount
		{
			get { return imagesCount; }
		}

		public int DownloadImagesCount
		{
			get { return downloadImagesCount; }
		}

		public int PackageCount
		{
			get { return packageCount; }
		}

		public int ImagesSize
		{
			get { return imagesSize; }
		}

		public int DownloadImagesSize
		{
			get { return downloadImagesSize; }
		}

		public int InternetImagesSize
		{
			get { return internetImagesSize; }
		}

		public bool DownloadComplete
		{
			get { return downloadComplete; }
		}

		/// <summary>
		/// Only raises the flag. Nothing in this method waits for the download thread or stops it.
		/// </summary>
		public void Cancel()
		{
			cancel = true;
		}

		public bool Pause
		{
			get { return pause; }
			set { pause = value; }
		}

		/// <summary>
		/// Spreads cached files over a two-level folder tree of 4000 files per top folder and 100
		/// per subfolder. For file 12345: fold1 = 3, fold2 = 120, fold3 = 123 - 120 = 3, fn = 12345
		/// - 12300 = 45, giving cachePath\3\3\45.ext.
		/// </summary>
		protected string GetCurrentFileName(string cachePath, int currentFileNumber, string ext)
		{
			string folder = cachePath + "\\";

			int fold1 = currentFileNumber / 4000;
			int fold2 = fold1 * 40;
			// fold3 runs from 0 to 39, the position of this hundred inside its group of 4000.
			int fold3 = (currentFileNumber / 100) - fold2;

			folder += fold1.ToString();
			folder += "\\" + fold3.ToString();
			// Equals currentFileNumber modulo 100, so file names run from 0 to 99.
			int fn = currentFileNumber - ((fold2 + fold3) * 100);

			folder += "\\" + fn.ToString() + "." + ext;

			return folder;
		}
	}

	public partial class RmpDownloaderDG : RmpDownloaderBase
	{
		/// <summary>
		/// The field is static, so the chosen detail setting is shared by every RmpDownloaderDG
		/// instance.
		/// </summary>
		public static DetailsType detailsType = DetailsType.DG_Better;

		public RmpDownloaderDG(string localizationProviderName, string localizationProductName, string localizationCopyright, string contact)
			: base(localizationProviderName, localizationProductName, localizationCopyright, contact) {}

		public override double CalculateImagesSize(MWorldRect wr, int minLevel, int maxLevel)
		{
			// Multiplies the image count for the area and level range by the same per-image figure
			// that ImageSize returns.
			return CalculateImagesCount(wr, minLevel, maxLevel) * 20000.0;
		}

		public override double CalculateImagesSizeForCurrentDetailsType(MWorldRect wr)
		{
			return CalculateImagesSize(wr, GetMinLevel(detailsType), GetMaxLevel(detailsType));
		}

		public override DetailsType DetailsType_
		{
			get { return detailsType; }
			set { detailsType = value; }
		}

		/// <summary>
		/// DG_Best starts at level 3 and DG_Better at 6. DG_Good, and any value outside the DG
		/// group, starts at 8. Every setting ends at level 20.
		/// </summary>
		public override int GetMinLevel(DetailsType type)
		{
			switch (type)
			{
				case DetailsType.DG_Best:      return 3;
				case DetailsType.DG_Better:    return 6;
				default:                       return 8;
			}
		}

		public override int GetMaxLevel(DetailsType type)
		{
			return 20;
		}
		
		protected override int ImageSize()
		{
			return 20000;
		}
	}

	public partial class RmpDownloaderNG : RmpDownloaderBase
	{
		public static DetailsType detailsType = DetailsType.NG_Both;

		public RmpDownloaderNG(string localizationProviderName, string localizationProductName, string localizationCopyright, string contact)
			: base(localizationProviderName, localizationProductName, localizationCopyright, contact) {}

		public override double CalculateImagesSize(MWorldRect wr, int minLevel, int maxLevel)
		{
			return CalculateImagesCount(wr, minLevel, maxLevel) * 20000.0;
		}

		public override double CalculateImagesSizeForCurrentDetailsType(MWorldRect wr)
		{
			return CalculateImagesSize(wr, GetMinLevel(detailsType), GetMaxLevel(detailsType));
		}
		
		public override DetailsType DetailsType_
		{
			get { return detailsType; }
			set { detailsType = value; }
		}

		/// <summary>
		/// NG_24000 covers levels 6 to 7, NG_100000 covers 8 to 9, and NG_Both covers 6 to 9. Any
		/// other value gets 8 to 9.
		/// </summary>
		public override int GetMinLevel(DetailsType type)
		{
			switch (type)
			{
				case DetailsType.NG_24000:     return 6;
				case DetailsType.NG_100000:    return 8;
                case DetailsType.NG_Both:      return 6;
                default: return 8;
			}
		}

		public override int GetMaxLevel(DetailsType type)
		{
			switch (type)
			{
				case DetailsType.NG_24000: return 7;
				case DetailsType.NG_100000: return 9;
				case DetailsType.NG_Both: return 9;
				default: return 9;
			}
		}
		
		protected override int ImageSize()
		{
			return 20000;
		}
	}

	public partial class RmpDownloaderOSM : RmpDownloaderBase
	{
		/// <summary>
		/// Static like the DG setting, so it is shared by all instances of this class.
		/// </summary>
		public static DetailsType detailsType = DetailsType.OSM_Better;

		public RmpDownloaderOSM(string localizationProviderName, string localizationProductName, string localizationCopyright, string contact)
			: base(localizationProviderName, localizationProductName, localizationCopyright, contact) {}

		public override double CalculateImagesSize(MWorldRect wr, int minLevel, int maxLevel)
		{
			return CalculateImagesCount(wr, minLevel, maxLevel) * 20000.0;
		}

		public override double CalculateImagesSizeForCurrentDetailsType(MWorldRect wr)
		{
			// Reads the setting through the virtual property instead of the field. An
			// RmpDownloaderOCM instance therefore uses its own static detailsType here, not the
			// OSM one.
			return CalculateImagesSize(wr, GetMinLevel(DetailsType_), GetMaxLevel(DetailsType_));
		}
		
		public override DetailsType DetailsType_
		{
			get { return detailsType; }
			set { detailsType = value; }
		}

		public override int GetMinLevel(DetailsType type)
		{
			switch (type)
			{
				case DetailsType.OSM_Best:     return 3;
				case DetailsType.OSM_Better:   return 6;
				default:                       return 8;
			}
		}

		public override int GetMaxLevel(DetailsType type)
		{
			return 20;
		}
		
		protected override int ImageSize()
		{
			return 20000;
		}
	}

	public partial class RmpDownloaderOCM : RmpDownloaderOSM
	{
		/// <summary>
		/// Hides the inherited static field, so OCM and OSM each keep their own setting. The size
		/// methods and ImageSize are inherited from RmpDownloaderOSM.
		/// </summary>
		public static DetailsType detailsType = DetailsType.OCM_Better;

		public RmpDownloaderOCM(string localizationProviderName, string localizationProductName, string localizationCopyright, string contact)
			: base(localizationProviderName, localizationProductName, localizationCopyright, contact) {}

		public override DetailsType DetailsType_
		{
			get { return detailsType; }
			set { detailsType = value; }
		}

		/// <summary>
		/// Same level scheme as OSM: Best starts at 3, Better at 6, and anything else at 8, with
		/// level 20 as the top.
		/// </summary>
		public override int GetMinLevel(DetailsType type)
		{
			switch (type)
			{
				case DetailsType.OCM_Best:     return 3;
				case DetailsType.OCM_Better:   return 6;
				default:                       return 8;
			}
		}

		public override int GetMaxLevel(DetailsType type)
		{
			return 20;
		}
	}

	unsafe public partial class SkinIconDrawer
	{
		/// <summary>
		/// Draws a horizontal sample across the bitmap's vertical middle, 3 pixels in from the left
		/// and 4 from the right. A 32x16 bitmap gets a line from (3,8) to (28,8).
		/// </summary>
		unsafe static public void DrawLine(SkinLibWrapper.SLine* line, Bitmap dst_bitmap)
		{
			Graphics graphics = Graphics.FromImage(dst_bitmap);
			int middle = dst_bitmap.Height / 2;
			DrawLineInner(line, graphics, 3, middle, dst_bitmap.Width - 4, middle);
			graphics.Dispose();
		}
		
		/// <summary>
		/// The point style is read through its SBitmap layout. If CreateBitmap returns null, the
		/// destination is left untouched.
		/// </summary>
		unsafe static public void DrawPoint(SkinLibWrapper.SPoint* point, Bitmap dst_bitmap)
		{
			Bitmap pointbitmap = CreateBitmap((SkinLibWrapper.SBitmap*)point);
			if (pointbitmap != null)
			{
				int xTo = 0;
				int yTo = 0;
				// Centers the image when it fits in both directions. Otherwise it is drawn
				// unscaled at the top-left corner and clipped. A 10x10 icon in a 16x16 bitmap
				// lands at (3,3).
				if ((pointbitmap.Width <= dst_bitmap.Width) && (pointbitmap.Height <= dst_bitmap.Height))
				{
					xTo = (dst_bitmap.Width - pointbitmap.Width) / 2;
					yTo = (dst_bitmap.Height - pointbitmap.Height) / 2;
				}

				Graphics graphics = Graphics.FromImage(dst_bitmap);
				graphics.DrawImage(pointbitmap, xTo, yTo, pointbitmap.Width, pointbitmap.Height);
				graphics.Dispose();
			}
		}

		unsafe static public void DrawLabel(SkinLibWrapper.SLabel* label, Bitmap dst_bitmap)
		{
			Bitmap measureBitmap = null;
			// A bitmap label takes precedence over a texture label. A texture is rendered 4 pixels
			// narrower than the destination and one third of its height, so a 32x24 preview gets a
			// 28x8 texture strip.
			if (label->isBitmap != 0)
			{
				measureBitmap = CreateBitmap(&label->bitmap);
			}
			else if (label->isTexture != 0)
			{
				measureBitmap = CreateBitmap(dst_bitmap.Width - 4, dst_bitmap.Height / 3, &label->texture);
			}

			if (measureBitmap != null)
			{
				int xTo = 0;
				int yTo = 0;
				if ((measureBitmap.Width <= dst_bitmap.Width) && (measureBitmap.Height <= dst_bitmap.Height))
				{
					xTo = (dst_bitmap.Width - measureBitmap.Width) / 2;
					yTo = (dst_bitmap.Height - measureBitmap.Height) / 2;
				}

				Graphics graphics = Graphics.FromImage(dst_bitmap);
				graphics.DrawImage(measureBitmap, xTo, yTo, measureBitmap.Width, measureBitmap.Height);
				graphics.Dispose();
			}
		}

		/// <summary>
		/// A user-defined style draws an alternating rail pattern. Every other style builds a
		/// single pen whose width and dashes depend on the style, then draws one line with it.
		/// </summary>
		unsafe private static void DrawLineInner(SkinLibWrapper.SLine* line, Graphics graphics, int xFrom, int yFrom, int xTo, int yTo)
		{
			Pen pen;

			if (line->style == (int)LineType.USER_DEFINED)
			{
				// Color.FromArgb takes alpha as its first argument, so the struct's alpha field
				// is passed first. The non-user-defined branch below
				// passes the fields in the same order.
				Color col = Color.FromArgb(line->lineColor.alpha, line->lineColor.red, line->lineColor.green, line->lineColor.blue);
				DrawRailroad(graphics, xFrom, yFrom, xTo, yTo, line->widthInPixels, col);
			}
			else
			{
				pen = new Pen(Color.FromArgb(line->lineColor.alpha, line->lineColor.red,
                    line->lineColor.green, line->lineColor.blue));

				switch (line->style)
				{
					case (int)LineType.SOLID:
					case (int)LineType.TUNNEL:
					case (int)LineType.RAILROAD:
					{
						pen.Width = line->widthInPixels;
						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
						break;
					}
					// GDI+ scales dash lengths by the pen width, so the 4-on 4-off pattern grows
					// with thicker lines.
					case (int)LineType.DASHED:
					{
						pen.Width = line->widthInPixels;
						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
						float[] dash1 = {4, 4};
						pen.DashPattern = dash1;
						break;
					}
					case (int)LineType.DOTTED:
					{
						pen.Width = line->widthInPixels;
						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
						break;
					}
					// Widths below 2 give a zero-width pen, and a width of 2 is widened to 3. A
					// compound array then splits the pen into two parallel stripes with a gap
					// between them.
					case (int)LineType.TRANSPORT:
					{
						int tillWidth;
						if (line->widthInPixels < 2)
						{
							tillWidth = 0;
						}
						else
						{
							tillWidth = (line->widthInPixels == 2) ? 3 : line->widthInPixels;
						}

						pen.Width = tillWidth;
						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
						float[] dash = {2, 2};
						pen.DashPattern = dash;
						// With tillWidth 0 no compound array is set. For width 3 the stripes cover
						// the outer thirds; for wider pens they cover the outer 20% each, so width
						// 5 gives two 1-pixel stripes with a 3-pixel gap.
						if (tillWidth < 2)
						{
							break;
						}
						else if (tillWidth == 2)
						{
							float[] ar = {0, 0.5f, 0.5f, 1};
							pen.CompoundArray = ar;
						}
						else if (tillWidth == 3)
						{
							float[] ar = {0, 0.33f, 0.66f, 1};
							pen.CompoundArray = ar;
						}
						else 
						{
							float[] ar = {0, 0.2f, 0.8f, 1};
							pen.CompoundArray = ar;
						}
						break;
					}
					case (int)LineType.TEXTELLINE:
					{
						pen.Width = line->widthInPixels;
						
						// Custom dash lengths come from Utils.GetPatterns for the style's
						// hLineSid. An empty list leaves the line solid.
						List<float> patterns = Utils.GetPatterns((int)line->hLineSid);

						if (patterns.Count > 0)
						{
							pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
							float[] dash = new float[patterns.Count];

							int index = 0;

							foreach (float f in patterns)
							{
								dash[index] = f;
								index++;
							}

							pen.DashPattern = dash;
						}
						else
							pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

						break;
					}
					// Unknown styles fall back to a solid 1-pixel line.
					default:
					{
						pen.Width = 1;
						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
						break;
					}
				}
				graphics.DrawLine(pen, xFrom, yFrom, xTo, yTo);
			}
		}
		
		/// <summary>
		/// Draws 12-pixel steps along the line that alternate between a solid 4-pixel pen and a pen
		/// showing only its outer quarters. The step that would pass the end is clipped to it and
		/// ends the loop.
		/// </summary>
		private static void DrawRailroad(Graphics graphics, int xFrom, int yFrom, int xTo, int yTo, float width, Color col)
		{
			Pen pen = new Pen(col, 4);
			Pen penOther = new Pen(col, 4);
			float[] ar = {0, 0.25f, 0.75f, 1};
			penOther.CompoundArray = ar;

			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			penOther.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

			float deltaX = xTo - xFrom;
			float deltaY = yTo - yFrom;

			float len = (float)Math.Sqrt(deltaX * deltaX + deltaY * deltaY);

			bool flag = true;
			int line_length = 1;

			float oldX = xFrom;
			float oldY = yFrom;

			float x = xFrom;
			float y = yFrom;
			
			bool needToExit = false;
			
			do
			{
				// The endpoint of step n lies 12*n pixels from the start. For (3,8) to (28,8):
				// step 1 ends at x 15, step 2 at x 27, and step 3 would reach 39, is clipped to 28
				// and ends the loop.
				double line_len = line_length * 12.0;
				
				if (xTo > xFrom)
				{
					x = (float)((deltaX * line_len / len) + xFrom);
					y = (float)(yFrom - (deltaY * line_len / len));

					if (x > xTo)
					{
						x = xTo;
						needToExit = true;
					}
				}
				else
				{
					x = (float)(xFrom + (deltaX * line_len / len));
					y = (float)((deltaY * line_len / len) + yFrom);

					if (x < xTo)
					{
						x = xTo;
						needToExit = true;
					}
				}
				
				// For vertical lines x never passes xTo, so the loop stops once y leaves the span
				// between yFrom and yTo.
				if (y < Math.Min(yFrom, yTo) || y > Math.Max(yFrom, yTo))
				{
					y = yTo;
					needToExit = true;
				}

				graphics.DrawLine(flag ? pen : penOther, oldX, oldY, x, y);

				oldX = x;
				oldY = y;

				flag = !flag;
				line_length++;
			}
			while (!needToExit);
		}

		/// <summary>
		/// Works only on the area shared by the texture and the icon size. Each pixel is first
		/// checked for pure black; otherwise it may be made opaque.
		/// </summary>
		private static void CorrectTextureBitmap(int iconWidth, int iconHeight, Color col, Bitmap texture)
		{
			int minW = Math.Min(texture.Width, iconWidth);
			int minH = Math.Min(texture.Height, iconHeight);

			for (int i = 0; i < minW; i++)
			{
				for (int j = 0; j < minH; j++)
				{
					Color newCol;
					Color oldCol = texture.GetPixel(i, j);
					// Pure black pixels take col at full opacity whatever their alpha, unless col
					// is Color.Empty. A transparent color made with FromArgb does not equal
					// Color.Empty, so it still recolors. Other partly transparent pixels become
					// opaque and keep their RGB, while fully transparent ones stay as they are.
					if ((col != Color.Empty) && (oldCol.R == 0) && (oldCol.G == 0) && (oldCol.B == 0))
					{
						newCol = Color.FromArgb(255, col.R, col.G, col.B);
						texture.SetPixel(i, j, newCol);
					}
					else if ((oldCol.A < 255) && (oldCol.A > 0))
					{
						newCol = Color.FromArgb(255, oldCol.R, oldCol.G, oldCol.B);
						texture.SetPixel(i, j, newCol);
					}
				}
			}
		}
	}
}

namespace MapEngine
{
	/// <summary>
	/// Holds legend thresholds in descending order, with a color for each threshold kept at the
	/// same index in a parallel list.
	/// </summary>
	public class DataInfo
	{
		public List<double> values;
		private List<uint> valueColors;
		private uint defaultColor;

		public DataInfo()
		{
			values = new List<double>();
			valueColors = new List<uint>();
			defaultColor = 0xFF000088;
		}

        /// <summary>
        /// An index outside the color list, including a negative one, returns the default color
        /// instead of throwing.
        /// </summary>
        public Color GetColor(int index)
		{
			uint rgba;

			if (index >= 0 && index < valueColors.Count)
				rgba = valueColors[index];
			else
				rgba = defaultColor;

			// Unpacks the uint as ARGB, with alpha in the top byte. 0x80FF0000 gives alpha 128,
			// red 255, green 0 and blue 0.
			return Color.FromArgb((int)(rgba >> 24), (int)(rgba >> 16) & 0xFF, (int)(rgba >> 8) & 0xFF, (int)rgba & 0xFF);
        }

        /// <summary>
        /// Requires a DefaultColor child, because its InnerText is read without a null check. Each
        /// Level needs Color and Value. Repeated calls add to the lists already loaded.
        /// </summary>
        public void Load(XmlNode dataNode)
		{
			XmlNode dfNode = dataNode.SelectSingleNode("DefaultColor");
			// UInt32.Parse expects decimal digits, not hex notation. Double.Parse below follows
			// the current culture's decimal separator.
			defaultColor = UInt32.Parse(dfNode.InnerText);

			XmlNodeList levels = dataNode.SelectNodes("Level");

			for (int i = 0; i < levels.Count; i++)
			{
				uint color = UInt32.Parse(levels[i].SelectSingleNode("Color").InnerText);
				double value = Double.Parse(levels[i].SelectSingleNode("Value").InnerText);

				AddData(color, value);
			}
		}

		/// <summary>
		/// Inserts before the first smaller value, which keeps the list descending. Adding 10, then
		/// 30, then 20 gives [30, 20, 10]. An equal value goes after the entries already there.
		/// </summary>
		private void AddData(uint color, double data)
		{
			for (int i = 0; i < values.Count; i++)
			{
				if (data > values[i])
				{
					values.Insert(i, data);
					valueColors.Insert(i, color);
					return;
				}
			}

			values.Add(data);
			valueColors.Add(color);
		}
	}

	public class TrackLegendInfo
	{
		DataInfo speedInfo;
		DataInfo elevationInfo;

		public TrackLegendInfo()
		{
			speedInfo = new DataInfo();
			elevationInfo = new DataInfo();
		}

		/// <summary>
		/// Any mode other than Elevation returns the speed data.
		/// </summary>
		public DataInfo GetDataInfo(LegendMode mode)
		{
			return (mode == LegendMode.Elevation) ? elevationInfo : speedInfo;
		}

		/// <summary>
		/// Only DataInfo nodes named Speed or Elevation are loaded, and nodes without a Name are
		/// skipped. Two nodes with the same name merge into one DataInfo.
		/// </summary>
		public void Load(XmlNode legendNode)
		{
			XmlNodeList dataNodes = legendNode.SelectNodes("DataInfo");

			for (int i = 0; i < dataNodes.Count; i++)
			{
				XmlNode nameNode = dataNodes[i].SelectSingleNode("Name");
				if (nameNode != null)
				{
					if (nameNode.InnerText == "Speed")
						speedInfo.Load(dataNodes[i]);
					if (nameNode.InnerText == "Elevation")
						elevationInfo.Load(dataNodes[i]);
				}
			}
		}
	}

	public partial class TrackLegendsContainer
	{
		/// <summary>
		/// Legends keyed by origin and track ID together. Lookups depend on TrackFullID's equality.
		/// </summary>
		private Dictionary<TrackFullID, TrackLegendInfo> legendsInfo;

		public TrackLegendsContainer()
		{
			legendsInfo = new Dictionary<TrackFullID, TrackLegendInfo>();
			Load();
		}

		/// <summary>
		/// Returns null when no legend was loaded for that origin and ID.
		/// </summary>
		public TrackLegendInfo GetTrackLegend(UserDataOrigin origin, uint id)
		{
			TrackFullID trackId = new TrackFullID(origin, id);

			return (legendsInfo.ContainsKey(trackId)) ? legendsInfo[trackId] : null;
		}


		/// <summary>
		/// Empties the in-memory legends and deletes the saved file. File.Delete does not throw
		/// when the file is already absent.
		/// </summary>
		public void Clear()
		{
            legendsInfo.Clear();
			File.Delete(MapEngine2.DataFolder + "TracksLegends.xml");
		}
	}
	
	public abstract class UDSCachedData : IDisposable
	{
		/// <summary>Object types of the display list; the values are those of UserDataType.</summary>
		public enum UDStype : uint
		{
			/// <summary>
			/// Each value is a distinct bit.
			/// </summary>
			UDS_T_WAYPOINT = 1,
			UDS_T_GEOCACHE = 2,
			UDS_T_ROUTE = 32,
			UDS_T_TRACK = 64,
			UDS_T_OPTROUTE = 128
		}

		public abstract void Assign(UDSCachedData another, UDSObjectPart part_to_assign);

		public abstract UserDataOrigin Origin { get; }
		public abstract uint ID { get; }
		public abstract UserDataType UDSType { get; }
		public abstract string Name { get; }
		public abstract string Comment { get; }
        public abstract string SymbolName { get; }
		public abstract bool IsGeometryLoaded { get; }

        public void Dispose() 
        { 
            Dispose(true); 
            
            // take yourself off the Finalization queue 
            // to prevent finalization code for this object 
            // from executing a second time. 
            GC.SuppressFinalize(this); 
        }

        /// <summary>
        /// Does nothing here. Derived classes override it to release their own resources when
        /// Dispose is called.
        /// </summary>
        protected virtual void Dispose(bool dispose) { }
    }

	/// <summary>
	/// Caches a waypoint's descriptive fields and its coordinates separately. IsGeometryLoaded
	/// tells callers whether the coordinates have been filled in.
	/// </summary>
	public class WaypointCachedData : UDSCachedData
	{
		private UserDataOrigin origin;
		private uint WPID;
		private UserObjectsBase.Waypoint waypoint;
		/// <summary>
		/// When only geometry was loaded, the descriptive fields stay null. The waypoint object is
		/// null for instances built from the unit's store.
		/// </summary>
		private string symbolName = null;

		private bool is_geometry_initialized = false;

		private double lat, lon;
		private string name;
		private string comment;
		private string urlName;

		/// <summary>
		/// From a waypoint of a store (the unit's). As in Assign, the part decides whether the
		/// descriptive fields, the coordinates, or both are read; origin and ID always are.
		/// </summary>
		public WaypointCachedData(mgnUds.mgnCUdsWayPoint wp, UserDataOrigin origin, UDSObjectPart part)
		{
			this.origin = origin;
			this.WPID = wp.WPID;
			if (part == UDSObjectPart.WithoutGeometry || part == UDSObjectPart.Full)
			{
				this.name = wp.Name;
				this.symbolName = wp.SymbolName;
				this.comment = wp.Comment;
				this.urlName = wp.UrlName;
			}
			if (part == UDSObjectPart.OnlyGeometry || part == UDSObjectPart.Full)
			{
				mgnUds.mgnCUdsGeoPoint point = wp.GeoPoint;
				this.lat = point.Latitude;
				this.lon = point.Longitude;
				this.is_geometry_initialized = true;
			}
		}

		/// <summary>
		/// Does nothing unless the other object reports the Waypoint type. The descriptive part
		/// also copies origin and ID, but not urlName or the waypoint object.
		/// </summary>
		public override void Assign(UDSCachedData another, UDSObjectPart part_to_assign)
		{
			if (another.UDSType == UserDataType.Waypoint)
			{
				WaypointCachedData wpData = (WaypointCachedData)another;

				if (part_to_assign == UDSObjectPart.WithoutGeometry || part_to_assign == UDSObjectPart.Full)
				{
					this.origin = wpData.origin;
					this.WPID = wpData.WPID;
					this.name = wpData.name;
					this.symbolName = wpData.symbolName;
					this.comment = wpData.comment;
				}

				// Copying the geometry part marks this instance's coordinates as loaded.
				if (part_to_assign == UDSObjectPart.OnlyGeometry || part_to_assign == UDSObjectPart.Full)
				{
					this.lat = wpData.lat;
					this.lon = wpData.lon;
					this.is_geometry_initialized = true;
				}
			}
		}

		public override UserDataOrigin Origin
		{
			get { return origin; }
		}

		public override uint ID
		{
			get { return WPID; }
		}

		virtual public UserObjectsBase.Waypoint Waypoint
		{
			get { return waypoint; }
		}

		public override UserDataType UDSType
		{
			get { return UserDataType.Waypoint; }
		}

		public override string Name
		{
			get { return name; }
		}
		
		public string UrlName
		{
			get { return urlName; }
		}

		public override string Comment
		{
			get { return comment; }
		}

		public override string SymbolName
		{
			get { return symbolName; }
		}

		public double Latitude
		{
			get { return lat; }
		}

		public double Longitude
		{
			get { return lon; }
		}

		public override bool IsGeometryLoaded
		{
			get { return is_geometry_initialized; }
		}

		/// <summary>
		/// From a waypoint of the user's data. As in Assign, the part decides whether the
		/// descriptive fields, the coordinates, or both are read; origin, ID and the waypoint
		/// itself always are.
		/// </summary>
		public WaypointCachedData(UserObjectsBase.Waypoint wp, UserDataOrigin origin, UDSObjectPart part)
		{
			this.origin = origin;
			this.WPID = wp.ID;
			this.waypoint = wp;
			if (part == UDSObjectPart.WithoutGeometry || part == UDSObjectPart.Full)
			{
				this.name = wp.Name;
				this.symbolName = wp.SymbolName;
				this.comment = wp.Comment;
			}
			if (part == UDSObjectPart.OnlyGeometry || part == UDSObjectPart.Full)
			{
				this.lat = wp.Latitude;
				this.lon = wp.Longitude;
				this.is_geometry_initialized = true;
			}
		}
	}

	/// <summary>
	/// Plain holder for an address result. The position is stored as a ValueType, so any struct
	/// assigned to it is boxed.
	/// </summary>
	public class AddressCachedData
	{
		public string name;
		public string icon;
		public ValueType pos;
		public uint id;

		public AddressCachedData(string name, string icon, ValueType pos, uint id)
		{
			this.name = name;
			this.icon = icon;
			this.pos = pos;
			this.id = id;
		}
	}
}
