/*
 * Builds copies of UDS records in the context passed in. Each Copy overload creates a fresh object
 * in that context and transfers only the fields whose IsNull() is false. Nested objects such as
 * addresses, geo points, GPS fixes, tags, owners and waypoints go through their own overloads, so
 * the copy gets new objects rather than the original's. Tracks and geocaches also copy their child
 * collections: the new parent is written first, then each child copy is linked to it, written and
 * disposed along with its source. Every other overload returns its copy without calling Write,
 * leaving linking and writing to the caller.
 */
using System;
using mgnUds;

public class UdsObjectCopy
{
	/// <summary>
	/// Private and used only by the track copy, which attaches the returned point to a new segment,
	/// writes it and disposes it.
	/// </summary>
	private static mgnUds.mgnCUdsTrackPoint Copy(mgnUds.mgnUdsContext context, mgnUds.mgnCUdsTrackPoint orig)
	{
		mgnUds.mgnCUdsTrackPoint returnCUdsTrackPoint = new mgnUds.mgnCUdsTrackPoint(context);
		// Guarding each assignment with IsNull leaves a field the source lacks at whatever the new
		// object starts with, instead of assigning the empty value across.
		if (!orig.Altitude.IsNull()) {
			returnCUdsTrackPoint.Altitude = orig.Altitude;
		}
		if (!orig.Latitude.IsNull()) {
			returnCUdsTrackPoint.Latitude = orig.Latitude;
		}
		if (!orig.Longitude.IsNull()) {
			returnCUdsTrackPoint.Longitude = orig.Longitude;
		}
		if (!orig.TimeStamp.IsNull()) {
			returnCUdsTrackPoint.TimeStamp = orig.TimeStamp;
		}
		return returnCUdsTrackPoint;
	}

	/// <summary>
	/// The copied log is not attached to any geocache here; the geocache copy sets GeoCache and
	/// writes it. Its geo point is rebuilt through the GeoPoint overload, which also carries over
	/// the point's GPS fix.
	/// </summary>
	public static mgnUds.mgnCUdsGeoCacheLog Copy(mgnUds.mgnUdsContext context, mgnUds.mgnCUdsGeoCacheLog orig)
	{
		mgnUds.mgnCUdsGeoCacheLog returnCUdsGeoCacheLog = new mgnUds.mgnCUdsGeoCacheLog(context);
		if (!orig.FinderID.IsNull()) {
			returnCUdsGeoCacheLog.FinderID = orig.FinderID;
		}
		if (!orig.FinderText.IsNull()) {
			returnCUdsGeoCacheLog.FinderText = orig.FinderText;
		}
		if (!orig.FoundDate.IsNull()) {
			returnCUdsGeoCacheLog.FoundDate = orig.FoundDate;
		}
		if (!orig.LogID.IsNull()) {
			returnCUdsGeoCacheLog.LogID = orig.LogID;
		}
		if (!orig.SeqNo.IsNull()) {
			returnCUdsGeoCacheLog.SeqNo = orig.SeqNo;
		}
		if (!orig.Text.IsNull()) {
			returnCUdsGeoCacheLog.Text = orig.Text;
		}
		if (!orig.Type.IsNull()) {
			returnCUdsGeoCacheLog.Type = orig.Type;
		}
		if (!orig.GeoPoint.IsNull()) {
			returnCUdsGeoCacheLog.GeoPoint = Copy(context, orig.GeoPoint);
		}
		return returnCUdsGeoCacheLog;
	}
	
	/// <summary>
	/// Returned unattached and unwritten; the geocache copy links it to the new cache and writes
	/// it.
	/// </summary>
	public static mgnUds.mgnCUdsTravelBug Copy(mgnUds.mgnUdsContext context, mgnUds.mgnCUdsTravelBug orig)
	{
		mgnUds.mgnCUdsTravelBug returnCUdsTravelBug = new mgnUds.mgnCUdsTravelBug(context);
		if (!orig.Name.IsNull()) {
			returnCUdsTravelBug.Name = orig.Name;
		}
		if (!orig.TBReference.IsNull()) {
			returnCUdsTravelBug.TBReference = orig.TBReference;
		}
		if (!orig.TBSID.IsNull()) {
			returnCUdsTravelBug.TBSID = orig.TBSID;
		}
		return returnCUdsTravelBug;
	}

