/*
 * Gathers waypoints into a temporary UDS context and writes them back to the device's waypoints
 * folder as one GPX 1.1 file. The constructor opens the context from a SQL file in the system temp
 * folder and the bundled uds_base.bin, then hooks OnUdsContextNotify. Waypoints arrive either from
 * every .gpx file on the device or as copies of VP waypoints, and each write passes through the
 * handler, which adjusts names, comments and geocache IDs. The intended order is construct, load
 * or import any number of times, then call SaveTempUDSToCompassAndRelease once, because a
 * successful save disposes the context.
 */
using System;
using mgnUds;
using System.IO;
using MapSend.Communication;
using MapEngine;
using MapSend.Communication.DeviceProtocol;
using System.Windows.Forms;
using MapSend.Utils;

namespace MapSend.MyGPS
{
  public class CompassWaypointsImport
  {
    /// <summary>
    /// Shared by every method; it stays open from construction until a successful save disposes it.
    /// </summary>
    private mgnCUdsGpxExchange tempContext = null;

    public CompassWaypointsImport()
    {
      tempContext = new mgnCUdsGpxExchange();

      string TempPath = Path.GetTempPath();
      string dataName = Application.StartupPath + @"\Data\UDS\uds_base.bin";
      try
      {
        // If opening fails, the half-built context is disposed before a bare Exception is
        // rethrown, so callers must treat construction itself as failable.
        tempContext.Open(TempPath + @"uds_base.sql", dataName, 4096, 128);
      }
      catch
      {
        tempContext.Dispose();
        throw new Exception();
      }
      // The handler is attached only after Open succeeds, so objects are adjusted only when they
      // are written or deleted later.
      tempContext.OnNotify += new mgnUdsContextBase.UDSNotificationHandler(OnUdsContextNotify);
    }

