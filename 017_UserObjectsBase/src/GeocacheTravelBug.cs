/*
 * Holds a travel bug record that is linked to at most one Geocache. Ids come from a static counter
 * shared by every instance. The record converts to and from GPXTravelBug and .NET serialization.
 * The Geocache setter and Delete keep the geocache's own travel-bug list in step with this back
 * reference.
 */
using System;
using System.Xml;
using GPXParser;

namespace UserObjectsBase
{
	[Serializable]
	public class GeocacheTravelBug : System.Runtime.Serialization.ISerializable
	{
		public uint id;
		public string tbSID = "", travelBugRef = "", name = "";

		/// <summary>
		/// Next id to hand out; every constructor takes the current value and increments it.
		/// </summary>
		private static uint newId;
		internal Geocache geocache;

		public GeocacheTravelBug()
		{
			id = newId++;
		}

		/// <summary>
		/// The copy gets a fresh id and no geocache link.
		/// </summary>
		public GeocacheTravelBug(GeocacheTravelBug other)
		{
			id = newId++;
			tbSID = other.tbSID;
			travelBugRef = other.travelBugRef;
			name = other.name;
		}

		internal GeocacheTravelBug(GPXTravelBug gpxTravelBug)
		{
			id = newId++;
			tbSID = gpxTravelBug.TBSID;
			travelBugRef = gpxTravelBug.Ref;
			name = gpxTravelBug.Name;
		}

		// You need both GetObjectData and SetObjectData definitions to serialize objects with .NET's serializer.
		private GeocacheTravelBug(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			id = newId++;
			tbSID = info.GetString("tbSID");
			travelBugRef = info.GetString("travelBugRef");
			name = info.GetString("name");

			// Data without an "id" entry throws here and keeps the fresh id. Otherwise the stored
			// id is kept and the counter moves past it: a stored 40 with newId 12 sets newId to
			// 41.
			try
			{
				this.id = info.GetUInt32("id");
				if (newId <= id) newId = id + 1;
			}
			catch
			{
			}
		}

		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("tbSID", tbSID);
			info.AddValue("travelBugRef", travelBugRef);
			info.AddValue("name", name);
			info.AddValue("id", id);
		}

		public void Delete()
		{
			if (geocache == null) return;
			geocache.RemoveTravelBug(this);
			geocache = null;
		}

		internal GPXTravelBug CreateGPXTravelBug(XmlDocument xmlDocument)
		{
			GPXTravelBug gpxTravelBug = new GPXTravelBug(xmlDocument);
			gpxTravelBug.TBSID = tbSID;
			gpxTravelBug.Ref = travelBugRef;
			gpxTravelBug.Name = name;
			return gpxTravelBug;
		}

		public Geocache Geocache
		{
			get	{return geocache;}
			// Detaches from the old geocache before linking the new one; assigning null only
			// detaches.
			set {if (geocache != null) geocache.RemoveTravelBug(this); geocache = value; if (geocache != null) geocache.AddTravelBug(this);}
		}
	}
}
