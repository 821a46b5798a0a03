using System;
using System.Drawing;
using System.Windows.Forms;
using MapEngine;

namespace MapSend
{
    /// <summary>
    /// Turns and tilts the map while the right button is held: a sideways move turns it around
    /// the middle of the view, an upward or downward move tilts it. On release the listener that
    /// was active before comes back.
    /// </summary>
    public class RotateListener : NavigationListener
    {
        /// <summary>
        /// Degrees of turn or tilt per pixel the pointer moves.
        /// </summary>
        private const double DegreesPerPixel = 0.5;

        private UserInputListener previousListener;
        private Point lastPosition;
        private MPoint3D rotationCenter;

        public RotateListener(MainMapView view, MapSendContext context, Point start)
            : base(view, context)
        {
            // The view still holds the listener this one replaces.
            previousListener = view.InputListener;
            lastPosition = start;
            rotationCenter = view.GetCenterPoint();
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
        }

        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || !rotationCenter.IsValid())
                return;
            int dx = e.X - lastPosition.X;
            int dy = e.Y - lastPosition.Y;
            lastPosition = e.Location;
            if (dx == 0 && dy == 0)
                return;
            mainMapView.MapView.coordinateSystem.RotateAbout(dx * DegreesPerPixel, -dy * DegreesPerPixel, rotationCenter);
            mainMapView.MapView.DrawMap(false);
        }

        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            mainMapView.InputListener = previousListener != null ? previousListener : new NavigationListener(mainMapView, mapsendContext);
        }
    }
}
