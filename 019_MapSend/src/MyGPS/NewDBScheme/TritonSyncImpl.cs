/*
 * Synchronizes waypoints, geocaches, routes and tracks between a local UserObjectsManager store
 * and a device's UDS database reached through unitDataMan. Enumeration pauses the unit data
 * manager, collects device records for each type the device can export, and then calls
 * UpdateData(false). Copying to the device goes through the AddUserObjectToUDS overloads while
 * OnRemoteUDSNotify is subscribed to the remote context. That handler deletes an existing record
 * with the same key when a delete-registration notice arrives, and it checks geocache and waypoint
 * fields on insert. Copying from the device goes through the AddUDSObjToUOB overloads, and UDS
 * write failures are routed through HandleException.
 */
using System;
using System.Collections.Generic;
using mgnUds;
using MapSend;
using MapSend.Communication;
using static MapSend.Communication.DeviceProtocol;
using MapSend.Utils;
using UserObjectsBase;

namespace MapSend.MyGPS.NewDBScheme {	
	/// <summary>
	/// The base class receives a TritonMediaSync built on the same remote UDS context that this
	/// class keeps in remoteUds, so both work against one device database.
	/// </summary>
	public class TritonSyncImpl : SyncImplBase {
		/// <summary>
		/// Supplies the remote context. Its updates are stopped before device reads and writes and
		/// restarted after them.
		/// </summary>
		private UnitDataManager unitDataMan;
		/// <summary>
		/// Context used for every device read, write, lookup and delete in this class. OnNotify is
		/// attached to it only while one object is being written.
		/// </summary>
		private mgnCUdsGpxExchange remoteUds;
		/// <summary>
		/// Replaced with a fresh list on each enumeration, so earlier results are not carried over.
		/// </summary>
		private UserObjectsList remoteObjects;
		
		/// <summary>
		/// Both the base class and the field read unitDataMan.RemoteUds.RemoteUds, so the media
		/// sync and the record sync share one context.
		/// </summary>
		public TritonSyncImpl(UserObjectsManager localBase, DeviceModel deviceModel
			, UnitDataManager unitDataMan) 
			: base(localBase, new TritonMediaSync(deviceModel, unitDataMan.RemoteUds.RemoteUds), deviceModel)
		{
			this.unitDataMan = unitDataMan;
			remoteUds = unitDataMan.RemoteUds.RemoteUds;
		}
		
		/// <summary>
		/// Builds the device-side list one type at a time, in the order given by
		/// CanExportDataTypes. When abort is set, the loop stops and the records gathered so far
		/// are still returned.
		/// </summary>
		protected override UserObjectsList EnumerateRemoteUserObjects(string[] onlyFilesToScan)
		{
			unitDataMan.StopUpdate();
			remoteObjects = new UserObjectsList();
			// Types that have no case below are ignored, so only waypoints, geocaches, routes and
			// tracks can be returned.
			foreach (DeviceSupportedType deviceType in CurrentDevice.Device.CanExportDataTypes)
			{
				if (abort) break;
				
				switch (deviceType)
				{
					case DeviceSupportedType.Waypoint:
						remoteObjects.AddRange(EnumerateRemoteWaypoints());
						break;
					case DeviceSupportedType.Geocache:
						remoteObjects.AddRange(EnumerateRemoteGeocaches());
						break;
					case DeviceSupportedType.Route:
						remoteObjects.AddRange(EnumerateRemoteRoutes());
						break;
					case DeviceSupportedType.Track:
						remoteObjects.AddRange(EnumerateRemoteTracks());
						break;
				}
			}
			// Runs only after every per-type enumeration has returned, so updates stay stopped
			// while the device lists are read.
			unitDataMan.UpdateData(false);
			return remoteObjects;
		}
		
		/// <summary>
		/// Lists device waypoints that no geocache refers to. The waypoint inside a geocache is
		/// reached through that geocache instead, so leaving it out here keeps one location from
		/// appearing twice.
		/// </summary>
		private UserObjectsList EnumerateRemoteWaypoints()
		{
			UserObjectsList wpts = new UserObjectsList();
  			using (mgnCUdsWayPointList waypoints = remoteUds.WayPoint())
  			{
  				foreach (mgnCUdsWayPoint wayPoint in waypoints)
  				{
  					// find waypoint with geocache link and skip it
  					using (mgnCUdsGeoCacheList waypointWithGeocacheLink = wayPoint.GeoCache())
  					{
  						// MoveNext returning true means at least one geocache links to this
  						// waypoint. The waypoint is not kept, so its wrapper is disposed here,
  						// while kept wrappers pass to the returned list.
  						if (!waypointWithGeocacheLink.MoveNext())
  						{
  							wpts.Add(wayPoint);							
  						}
  						else
  						{
  							wayPoint.Dispose();
  						}
  					}
  					// The check comes after the add, so the record read just before abort is set
  					// is still included.
  					if (abort) break;
  				}
  			}
  			
  			return wpts;
		}
		
		/// <summary>
		/// Every geocache record is added, with its wrapper owned by the returned list. The abort
		/// check after each add can cut the list short.
		/// </summary>
		private UserObjectsList EnumerateRemoteGeocaches()
		{
			UserObjectsList caches = new UserObjectsList();
  			using (mgnCUdsGeoCacheList geocaches = remoteUds.GeoCache())
  			{
  				foreach (mgnCUdsGeoCache cache in geocaches)
  				{
  					caches.Add(cache);
  					if (abort) break;
  				}
  			}
  			return caches;
		}
		
		/// <summary>
		/// Same pattern as the geocache listing, applied to routes: each wrapper goes into the
		/// list, and abort stops after the current one.
		/// </summary>
		private UserObjectsList EnumerateRemoteRoutes()
		{
			UserObjectsList routes = new UserObjectsList();
			using (mgnCUdsRouteList rtesList = remoteUds.Route())
			{
				foreach (mgnCUdsRoute route in rtesList)
				{
					routes.Add(route);
					if (abort) break;
				}
			}
			return routes;
		}
		
		/// <summary>
		/// Same pattern for tracks. Segments and points are not read here; AddUDSObjToUOB reads
		/// them later.
		/// </summary>
		private UserObjectsList EnumerateRemoteTracks()
		{
			UserObjectsList trks = new UserObjectsList();
			using (mgnCUdsTrackList tracks = remoteUds.Track())
			{
				foreach (mgnCUdsTrack track in tracks)
				{
					trks.Add(track);
					if (abort) break;
				}
			}
			return trks;
		}
		