	/// <summary>
	/// Writes the new track before building children, then for each source segment creates an empty
	/// segment linked to the new track, writes it, and copies every point into it. Only the track's
	/// own four scalar fields and the segment/point structure are carried over; segments themselves
	/// receive no fields from the source.
	/// </summary>
	public static mgnUds.mgnCUdsTrack Copy(mgnUds.mgnUdsContext context, mgnUds.mgnCUdsTrack orig)
	{
		mgnUds.mgnCUdsTrack returnCUdsTrack = new mgnUds.mgnCUdsTrack(context);
		if (!orig.Name.IsNull()) {
			returnCUdsTrack.Name = orig.Name;
		}
		if (!orig.Comment.IsNull()) {
			returnCUdsTrack.Comment = orig.Comment;
		}
		if (!orig.Description.IsNull()) {
			returnCUdsTrack.Description = orig.Description;
		}
		if (!orig.Color.IsNull()) {
			returnCUdsTrack.Color = orig.Color;
		}
		// The new track is written before any segment refers to it, keeping the
		// parent-before-child order that the loops below follow for segments and points.
		returnCUdsTrack.Write();
		// copy track segments
		mgnUds.mgnCUdsTrackSegmentList list = orig.TrackSegments();
		mgnUds.mgnCUdsTrackSegment trackSegment;
		// The list is enumerated as Object and cast, so an element of any other type throws
		// InvalidCastException.
		foreach(Object Obj in list) {
			trackSegment = (mgnUds.mgnCUdsTrackSegment) Obj;
			mgnUds.mgnCUdsTrackSegment returnCUdsTrackSegment = new mgnUds.mgnCUdsTrackSegment(context);			
			returnCUdsTrackSegment.Track = returnCUdsTrack;
			returnCUdsTrackSegment.Write();
			// copy track point
			mgnUds.mgnCUdsTrackPointList pointList = trackSegment.TrackPoints();
			mgnUds.mgnCUdsTrackPoint trackPoint;
			foreach(Object CUdsTrackPointObj in pointList) {
				trackPoint = (mgnUds.mgnCUdsTrackPoint) CUdsTrackPointObj;			
				// Each point copy gets its segment link, is written, and then both the source
				// point and the copy are disposed, so only one pair is alive at a time on long
				// tracks.
				mgnUds.mgnCUdsTrackPoint returnCUdsTrackPoint = Copy(context, trackPoint);
				returnCUdsTrackPoint.TrackSegment = returnCUdsTrackSegment;
				returnCUdsTrackPoint.Write();
				// free memory
				trackPoint.Dispose();
				returnCUdsTrackPoint.Dispose();
			}
			pointList.Dispose();
			// free memory
			trackSegment.Dispose();		
		}
		list.Dispose();
		// The returned track has already been written; the caller still holds it and decides when
		// to dispose it.
		return returnCUdsTrack;
	}
	
