/*
 * Draws a map navigation pad as an overlay on the map view and turns presses on its parts into
 * repeated map moves. The constructor builds thirteen elements whose list index equals their ID.
 * Mouse-down marks the topmost opaque element under the cursor as pressed, and mouse-move updates
 * the ball or zoom-slider offset while the button is held. A 50 ms timer applies one step of the
 * active element's rotate, scroll or zoom action on each tick. Mouse-up resets every element and
 * opens a dialog if a snapshot button was both pressed and released on, and a 200 ms timer hides
 * the pad and shows the linked retracted control after about a second without the cursor on it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using MapSend.Properties;

namespace MapSend
{
  public class LargeTiltRotateControl:TransparentControl
  {
    /// <summary>
    /// Retracted counterpart shown when this pad auto-hides; it must be assigned through
    /// OtherControl before the hide timer fires, since TimerTick uses it without a null test.
    /// </summary>
    RetractedTiltRotateControl2 otherControl;

    /// <summary>
    /// Fires every 200 ms to count ticks spent with the cursor off the pad and to hide it.
    /// </summary>
    Timer timer;
    /// <summary>
    /// Fires every 50 ms and applies one step of the active element's action, so holding a button
    /// repeats the move.
    /// </summary>
    Timer timer2;
    /// <summary>
    /// Set by a left press inside the pad and cleared on left release; it pauses auto-hide and lets
    /// mouse-move keep tracking after the cursor leaves the pad.
    /// </summary>
    bool isMouseDown = false;

    /// <summary>
    /// Elements in drawing order; later code reaches the ball, zoom bar and snapshot buttons by the
    /// fixed indices 1, 10, 11 and 12.
    /// </summary>
    List<TiltRotateElement> elementList;

    /// <summary>
    /// Distance in pixels of the cursor from the ball image centre, capped at radius; with
    /// controllerBallAngle it gives the knob offset in polar form.
    /// </summary>
    double vectorFromCenterLength = 0;
    /// <summary>
    /// Radians from Atan2 with screen Y pointing down, so positive angles turn clockwise on screen.
    /// </summary>
    double controllerBallAngle = 0;
    /// <summary>
    /// Radius in pixels that the ball may travel from the centre.
    /// </summary>
    const int radius = 22;
    Point ballPosition;
    int zoomNumber = 0;
    /// <summary>
    /// Signed offset of the zoom press from the slider's rest row, positive below it; it drives
    /// both the zoom rate and the drawn locator position, and is reset to 0 on release.
    /// </summary>
    int pixelFromCenterInZoom = 0;

    /// <summary>
    /// Consecutive hide-timer ticks with the cursor off the pad.
    /// </summary>
    int timerCounter = 0;

    MapSendContext mapsendContext = null;

    /// <summary>
    /// Map centre captured at the moment of the press, used as the pivot for every rotation while
    /// the button is held.
    /// </summary>
    MapEngine.MPoint3D visiblePoint;
    /// <summary>
    /// Set when a press lands on element 11 and cleared on release; mouse-up opens the dialog only
    /// while this is set, so a press must start and end on the button.
    /// </summary>
    bool snapshotIsClicked = false;
    bool showSnapshotsIsClicked = false;

    ToolTip tooltip;
    /// <summary>
    /// Tracks whether the tooltip is up, so the timer shows it once per hover rather than on every
    /// tick.
    /// </summary>
    bool tooltipShow = false;
    Timer tooltipTimer;
    Bitmap offscreen;


    public LargeTiltRotateControl(MainMapView mapView, MapSendContext context):base(mapView)
    {
      backgroundImage = MapSend.Properties.Resources.controllerPad;
      mapsendContext = context;
      // Right-aligns the pad 5 px below the top edge, sized to the pad background.
      controlRect.X = mainMapView.Width - backgroundImage.Width;
      controlRect.Y = 5;
      controlRect.Width = backgroundImage.Width;
      controlRect.Height = backgroundImage.Height;
      timer = new Timer();
      timer2 = new Timer();
      timer.Interval = 200;
      timer2.Interval = 50;
      // Number of whole 1.3x steps between MinZoom and MaxZoom, truncated; a ratio of 100 gives a
      // log base 1.3 of about 17.55, so 17.
      zoomNumber = (int)Math.Log(mainMapView.MapView.coordinateSystem.MaxZoom/mainMapView.MapView.coordinateSystem.MinZoom, 1.3);
      timer.Tick+=new EventHandler(TimerTick);
      timer2.Tick+=new EventHandler(Timer2Tick);
      // Press and release are hooked here; mouse-move and resize are hooked by the base
      // constructor.
      mainMapView.MouseDown+=new MouseEventHandler(OnMouseDown);
      mainMapView.MouseUp+=new MouseEventHandler(OnMouseUp);

      

      // IDs double as action codes in Timer2Tick, so adding or reordering elements shifts the
      // fixed indices used throughout the class.
      elementList = new List<TiltRotateElement>();
      
      // The pad uses one image for both states and, being index 0, is skipped by the press hit
      // test.
      TiltRotateElement pad = new TiltRotateElement(MapSend.Properties.Resources.controllerPad, MapSend.Properties.Resources.controllerPad);
      pad.Position = new Point(0, 0);
      pad.ID = 0;
      elementList.Add(pad);

      TiltRotateElement ball = new TiltRotateElement(MapSend.Properties.Resources.controllerBall, MapSend.Properties.Resources.controllerBall_Active);
      ball.Position = new Point(25, 25);
      ball.ActivePosition = new Point(25, 25);
      ball.ID = 1;
      elementList.Add(ball);

      TiltRotateElement northAlign = new TiltRotateElement(MapSend.Properties.Resources.controllerAlignNorth, MapSend.Properties.Resources.controllerAlignNorth_Hlt);
      northAlign.Position = new Point(49, 31);
      northAlign.ActivePosition = new Point(44, 24);
      northAlign.ID = 2;
      elementList.Add(northAlign);

      TiltRotateElement followUser = new TiltRotateElement(MapSend.Properties.Resources.controllerHandScrol, MapSend.Properties.Resources.controllerHandScroll_Hlt);
      followUser.Position = new Point(49, 92);
      followUser.ActivePosition = new Point(44, 86);
      followUser.ID = 3;
      elementList.Add(followUser);

      TiltRotateElement leftArrow = new TiltRotateElement(MapSend.Properties.Resources.controllerLeftArrow, MapSend.Properties.Resources.controllerLeftArrow_Hlt);
      leftArrow.Position = new Point(12, 45);
      leftArrow.ActivePosition = new Point(1, 38);
      leftArrow.ID = 4;
      elementList.Add(leftArrow);

      TiltRotateElement rightArrow = new TiltRotateElement(MapSend.Properties.Resources.controllerRightArrow, MapSend.Properties.Resources.controllerRightArrow_Hlt);
      rightArrow.Position = new Point(107, 45);
      rightArrow.ActivePosition = new Point(106, 38);
      rightArrow.ID = 5;
      elementList.Add(rightArrow);

      TiltRotateElement upArrow = new TiltRotateElement(MapSend.Properties.Resources.controllerUpArrow, MapSend.Properties.Resources.controllerUpArrow_Hlt);
      upArrow.Position = new Point(45, 12);
      upArrow.ActivePosition = new Point(38, 3);
      upArrow.ID = 6;
      elementList.Add(upArrow);

      TiltRotateElement downArrow = new TiltRotateElement(MapSend.Properties.Resources.controllerDownArrow, MapSend.Properties.Resources.controllerDownArrow_Hlt);
      downArrow.Position = new Point(44, 107);
      downArrow.ActivePosition = new Point(38, 104);
      downArrow.ID = 7;
      elementList.Add(downArrow);

      TiltRotateElement leftRotator = new TiltRotateElement(MapSend.Properties.Resources.controllerRotateL, MapSend.Properties.Resources.controllerRotateL_Hlt);
      leftRotator.Position = new Point(32, 45);
      leftRotator.ActivePosition = new Point(29, 45);
      leftRotator.ID = 8;
      elementList.Add(leftRotator);

      TiltRotateElement rightRotator = new TiltRotateElement(MapSend.Properties.Resources.controllerRotateR, MapSend.Properties.Resources.controllerRotateR_Hlt);
      rightRotator.Position = new Point(89, 45);
      rightRotator.ActivePosition = new Point(83, 45);
      rightRotator.ID = 9;
      elementList.Add(rightRotator);

      TiltRotateElement zoomBar = new TiltRotateElement(MapSend.Properties.Resources.controllerZoomBar, MapSend.Properties.Resources.controllerZoomBar);
      zoomBar.Position = new Point(149, 17);
      zoomBar.ActivePosition = new Point(149, 17);
      zoomBar.ID = 10;
      elementList.Add(zoomBar);

      TiltRotateElement snapshot = new TiltRotateElement(MapSend.Properties.Resources.controllerSnapshot, MapSend.Properties.Resources.controllerSnapshot);
      // Tooltip text reuses menu strings with the "..." removed; only elements 11 and 12 get text,
      // and the tooltip code scans only the last two entries.
      snapshot.TooltipText = MapSend.Properties.Resources.stringMainFrameRegionMenuSaveCurView.Replace("...", "");
      snapshot.Position = new Point(188, 30);
      snapshot.ActivePosition = new Point(188, 30);
      snapshot.ID = 11;
      elementList.Add(snapshot);

      TiltRotateElement showSnapshots = new TiltRotateElement(MapSend.Properties.Resources.controllerShowSnapshots, MapSend.Properties.Resources.controllerShowSnapshots);
      showSnapshots.TooltipText = MapSend.Properties.Resources.stringMainFrameRegionMenuRegions.Replace("...", "");
      showSnapshots.Position = new Point(188, 76);
      showSnapshots.ActivePosition = new Point(188, 76);
      showSnapshots.ID = 12;
      elementList.Add(showSnapshots);


      // Both timers run for the life of the control and check visibility on each tick.
      timer2.Start();

      timer.Start();

      tooltip = new ToolTip();
      tooltip.Active = true;
      tooltip.ShowAlways = true;
      tooltipShow = false;      
      tooltip.Hide(mainMapView);
      tooltip.BackColor = System.Drawing.Color.FromArgb(255, 247, 247, 247);

      // Polls every 200 ms; OnMouseMove restarts it on hover, so a tooltip appears about 200 ms
      // after the last move over a button.
      tooltipTimer = new Timer();
      tooltipTimer.Interval = 200;
      tooltipTimer.Tick += new EventHandler(tooltipTimerTick);
      tooltipTimer.Start();
    }

    /// <summary>
    /// Hides the tooltip when the cursor is off the pad; otherwise looks for a snapshot button with
    /// tooltip text whose image is opaque under the cursor, shows its text 10 px right and 21 px
    /// below the cursor, and hides the tooltip if none matches.
    /// </summary>
    void tooltipTimerTick(object sender, EventArgs e)
    {
      if (!IsMouseOverControl())
      {
        tooltip.Hide(mainMapView);
        tooltipShow = false;
        return;
      }
      

      // Counts down from the last index to Count - 2, so only the two snapshot buttons are tested.
      for(int i = elementList.Count - 1; i > elementList.Count - 3; i--)
      {
        if(elementList[i].TooltipText != null)
        {
          Point mousePos = mainMapView.PointToClient(System.Windows.Forms.Cursor.Position);
          Point relMousePos = new Point(mousePos.X - elementList[i].Position.X - controlRect.X, mousePos.Y - elementList[i].Position.Y- controlRect.Y);
          if (relMousePos.X < elementList[i].Image.Width && relMousePos.X > 0 && relMousePos.Y < elementList[i].Image.Height && relMousePos.Y > 0)
          {
            Point toolPoint = mainMapView.PointToClient(System.Windows.Forms.Cursor.Position);
            toolPoint.Y += 21;
            toolPoint.X += 10;

            // Transparent pixels inside the image's bounding box do not count as a hit.
            if (elementList[i].Image.GetPixel(relMousePos.X, relMousePos.Y).A != 0)
            {
              if (!tooltipShow)
              {
                tooltip.Show(elementList[i].TooltipText, mainMapView, toolPoint.X, toolPoint.Y);
                tooltipShow = true;
              }
              return;
            }
          }
        }
      }

      tooltip.Hide(mainMapView);
      tooltipShow = false;
    }
    #region OtherControl
    public RetractedTiltRotateControl2 OtherControl
    {
      set { otherControl = value; }
    }

    /// <summary>
    /// Returns true when any element reports Active; the pad's ID 0 also counts because the test is
    /// index &lt; 0.
    /// </summary>
    public bool CheckIfElementActive()
    {
      int index = -1;
      foreach(TiltRotateElement element in elementList)
      {
        if (element.Active)
          index = element.ID;
      }
      if (index < 0)
        return false;
      return true;
    }
    #endregion

    #region Form events
    /// <summary>
    /// On left release, opens the matching dialog if the release is on an opaque pixel of a
    /// snapshot button that was also pressed; then returns every element to its primary image,
    /// clears the press flags and redraws. The dialog is modal, so the reset runs after it closes.
    /// </summary>
    void OnMouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left)
        return;
      if (!isVisible)
        return;
      // Zeroing the offset makes the zoom ratio 1, so a timer tick arriving before the reset does
      // not zoom.
      pixelFromCenterInZoom = 0;
      isMouseDown = false;
      for (int i = elementList.Count - 1; i > elementList.Count - 3; i--) //Only the last two elements can be clicked
      {
        Point mousePos = new Point(e.X - elementList[i].Position.X - controlRect.X, e.Y - elementList[i].Position.Y - controlRect.Y);
        if (mousePos.X < elementList[i].Image.Width && mousePos.X > 0 && mousePos.Y < elementList[i].Image.Height && mousePos.Y > 0)
        {
          Color actualColor = elementList[i].Image.GetPixel(mousePos.X, mousePos.Y);
          if (actualColor.A != 0)
          {            
            // Indices 12 and 11 are fixed and match the last two entries only while the list holds
            // thirteen elements.
            if (i == 12)
            {
              if (showSnapshotsIsClicked)
              {
                showSnapshotsClicked();
                break;
              }
            }
            else
              if (elementList[i].Image.GetPixel(mousePos.X, mousePos.Y).A != 0)
            {
              if (i == 11)
                if (snapshotIsClicked)
                {
                  snapshotClicked();
                  break;
                }
            }
          }
        }
      }
      // Returns every element to its primary image, which ends any repeated action in Timer2Tick.
      for (int i = elementList.Count - 1; i >= 0; i--)
        elementList[i].SetPrimaryImageAsActive();

      snapshotIsClicked = false;
      showSnapshotsIsClicked = false;
      mainMapView.MapView.DrawMap(true);
    }

    /// <summary>
    /// Takes the ID of the last Active element, or 0 when none is, and applies one step of its
    /// action; 0 and unknown IDs do nothing. At 50 ms per tick, each step repeats about 20 times a
    /// second while held.
    /// </summary>
    void Timer2Tick(object sender, EventArgs e)
    {
      if (!Visible) return;
      int index = 0;
      foreach (TiltRotateElement element in elementList)
      {
        if (element.Active) index = element.ID;
      }
      switch (index)
      {
        case 1:
            RotateDueToControllerBallMovement(visiblePoint);
          break;
        case 2:
          // North align passes 360 - theta as the heading step, e.g. theta 30 gives 330, pivoting
          // on the press-time centre.
          mainMapView.MapView.coordinateSystem.RotateAbout(360 - mainMapView.MapView.coordinateSystem.cameraParams.theta, 0, visiblePoint);
          break;
        case 3:
          // Same heading step as north align, plus -phi as the tilt step, e.g. phi 40 gives -40.
          mainMapView.MapView.coordinateSystem.RotateAbout(360 - mainMapView.MapView.coordinateSystem.cameraParams.theta, -mainMapView.MapView.coordinateSystem.cameraParams.phi, visiblePoint);
          break;
        case 4:
          // Arrows scroll one unit per tick along X or Y.
          mainMapView.MapView.coordinateSystem.Scroll(-1, 0);
          break;
        case 5:
          mainMapView.MapView.coordinateSystem.Scroll(1, 0);
          break;
        case 6:
          mainMapView.MapView.coordinateSystem.Scroll(0, -1);
          break;
        case 7:
          mainMapView.MapView.coordinateSystem.Scroll(0, 1);
          break;
        case 8:
          // Rotators turn 3 per tick about the press-time centre: left passes +3, right -3.
          mainMapView.MapView.coordinateSystem.RotateAbout(3, 0, visiblePoint);
          break;
        case 9:
          mainMapView.MapView.coordinateSystem.RotateAbout(-3, 0, visiblePoint);
          break;
        case 10:
          // Zoom rate grows exponentially with the slider offset: 20 gives 1.003^20, about 1.062
          // per tick, -20 about 0.942, and 0 exactly 1.
          double ratio = Math.Pow(1.003, pixelFromCenterInZoom);
          mainMapView.MapView.coordinateSystem.Zoom(ratio);
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// While the button is held nothing changes; while the cursor is over the pad the count resets,
    /// otherwise it increments. On the fifth tick off the pad (about one second), the tooltip and
    /// pad are hidden, the retracted control is shown and the map redraws.
    /// </summary>
    void TimerTick(object sender, EventArgs e)
    {
      if (!Visible) return;
      if (isMouseDown) return;
      if(IsMouseOverControl())
      {
        timerCounter = 0;
        return;
      }
      timerCounter++;
      if(timerCounter>4)
      {
        tooltip.Hide(mainMapView);
        tooltipShow = false;
        Visible = false;
        otherControl.Visible = true;
        mainMapView.MapView.DrawMap(true);
        timerCounter = 0;
      }
    }

    /// <summary>
    /// Composites the pad into one bitmap and hands it to the map: elements are drawn in list order
    /// so later ones sit above earlier ones, then the knob, zoom locator and pressed-button frames
    /// go on top.
    /// </summary>
    protected override void Paint()
    {
      // The map draws the image after this handler returns, so the last one is released only now.
      if (offscreen != null)
        offscreen.Dispose();
      offscreen = new Bitmap(controlRect.Width, controlRect.Height);
      Graphics g = Graphics.FromImage(offscreen);
      foreach(TiltRotateElement element in elementList)
      {        
        g.DrawImage(element.Image, element.Position.X, element.Position.Y, element.Image.Width, element.Image.Height);
      }
      // Draws the pressed ball again so it sits above the arrows and rotators drawn after it.
      if(elementList[1].Active)
      {
        g.DrawImage(elementList[1].Image, elementList[1].Position.X, elementList[1].Position.Y, elementList[1].Image.Width, elementList[1].Image.Height);
      }

      Bitmap controlBallActive = Properties.Resources.controllerBallMover;
      double controllerThetaAngle = ((((Math.PI) * (mainMapView.MapView.coordinateSystem.cameraParams.theta - 90) / 180)));
      double controllerPhiAngle = mainMapView.MapView.coordinateSystem.cameraParams.phi / 90;

      // At rest the knob is centred on the ball image; while pressed it is shifted by the polar
      // offset, e.g. length 22 at angle 0 moves it 22 px right.
      if (!elementList[1].Active)
      {
        g.DrawImage(Resources.controllerBallMover, 
          elementList[1].Image.Width/2 + elementList[1].Position.X - Resources.controllerBallMover.Width/2f,
          elementList[1].Image.Height/2 + elementList[1].Position.Y - Resources.controllerBallMover.Height/2f,
          controlBallActive.Width,
          controlBallActive.Height);
      }
      else
      {
        g.DrawImage(Resources.controllerBallMover, 
          (float)((vectorFromCenterLength) * Math.Cos(controllerBallAngle) + elementList[1].Position.X + elementList[1].Image.Width / 2 - Resources.controllerBallMover.Width / 2),
          (float)((vectorFromCenterLength) * Math.Sin(controllerBallAngle) + elementList[1].Position.Y + elementList[1].Image.Height / 2 - Resources.controllerBallMover.Height / 2),
          controlBallActive.Width,
          controlBallActive.Height);
      }

      Bitmap controlZoomLocator = Properties.Resources.controllerZoomLocator;
      
      double p = mainMapView.MapView.coordinateSystem.Center.elevation / Math.Cos(mainMapView.MapView.coordinateSystem.cameraParams.phi * Math.PI / 180);

      if (p == 0)
      {
        p = mainMapView.MapView.coordinateSystem.Center.elevation;
      }
      // The locator stays at x 143; while pressed its top is shifted by pixelFromCenterInZoom,
      // which puts it about 12 px above the cursor row.
      if (!elementList[10].Active)
        g.DrawImage(controlZoomLocator, 143, (float)(elementList[10].Position.Y + 10 + elementList[10].Image.Height / 2d - 24), controlZoomLocator.Width, controlZoomLocator.Height);
      else
        g.DrawImage(controlZoomLocator, 143, (float)(elementList[10].Position.Y + 10 + elementList[10].Image.Height / 2d - 24 + pixelFromCenterInZoom),
                                    controlZoomLocator.Width, controlZoomLocator.Height);

      // A pressed snapshot button gets an orange frame starting 1 px up and left of its image.
      if (elementList[11].Active)
        g.DrawRectangle(Pens.Orange, new Rectangle(new Point(elementList[11].Position.X - 1, elementList[11].Position.Y - 1), elementList[11].Image.Size));

      if (elementList[12].Active)
        g.DrawRectangle(Pens.Orange, new Rectangle(new Point(elementList[12].Position.X - 1, elementList[12].Position.Y - 1), elementList[12].Image.Size));
    
      g.Dispose();
      mainMapView.MapView.DrawImage(offscreen, controlRect);
    }

    /// <summary>
    /// Ignores presses while hidden, with other buttons or outside controlRect; otherwise records
    /// the pivot and marks the topmost element whose image is opaque under the cursor. Index 0 is
    /// never tested, so a press on bare pad picks nothing, and the ball and zoom bar then take
    /// their offsets from the same press.
    /// </summary>
    void OnMouseDown(object sender, MouseEventArgs e)
    {
      if (!isVisible)
        return;
      if (e.Button != MouseButtons.Left)
        return;
      // A press exactly on Right or Bottom still passes, since the rejecting tests are strict.
      if (e.X < controlRect.Left || e.X > controlRect.Right || e.Y < controlRect.Top || e.Y > controlRect.Bottom)
        return;
      visiblePoint = mainMapView.GetCenterPoint();
      timerCounter = 0;
      isMouseDown = true;

      // Scanning from the last-drawn element down means that where images overlap the one drawn on
      // top wins.
      for (int i = elementList.Count - 1; i > 0; i--) //First element cannot be pressed
      {
        Point mousePos = new Point(e.X - elementList[i].Position.X - controlRect.X, e.Y - elementList[i].Position.Y - controlRect.Y);
        if (mousePos.X < elementList[i].Image.Width && mousePos.X > 0 && mousePos.Y < elementList[i].Image.Height && mousePos.Y > 0)
        {
          if (elementList[i].Image.GetPixel(mousePos.X, mousePos.Y).A != 0)
          {
            if (i == 11)
              snapshotIsClicked = true;
            if (i == 12)
              showSnapshotsIsClicked = true;
            elementList[i].SetAlternativeImageAsActive();
            break;
          }
        }
      }
      if (elementList[1].Active)
      {
        ballPosition = new Point(e.X - elementList[1].Position.X - controlRect.X, e.Y - elementList[1].Position.Y - controlRect.Y);
        // A press 30 px right and 40 px below the ball centre gives length 50 and angle Atan2(40,
        // 30), about 0.93 rad.
        vectorFromCenterLength = Math.Sqrt(Math.Pow((ballPosition.Y - elementList[1].Image.Height / 2), 2) + Math.Pow(((ballPosition.X - elementList[1].Image.Width / 2)), 2));
        controllerBallAngle = Math.Atan2(((ballPosition.Y - elementList[1].Image.Height / 2)), ((ballPosition.X - elementList[1].Image.Width / 2)));
        
        // Caps the ball's travel at radius px; the angle is kept, so the knob stops on the circle
        // edge.
        if (vectorFromCenterLength > radius)
          vectorFromCenterLength = radius;
      }
      if (elementList[10].Active)
      {
        Point pressedPoint = new Point(e.X - elementList[10].Position.X - controlRect.X, e.Y - elementList[10].Position.Y - controlRect.Y);
        // Presses in the top 15 px or bottom 24 px of the bar return before the redraw, leaving
        // the offset at its last value, which is 0 after a release.
        if (pressedPoint.Y < 15 || pressedPoint.Y > elementList[10].Image.Height - 24)
          return;
        // Simplifies to Y - Height/2 + 2; with a 100 px bar, a press at Y 15 gives -33 and one at
        // Y 76 gives 28.
        pixelFromCenterInZoom = pressedPoint.Y - (10 + elementList[10].Image.Height / 2 - 24) - 12;
      }
      mainMapView.MapView.DrawMap(true);
    }


    /// <summary>
    /// Keeps the pad flush with the map's right edge, which IsMouseOverControl's pixel lookup
    /// relies on.
    /// </summary>
    protected override void OnResize(object sender, EventArgs e)
    {
      controlRect.X = mainMapView.Width - backgroundImage.Width;
      mainMapView.MapView.DrawMap(true);
    }

    /// <summary>
    /// Without the left button only the snapshot-button tooltip is managed. With it held, updates
    /// the ball and zoom offsets as OnMouseDown does, and toggles a snapshot button's pressed look
    /// as the cursor leaves or re-enters it.
    /// </summary>
    protected override void OnMouseMove(object sender, MouseEventArgs e)
    {
      
      if (!isVisible)
        return;
      // While the button is held, moves are still tracked after the cursor leaves the pad, so
      // dragging the ball past its edge keeps steering.
      if (!IsMouseOverControl() && !isMouseDown)
        return;
      if (e.Button != MouseButtons.Left)
      {
        for (int i = elementList.Count - 1; i > elementList.Count - 3; i--)
        {
          if (elementList[i].TooltipText != null)
          {
            Point mousePos = new Point(e.X - elementList[i].Position.X - controlRect.X, e.Y - elementList[i].Position.Y - controlRect.Y);
            if (mousePos.X < elementList[i].Image.Width && mousePos.X > 0 && mousePos.Y < elementList[i].Image.Height && mousePos.Y > 0)
            {
              
              Point toolPoint = mainMapView.PointToClient(System.Windows.Forms.Cursor.Position);
              toolPoint.Y += 15;
              
              if (elementList[i].Image.GetPixel(mousePos.X, mousePos.Y).A != 0)
              {
                if (!tooltipShow)
                {                  
                  // Restarting the timer delays its next check by a full 200 ms from this move.
                  tooltipTimer.Stop();
                  tooltipTimer.Start();
                }
                return;
              }
            }
          }
        }

        tooltip.Hide(mainMapView);
        tooltipShow = false;
        return;
      }
      // Dragging counts as activity, so auto-hide restarts its count.
      timerCounter = 0;
      if (elementList[1].Active)
      {
        ballPosition = new Point(e.X - elementList[1].Position.X - controlRect.X, e.Y - elementList[1].Position.Y - controlRect.Y);
        vectorFromCenterLength = Math.Sqrt(Math.Pow((ballPosition.Y - elementList[1].Image.Height / 2), 2) + Math.Pow(((ballPosition.X - elementList[1].Image.Width / 2)), 2));
        controllerBallAngle = Math.Atan2(((ballPosition.Y - elementList[1].Image.Height / 2)), ((ballPosition.X - elementList[1].Image.Width / 2)));
        
        if (vectorFromCenterLength > radius)
          vectorFromCenterLength = radius;
      }
      if (elementList[10].Active)
      {
        Point pressedPoint = new Point(e.X - elementList[10].Position.X - controlRect.X, e.Y - elementList[10].Position.Y - controlRect.Y);
        // A drag outside the usable band returns early, also skipping the snapshot updates below,
        // and the last offset stays in effect.
        if (pressedPoint.Y < 15 || pressedPoint.Y > elementList[10].Image.Height - 24)
          return;
        pixelFromCenterInZoom = pressedPoint.Y - (10 + elementList[10].Image.Height / 2 - 24) - 12;
      }
      // Leaving the button drops the pressed look, and moving back restores it only if the press
      // began there. The flag stays set either way, so a release over the button still opens the
      // dialog.
      if (elementList[11].Active || snapshotIsClicked)
      {
        Point mousePos = new Point(e.X - elementList[11].Position.X - controlRect.X, e.Y - elementList[11].Position.Y - controlRect.Y);
        if (mousePos.X >= elementList[11].Image.Width || mousePos.X <= 0 || mousePos.Y >= elementList[11].Image.Height || mousePos.Y <= 0)
        {
          elementList[11].SetPrimaryImageAsActive();
          mainMapView.MapView.DrawMap(true);
        }
        else if (snapshotIsClicked)
        {
          elementList[11].SetAlternativeImageAsActive();
          mainMapView.MapView.DrawMap(true);
      }
      }
      if (elementList[12].Active || showSnapshotsIsClicked)
      {
        Point mousePos = new Point(e.X - elementList[12].Position.X - controlRect.X, e.Y - elementList[12].Position.Y - controlRect.Y);
        if (mousePos.X >= elementList[12].Image.Width || mousePos.X <= 0 || mousePos.Y >= elementList[12].Image.Height || mousePos.Y <= 0)
        {
          elementList[12].SetPrimaryImageAsActive();
          mainMapView.MapView.DrawMap(true);
        }
        else if (showSnapshotsIsClicked)
        {
          elementList[12].SetAlternativeImageAsActive();
          mainMapView.MapView.DrawMap(true);
        }
      }
    }
    #endregion
    #region private methods
    /// <summary>
    /// Heading step is floor(x/5) and tilt step -floor(y/3)/2. At full travel right, x 22 gives 4
    /// and tilt 0; at full travel down, y 22 gives 7, so -3.5. Floor rounds toward minus infinity,
    /// so x -22 gives -5.
    /// </summary>
    private void RotateDueToControllerBallMovement(MapEngine.MPoint3D visiblePoint)
    {
      double xAngle = (vectorFromCenterLength) * Math.Cos(controllerBallAngle);
      double yAngle = (vectorFromCenterLength) * Math.Sin(controllerBallAngle);
      mainMapView.MapView.coordinateSystem.RotateAbout(Math.Floor(xAngle / 5), -Math.Floor(yAngle / 3) / 2, visiblePoint);
    }

    /// <summary>
    /// Opens the save-view dialog modally with both timers stopped, so the pad neither auto-hides
    /// nor repeats a step while it is open, then resets the button and restarts the timers.
    /// </summary>
    private void snapshotClicked()
    {
      SaveCurrentViewForm saveForm = new SaveCurrentViewForm(mapsendContext.MapPlaces);
      
      timer2.Stop();
      timerCounter = 0;
      timer.Stop();      

      saveForm.ShowDialog();

      isMouseDown = false;
      elementList[11].SetPrimaryImageAsActive();
      showSnapshotsIsClicked = false;
      timer.Start();
      timer2.Start();
    }

    /// <summary>
    /// Same pattern as snapshotClicked, for the saved-locations list, which also receives the map
    /// view.
    /// </summary>
    private void showSnapshotsClicked()
    {
      ListOfLocationForm showSnapForm = new ListOfLocationForm(mainMapView, mapsendContext.MapPlaces);
      
      timer2.Stop();
      timerCounter = 0;
      timer.Stop();

      showSnapForm.ShowDialog();

      isMouseDown = false;
      elementList[12].SetPrimaryImageAsActive();
      showSnapshotsIsClicked = false;
      timer.Start();
      timer2.Start(); 
    }
    #endregion
  }
}