		/// <summary>
		/// Picks the writer by the runtime type of the local object. Any other type yields null.
		/// The notification handler is active only for the length of this call.
		/// </summary>
		protected override UserObjectsList.UserObjectInfo TransferFromVPToDevice(UserObjectsList.UserObjectInfo objInfo, UserObjectsBase.OperationsForEqualObjects operation)
		{
			// Subscribing before the write lets OnRemoteUDSNotify see the delete-registration and
			// field-insert notices that the writes below raise.
			remoteUds.OnNotify += new mgnUds.mgnUdsContextBase.UDSNotificationHandler(OnRemoteUDSNotify);
			UserObject uo = objInfo.userObject;
			try {
				if (uo is UserObjectsBase.Waypoint)
				{
					return new UserObjectsList.UserObjectInfo(AddUserObjectToUDS(remoteUds, uo as UserObjectsBase.Waypoint));
				}
				else if (uo is UserObjectsBase.Geocache)
				{
					return new UserObjectsList.UserObjectInfo(AddUserObjectToUDS(remoteUds, uo as UserObjectsBase.Geocache));
				}
				else if (uo is UserObjectsBase.Route)
				{
					return new UserObjectsList.UserObjectInfo(AddUserObjectToUDS(remoteUds, uo as UserObjectsBase.Route));
				}
				else if (uo is UserObjectsBase.Track)
				{
					return new UserObjectsList.UserObjectInfo(AddUserObjectToUDS(remoteUds, uo as UserObjectsBase.Track));
				}
				// Reached only when the object is none of the four handled types. The finally
				// block still runs.
				return null;
			} finally {
				// Flush and unsubscribe run even when a writer throws, so the handler never stays
				// attached to the shared context.
				remoteUds.Flush();
				// A new delegate for the same instance method compares equal to the one added
				// above, so this removes that subscription.
				remoteUds.OnNotify -= new mgnUds.mgnUdsContextBase.UDSNotificationHandler(OnRemoteUDSNotify);            		
			}
		}
		
		/// <summary>
		/// Picks the converter by the runtime type of the device record. A null result means the
		/// converter declined the object or the type is not handled.
		/// </summary>
		protected override UserObjectsList.UserObjectInfo TransferFromDeviceToVP(UserObjectsList.UserObjectInfo objInfo, UserObjectsBase.OperationsForEqualObjects operation)
		{
			mgnUdsObjectBaseRoot udsObject = objInfo.udsObject;
			if (udsObject is mgnCUdsWayPoint)
			{
				// Null here covers waypoints linked to a geocache and objects the local manager
				// did not take.
				UserObjectsBase.Waypoint wpt = AddUDSObjToUOB(localBase, udsObject as mgnCUdsWayPoint, operation);
				if (wpt != null)
					return new UserObjectsList.UserObjectInfo(wpt);
				else
					return null;
			}
			else if (udsObject is mgnCUdsGeoCache)
			{
				UserObjectsBase.Geocache cache = AddUDSObjToUOB(localBase, udsObject as mgnCUdsGeoCache, operation);
				if (cache != null)
					return new UserObjectsList.UserObjectInfo(cache);
				else
					return null;
			}
			else if (udsObject is mgnCUdsRoute)
			{
				UserObjectsBase.Route route = AddUDSObjToUOB(localBase, udsObject as mgnCUdsRoute, operation);
				if (route != null)
					return new UserObjectsList.UserObjectInfo(route);
				else
					return null;
			}
			else if (udsObject is mgnCUdsTrack)
			{
				UserObjectsBase.Track track = AddUDSObjToUOB(localBase, udsObject as mgnCUdsTrack, operation);
				if (track != null)
					return new UserObjectsList.UserObjectInfo(track);
				else
					return null;
			}
			return null;
		} 
		
		/// <summary>
		/// Keeps unit data updates stopped for the whole batch of device writes.
		/// </summary>
		protected override void BeforeTransferToDeviceStart()
		{
			unitDataMan.StopUpdate();
		}
		
		/// <summary>
		/// Restarts updates once the batch ends, passing true where enumeration passes false.
		/// </summary>
		protected override void AfterTransferToDeviceFinish()
		{
			unitDataMan.UpdateData(true);
		}

		/// <summary>
		/// Writes one waypoint record built from a geo point, an altitude fix and text fields. Fix
		/// and geo point wrappers are disposed in finally on both success and failure.
		/// </summary>
		private static mgnCUdsWayPoint AddUserObjectToUDS(mgnCUdsGpxExchange udsContext, UserObjectsBase.Waypoint wpt)
		{
			mgnCUdsWayPoint udsWpt = null;
			mgnCUdsGeoPoint udsGeo = null;
			mgnCUdsGpsFix udsFix = null;
			try
			{
			    udsWpt = new mgnCUdsWayPoint(udsContext);
			    udsGeo = new mgnCUdsGeoPoint(udsContext);
			    // The casts to double show that the local coordinate properties are not plain
			    // doubles.
			    udsGeo.Longitude = (double)wpt.Longitude;
			    udsGeo.Latitude = (double)wpt.Latitude;
			    udsWpt.GeoPoint = udsGeo;
				udsFix = new mgnCUdsGpsFix(udsContext);
				// double.MinValue marks an unknown elevation, which is written as altitude 0.
				// Otherwise the value is rounded half up: 12.5 gives Floor(13.0) = 13, 12.4 gives
				// Floor(12.9) = 12, and -2.5 gives Floor(-2.0) = -2.
				if ((double)wpt.Elevation != double.MinValue)
				{
			    	udsFix.Altitude = (int)Math.Floor(wpt.Elevation + 0.5);
				}
				else 
				{
					udsFix.Altitude = 0;
				}
				// The fix is bound to the same geo point as the waypoint, which ties the altitude
				// to this location.
				udsFix.GeoPoint = udsGeo;
			    udsWpt.Name = wpt.Name;
			    // DateTime.MinValue and a null Source mean unset, so those fields keep whatever
			    // the new record holds.
			    if (wpt.time != DateTime.MinValue)
			      udsWpt.TimeStamp = wpt.time;
			    if (wpt.Source != null)
			      udsWpt.Source = wpt.Source;
			    udsWpt.Comment = wpt.Comment;
			    udsWpt.Description = wpt.Description;
			    udsWpt.SymbolName = wpt.SymbolName;
			    udsWpt.URL = wpt.Url;
			    udsWpt.UrlName = wpt.UrlName;
			    udsWpt.Type = wpt.WaypointType;
		    
			    // The insert notifications handled by OnRemoteUDSNotify arise from this write,
			    // which can skip the record or change its symbol or name.
			    udsWpt.Write();
			}
			catch(Exception ex)
			{
				// On failure the waypoint wrapper is disposed before HandleException decides
				// whether to throw or return.
				if (udsWpt != null)
					udsWpt.Dispose();
				HandleException(ex);
			}
			finally
			{
				if (udsFix != null) udsFix.Dispose();
				if (udsGeo != null) udsGeo.Dispose();
			}
		    return udsWpt;
		}
		