	/// <summary>
	/// The address, geo point and tag each go through their own overloads, so the copy holds new
	/// nested objects in the target context. The result is returned unwritten.
	/// </summary>
	public static mgnUds.mgnCUdsPOI Copy(mgnUds.mgnUdsContext context, mgnUds.mgnCUdsPOI orig)
	{
		mgnUds.mgnCUdsPOI returnCUdsPoi = new mgnUds.mgnCUdsPOI(context);
		if (!orig.Comment.IsNull()) {
			returnCUdsPoi.Comment = orig.Comment;
		}
		if (!orig.Address.IsNull()) {
			returnCUdsPoi.Address = Copy(context, orig.Address);
		}
		if (!orig.Comment.IsNull()) {
			returnCUdsPoi.Comment = orig.Comment;
		}
		if (!orig.Description.IsNull()) {
			returnCUdsPoi.Description = orig.Description;
		}
		if (!orig.Name.IsNull()) {
			returnCUdsPoi.Name = orig.Name;
		}
		if (!orig.Type.IsNull()) {
			returnCUdsPoi.Type = orig.Type;
		}
		if (!orig.URL.IsNull()) {
			returnCUdsPoi.URL = orig.URL;
		}
		if (!orig.UrlName.IsNull()) {
			returnCUdsPoi.UrlName = orig.UrlName;
		}
		if (!orig.GeoPoint.IsNull()) {
			returnCUdsPoi.GeoPoint = Copy(context, orig.GeoPoint);			
		}
		if (!orig.Tag.IsNull()) {
			returnCUdsPoi.Tag = Copy (context, orig.Tag);
		}
		// Category is assigned without an IsNull check and is not passed through a Copy overload.
		returnCUdsPoi.Category = orig.Category;
		return returnCUdsPoi;
	}

	/// <summary>
	/// Copies only the owner's name and ID; the result is unwritten and is attached by the geocache
	/// copy.
	/// </summary>
	public static mgnUds.mgnCUdsGeoCacheOwner Copy(mgnUds.mgnUdsContext context, mgnUds.mgnCUdsGeoCacheOwner orig)
	{
		mgnUds.mgnCUdsGeoCacheOwner returnCUdsContact = new mgnUds.mgnCUdsGeoCacheOwner(context);
		if (!orig.Name.IsNull()) {
			returnCUdsContact.Name = orig.Name;
		}
		if (!orig.OwnerID.IsNull()) {
			returnCUdsContact.OwnerID = orig.OwnerID;
		}
		return returnCUdsContact;
	}

	/// <summary>
	/// Only the tag's name is carried over.
	/// </summary>
	public static mgnUds.mgnCUdsTag Copy(mgnUds.mgnUdsContext context, mgnUds.mgnCUdsTag orig)
	{
		mgnUds.mgnCUdsTag returnCUdsTag = new mgnUds.mgnCUdsTag(context);
		if (!orig.Name.IsNull()) {
			returnCUdsTag.Name = orig.Name;
		}
		return returnCUdsTag;
	}
	
