/*
 * Handles keyboard and mouse input that moves, zooms and rotates the map through the view's
 * coordinate system. Arrow keys, plus and minus, and the wheel scroll and zoom directly.
 * Shift-arrows and the paging keys rotate around a cached centre point, and a left or right press
 * hands input over by replacing the view's InputListener. A 25 ms timer drives the coasting scroll
 * started by SetContinuousScroll, shrinking the step linearly to zero. Position-change events
 * reset the cached rotation centre and cancel coasting, and while coasting runs the three
 * inspection queries return null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using UserObjectsBase;
using MapEngine;

using MapSend.Utils;
using static MapSend.Multimedia.MediaContainer;

using MapSend.Contacts;

using MapSend.Geocaches;

namespace MapSend
{
//! Класс обрабатывающий перемещение, увеличение, поворот карты.
    public class NavigationListener : MapSend.UserInputListener
    {
        // Текущая позиция, вокруг которой осуществляется поворот.
        protected MPoint3D rotationCenter = new MPoint3D();
        /// <summary>
        /// Last cursor position that OnMouseMove acted on. It starts at (-1, -1) so the first move
        /// event is handled unless it reports exactly that point.
        /// </summary>
        private Point old_mouse_position = new Point(-1, -1);
        protected MainMapView mainMapView;
        protected MapSendContext mapsendContext;
        /// <summary>
        /// Counts timer ticks since the last SetContinuousScroll. Coasting ends once it reaches
        /// smoothScrollIterations.
        /// </summary>
        private int continuousScrollCounter;
        
        /// <summary>
        /// This is the Windows Forms timer, the only Timer among the imported namespaces, so Tick
        /// runs on the UI thread together with the input handlers that change the scroll fields.
        /// </summary>
        Timer continuousScrollTimer = new Timer();
        /// <summary>
        /// Step passed to LatLonScroll on each tick; it shrinks every tick. The empty value, with
        /// both components zero, means no coasting is in progress.
        /// </summary>
        PointF continuousScrollVec = PointF.Empty;

        public NavigationListener(MainMapView view, MapSendContext context)
        {
            mainMapView = view;
            mapsendContext = context;
            // An invalid centre makes the first rotation key fetch a fresh centre from the view
            // instead of using a default point.
            rotationCenter.pos.Invalidate();
            // The subscription lets onMapPositionChanged drop the cached rotation centre and stop
            // coasting when the map position changes.
            mainMapView.MapView.coordinateSystem.MapPositionChanged += 
                new MapEngine.MapPositionChangedEventHandler(onMapPositionChanged);
            // At 25 ms per tick the timer fires about 40 times a second, so a full 20-step coast
            // lasts roughly half a second.
            continuousScrollTimer.Interval = 25;
            continuousScrollTimer.Tick += new EventHandler(OnContinuousScrollTimer);
        }

        /// <summary>
        /// Performs one coasting step. It scrolls by the current vector, checks how far the centre
        /// really moved, then scales the vector down so its length falls linearly to zero over
        /// smoothScrollIterations ticks. It does nothing once the vector is empty.
        /// </summary>
        void OnContinuousScrollTimer(object sender, EventArgs e)
        {
            if (!continuousScrollVec.IsEmpty)
            {
                const int smoothScrollIterations = 20;
                ManagedCoordSystem coordSystem = mainMapView.MapView.coordinateSystem;
                // The centre is sampled before and after the scroll so the actual displacement can
                // be compared with the requested step.
                double x0 = coordSystem.Center.pos.x;
                double y0 = coordSystem.Center.pos.y;
                coordSystem.LatLonScroll(continuousScrollVec.X, continuousScrollVec.Y);
                double dx = coordSystem.Center.pos.x - x0;
                double dy = coordSystem.Center.pos.y - y0;
                double r = Math.Sqrt(dx * dx + dy * dy);
                // r0 cannot be zero here, because an empty vector never reaches this branch. r is
                // the real move of the centre and r0 the length of the requested step.
                double r0 = Math.Sqrt(continuousScrollVec.X * continuousScrollVec.X + continuousScrollVec.Y * continuousScrollVec.Y);
                // If the centre moved less than 80% of the requested step, coasting stops; a step
                // of length 1.0 that moves the centre by 0.5 gives 0.5 < 0.8. The vector is still
                // decayed below.
                if (r / r0 < 0.8) // Прокрутка остановилась
                {
                    continuousScrollTimer.Stop();
                }

                const int N = smoothScrollIterations;
                continuousScrollCounter++;
                float x = 1f / N;
                // w is the ratio of consecutive linear weights, so after k ticks the vector equals
                // its starting value times (1 − k/N). With N = 20, tick 1 gives w = 0.95 and tick
                // 2 gives 0.90/0.95, leaving 0.90 of the start. Tick 20 gives w = 0, which empties
                // the vector.
                float w = (1 - continuousScrollCounter * x) / (1 - (continuousScrollCounter - 1) * x);
                continuousScrollVec.X *= w;
                continuousScrollVec.Y *= w;

                // Reaching N ends coasting even if the blocked check never fired; by then the
                // vector is already zero.
                if (continuousScrollCounter >= N)
                {
                    continuousScrollTimer.Stop();
                }
            }
        }

        /// <summary>
        /// Starts coasting with vec as the first step, or stops it when vec is empty. The counter
        /// is reset so every call gets a full run of decaying steps.
        /// </summary>
        public void SetContinuousScroll(PointF vec)
        {
            continuousScrollVec = vec;
            continuousScrollCounter = 0;
            if (continuousScrollVec.IsEmpty)
            {
                continuousScrollTimer.Stop();
                return;
            }
            // The first step runs at once, so movement continues without waiting 25 ms for the
            // first tick; the timer then carries the remaining steps.
            OnContinuousScrollTimer(this, EventArgs.Empty); // Start scroll
            continuousScrollTimer.Start();
        }

        /// <summary>
        /// Called when this listener stops being active. Clearing the vector and stopping the timer
        /// keeps the map from coasting on under another listener.
        /// </summary>
        public override void TurnedOff()
        {
            continuousScrollVec = PointF.Empty;
            continuousScrollTimer.Stop();
        }

        /// <summary>
        /// Any state other than Other drops the cached rotation centre, so the next rotation key
        /// asks the view again. Any state other than Scroll cancels coasting, so only scroll-type
        /// changes leave a running coast alone.
        /// </summary>
        private void onMapPositionChanged(object sender, MapEngine.MapPositionChangedEventArgs e)
        {
            if (e.State != MapEngine.MapPositionChangedState.Other)
            {
                // Сбросить центр поворота.
                rotationCenter.pos.Invalidate();
            }
            if (e.State != MapEngine.MapPositionChangedState.Scroll)
            {
                continuousScrollVec = PointF.Empty;
                continuousScrollTimer.Stop();
            }
        }
        /// <summary>
        /// Shared gate for the three inspection queries: while the coasting timer is enabled it
        /// returns null, and each query then returns null without inspecting.
        /// </summary>
        private InspectionTool GetInspectionTool()
        {
            if (continuousScrollTimer.Enabled)
            {
                // Не показываем подсказку во время непрерывного движения карты
                return null;
            }
            return mainMapView.MapView.inspectionTool;
        }
        //-------------------------------------------------------------------------------
        /*!
         * \name Запросы Info панела
         * \{
         */
        public override string GetStatusBarInspectionText(Point position)
        {
            // Asks for only the top result, preferring user objects. Type checks run before origin
            // checks, so a media item, contact or balloon is named from its own store whatever its
            // origin.
            InspectionTool inspectionTool = GetInspectionTool();
            if (inspectionTool == null)
                return (null);
            List<InspectionInfoBase> objectsInfo = inspectionTool.ExecuteObjectsInspection(
                position, 1, InspectionTool.ObjectsType.UserObjectsPreferred);
            if (objectsInfo.Count == 0)
                return(null);
            if (objectsInfo[0].userObjectDesc != null)
            {
                if (objectsInfo[0].userObjectDesc.type == UserDataType.Media)
                {
                    // The descriptor id, cast to int, is used directly as an index into
                    // MediaItems. Only the file-name part of the stored path is shown.
                    MapSend.Multimedia.MediaContainer.MediaItem item = mapsendContext.MediaContainer.MediaItems[(int)objectsInfo[0].userObjectDesc.id];
                    return System.IO.Path.GetFileName(item.name);
                }
                else if (objectsInfo[0].userObjectDesc.type == UserDataType.AddressBookContact)
                {
                    // Временное хранение UDS контакт
                    UserObjectsBase.Contact contact = mapsendContext.UserObjectsManager.GetContactByAddressID(objectsInfo[0].userObjectDesc.id);
                    // The same id serves as an address id for both lookups. The text is the
                    // contact's name or company followed by the address type in parentheses.
                    UserObjectsBase.Address address = mapsendContext.UserObjectsManager.GetAddress(objectsInfo[0].userObjectDesc.id);
                    return contact.NameOrCompany + " (" + address.Type + ")";
                }
                else if (objectsInfo[0].userObjectDesc.type == UserDataType.Balloon)
                {
                    return mapsendContext.Balloons.GetBalloon(objectsInfo[0].userObjectDesc).GetObjectName();
                }
                else if (objectsInfo[0].userObjectDesc.orig == UserDataOrigin.LocalUDSData || 
							objectsInfo[0].userObjectDesc.orig == UserDataOrigin.WebData)
                {
                    UserObjectHolder objectHolder = mapsendContext.GetObjectHolder(objectsInfo[0].userObjectDesc);
                    return objectHolder.NameUI;
                }
                else if (objectsInfo[0].userObjectDesc.orig == UserDataOrigin.RemoteUDSData)
                {
                    // Remote objects yield text only when cached data exists; otherwise control
                    // falls through to the final return null.
                    UDSCachedData UDSObj = mapsendContext.GetUDSCachedData(objectsInfo[0].userObjectDesc);
                    if (UDSObj != null) 
                        return UDSObj.Name;
                }
            }
            else if (objectsInfo[0].mapObjectInfo != null)
            {
                string result = objectsInfo[0].mapObjectInfo.MakeInspectionString();
                // The inspection info is disposed once its string is built, since only the string
                // leaves this method.
                objectsInfo[0].mapObjectInfo.Dispose();
                return result;
            }
            return null;
        }
        //-----------------------------------------------------
        public override UserObjectDesc GetUserObjectDesc(Point position)
        {
            InspectionTool inspectionTool = GetInspectionTool();
            if (inspectionTool == null)
                return null;
            // UserObjectsOnly limits the single result to user objects, and the top entry's
            // descriptor is returned as it is.
            List<InspectionInfoBase> objectsInfo =
                mainMapView.MapView.inspectionTool.ExecuteObjectsInspection(position, 1, InspectionTool.ObjectsType.UserObjectsOnly);
            if (objectsInfo.Count == 0)
                return null;
            return objectsInfo[0].userObjectDesc;
        }

        public override CommonMapObjectInfo GetMapObjectInfo(Point position)
        {
            InspectionTool inspectionTool = GetInspectionTool();
            if (inspectionTool == null)
                return null;
            List<InspectionInfoBase> objectsInfo = 
                mainMapView.MapView.inspectionTool.ExecuteObjectsInspection(position, 1, InspectionTool.ObjectsType.MapObjectsOnly);
            if (objectsInfo.Count == 0)
                return null;
            // Unlike the status-bar path, the map object info is returned here without being
            // disposed, which leaves its release to the caller.
            return objectsInfo[0].mapObjectInfo;
        }
        //! @}

        public override void OnKeyUp(object sender, KeyEventArgs e)
        {
        }

        public override void OnKeyDown(object sender, KeyEventArgs e)
    	{
            // KeyData includes modifier flags, so Up and Shift+Up reach different cases: plain
            // arrows scroll, while Shift-arrows rotate.
            switch (e.KeyData)
            {
                // Перемещение курсора вверх.
                case Keys.Up:
                    mainMapView.MapView.coordinateSystem.Scroll(0, -1);
                    break;
                // Влево.
                case Keys.Left:
                    mainMapView.MapView.coordinateSystem.Scroll(-1, 0);
                    break;
                // Вправо.
                case Keys.Right:
                    mainMapView.MapView.coordinateSystem.Scroll(1, 0);
                    break;
                // Вниз.
                case Keys.Down:
                    mainMapView.MapView.coordinateSystem.Scroll(0, 1);
                    break;
                // Изменение масштаба.
                case Keys.OemMinus:
                    // 0.9090909090909091 is 1/1.1, so one minus press undoes one plus press: 1.1 ×
                    // 0.9090909… = 1.
                    mainMapView.MapView.coordinateSystem.Zoom(0.9090909090909091);
                    break;
                case Keys.Oemplus:
                    mainMapView.MapView.coordinateSystem.Zoom(1.1);
                    break;
                // Изменение масштаба.
                case Keys.Add:
                    mainMapView.MapView.coordinateSystem.Zoom(1.1);
                    break;
                case Keys.Subtract:
                    mainMapView.MapView.coordinateSystem.Zoom(0.9090909090909091);
                    break;
                // Поворот.
                case Keys.Home:
                // Rotation keys move by 3 in one of the two RotateAbout angles around the cached
                // rotationCenter. The centre stays the same until a non-idle position change.
                case Keys.Shift | Keys.Up:
                    {
                        // Если в качестве центра нет позиции - запрашиваем её у графического документа.
                        if (rotationCenter.IsValid() != true)
                        {
                            rotationCenter = mainMapView.GetCenterPoint();
                        }
                        // Если не получилось запросить -выходим.
                        if (rotationCenter.IsValid() == false)
                        {
                            break;
                        }
                        // Home and Shift+Up pass −3 as the second angle, and End and Shift+Down
                        // pass +3. Delete and Shift+Left pass +3 as the first angle, and Next and
                        // Shift+Right pass −3.
                        mainMapView.MapView.coordinateSystem.RotateAbout(0, -3, rotationCenter);
                    }
                    break;
                // Поворот.
                case Keys.Delete:
                case Keys.Shift | Keys.Left:
                    {
                        // Если в качестве центра нет позиции - запрашиваем её у графического документа.
                        if (rotationCenter.IsValid() != true)
                        {
                            rotationCenter = mainMapView.GetCenterPoint();
                        }
                        // Если не получилось запросить -выходим.
                        if (rotationCenter.IsValid() == false)
                        {
                            break;
                        }
                        mainMapView.MapView.coordinateSystem.RotateAbout(3, 0, rotationCenter);
                    }
                    break;
                // Поворот.
                case Keys.Next:
                case Keys.Shift | Keys.Right:
                    {
                        // Если в качестве центра нет позиции - запрашиваем её у графического документа.
                        if (rotationCenter.IsValid() != true)
                        {
                            rotationCenter = mainMapView.GetCenterPoint();
                        }
                        // Если не получилось запросить -выходим.
                        if (rotationCenter.IsValid() == false)
                        {
                            break;
                        }
                        mainMapView.MapView.coordinateSystem.RotateAbout(-3, 0, rotationCenter);
                    }
                    break;
                // Поворот.
                case Keys.Shift | Keys.Down:
                case Keys.End:
                    {
                        // Если в качестве центра нет позиции - запрашиваем её у графического документа.
                        if (rotationCenter.IsValid() != true)
                        {
                            rotationCenter = mainMapView.GetCenterPoint();
                        }
                        // Если не получилось запросить -выходим.
                        if (rotationCenter.IsValid() == false)
                        {
                            break;
                        }
                        mainMapView.MapView.coordinateSystem.RotateAbout(0, 3, rotationCenter);
                    }
                    break;
                // Поворот к северу
                case Keys.Insert:
                    {
                        // Если в качестве центра нет позиции - запрашиваем её у графического документа.
                        if (rotationCenter.IsValid() != true)
                        {
                            rotationCenter = mainMapView.GetCenterPoint();
                        }
                        // Если не получилось запросить -выходим.
                        if (rotationCenter.IsValid() == false)
                        {
                            break;
                        }
                        // The first angle 360 − theta is chosen so that theta plus the delta
                        // equals 360; with theta = 30 the call passes 330. The second angle is
                        // left at 0.
                        mainMapView.MapView.coordinateSystem.RotateAbout(360 - mainMapView.MapView.coordinateSystem.cameraParams.theta, 0, rotationCenter);
                    }
                    break;
                // Восстановление "северного" направления карты
                case Keys.PageUp:
                    {
                        // Если в качестве центра нет позиции - запрашиваем её у графического документа.
                        if (rotationCenter.IsValid() != true)
                        {
                            rotationCenter = mainMapView.GetCenterPoint();
                        }
                        // Если не получилось запросить -выходим.
                        if (rotationCenter.IsValid() == false)
                        {
                            break;
                        }
                        // The first angle is the same as for Insert, and −phi is passed as the
                        // second angle so that phi plus the delta is 0. With theta = 30 and phi =
                        // 45, the call passes (330, −45).
                        mainMapView.MapView.coordinateSystem.RotateAbout(360 - mainMapView.MapView.coordinateSystem.cameraParams.theta, -mainMapView.MapView.coordinateSystem.cameraParams.phi, rotationCenter);
                    }
                    break;
            }
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Windows Forms may raise MouseMove without the pointer moving. Comparing with the
            // last position keeps the tip and position updates from running for such repeats.
            if (e.Location != old_mouse_position)
            {
                old_mouse_position = e.Location;
                mainMapView.InspectionTip.MouseMove();

                mainMapView.SetMousePosition();
            }
        }
        public override void OnMapPositionChanged()
        {
            // Forwarded so the inspection tip is told when the map moves under a cursor that has
            // not moved.
            mainMapView.InspectionTip.MapPositionChanged();
        }
        
        #region Zoom
        //! Увеличивает или уменьшает масштаб карты.
        /*!
         * Увеличивает или уменьшает масштаб карты в зависимости от значения
         * `e.Delta'.
         * \param sender ссылка не объект генирирующий событие.
         * \param e аргумент, который содержит событие (передаётся через колесо
         * мыши).
         */
        public override void OnMouseWheel(object sender, MouseEventArgs e)
        {
            // Delta comes in multiples of 120 per wheel notch. One notch forward gives 1.1, one
            // back gives 1/1.1, and two forward give 1.1² = 1.21; smaller deltas from fine-grained
            // wheels give fractional exponents.
            double zoomFactor = Math.Pow(1.1, e.Delta / 120.0);
            mainMapView.MapView.coordinateSystem.Zoom(zoomFactor);
        }
        #endregion

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Replacing the view's InputListener hands the drag over to a PawListener seeded
                // with the press point.
                mainMapView.InputListener = new PawListener(mainMapView, mapsendContext, e.Location);
            }
            if (e.Button == MouseButtons.Right)
            {
                // A right press queries the view's inspection tool directly, not through
                // GetInspectionTool, so context menus also work during coasting. If
                // ShowContextMenu reports that a menu was shown, handling ends there.
                List<InspectionInfoBase> objectsInfo = mainMapView.MapView.inspectionTool.ExecuteObjectsInspection(e.Location,
                    1, InspectionTool.ObjectsType.UserObjectsOnly);
                if (objectsInfo.Count > 0 && mainMapView.ShowContextMenu(objectsInfo[0].userObjectDesc, e.Location))
                {
                    return;
                }

                // Without a menu, drag rotation starts only in Normal map mode; in other modes the
                // right press does nothing more.
                if (mapsendContext.MapEngine.ActiveMapMode == MapMode.Normal)
                {
                    mainMapView.InputListener = new RotateListener(mainMapView, mapsendContext, e.Location);
                }
            }
        }
        //--------------------------------------------------------------
        /*!
         * Открывает окно с данными об определённом участке карты.
         * \param sender ссылка на объект, генерирующий событие.
         * \param e параметры события.
         */
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                // Реагируем только на двойной щелчок левой кнопкой мыши
                return;
            }
            // Список содержащий обекты, отсортированные в порядке приоритетов (от большего к меньшему).
            List<InspectionInfoBase> infoObject = new List<InspectionInfoBase>();
            // Passes −1 as the count, unlike the single-result queries above, and filters every
            // entry that is returned.
            List<InspectionInfoBase> objectsInfo = 
                mainMapView.MapView.inspectionTool.ExecuteObjectsInspection(e.Location, -1, InspectionTool.ObjectsType.UserObjectsPreferred);
            for (int i = 0; i < objectsInfo.Count; ++i)
            {
                if (objectsInfo[i].userObjectDesc != null)
                {
                    if (objectsInfo[i].userObjectDesc.orig != UserDataOrigin.RemoteUDSData )
                    {
                        // Contacts and media are kept without checking a holder; other non-remote
                        // objects are kept only when their holder is Initialized.
                        if (objectsInfo[i].userObjectDesc.type == UserDataType.AddressBookContact || 
                            objectsInfo[i].userObjectDesc.type == UserDataType.Media ||
							mapsendContext.GetObjectHolder(objectsInfo[i].userObjectDesc).Initialized)
                        {
                            infoObject.Add(objectsInfo[i]);
                        }
                    }
                    else if (objectsInfo[i].userObjectDesc.orig == UserDataOrigin.RemoteUDSData)
                    {
                        // Remote objects are kept only when cached data for them exists.
                        UDSCachedData UDSObj = mapsendContext.GetUDSCachedData(objectsInfo[i].userObjectDesc);
                        if (UDSObj != null)
                        {
                            infoObject.Add(objectsInfo[i]);
                        }
                    }
                }
                // Map objects count only when they are POI objects; other map features are skipped
                // here and disposed further down.
                if (objectsInfo[i].mapObjectInfo != null && objectsInfo[i].mapObjectInfo.IsPOIObj())
                {
                    infoObject.Add(objectsInfo[i]);
                }
            }
            if (infoObject.Count > 0)
            {
                bool openObjectInfoForm = true;
                // A single match may open a dedicated editor or action instead of the general info
                // form; any other count goes straight to ObjectInfoForm2.
                if (infoObject.Count == 1)
                {
                    // Смотрим, содержится ли в infoObject один объект, если да, то определяем его тип.
                    if (infoObject[0].userObjectDesc != null)
                    {
                        if (infoObject[0].userObjectDesc.type == UserDataType.AddressBookContact
                            && infoObject[0].userObjectDesc.orig == UserDataOrigin.LocalUDSData)
                        {
                            UserObjectsBase.Contact contact = mapsendContext.UserObjectsManager.GetContactByAddressID(
                                infoObject[0].userObjectDesc.id);
                            // The contact is fetched by address id, as in the status-bar text, and
                            // opened in edit mode as a modal dialog.
                            ContactCreate f = new ContactCreate(mapsendContext, contact, ContactCreate.CreateMode.Edit);
                            f.ShowDialog();
                            // Не нужно открывать окно
                            openObjectInfoForm = false;
                        }
                        else if (infoObject[0].userObjectDesc.type == UserDataType.Geocache &&
								 infoObject[0].userObjectDesc.orig != UserDataOrigin.RemoteUDSData)
                        {
                            UserObjectHolder objectHolder = mapsendContext.GetObjectHolder(infoObject[0].userObjectDesc);
                            if (objectHolder.Geocache != null)
                            {
                                // Any exception from building or showing the geocache form is
                                // discarded, and the general form is skipped either way.
                                try
                                {
                                    GeocacheDetails2 form = new GeocacheDetails2(objectHolder.Geocache, mapsendContext);
                                    form.ShowDialog();
                                }
                                catch
                                { }
                                openObjectInfoForm = false;
                            }
                        }
                        else if (infoObject[0].userObjectDesc.type == UserDataType.Waypoint &&
                                infoObject[0].userObjectDesc.orig == UserDataOrigin.LocalUDSData)
                        {
                            // If no waypoint is found for the id, openObjectInfoForm stays true
                            // and the general form is shown instead.
                            UserObjectsBase.Waypoint waypoint = UDSAccess.GetWaypointByID(mapsendContext.UserObjectsManager,
                                infoObject[0].userObjectDesc.id);
                            if (waypoint != null)
                            {
                                WaypointCreate form = new WaypointCreate(waypoint, mapsendContext, false);
                                form.StartPosition = FormStartPosition.CenterScreen;
                                form.ShowDialog();
                                openObjectInfoForm = false;
                            }
                        }
                        else if (infoObject[0].userObjectDesc.type == UserDataType.Media)
                        {
                            MapSend.Multimedia.MediaContainer.MediaItem item =
                                mapsendContext.MediaContainer.MediaItems[(int)infoObject[0].userObjectDesc.id];
                            if (item.name != null && item.name.Length > 0)
                            {
                                MapSend.Utils.Common.OpenFile(item.name);
                            }
                            // Media never falls back to the general form, even when the item has
                            // no file name to open.
                            openObjectInfoForm = false;
                        }
                    }
                }
                if (openObjectInfoForm)
                {
                    ObjectInfoForm2 f1 = new ObjectInfoForm2(infoObject, mapsendContext);
                    // The dialog is shown only if the form is not already disposed after
                    // construction.
                    if (!f1.IsDisposed) 
                        f1.ShowDialog();
                }
            }
            // Every map object info from the query is disposed here, including those passed to the
            // form. ShowDialog blocks, so that form has already closed by this point.
            for (int i = 0; i < objectsInfo.Count; ++i)
            {
                if (objectsInfo[i].mapObjectInfo != null)
                {
                    objectsInfo[i].mapObjectInfo.Dispose();
                }
            }
            // Если на указанной позиции не найден ни один объект, то попытаемся приблизиться туда.
            if (infoObject.Count == 0)
            {
                // With nothing to show, the clicked screen point is converted to map coordinates
                // and the view zooms towards it; an invalid point ends the handler.
                MPoint3D point = mainMapView.MapView.inspectionTool.GetCoordinates(e.Location);
                if (point.IsValid() == false)
                {
                    return;
                }
                if (point.elevation < -1000)
                {
                    point.elevation = 0;
                }

                // Приближаемся в сторону указанного пункта.
                mainMapView.MapView.coordinateSystem.ZoomTo(point, 2);
            }
        }                     
    }
}
