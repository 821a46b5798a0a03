/*
 * Common base for user objects: it holds the name, time, visibility, tri-state extension flags,
 * symbol strings, media list and trips, and tracks a modified flag that is reported to the owning
 * manager. Ids come from a static counter starting at 0, separate from the one in Address. Media
 * and trips keep back-lists of objects in their userObjects collections, which Copy, Delete and
 * the media methods update in step with mediaList. Export runs through CreateGPXObject and
 * CreateGPXExtensions on gpxUserObject, which this class never assigns, so a subclass has to set
 * it before either call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.Xml;
using GPXParser;

namespace UserObjectsBase
{
	[Serializable()]
	public abstract class UserObject : ISerializable
	{
		internal bool isModified = false;

		public Bool favorite= new Bool();
		public DateTime mgnTime = DateTime.MinValue;
		public Bool onroute = new Bool();
		public Bool reverse = new Bool();
		public Bool visibility = new Bool();
		public int time2find = int.MinValue;
		public string sym1 = "";
		public string sym2 = "";
		public string sym3 = "";
		public string sym4 = "";
		public DateTime time = DateTime.MinValue;
		bool visible = true;
		string name = "";
		protected GPXUserObject gpxUserObject;
		internal MediaList mediaList = new MediaList();
		internal List<Trip> trips = new List<Trip>();
        uint id;
		static uint newId = 0;

		/// <summary>
		/// Draws the next id. The deserializing constructor can raise the counter past restored
		/// ids.
		/// </summary>
		internal UserObject()
		{
			id = newId++;
		}

		internal UserObject(GPXUserObject gpxUserObject, bool fromGpxNode)
		{
			id = newId++;

            this.Name = gpxUserObject.Name;

			time = gpxUserObject.Time;
			visible = gpxUserObject.Visible;
            isModified = gpxUserObject.IsModified;
            // Each loaded Media gets this object in its back-list so the link works in both
            // directions.
            mediaList = new MediaList(gpxUserObject.GetGPXMediaList(fromGpxNode));
            foreach (Media media in mediaList.medias)
                media.userObjects.Add(this);

            favorite = gpxUserObject.Favorite;
            mgnTime = gpxUserObject.MgnTime;
            onroute = gpxUserObject.OnRoute;
            reverse = gpxUserObject.Reverse;
            visibility = gpxUserObject.Visibility;
            time2find = gpxUserObject.Time2find;
            sym1 = gpxUserObject.Sym1;
            sym2 = gpxUserObject.Sym2;
            sym3 = gpxUserObject.Sym3;
            sym4 = gpxUserObject.Sym4;
        }

        /// <summary>
        /// Each tri-state Bool is read only when its "Exists" flag is true, so a flag saved as null
        /// stays a fresh Bool. mgnTime, isModified and id are optional, and a missing key leaves
        /// the default value.
        /// </summary>
        protected UserObject(SerializationInfo info, StreamingContext context)
		{
			id = newId++;

			if(info.GetBoolean("favoriteExists")) favorite.Value = info.GetBoolean("favorite");
			try
			{
				mgnTime = info.GetDateTime("mgnTime");
			}
			catch{}
			if(info.GetBoolean("onrouteExists")) onroute.Value = info.GetBoolean("onroute");
			if(info.GetBoolean("reverseExists"))
			{
				reverse.Value = info.GetBoolean("reverse");
			}
			if(info.GetBoolean("visibilityExists"))
			{
				visibility.Value = info.GetBoolean("visibility");
			}
			time2find = info.GetInt32("time2find");
			sym1 = info.GetString("sym1");
			sym2 = info.GetString("sym2");
			sym3 = info.GetString("sym3");
			sym4 = info.GetString("sym4");
			time = info.GetDateTime("time");
			visible = info.GetBoolean("visible");
			try
			{
				isModified = info.GetBoolean("isModified");
			}
			catch{}
			name = info.GetString("name");
			try
			{
				id = info.GetUInt32("id");
				if(newId <= id) newId = id + 1;
			}
			catch{}
		}  

		public virtual void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			// Writes an "Exists" flag for every Bool and its value only when it is not null, which
			// matches what the constructor above expects. mgnTime is omitted while it is still
			// MinValue.
			info.AddValue("favoriteExists",favorite.IsNull ? false : true);
			if(!favorite.IsNull) info.AddValue("favorite",favorite.Value);
			if(mgnTime != DateTime.MinValue) info.AddValue("mgnTime",mgnTime);
			info.AddValue("onrouteExists",onroute.IsNull ? false : true);
			if(!onroute.IsNull) info.AddValue("onroute",onroute.Value);
			info.AddValue("reverseExists",reverse.IsNull ? false : true);
			if(!reverse.IsNull)
			{
				info.AddValue("reverse",reverse.Value);
			}
			info.AddValue("visibilityExists",visibility.IsNull ? false : true);
			if(!visibility.IsNull)
			{
				info.AddValue("visibility",visibility.Value);
			}
			info.AddValue("time2find",time2find);
			info.AddValue("sym1",sym1);
			info.AddValue("sym2",sym2);
			info.AddValue("sym3",sym3);
			info.AddValue("sym4",sym4);
			info.AddValue("time",time);
			info.AddValue("visible",visible);
			info.AddValue("isModified",isModified);
			info.AddValue("name",name);
			info.AddValue("id",id);
		}
	
		/// <summary>
		/// Visible and IsModified are written only for ToVPBase, and media only for ToVPBase,
		/// ToTouch or ToCompass. isAllMedia is true only when a Track goes to ToTouch.
		/// </summary>
		internal virtual void CreateGPXObject(XmlDocument xmlDocument, ExportDirection exportDirection)
		{
			gpxUserObject.Time = time;
			gpxUserObject.Name = Name;
			if(exportDirection == ExportDirection.ToVPBase)
			{
				gpxUserObject.Visible = visible;
				gpxUserObject.IsModified = isModified;
			}
			if(exportDirection == ExportDirection.ToVPBase ||
				exportDirection == ExportDirection.ToTouch ||
				exportDirection == ExportDirection.ToCompass)
			{
			    bool isAllMedia = (exportDirection == ExportDirection.ToTouch &&
				   (this as Track) != null);
                GPXMediaList gpxMediaList =
                    mediaList.CreateGPXMediaList(xmlDocument, false, exportDirection);
                gpxUserObject.SetGPXMediaList(gpxMediaList, isAllMedia);
			}
		}

        internal virtual void CreateGPXExtensions()
        {
            gpxUserObject.Favorite = favorite;
            gpxUserObject.MgnTime = mgnTime;
            gpxUserObject.OnRoute = onroute;
            gpxUserObject.Reverse = reverse;
            gpxUserObject.Visibility = visibility;
            gpxUserObject.Time2find = time2find;
            gpxUserObject.Sym1 = sym1;
            gpxUserObject.Sym2 = sym2;
            gpxUserObject.Sym3 = sym3;
            gpxUserObject.Sym4 = sym4;
        }

		/// <summary>
		/// Media are copied with new Media instances linked back to this object, after the old ones
		/// are unlinked. Name goes through the virtual property so overrides apply. isModified is
		/// reset, and the id and trips are not copied.
		/// </summary>
		internal void Copy(UserObject other)
		{
			Name = other.name;
			time = other.time;
			visible = other.visible;
			isModified = false;
			foreach(Media media in mediaList.medias)
			{
				media.userObjects.Remove(this);
			}
			mediaList.medias.Clear();
			foreach(Media media in other.mediaList.medias)
			{
				Media newMedia = new Media(media);
				newMedia.userObjects.Add(this);
				mediaList.medias.Add(newMedia);
			}
			favorite = other.favorite;
			mgnTime = other.mgnTime;
			onroute = other.onroute;
			reverse = other.reverse;
			visibility = other.visibility;
			time2find = other.time2find;
			sym1 = other.sym1;
			sym2 = other.sym2;
			sym3 = other.sym3;
			sym4 = other.sym4;
		}

        public abstract bool Equals(UserObject other);
        public abstract UserObject Clone();

		public virtual bool Visible
		{
			get{return visible;}
			set{visible = value;}
		}
		public virtual string Name
		{
			get{return name;}
			set{name = value;}
		}
        public abstract uint RelativeWeight{get;}
        internal UserObjectsManager userObjectsManager;
		public UserObjectsManager UserObjectsManager
		{
			get{return userObjectsManager;}
		}
		public virtual bool IsModified()
		{
			return isModified;
		}

		/// <summary>
		/// Both Modified and ClearModified notify the manager when this object belongs to one.
		/// </summary>
		public void Modified()
		{
			isModified = true;
			if(userObjectsManager != null)
				userObjectsManager.ContentWasModified();
		}

		public void ClearModified()
		{
			isModified = false;
			if(userObjectsManager != null)
				userObjectsManager.ContentWasModified();
		}

		/// <summary>
		/// Unlinks this object from every media and trip back-list and detaches it from its
		/// manager.
		/// </summary>
		internal virtual void Delete()
		{
			foreach(Media media in mediaList.medias)
			{
				media.userObjects.Remove(this);
			}
            mediaList.medias.Clear();

			foreach(Trip trip in trips)
			{
				trip.userObjects.Remove(this);
			}
			userObjectsManager = null;
		}

		public void ClearMediaList()
		{
			foreach(Media media in mediaList.medias)
			{
				media.userObjects.Remove(this);
			}
            mediaList.medias.Clear();
		}

		/// <summary>
		/// The back-link is skipped when the media already lists an object for which the subclass's
		/// Equals(this) is true, so an equal but different object can block it.
		/// </summary>
		internal void AddMedia(Media newMedia)
		{
			if(mediaList.medias.Contains(newMedia)) return;

			mediaList.medias.Add(newMedia);
			bool isOk = true;
			foreach(UserObject userObject in newMedia.userObjects)
			{
				if(userObject.Equals(this))
				{
					isOk = false;
					break;
				}
			}
			if(isOk)
				newMedia.userObjects.Add(this);
		}

		/// <summary>
		/// Matches by path and type rather than by reference and removes only the first match. The
		/// break is required because changing the list inside the foreach would make the next step
		/// throw.
		/// </summary>
		public void RemoveMedia(Media media)
		{
			foreach(Media localMedia in mediaList.medias)
			{
				if(localMedia.path == media.path &&
					localMedia.type == media.type)
				{
					mediaList.medias.Remove(localMedia);
					localMedia.userObjects.Remove(this);
					break;
				}
			}
		}

		public ReadOnlyCollection<Media>MediaList
		{
			// A read-only view over the live list, so later additions and removals show through
			// it.
			get{return mediaList.medias.AsReadOnly();}
		}

		public uint ID
		{
			get{return id;}
		}
	}
	
}