	/// <summary>
	/// Copies scalar fields and nested objects, writes the new cache, then copies its logs and
	/// travel bugs as children linked to it.
	/// </summary>
	public static mgnUds.mgnCUdsGeoCache Copy(mgnUds.mgnUdsContext context, mgnUds.mgnCUdsGeoCache orig)
	{
		mgnUds.mgnCUdsGeoCache returnCUdsGeoCache = new mgnUds.mgnCUdsGeoCache(context);
		if (!orig.Archived.IsNull()) {
			returnCUdsGeoCache.Archived = orig.Archived;
		}
		if (!orig.Available.IsNull()) {
			returnCUdsGeoCache.Available = orig.Available;
		}
		if (!orig.CacheID.IsNull()) {
			returnCUdsGeoCache.CacheID = orig.CacheID;
		}
		if (!orig.CacheName.IsNull()) {
			returnCUdsGeoCache.CacheName = orig.CacheName;
		}
		if (!orig.CacheType.IsNull()) {
			returnCUdsGeoCache.CacheType = orig.CacheType;
		}
		if (!orig.Container.IsNull()) {
			returnCUdsGeoCache.Container = orig.Container;
		}
		if (!orig.Difficulty.IsNull()) {
			returnCUdsGeoCache.Difficulty = orig.Difficulty;
		}
		if (!orig.Hint.IsNull()) {
			returnCUdsGeoCache.Hint = orig.Hint;
		}
		if (!orig.LongDescription.IsNull()) {
			returnCUdsGeoCache.LongDescription = orig.LongDescription;
		}
		if (!orig.PlacedBy.IsNull()) {
			returnCUdsGeoCache.PlacedBy = orig.PlacedBy;
		}
		if (!orig.ShortDescription.IsNull()) {
			returnCUdsGeoCache.ShortDescription = orig.ShortDescription;
		}
		if (!orig.Terrain.IsNull()) {
			returnCUdsGeoCache.Terrain = orig.Terrain;
		}
		if (!orig.URL.IsNull()) {
			returnCUdsGeoCache.URL = orig.URL;
		}
		// Addresses is a single address object, copied through the Address overload.
		if (!orig.Addresses.IsNull()) {
			returnCUdsGeoCache.Addresses = Copy(context, orig.Addresses);
		}
		if (!orig.GeoCacheOwner.IsNull()) {
			returnCUdsGeoCache.GeoCacheOwner = Copy(context, orig.GeoCacheOwner);
		}
		if (!orig.Tag.IsNull()) {
			returnCUdsGeoCache.Tag = Copy(context, orig.Tag);
		}
		if (!orig.WayPoint.IsNull()) {
			returnCUdsGeoCache.WayPoint = Copy(context, orig.WayPoint);
		}
		// Writing before the child loops means every log and travel bug copy points at a cache
		// that is already written.
		returnCUdsGeoCache.Write();
		mgnUds.mgnCUdsGeoCacheLogList geoCacheLogList;
		mgnUds.mgnCUdsGeoCacheLog returnGeoCacheLog;
		geoCacheLogList = orig.Log();
		// The typed foreach casts each element to a log. Each copy is linked to the new cache and
		// written, then the source and copy are disposed.
		foreach(mgnUds.mgnCUdsGeoCacheLog geoCacheLog in geoCacheLogList) {
			returnGeoCacheLog = Copy(context, geoCacheLog);
			returnGeoCacheLog.GeoCache = returnCUdsGeoCache;
			returnGeoCacheLog.Write();
			geoCacheLog.Dispose();
			returnGeoCacheLog.Dispose();
		}
		geoCacheLogList.Dispose();
		mgnUds.mgnCUdsTravelBugList travelBugList;
		mgnUds.mgnCUdsTravelBug returnTravelBug;
		travelBugList = orig.TravelBug();
		// Same pattern as the logs: copy, link to the new cache, write, then dispose both objects.
		foreach(mgnUds.mgnCUdsTravelBug travelBug in travelBugList) {
			returnTravelBug = Copy(context, travelBug);
			returnTravelBug.GeoCache = returnCUdsGeoCache;
			returnTravelBug.Write();
			travelBug.Dispose();
			returnTravelBug.Dispose();
		}
		travelBugList.Dispose();
		return returnCUdsGeoCache;
	}

	/// <summary>
	/// The business, home and other addresses are each copied separately, so the new contact never
	/// shares an address object with the original.
	/// </summary>
	public static mgnUds.mgnCUdsContact Copy(mgnUds.mgnUdsContext context, mgnUds.mgnCUdsContact orig)
	{
		mgnUds.mgnCUdsContact returnCUdsContact = new mgnUds.mgnCUdsContact(context);
		if (!orig.UID.IsNull()) {
			returnCUdsContact.UID = orig.UID;
		}
		if (!orig.Title.IsNull()) {
			returnCUdsContact.Title = orig.Title;
		}
		if (!orig.Suffix.IsNull()) {
			returnCUdsContact.Suffix = orig.Suffix;
		}
		if (!orig.Spouse.IsNull()) {
			returnCUdsContact.Spouse = orig.Spouse;
		}
		if (!orig.Profession.IsNull()) {
			returnCUdsContact.Profession = orig.Profession;
		}
		if (!orig.Office.IsNull()) {
			returnCUdsContact.Office = orig.Office;
		}
		if (!orig.NickName.IsNull()) {
			returnCUdsContact.NickName = orig.NickName;
		}
		if (!orig.MiddleName.IsNull()) {
			returnCUdsContact.MiddleName = orig.MiddleName;
		}
		if (!orig.LastName.IsNull()) {
			returnCUdsContact.LastName = orig.LastName;
		}
		if (!orig.JobTitle.IsNull()) {
			returnCUdsContact.JobTitle = orig.JobTitle;
		}
		if (!orig.IMAddress.IsNull()) {
			returnCUdsContact.IMAddress = orig.IMAddress;
		}
		if (!orig.FirstName.IsNull()) {
			returnCUdsContact.FirstName = orig.FirstName;
		}
		if (!orig.Department.IsNull()) {
			returnCUdsContact.Department = orig.Department;
		}
		if (!orig.BirthDay.IsNull()) {
			returnCUdsContact.BirthDay = orig.BirthDay;
		}
		if (!orig.Annyversary.IsNull()) {
			returnCUdsContact.Annyversary = orig.Annyversary;
		}
		if (!orig.BusinessAddress.IsNull()) {
			returnCUdsContact.BusinessAddress = Copy(context, orig.BusinessAddress);
		}
		if (!orig.HomeAddress.IsNull()) {
			returnCUdsContact.HomeAddress = Copy(context, orig.HomeAddress);
		}
		if (!orig.OtherAddress.IsNull()) {
			returnCUdsContact.OtherAddress = Copy(context, orig.OtherAddress);
		}
		return returnCUdsContact;
	}	
	
