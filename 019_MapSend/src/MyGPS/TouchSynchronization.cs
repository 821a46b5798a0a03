/*
 * Synchronizes waypoints, geocaches, routes, tracks, contacts and media between the application's
 * local user-object base and a connected device of the Touch model. Initialize starts a worker
 * thread that builds two sorted lists. The local list comes from the local base; the remote list
 * comes from a temporary base filled by importing the device's gpx folders. After polling
 * CurrentStatus, the caller passes the chosen lists to Synchronize, whose worker copies objects in
 * the configured Direction, rewrites the device gpx folders from the temporary base and then syncs
 * contacts. Abort sets a flag that the worker loops poll; status, result and the copy counters are
 * written by the worker and read from the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;

using System.Runtime.InteropServices;
using System.ComponentModel;
using VPInterface;
using System.ServiceModel;
using MapSend.Utils;
using MapSend.Tracks;
using MapSend.Multimedia;
using MapSend.Planner;
using MapSend.Communication;

namespace MapSend.MyGPS
{
    /// <summary>
    /// Вспомогательный класс для синхронизации содержимого планшета с содержимым ВП.
    /// </summary>
    public class TouchSynchronization
    {
        /// <summary>
        /// Receives the number of images referenced in the descriptions of geocaches sent to the
        /// device; returning false makes DownloadGeocacheImages return without copying any image.
        /// The handler is invoked on the sync worker thread, not on the thread that called
        /// Synchronize.
        /// </summary>
        public delegate bool BeforeDownloadingImagesHandler(int imagesCount);
        /// <summary>
        /// Событие возникающее перед загрузкой изображений из описания тайника.
        /// </summary>
        public event BeforeDownloadingImagesHandler BeforeDownloadingImages;
        private string errMessage = "";
        /// <summary>
        /// Written by the worker threads at each phase change and read through CurrentStatus;
        /// pollers wait for InitFinished after Initialize and SyncFinished after Synchronize.
        /// </summary>
        private TouchSyncStatus status;
        /// <summary>
        /// Reset to OK by Initialize and Synchronize, then overwritten by worker steps on failure
        /// and by Abort with Aborted; a later worker assignment replaces whatever value was there
        /// before.
        /// </summary>
        private SynchResult result;
        /// <summary>
        /// Kept for building RouteHolder2 objects when checking whether a route has points.
        /// </summary>
        private MapSendContext mapsendContext;
        /// <summary>
        /// Taken from the context, so objects copied to ВП go straight into the application's
        /// shared base.
        /// </summary>
        private UserObjectsBase.UserObjectsManager localBase;
        // базы, которые используются для синхронизации.
        // пользовательские данные, загруженные с планшета, и локальная база перекачиваются в базу remoteBase,
        // после чего эта база записывается в gpx-файлы на устройстве
        private UserObjectsBase.UserObjectsManager remoteBase;
        
        /// <summary>
        /// Media helper return codes are copied into result as they are, so values such as
        /// NotEnoughSpace reach the caller only through the media copy steps.
        /// </summary>
        public enum SynchResult
        {
            OK,
            Aborted,
            NotEnoughSpace,
            PostProcessingError,
            UnknownError
        }

        /// <summary>
        /// Направление синхронизации
        /// </summary>
        public enum Direction
        {
            /// <summary>
            /// Both copies to ВП first and to the device only when that copy succeeded; equal
            /// objects are replaced on both sides.
            /// </summary>
            Both,
            /// <summary>
            /// ToTouch and ToVP copy one way and keep an existing equal object (Skip) instead of
            /// overwriting it.
            /// </summary>
            ToTouch,
            ToVP
        }

        /// <summary>
        /// Enumerates, copies and re-associates media files; it shares the caller's lists and is
        /// stopped through Abort.
        /// </summary>
        private TouchSyncMedia syncMediaMan;
         /// <summary>
         /// Enumerates and copies contacts; it gets the same lists and statistics counters as the
         /// object copy.
         /// </summary>
         private TouchSyncContacts syncContactsMan;
        /// <summary>
        /// Сервисный класс, оперирующий цветами треков в Штурмане 365 и в ВП.
        /// </summary>
        private TouchTrackColor trackColorUtil = new TouchTrackColor();
        /// <summary>
        /// Направление синхронизации
        /// </summary>
        private Direction direction;
        /// <summary>
        /// Перечень объектов, находящихся на ВП
        /// </summary>
        private UserObjectsList localObjects;
        /// <summary>
        /// Перечень объектов, находящихся на устройстве
        /// </summary>
        private UserObjectsList remoteObjects;
        /// <summary>
        /// Selections handed to Synchronize: localObjectsToSync is sent to the device,
        /// remoteObjectsToSync is brought into ВП; the worker reads them only after the thread
        /// starts.
        /// </summary>
        private UserObjectsList localObjectsToSync;
        private UserObjectsList remoteObjectsToSync;
        /// <summary>
        /// Progress counters read by GetCurrentStatistics while the worker runs. Each direction's
        /// pair is reset at the start of its copy method, and the media and contacts helpers add to
        /// the same pairs through ref parameters, so totals combine objects, media and contacts.
        /// </summary>
        private int objectsQtyCopiedToVP = 0;
        private int objectsWeightCopiedToVP = 0;
        private int objectsQtyCopiedToTouch = 0;
        private int objectsWeightCopiedToTouch = 0;
        /// <summary>
        /// Summed over geocaches added to the temporary base while copying to the device; it is the
        /// count passed to BeforeDownloadingImages.
        /// </summary>
        private int imagesInDescriptionQty = 0;
        /// <summary>
        /// Set from the caller's thread by Abort and polled by every worker loop; nothing in this
        /// class clears it, so an aborted instance stays aborted.
        /// </summary>
        private bool abort = false;
        /// <summary>
        /// When false, media enumeration, preprocessing, copying and association flushing are all
        /// skipped.
        /// </summary>
        private bool syncMedia = true;
        /// <summary>
        /// Cleared at the start of every copy to ВП and exposed through CopiedToVPGeocachesID.
        /// </summary>
        private List<string> cachesIDCopiedToVP = new List<string>();
        /// <summary>
        /// Copies images referenced in geocache gpx files on the device; its state, counts and
        /// result are polled by the caller and it is stopped by Abort.
        /// </summary>
        private MapEngine.GPXProcessingWrapper gpxProcessor = new MapEngine.GPXProcessingWrapper();

        /// <summary>
        /// Builds an empty temporary base for device data and the media and contacts helpers; no
        /// device access happens until Initialize or Synchronize.
        /// </summary>
        public TouchSynchronization(MapSendContext mapsendContext, Direction dir)
        {
            this.mapsendContext = mapsendContext;

            localBase = mapsendContext.UserObjectsManager;
            remoteBase = new UserObjectsBase.UserObjectsManager();

            syncMediaMan = new TouchSyncMedia(mapsendContext);
            syncContactsMan = new TouchSyncContacts(mapsendContext);
            direction = dir;
        }



        /// <summary>
        /// Текущий статус синхронизации
        /// </summary>
        public TouchSyncStatus CurrentStatus { get { return status; } }
        /// <summary>
        /// Список объектов на ВП
        /// </summary>
        public UserObjectsList LocalObjectsList { get { return localObjects; } }
        /// <summary>
        /// Список объектов на планшете
        /// </summary>
        public UserObjectsList RemoteObjectsList { get { return remoteObjects; } }
        /// <summary>
        /// Результат синхронизации
        /// </summary>
        public SynchResult Result { get { return result; } set { result = value; } }

        public string ErrorMessage { get { return errMessage; }}
        /// <summary>
        /// ИД тайников, скопированных в ВП, в "чистом" виде.
        /// </summary>
        public List<string> CopiedToVPGeocachesID { get { return cachesIDCopiedToVP; } }
        /// <summary>
        /// Прерывание процесса операции
        /// </summary>
        public void Abort()
        {
            // The flag is set first so worker loops stop at their next check; then result is
            // forced to Aborted and the native gpx processor and both helpers are told to stop.
            abort = true;
            result = SynchResult.Aborted;
            gpxProcessor.StopCurrentProcess();
            syncContactsMan.Abort();
            syncMediaMan.Abort();
        }

        // Очистка используемой памяти
        public void Release()
        {
            // Disposes the objects held by both enumerated lists and drops the references, so
            // LocalObjectsList and RemoteObjectsList return null afterwards. The init worker calls
            // it on abort and the sync worker calls it at the end of every run.
            if (localObjects != null)
            {
                localObjects.DisposeObjects();
                localObjects = null;
            }
            if (remoteObjects != null)
            {
                remoteObjects.DisposeObjects();
                remoteObjects = null;
            }
        }

        /// <summary>
        /// Получение списка объектов как в локальной БД ВП так и часов GPS Touch
        /// </summary>
        /// <returns>true - в случае успешного запуска операции, false - если устройство не поддерживает синхронизацию</returns>
        public bool Initialize()
        {
            // устройство поддерживает подобную синхронизацию?
            if ((CurrentDevice.Device == null) || (CurrentDevice.Device.Model != DeviceProtocol.DeviceModel.Touch))
                return false;
            // Initialize returns as soon as the thread starts; completion is seen as CurrentStatus
            // becoming InitFinished, and Result tells whether enumeration got to the end.
            result = SynchResult.OK;
            status = TouchSyncStatus.InitStarted;
            // A new Thread is a foreground thread by default, so enumeration keeps the process
            // alive until it returns.
            Thread t = new Thread(InitializationThreadHandler);
            //запускаем поток в той же культуре, как и порядок.
            t.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            // True only means the worker was started; enumeration failures show up later in
            // Result.
            t.Start();
            return true;
        }

        /// <summary>
        /// Синхронизация пользовательских данных, задача выполняется в отдельном потоке.
        /// </summary>
        /// <param name="toTouch"></param>
        /// <param name="toVP"></param>
        /// <returns></returns>
        public bool Synchronize(UserObjectsList toTouch, UserObjectsList toVP)
        {
            // устройство поддерживает подобную синхронизацию?
            if ((CurrentDevice.Device == null) || (CurrentDevice.Device.Model != DeviceProtocol.DeviceModel.Touch))
                return false;
            // Stored for the worker, which iterates them after the thread starts, so the lists are
            // read in whatever state they are in at that time.
            localObjectsToSync = toTouch;
            remoteObjectsToSync = toVP;
            result = SynchResult.OK;
            status = TouchSyncStatus.SyncStarted;
            // Status is set before the thread starts, so a caller polling right after this call
            // never sees the previous InitFinished.
            Thread t = new Thread(SyncThreadHandler);
            //запускаем поток в той же культуре, как и порядок.
            t.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            t.Start();
            return true;
        }

        /// <summary>
        /// Получение статистики по объектам
        /// </summary>
        /// <param name="qtyCopiedToVP">Кол-во скопированных объектов на ВП</param>
        /// <param name="weightCopiedToVP">Размер скопированных объектов на ВП</param>
        /// <param name="qtyCopiedToTouch">Кол-во скопированных объектов на Touch</param>
        /// <param name="weightCopiedToTouch">Размер скопированных объектов на Touch</param>
        public void GetCurrentStatistics(out int qtyCopiedToVP, out int weightCopiedToVP, out int qtyCopiedToTouch, out int weightCopiedToTouch)
        {
            // Plain reads of ints that the worker keeps updating; each value is read whole, but
            // the four outputs can come from slightly different moments.
            qtyCopiedToVP = objectsQtyCopiedToVP;
            weightCopiedToVP = objectsWeightCopiedToVP;
            qtyCopiedToTouch = objectsQtyCopiedToTouch;
            weightCopiedToTouch = objectsWeightCopiedToTouch;
	    }

        /// <summary>
        /// Результат обработки файлов gpx.
        /// </summary>
        public MapEngine.ECopyingImagesResult GPXPostProcessingResult
        {
            // The native result of the last image copy; DownloadGeocacheImages turns any value
            // other than Success into PostProcessingError.
            get { return gpxProcessor.GetCopyingImagesResult(); }
        }

        /// <summary>
        /// Получение состояния обработки gpx на Штурмане.
        /// </summary>
        /// <param name="state"></param>
        /// <param name="totalImagesQty"></param>
        /// <param name="downloadedImagesQty"></param>
        public void GetGPXPostProcessingState(out MapEngine.ECopyingImagesState state, out int totalImagesQty, out int downloadedImagesQty)
        {
            // Three separate calls to the native processor, so while copying runs, the state and
            // the two counts can disagree by a step.
            state = gpxProcessor.GetCopyingImagesState();
            totalImagesQty = gpxProcessor.GetQtyOfImagesToLoad();
            downloadedImagesQty = gpxProcessor.GetCurLoadedImagesQty();
        }

        #region
        /// <summary>
        /// Перекачка и сортировка всех пользовательских объектов в обоих хранилищах.
        /// </summary>
        private void InitializationThreadHandler()
        {
            // Runs on the worker thread. On abort both lists are disposed, so a caller never works
            // with a partly built list. InitFinished is set once enumeration returns, whether it
            // succeeded or not.
            EnumerateAllObjects();
            if (abort)
                Release();
            status = TouchSyncStatus.InitFinished;
        }

        /// <summary>
        /// Imports every gpx file from the device's waypoint, geocache, route and track folders
        /// into remoteBase. Returns false when any folder path is null or listing a folder throws;
        /// the throw on abort lands in the same outer catch, so an abort also gives false. A single
        /// file that fails to load or import is skipped. Files imported before a failure stay in
        /// remoteBase.
        /// </summary>
        private bool PreprocessTouchUserData()
        {
            // The four folder paths are collected up front, and a null path returns false before
            // the later folders are listed.
            List<string> found = new List<string>();
            found.Add(CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Waypoints));
            found.Add(CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Geocaches));
            found.Add(CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Routes));
            found.Add(CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Tracks));

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            foreach (string folder in found)
            {
                if (folder == null)
                    return false;
                try
                {
                    string[] remFiles = System.IO.Directory.GetFiles(folder);
                    foreach (string fileName in remFiles)
                    {
                        if (abort)
                            throw new Exception();
                        // Only .gpx files, compared case-insensitively, are imported; one
                        // geocache-extension file name is excluded by its lower-cased name, the
                        // same name that is kept when the geocache folder is cleared.
                        if (System.IO.Path.GetExtension(fileName).ToLower() == ".gpx" && System.IO.Path.GetFileName(fileName).ToLower() != "valnotix_geocache_extention.gpx")
                            try
                            {
                                // Loading into XmlDocument first makes a file with malformed XML
                                // throw here, so Import is never attempted for it; the loaded
                                // document is not used afterwards.
                                xmlDoc.Load(fileName);
                                // The boolean arguments go to UserObjectsManager.Import as they
                                // are; their meaning is defined there.
                                remoteBase.Import(fileName, UserObjectsBase.ImportDirection.FromGPXFile, false, true, true, true, true);
                            }
                            catch
                            {
                            }
                    }
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Метод производит перекачку пользовательских данных с планшета на компьютер.
        /// </summary>
        private void EnumerateAllObjects()
        {
            // UnknownError is set before any work, so each early return below, abort included,
            // leaves a failed result; only reaching the end restores OK.
            result = SynchResult.UnknownError;
            // Lists start as null so that a failure before one is created leaves the matching
            // property null.
            localObjects = null;
            remoteObjects = null;
            if (abort)
                return;
            localObjects = new UserObjectsList();
            if (!EnumerateUserDataObjects(localBase, ref localObjects))
                return;
            if (abort)
                return;
            // The remote list is created before the device import, so a failed import still leaves
            // an empty list rather than null.
            remoteObjects = new UserObjectsList();
            // перекачка данных с планшета во временную базу.
            if (!PreprocessTouchUserData()) 
                return;
            // Enumeration then asks the contacts helper to append contacts of both sides to the
            // two lists by ref; a false return from either call stops with UnknownError.
            if (!EnumerateUserDataObjects(remoteBase, ref remoteObjects))
                return;

            //перечисление контактов
            if (!syncContactsMan.EnumerateContacts(ref localObjects, ref remoteObjects))
                return;

            // Media paths are appended only when EnumerateMedia returns 0; any other return leaves
            // both lists without media but does not fail enumeration. After media, both lists are
            // sorted, so user objects, contacts and media end up in one sorted order.
            if (syncMedia)
            {
                //медиа-файлы
                if (syncMediaMan.EnumerateMedia() == 0)
                {
                    // Each media file enters the list as a path paired with its size from
                    // Common.GetFileSize, not as a user object.
                    foreach (string fn in syncMediaMan.LocalMedia)
                        localObjects.Add(fn, Common.GetFileSize(fn));
                    foreach (string fn in syncMediaMan.RemoteMedia)
                        remoteObjects.Add(fn, Common.GetFileSize(fn));
                }
            }

            // сортировка списка объектов на ВП
            localObjects.Sort();
            // сортировка списка объектов на планшете
            if (remoteObjects != null)
                remoteObjects.Sort();

            // Reached only when every step above succeeded and no abort was seen.
            result = SynchResult.OK;
            return;
        }

        /// <summary>
        /// Appends the waypoints and geocaches of srcBase, then its routes and tracks that have
        /// points, in that order. Abort is checked after every item. A break leaves only the
        /// current loop; the check before the next kind, or the final return, turns it into false.
        /// As a result, an abort gives false even when the last kind was complete.
        /// </summary>
        private bool EnumerateUserDataObjects(UserObjectsBase.UserObjectsManager srcBase, ref UserObjectsList objectsList)
        {
            // создание списка объектов
            // перекачка списка путевых точек
            foreach (UserObjectsBase.Waypoint wpt in srcBase.Waypoints)
            {
                // The list holds references to the base's own objects; the copy methods later
                // compare each object's manager with the base they expect.
                objectsList.Add(wpt);
                if (abort)
                    break;
            }
            // перекачка списка тайников
            if (abort)
                return false;
            foreach (UserObjectsBase.Geocache gc in srcBase.Geocaches)
            {
                objectsList.Add(gc);
                if (abort)
                    break;
            }
            // перекачка списка маршрутов
            if (abort)
                return false;
            foreach (UserObjectsBase.Route rt in srcBase.Routes)
            {
                // Routes without points and tracks without track points are left out, so they are
                // never offered for syncing.
                if (!IsRouteEmpty(rt))
                    objectsList.Add(rt);
                if (abort)
                    break;
            }
            // перекачка списка треков
            if (abort)
                return false;
            foreach (UserObjectsBase.Track track in srcBase.Tracks)
            {
                if (!IsTrackEmpty(track))
                    objectsList.Add(track);
                if (abort)
                    break;
            }
            return !abort;
        } 
        #endregion

        /// <summary>
        /// A route counts as empty when a RouteHolder2 built over it, with false for its flag,
        /// reports no points.
        /// </summary>
        private bool IsRouteEmpty(UserObjectsBase.Route route)
        {
            RouteHolder2 rh = new RouteHolder2(route, false, mapsendContext);
            return (rh.PointsQty == 0);
        }
        /// <summary>
        /// Returns false at the first track point in any segment; a track with no segments, or only
        /// segments without points, counts as empty.
        /// </summary>
        private bool IsTrackEmpty(UserObjectsBase.Track track)
        {
            foreach (UserObjectsBase.TrackSegment ts in track.TrackSegments)
            {
                foreach (UserObjectsBase.TrackPoint tp in ts.trackPoints)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a full gpx path in dir: Import, a type prefix, then the current local date and
        /// time digits. An unmatched type keeps the single underscore prefix.
        /// </summary>
        private string DefineFileName(string dir, MapEngine.UserDataType type)
        {
            string prefix = "_";
            switch (type)
            {
                case MapEngine.UserDataType.Waypoint:
                    prefix = "_WPT_";
                    break;
                case MapEngine.UserDataType.Geocache:
                    prefix = "_GC_";
                    break;
                case MapEngine.UserDataType.Route:
                    prefix = "_RTE_";
                    break;
                case MapEngine.UserDataType.Track:
                    prefix = "_TRK_";
                    break;
            }
            // Trailing backslashes are trimmed from dir before one is added. Each date and time
            // part is appended without zero padding, with one underscore between date and time;
            // for example hour 9, minute 5 and second 7 give 957.
            string s = dir.TrimEnd(new char[] { '\\' }) + "\\Import" + prefix + System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString() + "_" + System.DateTime.Now.Hour.ToString() + System.DateTime.Now.Minute.ToString() + System.DateTime.Now.Second.ToString();
            int i = 0;
            // While the file exists, i, which stays 0, is appended and the check repeats, so names
            // grow as base0, base00 until a free one is found; only the name without an index is
            // tested.
            while (System.IO.File.Exists(s + ".gpx"))
                s += i.ToString();
            return s + ".gpx";
        }

        /// <summary>
        /// Runs the sync on the worker thread: media preprocessing, the object copy for the chosen
        /// direction, contacts, Release and then SyncFinished.
        /// </summary>
        private void SyncThreadHandler()
        {
            // Set again on the worker even though Synchronize already set it;
            // PostProcessingStarted and PostProcessingFinished can replace it while the device
            // copy runs.
            status = TouchSyncStatus.SyncStarted;
            if (syncMedia)
                syncMediaMan.PreprocessObjectsToSync(localObjectsToSync, remoteObjectsToSync);
            switch (direction)
            {
                case Direction.Both:
                    // In Both, the device copy runs only when the ВП copy returned true and no
                    // abort was seen; a failed ВП copy leaves the result it set.
                    if (!abort && CopyObjectsToVP())
                        CopyObjectsToTouch();
                    break;
                case Direction.ToTouch:
                    // In the one-way modes the copy's return value is ignored; failures are
                    // visible only through result.
                    CopyObjectsToTouch();
                    break;
                case Direction.ToVP:
                    CopyObjectsToVP();
                    break;
            }

            // Contacts are synced after objects in every direction unless aborted; the helper
            // learns the direction only as Skip or Replace.
            if (!abort)
            {
                //шаг - перекодировка и перепись контактов.
                try
                {
                    UserObjectsBase.OperationsForEqualObjects oper = UserObjectsBase.OperationsForEqualObjects.Skip;
                    if (direction == Direction.Both)
                        oper = UserObjectsBase.OperationsForEqualObjects.Replace;
                    // Contact counts are added by ref to the same statistics counters the object
                    // copies used.
                    syncContactsMan.Synchronize(localObjectsToSync, remoteObjectsToSync, ref objectsQtyCopiedToVP, ref objectsWeightCopiedToVP, ref objectsQtyCopiedToTouch, ref objectsWeightCopiedToTouch, oper);
                }
                catch
                {
                    // Any exception from the contacts step becomes UnknownError, and the cleanup
                    // below still runs.
                    result = SynchResult.UnknownError;
                }
            }

            // Release disposes the lists built by Initialize, so after a sync both list properties
            // are null until a new Initialize.
            Release();
            status = TouchSyncStatus.SyncFinished;
            return;
        }

        #region Синхронизация пользовательских данных


        /// <summary>
        /// Проверка объекта на наличие в хранилище
        /// </summary>
        private bool CheckIsObjectValid(UserObjectsBase.UserObjectsManager userObjectsManager, UserObjectsBase.UserObject obj,
                                        MapEngine.UserDataType objType)
        {
            // Looks the object's ID up in the given base under its type. Returns false for any
            // type other than the four handled here, and when the lookup finds nothing, which
            // catches objects removed from the base since enumeration.
            switch (objType)
            {
                case MapEngine.UserDataType.Geocache:
                    UserObjectsBase.Geocache gch = userObjectsManager.GetGeocache(obj.ID);
                    if (gch == null)
                        return false;
                    break;
                case MapEngine.UserDataType.Waypoint:
                    UserObjectsBase.Waypoint wpt = userObjectsManager.GetWaypoint(obj.ID);
                    if (wpt == null)
                        return false;
                    break;
                case MapEngine.UserDataType.Route:
                    UserObjectsBase.Route route = userObjectsManager.GetRoute(obj.ID);
                    if (route == null)
                        return false;
                    break;
                case MapEngine.UserDataType.Track:
                    UserObjectsBase.Track track = userObjectsManager.GetTrack(obj.ID);
                    if (track == null)
                        return false;
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Сохранение waypoint'ов с BD на устройство.
        /// </summary>
        private bool SaveRemoteWaypointsToGpx(bool clearDirectoryBeforeWrite)
        {
            // Writes every waypoint in remoteBase, which holds both the device and the newly added
            // local ones, into one new gpx file in the device waypoint folder. When asked, it then
            // deletes every gpx file that existed before. Returns false when the folder is unknown
            // or the export throws; in that case no old file is deleted.
            string inDir = CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Waypoints);
            if (inDir == null)
                return false;
            // The listing is taken before writing, so the new file is not in the deletion list; an
            // exception from listing goes up to the caller's catch.
            string[] dirFiles = Directory.GetFiles(inDir);
            string search;

            // The name comes from DefineFileName and is used as the complete target path.
            search = DefineFileName(inDir, MapEngine.UserDataType.Waypoint);

            try
            {
                // One export session writes all waypoints into the single file named at EndExport.
                remoteBase.StartExport(UserObjectsBase.ExportDirection.ToGPXFile);
                foreach (UserObjectsBase.Waypoint wpt in remoteBase.Waypoints)
                {
                    //очистка имени waypoint от координат
                    UserObjectsBase.Waypoint newWpt = new UserObjectsBase.Waypoint(wpt);
                    // Only the exported copy has coordinates stripped from its name; the waypoint
                    // in remoteBase keeps its name.
                    newWpt.Name = UDSAccess.GetWaypointNameWithoutCoords(wpt);
                    remoteBase.Export(newWpt);
               }
                remoteBase.EndExport(search);
            }
            catch
            {
                return false;
            }
            // Deletion failures are ignored, so some old files can remain next to the new one.
            if (clearDirectoryBeforeWrite)
            {
                try
                {
                    // удаление других файлов gpx
                    foreach (string fileName in dirFiles)
                        if (Path.GetExtension(fileName).ToLower() == ".gpx")
                            File.Delete(fileName);
                }
                catch
                {
                }
            }
            return true;
        }

        /// <summary>
        /// Сохранение geocache'й с BD на устройство.
        /// </summary>
        private bool SaveRemoteGeocachesToGpx(bool clearDirectoryBeforeWrite, ref string cachesFileName)
        {
            // Follows the waypoint pattern for geocaches, and passes the new file path back to the
            // caller for image post-processing.
            string inDir = CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Geocaches);
            if (inDir == null)
                return false;
            string[] dirFiles = Directory.GetFiles(inDir);
            {
                // The path is handed back before the export, so it is set even if the export
                // fails; the caller uses it only after every save succeeded.
                cachesFileName = DefineFileName(inDir, MapEngine.UserDataType.Geocache);
                try
                {
                    remoteBase.StartExport(UserObjectsBase.ExportDirection.ToGPXFile);
                    foreach (UserObjectsBase.Geocache gc in remoteBase.Geocaches)
                    {
                        remoteBase.Export(gc);
                    }
                    // All geocaches go into one file, which is what the image post-processing
                    // reads.
                    remoteBase.EndExport(cachesFileName);
                }
                catch
                {
                    return false;
                }
            }
            // The geocache-extension file is kept when clearing, matching its exclusion from the
            // import.
            if (clearDirectoryBeforeWrite)
            {
                try
                {
                    // удаление других файлов gpx
                    foreach (string fileName in dirFiles)
                        if (Path.GetExtension(fileName).ToLower() == ".gpx" && Path.GetFileName(fileName).ToLower() != "valnotix_geocache_extention.gpx")
                            File.Delete(fileName);
                }
                catch
                {
                }
            }
            return true;
        }

        /// <summary>
        /// Сохранение route'ов с BD на устройство.
        /// </summary>
        private bool SaveRemoteRoutesToGpx(bool clearDirectoryBeforeWrite)
        {
            // проверка на наличие маршрутов - если их нету - ничего не делаем.
            bool nonEmpty = false;
            // With no routes in remoteBase the method returns true without touching the folder, so
            // the caller calls it for every device copy.
            foreach (UserObjectsBase.Route route in remoteBase.Routes)
            {
                nonEmpty = true;
                break;
            }
            if (!nonEmpty)
                return true;

            // Reached whenever remoteBase holds routes, including ones imported from the device,
            // so the route folder is rewritten even when no route was sent.
            string inDir = CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Routes);
            if (inDir == null)
                return false;
            string[] dirFiles = Directory.GetFiles(inDir);
            // DefineFileName tests only the name without an index for collisions.
            string searchPat = DefineFileName(inDir, MapEngine.UserDataType.Route);
            // Drops the four-character .gpx suffix so each route gets an index before the
            // extension: base0.gpx, base1.gpx and so on.
            if (searchPat.Length > 4)
                searchPat = searchPat.Remove(searchPat.Length - 4, 4);
            try
            {
                int i = 0;
                foreach (UserObjectsBase.Route route in remoteBase.Routes)
                {
                    // Each route gets its own export session and its own file.
                    string search = searchPat + i.ToString() + ".gpx";
                    remoteBase.StartExport(UserObjectsBase.ExportDirection.ToGPXFile);
                    remoteBase.Export(route);
                    remoteBase.EndExport(search);
                    i++;
                }
            }
            catch
            {
                return false;
            }
            if (clearDirectoryBeforeWrite)
            {
                try
                {
                    // удаление других файлов gpx
                    foreach (string fileName in dirFiles)
                        if (Path.GetExtension(fileName).ToLower() == ".gpx")
                            File.Delete(fileName);
                }
                catch
                {
                }
            }
            return true;
        }

        /// <summary>
        /// Сохранение track'ов с BD на устройство.
        /// </summary>
        private bool SaveRemoteTracksToGpx(bool clearDirectoryBeforeWrite)
        {
            // Writes tracks with the same per-item naming as routes. There is no early return for
            // an empty track set, so with no tracks the folder is still listed and, when asked,
            // cleared.
            string inDir = CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Tracks);
            if (inDir == null)
                return false;
            string[] dirFiles = Directory.GetFiles(inDir);
            string searchPat;


            // The base name from DefineFileName is then stripped of .gpx and indexed per track.
            searchPat = DefineFileName(inDir, MapEngine.UserDataType.Track);

            if (searchPat.Length > 4)
                searchPat = searchPat.Remove(searchPat.Length - 4, 4);

            try
            {
                int i = 0;

                // One file per track, numbered from 0 in base order.
                foreach (UserObjectsBase.Track oneTrack in remoteBase.Tracks)
                {
                    string search = searchPat + i.ToString() + ".gpx";


                    remoteBase.StartExport(UserObjectsBase.ExportDirection.ToGPXFile);
                    remoteBase.Export(oneTrack);
                    remoteBase.EndExport(search);
                    i++;
                }
            }
            catch
            {
                return false;
            }
            // Old files are removed only after every track was written; deletion errors are
            // ignored.
            if (clearDirectoryBeforeWrite)
            {
                try
                {
                    // удаление других файлов gpx
                    foreach (string fileName in dirFiles)
                        if (Path.GetExtension(fileName).ToLower() == ".gpx")
                            File.Delete(fileName);
                }
                catch
                {
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Обновление путей к прикрепленных к объекту мультимедиа-файлам
        /// </summary>
        /// <param name="userObject">Объект. Подразумевается, что обновление путей наступает после 
        /// записи в БД мультимедиа-файлов</param>
        private bool UpdateMediaPaths(UserObjectsBase.UserObject userObject, Direction direction)
        {
            // Points each media item of the object at the target side's folder and removes media
            // whose file is not found there. Both returns false, since a single target folder is
            // needed. For a route, waypoints and geocaches attached to its route points are
            // processed first, through a recursive call.
            if (direction == Direction.Both)
                return false;

            int curMediaIndex = 0;
            if (userObject is UserObjectsBase.Route)
            {
                UserObjectsBase.Route rt = (UserObjectsBase.Route)userObject;
                foreach (UserObjectsBase.RoutePoint rtpt in rt.RoutePoints)
                {
                    if (rtpt.Waypoint != null)
                        UpdateMediaPaths(rtpt.Waypoint, direction);
                    if (rtpt.Geocache != null)
                        UpdateMediaPaths(rtpt.Geocache, direction);
                }
            }
            // The index advances only when the item is kept, because RemoveMedia shortens the list
            // and the next item moves into the current slot.
            while (curMediaIndex < userObject.MediaList.Count)
            {
                UserObjectsBase.Media med = userObject.MediaList[curMediaIndex];
                // Only the file name of the old path is kept, so a file is matched by name alone
                // inside the target folder.
                string fileName = Path.GetFileName(med.path);
                MediaType mediaType = MediaUtils.GetMediaTypeByExt(Path.GetExtension(fileName));

                string localDir = null;
                // On the device, images, audio and recordings, and video each go into their own
                // subfolder of the multimedia folder; other types get no subfolder appended.
                if (direction == Direction.ToTouch)
                {
                    //копируем на устройство
                    localDir = CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Multimedia);
                    switch (mediaType)
                    {
                        case MediaType.Image:
                            localDir += "\\Images\\";
                            break;
                        case MediaType.Audio:
                        case MediaType.Recording:
                            localDir += "\\Audio\\";
                            break;
                        case MediaType.Video:
                            localDir += "\\Video\\";
                            break;
                    }
                }

                // On ВП the folder comes from MediaUtils by media type.
                if (direction == Direction.ToVP)
                {
                    //копируем на ВП
                    localDir = MediaUtils.GetLocalMediaFolder(mediaType);
                }

                string filePath = localDir + fileName;
                // The file must already be in the target folder, which is why the media copy runs
                // before objects are copied.
                if (File.Exists(filePath))
                {
                    // The stored device path replaces the first two characters of the local path
                    // with \HDD; for example E:\Multimedia\Images\a.jpg becomes
                    // \HDD\Multimedia\Images\a.jpg.
                    if (direction == Direction.ToTouch)
                        filePath = "\\HDD" + filePath.Substring(2);
                    med.path = filePath;
                    curMediaIndex++;
                }
                else
                    userObject.RemoveMedia(med);
            }
            return true;
        }

        /// <summary>
        /// Copies the selected local objects into remoteBase and rewrites the device gpx folders
        /// from it, in order: media, objects, files, then geocache images. Returns false on a media
        /// error, a failed save or any exception, with result set to match; a media error does not
        /// stop the object copy.
        /// </summary>
        private bool CopyObjectsToTouch()
        {
            bool ret = true;
            // The device counters start at zero for each copy; media counts are then added to them
            // by the media helper.
            objectsQtyCopiedToTouch = 0;
            objectsWeightCopiedToTouch = 0;
            // The handler is attached for the copy and detached at the end, also after an
            // exception, because the catch does not return; detaching with a new delegate works
            // because delegates compare equal by target and method.
            remoteBase.OnNotify += new UserObjectsBase.UserObjectsManager.NotificationHandler(OnRemoteBaseNotify);


            // These flags record which kinds actually reached remoteBase, so folders of kinds that
            // were not sent are left alone; routes are the exception.
            bool ptPresent = false;
            bool gcPresent = false;
            bool trackPresent = false;

            try
            {
                //шаг 1 - копирование всех медиа-файлов для ForAll.
                if (syncMedia)
                {
                    // Must run before objects are copied: UpdateMediaPaths removes every media
                    // item whose file is not yet in the device folder.
                    SynchResult res = syncMediaMan.CopyMediaFromPCToTouch(localObjectsToSync,
                                                                          ref objectsQtyCopiedToTouch,
                                                                          ref objectsWeightCopiedToTouch);
                    if (res != SynchResult.OK)
                    {
                        result = res;
                        ret = false;
                    }
                }
                
                //шаг 2 - все объекты из списка копируем на планшет с обновлением всех полей, кроме фоток(они уже обновлены).
                //шаг 3 - повторно обновляем пути.
                //шаг 4 - Сохраняем все по gpx на планшет.

                // Копируем все
                UserObjectsBase.OperationsForEqualObjects oper = UserObjectsBase.OperationsForEqualObjects.Skip;
                // Both replaces equal objects on the device side; one-way copying keeps the
                // device's existing version.
                if (direction == Direction.Both)
                    oper = UserObjectsBase.OperationsForEqualObjects.Replace;
                foreach (UserObjectsList.UserObjectInfo uoInfo in localObjectsToSync.Items)
                {
                    // A device that goes away during the loop throws into the catch, giving
                    // UnknownError.
                    if (CurrentDevice.Device == null)
                        throw new Exception();
                    // Abort ends the loop, but the gpx files below are still written for what was
                    // already added. Folders and via points are skipped without being counted.
                    if (abort)
                        break;
                    //Категории не копируем!
                    //Skip Расчетные точки
                    if ((uoInfo.Type == MapEngine.UserDataType.ViaPoint) || (uoInfo.Type == MapEngine.UserDataType.Folder))
                        continue;
                    //пропуск недействительных объектов - например, объектов, удаленных к одной из точек маршрута.
                    if (!CheckIsObjectValid(localBase, uoInfo.userObject, uoInfo.Type))
                    {
                        // Objects missing from localBase are counted as processed, so the counters
                        // still advance over them.
                        objectsQtyCopiedToTouch += 1;
                        objectsWeightCopiedToTouch += uoInfo.Weight;
                        continue;
                    }
                    // In each case, only objects owned by localBase are copied. The local
                    // original's modified mark is cleared, and a new object built from it has its
                    // media paths rewritten and is added to remoteBase.
                    switch (uoInfo.Type)
                    {
                        case MapEngine.UserDataType.Waypoint:
                            UserObjectsBase.Waypoint wptInternal = uoInfo.userObject as UserObjectsBase.Waypoint;
                            if (ReferenceEquals(wptInternal.UserObjectsManager, localBase))
                            {
                                wptInternal.ClearModified();
                                UserObjectsBase.Waypoint wpt = new UserObjectsBase.Waypoint(wptInternal);
                                UpdateMediaPaths(wpt, Direction.ToTouch);
                                remoteBase.AddUserObject(wpt, oper); // запись в базу нового объекта
                                ptPresent = true;
                            }
                            break;
                        case MapEngine.UserDataType.Geocache:
                            UserObjectsBase.Geocache gcInternal = uoInfo.userObject as UserObjectsBase.Geocache;
                            if (ReferenceEquals(gcInternal.UserObjectsManager, localBase))
                            {
                                gcInternal.ClearModified();
                                UserObjectsBase.Geocache gc = new UserObjectsBase.Geocache(gcInternal);
                                UpdateMediaPaths(gc, Direction.ToTouch);
                                remoteBase.AddUserObject(gc, oper); // запись в базу нового объекта
                                gcPresent = true;
                                // Description images are counted from the local original, and the
                                // total feeds the prompt before downloading.
                                imagesInDescriptionQty += UDSAccess.GetImagesCount(gcInternal);
                            }
                            break;
                        case MapEngine.UserDataType.Route:
                            UserObjectsBase.Route rteInternal = uoInfo.userObject as UserObjectsBase.Route;
                            if (ReferenceEquals(rteInternal.UserObjectsManager, localBase))
                            {
                                rteInternal.ClearModified();
                                UserObjectsBase.Route rte = new UserObjectsBase.Route(rteInternal);
                                UpdateMediaPaths(rte, Direction.ToTouch);
                                remoteBase.AddUserObject(rte, oper); // запись в базу нового объекта
                            }
                            break;
                        case MapEngine.UserDataType.Track:
                            UserObjectsBase.Track trkInternal = uoInfo.userObject as UserObjectsBase.Track;
                            if (ReferenceEquals(trkInternal.UserObjectsManager, localBase))
                            {
                                trkInternal.ClearModified();
                                UserObjectsBase.Track trk = new UserObjectsBase.Track(trkInternal);
                                UpdateMediaPaths(trk, Direction.ToTouch);
                                remoteBase.AddUserObject(trk, oper); // запись в базу нового объекта
                                // Track colour for the device: R and B channels are swapped, then
                                // mapped to a mnemonic; sym1 gets the mnemonic, and sym2 and sym3
                                // get it with 1 and 2 appended. These fields are set after
                                // AddUserObject on the same track object.
                                string mnmTrkColor = trackColorUtil.GetMnemonicByColor(TouchTrackColor.InterchangeRAndBInColor((uint)trk.Color));
                                trk.sym1 = mnmTrkColor;
                                trk.sym2 = mnmTrkColor + "1";
                                trk.sym3 = mnmTrkColor + "2";
                                trackPresent = true;
                            }
                            break;
                    }
                    // Every item that reaches this point is counted, including items skipped by
                    // the ownership checks.
                    objectsQtyCopiedToTouch += 1;
                    objectsWeightCopiedToTouch += uoInfo.Weight;
                }
                //Шаг 4 - запись объектов в файлы.
                {
                    // Stays empty unless the geocache save ran, which keeps image post-processing
                    // off otherwise.
                    string geocachesGpxLocation = "";
                    bool wr = true;
                    // With &&, once one save fails the remaining folders are not written.
                    if (ptPresent)
                        wr = wr && SaveRemoteWaypointsToGpx(true);
                    if (gcPresent)
                        wr = wr && SaveRemoteGeocachesToGpx(true, ref geocachesGpxLocation);
                    // Called in every case; it returns early only when remoteBase has no routes.
                    wr = wr && SaveRemoteRoutesToGpx(true);
                    if (trackPresent)
                        wr = wr && SaveRemoteTracksToGpx(true);

                    if (wr)
                    {
                        // Images are fetched only after every write succeeded, with no abort, and
                        // only when the geocache file exists on the device.
                        if (!abort)
                        {
                            //Скачивание изображений из гео-описаний на устройство
                            if (geocachesGpxLocation != "")
                                if (File.Exists(geocachesGpxLocation))
                                {
                                    List<string> gpxFiles = new List<string>(1);
                                    gpxFiles.Add(geocachesGpxLocation);
                                    PostProcessGeocachesGPXOnUnit(gpxFiles);
                                }
                        }
                    }
                    else
                    {
                        // A failed save is reported as UnknownError; folders already written stay
                        // as they are.
                        result = SynchResult.UnknownError;
                        ret = false;
                    }
                }
            }
            catch
            {
                result = SynchResult.UnknownError;
                ret = false;
            }
            // Detached here on every path, since exceptions end in the catch above.
            remoteBase.OnNotify -= new UserObjectsBase.UserObjectsManager.NotificationHandler(OnRemoteBaseNotify);
            return ret;
        }

        /// <summary>
        /// Brings selected device objects into ВП, in order: device media to the local folders,
        /// each selected remoteBase object into localBase, device logs, then media associations
        /// re-pointed. No files are written on the device. Returns false on a media error or an
        /// exception.
        /// </summary>
        private bool CopyObjectsToVP()
        {
            bool ret = true;
            objectsQtyCopiedToVP = 0;
            objectsWeightCopiedToVP = 0;
            // The geocache ID list is cleared for every copy to ВП.
            cachesIDCopiedToVP.Clear();
            localBase.OnNotify += new UserObjectsBase.UserObjectsManager.NotificationHandler(OnLocalBaseNotify);
            try
            {
                //шаг 1 - копирование всех медиа-файлов для ForAll.
                if (syncMedia)
                {
                    // Runs before objects, so UpdateMediaPaths finds the files in the local media
                    // folders.
                    SynchResult res = syncMediaMan.CopyMediaFromTouchToPC(remoteObjectsToSync, ref objectsQtyCopiedToVP,
                                                                          ref objectsWeightCopiedToVP);
                    if (res != SynchResult.OK)
                    {
                        result = res;
                        ret = false;
                    }
                }

                //шаг 2 - все объекты из списка копируем на ВП с обновлением полей связанных с мультимедиа манагером.
                //шаг 3 - переприсваиваем медиа связи ForAll с новых id объектов.

                UserObjectsBase.OperationsForEqualObjects oper = UserObjectsBase.OperationsForEqualObjects.Skip;
                // Both replaces equal objects in the local base; one-way copying keeps the local
                // version.
                if (direction == Direction.Both)
                    oper = UserObjectsBase.OperationsForEqualObjects.Replace;

                foreach (UserObjectsList.UserObjectInfo uoInfo in remoteObjectsToSync.Items)
                {
                    // A device that goes away mid-copy throws into the catch, giving UnknownError;
                    // objects already added stay in localBase.
                    if (CurrentDevice.Device == null)
                        throw new Exception();
                    if (abort)
                        break;
                    //Категории не копируем!
                    //Skip Расчетные точки
                    if ((uoInfo.Type == MapEngine.UserDataType.ViaPoint) || (uoInfo.Type == MapEngine.UserDataType.Folder))
                        continue;
                    // Only objects owned by remoteBase are copied. Unlike the device direction,
                    // ClearModified is called on the new object after it is added, and only when
                    // it has a manager set.
                    switch (uoInfo.Type)
                    {
                        case MapEngine.UserDataType.Waypoint:
                            UserObjectsBase.Waypoint wptInternal = uoInfo.userObject as UserObjectsBase.Waypoint;
                            if (ReferenceEquals(wptInternal.UserObjectsManager, remoteBase))
                            {
                                UserObjectsBase.Waypoint wpt = new UserObjectsBase.Waypoint(wptInternal);
                                UpdateMediaPaths(wpt, Direction.ToVP);
                                // Coordinates are stripped from the name after media paths are
                                // updated and before the waypoint is added.
                                wpt.Name = UDSAccess.GetWaypointNameWithoutCoords(wpt);
                                localBase.AddUserObject(wpt, oper); // запись в базу нового объекта
                                if (wpt.UserObjectsManager != null)
                                    wpt.ClearModified();
                            }
                            break;
                        case MapEngine.UserDataType.Geocache:
                            UserObjectsBase.Geocache gcInternal = uoInfo.userObject as UserObjectsBase.Geocache;
                            if (ReferenceEquals(gcInternal.UserObjectsManager, remoteBase))
                            {
                                UserObjectsBase.Geocache gc = new UserObjectsBase.Geocache(gcInternal);
                                UpdateMediaPaths(gc, Direction.ToVP);
                                // A geocache whose waypoint name is longer than two characters and
                                // starts with GC is always added with Replace, whatever the
                                // direction; other geocaches use oper.
                                if (gc.WaypointName.Length > 2 && gc.WaypointName.StartsWith("GC"))
                                    //Для тайников: обязательно добавлять с заменой. Потому что иначе на карте отображаться будет все что угодно, но не тайник :)
                                    localBase.AddUserObject(gc, UserObjectsBase.OperationsForEqualObjects.Replace);
                                else
                                    localBase.AddUserObject(gc, oper); // запись в базу нового объекта
                                if (gc.UserObjectsManager != null)
                                    gc.ClearModified();
                            }
                            break;
                        case MapEngine.UserDataType.Route:
                            UserObjectsBase.Route rteInternal = uoInfo.userObject as UserObjectsBase.Route;
                            if (ReferenceEquals(rteInternal.UserObjectsManager, remoteBase))
                            {
                                UserObjectsBase.Route rte = new UserObjectsBase.Route(rteInternal);
                                UpdateMediaPaths(rte, Direction.ToVP);
                                localBase.AddUserObject(rte, oper); // запись в базу нового объекта
                                if (rte.UserObjectsManager != null)
                                    rte.ClearModified();
                            }
                            break;
                        case MapEngine.UserDataType.Track:
                            UserObjectsBase.Track trkInternal = uoInfo.userObject as UserObjectsBase.Track;
                            if (ReferenceEquals(trkInternal.UserObjectsManager, remoteBase))
                            {

                                UserObjectsBase.Track trk = new UserObjectsBase.Track(trkInternal);
                                UpdateMediaPaths(trk, Direction.ToVP);
                                localBase.AddUserObject(trk, oper); // запись в базу нового объекта
                                // Colour goes the opposite way to the device copy: the mnemonic in
                                // sym1 gives a colour, then R and B are swapped back; it is set
                                // after the track is added.
                                trk.Color = (int)(TouchTrackColor.InterchangeRAndBInColor(this.trackColorUtil.GetColorByMnemonic(trk.sym1)));
                                if (trk.UserObjectsManager != null)
                                    trk.ClearModified();
                            }
                            break;
                    }
                    // Every item other than folders and via points is counted, including ones
                    // skipped by the ownership check. After the loop, logs are transferred and,
                    // with media on, associations are flushed once all objects are in localBase.
                    objectsQtyCopiedToVP += 1;
                    objectsWeightCopiedToVP += uoInfo.Weight;
                }

                //Копируем логи.
                TransferLogs();

                //Переприсваивание ссылок на объекты, к которым прикреплены медиа-файлы.
                if(syncMedia)
                    syncMediaMan.FlushAttachAssociationsOnPC();
            }
            catch
            {
                // Any exception, including one from log transfer, becomes UnknownError.
                result = SynchResult.UnknownError;
                ret = false;
            }
            localBase.OnNotify -= new UserObjectsBase.UserObjectsManager.NotificationHandler(OnLocalBaseNotify);
            return ret;
        }

        /// <summary>
        /// Loads log files reported by a device that supports new objects into localBase. It
        /// returns quietly when the device lacks that support or lists no log types, and it is
        /// called only from the copy to ВП.
        /// </summary>
        private void TransferLogs()
        {
            INewUserObjects obj = CurrentDevice.DeviceWithNewObjectsSupport;
            if (obj == null)
                //не поддерживается - логи недоступны - и так и этак.
                return;
            DeviceSupportedType[] supTypes = obj.SupportedNewLogs; // типы логов
            if (supTypes == null)
                return;
            foreach (DeviceSupportedType type in supTypes)
            {
                // Each supported log type has its own file list; a null list skips that type.
                string[] logPaths = obj.NewLogFiles(type); //файлы с логами
                if (logPaths != null)
                    //для каждого файла:
                    foreach (string path in logPaths)
                        if (File.Exists(path))
                        {
                            //если файл не пустой
                            FileStream f = new FileStream(path, System.IO.FileMode.Open);
                            // The file is opened only to read its length; open errors go up to
                            // CopyObjectsToVP's catch.
                            long size = f.Length;
                            f.Close(); f.Dispose();
                            // Files of two bytes or fewer are skipped.
                            if (size > 2)
                            {
                                // The file is converted first and then loaded from the same path.
                                Utils.UDSAccess.ConvertLogsFileToUnicode(path);
                                //Загружаем логи из файла
                                Utils.UDSAccess.LoadLogsFromFile(localBase, path);
                            }
                        }
            }

        }

        /// <summary>
        /// Asks BeforeDownloadingImages only when counted images exist. With no handler, or a true
        /// reply, it goes on; with zero counted images it goes on without asking. It then copies
        /// images for each gpx file into the device Images\Geocaches folder.
        /// </summary>
        private void DownloadGeocacheImages(List<string> gpxFiles)
        {
            if (imagesInDescriptionQty > 0)
            {
                if (this.BeforeDownloadingImages != null)
                {
                    if (!this.BeforeDownloadingImages(this.imagesInDescriptionQty))
                        return;
                }
            }
            // The folder is built from the device multimedia path and created when missing.
            string dir = CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.Multimedia) + "\\Images\\Geocaches\\";
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            // скачивание изображений
            foreach (string s in gpxFiles)
            {
                // Abort stops before the next file; the current native copy is stopped by Abort
                // itself.
                if (abort)
                    break;
                // Копируем изображения в папку тайников
                gpxProcessor.CopyImages(s, dir, true, "\\HDD");

            }
            // A result other than Success becomes PostProcessingError, which replaces any earlier
            // result but does not change CopyObjectsToTouch's return value.
            if (gpxProcessor.GetCopyingImagesResult() != MapEngine.ECopyingImagesResult.Success)
                result = SynchResult.PostProcessingError;
        }

        #region Обработка gpx геокэшей, добавленных на устройство.
        /// <summary>
        /// Status brackets the optional download, so pollers can show image progress through
        /// GetGPXPostProcessingState in between.
        /// </summary>
        private void PostProcessGeocachesGPXOnUnit(List<string> gpxFiles)
        {
            status = TouchSyncStatus.PostProcessingStarted;
            // The skip flag is read from the profile in the main frame's context, not from the
            // context passed to the constructor.
            if (!MainFrame2007.Instance.MapsendContext.MyProfile.SkipLoadingImages)
                DownloadGeocacheImages(gpxFiles);
            status = TouchSyncStatus.PostProcessingFinished;
            return;
        }

        #endregion

        private void OnLocalBaseNotify(UserObjectsBase.UserObject userObject)
        {
        }
        private void OnRemoteBaseNotify(UserObjectsBase.UserObject userObject)
        {
        }
        
        /// <summary>
        /// Strips any coordinates from the name and then adds fresh ones, so they are not added
        /// twice. A comment or description that is not empty is normalized through ProcessString.
        /// </summary>
        private void CorrectWaypointBeforeWriteToUDS(UserObjectsBase.Waypoint wpt)
        {
            //удаление старых координат из имени путевой точки перед записью на устройство
            wpt.Name = UDSAccess.GetWaypointNameWithoutCoords(wpt);
            //изменение имени путевой точки перед записью на устройство
            wpt.Name = UDSAccess.AddCoordsToWaypointName(wpt);

            //исправление некорректных символов дескрипшнов
            if (wpt.Comment != "")
                wpt.Comment = ProcessString(wpt.Comment);
            if (wpt.Description != "")
                wpt.Description = ProcessString(wpt.Description);
            return;
        }

        /// <summary>
        /// With onUnit set, the description becomes the trimmed comment, but only while status is
        /// SyncStarted; otherwise nothing changes. Without onUnit, the comment is rebuilt from the
        /// description through ProcessString.
        /// </summary>
        private void CorrectRouteBeforeWriteToUDS(UserObjectsBase.Route route, bool onUnit)
        {
            if (onUnit)
            {
                if (status == TouchSyncStatus.SyncStarted)
                    route.Description = route.Comment.Trim();
            }
            else
                //в ВП строковое значение дескрипшена загружается из нулевой сущности, в ЭТ - из первой
                route.Comment = ProcessString(route.Description);
        }

        /// <summary>
        /// Handles tracks the same way as routes: the description comes from the comment on the
        /// device side, and the comment comes from the description otherwise.
        /// </summary>
        private void CorrectTrackBeforeWriteToUDS(UserObjectsBase.Track track, bool onUnit)
        {
            if (onUnit)
            {
                if (status == TouchSyncStatus.SyncStarted)
                    track.Description = track.Comment.Trim();
            }
            else
                //в ВП строковое значение дескрипшена загружается из нулевой сущности, в ЭТ - из первой
                track.Comment = ProcessString(track.Description);
        }
        
        /// <summary>
        /// Trims the text, turns each LF into CRLF, then collapses doubled CR. For a\r\nb the first
        /// replace gives a\r\r\nb and the second gives back a\r\nb, so existing CRLF pairs survive
        /// and bare LFs become CRLF.
        /// </summary>
        private static string ProcessString(string inStr)
        {
            string outStr = inStr.Trim();
            //заменяем переносы строк "\n" на "\r\n"
                outStr = outStr.Replace("\n", "\r\n");
            //убираем сдвоенные "\r"
                        outStr = outStr.Replace("\r\r", "\r");
            // A null input throws at Trim, so callers pass only non-null strings.
            return outStr;
        }

    }
}
