/*
 * Reads user data and media files from the connected GPS device's special folders, and offers to
 * publish new logs and new geocaches found there. EnumerateRemoteObjects walks the geocaches,
 * waypoints and tracks folders through EnumerateRemoteObjectsInDir, which sorts each parsed .gpx
 * entry into per-type lists. It then sorts those lists and can merge entries sharing a uniqID
 * through RemoveSameObjectsInList. EnumerateRemoteMedia gathers recognised media files from the
 * multimedia folder, and the enumeration loops share the abort flag, which both public enumerators
 * clear on entry, so Abort only affects an enumeration already under way.
 */
using System;
using System.Collections.Generic;
using MapSend.Utils;
using System.Windows.Forms;
using System.IO;
using DevComponents.DotNetBar;
using MapSend.Multimedia;
using MapEngine;
using MapSend.Geocaches;
using MapSend.Communication;
using MapSend.Communication.DeviceProtocol;

namespace MapSend.MyGPS
{
  public class CompassUserDataManagerObsolete
  {
    /// <summary>
    /// Each enumeration loop checks this once per file or list item and returns Aborted when it is
    /// set; work done before that point is not undone.
    /// </summary>
    private bool abort = false;

    public void Abort()
    {
      abort = true;
    }

    /// <summary>
    /// UnknownError stands for any exception caught during enumeration, whatever its cause.
    /// </summary>
    public enum EnumerateResult
    {
      Success = 0,
      Aborted,
      UnknownError,

    }