	/// <summary>
	/// Copies fourteen scalar fields and rebuilds the geo point, including its GPS fix, through the
	/// GeoPoint overload.
	/// </summary>
	public static mgnUds.mgnCUdsAddress Copy(mgnUds.mgnUdsContext context, mgnUds.mgnCUdsAddress orig)
	{
		mgnUds.mgnCUdsAddress returnCUdsAddress = new mgnUds.mgnCUdsAddress(context);
		if (!orig.Address.IsNull()) {
			returnCUdsAddress.Address = orig.Address;
		}
		if (!orig.City.IsNull()) {
			returnCUdsAddress.City = orig.City;
		}
		if (!orig.Country.IsNull()) {
			returnCUdsAddress.Country = orig.Country;
		}
		if (!orig.Description.IsNull()) {
			returnCUdsAddress.Description = orig.Description;
		}
		if (!orig.EMail.IsNull()) {
			returnCUdsAddress.EMail = orig.EMail;
		}
		if (!orig.Fax.IsNull()) {
			returnCUdsAddress.Fax = orig.Fax;
		}
		if (!orig.Mobile.IsNull()) {
			returnCUdsAddress.Mobile = orig.Mobile;
		}
		if (!orig.Name.IsNull()) {
			returnCUdsAddress.Name = orig.Name;
		}
		if (!orig.Pager.IsNull()) {
			returnCUdsAddress.Pager = orig.Pager;
		}
		if (!orig.Phone.IsNull()) {
			returnCUdsAddress.Phone = orig.Phone;
		}
		if (!orig.Street.IsNull()) {
			returnCUdsAddress.Street = orig.Street;
		}
		if (!orig.State.IsNull()) {
			returnCUdsAddress.State = orig.State;
		}
		if (!orig.URL.IsNull()) {
			returnCUdsAddress.URL = orig.URL;
		}
		if (!orig.ZipCode.IsNull()) {
			returnCUdsAddress.ZipCode = orig.ZipCode;
		}
		if (!orig.GeoPoint.IsNull()) {
			returnCUdsAddress.GeoPoint = Copy(context, orig.GeoPoint);
		}
		return returnCUdsAddress;
	}

