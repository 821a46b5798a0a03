/*
 * Keeps an in-memory database of contacts, geocaches, waypoints, tracks, routes, trips and media.
 * It fills the database from GPX files or trip folders, writes it back out as GPX, and persists it
 * through .NET ISerializable serialization. Import loads a file into the shared GPXDocument, turns
 * each GPX item into a user object and hands it to a per-type Add method; that method resolves
 * duplicates by Replace, Skip or Synchronize and moves route point and trip links from the dropped
 * object to the kept one. Export is a StartExport, Export and EndExport sequence that builds one
 * document and writes it through a temporary file, with the importDirection and exportDirection
 * fields carrying the current direction between calls. Links between objects are serialized as IDs
 * and rebuilt in an OnDeserialized step once every list is loaded. The per-type Add methods,
 * DeleteUserObject, AddMediaToUserObject and DeleteMedia share one lock object and set the
 * modified flag that GetObjectData clears.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;
using System.IO;

using GPXParser;

namespace UserObjectsBase
{
    /// <summary>
    /// Owns every list of user objects and the media registry. Objects point back to it through
    /// their userObjectsManager field, which the Add methods and deserialization set and
    /// AddUserObject checks, so an object is refused by a second manager.
    /// </summary>
    [Serializable()]
    public class UserObjectsManager : ISerializable
    {
        #region Properties

        /// <summary>
        /// Write-only; LoadWaypoints and LoadGeocaches use the stored value to fill in an empty
        /// source. A null value is stored as an empty string, so the field is never null.
        /// </summary>
        public string DefaultSource
        {
            set
            {
                if (value == null)
                {
                    defaultSource = "";
                }
                else
                {
                    defaultSource = value;
                }
            }
        }

        /// <summary>
        /// Each collection property wraps the live list with AsReadOnly, so callers can't add or
        /// remove items but do see later changes. It is not a snapshot, and enumerating it while an
        /// import adds objects on another thread can fail.
        /// </summary>
        public ReadOnlyCollection<Contact> Contacts
        {
            get
            {
                return contacts.AsReadOnly();
            }
        }

        public ReadOnlyCollection<Geocache> Geocaches
        {
            get
            {
                return geocaches.AsReadOnly();
            }
        }

        public ReadOnlyCollection<Waypoint> Waypoints
        {
            get
            {
                return waypoints.AsReadOnly();
            }
        }

        public ReadOnlyCollection<Track> Tracks
        {
            get
            {
                return tracks.AsReadOnly();
            }
        }

        public ReadOnlyCollection<Route> Routes
        {
            get
            {
                return routes.AsReadOnly();
            }
        }

        public ReadOnlyCollection<Trip> Trips
        {
            get
            {
                return trips.AsReadOnly();
            }
        }

        /// <summary>
        /// Exposes the manager-wide media registry, in which AddMedia replaces an earlier entry
        /// with the same path and type instead of adding a second one.
        /// </summary>
        public ReadOnlyCollection<Media> MediaList
        {
            get
            {
                return mediaList.medias.AsReadOnly();
            }
        }

        /// <summary>
        /// Becomes true after adds, deletes, media changes or ContentWasModified; only
        /// GetObjectData sets it back to false, and SaveToVPBase leaves it unchanged.
        /// </summary>
        public bool IsModified
        {
            get
            {
                return isModified;
            }
        }

        #endregion

        #region Manage data folder

        /// <summary>
        /// Starts empty; all lists, the media registry, the lock object and the GPX document come
        /// from field initializers.
        /// </summary>
        public UserObjectsManager()
        {
        }

        /// <summary>
        /// Points the three IDConverter lookup files at dataFolder by plain string joining with a
        /// backslash. For example, "Data" gives "Data\cachetypes.xml", "Data\containers.xml" and
        /// "Data\logtypes.xml".
        /// </summary>
        public void SetDataFolder(string dataFolder)
        {
            IDConverter.cacheTypesXmlFile = dataFolder + @"\cachetypes.xml";
            IDConverter.containersXmlFile = dataFolder + @"\containers.xml";
            IDConverter.logTypesXmlFile = dataFolder + @"\logtypes.xml";
        }

        #endregion

        #region Threads support

        /// <summary>
        /// Cancellation flag polled by LoadTrips and the Load methods after each item. Import and
        /// ImportTrips reset it to false when they start, so a stop requested before an import
        /// begins has no effect on it.
        /// </summary>
        private bool stopImport = false;

        /// <summary>
        /// Only requests a stop: the running Load method finishes the object it is adding, then
        /// returns. Import still calls its remaining Load methods, but each of them stops after its
        /// first object, and LoadTrips checks the flag before each folder.
        /// </summary>
        public void StopImport()
        {
            stopImport = true;
        }

        // This object provides locking when a user object is not completly imported
        // In this case if a user calls UserObject.GetSelectionInfo it takes an error
        // because the user object do not contain full information about itself.
        // 
        // When application starts a user selects a user object only after information
        // importing is completed.
        //
        // But we should use this lock when a user copies user objects from one level
        // to another or recalculates numbering from one level to another.
        private object lockObject = new object();

        /// <summary>
        /// Exposes the same monitor that the Add and Delete methods lock, letting a caller hold off
        /// changes while it walks several objects. Every Lock must be matched by Unlock on the same
        /// thread, because Monitor.Exit from a thread that does not own the lock throws
        /// SynchronizationLockException.
        /// </summary>
        public void Lock()
        {
            Monitor.Enter(lockObject);
        }

        public void Unlock()
        {
            Monitor.Exit(lockObject);
        }

        /// <summary>
        /// Raised with each object a Load method adds, with each trip LoadTrips finishes, and after
        /// AddUserObject; handlers run on whatever thread is doing the import or addition.
        /// </summary>
        public delegate void NotificationHandler(UserObject userObject);
        public event NotificationHandler OnNotify;
        /// <summary>
        /// Passed to Utils.CorrectObjectFields when a waypoint is added in any direction other than
        /// Touch or Compass import.
        /// </summary>
        public delegate void CorrectWaypointIconNameHandler(Waypoint newWaypoint);
        public event CorrectWaypointIconNameHandler OnCorrectWaypointIconName;
        /// <summary>
        /// Consulted only when AddTrip meets a same-named trip under Synchronize. Returning the
        /// first argument, the stored trip, keeps it; any other result, including null or having no
        /// handler, replaces it with the new trip.
        /// </summary>
        public delegate Trip SelectSavedTripHandler(Trip localTrip, Trip remoteTrip);
        public event SelectSavedTripHandler OnSelectSavedTrip;

        #endregion

        #region Access methods

        /// <summary>
        /// Searches waypoints, geocaches, contacts, routes, tracks and trips in that order and
        /// returns the first object whose ID matches, or null. Addresses are not searched;
        /// GetAddress covers those. Cost is linear in the total number of objects.
        /// </summary>
        public UserObject GetUserObjectByID(uint id)
        {
            foreach (Waypoint waypoint in waypoints)
            {
                if (waypoint.ID == id)
                {
                    return waypoint;
                }
            }
            
            foreach (Geocache geocache in geocaches)
            {
                if (geocache.ID == id)
                {
                    return geocache;
                }
            }
            
            foreach (Contact contact in contacts)
            {
                if (contact.ID == id)
                {
                    return contact;
                }
            }
            
            foreach (Route route in routes)
            {
                if (route.ID == id)
                {
                    return route;
                }
            }

            foreach (Track track in tracks)
            {
                if (track.ID == id)
                {
                    return track;
                }
            }
            
            foreach (Trip trip in trips)
            {
                if (trip.ID == id)
                {
                    return trip;
                }
            }

            return null;
        }

        /// <summary>
        /// Linear search of the waypoint list only; returns null when no waypoint has this ID.
        /// </summary>
        public Waypoint GetWaypoint(uint id)
        {
            foreach (Waypoint waypoint in waypoints)
            {
                if (waypoint.ID == id)
                {
                    return waypoint;
                }
            }

            return null;
        }

        /// <summary>
        /// Same linear lookup, restricted to geocaches.
        /// </summary>
        public Geocache GetGeocache(uint id)
        {
            foreach (Geocache geocache in geocaches)
            {
                if (geocache.ID == id)
                {
                    return geocache;
                }
            }

            return null;
        }

        /// <summary>
        /// Checks each contact's home address before its work address, so an ID held by both
        /// returns the home one. Both addresses are read directly, so every contact is expected to
        /// have them set.
        /// </summary>
        public Address GetAddress(uint addressID)
        {
            foreach (Contact contact in contacts)
            {
                Address homeAddress = contact.HomeAddress;
                if (homeAddress.ID == addressID)
                {
                    return homeAddress;
                }
                
                Address workAddress = contact.WorkAddress;
                if (workAddress.ID == addressID)
                {
                    return workAddress;
                }
            }
        
            return null;
        }

        /// <summary>
        /// Same walk as GetAddress, but returns the owning contact instead of the address.
        /// </summary>
        public Contact GetContactByAddressID(uint addressID)
        {
            foreach (Contact contact in contacts)
            {
                Address homeAddress = contact.HomeAddress;
                if (homeAddress.ID == addressID)
                {
                    return contact;
                }
                
                Address workAddress = contact.WorkAddress;
                if (workAddress.ID == addressID)
                {
                    return contact;
                }
            }

            return null;
        }

        /// <summary>
        /// Linear lookup in the track list; null when absent.
        /// </summary>
        public Track GetTrack(uint id)
        {
            foreach (Track track in tracks)
            {
                if (track.ID == id)
                {
                    return track;
                }
            }

            return null;
        }

        /// <summary>
        /// Linear lookup in the route list; null when absent.
        /// </summary>
        public Route GetRoute(uint id)
        {
            foreach (Route route in routes)
            {
                if (route.ID == id)
                {
                    return route;
                }
            }

            return null;
        }

        /// <summary>
        /// Linear lookup in the trip list; null when absent.
        /// </summary>
        public Trip GetTrip(uint id)
        {
            foreach (Trip trip in trips)
            {
                if (trip.ID == id)
                {
                    return trip;
                }
            }

            return null;
        }

        #endregion

        #region Data structures

        /// <summary>
        /// Empty by default; substituted into imported waypoints and geocaches whose source is
        /// empty.
        /// </summary>
        private string defaultSource = "";

        /// <summary>
        /// The six object lists are the database itself. The Add methods put each object into the
        /// list for its type and set its userObjectsManager to this manager.
        /// </summary>
        private List<Contact> contacts = new List<Contact>();
        private List<Geocache> geocaches = new List<Geocache>();
        private List<Waypoint> waypoints = new List<Waypoint>();
        private List<Track> tracks = new List<Track>();
        private List<Route> routes = new List<Route>();
        private List<Trip> trips = new List<Trip>();
        /// <summary>
        /// Registry of the media known to the manager. Objects also keep their own mediaList, and
        /// AddMedia relinks those lists so both sides hold the same Media instance.
        /// </summary>
        private MediaList mediaList = new MediaList();

        /// <summary>
        /// Staging lists used only during serialization. SerializeRoutes/DeserializeRoutes and
        /// SerializeMedia/DeserializeMedia fill them, and the Complete methods turn them into
        /// object links and then clear them.
        /// </summary>
        List<Route.RoutePtUserObjInfo> routeAttachedUserObjs;
        List<Media.MediaSerialInfo> mediaSerialList;
        /// <summary>
        /// Manager-wide dirty flag. It is separate from each object's own isModified, which the Add
        /// methods reset to false and Synchronize later reads through IsModified().
        /// </summary>
        bool isModified = false;
        #endregion
        
        #region Deletion methods

        /// <summary>
        /// Unlike DeleteUserObject, calls Delete on no contact and takes no lock; it only empties
        /// the list and marks the manager modified.
        /// </summary>
        public void ClearContacts()
        {
            contacts.Clear();
            isModified = true;
        }

        /// <summary>
        /// Removes the object from every list whose type check it passes, calls its own Delete, and
        /// marks the manager modified, all under the lock. An object absent from the lists just
        /// makes List.Remove return false.
        /// </summary>
        public void DeleteUserObject(UserObject userObject)
        {
            lock(lockObject)
            {
                if (userObject is Contact)
                {
                    contacts.Remove(userObject as Contact);
                }

                if (userObject is Geocache)
                {
                    geocaches.Remove(userObject as Geocache);
                }

                if (userObject is Waypoint)
                {
                    waypoints.Remove(userObject as Waypoint);
                }

                if (userObject is Track)
                {
                    tracks.Remove(userObject as Track);
                }

                if (userObject is Route)
                {
                    routes.Remove(userObject as Route);
                }

                if (userObject is Trip)
                {
                    trips.Remove(userObject as Trip);
                }

                userObject.Delete();

                isModified = true;
            }
        }

        // This is for VPBaseExplorer
        public void AddUserObject(UserObject userObject, OperationsForEqualObjects operation)
        {
            // Refuses an object owned by a different manager. An object with a null owner, or one
            // already owned here, goes on to the Add method for its type, where an already-stored
            // instance is a no-op. This method takes no lock itself; the Add methods do.
            if ((userObject.userObjectsManager != null) &&
               !ReferenceEquals(userObject.userObjectsManager, this))
            {
                throw new Exception("Object is already recorded in another database");
            }

            if (userObject is Contact)
            {
                AddContact(userObject as Contact, operation);
            }

            if (userObject is Geocache)
            {
                AddGeocache(userObject as Geocache, operation);
            }

            if (userObject is Waypoint)
            {
                AddWaypoint(userObject as Waypoint, operation);
            }
            
            if (userObject is Track)
            {
                AddTrack(userObject as Track, operation);
            }

            if (userObject is Route)
            {
                AddRoute(userObject as Route, operation);
            }

            if (userObject is Trip)
            {
                AddTrip(userObject as Trip, operation);
            }

            // Listeners are told about the object even when the Add method ignored or skipped it.
            if (OnNotify != null)
            {
                OnNotify(userObject);
            }
        }
        #endregion

        #region Media Manage

        /// <summary>
        /// Registers the media in the manager first, so an earlier entry with the same path and
        /// type is replaced and its objects relinked before this object receives the new instance.
        /// </summary>
        public void AddMediaToUserObject(Media newMedia, UserObject userObject)
        {
            lock (lockObject)
            {
                AddMedia(newMedia);
                userObject.AddMedia(newMedia);
            }
        }

        /// <summary>
        /// Finds the registry entry by path and type, not by reference, so an equal Media instance
        /// may be passed in. Only the first match is removed, and the break right after Remove
        /// stops the foreach before it continues over the changed list, which would throw.
        /// </summary>
        public void DeleteMedia(Media media)
        {
            lock (lockObject)
            {
                foreach (Media m in mediaList.medias)
                {
                    if (m.path == media.path && m.type == media.type)
                    {
                        mediaList.medias.Remove(m);
                        m.Delete();
                        isModified = true;
                        break;
                    }
                }
            }
        }
        #endregion

        #region Trips import/export

        // TouchNavigator has next directory structure
        //
        // M:\Trips
        //        Trip1\TripInfo.tri
        //        Trip1\*.gpx
        //        Trip2\TripInfo.tri
        //        Trip2\*.gpx
        //
        // This function loads every trip subdirectory that contains TripInfo.tri
        private void LoadTrips(string tripsPath)
        {
            // Each immediate subdirectory is a candidate trip. Folders without TripInfo.tri are
            // ignored, and the stop flag is checked before each folder.
            string[] subDirs = Directory.GetDirectories(tripsPath);
            foreach (string tripDir in subDirs)
            {
                if (stopImport)
                {
                    return;
                }

                string tripInfoFileName = tripDir + @"\TripInfo.tri";
                if (File.Exists(tripInfoFileName))
                {
                    // The trip starts with its folder name as Name. SetDataFromXml reads
                    // TripInfo.tri when the file loop reaches it.
                    Trip tr = new Trip();
                    tr.Name = Path.GetFileName(tripDir);
                    // Subscribing the trip to OnNotify lets it receive every object the Load
                    // methods report while this folder's GPX files are read. The matching -= below
                    // removes that subscription, because delegates with the same target and method
                    // compare equal.
                    OnNotify += new NotificationHandler(tr.Notify);
                    // Directory.GetFiles returns no guaranteed order, so TripInfo.tri may be read
                    // before or after the GPX files.
                    string[] trFiles = Directory.GetFiles(tripDir);
                    foreach (string trFileToLoad in trFiles)
                    {
                        if (trFileToLoad == tripInfoFileName)
                        {
                            tr.SetDataFromXml(trFileToLoad);
                            continue;
                        }
                        FileInfo fileInfo = new FileInfo(trFileToLoad);
                        // The extension is compared in lower case, so .GPX and .Gpx also load;
                        // every other file is skipped.
                        if (fileInfo.Extension.ToLower() != ".gpx")
                        {
                            continue;
                        }
                        // All five Load methods run for each trip file, with no type filter.
                        // Exceptions from one file are swallowed so the remaining files and
                        // folders still load.
                        try
                        {
                            if (!gpxDocument.LoadDataFromFile(trFileToLoad))
                            {
                                continue;
                            }
                            LoadWaypoints();
                            LoadGeocaches();
                            LoadContacts();
                            // The file name is passed so that unnamed tracks take it as their
                            // name.
                            LoadTracks(Path.GetFileName(trFileToLoad));
                            LoadRoutes();
                            if (stopImport)
                            {
                                continue;
                            }
                        }
                        catch
                        {
                        }
                    }
                    OnNotify -= new NotificationHandler(tr.Notify);
                    // Added with Replace, so an existing trip with the same name is deleted and
                    // this one stored. Listeners are then notified with the trip itself.
                    AddTrip(tr, OperationsForEqualObjects.Replace);
                    if (OnNotify != null)
                    {
                        OnNotify(tr);
                    }
                }
            }
        }

        // Note that we do not import route and track attached media because in VPBase user calls them from Trip
        //
        // We can call Import or Export functions one by one but it is not
        // completly correct, because in this case wo do not support something like that
        //
        // 1. Load from file
        // 2. Calculate star for route
        // 3. Save route
        //
        public bool ImportTrips(string tripsPath, ImportDirection importDirection)
        {
            // The direction must be set before loading, because the object constructors and the
            // Add methods read it. It is put back to FromVPBase on every exit, so later direct
            // additions behave as VPBase ones.
            this.importDirection = importDirection;

            stopImport = false;

            // A missing folder returns false and leaves the database unchanged. True only means
            // the folder existed, not that any trip loaded.
            if (!Directory.Exists(tripsPath))
            {
                this.importDirection = ImportDirection.FromVPBase;

                return false;
            }

            LoadTrips(tripsPath);

            this.importDirection = ImportDirection.FromVPBase;

            return true;
        }

        // Note that we do not import route and track attached media because in VPBase user calls them from Trip
        //
        // We can call Import or Export functions one by one but it is not
        // completly correct, because in this case wo do not support something like that
        //
        // 1. Load from file
        // 2. Calculate star for route
        // 3. Save route
        //
        public bool Import(string fileName,
                           ImportDirection importDirection,
                           bool loadContacts,
                           bool loadGeocaches,
                           bool loadWaypoints,
                           bool loadTracks,
                           bool loadRoutes)
        {
            this.importDirection = importDirection;

            stopImport = false;

            if (!File.Exists(fileName))
            {
                this.importDirection = ImportDirection.FromVPBase;

                return false;
            }

            // Returns false when the GPX document can't be loaded. Individual objects that fail
            // later are skipped silently, and the result is still true.
            if (!gpxDocument.LoadDataFromFile(fileName))
            {
                this.importDirection = ImportDirection.FromVPBase;

                return false;
            }

            // Waypoints and geocaches load before routes, so that during Touch imports AddRoute
            // can find the route's points already stored by name and coordinates.
            if (loadWaypoints)
            {
                LoadWaypoints();
            }

            if (loadGeocaches)
            {
                LoadGeocaches();
            }

            if (loadContacts)
            {
                LoadContacts();
            }

            if (loadTracks)
            {
                LoadTracks(Path.GetFileName(fileName));
            }

            if (loadRoutes)
            {
                LoadRoutes();
            }

             this.importDirection = ImportDirection.FromVPBase;

            return true;
        }

        /// <summary>
        /// Current export direction, read by Export and EndExport and set by StartExport; EndExport
        /// resets it to ToVPBase.
        /// </summary>
        ExportDirection exportDirection;
        /// <summary>
        /// Current import direction, read by object constructors and the Add methods; it is
        /// FromVPBase outside an import.
        /// </summary>
        ImportDirection importDirection;

        // Note that we do not export route and track attached media because in VPBase user calls them from Trip
        public void ExportTrip(ExportDirection exportDirection,
                               Trip trip,
                               string tripsPath)
        {
            this.exportDirection = exportDirection;

            if (!Directory.Exists(tripsPath))
            {
                Directory.CreateDirectory(tripsPath);
            }
            // The folder is named Name.Type, or UnknownTrip.Type when the name is empty.
            string pathToTripDir = tripsPath + @"\" + trip.Name + "." + trip.Type;
            if (trip.Name == "")
            {
                pathToTripDir = tripsPath + @"\" + "UnknownTrip." + trip.Type;
            }
            // On a clash the folder becomes Name_2, Name_3 and so on, without the type suffix. For
            // example, if "Alps.X" exists the trip goes to "Alps_2", and an unnamed trip that
            // clashes goes to "_2".
            int count = 1;
            while (true)
            {
                if (!Directory.Exists(pathToTripDir))
                {
                    Directory.CreateDirectory(pathToTripDir);
                    break;
                }
                count++;
                pathToTripDir = tripsPath + @"\" + trip.Name + @"_" + count.ToString();
            }
            
            // Trip metadata goes into TripInfo.tri, the file LoadTrips looks for.
            trip.CreateXml(pathToTripDir + @"\" + @"TripInfo.tri");

            // All of the trip's waypoints share one waypoints.gpx. Geocaches, contacts and other
            // members that are not routes or tracks are not written by this method.
            StartExport(exportDirection);
            foreach (UserObject userObject in trip.UserObjects)
            {
                if (userObject is Waypoint)
                {
                    Export(userObject);
                }
            }
            EndExport(pathToTripDir + @"\" + @"waypoints.gpx");

            // EndExport resets exportDirection to ToVPBase, so the caller's direction is restored
            // here before the route and track files are written.
            this.exportDirection = exportDirection;

            // Routes and tracks each get their own file, numbered from 1 with a literal 0 prefix:
            // the first route is Route_01.gpx and the tenth is Route_010.gpx. An existing name is
            // passed over by advancing the counter until a free one turns up.
            int routeCount = 1;
            int trackCount = 1;
            foreach (UserObject userObject in trip.UserObjects)
            {
                if ((userObject is Route) || (userObject is Track))
                {
                    string fileName = pathToTripDir + @"\" + @"Track_0" + trackCount.ToString() + @".gpx";
                    if (userObject is Route)
                    {
                        fileName = pathToTripDir + @"\" + @"Route_0" + routeCount.ToString() + @".gpx";
                        routeCount++;
                    }
                    else
                    {
                        trackCount++;
                    }
                    while (true)
                    {
                        if (!File.Exists(fileName))
                        {
                            break;
                        }
                        fileName = pathToTripDir + @"\" + @"Track_0" + trackCount.ToString() + @".gpx";
                        if (userObject is Route)
                        {
                            fileName = pathToTripDir + @"\" + @"Route_0" + routeCount.ToString() + @".gpx";
                            routeCount++;
                        }
                        else
                        {
                            trackCount++;
                        }
                    }
                    
                    // Each route or track gets its own StartExport, Export and EndExport cycle, so
                    // each file holds exactly one object.
                    StartExport(exportDirection);
                    Export(userObject);
                    EndExport(fileName);

                    this.exportDirection = exportDirection;
                }
            }
        }

        // Note that we do not export route and track attached media because in VPBase user calls them from Trip
        public void StartExport(ExportDirection exportDirection)
        {
            // Begins a new export document. It must come before the Export calls and pairs with
            // EndExport, which writes the file and resets the direction.
            this.exportDirection = exportDirection;

            gpxDocument.ResetXmlDocument();
        }

        public void Export(UserObject userObject)
        {
            // The document is created lazily by the first Export after StartExport, and its kind
            // depends on that first object. A Touch export whose first object is a Contact gets
            // FillGpxDocument(true), and later objects share that document.
            if (gpxDocument.XmlDocument == null)
            {
                bool isContact = (exportDirection == ExportDirection.ToTouch) && (userObject as Contact != null);
                gpxDocument.FillGpxDocument(isContact);
            }

            userObject.CreateGPXObject(gpxDocument.XmlDocument,
                                       exportDirection);
        }

        public void EndExport(string fileName)
        {
            // The target is deleted first because File.Move throws when the destination exists. It
            // is removed even when there is nothing to save.
            File.Delete(fileName);

            if (gpxDocument.XmlDocument != null)
            {
                string tempFileName = null;
                // Touch and Compass exports are staged in a system temp file; other directions are
                // staged beside the target as fileName plus "tmp", so "a.gpx" becomes "a.gpxtmp".
                // The staged file is then moved into place.
                if (exportDirection == ExportDirection.ToTouch ||
                    exportDirection == ExportDirection.ToCompass)
                {
                    tempFileName = Path.GetTempFileName();
                }
                else
                {
                    tempFileName = fileName + @"tmp";
                }
                gpxDocument.Save(tempFileName);
                File.Move(tempFileName, fileName);
            }
            // The direction always falls back to ToVPBase, which is why ExportTrip restores its
            // own direction after each EndExport.
            this.exportDirection = ExportDirection.ToVPBase;
        }

        /// <summary>
        /// Writes the whole database into one document in VPBase direction, contacts first and
        /// trips last. Unlike EndExport, it saves to fileName plus "tmp" before deleting the old
        /// file, so the old file is untouched if saving throws. IsModified is not cleared here.
        /// </summary>
        public void SaveToVPBase(string fileName)
        {
            exportDirection = ExportDirection.ToVPBase;

            gpxDocument.FillGpxDocument(false);

            foreach (Contact contact in contacts)
            {
                contact.CreateGPXObject(gpxDocument.XmlDocument, exportDirection);
            }

            foreach (Geocache geocache in geocaches)
            {
                geocache.CreateGPXObject(gpxDocument.XmlDocument, exportDirection);
            }

            foreach (Waypoint waypoint in waypoints)
            {
                waypoint.CreateGPXObject(gpxDocument.XmlDocument, exportDirection);
            }

            foreach (Track track in tracks)
            {
                track.CreateGPXObject(gpxDocument.XmlDocument, exportDirection);
            }

            foreach (Route route in routes)
            {
                route.CreateGPXObject(gpxDocument.XmlDocument, exportDirection);
            }

            foreach (Trip trip in trips)
            {
                trip.CreateGPXObject(gpxDocument.XmlDocument, exportDirection);
            }

            string tempFileName = fileName + @"tmp";
            gpxDocument.Save(tempFileName);
            File.Delete(fileName);
            File.Move(tempFileName, fileName);
        }

        #endregion

        #region Serialization/Deserialization

        /// <summary>
        /// Serialization constructor. Field initializers still run, so the lock object, the media
        /// registry and the GPX document exist and trips defaults to empty. Object links are
        /// restored later, in CompleteDeserialization, not here.
        /// </summary>
        private UserObjectsManager(SerializationInfo info, StreamingContext context)
        {
            // This db does not contain unregistered addresses
            waypoints = (List<Waypoint>)info.GetValue("waypoints", typeof(List<Waypoint>));
            geocaches = (List<Geocache>)info.GetValue("geocaches", typeof(List<Geocache>));
            contacts = (List<Contact>)info.GetValue("contacts", typeof(List<Contact>));
            DeserializeRoutes(info, context);
            tracks = (List<Track>)info.GetValue("tracks", typeof(List<Track>));

            // A stream without a "trips" entry makes GetValue throw. The exception is swallowed
            // and trips stays the empty list from its initializer.
            try
            {
                // For backward compatibility
                trips = (List<Trip>)info.GetValue("trips", typeof(List<Trip>));
            }
            catch (Exception)
            {
            }

            DeserializeMedia(info, context);
        }

        /// <summary>
        /// Route-to-object links are flattened into one list of RoutePtUserObjInfo entries, stored
        /// under "routesAttachedObjs" next to the routes, and rebuilt by ID after deserialization.
        /// </summary>
        private void SerializeRoutes(SerializationInfo info, StreamingContext context)
        {
            routeAttachedUserObjs = new List<Route.RoutePtUserObjInfo>();
            foreach (Route route in routes)
            {
                routeAttachedUserObjs.AddRange(route.UserObjectsInNodes);
            }
            info.AddValue("routes", routes, typeof(List<Route>));
            info.AddValue("routesAttachedObjs", routeAttachedUserObjs, typeof(List<Route.RoutePtUserObjInfo>));
        }

        /// <summary>
        /// Only stages the link list; the links can't be resolved until every object list exists,
        /// which CompleteRoutesDeserialization handles.
        /// </summary>
        private void DeserializeRoutes(SerializationInfo info, StreamingContext context)
        {
            routes = (List<Route>)info.GetValue("routes", typeof(List<Route>));
            routeAttachedUserObjs = (List<Route.RoutePtUserObjInfo>)info.GetValue("routesAttachedObjs", typeof(List<Route.RoutePtUserObjInfo>));
        }

        private void CompleteRoutesDeserialization()
        {
            if (routeAttachedUserObjs.Count == 0)
            {
                return;
            }
            // Only the first entry is checked: if its route or object ID is uint.MaxValue, the
            // whole list is left unresolved.
            if ((routeAttachedUserObjs[0].routeID == uint.MaxValue) ||
                (routeAttachedUserObjs[0].userObjID == uint.MaxValue))
            {
                // for compatibility
                return;
            }

            // Builds lookup tables by ID: routes; waypoints and geocaches together; and both
            // addresses of every contact. Dictionary.Add throws on a repeated key, so IDs must be
            // unique within each table.
            Dictionary<uint, Route> idsRoutes = new Dictionary<uint,Route>(routes.Count);
            foreach (Route route in routes)
            {
                idsRoutes.Add(route.ID, route);
            }
            Dictionary<uint, UserObject> idsUserObjs = new Dictionary<uint,UserObject>();
            foreach (Waypoint waypoint in waypoints)
            {
                idsUserObjs.Add(waypoint.ID, waypoint);
            }
            foreach (Geocache geocache in geocaches)
            {
                idsUserObjs.Add(geocache.ID, geocache);
            }
            Dictionary<uint, Address> idsAddress = new Dictionary<uint,Address>();
            foreach (Contact contact in contacts)
            {
                idsAddress.Add(contact.HomeAddress.ID, contact.HomeAddress);
                idsAddress.Add(contact.WorkAddress.ID, contact.WorkAddress);
            }

            // Waypoint and geocache IDs are tried before address IDs. An entry whose route ID is
            // not in the table throws KeyNotFoundException, which is swallowed, so only that link
            // is lost.
            foreach (Route.RoutePtUserObjInfo info in routeAttachedUserObjs)
            {
                Route route;
                try
                {
                    route = idsRoutes[info.routeID];
                    if (idsUserObjs.ContainsKey(info.userObjID))
                    {
                        route.AssignUserObjToPoint(info.pointPos,
                                                   idsUserObjs[info.userObjID]);
                    }
                    else
                        if (idsAddress.ContainsKey(info.userObjID))
                    {
                        route.AssignUserObjToPoint(info.pointPos,
                                                   idsAddress[info.userObjID]);
                    }
                }
                catch
                {
                }
            }

            // Cleared so the staging list holds no entries once the links are rebuilt.
            routeAttachedUserObjs.Clear();
        }

        /// <summary>
        /// Each Media is reduced to its SerialInfo, which carries the path, the type and the IDs of
        /// attached objects, so the registry survives without object references.
        /// </summary>
        private void SerializeMedia(SerializationInfo info, StreamingContext context)
        {
            mediaSerialList = new List<Media.MediaSerialInfo>(mediaList.medias.Count);
            foreach (Media media in mediaList.medias)
            {
                mediaSerialList.Add(media.SerialInfo);
            }
            info.AddValue("media", mediaSerialList, typeof(List<Media.MediaSerialInfo>));
        }

        private void DeserializeMedia(SerializationInfo info, StreamingContext context)
        {
            mediaSerialList = (List<Media.MediaSerialInfo>)info.GetValue("media", typeof(List<Media.MediaSerialInfo>));
        }

        private void CompleteMediaDeserialization()
        {
            // For backward compatibility
            if (mediaSerialList.Count == 0)
            {
                return;
            }

            // One ID table spans all six lists, so an ID shared by any two objects, even of
            // different kinds, makes Add throw.
            Dictionary<uint, UserObject> idsUserObjs = new Dictionary<uint, UserObject>();
            foreach (Waypoint waypoint in waypoints)
            {
                idsUserObjs.Add(waypoint.ID, waypoint);
            }
            foreach (Geocache geocache in geocaches)
            {
                idsUserObjs.Add(geocache.ID, geocache);
            }
            foreach (Contact contact in contacts)
            {
                idsUserObjs.Add(contact.ID, contact);
            }
            foreach (Route route in routes)
            {
                idsUserObjs.Add(route.ID, route);
            }
            foreach (Track track in tracks)
            {
                idsUserObjs.Add(track.ID, track);
            }
            foreach (Trip trip in trips)
            {
                idsUserObjs.Add(trip.ID, trip);
            }

            // Each entry becomes a new Media registered through AddMedia. Attaching it then goes
            // through AddMediaToUserObject, whose own AddMedia call finds the same instance and
            // returns at once. An ID missing from the table throws inside the try and is skipped.
            foreach (Media.MediaSerialInfo info in mediaSerialList)
            {
                Media media = new Media();

                media.path = info.path;
                media.type = info.type;

                AddMedia(media);

                if (info.attachedObjsIds.Count > 0)
                {
                    foreach(uint userObjID in info.attachedObjsIds)
                    {
                        try
                        {
                            AddMediaToUserObject(media, idsUserObjs[userObjID]);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            mediaSerialList.Clear();
        }

        /// <summary>
        /// Runs after the whole object graph is deserialized. Route links and media are resolved
        /// first, then every object gets this manager as owner. Each trip gets its owner before
        /// CalculateUserObjectsListByIds rebuilds its member list from the stored IDs.
        /// </summary>
        [OnDeserialized]
        private void CompleteDeserialization(StreamingContext context)
        {
            CompleteRoutesDeserialization();
            CompleteMediaDeserialization();

            foreach(Waypoint waypoint in waypoints)
            {
                waypoint.userObjectsManager = this;
            }

            foreach(Geocache geocache in geocaches)
            {
                geocache.userObjectsManager = this;
            }

            foreach(Contact contact in contacts)
            {
                contact.userObjectsManager = this;
            }

            foreach(Route route in routes)
            {
                route.userObjectsManager = this;
            }

            foreach(Track track in tracks)
            {
                track.userObjectsManager = this;
            }

            foreach(Trip trip in trips)
            {
                trip.userObjectsManager = this;
                trip.CalculateUserObjectsListByIds();
            }
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Registry lookup by exact path and type strings; returns null if absent.
        /// </summary>
        Media MediaByPathAndType(string path, string type)
        {
            foreach (Media media in mediaList.medias)
            {
                if ((media.path == path) && (media.type == type))
                {
                    return media;
                }
            }
            return null;
        }

        /// <summary>
        /// A match needs the same name and both coordinates within 0.00001 inclusive: 10.000000
        /// matches 10.000008 but not 10.00002. Returns the first such waypoint.
        /// </summary>
        Waypoint GetWaypointByNameAndCoords(string name, double latitude, double longitude)
        {
            foreach (Waypoint waypoint in waypoints)
            {
                if (waypoint.Name == name && Math.Abs(waypoint.Latitude - latitude) <= 0.00001 && Math.Abs(waypoint.Longitude - longitude) <= 0.00001)
                {
                    return waypoint;
                }
            }
            return null;
        }

        /// <summary>
        /// Same test as GetWaypointByNameAndCoords, but returns every match. AddWaypoint uses the
        /// whole list for its same-instance check and the first item as the stored duplicate.
        /// </summary>
        List<Waypoint> GetWaypointsByNameAndCoords(string name, double latitude, double longitude)
        {
            List<Waypoint> foundWaypoints = new List<Waypoint>();
            foreach (Waypoint waypoint in waypoints)
            {
                if (waypoint.Name == name && Math.Abs(waypoint.Latitude - latitude) <= 0.00001 && Math.Abs(waypoint.Longitude - longitude) <= 0.00001)
                {
                    foundWaypoints.Add(waypoint);
                }
            }
            return foundWaypoints;
        }

        /// <summary>
        /// Same name and tolerance rule, applied to geocaches; AddRoute uses it for Touch imports.
        /// </summary>
        Geocache GetGeocacheByNameAndCoords(string name, double latitude, double longitude)
        {
            foreach (Geocache geocache in geocaches)
            {
                if (geocache.Name == name && Math.Abs(geocache.Latitude - latitude) <= 0.00001 && Math.Abs(geocache.Longitude - longitude) <= 0.00001)
                {
                    return geocache;
                }
            }
            return null;
        }

        /// <summary>
        /// Geocaches count as equal when their WaypointName strings match exactly, whatever their
        /// names or coordinates.
        /// </summary>
        List<Geocache> GetGeocachesByWaypointName(string waypointName)
        {
            List<Geocache> foundGeocaches = new List<Geocache>();
            
            foreach (Geocache geocache in geocaches)
            {
                if (geocache.WaypointName == waypointName)
                {
                    foundGeocaches.Add(geocache);
                }
            }

            return foundGeocaches;
        }

        /// <summary>
        /// Returns the first contact with exactly this name, or null.
        /// </summary>
        Contact GetContactByName(string name)
        {
            foreach (Contact contact in contacts)
            {
                if (contact.Name == name)
                {
                    return contact;
                }
            }

            return null;
        }

        /// <summary>
        /// Contacts are equal when both name and company match exactly; AddContact and AddAddress
        /// rely on this rule.
        /// </summary>
        List<Contact> GetContactsByNameAndCompany(string name, string company)
        {
            List<Contact> foundContacts = new List<Contact>();
            
            foreach (Contact contact in contacts)
            {
                if (contact.Name == name && contact.Company == company)
                {
                    foundContacts.Add(contact);
                }
            }

            return foundContacts;
        }

        /// <summary>
        /// A track matches when the names are equal and Track.Equals also holds; GetEqualRoutes
        /// uses the same rule for routes.
        /// </summary>
        List<Track> GetEqualTracks(Track track)
        {
            List<Track> foundTracks = new List<Track>();

            foreach (Track tr1 in tracks)
            {
                if (tr1.Name == track.Name && tr1.Equals(track))
                {
                    foundTracks.Add(tr1);
                }
            }

            return foundTracks;
        }

        /// <summary>
        /// Trips are matched by name alone.
        /// </summary>
        List<Trip> GetTripsByName(string name)
        {
            List<Trip> foundTrips = new List<Trip>();

            foreach (Trip trip in trips)
            {
                if (trip.Name == name)
                {
                    foundTrips.Add(trip);
                }
            }

            return foundTrips;
        }

        List<Route> GetEqualRoutes(Route route)
        {
            List<Route> foundRoutes = new List<Route>();

            foreach (Route rt1 in routes)
            {
                if (rt1.Name == route.Name && rt1.Equals(route))
                {
                    foundRoutes.Add(rt1);
                }
            }

            return foundRoutes;
        }

        // This function is used when we load data from a TouchNavigator trip file
        // These files contain picture files so when we load it
        // We load also this files but all this pictures are in one directory
        void AddMedia(Media newMedia)
        {
            // If this exact instance is already registered, nothing changes. Otherwise an older
            // entry with the same path and type is replaced by newMedia.
            Media oldMedia = MediaByPathAndType(newMedia.path, newMedia.type);
            if (ReferenceEquals(oldMedia, newMedia))
            {
                return;
            }
            if (oldMedia != null)
            {
                // Every object that linked the old entry is switched to the new one and recorded
                // on it. Afterwards neither the registry nor those objects refer to the old
                // instance.
                newMedia.Copy(oldMedia);
                foreach(UserObject userObject in oldMedia.userObjects)
                {
                    userObject.mediaList.medias.Remove(oldMedia);
                    userObject.mediaList.medias.Add(newMedia);
                    newMedia.userObjects.Add(userObject);
                }
                oldMedia.userObjects.Clear();
                mediaList.medias.Remove(oldMedia);
            }

            mediaList.medias.Add(newMedia);
            isModified = true;
        }

        void AddWaypoint(Waypoint newWaypoint,
                         OperationsForEqualObjects operation)
        {
            lock(lockObject)
            {
                // Duplicates are waypoints with the same name and coordinates within the
                // tolerance. Finding this very instance among them means it is already stored, so
                // the call does nothing.
                List<Waypoint> samePlaceWaypoints = GetWaypointsByNameAndCoords(newWaypoint.Name,
                                                                                newWaypoint.Latitude,
                                                                                newWaypoint.Longitude);
                foreach (Waypoint wp in samePlaceWaypoints)
                {
                    if (ReferenceEquals(wp, newWaypoint))
                    {
                        return;
                    }
                }

                // The object's own flag is reset so that a later Synchronize sees it as unchanged.
                // The manager flag is set even if the waypoint ends up skipped.
                newWaypoint.isModified = false;
                isModified = true;

                // Touch and Compass imports correct fields without the icon-name callback. Every
                // other direction, including FromVPBase for direct additions, passes
                // OnCorrectWaypointIconName.
                if (importDirection == ImportDirection.FromTouch ||
                    importDirection == ImportDirection.FromCompass)
                {
                    Utils.CorrectObjectFields(newWaypoint);
                }
                else
                {
                    Utils.CorrectObjectFields(newWaypoint,
                                              OnCorrectWaypointIconName);
                }

                // Only the first same-place waypoint is treated as the stored copy; any others are
                // left as they are.
                Waypoint foundWaypoint = null;
                if (samePlaceWaypoints.Count > 0)
                {
                    foundWaypoint = samePlaceWaypoints[0];
                }

                // Media are registered before the duplicate decision, so they enter the registry
                // even when the waypoint is skipped.
                foreach (Media media in newWaypoint.mediaList.medias)
                {
                    AddMedia(media);
                }

                // Synchronize keeps the stored waypoint if it was edited after being stored (Skip)
                // and otherwise takes the new one (Replace). Without a stored copy, the new
                // waypoint is simply added.
                if (operation == OperationsForEqualObjects.Synchronize &&
                    foundWaypoint != null)
                {
                    if (foundWaypoint.IsModified())
                    {
                        operation = OperationsForEqualObjects.Skip;
                    }
                    else
                    {
                        operation = OperationsForEqualObjects.Replace;
                    }
                }

                // Replace moves every route point and trip membership from the old waypoint to the
                // new one before deleting the old one, so routes and trips keep pointing at an
                // object that is in the list.
                if (operation == OperationsForEqualObjects.Replace &&
                    foundWaypoint != null)
                {
                    foreach (RoutePoint routePoint in foundWaypoint.routePoints)
                    {
                        routePoint.waypoint = newWaypoint;
                        newWaypoint.routePoints.Add(routePoint);
                    }
                    foundWaypoint.routePoints.Clear();
                    foreach (Trip trip in foundWaypoint.trips)
                    {
                        trip.userObjects.Add(newWaypoint);
                        newWaypoint.trips.Add(trip);
                    }

                    foundWaypoint.Delete();
                    waypoints.Remove(foundWaypoint);
                }
                
                // Skip does the reverse: the new waypoint's route points move to the stored one,
                // and the new waypoint is deleted and not added. With Skip and no stored copy, the
                // code falls through and adds the new waypoint.
                if (operation == OperationsForEqualObjects.Skip &&
                    foundWaypoint != null)
                {
                    foreach (RoutePoint routePoint in newWaypoint.routePoints)
                    {
                        routePoint.waypoint = foundWaypoint;
                        foundWaypoint.routePoints.Add(routePoint);
                    }
                    newWaypoint.routePoints.Clear();
                    newWaypoint.Delete();
                    return;
                }

                newWaypoint.userObjectsManager = this;
                waypoints.Add(newWaypoint);
            }
        }

        void AddGeocache(Geocache newGeocache,
                         OperationsForEqualObjects operation)
        {
            lock (lockObject)
            {
                // Geocache duplicates are found by WaypointName alone, so two caches at different
                // places with the same waypoint name replace each other.
                List<Geocache> sameWaypointgeocaches = GetGeocachesByWaypointName(newGeocache.WaypointName);
                foreach (Geocache gc in sameWaypointgeocaches)
                {
                    if (ReferenceEquals(gc, newGeocache))
                    {
                        return;
                    }
                }

                newGeocache.isModified = false;
                isModified = true;

                // Geocaches are corrected without the icon callback in every direction.
                Utils.CorrectObjectFields(newGeocache);

                Geocache foundGeocache = null;
                if (sameWaypointgeocaches.Count > 0)
                {
                    foundGeocache = sameWaypointgeocaches[0];
                }

                foreach (Media media in newGeocache.mediaList.medias)
                {
                    AddMedia(media);
                }

                if (operation == OperationsForEqualObjects.Synchronize &&
                    foundGeocache != null)
                {
                    if (foundGeocache.IsModified())
                    {
                        operation = OperationsForEqualObjects.Skip;
                    }
                    else
                    {
                        operation = OperationsForEqualObjects.Replace;
                    }
                }

                if (operation == OperationsForEqualObjects.Replace && foundGeocache != null)
                {
                    // A replacement loaded only from filters takes over the stored cache's
                    // loadingFromFiltersOnly and source values.
                    if (newGeocache.loadingFromFiltersOnly)
                    {
                        newGeocache.loadingFromFiltersOnly = foundGeocache.loadingFromFiltersOnly;
                        newGeocache.source = foundGeocache.source;
                    }
                    // Same route point and trip transfer as in AddWaypoint, using
                    // RoutePoint.geocache.
                    foreach (RoutePoint routePoint in foundGeocache.routePoints)
                    {
                        routePoint.geocache = newGeocache;
                        newGeocache.routePoints.Add(routePoint);
                    }
                    foundGeocache.routePoints.Clear();
                    foreach (Trip trip in foundGeocache.trips)
                    {
                        trip.userObjects.Add(newGeocache);
                        newGeocache.trips.Add(trip);
                    }

                    foundGeocache.Delete();
                    geocaches.Remove(foundGeocache);
                }

                if (operation == OperationsForEqualObjects.Skip && foundGeocache != null)
                {
                    foreach (RoutePoint routePoint in newGeocache.routePoints)
                    {
                        routePoint.geocache = foundGeocache;
                        foundGeocache.routePoints.Add(routePoint);
                    }
                    newGeocache.routePoints.Clear();
                    newGeocache.Delete();
                    return;
                }

                newGeocache.userObjectsManager = this;
                geocaches.Add(newGeocache);
            }
        }

        void AddContact(Contact newContact,
                        OperationsForEqualObjects operation)
        {
            lock (lockObject)
            {
                // Contacts match on name and company. Their route points hang off the home and
                // work addresses rather than the contact, so the transfers below handle each
                // address separately.
                List<Contact> sameNameContacts = GetContactsByNameAndCompany(newContact.Name, newContact.Company);
                foreach (Contact ct in sameNameContacts)
                {
                    if (ReferenceEquals(ct, newContact))
                    {
                        return;
                    }
                }

                newContact.isModified = false;
                isModified = true;

                Utils.CorrectObjectFields(newContact);

                Contact foundContact = null;
                if (sameNameContacts.Count > 0)
                {
                    foundContact = sameNameContacts[0];
                }

                foreach (Media media in newContact.mediaList.medias)
                {
                    AddMedia(media);
                }

                if (operation == OperationsForEqualObjects.Synchronize &&
                    foundContact != null)
                {
                    if (foundContact.IsModified())
                    {
                        operation = OperationsForEqualObjects.Skip;
                    }
                    else
                    {
                        operation = OperationsForEqualObjects.Replace;
                    }
                }

                if (operation == OperationsForEqualObjects.Replace && foundContact != null)
                {
                    foreach (RoutePoint routePoint in foundContact.HomeAddress.routePoints)
                    {
                        routePoint.address = newContact.HomeAddress;
                        newContact.HomeAddress.routePoints.Add(routePoint);
                    }
                    foundContact.HomeAddress.routePoints.Clear();
                    foreach (RoutePoint routePoint in foundContact.WorkAddress.routePoints)
                    {
                        routePoint.address = newContact.WorkAddress;
                        newContact.WorkAddress.routePoints.Add(routePoint);
                    }
                    foundContact.WorkAddress.routePoints.Clear();
                    // Trip memberships belong to the contact itself, not to its addresses.
                    foreach (Trip trip in foundContact.trips)
                    {
                        trip.userObjects.Add(newContact);
                        newContact.trips.Add(trip);
                    }

                    foundContact.Delete();
                    contacts.Remove(foundContact);
                }

                if (operation == OperationsForEqualObjects.Skip && foundContact != null)
                {
                    // Skip moves the new contact's home and work route points to the stored
                    // contact's matching addresses before deleting the new contact.
                    foreach (RoutePoint routePoint in newContact.HomeAddress.routePoints)
                    {
                        routePoint.address = foundContact.HomeAddress;
                        foundContact.HomeAddress.routePoints.Add(routePoint);
                    }
                    newContact.HomeAddress.routePoints.Clear();

                    foreach (RoutePoint routePoint in newContact.WorkAddress.routePoints)
                    {
                        routePoint.address = foundContact.WorkAddress;
                        foundContact.WorkAddress.routePoints.Add(routePoint);
                    }
                    newContact.WorkAddress.routePoints.Clear();
                    newContact.Delete();
                    return;
                }

                newContact.userObjectsManager = this;
                contacts.Add(newContact);
            }
        }

        /// <summary>
        /// Used by AddRoute for addresses on route points outside Touch imports. It attaches the
        /// address to an existing contact with the same ContactName and ContactCompany, or creates
        /// a contact for it.
        /// </summary>
        void AddAddress(Address newAddress)
        {
            lock (lockObject)
            {
                List<Contact> sameNameContacts = GetContactsByNameAndCompany(newAddress.ContactName, newAddress.ContactCompany);
                foreach (Contact ct in sameNameContacts)
                {
                    Address homeAddress = ct.HomeAddress;
                    // The address instance already belongs to a matching contact, so nothing
                    // changes.
                    if (ReferenceEquals(homeAddress, newAddress))
                    {
                        return;
                    }
                    Address workAddress = ct.WorkAddress;
                    if (ReferenceEquals(workAddress, newAddress))
                    {
                        return;
                    }
                }

                isModified = true;

                Contact contactWithThisAddress = null;
                if (sameNameContacts.Count > 0)
                {
                    contactWithThisAddress = sameNameContacts[0];
                }

                if (contactWithThisAddress != null)
                {
                    Address homeAddress = contactWithThisAddress.HomeAddress;
                    // An address equal to the stored home address replaces it; any other address
                    // overwrites the work address, whatever IsHomeAddress returns.
                    if (homeAddress.Equals(newAddress))
                    {
                        contactWithThisAddress.HomeAddress = newAddress;
                    }
                    else
                    {
                        contactWithThisAddress.WorkAddress = newAddress;
                    }
                    return;
                }

                // With no matching contact, a new one is built from the address's contact fields
                // and takes the address as home or work according to IsHomeAddress. Unlike in
                // AddContact, no field correction runs.
                Contact newContact = new Contact();
                newContact.Name = newAddress.ContactName;
                newContact.Company = newAddress.ContactCompany;
                if (newAddress.IsHomeAddress())
                {
                    newContact.HomeAddress = newAddress;
                }
                else
                {
                    newContact.WorkAddress = newAddress;
                }

                newContact.isModified = false;
                newContact.userObjectsManager = this;
                contacts.Add(newContact);
            }
        }

        void AddTrack(Track newTrack,
                      OperationsForEqualObjects operation)
        {
            lock (lockObject)
            {
                // Tracks have no route points, so Replace only moves trip memberships.
                List<Track> equalTracks = GetEqualTracks(newTrack);
                foreach (Track tr in equalTracks)
                {
                    if (ReferenceEquals(tr, newTrack))
                    {
                        return;
                    }
                }

                newTrack.isModified = false;
                isModified = true;

                Utils.CorrectObjectFields(newTrack);

                Track foundTrack = null;
                if (equalTracks.Count > 0)
                {
                    foundTrack = equalTracks[0];
                }

                foreach (Media media in newTrack.mediaList.medias)
                {
                    AddMedia(media);
                }

                if (operation == OperationsForEqualObjects.Synchronize &&
                    foundTrack != null)
                {
                    if (foundTrack.IsModified())
                    {
                        operation = OperationsForEqualObjects.Skip;
                    }
                    else
                    {
                        operation = OperationsForEqualObjects.Replace;
                    }
                }

                if (operation == OperationsForEqualObjects.Replace && foundTrack != null)
                {
                    foreach (Trip trip in foundTrack.trips)
                    {
                        trip.userObjects.Add(newTrack);
                        newTrack.trips.Add(trip);
                    }

                    foundTrack.Delete();
                    tracks.Remove(foundTrack);
                }

                // On Skip the new track is neither added nor deleted, unlike waypoints and
                // geocaches.
                if (operation == OperationsForEqualObjects.Skip && foundTrack != null)
                {
                    return;
                }

                newTrack.userObjectsManager = this;
                tracks.Add(newTrack);
            }
        }

        void AddRoute(Route newRoute,
                      OperationsForEqualObjects operation)
        {
            lock (lockObject)
            {
                List<Route> equalRoutes = GetEqualRoutes(newRoute);
                foreach (Route rt in equalRoutes)
                {
                    if (ReferenceEquals(rt, newRoute))
                    {
                        return;
                    }
                }

                newRoute.isModified = false;
                isModified = true;
                
                Utils.CorrectObjectFields(newRoute);

                Route foundRoute = null;
                if (equalRoutes.Count > 0)
                {
                    foundRoute = equalRoutes[0];
                }

                foreach (Media media in newRoute.mediaList.medias)
                {
                    AddMedia(media);
                }

                // Each route point's object is reconciled with the database before the route
                // itself is stored. The nested Add calls re-enter the lock, which Monitor allows
                // on the same thread.
                foreach (RoutePoint point in newRoute.RoutePoints)
                {
                    Waypoint waypoint = point.waypoint;
                    if (waypoint != null)
                    {
				        // Touch imports reuse a stored waypoint with the same name and coordinates
				        // and add the point's own waypoint only when none exists. Other directions
				        // add it with Replace, which is a no-op when that instance is already
				        // stored.
				        if (importDirection == ImportDirection.FromTouch)
				        {
                            Waypoint waypointInBase =
                                GetWaypointByNameAndCoords(waypoint.Name,
                                                           waypoint.Latitude,
                                                           waypoint.Longitude);
                            if (waypointInBase == null)
                            {
                                AddWaypoint(point.waypoint, OperationsForEqualObjects.Replace);
                            }
                            else
                            {
                                point.waypoint = waypointInBase;
                            }
				        }
				        else
				        {
                            AddWaypoint(point.waypoint, OperationsForEqualObjects.Replace);
                        }
                    }

                    Geocache geocache = point.geocache;
                    if (geocache != null)
                    {
				        // For Touch imports, a geocache not found in the database is dropped from
				        // the route instead of being created.
				        if (importDirection == ImportDirection.FromTouch)
				        {
                            Geocache geocacheInBase =
                                GetGeocacheByNameAndCoords(geocache.Name,
                                                           geocache.Latitude,
                                                           geocache.Longitude);
                            if (geocacheInBase == null)
                            {
                                // If it's not saved we should remove it from the route
                                geocache.DeleteRoutePoint(point);
                            }
                            else
                            {
                                point.geocache = geocacheInBase;
                            }
				        }
				        else
				        {
                            AddGeocache(point.geocache, OperationsForEqualObjects.Replace);
                        }
                    }

                    Address address = point.address;
                    if (address != null)
                    {
				        if (importDirection == ImportDirection.FromTouch)
				        {
					        // TouchNavigator doesn't save address even if it is in database
					        // so the route point keeps only its coordinates
					        
					        point.address = null;
                            point.Longitude = address.Longitude;
                            point.Latitude = address.Latitude;
					        
				        }
				        else
				        {
                            // Other directions file the address under a contact through
                            // AddAddress.
                            AddAddress(point.address);
				        }
			        }
                }

                // Duplicate handling then follows AddTrack: Replace moves trip memberships, and
                // Skip returns without adding the new route.
                if (operation == OperationsForEqualObjects.Synchronize &&
                    foundRoute != null)
                {
                    if (foundRoute.IsModified())
                    {
                        operation = OperationsForEqualObjects.Skip;
                    }
                    else
                    {
                        operation = OperationsForEqualObjects.Replace;
                    }
                }

                if (operation == OperationsForEqualObjects.Replace && foundRoute != null)
                {
                    foreach (Trip trip in foundRoute.trips)
                    {
                        trip.userObjects.Add(newRoute);
                        newRoute.trips.Add(trip);
                    }

                    foundRoute.Delete();
                    routes.Remove(foundRoute);
                }

                if (operation == OperationsForEqualObjects.Skip && foundRoute != null)
                {
                    return;
                }

                newRoute.userObjectsManager = this;
                routes.Add(newRoute);
            }
        }

        void AddTrip(Trip newTrip,
                     OperationsForEqualObjects operation)
        {
            lock (lockObject)
            {
                List<Trip> sameNameTrips = GetTripsByName(newTrip.Name);
                foreach (Trip tr in sameNameTrips)
                {
                    if (ReferenceEquals(tr, newTrip))
                    {
                        return;
                    }
                }

                newTrip.isModified = false;
                isModified = true;

                Utils.CorrectObjectFields(newTrip);

                Trip foundTrip = null;
                if (sameNameTrips.Count > 0)
                {
                    foundTrip = sameNameTrips[0];
                }

                foreach (Media media in newTrip.mediaList.medias)
                {
                    AddMedia(media);
                }

                if (operation == OperationsForEqualObjects.Synchronize &&
                    foundTrip != null)
                {
                    // OnSelectSavedTrip decides between the two trips. The stored trip is kept
                    // only if the handler returns that same instance; otherwise the new trip
                    // replaces it.
                    Trip savedTrip = null;
                    if (OnSelectSavedTrip != null)
                    {
                        savedTrip = OnSelectSavedTrip(foundTrip, newTrip);
                    }
                    if (savedTrip != null &&
                        ReferenceEquals(savedTrip, foundTrip))
                    {
                        operation = OperationsForEqualObjects.Skip;
                    }
                    else
                    {
                        operation = OperationsForEqualObjects.Replace;
                    }
                }

                if (operation != OperationsForEqualObjects.Skip)
                {
                    // Members are copied to an array first, because the nested Add calls can add
                    // objects to trips' userObjects during Replace, which would break enumeration
                    // of the live collection. Every member is added with Replace.
                    UserObject[] userObjs = new UserObject[newTrip.UserObjects.Count];
                    newTrip.UserObjects.CopyTo(userObjs, 0);
                    foreach (UserObject uo in userObjs)
                    {
                        if (uo is Waypoint)
                        {
                            AddWaypoint(uo as Waypoint,
                                        OperationsForEqualObjects.Replace);
                        }
                        if (uo is Geocache)
                        {
                            AddGeocache(uo as Geocache,
                                        OperationsForEqualObjects.Replace);
                        }
                        if (uo is Track)
                        {
                            AddTrack(uo as Track,
                                     OperationsForEqualObjects.Replace);
                        }
                        if (uo is Contact)
                        {
                            AddContact(uo as Contact,
                                       OperationsForEqualObjects.Replace);
                        }
                        if (uo is Route)
                        {
                            AddRoute(uo as Route,
                                     OperationsForEqualObjects.Replace);
                        }
                    }
                }

                // The old trip is deleted and removed; nothing is transferred from it to the new
                // trip.
                if (operation == OperationsForEqualObjects.Replace && foundTrip != null)
                {
                    foundTrip.Delete();
                    trips.Remove(foundTrip);
                }

                // On Skip, the new trip's members were never added, and the new trip itself is
                // deleted.
                if (operation == OperationsForEqualObjects.Skip && foundTrip != null)
                {
                    newTrip.Delete();
                    return;
                }

                newTrip.userObjectsManager = this;
                trips.Add(newTrip);
            }
        }

        private void LoadWaypoints()
        {
            // Each GPX waypoint becomes a Waypoint built for the current importDirection and is
            // added with Replace. An exception for one item is swallowed, and the loop moves on to
            // the next.
            foreach (GPXWaypoint gpxWaypoint in gpxDocument.Waypoints)
            {
                try
                {
                    Waypoint waypoint = new Waypoint(gpxWaypoint, importDirection);

				    // Some gpx files may be without source field.
				    // It's not good because user must see validation sources
				    // when he uses GBPUtility so we fix this incorrect data format
                    if (waypoint.source == "")
                    {
                        waypoint.source = defaultSource;
                    }

                    AddWaypoint(waypoint, OperationsForEqualObjects.Replace);

                    if (OnNotify != null)
                    {
                        OnNotify(waypoint);
                    }

                    // Stop is checked only after an item has been fully added and reported.
                    if (stopImport)
                        return;
                }

                catch
                {
                }
            }
        }

        private void LoadGeocaches()
        {
            // Same flow as LoadWaypoints for geocaches, including the default source.
            foreach (GPXGeocache gpxGeocache in gpxDocument.Geocaches)
            {
                try
                {
                    Geocache geocache = new Geocache(gpxGeocache, importDirection);

				    // Some gpx files may be without source field.
				    // It's not good because user must see validation sources
				    // when he uses GBPUtility so we fix this incorrect data format
                    if (geocache.source == "")
                    {
                        geocache.source = defaultSource;
                    }
                    
                    AddGeocache(geocache, OperationsForEqualObjects.Replace);

                    if (OnNotify != null)
                    {
                        OnNotify(geocache);
                    }
                    
                    if (stopImport)
                        return;
                }
                catch
                {
                }
            }
        }

        private void LoadContacts()
        {
            // Contacts get no default source and are built without the import direction.
            foreach(GPXContact gpxContact in gpxDocument.Contacts)
            {
                try
                {
                    Contact contact = new Contact(gpxContact);

				    AddContact(contact, OperationsForEqualObjects.Replace);

                    if (OnNotify != null)
                    {
                        OnNotify(contact);
                    }
                    
                    if (stopImport)
                        return;
                }
                catch
                {
                }
            }
        }

        private void LoadTracks(string fileName)
        {
            foreach(GPXTrack gpxTrack in gpxDocument.Tracks)
            {
                try
                {
                    Track track = new Track(gpxTrack, importDirection);

                    // For TouchNavigator and Compass importing
                    // If track has no name we must give it the name of the file
                    if ((importDirection != ImportDirection.FromVPBase) &&
                        (track.Name == ""))
                    {
                        // For example, an unnamed track from Track_01.gpx is named Track_01;
                        // VPBase imports keep the empty name.
                        track.Name = Path.GetFileNameWithoutExtension(fileName);
                    }

				    AddTrack(track, OperationsForEqualObjects.Replace);

                    if (OnNotify != null)
                    {
                        OnNotify(track);
                    }

                    if (stopImport)
                        return;
                }
                catch
                {
                }
            }
        }

        private void LoadRoutes()
        {
            // Import loads routes last, after the waypoints and geocaches their points may
            // reference.
            foreach (GPXRoute gpxRoute in gpxDocument.Routes)
            {
                try
                {
                    Route route = new Route(gpxRoute, importDirection);

                    AddRoute(route, OperationsForEqualObjects.Replace);

                    if (OnNotify != null)
                    {
                        OnNotify(route);
                    }

                    if (stopImport)
                        return;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Lets other code in this assembly mark the manager as changed.
        /// </summary>
        internal void ContentWasModified()
        {
            isModified = true;
        }
        #endregion

        /// <summary>
        /// Writes the six lists plus the flattened route links and media infos; the key names must
        /// match those read by the serialization constructor. Clearing IsModified here treats the
        /// serialized state as saved.
        /// </summary>
        public void GetObjectData(SerializationInfo info,
                                  StreamingContext context)
        {
            info.AddValue("waypoints", waypoints, typeof(List<Waypoint>));
            info.AddValue("geocaches", geocaches, typeof(List<Geocache>));
            info.AddValue("contacts", contacts, typeof(List<Contact>));
            SerializeRoutes(info, context);
            info.AddValue("tracks", tracks, typeof(List<Track>));
            info.AddValue("trips", trips, typeof(List<Trip>));
            SerializeMedia(info, context);

            isModified = false;
        }

        /// <summary>
        /// Import and export share this one document. Import and the Load methods read from it,
        /// while StartExport, Export, EndExport and SaveToVPBase build and save through it, so
        /// these operations must not overlap.
        /// </summary>
        GPXDocument gpxDocument = new GPXDocument();
    }
}