    /// <summary>
    /// remoteObjects is not cleared first, so its existing contents are kept and take part in the
    /// sorting and merging below.
    /// </summary>
    public EnumerateResult EnumerateRemoteObjects(ref GPXObjectsList remoteObjects, bool exceptNewGeocaches, bool onlyUniq)
    {
      abort = false;
      GPXObjectsList waypoints = new GPXObjectsList();
      GPXObjectsList routes = new GPXObjectsList();
      GPXObjectsList tracks = new GPXObjectsList();

      string geocachesDir = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Geocaches);
      string waypointsDir = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Waypoints);
      string tracksDir = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Tracks);
      // By argument position, the helper's waypoints parameter is remoteObjects and its geocaches
      // parameter is the local waypoints list, so Waypoint entries land in remoteObjects and
      // Geocache entries in the local waypoints list.
      EnumerateResult result = EnumerateRemoteObjectsInDir(geocachesDir, exceptNewGeocaches,
        ref remoteObjects, ref waypoints, ref routes, ref tracks);

      // Each later folder is read only if the previous one succeeded; on abort or error that
      // result is returned and remoteObjects may already hold entries from earlier folders.
      if (result == EnumerateResult.Success)
      {
        result = EnumerateRemoteObjectsInDir(waypointsDir, exceptNewGeocaches,
          ref remoteObjects, ref waypoints, ref routes, ref tracks);
      } // if     

      if (result == EnumerateResult.Success)
      {
        result = EnumerateRemoteObjectsInDir(tracksDir, exceptNewGeocaches,
          ref remoteObjects, ref waypoints, ref routes, ref tracks);
      } // if

      if (result == EnumerateResult.Success)
      {

        // The sort must come first: RemoveSameObjectsInList only compares neighbours, so two
        // entries with the same uniqID are merged only if the name sort puts them side by side.
        remoteObjects.Sort(GPXObjectsList.CmpType.ByName);
        if (onlyUniq)
        {
          result = RemoveSameObjectsInList(ref remoteObjects);
        } // if
        if (result != EnumerateResult.Success)
        {
          return result;
        } // if

        // Sorting by uniqID makes all duplicates adjacent for the merge; the list is then put back
        // into name order.
        waypoints.Sort(GPXObjectsList.CmpType.ByUniqID);
        if (onlyUniq)
        {
          result = RemoveSameObjectsInList(ref waypoints);
        } // if
        waypoints.Sort(GPXObjectsList.CmpType.ByName);
        if (result != EnumerateResult.Success)
        {
          return result;
        } // if

        routes.Sort(GPXObjectsList.CmpType.ByName);
        if (onlyUniq)
        {
          result = RemoveSameObjectsInList(ref routes);
        } // if
        if (result != EnumerateResult.Success)
        {
          return result;
        } // if

        // Unlike the earlier lists, the result of merging tracks is not checked before the lists
        // are added; it is still returned below.
        tracks.Sort(GPXObjectsList.CmpType.ByName);
        if (onlyUniq)
        {
          result = RemoveSameObjectsInList(ref tracks);
        } // if
        // These sub-lists are added after remoteObjects was sorted and merged, so their entries
        // were not part of that sort or merge.
        remoteObjects.Add(waypoints);
        remoteObjects.Add(routes);
        remoteObjects.Add(tracks);
      } // if

      return result;
    } // EnumerateRemoteObjects()

    /// <summary>
    /// Reads list of media files in directory.
    /// </summary>
    public EnumerateResult EnumerateRemoteMedia(ref GPXObjectsList remoteObjects)
    {
      abort = false;
      try
      {
        string mediaFolder = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Multimedia) + "\\Waypoints\\";
        if (!Directory.Exists(mediaFolder))
        {
          // A missing media folder counts as success with nothing added.
          return EnumerateResult.Success;
        } // if
        List<Communication.DeviceProtocol.FileInfo> wmvPaths = CurrentDevice.Device.FindFiles(mediaFolder, true);
        foreach(Communication.DeviceProtocol.FileInfo deviceInfo in wmvPaths)
        {
          if (abort)
          {
            return EnumerateResult.Aborted;
          } // if
          // Only files whose extension maps to a known media type are kept; each becomes a
          // GPXObjectInfo that carries just a MediaObject with the device path and size.
          if (MediaUtils.GetMediaTypeByExt(Path.GetExtension(deviceInfo.filePath)) != MediaType.Unknown)
          {
            GPXObjectInfo gpxObject = new GPXObjectInfo();
            gpxObject.mediaObject = new MediaObject(deviceInfo.filePath, (long)deviceInfo.fileSize);
            remoteObjects.Add(gpxObject);
          } // if
        } // foreach
      } // try
      catch
      {
        // Entries added before the exception stay in remoteObjects.
        return EnumerateResult.UnknownError;
      }
      return EnumerateResult.Success;
    } // EnumerateRemoteMedia()

    /// <summary>
    /// Checks device for the logs file and offers to publish it
    /// </summary>
    /// <param name="context"></param>
    public void PublichNewLogs(MapSendContext context, bool skipQuestion)
    {
      // Any exception, including one raised by the dialogs or the file delete, ends the method
      // silently.
      try
      {
        string geocachesPath = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Geocaches);
        string logsFilePath = geocachesPath + "\\newlogs.txt";
        // Touch devices keep the logs in logs.txt instead of newlogs.txt.
        if (CurrentDevice.Device.Model == DeviceModel.Touch)
        {
          logsFilePath = geocachesPath + "\\logs.txt";
        } // if
        if (File.Exists(logsFilePath))
        {
          FileStream stream = new FileStream(logsFilePath, FileMode.Open);
          long size = stream.Length;
          stream.Close();
          stream.Dispose();
          // A file of 2 bytes or fewer is treated as holding no logs, and nothing is shown.
          if (size > 2)
          {
            DialogResult res = DialogResult.Yes;
            // With skipQuestion the answer stays Yes, so the publish steps run without asking.
            if (!skipQuestion)
            {
              res = MessageBoxEx.Show(MainFrame2007.Instance, Properties.Resources.stringGPSOfferToPublishLogs,
                Properties.Resources.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            if (res == DialogResult.Yes)
            {
              // Only Compass and Touch models are handled; any other model, or no device, gets an
              // error message and nothing is loaded.
              if (CurrentDevice.Device == null ||
               (CurrentDevice.Device.Model != DeviceModel.Compass &&
               CurrentDevice.Device.Model != DeviceModel.Touch))
              {
                MessageBoxEx.Show(MainFrame2007.Instance, Properties.Resources.stringGPSErrNotConnected,
                  Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
              }
              // The file is converted to Unicode before it is loaded; the view is then refreshed
              // and a full update raised, so listeners see the new logs before the upload dialog
              // opens.
              UDSAccess.ConvertLogsFileToUnicode(logsFilePath);
              UDSAccess.LoadLogsFromFile(context.UserObjectsManager, logsFilePath);
              context.UpdateUserDataDisplayContainer(true);
              context.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);

              // The upload dialog is modal, and the delete question appears only after it closes,
              // whatever its outcome.
              UploadFieldNotesFile file = new UploadFieldNotesFile(logsFilePath);
              file.ShowDialog(MainFrame2007.Instance);
              res = MessageBoxEx.Show(MainFrame2007.Instance, Properties.Resources.stringGPSOfferToDeleteLogs,
                Properties.Resources.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
              if (res == DialogResult.Yes)
              {
                File.Delete(logsFilePath);
              } // if
            } // if
          } // if
        } // if
      } // try
      catch
      {
      }
    } // PublichNewLogs()

    /// <summary>
    /// Checks device for "NewGeocaches.gpx" file and offers to publich it
    /// </summary>
    /// <param name="context"></param>
    public void PublishNewGeocaches(MapSendContext context, bool skipQuestion)
    {
      // Unlike PublichNewLogs, a missing or unsupported device returns silently here, and no
      // try/catch guards the rest of the method.
      if (CurrentDevice.Device == null ||
         (CurrentDevice.Device.Model != DeviceModel.Compass &&
         CurrentDevice.Device.Model != DeviceModel.Touch))
      {
        return;
      } // if
      string geocachesPath = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Geocaches);
      string newCachesFilePath = geocachesPath + "\\NewGeoCaches.gpx";
      if (CurrentDevice.Device.Model == DeviceModel.Touch)
      {
        // Touch devices use their own file name for new geocaches.
        newCachesFilePath = geocachesPath + "\\Valnotix_New_GeoCaches.gpx";
      }
      if (File.Exists(newCachesFilePath))
      {
        // Check is file empty ?
        if (GPXParser.IsAnyObject(newCachesFilePath))
        {
          DialogResult res = DialogResult.Yes;
          if (!skipQuestion)
          {
            res = MessageBoxEx.Show(MainFrame2007.Instance, Properties.Resources.stringGPSOfferToPublishGeocaches,
              Properties.Resources.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
          }
          if (res == DialogResult.Yes)
          {
            if (CurrentDevice.Device == null ||
             (CurrentDevice.Device.Model != DeviceModel.Compass &&
             CurrentDevice.Device.Model != DeviceModel.Touch))
            {
              MessageBoxEx.Show(Properties.Resources.stringGPSErrNotConnected,
                Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }

            List<GPXObjectInfo> objects = GPXParser.GetBriefContent(newCachesFilePath);
            // Walking backwards keeps RemoveAt from shifting items not yet visited; only Geocache
            // and Waypoint entries are kept and every other type is dropped.
            for (int i = objects.Count - 1; i >= 0; i--)
            {
              GPXObjectInfo obj = objects[i];
              switch (obj.Type)
              {
                case UserDataType.Geocache:
                case UserDataType.Waypoint:
                  {
                    break;
                  }
                default:
                  {
                    objects.RemoveAt(i);
                    break;
                  }
              } // switch
            } // for

            // CompassNewCachesMan receives the filtered brief list rather than the file itself.
            CompassNewCachesMan loader = new CompassNewCachesMan(context);
            loader.Start(objects);
          } // if
        }
      } // if
    } // PublishNewGeocaches()

    /// <summary>
    /// Finds all GPX objects (Geocaches, waypoints, routes, tracks).
    /// </summary>
    /// <returns>Returns Aborted if operation was aborted, UnknownError if it was not successful.</returns>
    private EnumerateResult EnumerateRemoteObjectsInDir(string directory, bool exceptNewGeocaches,
      ref GPXObjectsList waypoints, ref GPXObjectsList geocaches, ref GPXObjectsList routes, ref GPXObjectsList tracks)
    {
      // The new-caches path is built the same way as in PublishNewGeocaches, so exceptNewGeocaches
      // can skip that exact file.
      string geocachesPath = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Geocaches);
      string newCachesFilePath = geocachesPath + "\\NewGeoCaches.gpx";
      if (CurrentDevice.Device.Model == DeviceModel.Touch)
      {
        newCachesFilePath = geocachesPath + "\\Valnotix_New_GeoCaches.gpx";
      }
      try
      {
        // Only files directly in the folder are read; subfolders are not searched.
        string[] files = Directory.GetFiles(directory);
        foreach (string file in files)
        {
          if (abort)
          {
            return EnumerateResult.Aborted;
          } // if
          if (Path.GetExtension(file).ToLower() == ".gpx")
          {
            if (exceptNewGeocaches)
            {
              // Full paths are compared ignoring case, so the skip works only when
              // Directory.GetFiles returns the path in the same form as geocachesPath plus the
              // file name.
              if (file.ToLower() == newCachesFilePath.ToLower())
              {
                continue;
              } // if
            } // if
            List<GPXObjectInfo> objects = GPXParser.GetBriefContent(file);
            foreach (GPXObjectInfo info in objects)
            {
              // Entries of any type besides these four fall through the switch and are dropped.
              switch (info.Type)
              {
                case UserDataType.Waypoint:
                  {
                    waypoints.Add(info);
                    break;
                  }
                case UserDataType.Geocache:
                  {
                    geocaches.Add(info);
                    break;
                  }
                case UserDataType.Route:
                  {
                    routes.Add(info);
                    break;
                  }
                case UserDataType.Track:
                  {
                    tracks.Add(info);
                    break;
                  }
              } // switch
            } // foreach
          } // if
        } // foreach
      } // try
      catch
      {
        // Entries already added to the lists stay there.
        return EnumerateResult.UnknownError;
      } // catch
      return EnumerateResult.Success;
    } // EnumerateRemoteObjectsInDir()

    /// <summary>
    /// Removes same user objects. 
    ///1. Two objects have same type, and uniqueID not empty and same
    ///2. Adds media of removed object to base one
    ///Detection of similar objects algorithm can be changed.
    /// </summary>
    /// <param name="remoteObjects"></param>
    private EnumerateResult RemoveSameObjectsInList(ref GPXObjectsList remoteObjects)
    {
      // Example with [A(id x), B(id x), C(id y)]: at i=1 A and B match, so index 0 is queued and
      // A's media is added to B; at i=2 B and C differ, and removing index 0 leaves [B, C]. In a
      // longer run each item's media is passed to the next, and only the last of the run is kept.
      List<int> removeList = new List<int>();
      // A list of zero or one items skips the loop and returns Success unchanged.
      for (int i = 1; i < remoteObjects.Items.Count; i++)
      {
        if (abort)
        {
          // Aborting here returns before anything is removed, but media already merged into later
          // items stays merged.
          return EnumerateResult.Aborted;
        } // if
        // Entries with an empty uniqID or Unknown type never match, so they are always kept.
        if (remoteObjects.Items[i].Type != UserDataType.Unknown
          && remoteObjects.Items[i - 1].Type != UserDataType.Unknown
          && remoteObjects.Items[i].Type == remoteObjects.Items[i - 1].Type
          && remoteObjects.Items[i].udsObject.uniqID != ""
          && remoteObjects.Items[i - 1].udsObject.uniqID != ""
          && remoteObjects.Items[i].udsObject.uniqID == remoteObjects.Items[i - 1].udsObject.uniqID)
        // if same checked!!!
        {
          removeList.Add(i - 1);
          remoteObjects.Items[i].udsObject.ConcatMedia(remoteObjects.Items[i - 1].udsObject);
        } // if
      } // for
      // Indices are removed from highest to lowest so that each removal does not shift the ones
      // still queued.
      for (int i = removeList.Count - 1; i >= 0; i--)
      {
        remoteObjects.Items.RemoveAt(removeList[i]);
      } // for
      return EnumerateResult.Success;
    } // RemoveSameObjectsInList()

  } // class
} // namespace