		/// <summary>
		/// Writes a geocache as a location waypoint, the cache record pointing at that waypoint, an
		/// address, and then one record per log and per travel bug. On failure only the cache
		/// wrapper is disposed in catch; the helper wrappers are disposed in finally.
		/// </summary>
		private static mgnCUdsGeoCache AddUserObjectToUDS(mgnCUdsGpxExchange udsContext, UserObjectsBase.Geocache cache)
		{
			mgnCUdsGeoPoint udsGeo = null;
			mgnCUdsWayPoint udsWpt = null;
			mgnCUdsGpsFix udsFix = null;
			mgnCUdsGeoCache udsCache = null;
			mgnCUdsAddress udsAddr = null;
			try
			{
				udsGeo = new mgnCUdsGeoPoint(udsContext);
				udsGeo.Longitude = (double)cache.Longitude;
			    udsGeo.Latitude = (double)cache.Latitude;
			    
			    udsWpt = new mgnCUdsWayPoint(udsContext);
			    udsWpt.GeoPoint = udsGeo;
			    udsFix = new mgnCUdsGpsFix(udsContext);
			    if ((double)cache.Elevation != double.MinValue)
			    {
			    	udsFix.Altitude = (int)Math.Floor(cache.Elevation + 0.5);
			    }
			    else 
			    {
			    	udsFix.Altitude = 0;
			    }
			    udsFix.GeoPoint = udsGeo;
			    
			    // The local WaypointName becomes the device waypoint's name and the local Name
			    // becomes CacheName. AddUDSObjToUOB maps the two back the same way.
			    udsWpt.Name = cache.WaypointName;
			    if (cache.time != DateTime.MinValue)
			      udsWpt.TimeStamp = cache.time;
			    udsWpt.SymbolName = cache.SymbolName;
			    udsWpt.UrlName = cache.UrlName;
			    if (cache.Source != null)
			      udsWpt.Source = cache.Source;
			    
			    udsCache = new mgnCUdsGeoCache(udsContext);
			    // OnRemoteUDSNotify skips a geocache whose linked waypoint is null or has OID 0,
			    // so this link must be set before the write.
			    udsCache.WayPoint = udsWpt;
			    
			    udsCache.CacheType = cache.GeocacheType;
			    udsCache.CacheName = cache.Name;
			    udsCache.CacheID = cache.CacheID;
			    udsCache.Archived = cache.Archived;
			    udsCache.Available = cache.Available;
			    udsCache.Container = cache.ContainerText;
			    
			    udsAddr = new mgnCUdsAddress(udsContext);
			    udsAddr.Country = cache.Country;
			    udsAddr.State = cache.State;
			    udsCache.Addresses = udsAddr;
			    udsCache.Difficulty = cache.Difficulty;
			    udsCache.Hint = cache.Hint;
			    udsCache.LongDescription = cache.LongDescription;
			    udsCache.PlacedBy = cache.PlacedBy;
			    udsCache.ShortDescription = cache.ShortDescription;
			    udsCache.Terrain = cache.Terrain;
			    udsCache.URL = cache.Url;
			    
			    // The cache is written before its logs and travel bugs because each of those
			    // records is linked to udsCache.
			    udsCache.Write();
			    
			    // Each log gets its own try/finally, so its wrapper is disposed even when Write
			    // throws. The exception then reaches the outer catch, and the remaining logs and
			    // all travel bugs are not written.
			    foreach(GeocacheLog log in cache.Logs)
			    {
			    	mgnCUdsGeoCacheLog udsLog = null;
			    	try
			    	{
			    		udsLog = new mgnCUdsGeoCacheLog(udsContext);
				    	udsLog.FinderText = log.finderText;
				    	udsLog.FinderID = log.finderId;
				    	udsLog.FoundDate = log.foundDate;
				    	udsLog.LogID = log.logID;
				    	udsLog.Text = log.text;
				    	udsLog.Type = log.Type;
				    	udsLog.GeoCache = udsCache;
				    	udsLog.Write();
			    	}
			    	finally
			    	{
			    		if (udsLog != null)
			    			udsLog.Dispose();
			    	}
			    }
			    
			    // Travel bugs follow the same pattern as logs, each linked to the cache written
			    // above.
			    foreach(GeocacheTravelBug tb in cache.TravelBugs)
			    {
			    	mgnCUdsTravelBug udsTB = null;
			    	try
			    	{
				    	udsTB = new mgnCUdsTravelBug(udsContext);
				    	udsTB.Name = tb.name;
				    	udsTB.TBReference = tb.travelBugRef;
				    	udsTB.GeoCache = udsCache;
				    	udsTB.Write();
			    	}
			    	finally
			    	{
			    		if (udsTB != null)
			    			udsTB.Dispose();
			    	}
			    }
			    
			}
		    catch(Exception ex)
		    {
		    	if (udsCache != null)
		    		udsCache.Dispose();
				HandleException(ex);
		    }
		    finally
			{
		    	// The helper wrappers are disposed here in all cases. udsCache is not disposed
		    	// here because it is the return value.
		    	if (udsAddr != null) udsAddr.Dispose();
		    	if (udsFix != null) udsFix.Dispose();
				if (udsWpt != null) udsWpt.Dispose();
				if (udsGeo != null) udsGeo.Dispose();
			}
		    return udsCache;
		}
		