    /// <summary>
    /// loads data from compass to temp UDS
    /// </summary>
    /// <returns>true if no error</returns>
    public bool LoadWaypointsFromCompass()
    {
      string fullTempFileName;
      string WayptPath = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Waypoints);
      // Returns false when the device reports no waypoints folder; the Directory.GetFiles call
      // below sits outside the try, so its exceptions reach the caller.
      if (WayptPath == null) return false;
      string[] files = Directory.GetFiles(WayptPath);
      try
      {
        // Only .gpx files are imported, with the extension matched case-insensitively. The first
        // failing import stops the loop and returns false, but files imported before it stay in
        // the context.
        foreach (string file in files)
          if (Path.GetExtension(file).ToLower() == ".gpx")
          {
            fullTempFileName = file;
            tempContext.ImportGpx(fullTempFileName, 64u);
          }
      }
      catch
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// imports waypoint from VP to temp UDS
    /// </summary>
    public bool ImportWaypointFromVP(mgnCUdsWayPoint wpt)
    {
      try
      {
        // The copy belongs to tempContext, and its Write raises on_event_write, so it gets the
        // same corrections as imported GPX waypoints.
        mgnCUdsWayPoint newWpt = UdsObjectCopy.Copy(tempContext, wpt);
        newWpt.Write();
      }
      catch
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// saves temp UDS to compass and releases this UDS.
    /// It deletes all the existing files if clearDirectoryBeforeWrite is true
    /// </summary>
    public bool SaveTempUDSToCompassAndRelease(string fileName, bool clearDirectoryBeforeWrite)
    {
      // This clears every file in the folder, not only .gpx files; a failure partway returns false
      // before anything is exported, and files already deleted stay deleted.
      if (clearDirectoryBeforeWrite)
      {
        string WayptPath = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Waypoints);
        if (WayptPath == null) return false;
        string[] filesToDelete = Directory.GetFiles(WayptPath);
        try
        {
          foreach (string file in filesToDelete)
            File.Delete(file);
        }
        catch
        {
          return false;
        }
      }
      try
      {
        tempContext.StartExport(formatType.gpx11_0, fileName);
        tempContext.ClearEnabledTypes();
        tempContext.EnableObjectType(mgnUdsObjectTypes.uotWayPoint);
        // Each waypoint is copied and rewritten for export, so the stored waypoint keeps its own
        // name and description.
        foreach (mgnCUdsWayPoint wpt in tempContext.WayPoint())
        {
          mgnCUdsWayPoint newWpt = UdsObjectCopy.Copy(tempContext, wpt);
          // The name is passed through UDSAccess.GetWaypointNameWithoutCoords, which undoes the
          // coordinate suffix the write handler adds.
          newWpt.Name = UDSAccess.GetWaypointNameWithoutCoords(wpt);
          if (!newWpt.Description.IsNull())
          {
            if (newWpt.Comment.IsNull())
              newWpt.Comment = newWpt.Description;
          }
          // The description is cleared whether or not it was moved, so an existing comment wins
          // and the description is dropped.
          newWpt.Description = null;
          tempContext.ExportWayPoint(newWpt);
        }
        tempContext.EndExport();
        // Dispose runs only after EndExport succeeds; if any step throws, the method returns false
        // and the context stays open.
        tempContext.Dispose();
      }
      catch
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// honoring mgnUdsContext write event
    /// </summary>
    private mgnHandlerResponse OnUdsContextNotify(object context,
    mgnUdsNotification nc, mgnUdsObjectBaseRoot source)
    {
      UserObjectHolder uoh = new UserObjectHolder(source);
      switch (nc)
      {
        // writing into context
        case mgnUdsNotification.on_event_write:
          // A waypoint with a linked geocache only gets a name from
          // UDSAccess.GetDefaultGeocacheID, and only when its name is empty or "0". Every other
          // waypoint goes through CorrectWaypointBeforeWriteToLocalUDS.
          if (uoh.Initialized)
          {
            if (uoh.Type == UserDataType.Waypoint)
            {
              if (uoh.Waypoint.GeoCache().MoveNext())
              {
                if ((string)uoh.Waypoint.Name == "" ||
                  (string)uoh.Waypoint.Name == "0")
                  uoh.Waypoint.Name = UDSAccess.GetDefaultGeocacheID(tempContext);
              }
              else
                CorrectWaypointBeforeWriteToLocalUDS(uoh.Waypoint);
            }
          }
          break;
        // deleting from context
        case mgnUdsNotification.on_event_delete:
          // Stays hrOldObject unless an object of the same name already exists in tempContext and
          // is deleted, or a geocache gets a fresh ID.
          mgnHandlerResponse result = mgnHandlerResponse.hrOldObject;
          string noExtName = uoh.Name;
          switch (uoh.Type)
          {
            case UserDataType.Waypoint:
              mgnCUdsWayPoint wpt = UDSAccess.GetWaypointByName(tempContext, noExtName, false);
              if (wpt != null)
              {
                // A same-named waypoint is replaced unless it has a geocache and its name starts
                // with "gc"; such geocache waypoints are kept.
                if (!wpt.GeoCache().MoveNext() || !((string)wpt.Name).ToLower().StartsWith("gc"))
                {
                  wpt.Delete();
                  uoh.Waypoint.Name = noExtName;
                  result = mgnHandlerResponse.hrOK;
                }
              }
              break;
            case UserDataType.Route:
              mgnCUdsRoute route = UDSAccess.GetRouteByName(tempContext, noExtName);
              if (route != null)
              {
                route.Delete();
                uoh.Route.Name = noExtName;
                result = mgnHandlerResponse.hrOK;
              }
              break;
            case UserDataType.Track:
              mgnCUdsTrack track = UDSAccess.GetTrackByName(tempContext, noExtName);
              if (track != null)
              {
                track.Delete();
                uoh.Track.Name = noExtName;
                result = mgnHandlerResponse.hrOK;
              }
              break;
            case UserDataType.Geocache:
              // A geocache linked to a waypoint with a nonzero OID gets a new default cache ID
              // rather than a removal.
              if (uoh.Geocache.WayPoint.GetOID() != 0)
              {
                uoh.Geocache.CacheID = UDSAccess.GetDefaultGeocacheIDInt(tempContext);
                result = mgnHandlerResponse.hrOK;
              }
              break;
          }
          return result;
      }
      return mgnHandlerResponse.hrOK;
    }

    /// <summary>
    /// prepares waypoint data to save
    /// into local VP UDS
    /// </summary>
    private void CorrectWaypointBeforeWriteToLocalUDS(mgnCUdsWayPoint wpt)
    {
      // add description to comment
      if (!wpt.Description.IsNull())
      {
        // The description is copied into the comment only when no comment exists; the description
        // itself is left unchanged here.
        if (wpt.Comment.IsNull())
          wpt.Comment = wpt.Description;
      }

      // check/add coordinates to name
      if (!UDSAccess.ContainsCoords((string)wpt.Name))
        wpt.Name = UDSAccess.AddCoordsToWaypointName(wpt);
    }
  }
}
