/*
 * Base for overlays painted onto the map view: the constructor subscribes to the map's pre-redraw,
 * mouse-move, resize and position-changed events, and on each redraw the overlay paints itself
 * only while visible. Subclasses set controlRect and backgroundImage and override Paint, OnResize
 * and OnMouseMove.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MapSend.Utils;

namespace MapSend
{
  public class TransparentControl
  {
    protected Rectangle controlRect;
    protected Bitmap backgroundImage;
    protected MainMapView mainMapView;
    protected bool isVisible;

    /// <summary>
    /// Leaves mainMapView null and subscribes to nothing, so no hook fires.
    /// </summary>
    public TransparentControl()
    {
    }

    public TransparentControl(MainMapView mainMap)
    {
      mainMapView = mainMap;
      mainMapView.MapView.BeforeRedraw += OnBeforeRedraw;
      mainMapView.MouseMove += OnMouseMove;
      mainMapView.Resize += OnResize;
      mainMapView.MapView.coordinateSystem.MapPositionChanged += onMapPositionChanged;
    }

    public virtual bool Visible
    {
      get { return isVisible; }
      set { isVisible = value; }
    }

    /// <summary>
    /// False when hidden, when the cursor is outside the map window or when there is no background
    /// image; true only when the cursor is strictly inside controlRect over an opaque background
    /// pixel.
    /// </summary>
    public bool IsMouseOverControl()
    {
      if (!isVisible)
        return false;
      if (!Common.IsMouseOverWindow(mainMapView.Handle))
        return false;
      Point mousePos = mainMapView.PointToClient(Cursor.Position);
      if (backgroundImage == null)
        return false;

      // The pixel column is measured from the map's right edge, which equals X - controlRect.X
      // only while the control sits flush right.
      if (mousePos.X < controlRect.X + controlRect.Width && mousePos.X > controlRect.X && mousePos.Y < controlRect.Y + controlRect.Height && mousePos.Y > controlRect.Y)
        if (backgroundImage.GetPixel(mousePos.X - mainMapView.Width + controlRect.Width, mousePos.Y - controlRect.Y).A != 0)
          return true;

      return false;
    }

    protected virtual void Paint()
    {
    }

    protected virtual void OnResize(object sender, EventArgs e)
    {
    }

    protected virtual void OnMouseMove(object sender, MouseEventArgs e)
    {
    }

    protected virtual void EstablishChangesIfNeeded()
    {
    }

    protected void OnBeforeRedraw(object sender, EventArgs e)
    {
      if (!isVisible)
        return;
      Paint();
    }

    void onMapPositionChanged(object sender, MapEngine.MapPositionChangedEventArgs e)
    {
    }
  }
}