		/// <summary>
		/// Writes a route as one new route record with a single segment holding every route point
		/// as a via point. Before that, any segments of an existing route with the same name are
		/// deleted.
		/// </summary>
		private static mgnCUdsRoute AddUserObjectToUDS(mgnCUdsGpxExchange udsContext, UserObjectsBase.Route route)
		{
			// if route with same name already exists delete in and write new one with same name
			mgnCUdsRoute udsRoute = UDSAccessOld.GetRouteByName(udsContext, route.Name);
			// Only the segments of the old route are deleted here. The old route wrapper is
			// disposed after that.
			if (udsRoute != null)
			{
				using (mgnCUdsRouteSegmentList segs = udsRoute.RouteSegments())
				{
					foreach (mgnCUdsRouteSegment oldSeg in segs)
					{
						oldSeg.Delete();
						oldSeg.Dispose();
					}
				}
				udsRoute.Dispose();
			}
			// Reset so that the catch below only disposes a route created in this call, not the
			// one found by name.
			udsRoute = null;
			mgnCUdsRouteSegment seg = null;
			mgnCUdsViaPoint viaPt = null;
			mgnCUdsDirections directions = null;
		    mgnCUdsWayPoint wpt = null;
		    mgnCUdsGeoCache geocache = null;
		    mgnCUdsGeoPoint geoPt = null;
		    bool locProcessed;
		    
		    try
		    {
		    	udsRoute = new mgnCUdsRoute(udsContext);
			    udsRoute.Comment = route.Comment;
			    udsRoute.Description = route.Description;
			    udsRoute.Name = route.Name;
			    udsRoute.Source = route.Source;
			    
			    seg = new mgnCUdsRouteSegment(udsContext);
			    // Every route point goes into the same segment. For example, a route with 5 points
			    // gives one segment with 5 via points.
			    foreach (RoutePoint rtept in route.RoutePoints)
			    {
			    	// Reset on each pass so the finally block disposes only the wrappers created
			    	// for the current point.
			    	viaPt = null;
			    	directions = null;
			    	wpt = null;
			    	geocache = null;
			    	geoPt = null;
			    	try
			    	{
				    	viaPt = new mgnCUdsViaPoint(udsContext);
				    	directions = new mgnCUdsDirections(udsContext);
				    	directions.DirectionType = rtept.maneuverType;
				    	viaPt.Directions = directions;
				    	
				    	locProcessed = false;
				    	// A linked waypoint wins over a linked geocache. The geocache is checked
				    	// only when Waypoint is null. Either way, the location is copied from the
				    	// matching device record.
				    	if (rtept.Waypoint != null)
				    	{
				    		wpt = UDSAccessOld.GetWaypointByName(udsContext, rtept.Waypoint.Name, true);
				    		if (wpt != null)
				    		{
				    			viaPt.DerivedFrom = wpt;
				    			viaPt.GeoPoint = wpt.GeoPoint;
				    			locProcessed = true;
				    		}
				    	}
				    	else if (rtept.Geocache != null)
				    	{
				    		// The geocache lookup uses the local geocache's WaypointName as the
				    		// key passed to GetGeocacheByCacheID.
				    		geocache = UDSAccessOld.GetGeocacheByCacheID(udsContext, rtept.Geocache.WaypointName);
				    		if (geocache != null)
				    		{
				    			viaPt.DerivedFrom = geocache;
				    			viaPt.GeoPoint = geocache.WayPoint.GeoPoint;
				    			locProcessed = true;
				    		}
				    	}
				    	
				    	// Covers points with no link and points whose linked record was not found
				    	// on the device: the raw latitude and longitude are written instead.
				    	if (! locProcessed)
				    	{
				    		geoPt = new mgnCUdsGeoPoint(udsContext);
				    		geoPt.Latitude = rtept.Latitude;
				    		geoPt.Longitude = rtept.Longitude;
				    		viaPt.GeoPoint = geoPt;
				    	}
				    	if (rtept.timeStamp != DateTime.MinValue)
				    	{
				    		viaPt.TimeStamp = rtept.timeStamp;
				    	}
				    	// The via point is pushed before the finally block disposes this
				    	// iteration's wrappers.
				    	seg.ViaPointList.PushBack(viaPt);
			    	}
			    	finally
				    {
			    		if (viaPt != null) viaPt.Dispose();
			    		if (directions != null) directions.Dispose();
			    		if (wpt != null) wpt.Dispose();
			    		if (geocache != null) geocache.Dispose();
			    		if (geoPt != null) geoPt.Dispose();
				    }
			    }
			    
			    // The segment is linked to the route before the segment and the route are written.
			    seg.Route = udsRoute;
			    seg.Write();
			    udsRoute.Write();
		    }
		    catch (Exception ex)
		    {
		    	if (udsRoute != null)
		    		udsRoute.Dispose();
		    	HandleException(ex);
		    }
		    finally
		    {
		    	// The route itself is not disposed here because it is returned.
		    	if (seg != null) 
		    		seg.Dispose();
		    }
		    return udsRoute;
		}
		
