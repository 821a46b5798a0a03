/*
 * Shows a hover tooltip over the main map view for whatever lies under the cursor, driven by a 500
 * ms WinForms timer and by mouse-move and map-change calls from the view. Show asks the view for
 * content in a fixed order: RMP frame info, plain inspection text, a user object, balloon info,
 * then a common map object. The first one that displays ends the search; if none does, the tooltip
 * is hidden. The isUpdate flag makes Show fetch content only once after each change, and
 * oldPosition lets MouseMove ignore small jitter while a tooltip is visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MapEngine;
using MapSend.Multimedia;
using MapSend.RMP;
using MapSend.Map;

namespace MapSend
{
    public class MapInspectionTip
    {
        #region Members

        private ToolTipWrapper toolTipWrapper;
        private MainMapView mapView;
        private MapSendContext mapsendContext;
        public Point oldPosition;
        public bool isUpdate;
        public enum TimerMode
        {
            Regular,
            Constant,
            Disabled
        }
        public TimerMode timerMode;

        private Timer inspectionTimer;

        #endregion

        #region Construction

        public MapInspectionTip(MainMapView mapView, MapSendContext mapsendContext)
        {
            this.mapView = mapView;
            this.mapsendContext = mapsendContext;

            toolTipWrapper = new ToolTipWrapper(mapView, mapsendContext);

            timerMode = TimerMode.Regular;

            // The sentinel lies far from any real cursor position, so the first MouseMove after
            // this always counts as a change.
            oldPosition.X = -100000;
            oldPosition.Y = -100000;

            inspectionTimer = new Timer();
            // With a WinForms timer, ticks run on the UI thread, so they can touch the tooltip and
            // view directly.
            inspectionTimer.Interval = 500;
            inspectionTimer.Tick += new EventHandler(InspectionTimerTick);
            
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stopping before restarting resets the interval. Disabled leaves the timer stopped.
        /// </summary>
        public void SetInspectionType(TimerMode timerMode)
        {
            this.timerMode = timerMode;
            inspectionTimer.Stop();
            if (timerMode == TimerMode.Disabled)
                return;
            inspectionTimer.Start();
        }
        
        public void Hide()
        {
            inspectionTimer.Stop();
            toolTipWrapper.Hide();
        }

        public bool ShowText(string inspectionText)
        {
            if (inspectionText == null)
                return false;

            Point position = Cursor.Position;
            oldPosition = position;

            // The tooltip is drawn 12 px right and 15 px below the cursor so it does not sit under
            // the pointer. oldPosition keeps the unshifted cursor for MouseMove.
            position.X += 12;
            position.Y += 15;

            toolTipWrapper.ShowText(inspectionText, position);
                    
            return true;
        }

        public bool ShowRmpInfo(RmpFrame rmpFrame, string providerName)
        {
            if (rmpFrame == null)
                return false;

            // Balloons are placed at the raw cursor position and do not update oldPosition, unlike
            // the text and object variants.
            Point position = Cursor.Position;

            return toolTipWrapper.ShowBalloon(rmpFrame, position, providerName);
        }

        public bool ShowBalloon(MapObjectInfoBase mapObjInfo)
        {
            if (mapObjInfo == null)
                return false;

            Point position = Cursor.Position;

            return toolTipWrapper.ShowBalloon(mapObjInfo, position);
        }

        public bool ShowUserObject(UserObjectDesc userObjectDescr)
        {
            if (userObjectDescr == null)
                return false;
            
            Point position = Cursor.Position;
            oldPosition = position;

            position.X += 12;
            position.Y += 15;

            if (userObjectDescr.orig == UserDataOrigin.LocalUDSData ||
                    userObjectDescr.orig == UserDataOrigin.WebData)
            {
                if (userObjectDescr.type == UserDataType.Media)
                {
                    // The descriptor id is cast to int and used directly as an index into
                    // MediaItems.
                    MediaContainer.MediaItem mediaItem = mapsendContext.MediaContainer.MediaItems[(int)userObjectDescr.id];
                    return toolTipWrapper.ShowMedia(mediaItem, position);
                }
                else if (userObjectDescr.type == UserDataType.AddressBookContact)
                {
                    UserObjectsBase.Contact contact = mapsendContext.UserObjectsManager.GetContactByAddressID(userObjectDescr.id);
                    UserObjectsBase.Address address = mapsendContext.UserObjectsManager.GetAddress(userObjectDescr.id);
                    return toolTipWrapper.ShowAddressBook(contact, address, position);
                }
                else
                {
                    Utils.UserObjectHolder holder = mapsendContext.GetObjectHolder(userObjectDescr);
                    return toolTipWrapper.ShowLocalUserObject(holder, position);
                }
            }
            else
                if (userObjectDescr.orig == UserDataOrigin.RemoteUDSData)
                {

                    UDSCachedData cachedData = mapsendContext.GetUDSCachedData(userObjectDescr);
                    return toolTipWrapper.ShowCachedUserObject(cachedData, position);
                }

            return false;
        }

        public bool ShowMapObject(CommonMapObjectInfo mapObjectInfo)
        {
            if (mapObjectInfo == null)
                return false;

            Point position = Cursor.Position;
            oldPosition = position;

            position.X += 12;
            position.Y += 15;

            bool result = toolTipWrapper.ShowMapObject(mapObjectInfo, position);
            // The info object is disposed after use whatever the result, so callers must not reuse
            // it.
            mapObjectInfo.Dispose();
            return result;
        }

        public void Show()
        {
            // Content is fetched once per change. After one Show, later timer ticks do nothing
            // until MapPositionChanged sets isUpdate again.
            if (isUpdate == false)
                return;

            isUpdate = false;

            ProviderUserDataBase provUserData = mapView.GetRmpProviderUserData();
            if (provUserData != null)
            {
                RmpFrame rmpFrame = mapView.GetRmpFrame();
                if (ShowRmpInfo(rmpFrame, provUserData.ProviderName) == true)
                    return;
            }
            
            string inspectionText = mapView.GetToolTipInspectionText();
            if (ShowText(inspectionText) == true)
                return;

            UserObjectDesc userObjectDescr = mapView.GetUserObjectDescr();
            if (ShowUserObject(userObjectDescr))
                return;

            MapObjectInfoBase balloonInfo = mapView.GetBalloonInfo();
            if (ShowBalloon(balloonInfo))
                return;

            CommonMapObjectInfo mapObjectInfo = mapView.GetMapObjectInfo();
            if (ShowMapObject(mapObjectInfo))
                return;

            // Hide also stops the timer, so once nothing is found, inspection idles until the next
            // movement restarts it.
            Hide();
        }

        /// <summary>
        /// The tooltip may reappear on a later tick only if isUpdate is still set.
        /// </summary>
        public void StopInspection()
        {
            toolTipWrapper.Hide();
            
            inspectionTimer.Stop();

            if (timerMode == TimerMode.Disabled)
                return;

            inspectionTimer.Start();
        }

        public void MapPositionChanged()
        {
            // isUpdate is set even in Disabled mode. Only the timer and the immediate Show are
            // skipped.
            isUpdate = true;

            inspectionTimer.Stop();

            if (timerMode == TimerMode.Disabled)
                return;

            // Resetting oldPosition makes the next MouseMove also count as a change until a
            // tooltip records a new position.
            oldPosition.X = -100000;
            oldPosition.Y = -100000;
            if(toolTipWrapper.IsVisible)
                toolTipWrapper.Hide();
            // Constant mode shows at once. Regular mode waits for the next tick, 500 ms later.
            if (timerMode == TimerMode.Constant)
                Show();

            if (timerMode != TimerMode.Disabled)
               inspectionTimer.Start();
        }

        public void MouseMove()
        {
            Point position = Cursor.Position;
            int xDif = position.X - oldPosition.X;
            int yDif = position.Y - oldPosition.Y;

            // While a tooltip is visible, small moves are ignored. For example, from (100,100) to
            // (115,95) gives dx 15 and dy -5, so the tooltip is kept. The box reaches further
            // right and down, the direction in which the tooltip is offset.
            if (toolTipWrapper.IsVisible && xDif > -10 && xDif < 20 && yDif > -10 && yDif < 20)
                return;

            MapPositionChanged();
        }

        private void HideTimerTick(object sender, EventArgs e)
        {
            toolTipWrapper.Hide();
        }

        private void InspectionTimerTick(object sender, EventArgs e)
        {
            // Skipping ticks while the mouse is over the tooltip keeps it open while the user
            // interacts with it.
            if (toolTipWrapper.IsMouseOverTooltip)
                return;

            if (mapView.IsMouseOverWindow())
            {
                Show();
            }
            else
            {
                // Leaving the map window hides the tooltip and stops the timer.
                Hide();
            }
        }

        #endregion
    }
}
