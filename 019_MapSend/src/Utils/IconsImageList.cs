/*
 * Builds ImageLists of icons for user data and finds an icon's index from a type and symbol name.
 * Each icon gets a key such as "Waypoint\Flag Orange" on the ImageList and the same key lowercased
 * in a dictionary pointing at its index, so lookups ignore case. The GetIconIndex overloads reduce
 * objects, holders and stored records to a type and a name, normalise waypoint and geocache names,
 * look the key up and fall back to a per-type default icon. The skin subclass adds bitmaps keyed
 * by a numeric id instead of a name.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using UserObjectsBase;
using MapEngine;

namespace MapSend.Utils
{
	public class IconsImageListCommon
	{
		#region Fields (2) 

 		protected System.Windows.Forms.ImageList imageList;
		/// <summary>
		/// Maps lowercased keys to positions in imageList; it must be filled in step with imageList
		/// so each stored index names the right image.
		/// </summary>
		protected System.Collections.Generic.Dictionary<string, int> imageDict = 
			new System.Collections.Generic.Dictionary<string, int>();

		#endregion Fields 

		#region Constructors (1) 

        public IconsImageListCommon(System.Drawing.Size iconSize)
		{
			imageList = new System.Windows.Forms.ImageList();
			imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			imageList.ImageSize = iconSize;
		}

		#endregion Constructors 

		#region Properties (1) 

		public System.Windows.Forms.ImageList ImageList
		{
			get
			{
				return imageList;
			}
		}

		#endregion Properties 

		#region Methods (11) 

		public bool AddIcon(string fileName, string name)
		{
			// The new image lands at the current count, so that position is captured before
			// adding.
			int index = imageList.Images.Count;
			try
			{
				System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(fileName.Replace('\\', Path.DirectorySeparatorChar));
				Common.CorrectBitmapTransparency(bitmap);
				imageList.Images.Add(bitmap);
			}
			catch (Exception)
			{
				return false;
			}

			imageList.Images.SetKeyName(index, name);
			// Names must differ ignoring case, since Dictionary.Add throws on a repeated key and
			// this call sits outside the try.
			imageDict.Add(name.ToLower(), index);

			return true;
		}

		public bool AddIcon(string fileName, UserDataType objectType)
		{
			int index = imageList.Images.Count;
			try
			{
				System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(fileName.Replace('\\', Path.DirectorySeparatorChar));
				Common.CorrectBitmapTransparency(bitmap);
				imageList.Images.Add(bitmap);
			}
			catch (Exception)
			{
				return false;
			}

			// The key is the bare enum name, such as "Route", the same key the two-argument
			// GetIconIndex builds for an empty name.
			imageList.Images.SetKeyName(index, objectType.ToString());
			imageDict.Add(objectType.ToString().ToLower(), index);

			return true;
		}

		public void AddIconsGroup(string folder, UserDataType objectType)
		{
			AddIconsGroup(folder, objectType, null);
		}

		public void AddIconsGroup(string folder, UserDataType objectType, string prefix)
		{
			string[] fileNames = null;
			try
			{
				// Any failure listing the folder, such as a missing directory, adds nothing and
				// returns quietly.
				fileNames = Directory.GetFiles(folder, "*.png", SearchOption.TopDirectoryOnly);
			}
			catch
			{
				return;
			}

			int index = imageList.Images.Count;
			string name;
			System.Drawing.Bitmap bitmap;

			foreach(string fileName in fileNames)
			{
				// Under Mono the folder keeps its backslashes and the file joins it with a slash.
				name = fileName.Substring(fileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
				// Cuts at the first dot, so "flag orange.png" gives "flag orange" and "a.b.png"
				// gives "a".
				name = name.Substring(0, name.IndexOf('.'));

				if(objectType == UserDataType.Waypoint || objectType == UserDataType.Geocache)
				{
					// Waypoint and geocache file names are mapped to canonical type names; an
					// unrecognised name becomes null and the file is skipped below.
					name = CorrectIconName(name);
				}

				if(name == null)
				{
					continue;
				}

				if(prefix != null && prefix.Length > 0)
				{
					name = prefix + "\\" + name;
				}
				// Keys nest as type, optional prefix, name, e.g. "Waypoint\Marine\Buoy".
				name = objectType.ToString() + "\\" + name;

				try
				{
					bitmap = new System.Drawing.Bitmap(fileName.Replace('\\', Path.DirectorySeparatorChar));
					Common.CorrectBitmapTransparency(bitmap);
					imageList.Images.Add(bitmap);
				}
				catch(Exception)
				{
					continue;
				}

				imageList.Images.SetKeyName(index, name);
				imageDict.Add(name.ToLower(), index);
				// The index advances only after a successful add, since a failed bitmap never
				// entered the list.
				index++;

			}
		}

		protected string CorrectIconName(string name)
		{
			// Tries waypoint types first, then geocache types, then a six-character "found_"
			// prefix over a geocache type, e.g. "found_X" becomes "Found_" plus the normalised
			// "X"; anything else yields null.
			if(IconsTypes.IsWaypointTypeSupported(name))
			{
				return UserObjectsBase.Utils.GetWaypointType(name, false);
			}

			if(IconsTypes.IsGeocacheTypeSupported(name))
			{
				return UserObjectsBase.Utils.GetGeocacheType(name);
			}

			if(name.ToLower().StartsWith("found_") && IconsTypes.IsGeocacheTypeSupported(name.Substring(6)))
			{
				return "Found_" + UserObjectsBase.Utils.GetGeocacheType(name.Substring(6));
			}

			return null;
		}

		public int GetIconIndex(string iconName)
		{
			// Keys are stored lowercased, so the query is lowered too; an absent key gives -1.
			iconName = iconName.ToLower();
			if(imageDict.ContainsKey(iconName))
			{
				return imageDict[iconName];
			}

			return -1;
		}

		public int GetIconIndex(UserDataType objectType, string name)
		{
			// The name is normalised before lookup; for geocaches a "found_" prefix is kept as
			// "Found_" and only the remainder is normalised.
			if(objectType == UserDataType.Waypoint)
			{
				name = UserObjectsBase.Utils.GetWaypointType(name, true);
			}
			if(objectType == UserDataType.Geocache)
			{
				if(name.ToLower().StartsWith("found_"))
				{
					name = "Found_" + UserObjectsBase.Utils.GetGeocacheType(name.Substring(6));
				}
				else
				{
					name = UserObjectsBase.Utils.GetGeocacheType(name);
				}
			}

            // A null name skips the lookup; an empty name looks up the type alone, e.g. "route".
            if (name != null)
            {
                string iconNameKey = null;
                if (name.Length == 0)
                {
                    iconNameKey = objectType.ToString();
                }
                else
                {
                    iconNameKey = objectType.ToString() + "\\" + name;
                }
                iconNameKey = iconNameKey.ToLower();
                if (imageDict.ContainsKey(iconNameKey))
                {
                    return imageDict[iconNameKey];
                }
            }
            // A missing geocache icon falls back to "Unknown Cache"; a null geocache name gets no
            // fallback and ends at -1, since none of the later checks match Geocache.
            if (objectType == UserDataType.Geocache && name != null && name.ToLower() != "unknown cache")
            {
                return GetIconIndex(UserDataType.Geocache, "Unknown Cache");
            }
            // Each default is only tried once; when the default itself is missing, -1 is returned.
            if (objectType == UserDataType.Waypoint && name != UserObjectsBase.Utils.GetWaypointType("Flag Orange", true))
            {
                return GetIconIndex(UserDataType.Waypoint, "Flag Orange");
            }
            if (objectType == UserDataType.AddressBookContact && name != "Default")
            {
                return GetIconIndex(UserDataType.AddressBookContact, "Default");
            }
            if (objectType == UserDataType.MovingMap && name != "House 2")
            {
                return GetIconIndex(UserDataType.MovingMap, "House 2");
            }
            if (objectType == UserDataType.UserPOI && name != "Default POI")
            {
                return GetIconIndex(UserDataType.UserPOI, "Default POI");
            }
            return -1;
		}

		public int GetIconIndex(UserObjectHolder objectHolder, UserObjectsManager userObjectsManager)
		{
			return GetIconIndex(objectHolder.Type, objectHolder.SymbolName(userObjectsManager));
		}

		public int GetIconIndex(mgnUds.mgnUdsObjectBaseRoot udsObject)
		{
			// Starts as a waypoint with an empty name; each cast below is tried in turn and a
			// later match overrides an earlier one, while a multimedia object with a null MIME
			// type or a geocache with a null cache type keeps what was set before.
			UserDataType objectType = UserDataType.Waypoint;
			string objectName = "";

			mgnUds.mgnCUdsMultiMedia multiMedia = udsObject as mgnUds.mgnCUdsMultiMedia;
			if (multiMedia != null)
			{
                mgnUds.mgnUdsField<string> mimeType = multiMedia.MimeType;

				if (!mimeType.IsNull())
				{
					objectType = UserDataType.Media;
					objectName = MapSend.Multimedia.MediaUtils.GetMediaTypeByMime(multiMedia.MimeType).ToString();
				}
			}

			mgnUds.mgnCUdsWayPoint wayPoint = udsObject as mgnUds.mgnCUdsWayPoint;
			if (wayPoint != null)
			{
				objectType = UserDataType.Waypoint;
				objectName = wayPoint.SymbolName;
			}

			mgnUds.mgnCUdsGeoCache geoCache = udsObject as mgnUds.mgnCUdsGeoCache;
			if (geoCache != null)
			{
                if (!geoCache.CacheType.IsNull())
				{
					objectType = UserDataType.Geocache;
					objectName = geoCache.CacheType;
				}
			}

			mgnUds.mgnCUdsRoute routetPoint = udsObject as mgnUds.mgnCUdsRoute;
			if (routetPoint != null)
			{
				// Routes and tracks keep the name already chosen, normally empty, so the key is
				// the type alone.
				objectType = UserDataType.Route;
			}

			mgnUds.mgnCUdsTrack trackPoint = udsObject as mgnUds.mgnCUdsTrack;
			if (trackPoint != null)
			{
				objectType = UserDataType.Track;
			}

			return GetIconIndex(objectType, objectName);
		}

		public int GetIconIndex(UserObjectsBase.UserObject userObject)
		{
			return GetIconIndex(new UserObjectHolder(userObject), null);
		}

		public int GetIconIndex(UserDataType objectType)
		{
			switch (objectType)
			{
				case UserDataType.Waypoint: 
					return GetIconIndex(UserDataType.Waypoint, "Flag Orange");
				case UserDataType.Geocache:
					return GetIconIndex(UserDataType.Geocache, "Traditional Cache");
				case UserDataType.AddressBookContact: 
					return GetIconIndex(UserDataType.AddressBookContact, "Default");
				case UserDataType.MovingMap: 
					// Moving maps ask for the "AddressBookContact" name; if that key is absent the
					// two-argument overload falls back to "House 2".
					return GetIconIndex(UserDataType.MovingMap, "AddressBookContact");
				default:
					// An empty name makes the key the type name alone, e.g. "track".
					return GetIconIndex(objectType, "");
			}
		}

		public System.Drawing.Image GetIcon(UserDataType objectType, string name)
		{
			int index = GetIconIndex(objectType, name);
			// Returns null rather than throwing when neither the icon nor a default was found.
			if(index >= 0)
			{
				return imageList.Images[index];
			}

			return null;
		}

		public System.Drawing.Image GetIcon(UserObjectHolder objectHolder, UserObjectsManager userObjectsManager) 
		{
			return GetIcon(objectHolder.Type, objectHolder.SymbolName(userObjectsManager));
		}

		#endregion Methods 
	}

	public class IconsImageListFromSkin : IconsImageListCommon
	{
		#region Constructors (1) 

        public IconsImageListFromSkin(System.Drawing.Size iconSize)
			: base(iconSize)
		{
		}

		#endregion Constructors 

		#region Methods (1) 

		public bool AddIcon(System.Drawing.Bitmap bitmap, UserDataType objectType, int mnemonicID)
		{
			int index = imageList.Images.Count;
			try
			{
				Common.CorrectBitmapTransparency(bitmap);
				imageList.Images.Add(bitmap);
			}
			catch (Exception)
			{
				return false;
			}

			// Skin icons are keyed by number, e.g. Waypoint and 12 give "Waypoint\12", stored as
			// "waypoint\12" in the dictionary.
			string iconName = objectType.ToString() + "\\" + mnemonicID.ToString();

			imageList.Images.SetKeyName(index, iconName);
			imageDict.Add(iconName.ToLower(), index);

			return true;
		}

		#endregion Methods 
	}
}