		/// <summary>
		/// Writes a track inside a transaction on the context. Segments of an existing track with
		/// the same name are deleted first, and every point from every local segment goes into one
		/// new device segment.
		/// </summary>
		private static mgnCUdsTrack AddUserObjectToUDS(mgnCUdsGpxExchange udsContext, UserObjectsBase.Track track)
		{
			// if track with same name already exists delete in and write new one with same name
			mgnCUdsTrack udsTrk = UDSAccessOld.GetTrackByName(udsContext, track.Name);
			if (udsTrk != null)
			{
				using (mgnCUdsTrackSegmentList segs = udsTrk.TrackSegments())
				{
					foreach (mgnCUdsTrackSegment seg in segs)
					{
						seg.Delete();
						seg.Dispose();
					}
				}
				udsTrk.Dispose();
			}
			udsTrk = null;
		    mgnCUdsTrackPoint pt = null;		    
		    
		    try
		    {
		    	// The transaction covers the track, its segment and all points. Commit sits in
		    	// finally, so it runs whether or not an exception occurred.
		    	udsContext.BeginTrans();
			    udsTrk = new mgnCUdsTrack(udsContext);
			    udsTrk.Color = track.Color;
			    udsTrk.Comment = track.Comment;			    
			    udsTrk.Flags = track.Flags;
			    udsTrk.Name = track.Name;
			    // The track is written before the segment that refers to it, and the segment is
			    // written before any point that refers to the segment.
			    udsTrk.Write();
	
			    mgnCUdsTrackSegment seg = null;
			    try
			    {
				    seg = new mgnCUdsTrackSegment(udsContext);
				    seg.Track = udsTrk;
				    seg.Write();
				    
				    // Local segments are flattened. For example, two segments with 3 and 4 points
				    // give one device segment with 7 points.
				    foreach (TrackSegment s in track.TrackSegments)
				    {
				      foreach (TrackPoint trkpt in s.trackPoints)
				      {
				      	pt = null;
				      	try
				      	{
						      pt = new mgnCUdsTrackPoint(udsContext);
						      // For track points, double.MaxValue and DateTime.MaxValue mark unset
						      // values, unlike waypoints where elevation uses double.MinValue.
						      // Unset fields are left as the new point's defaults.
						      if ((double)trkpt.elevation != double.MaxValue)
						        pt.Altitude = (double)trkpt.elevation;
						      if ((double)trkpt.latitude != double.MaxValue)
						        pt.Latitude = (double)trkpt.latitude;
						      if ((double)trkpt.longitude != double.MaxValue)
						        pt.Longitude = (double)trkpt.longitude;
						      if ((double)trkpt.speed != double.MaxValue)
						        pt.Speed = (double)trkpt.speed;
						      if (trkpt.timeStamp != DateTime.MaxValue)
						        pt.TimeStamp = trkpt.timeStamp;
						      pt.TrackSegment = seg;
						      pt.Write();
					      }
					      finally
					      {
					      	if (pt != null)
					      		pt.Dispose();
					      }
				      }
				    }
			    }
			    finally
			    {
			    	if (seg != null) 
			    		seg.Dispose();
			    }
		    }
		    catch (Exception ex)
		    {
		    	// Only a track created in this call can be non-null here, because udsTrk was reset
		    	// after the name lookup.
		    	if (udsTrk != null)
		    		udsTrk.Dispose();
		    	HandleException(ex);
		    }
		    finally
		    {
		    	udsContext.Commit();
		    }
		                       
		    return udsTrk;
		}

		/// <summary>
		/// Finds a waypoint by name and deletes its multimedia records before the waypoint. Returns
		/// false when no waypoint has that name. OnRemoteUDSNotify ignores the result.
		/// </summary>
		private bool DeleteWaypointFromUDS(mgnUdsContext context, string wptName)
		{
			mgnCUdsWayPoint udsWpt = UDSAccessOld.GetWaypointByName(context, wptName, false);
			if (udsWpt == null)
			{
				return false;
			}
			
			using (mgnCUdsMultiMediaList mmList = udsWpt.MultiMedia())
			{
				foreach (mgnCUdsMultiMedia mm in mmList)
				{
					mm.Delete();
					mm.Dispose();
				}
			}
			udsWpt.Delete();
			udsWpt.Dispose();
			
			return true;
		}
		
		/// <summary>
		/// Same pattern as the waypoint delete, keyed by cache ID: multimedia records are removed
		/// first, then the geocache.
		/// </summary>
		private bool DeleteGeocacheFromUDS(mgnUdsContext context, string cacheID)
		{
			mgnCUdsGeoCache geocache = UDSAccessOld.GetGeocacheByCacheID(context, cacheID);
			if(geocache == null)
			{
				return false;
			}
			
			using (mgnCUdsMultiMediaList mmList = geocache.MultiMedia())
			{
				foreach (mgnCUdsMultiMedia mm in mmList)
				{
					mm.Delete();
					mm.Dispose();
				}
			}
			geocache.Delete();
			geocache.Dispose();
			
			return true;
		}
		
		/// <summary>
		/// Same pattern for routes, keyed by name. Segments are not deleted here.
		/// </summary>
		private bool DeleteRouteFromUDS(mgnUdsContext context, string rteName)
		{
			mgnCUdsRoute route = UDSAccessOld.GetRouteByName(context, rteName);
			if (route == null)
			{
				return false;
			}
			
			using (mgnCUdsMultiMediaList mmList = route.MultiMedia())
			{
				foreach (mgnCUdsMultiMedia mm in mmList)
				{
					mm.Delete();
					mm.Dispose();
				}
			}
			route.Delete();
			route.Dispose();
			
			return true;
		}
		
		/// <summary>
		/// Same pattern for tracks, keyed by name. Segments and points are not deleted here.
		/// </summary>
		private bool DeleteTrackFromUDS(mgnUdsContext context, string trkName)
		{
			mgnCUdsTrack track = UDSAccessOld.GetTrackByName(context, trkName);
			if (track == null)
			{
				return false;
			}
			
			using (mgnCUdsMultiMediaList mmList = track.MultiMedia())
			{
				foreach (mgnCUdsMultiMedia mm in mmList)
				{
					mm.Delete();
					mm.Dispose();
				}
			}
			track.Delete();
			track.Dispose();
			
			return true;
		}
		
