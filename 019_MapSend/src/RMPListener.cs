/*
 * Lets the user draw a rectangle on the map and resize it by its edges, then hands the selected
 * area in world coordinates to RMPManager. The rectangle lives in
 * mainMapView.MapView.rmpScreenRect and is redrawn after every change. A mode field drives the
 * drag: OnMouseDown picks Create or one of the resize modes depending on which edge lies within 2
 * pixels of the press, and OnMouseMove reshapes the rectangle. When a resize crosses the opposite
 * edge, the mode flips to that edge. OnMouseUp converts the corners to map coordinates, clamps
 * them to longitude and latitude ranges and returns to Normal. While active, the listener forces a
 * raster map mode and disables the map browser, and TurnedOff restores both.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MapEngine;

namespace MapSend
{
  /// <summary>
  /// Listener for obtaining region.
  /// </summary>
  public class RMPListener : BaseInstrumentListener
  {
    enum ListenerMode { Create, Normal, ReSizeLeft, ReSizeRight, ReSizeTop, ReSizeBottom, Move };

    ListenerMode mode = ListenerMode.Normal;
    /// <summary>
    /// (-1,-1) marks that no drag is in progress; OnMouseUp resets both fields to it.
    /// </summary>
    Point prevPos = new Point(-1, -1), newPos = new Point(-1, -1);

    /// <summary>
    /// Saved before the constructor changes the map mode, so TurnedOff can restore it.
    /// </summary>
    MapMode oldMapMode;

    RMPManager rmpManager;

    /// <summary>
    /// Constructs the listener.
    /// </summary>
    public RMPListener(MainMapView view, MapSendContext context, RMPManager rmpManager)
      : base(view, context)
    {
      this.rmpManager = rmpManager;
      // Goes through the setter, so any rectangle left on the map view is cleared when the
      // listener starts.
      RMPScreenRect = Rectangle.Empty;

      oldMapMode = mapsendContext.MapEngine.ActiveMapMode;
      // The data provider decides between pure Raster and RasterVector mode for the selection.
      if (mapsendContext.MapEngine.RasterDataProviderUseOnlyRasterModeForRMP())
      {
        mapsendContext.MapEngine.ActiveMapMode = MapEngine.MapMode.Raster;
      }
      else
      {
        mapsendContext.MapEngine.ActiveMapMode = MapEngine.MapMode.RasterVector;
      }

      MainFrame2007.Instance.MainWindowControl.mapBrowser.Enabled = false;
    }

    /// <summary>
    /// Deactivation listener.
    /// </summary>
    public override void TurnedOff()
    {
      mapsendContext.MapEngine.ActiveMapMode = oldMapMode;
      MainFrame2007.Instance.MainWindowControl.mapBrowser.Enabled = true;
    }

    /// <summary>
    /// Form region.
    /// </summary>
    void GetClippingPoint(Point prevPos, Point newPos, out Point p0, out Point p1)
    {
      // Orders the two corners and clips them to the view. For example, with prevPos (300,50),
      // newPos (100,-20) and a 400x300 view, the X values swap to 100..300, minY is clipped from
      // -20 to 0 and maxY stays 50, giving p0 (100,0) and p1 (300,50).
      int minX = prevPos.X, maxX = newPos.X, minY = prevPos.Y, maxY = newPos.Y;

      if (minX > maxX)
      {
        minX = newPos.X;
        maxX = prevPos.X;
      }

      if (minY > maxY)
      {
        minY = newPos.Y;
        maxY = prevPos.Y;
      }

      if (minX < 0) minX = 0;
      if (minY < 0) minY = 0;
      if (maxX > mainMapView.Width) maxX = mainMapView.Width;
      if (maxY > mainMapView.Height) maxY = mainMapView.Height;

      p0 = new Point(minX, minY);
      p1 = new Point(maxX, maxY);
    }

    /// <summary>
    /// Write-only; reads go straight to mainMapView.MapView.rmpScreenRect.
    /// </summary>
    public Rectangle RMPScreenRect
    {
      set
      {
        mainMapView.MapView.rmpScreenRect = value;
      }
    }

    /// <summary>
    /// Check Location nearly vertical line
    /// </summary>
    private bool CursorOnVerticalLine(Point location, int x, int y0, int y1)
    {
      // Hit test with a 2-pixel tolerance on each side, with both ends inclusive. For x=100, X
      // values from 98 to 102 within y0..y1 count as on the line.
      if (location.X < x - 2 || location.X > x + 2)
        return false;
      if (location.Y < y0 || location.Y > y1)
        return false;
      return true;
    }

    /// <summary>
    /// Check Location nearly horizontal line
    /// </summary>
    private bool CursorOnHorizontalLine(Point location, int y, int x0, int x1)
    {
      if (location.Y < y - 2 || location.Y > y + 2)
        return false;
      if (location.X < x0 || location.X > x1)
        return false;
      return true;
    }

    /// <summary>
    /// handler for MouseMove
    /// </summary>
    public override void OnMouseMove(object sender, MouseEventArgs e)
    {
      base.OnMouseMove(sender, e);

      // Sets only the cursor shape. Vertical edges are tested first, so a corner shows the
      // left-right resize cursor.
      if (mode == ListenerMode.Normal && mainMapView.MapView.rmpScreenRect != Rectangle.Empty)
      {
        int x = mainMapView.MapView.rmpScreenRect.X;
        int x2 = x + mainMapView.MapView.rmpScreenRect.Width;
        int y = mainMapView.MapView.rmpScreenRect.Y;
        int y2 = y + mainMapView.MapView.rmpScreenRect.Height;

        if (CursorOnVerticalLine(e.Location, x, y, y2) || CursorOnVerticalLine(e.Location, x2, y, y2))
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeWE;
        else if (CursorOnHorizontalLine(e.Location, y, x, x2) || CursorOnHorizontalLine(e.Location, y2, x, x2))
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeNS;
        else
          System.Windows.Forms.Cursor.Current = Cursors.Default;
      }

      if (mode == ListenerMode.Create)
      {
        // Skips the redraw when the mouse has not moved since the last update.
        if (e.Location == newPos) return;

        newPos = e.Location;
        Point p0, p1;
        GetClippingPoint(prevPos, newPos, out p0, out p1);

        Rectangle rect = new Rectangle(p0, new Size(p1.X - p0.X, p1.Y - p0.Y));
        RMPScreenRect = rect;

        mainMapView.MapView.DrawMap(true);
      }

      // The blocks below are separate ifs, so when one flips the mode, the opposite block runs in
      // the same event and recomputes the rectangle consistently.
      if (mode == ListenerMode.ReSizeLeft)
      {
        Point cp = e.Location;
        if (cp.X < mainMapView.MapView.rmpScreenRect.Right)
        {
          // Width must be set before X, because Right is X plus Width. For example, with Right 300
          // and the mouse at 120, Width becomes 180 and X becomes 120.
          mainMapView.MapView.rmpScreenRect.Width = mainMapView.MapView.rmpScreenRect.Right - e.Location.X;
          mainMapView.MapView.rmpScreenRect.X = e.Location.X;
        }
        else
        {
          // The mouse has passed the right edge. With Right 300 and the mouse at 350, X becomes
          // 300 and Width becomes 50, and the drag continues as a right-edge resize.
          mainMapView.MapView.rmpScreenRect.X = mainMapView.MapView.rmpScreenRect.Right;
          mainMapView.MapView.rmpScreenRect.Width = e.Location.X - mainMapView.MapView.rmpScreenRect.X;
          mode = ListenerMode.ReSizeRight;
        }

        mainMapView.MapView.DrawMap(true);
      }

      if (mode == ListenerMode.ReSizeRight)
      {
        Point cp = e.Location;
        if (cp.X > mainMapView.MapView.rmpScreenRect.Left)
        {
          mainMapView.MapView.rmpScreenRect.Width = e.Location.X - mainMapView.MapView.rmpScreenRect.Left;
        }
        else
        {
          // Mirror case: the mouse went left of the left edge, so the old left becomes the right
          // edge and the left edge follows the mouse.
          mainMapView.MapView.rmpScreenRect.Width = mainMapView.MapView.rmpScreenRect.Left - e.Location.X;
          mainMapView.MapView.rmpScreenRect.X = e.Location.X;
          mode = ListenerMode.ReSizeLeft;
        }

        mainMapView.MapView.DrawMap(true);
      }

      if (mode == ListenerMode.ReSizeTop)
      {
        Point cp = e.Location;
        if (cp.Y < mainMapView.MapView.rmpScreenRect.Bottom)
        {
          // Same ordering rule as the left edge: Height is set before Y because Bottom depends on
          // both.
          mainMapView.MapView.rmpScreenRect.Height = mainMapView.MapView.rmpScreenRect.Bottom - e.Location.Y;
          mainMapView.MapView.rmpScreenRect.Y = e.Location.Y;
        }
        else
        {
          mainMapView.MapView.rmpScreenRect.Y = mainMapView.MapView.rmpScreenRect.Bottom;
          mainMapView.MapView.rmpScreenRect.Height = e.Location.Y - mainMapView.MapView.rmpScreenRect.Y;
          mode = ListenerMode.ReSizeBottom;
        }

        mainMapView.MapView.DrawMap(true);
      }

      if (mode == ListenerMode.ReSizeBottom)
      {
        Point cp = e.Location;
        if (cp.Y > mainMapView.MapView.rmpScreenRect.Top)
        {
          mainMapView.MapView.rmpScreenRect.Height = e.Location.Y - mainMapView.MapView.rmpScreenRect.Top;
        }
        else
        {
          // The mouse went above the top edge, so the old top becomes the bottom edge and the drag
          // switches to ReSizeTop.
          mainMapView.MapView.rmpScreenRect.Height = mainMapView.MapView.rmpScreenRect.Top - e.Location.Y;
          mainMapView.MapView.rmpScreenRect.Y = e.Location.Y;
          mode = ListenerMode.ReSizeTop;
        }

        mainMapView.MapView.DrawMap(true);
      }
    }

    /// <summary>
    /// handler for MouseDown
    /// </summary>
    public override void OnMouseDown(object sender, MouseEventArgs e)
    {
      // Only the left button starts a selection or a resize.
      if (e.Button != MouseButtons.Left) return;

      // When an edge is hit, edges are checked in the order left, right, top, bottom and the first
      // match wins.
      if (mode == ListenerMode.Normal && mainMapView.MapView.rmpScreenRect != Rectangle.Empty)
      {
        int x = mainMapView.MapView.rmpScreenRect.X;
        int x2 = x + mainMapView.MapView.rmpScreenRect.Width;
        int y = mainMapView.MapView.rmpScreenRect.Y;
        int y2 = y + mainMapView.MapView.rmpScreenRect.Height;

        if (CursorOnVerticalLine(e.Location, x, y, y2))
        {
          mode = ListenerMode.ReSizeLeft;
          return;
        }

        if (CursorOnVerticalLine(e.Location, x2, y, y2))
        {
          mode = ListenerMode.ReSizeRight;
          return;
        }

        if (CursorOnHorizontalLine(e.Location, y, x, x2))
        {
          mode = ListenerMode.ReSizeTop;
          return;
        }

        if (CursorOnHorizontalLine(e.Location, y2, x, x2))
        {
          mode = ListenerMode.ReSizeBottom;
          return;
        }
      }

      // A press away from any edge starts a new rectangle anchored at the press point.
      prevPos = e.Location;
      newPos = prevPos;
      mode = ListenerMode.Create;
    }

    /// <summary>
    /// handler for MouseUp
    /// </summary>
    public override void OnMouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left) return;

      // Resize modes never set prevPos, so for them the final rectangle is taken from the resized
      // region instead of the drag corners.
      if (mode == ListenerMode.Create || mode == ListenerMode.Normal)
      {
        newPos = e.Location;
      }
      else
      {
        Rectangle r = mainMapView.MapView.rmpScreenRect;
        prevPos = r.Location;
        newPos = new Point(r.Right, r.Bottom);
      }
      Point p0, p1;
      GetClippingPoint(prevPos, newPos, out p0, out p1);

      // The two clipped screen corners are converted to map coordinates through the view's
      // inspection tool.
      MPoint pt0 = mainMapView.MapView.inspectionTool.GetCoordinates(p0).pos;
      MPoint pt1 = mainMapView.MapView.inspectionTool.GetCoordinates(p1).pos;

      // Longitude is clamped to [-180,180] and latitude to [-90,90].
      pt0.x = Math.Max(-180, pt0.x); pt0.x = Math.Min(180, pt0.x);
      pt1.x = Math.Max(-180, pt1.x); pt1.x = Math.Min(180, pt1.x);
      pt0.y = Math.Max(-90, pt0.y); pt0.y = Math.Min(90, pt0.y);
      pt1.y = Math.Max(-90, pt1.y); pt1.y = Math.Min(90, pt1.y);
      // The manager is updated only when both points are valid and differ in at least one
      // coordinate, so a simple click leaves the previous area in place.
      if (pt0.IsValid() && pt1.IsValid())
        if (pt0.x != pt1.x || pt0.y != pt1.y)
        {
          MWorldRect worldRect = new MWorldRect(pt0.x, pt0.y, pt1.x, pt1.y);
          rmpManager.SetVisibleRect(worldRect);
        }
      // The mode always returns to Normal after release, even when no area was passed on.
      mode = ListenerMode.Normal;

      prevPos = new Point(-1, -1);
      newPos = new Point(-1, -1);
      mainMapView.MapView.DrawMap(true);
    }
  }
}
