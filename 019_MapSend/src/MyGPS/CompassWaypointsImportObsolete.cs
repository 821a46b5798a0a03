/*
 * Stages waypoints in a temporary UDS database and writes them as GPX into the connected device's
 * waypoints folder. The constructor opens the temporary database. LoadWaypointsFromCompass fills
 * it from the device's GPX files, and ImportWaypointFromVP adds single waypoints.
 * SaveTempUDSToCompassAndRelease then exports its waypoints to a file and disposes it, so the save
 * must be the last call. Failures inside the import and export steps are caught and returned as
 * false.
 */
using System;
using System.Windows.Forms;
using System.IO;
using mgnUds;
using MapSend.Communication.DeviceProtocol;
using MapSend.Communication;
using MapSend.Utils;
using UserObjectsBase;

namespace MapSend.MyGPS
{
    public class CompassWaypointsImportObsolete
    {
        private mgnCUdsGpxExchange tempContext;

        public CompassWaypointsImportObsolete()
        {
            //Временная база с точками
            string localBasePathToTemplate = Application.StartupPath + "\\Data\\UDS\\uds_base.bin";
            string basePath = Path.GetTempPath() + "CompassDB";

            // Up to ten folders are tried in the temp directory: CompassDB on the first attempt,
            // then CompassDB1 to CompassDB9. A folder whose database cannot be opened is passed
            // over.
            const int attemptsCount = 10;           
            for (int attempt = 0; attempt < attemptsCount; attempt ++)
            {
                tempContext = new mgnCUdsGpxExchange();
                string basePathAttempt = basePath;
                if (attempt > 0)
                {
                    basePathAttempt += attempt.ToString();
                }
                if (!Directory.Exists(basePathAttempt))
                {
                    Directory.CreateDirectory(basePathAttempt);
                }
                try
                {
                    // Opens the database file in the attempt folder, passing the template base
                    // under the application's Data\UDS folder, with 4096-byte clusters and 128 of
                    // them.
                    tempContext.Open(basePathAttempt + "\\uds_base.sql",
                                        localBasePathToTemplate,
                                        4096, //cluster_size 
                                        128, // n_of_clusters 
                                        null,
                                        false,
                                        null,
                                        null
                                        );

                }
                catch (mgnUdsException ex)
                {
                    mgnUdsStatusCode sc = ex.GetStatus();
                    // A failed context is disposed before the next attempt creates a new one. Only
                    // a failure on the tenth attempt escapes, as a plain Exception.
                    tempContext.Dispose();
                    if (attempt == attemptsCount - 1)
                    {
                        throw new Exception();
                    }
                    continue;

                }
                catch
                {
                    tempContext.Dispose();
                    if (attempt == attemptsCount - 1)
                    {
                        throw new Exception();
                    }
                    continue;
                }
                break;
            }

            tempContext.OnNotify +=new mgnUdsContextBase.UDSNotificationHandler(OnUdsContextNotify);
            
        }



        public bool LoadWaypointsFromCompass()
        {
            string searchDirPath = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Waypoints);
            if (searchDirPath == null)
            {
                // Without a waypoints folder path, nothing is imported and false is returned.
                return false;
            }

            string[] files =
                Directory.GetFiles(searchDirPath);
            try
            {
                foreach (string file in files)
                {
                    // Only .gpx files are imported, matched case-insensitively. An exception on
                    // any file stops the loop and returns false, and files imported before it stay
                    // in the database.
                    if (Path.GetExtension(file).ToLower() == ".gpx")
                    {
                        tempContext.ImportGpx(
                                      file,
                                      64u);
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;

        }

        public bool ImportWaypointFromVP(mgnCUdsWayPoint wpt)
        {
            try {

                mgnCUdsWayPoint dwpt = UdsObjectCopy.Copy(tempContext,wpt);

                dwpt.Write();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Answers every notification from the database with the default response.
        /// </summary>
        private mgnHandlerResponse OnUdsContextNotify(object context, mgnUdsNotification nc, mgnUdsObjectBaseRoot source)
        {
            return mgnHandlerResponse.mgnUds_HR_DEFAULT;
        }

        public bool SaveTempUDSToCompassAndRelease(string fileName, bool clearDirectoryBeforeWrite)
        {
            // With clearDirectoryBeforeWrite, every file in the device's waypoints folder is
            // deleted first. A failed delete returns false before anything is exported.
            if (clearDirectoryBeforeWrite)
            {
                string searchDirPath = CurrentDevice.Device.GetSpecialFolderPath(SpecialFolder.Waypoints);
                if (searchDirPath == null)
                {
                    return false;
                }
                string[] files = Directory.GetFiles(searchDirPath);

                try{
                    foreach (string file in files)
                    {
                        File.Delete(file );
                    }
                }
                catch
                {
                    return false;
                }
            }
            //записываем временную в нормальную
            try
            {
                tempContext.StartExport(formatType.mgnUds_FT_GPX, fileName);


                // Enabled types are cleared before only waypoints are enabled, so the export
                // carries waypoints alone.
                tempContext.ClearEnabledTypes(); //ВАЖНО

                tempContext.EnableObjectType(mgnUdsObjectTypes.mgnUds_UTID_WAYPOINT);



                foreach (mgnCUdsWayPoint wpt in tempContext.WayPoint())
                {

                    mgnCUdsWayPoint wpt1 = UdsObjectCopy.Copy(tempContext,wpt);
                    // The copy's name loses its coordinates. A description is moved into the
                    // comment only when the comment is null, and the description is then cleared
                    // before export.
                    wpt1.Name = UDSAccess.GetWaypointNameWithoutCoords(wpt);
                    if (!wpt1.Description.IsNull())
                    {
                        if (wpt1.Comment.IsNull())
                        {
                            wpt1.Comment = wpt1.Description;
                        }

                    }
                    wpt1.Description = (string)null; //иначе компасу становится плохо

                    tempContext.ExportWayPoint(wpt1);
                }
                tempContext.EndExport();
                // Dispose is reached only when the export finishes, so after a successful save
                // this object's database can no longer be used.
                tempContext.Dispose();

            }
            catch
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Copies a non-empty description into an empty comment, and replaces a name without
        /// coordinates with one built by AddCoordsToWaypointName.
        /// </summary>
        private void CorrectWaypointBeforeWriteToLocalUDS(Waypoint wpt)
        {
            if (wpt.Description != "" &&
                wpt.Comment == "")
            {
                wpt.Comment = wpt.Description;
            }

            if(!UDSAccess.ContainsCoords(wpt.Name))
            {
                wpt.Name = UDSAccess.AddCoordsToWaypointName(wpt);
            }
        }

    }
}