		/// <summary>
		/// Handles notices from the remote context while TransferFromVPToDevice is running. For a
		/// delete-registration of one of the four types, it deletes the existing record with the
		/// same key. Any other type gets urIgnore.
		/// </summary>
		private mgnHandlerResponse OnRemoteUDSNotify(
			object context,
			mgnUdsNotification nc,
			mgnUdsObjectBaseRoot source)
		{
			// Waypoints, routes and tracks are matched by name. Geocaches are matched by CacheID.
			if (nc == mgnUdsNotification.udnRecordDeleteReg)
			{			
				if (source is mgnCUdsWayPoint)
				{
					mgnCUdsWayPoint udsWpt = source as mgnCUdsWayPoint;
					DeleteWaypointFromUDS(context as mgnUdsContext, udsWpt.Name);
					udsWpt.Name = udsWpt.Name;
					return mgnHandlerResponse.urDefault;
				}
				else if (source is mgnCUdsGeoCache)
				{
					mgnCUdsGeoCache geocache = source as mgnCUdsGeoCache;
					DeleteGeocacheFromUDS(context as mgnUdsContext, geocache.CacheID);
					geocache.CacheID = geocache.CacheID;
					return mgnHandlerResponse.urDefault;
				}
				else if (source is mgnCUdsRoute)
				{
					mgnCUdsRoute udsRoute = source as mgnCUdsRoute;
					DeleteRouteFromUDS(context as mgnUdsContext, udsRoute.Name);
					udsRoute.Name = udsRoute.Name;
					return mgnHandlerResponse.urDefault;
				}
				else if (source is mgnCUdsTrack)
				{
					mgnCUdsTrack udsTrack = source as mgnCUdsTrack;
					DeleteTrackFromUDS(context as mgnUdsContext, udsTrack.Name);
					udsTrack.Name = udsTrack.Name;
					return mgnHandlerResponse.urDefault;
				}
				else 
				{
					return mgnHandlerResponse.urIgnore;
				}
			}
			else if(nc == mgnUdsNotification.udnValidateFieldInsert)
			{
				// validations for geocache
				mgnCUdsGeoCache geocache = source as mgnCUdsGeoCache;
				if (geocache != null)
				{
					// IsNull is checked first, so GetOID is only called on a waypoint that is set.
					if (geocache.WayPoint.IsNull())
					{
						return mgnHandlerResponse.urSkipRec;
					}
					if (geocache.WayPoint.GetOID () == 0)
					{
						return mgnHandlerResponse.urSkipRec;						
					}
				}

				// validations for waypoints
				mgnCUdsWayPoint waypoint = source as mgnCUdsWayPoint;
				if (waypoint != null)
				{
					// if icon is not suported use defalut
					string symbolName = waypoint.SymbolName.IsNull() ? "" : (string)waypoint.SymbolName;
					if (!IconsTypes.IsIconSupportedInTriton(symbolName.ToLower()))
					{
						// "Crossed Square" is the fallback symbol written in place of any name the
						// support check rejects.
						waypoint.SymbolName = "Crossed Square";
					}
					// Coordinates embedded in the waypoint name are stripped before the insert.
					if (UDSAccessOld.ContainsCoords(waypoint.Name))
					{
						waypoint.Name = UDSAccessOld.GetWaypointNameWithoutCoords(waypoint.Name);
					}
				}
			}
			
			return mgnHandlerResponse.urDefault;
		}
		
		/// <summary>
		/// Converts a device waypoint into a local Waypoint. It returns null for waypoints linked
		/// to a geocache, matching the enumeration filter. Optional fields are copied only when not
		/// null.
		/// </summary>
		private static UserObjectsBase.Waypoint AddUDSObjToUOB(UserObjectsManager dbManager, mgnCUdsWayPoint udsWpt
			, OperationsForEqualObjects operation)
		{			
			using (mgnCUdsGeoCacheList udsCacheList = udsWpt.GeoCache())
			{
				if (udsCacheList.MoveNext())
				{
					return null;
				}
			}
			UserObjectsBase.Waypoint wpt = new UserObjectsBase.Waypoint();
			wpt.Name = UDSAccess.GetWaypointNameWithoutCoords(udsWpt.Name);
			// fix w/o GPS fix
			if (!udsWpt.GeoPoint.IsNull() && !udsWpt.GeoPoint.Fix.IsNull())
			{
				if (!udsWpt.GeoPoint.Fix.Altitude.IsNull())
				{
					wpt.Elevation = (int)udsWpt.GeoPoint.Fix.Altitude;
				}
			}
			wpt.Latitude = udsWpt.GeoPoint.Latitude;
			wpt.Longitude = udsWpt.GeoPoint.Longitude;
			
			if (!udsWpt.Comment.IsNull())
			{
				wpt.Comment = udsWpt.Comment;
			}
			if (!udsWpt.Description.IsNull())
			{
				wpt.Description = udsWpt.Description;
			}
			if (!udsWpt.Source.IsNull())
			{
				wpt.Source = udsWpt.Source;
			}
			if (!udsWpt.SymbolName.IsNull())
			{
				wpt.SymbolName = udsWpt.SymbolName;
			}
			if (!udsWpt.TimeStamp.IsNull())
			{
				wpt.time = (DateTime)udsWpt.TimeStamp;
			}
			if (!udsWpt.Type.IsNull())
			{
				wpt.WaypointType = udsWpt.Type;
			}
			if (!udsWpt.URL.IsNull())
			{
				wpt.Url = udsWpt.URL;
			}
			if(!udsWpt.UrlName.IsNull())
			{
				wpt.UrlName = udsWpt.UrlName;
			}
			
			// A UserObjectsManager left null after AddUserObject is treated as not stored, and
			// null is returned instead of the object.
			dbManager.AddUserObject(wpt, operation);
			if(wpt.UserObjectsManager == null)
			{
				return null;
			}
			
			return wpt;
		}
		
