/*
 * Mouse input listener on the main map view for marking out a rectangular map region and sending
 * it to the download manager. CanUse makes sure the provider has an active device, running the
 * login prompts when needed, and TurnedOn saves and switches the map mode, disables the map
 * browser and takes the view's frame. Mouse down picks a mode from where the press lands (button,
 * corner, edge, frame interior or open map), mouse move applies it by moving or resizing the
 * frame's screen rectangle or scrolling the map, and left mouse up triggers cancel or create and
 * resets the mode. The mode field is shared state that also drives the cursor shape, and a timer
 * shows delayed tooltips over the two frame buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapEngine;
using MapSend.Properties;

namespace MapSend.RMP
{
    public class RMPListener : BaseInstrumentListener
    {
        #region Nested Types

        /// <summary>
        /// States chosen on mouse down and applied on mouse move; the eight resize values name the
        /// edge or corner being dragged.
        /// </summary>
        private enum ListenerMode
        {
            Normal,
            ReSizeLeft,
            ReSizeRight,
            ReSizeTop,
            ReSizeBottom,
            ReSizeLeftTop,
            ReSizeRightTop,
            ReSizeRightBottom,
            ReSizeLeftBottom,
            ActiveRmpCancelButton,
            ActiveRmpCreateButton,
            MoveFrame,
            MoveMap
        }

        #endregion

        #region Fields

        /// <summary>
        /// Set by OnMouseDown, mirrored during resize drags by OnMouseMove, and reset to Normal on
        /// every left mouse up.
        /// </summary>
        private RMPListener.ListenerMode mode;
        /// <summary>
        /// Saved in TurnedOn and restored in TurnedOff.
        /// </summary>
        private MapMode oldMapMode;
		
		private RmpFrame rmpFrame;
		/// <summary>
		/// Screen position holding both the last drag step for MoveFrame and the anchor where a
		/// pending tooltip appears.
		/// </summary>
		private Point prevPos;
        /// <summary>
        /// Map coordinate under the cursor for MoveMap, updated after each scroll step.
        /// </summary>
        private MPoint prevPoint;

        private ProviderUserDataBase providerUserData;
        /// <summary>
        /// True once the timer has shown the matching tooltip; cleared when the cursor leaves the
        /// button so the tooltip can show again later.
        /// </summary>
        private bool toolTipCreateShow;
        private bool toolTipCancelShow;

        public ProviderUserDataBase ProviderUserData
        {
            get { return providerUserData; }
        }

        /// <summary>
        /// Delays tooltips: started on hover over a button, stopped on its first tick.
        /// </summary>
        private Timer tooltipTimer = new Timer();
        private ToolTip toolTip = new ToolTip();

        #endregion

        #region Init

        public RMPListener(MainMapView view, MapSendContext context, ProviderUserDataBase providerUserData)
            : base(view, context)
        {
            this.providerUserData = providerUserData;
        }

        /// <summary>
        /// With no active device, DigitalGlobe data asks first whether to log in, and National
        /// Geographic data needs its EULA accepted before asking; other provider types get no
        /// prompt. The login dialog opens only after a Yes.
        /// </summary>
        public override bool CanUse()
        {
            if (providerUserData.ActiveDevice == null)
            {
                bool showLogin = false;

                if (providerUserData is DigitalGlobeUserData)
                {
                    DigitalGlobeUserLoginPrompt loginPromptForm = new DigitalGlobeUserLoginPrompt();
                    if (loginPromptForm.ShowDialog(MainFrame2007.Instance) == DialogResult.Yes)
                    {
                        showLogin = true;
                    }
                }
                else if (providerUserData is NationalGeographicUserData)
                {
                    if (EULAForm.ShowNGEULA(mapsendContext))
                    {
                        NationalGeographicUserLoginPrompt loginForm = new NationalGeographicUserLoginPrompt();
                        if (loginForm.ShowDialog(MainFrame2007.Instance) == DialogResult.Yes)
                        {
                            showLogin = true;
                        }
                    }
                }

                if (showLogin)
                {
                    ProviderUserLogin providerUserLogin = new ProviderUserLogin(providerUserData);
                    providerUserLogin.ShowDialog(MainFrame2007.Instance);
                }
            }

            // Checked again because the dialogs above may have set an active device; only then is
            // the provider's web service activated and the tool usable.
            if (providerUserData.ActiveDevice == null)
            {
                return false;
            }
            else
            {
                mapsendContext.ActivateWebService(providerUserData.ProviderName);
                return true;
            }
        }

        #endregion

        #region TurnedOn/TurnedOff

        public override void TurnedOn()
        {
            oldMapMode							= mapsendContext.MapEngine.ActiveMapMode;
            mapsendContext.MapEngine.mapDisplayOptions.ShowDGWatermarks		= false;
            mapsendContext.MapEngine.mapDisplayOptions.ShowNGWatermarks		= false;
            // Some raster providers allow only raster mode while this tool is on; all others use
            // normal mode.
            if (mapsendContext.MapEngine.RasterDataProviderUseOnlyRasterModeForRMP())
            {
                mapsendContext.MapEngine.ActiveMapMode	= MapMode.Raster;   
            }
            else
            {
                mapsendContext.MapEngine.ActiveMapMode	= MapMode.Normal;   
            }
            
            // set mapbrowser in mainview to disable
            MainFrame2007.Instance.MainWindowControl.mapBrowser.Enabled = false;
            
			// The frame belongs to the map view; the mouse handlers and TurnedOff use it without a
			// null check, so they depend on TurnedOn having run.
			rmpFrame							= mainMapView.MapView.rmpFrame;
            
            // Half a second of hovering over a button before its tooltip appears.
            tooltipTimer.Interval = 500;
            tooltipTimer.Tick += new EventHandler(OnTooltipTimerTick);

            base.TurnedOn();
        }

        public void SetWorldRectFromCurrentPosition()
        {
            if (rmpFrame == null) return;

            // Starts the frame from the largest visible map area after Inflate(0.6), then redraws
            // so the frame appears.
            MWorldRect wrld = mainMapView.MapView.VisibleRect.GetMaxVisibleArea();
            wrld.Inflate(0.6);

            rmpFrame.WorldRect = wrld;

            mainMapView.MapView.DrawMap(true);
        }

        public void SetWorldRectFromUserObject(UserObjectDesc userObject)
        {
            if (rmpFrame == null) return;

            // Routes and tracks navigate to their cached bounds inflated by 1.67; other types go
            // to the object itself. Either way the frame is then taken from the new view, and 1.67
            // times the 0.6 applied there is about 1.0.
            if (userObject.type == UserDataType.Route)
            {
                UDSCachedData udsData = mapsendContext.GetUDSCachedData(userObject);
                RouteCachedData rd = udsData as RouteCachedData;
                if (rd != null)
                {
                    MWorldRect worldRect = rd.WorldRect;
                    worldRect.Inflate(1.67);
                    mainMapView.GoTo(worldRect);
                }
            }
            else if( userObject.type == UserDataType.Track )
            {
                UDSCachedData udsData = mapsendContext.GetUDSCachedData(userObject);
                TrackCachedData rd = udsData as TrackCachedData;
                if( rd != null )
                {
                    MWorldRect worldRect = rd.WorldRect;
                    worldRect.Inflate(1.67);
                    mainMapView.GoTo(worldRect);
                }
            }
            else
            {
				mainMapView.GoTo(userObject, false);
			}

            SetWorldRectFromCurrentPosition();
        }

        private void OnTooltipTimerTick(object sender, EventArgs e)
        {
            // Stopped first so each hover shows at most one tooltip.
            tooltipTimer.Stop();

            // Tests the stored position rather than the live cursor, so a pointer that has left
            // both buttons hides any tooltip instead.
            if (rmpFrame.CursorOnRmpCreateButton(prevPos))
            {
                // Places the tooltip 10 pixels right of and 21 pixels below the hover point.
                Point loc = new Point(prevPos.X + 10, prevPos.Y + 21);
                toolTip.Show(Resources.stringRMPCreate, mainMapView, loc);
                toolTipCreateShow = true;
            }
            else if (rmpFrame.CursorOnRmpCancelButton(prevPos))
            {
                Point loc = new Point(prevPos.X + 10, prevPos.Y + 21);
                toolTip.Show(Resources.stringRibbonClose, mainMapView, loc);
                toolTipCancelShow = true;
            }
            else
            {
                toolTip.Hide(mainMapView);
                toolTipCreateShow = false;
                toolTipCancelShow = false;
            }
        }

        public override void TurnedOff()
        {
            // Clears the frame and restores the saved map mode, then hides a visible tooltip and
            // enables the map browser again.
            rmpFrame.Clear();
            mapsendContext.MapEngine.ActiveMapMode = oldMapMode;

            if (toolTipCreateShow || toolTipCancelShow)
                toolTip.Hide(mainMapView);

            // set mapbrowser in mainview to enable
            MainFrame2007.Instance.MainWindowControl.mapBrowser.Enabled = true;
            mainMapView.MapView.DrawMap(true);
        }
 
        #endregion
        
        #region OnMouse... Methods

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Button hover handling comes first and returns early, so drag modes are not applied
            // while the pointer is over either button.
            base.OnMouseMove(sender, e);

            if (rmpFrame.CursorOnRmpCreateButton(e.Location))
            {
                // Moving straight from the cancel button to the create button drops the cancel
                // tooltip before arming the create one.
                if (toolTipCancelShow)
                {
                    toolTipCancelShow = false;
                    tooltipTimer.Stop();
                    toolTip.Hide(mainMapView);
                }

                // Arms the timer only while this tooltip is not already shown, restarting the
                // delay from the current position.
                if (!toolTipCreateShow)
                {
                    prevPos = e.Location;
                    tooltipTimer.Start();
                }
                // Redraws only when the button's highlight actually changes.
                if (!rmpFrame.ActiveRmpCreateButton)
                {
                    rmpFrame.ActiveRmpCreateButton = true;
                    mainMapView.MapView.DrawMap(true);
                }
                return;
            }
            if (rmpFrame.ActiveRmpCreateButton)
            {
                rmpFrame.ActiveRmpCreateButton = false;
                mainMapView.MapView.DrawMap(true);
            }

            if (rmpFrame.CursorOnRmpCancelButton(e.Location))
            {
                if (toolTipCreateShow)
                {
                    toolTipCreateShow = false;
                    tooltipTimer.Stop();
                    toolTip.Hide(mainMapView);
                }

                if (!toolTipCancelShow)
                {
                    prevPos = e.Location;
                    tooltipTimer.Start();
                }
                if (!rmpFrame.ActiveRmpCancelButton)
                {
                    rmpFrame.ActiveRmpCancelButton = true;
                    mainMapView.MapView.DrawMap(true);
                }
                return;                
            }
            if (rmpFrame.ActiveRmpCancelButton)
            {
                rmpFrame.ActiveRmpCancelButton = false;
                mainMapView.MapView.DrawMap(true);
            }

            // Off both buttons, any tooltip and pending timer are cancelled.
            toolTipCreateShow = false;
            toolTipCancelShow = false;
            tooltipTimer.Stop();
            toolTip.Hide(mainMapView);

			Rectangle rect = rmpFrame.ScrRect;
            if (mode == ListenerMode.MoveFrame)
            {
                Point pos = e.Location;
                // Moves the rectangle by the pointer's offset since the last step; from (100,100)
                // to (110,95) it shifts by 10 right and 5 up, and prevPos advances so each step
                // adds only its own delta.
                int x = pos.X - prevPos.X;
                int y = pos.Y - prevPos.Y;
				rmpFrame.ScrRect = new Rectangle(rect.X + x, rect.Y + y, rect.Width, rect.Height);
                prevPos = pos;
				mainMapView.MapView.DrawMap(true);
            }
            else if (mode == ListenerMode.MoveMap)
            {
                // A press that did not resolve to a valid map coordinate disables scrolling for
                // this drag.
                if (!prevPoint.IsValid()) return;
                MPoint newPoint = mainMapView.MapView.inspectionTool.GetCoordinates(e.Location).pos;
                if (newPoint.IsValid())
                {
                    // Scrolls by the difference between the grabbed point and the point now under
                    // the cursor, so the grabbed spot follows the pointer; the coordinate is read
                    // again after scrolling to serve as the next step's reference.
                    mainMapView.MapView.coordinateSystem.LatLonScroll(
                        prevPoint.x-newPoint.x,
                        prevPoint.y-newPoint.y);
                    newPoint = mainMapView.MapView.inspectionTool.GetCoordinates(e.Location).pos;
                    if (newPoint.IsValid()) prevPoint = newPoint;
                }
                mainMapView.MapView.DrawMap(true);
            }
            else if (mode == ListenerMode.ReSizeLeftTop || mode == ListenerMode.ReSizeRightTop || mode == ListenerMode.ReSizeRightBottom || mode == ListenerMode.ReSizeLeftBottom || mode == ListenerMode.ReSizeLeft || mode == ListenerMode.ReSizeRight || mode == ListenerMode.ReSizeTop || mode == ListenerMode.ReSizeBottom)
            {
                // right and bottom hold width and height, not edge positions. With Left 50 and
                // Right 150, ReSizeLeft at x 70 gives left 70 and width 80; ReSizeRight at x 200
                // gives left 50 and width 150.
                int left = rect.Left;
				int right = rect.Width;
	            // The horizontal part changes only for modes that involve the left or right side;
	            // top and bottom drags keep the current left and width.
	            if (mode != ListenerMode.ReSizeTop && mode != ListenerMode.ReSizeBottom)
	            {
	                left = e.Location.X;
					right = rect.Right - left;
	                if (mode == ListenerMode.ReSizeRight || mode == ListenerMode.ReSizeRightBottom || mode == ListenerMode.ReSizeRightTop)
	                {
	                    left  = rect.Left;
		                right = e.Location.X - left;
	                }
	            }
	            int top    = rect.Top;
				int bottom = rect.Height;
	            // Vertical counterpart: pure left or right drags keep the current top and height.
	            if (mode != ListenerMode.ReSizeLeft && mode != ListenerMode.ReSizeRight)
	            {
	                top		= e.Location.Y;
					bottom	= rect.Bottom - top;
	                if (mode == ListenerMode.ReSizeBottom || mode == ListenerMode.ReSizeLeftBottom || mode == ListenerMode.ReSizeRightBottom)
	                {
	                    top		= rect.Top;
						bottom	= e.Location.Y - top;
	                }
	            }

            	// Once the pointer reaches or passes the opposite edge, the mode switches to its
            	// mirrored variant so later moves drag the other side; the same holds for the
            	// three checks that follow.
            	if (mode == ListenerMode.ReSizeLeft || mode == ListenerMode.ReSizeLeftBottom || mode == ListenerMode.ReSizeLeftTop)
            	{
	                if (e.Location.X >= rect.Right)
	                {
	                    left  = rect.Left;
		                right = e.Location.X - left;
	                    if (mode == ListenerMode.ReSizeLeft)
	                        mode = ListenerMode.ReSizeRight;     
	                    if (mode == ListenerMode.ReSizeLeftBottom)
	                        mode = ListenerMode.ReSizeRightBottom;
	                    if (mode == ListenerMode.ReSizeLeftTop)
	                        mode = ListenerMode.ReSizeRightTop;
	                }
	            }
				// Right edge dragged onto or past the left edge: the pointer becomes the new left
				// edge and the width runs to the old right edge.
				if (mode == ListenerMode.ReSizeRight || mode == ListenerMode.ReSizeRightBottom || mode == ListenerMode.ReSizeRightTop)
	            {
	                if (e.Location.X <= rect.Left)
	                {
	                	left  = e.Location.X;
						right = rect.Right - left;
	                    if (mode == ListenerMode.ReSizeRight)
	                        mode = ListenerMode.ReSizeLeft;
	                    if (mode == ListenerMode.ReSizeRightBottom)
	                        mode = ListenerMode.ReSizeLeftBottom;
	                    if (mode == ListenerMode.ReSizeRightTop)
	                        mode = ListenerMode.ReSizeLeftTop;
	                }
	            }
				// Top edge dragged onto or past the bottom edge switches to the matching bottom
				// mode.
				if (mode == ListenerMode.ReSizeTop || mode == ListenerMode.ReSizeLeftTop || mode == ListenerMode.ReSizeRightTop)
	            {
	                if (e.Location.Y >= rect.Bottom)
	                {
	                	top		= rect.Top;
						bottom	= e.Location.Y - top;
	                    if (mode == ListenerMode.ReSizeTop)
	                        mode = ListenerMode.ReSizeBottom;
	                    if (mode == ListenerMode.ReSizeLeftTop)
	                        mode = ListenerMode.ReSizeLeftBottom;
	                    if (mode == ListenerMode.ReSizeRightTop)
	                        mode = ListenerMode.ReSizeRightBottom;
	                }
	            }
				// Bottom edge dragged onto or past the top edge: the pointer becomes the new top
				// and the height runs to the old bottom.
				if (mode == ListenerMode.ReSizeBottom || mode == ListenerMode.ReSizeLeftBottom || mode == ListenerMode.ReSizeRightBottom)
	            {
                    if (e.Location.Y <= rect.Top)
	                {
	                	top		= e.Location.Y;
	                    bottom	= rect.Bottom - top;
	                    if (mode == ListenerMode.ReSizeBottom)
	                        mode = ListenerMode.ReSizeTop;
	                    if (mode == ListenerMode.ReSizeLeftBottom)
	                        mode = ListenerMode.ReSizeLeftTop;
	                    if (mode == ListenerMode.ReSizeRightBottom)
	                        mode = ListenerMode.ReSizeRightTop;
	                }
	            }
				rmpFrame.ScrRect = new Rectangle(left, top, right, bottom);
                mainMapView.MapView.DrawMap(true);
            }
        }

        /// <summary>
        /// Returns the frame only when the position lies on it, otherwise null.
        /// </summary>
        public RmpFrame GetRmpInfo(Point position)
        {
            if (rmpFrame.CursorOnFrame(position))
            {
                return rmpFrame;
            }
            return null;
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            // The right button opens the context menu only when the frame spans a nonzero width
            // and height in world coordinates, and never changes the mode.
            if (e.Button == MouseButtons.Right)
            {
                if (rmpFrame.WorldRect.x0 != rmpFrame.WorldRect.x1 &&
                    rmpFrame.WorldRect.y0 != rmpFrame.WorldRect.y1)
                {
                    // Context menu for RMP frame
                    mainMapView.ShowRmpContextMenu(rmpFrame, e.Location);
                }
                return;
            }

            // Hit tests run in this order, so a point matching several areas takes the first:
            // buttons, then corners, then edges, then the frame interior, and anything else starts
            // map dragging.
            if (e.Button == MouseButtons.Left && mode == ListenerMode.Normal && rmpFrame.IsActive)
            {
                if (rmpFrame.CursorOnRmpCancelButton(e.Location))
                {
                    // A pressed button becomes the mode; its action runs only on release.
                    if (mode != ListenerMode.ActiveRmpCancelButton)
                    {
                        mode = ListenerMode.ActiveRmpCancelButton;
                        mainMapView.MapView.DrawMap(true);
                    }
                    return;
                }
                if (rmpFrame.CursorOnRmpCreateButton(e.Location))
                {
                    if (mode != ListenerMode.ActiveRmpCreateButton)
                    {
                        mode = ListenerMode.ActiveRmpCreateButton;
                        mainMapView.MapView.DrawMap(true);
                    }
                    return;
                }
                if (rmpFrame.CursorOnLeftTopAngle(e.Location))
                {
                    mode = ListenerMode.ReSizeLeftTop;
                    return;
                }
                if (rmpFrame.CursorOnRightTopAngle(e.Location))
                {
                    mode = ListenerMode.ReSizeRightTop;
                    return;
                }
                if (rmpFrame.CursorOnRightBottomAngle(e.Location))
                {
                    mode = ListenerMode.ReSizeRightBottom;
                    return;
                }
                if (rmpFrame.CursorOnLeftBottomAngle(e.Location))
                {
                    mode = ListenerMode.ReSizeLeftBottom;
                    return;
                }
                if (rmpFrame.CursorOnLeftVerticalLine(e.Location))
                {
                    mode = ListenerMode.ReSizeLeft;
                    return;
                }
                if (rmpFrame.CursorOnRightVerticalLine(e.Location))
                {
                    mode = ListenerMode.ReSizeRight;
                    return;
                }
                if (rmpFrame.CursorOnTopHorizontalLine(e.Location))
                {
                    mode = ListenerMode.ReSizeTop;
                    return;
                }
                if (rmpFrame.CursorOnBottomHorizontalLine(e.Location))
                {
                    mode = ListenerMode.ReSizeBottom;
                    return;
                }
                if (rmpFrame.CursorOnFrame(e.Location))
                {
					prevPos = e.Location;
                    mode = ListenerMode.MoveFrame;
                    return;
                }
                // The start point may be invalid off the map; OnMouseMove then skips scrolling.
                prevPoint = mainMapView.MapView.inspectionTool.GetCoordinates(e.Location).pos;
                mode = ListenerMode.MoveMap;
           }
        }

        /// <summary>
        /// Does nothing for a frame of zero width or height in world coordinates.
        /// </summary>
        public void RmpCreate()
        {
            if (rmpFrame.WorldRect.x0 == rmpFrame.WorldRect.x1 ||
                rmpFrame.WorldRect.y0 == rmpFrame.WorldRect.y1)
            {
                return;
            }

            // With 10 or more downloads already counted, the user is told and nothing is queued.
            if (mapsendContext.DownloadManager.DownloadsCount() >= 10)
            {
                MessageBoxEx.Show(Resources.stringRMPLimit10Maps, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
            RmpSettingsForm settingsForm = new RmpSettingsForm(mainMapView, mapsendContext, rmpFrame, providerUserData);
            if (settingsForm.ShowDialog() == DialogResult.OK)
            {
                string mapFullPath = string.Concat(UserProfile.CurrentProfile.MapsFolder, settingsForm.MapName, ".rmp");
                 
                // Queues the download with the chosen name, the active device's serial number, the
                // frame's world rectangle and the chosen level range.
                mapsendContext.DownloadManager.DownloadMap(settingsForm.MapName, 
                    providerUserData.ActiveDevice.SerialNumber, rmpFrame.WorldRect, 
                    settingsForm.MinLevel, settingsForm.MaxLevel, providerUserData);
                
                // After queuing, clears the frame and hands input back to a navigation listener,
                // then refreshes the instrument states.
                rmpFrame.Clear();
                mainMapView.InputListener = new NavigationListener(mainMapView, mapsendContext);
                MainFrame2007.Instance.SetInstrumentStates();
            }
        }

        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Only the left button ends drags or triggers buttons.
            if (e.Button != MouseButtons.Left) return;
            
            if (mode == ListenerMode.ActiveRmpCancelButton)
            {
                rmpFrame.ActiveRmpCancelButton = false;
                // The button acts only if the pointer is released over the same button it was
                // pressed on; releasing elsewhere just clears the highlight.
                if (rmpFrame.CursorOnRmpCancelButton(e.Location))
                {
                    rmpFrame.Clear();

                    MainMapView mmView = sender as MainMapView;
                    // The listener is replaced only when the event comes from a MainMapView.
                    if (mmView != null) mmView.InputListener = new NavigationListener(mainMapView, mapsendContext);
                    MainFrame2007.Instance.SetInstrumentStates();
                }
            }
            if (mode == ListenerMode.ActiveRmpCreateButton)
            {
                rmpFrame.ActiveRmpCreateButton = false;
                if (rmpFrame.CursorOnRmpCreateButton(e.Location))
                {
                    RmpCreate();
                }
            }
            
            // Every left release ends any drag or pending button press.
            mode = ListenerMode.Normal;
            mainMapView.MapView.DrawMap(true);
        }
        #endregion

        public override Cursor MouseCursor
        {
            get
            {
                // An active resize drag sets the cursor from its mode, with diagonal, horizontal
                // or vertical arrows.
                if (mode == ListenerMode.ReSizeLeftTop || mode == ListenerMode.ReSizeRightBottom)
                {
                    return Cursors.SizeNWSE;
                }
                else if (mode == ListenerMode.ReSizeLeftBottom || mode == ListenerMode.ReSizeRightTop)
                {
                    return Cursors.SizeNESW;
                }
                else if (mode == ListenerMode.ReSizeLeft || mode == ListenerMode.ReSizeRight)
                {
                    return Cursors.SizeWE;
                }
                else if (mode == ListenerMode.ReSizeBottom || mode == ListenerMode.ReSizeTop)
                {
                    return Cursors.SizeNS;
                }
                // While idle on an active frame, the live cursor position, converted to view
                // coordinates, previews the resize cursor for the corner or edge under it.
                if (mode == ListenerMode.Normal && rmpFrame.IsActive)
                {
                    Point pos = mainMapView.PointToClient(Cursor.Position);
                    if (rmpFrame.CursorOnLeftTopAngle(pos) ||
                        rmpFrame.CursorOnRightBottomAngle(pos))
                    {
                        return Cursors.SizeNWSE;
                    }
                    else if (rmpFrame.CursorOnLeftBottomAngle(pos) ||
                        rmpFrame.CursorOnRightTopAngle(pos))
                    {
                        return Cursors.SizeNESW;
                    }
                    else if (rmpFrame.CursorOnLeftVerticalLine(pos) ||
                        rmpFrame.CursorOnRightVerticalLine(pos))
                    {
                        return Cursors.SizeWE;
                    }
                    else if (rmpFrame.CursorOnTopHorizontalLine(pos) ||
                        rmpFrame.CursorOnBottomHorizontalLine(pos))
                    {
                        return Cursors.SizeNS;
                    }
                }
                if (mode == ListenerMode.MoveFrame)
                {
                    return Cursors.SizeAll;
                }
                if (mode == ListenerMode.MoveMap)
                {
                    return Utils.CustomCursors.Paw;
                }
                return Cursors.Default;
            }
        }
    }	// class RMPListener
}