	/// <summary>
	/// Copies eleven scalar fields plus a new geo point; the result is unwritten and, in the
	/// geocache copy, becomes the cache's WayPoint.
	/// </summary>
	public static mgnUds.mgnCUdsWayPoint Copy(mgnUds.mgnUdsContext context, mgnUds.mgnCUdsWayPoint orig)
	{
		mgnUds.mgnCUdsWayPoint returnCUdsWayPoint = new mgnUds.mgnCUdsWayPoint(context);
		if (!orig.Comment.IsNull()) {
			returnCUdsWayPoint.Comment = orig.Comment;
		}
		if (!orig.Description.IsNull()) {
			returnCUdsWayPoint.Description = orig.Description;
		}
		if (!orig.GeoidHeight.IsNull()) {
			returnCUdsWayPoint.GeoidHeight = orig.GeoidHeight;
		}
		if (!orig.MagVar.IsNull()) {
			returnCUdsWayPoint.MagVar = orig.MagVar;
		}
		if (!orig.Name.IsNull()) {
			returnCUdsWayPoint.Name = orig.Name;
		}
		if (!orig.Source.IsNull()) {
			returnCUdsWayPoint.Source = orig.Source;
		}
		if (!orig.SymbolName.IsNull()) {
			returnCUdsWayPoint.SymbolName = orig.SymbolName;
		}
		if (!orig.TimeStamp.IsNull()) {
			returnCUdsWayPoint.TimeStamp = orig.TimeStamp;
		}
		if (!orig.Type.IsNull()) {
			returnCUdsWayPoint.Type = orig.Type;
		}
		if (!orig.URL.IsNull()) {
			returnCUdsWayPoint.URL = orig.URL;
		}
		if (!orig.UrlName.IsNull()) {
			returnCUdsWayPoint.UrlName = orig.UrlName;
		}
		if (!orig.GeoPoint.IsNull()) {
			returnCUdsWayPoint.GeoPoint = Copy(context, orig.GeoPoint);
		}
		return returnCUdsWayPoint;
	}
	
	/// <summary>
	/// Copies latitude and longitude, then links a copied GPS fix to the new point.
	/// </summary>
	public static mgnUds.mgnCUdsGeoPoint Copy(mgnUds.mgnUdsContext context, mgnUds.mgnCUdsGeoPoint orig)
	{
		mgnUds.mgnCUdsGeoPoint returnCUdsGeoPoint = new mgnUds.mgnCUdsGeoPoint(context);
		if (!orig.Latitude.IsNull()) {
			returnCUdsGeoPoint.Latitude = orig.Latitude;
		}
		if (!orig.Longitude.IsNull()) {
			returnCUdsGeoPoint.Longitude = orig.Longitude;
		}
		if (!orig.Fix.IsNull()) {
			// The link is made from the fix side: the new fix's GeoPoint is set to the new point,
			// and the fix itself is not kept in a variable.
			Copy(context, orig.Fix).GeoPoint = returnCUdsGeoPoint;
		}
		return returnCUdsGeoPoint;
	}

	/// <summary>
	/// Copies eight scalar fix fields; the link back to a geo point is set by the GeoPoint
	/// overload, not here.
	/// </summary>
	public static mgnUds.mgnCUdsGpsFix Copy(mgnUds.mgnUdsContext context, mgnUds.mgnCUdsGpsFix orig)
	{
		mgnUds.mgnCUdsGpsFix returnCUdsGpsFix = new mgnUds.mgnCUdsGpsFix(context);
		if (!orig.Altitude.IsNull()) {
			returnCUdsGpsFix.Altitude = orig.Altitude;
		}
		if (!orig.DGpsAge.IsNull()) {
			returnCUdsGpsFix.DGpsAge = orig.DGpsAge;
		}
		if (!orig.DGpsId.IsNull()) {
			returnCUdsGpsFix.DGpsId = orig.DGpsId;
		}
		if (!orig.FixType.IsNull()) {
			returnCUdsGpsFix.FixType = orig.FixType;
		}
		if (!orig.HDop.IsNull()) {
			returnCUdsGpsFix.HDop = orig.HDop;
		}
		if (!orig.nSatelites.IsNull()) {
			returnCUdsGpsFix.nSatelites = orig.nSatelites;
		}
		if (!orig.PDop.IsNull()) {
			returnCUdsGpsFix.PDop = orig.PDop;
		}
		if (!orig.VDop.IsNull()) {
			returnCUdsGpsFix.VDop = orig.VDop;
		}
		return returnCUdsGpsFix;        
	}
}