		/// <summary>
		/// Converts a device geocache, including its waypoint, geo point, fix, address, logs and
		/// travel bugs, into a local Geocache. Each wrapper is disposed once its fields are read.
		/// </summary>
		private static UserObjectsBase.Geocache AddUDSObjToUOB(UserObjectsManager dbManager, mgnCUdsGeoCache udsCache
			, OperationsForEqualObjects operation)
		{
			UserObjectsBase.Geocache geoCache = new UserObjectsBase.Geocache();
			
			if (!udsCache.CacheName.IsNull())
			{
				geoCache.Name = udsCache.CacheName;
			}

			mgnCUdsWayPoint udsWpt = udsCache.WayPoint;
			mgnCUdsGeoPoint udsGeoPt = udsWpt.GeoPoint;
			// Without a geo point, latitude, longitude and elevation stay at the Geocache
			// defaults.
			if (!udsGeoPt.IsNull())
			{
				mgnCUdsGpsFix udsFix = udsGeoPt.Fix;
				if (!udsFix.IsNull())
				{
					if (!udsFix.Altitude.IsNull())
					{
						geoCache.Elevation = (int)udsFix.Altitude;
					}
				}
				// The fix wrapper is disposed whether or not it held a value.
				udsFix.Dispose();
				
				geoCache.Latitude = (double)udsGeoPt.Latitude;
				geoCache.Longitude = (double)udsGeoPt.Longitude;
			}
			udsGeoPt.Dispose();
			
			if (!udsCache.Archived.IsNull())
			{
				geoCache.Archived = udsCache.Archived;
			}
			if (!udsCache.Available.IsNull())
			{
				geoCache.Available = udsCache.Available;
			}
			if (!udsCache.CacheID.IsNull())
			{
				geoCache.CacheID = udsCache.CacheID;
			}
			// The device waypoint name becomes WaypointName, the reverse of the mapping used when
			// writing.
			if (!udsWpt.Name.IsNull())
			{
				geoCache.WaypointName = udsWpt.Name;
			}
			if (!udsCache.Container.IsNull())
			{
				geoCache.ContainerText = udsCache.Container;
			}
			
			mgnCUdsAddress udsAddress = udsCache.Addresses;
			if (!udsAddress.IsNull())
			{
				if (!udsAddress.Country.IsNull())
				{
					geoCache.Country = udsAddress.Country;
				}
				if (!udsAddress.State.IsNull())
				{
					geoCache.State = udsAddress.State;
				}
			}
			udsAddress.Dispose();
			
			if (!udsCache.Difficulty.IsNull())
			{
				geoCache.Difficulty = udsCache.Difficulty;
			}
			if (!udsCache.LongDescription.IsNull())
			{
				geoCache.LongDescription = udsCache.LongDescription;
			}
			if (!udsCache.ShortDescription.IsNull())
			{
				geoCache.ShortDescription = udsCache.ShortDescription;
			}
			if (!udsWpt.Source.IsNull())
			{
				geoCache.Source = udsWpt.Source;
			}
			if (!udsWpt.SymbolName.IsNull())
			{
				geoCache.SymbolName = udsWpt.SymbolName;
			}
			if (!udsCache.Terrain.IsNull())
			{
				geoCache.Terrain = udsCache.Terrain;
			}
			if (!udsWpt.TimeStamp.IsNull())
			{
				geoCache.time = udsWpt.TimeStamp;
			}
			if (!udsCache.CacheType.IsNull())
			{
				geoCache.GeocacheType = udsCache.CacheType;
			}
			if (!udsCache.PlacedBy.IsNull())
			{
				geoCache.PlacedBy = udsCache.PlacedBy;
			}
			if (!udsCache.Hint.IsNull())
			{
				geoCache.Hint = udsCache.Hint;
			}
			if (!udsCache.URL.IsNull())
			{
				geoCache.Url = udsCache.URL;
			}
			if(!udsWpt.UrlName.IsNull())
			{
				geoCache.UrlName = udsWpt.UrlName;
			}
			// The waypoint wrapper is disposed only after its Source, SymbolName, TimeStamp and
			// UrlName have been read above.
			udsWpt.Dispose();
			
			using (mgnCUdsGeoCacheLogList udsLog = udsCache.Log())
			{
				// Each log becomes a GeocacheLog with only its non-null fields set, and each
				// wrapper is disposed after copying.
				foreach (mgnCUdsGeoCacheLog log in udsLog)
				{
					GeocacheLog lg = new GeocacheLog();
					if (!log.FinderText.IsNull())
					{
						lg.finderText = log.FinderText;
					}
					if (!log.FinderID.IsNull())
					{
						lg.finderId = log.FinderID;
					}
					if (!log.FoundDate.IsNull())
					{
						lg.foundDate = log.FoundDate;
					}
					if (!log.LogID.IsNull())
					{
						lg.logID = log.LogID;
					}
					if (!log.Text.IsNull())
					{
						lg.text = log.Text;
					}
					if (!log.Type.IsNull())
					{
						lg.Type = log.Type;
					}
					geoCache.AddLog(lg);
					log.Dispose();
				}
			}
			
			using (mgnCUdsTravelBugList udsTB = udsCache.TravelBug())
			{
				foreach (mgnCUdsTravelBug tb in udsTB)
				{
					GeocacheTravelBug cachetb = new GeocacheTravelBug();
					if (!tb.Name.IsNull())
					{
						cachetb.name = tb.Name;
					}
					if (!tb.TBReference.IsNull())
					{
						cachetb.travelBugRef = tb.TBReference;
					}
					geoCache.AddTravelBug(cachetb);
					tb.Dispose();
				}
			}
			
			// Same acceptance rule as for waypoints: a null UserObjectsManager after the add gives
			// a null result.
			dbManager.AddUserObject(geoCache, operation);
			if(geoCache.UserObjectsManager == null)
			{
				return null;
			}
			
			return geoCache;
		}
		
		/// <summary>
		/// Converts a device route into a local Route. Via points from every segment are joined in
		/// order, and via points without a geo point are dropped.
		/// </summary>
		private static UserObjectsBase.Route AddUDSObjToUOB(UserObjectsManager dbManager, mgnCUdsRoute udsRoute
			, OperationsForEqualObjects operation)
		{
			UserObjectsBase.Route route = new UserObjectsBase.Route();
			
			if (!udsRoute.Comment.IsNull())
			{
				route.Comment = udsRoute.Comment;
			}
			if (!udsRoute.Description.IsNull())
			{
				route.Description = udsRoute.Description;
			}
			if (!udsRoute.Name.IsNull())
			{
				route.Name = (string)udsRoute.Name;
			}
			if (!udsRoute.Source.IsNull())
			{
				route.Source = udsRoute.Source;
			}
			
			using (mgnCUdsRouteSegmentList segs = udsRoute.RouteSegments())
			{
				foreach (mgnCUdsRouteSegment seg in segs)
				{
					using (mgnCUdsViaPointSequence viapts = seg.ViaPointList)
					{
						foreach (mgnCUdsViaPoint viapt in viapts)
						{
							mgnCUdsGeoPoint geoPt = viapt.GeoPoint;
							if (!geoPt.IsNull())
							{
								RoutePoint rtePt = new RoutePoint(geoPt.Latitude, geoPt.Longitude);
								
								if (!viapt.TimeStamp.IsNull())
								{
									rtePt.timeStamp = viapt.TimeStamp;
								}
								
								mgnCUdsGpsFix fix = geoPt.Fix;
								if (!fix.IsNull())
								{
									if (!fix.Altitude.IsNull())
									{
										rtePt.Elevation = fix.Altitude;
									}
								}
								fix.Dispose();
								
								using (mgnCUdsDirections direct = viapt.Directions)
								{
									if (!direct.IsNull())
									{
										if (!direct.DirectionType.IsNull())
										{
											rtePt.maneuverType = direct.DirectionType;
										}
									}
								}
								
								// A via point derived from a device waypoint is relinked to the
								// local waypoint with the same name and coordinates. One derived
								// from a geocache is relinked by the geocache's waypoint name.
								// Without a match the point keeps only its coordinates.
								if (viapt.DerivedFrom != null)
								{
									// as gives null when DerivedFrom is not a waypoint, and using
									// accepts null, so both blocks can run safely and only the
									// matching one does any work.
									using (mgnCUdsWayPoint udsRtePt = viapt.DerivedFrom as mgnCUdsWayPoint)
									{
										if (udsRtePt != null)
										{
											if (!udsRtePt.Name.IsNull())
											{
												UserObjectsBase.Waypoint wpt = UDSAccess.GetWaypointByNameAndCoords(dbManager
												                                                                    , udsRtePt.Name, rtePt.Latitude, rtePt.Longitude);
												if (wpt != null)
												{
													rtePt.Waypoint = wpt;
												}
											}
										}
									}
									
									using (mgnCUdsGeoCache udsCache = viapt.DerivedFrom as mgnCUdsGeoCache)
									{
										if (udsCache != null)
										{
											using (mgnCUdsWayPoint udsWpt = udsCache.WayPoint)
											{
												if (udsWpt != null)
												{
													UserObjectsBase.Geocache cache = UDSAccess.GetGeocacheByWaypointName(dbManager
													                                                                     , udsWpt.Name);
													if (cache != null)
													{
														rtePt.Geocache = cache;
													}
												}
											}
										}
									}
								}
								route.AddRoutePoint(rtePt);
							}
							geoPt.Dispose();
							viapt.Dispose();
						}
					}
					// Each segment wrapper is disposed after all its via points have been copied.
					seg.Dispose();
				}
			}
			
			dbManager.AddUserObject(route, operation);
			if(route.UserObjectsManager == null)
			{
				return null;
			}
			
			return route;
		}
		
		/// <summary>
		/// Converts a device track into a local Track. Segment structure is kept, with one
		/// TrackSegment per device segment. Null point fields keep the TrackPoint defaults.
		/// </summary>
		private static UserObjectsBase.Track AddUDSObjToUOB(UserObjectsManager dbManager, mgnCUdsTrack udsTrack
			, OperationsForEqualObjects operation)
		{
			UserObjectsBase.Track track = new UserObjectsBase.Track();
			if (!udsTrack.Color.IsNull())
			{
				track.Color = udsTrack.Color;
			}
			if (!udsTrack.Comment.IsNull())
			{
				track.Comment = udsTrack.Comment;
			}
			if (!udsTrack.Flags.IsNull())
			{
				track.Flags = udsTrack.Flags;
			}
			if (!udsTrack.Name.IsNull())
			{
				track.Name = (string)udsTrack.Name;
			}
			
			using (mgnCUdsTrackSegmentList segs = udsTrack.TrackSegments())
			{
				foreach (mgnCUdsTrackSegment seg in segs)
				{
					TrackSegment tseg = new TrackSegment();
					using (mgnCUdsTrackPointList pts = seg.TrackPoints())
					{
						foreach (mgnCUdsTrackPoint pt in pts)
						{
							UserObjectsBase.TrackPoint tpt = new UserObjectsBase.TrackPoint();
							if (!pt.Altitude.IsNull())
							{
								tpt.elevation = (double)pt.Altitude;
							}
							if (!pt.Latitude.IsNull())
							{
								tpt.latitude = (double)pt.Latitude;
							}
							if (!pt.Longitude.IsNull())
							{
								tpt.longitude = (double)pt.Longitude;
							}
							if (!pt.Speed.IsNull())
							{
								tpt.speed = (double)pt.Speed;
							}
							if (!pt.TimeStamp.IsNull())
							{
								tpt.timeStamp = pt.TimeStamp;
							}
							tseg.trackPoints.Add(tpt);
							pt.Dispose();
						}
					}
					track.TrackSegments.Add(tseg);
					seg.Dispose();
				}
			}
			
			dbManager.AddUserObject(track, operation);
			if(track.UserObjectsManager == null)
			{
				return null;
			}
			
			return track;
		}
		
		/// <summary>
		/// Returns the union of both arrays: all of canImport in order, then each export type not
		/// found in canImport. For example, [Waypoint, Route] with [Route, Track] gives [Waypoint,
		/// Route, Track]. A type that repeats in canExport and is absent from canImport is added
		/// once per occurrence.
		/// </summary>
		private static DeviceSupportedType[] GetSum(DeviceSupportedType[] canImport, DeviceSupportedType[] canExport)
		{
			List<DeviceSupportedType> sum = new List<DeviceSupportedType>(canImport);
			bool isNew;
			foreach (DeviceSupportedType expDeviceType in canExport)
			{
				isNew = true;
				foreach (DeviceSupportedType impDeviceType in canImport)
				{
					if (expDeviceType == impDeviceType)
					{
						isNew = false;
						break;
					}
				}
				if (isNew)
				{
					sum.Add(expDeviceType);
				}
			}
			return sum.ToArray();
		}
		
		/// <summary>
		/// For mgnUdsException, one status returns without throwing, so the writer returns what it
		/// holds. Two statuses raise SyncException with the stringUDSSyncStatusLimitReached or
		/// stringUDSSyncStatusNoFreeSpace resource text. Any other status raises SyncException with
		/// the unhandled-error text, a blank line and the exception message. Other exceptions are
		/// rethrown.
		/// </summary>
		private static void HandleException(Exception ex)
		{
			mgnUdsException udsException = ex as mgnUdsException;
			if (udsException != null)
			{
				if (udsException.GetStatus() == -65573)
				{
					return;
				}
				else
				{
					if (udsException.GetStatus() == -65579)
					{
						throw new MapSend.SyncException(MapSend.Properties.Resources.stringUDSSyncStatusLimitReached);
					}
					else if (udsException.GetStatus() == -65594)
					{
						throw new MapSend.SyncException(MapSend.Properties.Resources.stringUDSSyncStatusNoFreeSpace);
					}
					throw new MapSend.SyncException(MapSend.Properties.Resources.stringUDSErrUnhandledEx
					                              + "\n\n" + udsException.Message);
				}					
			}
			throw ex;
		}
	}
}
