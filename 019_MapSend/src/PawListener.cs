using System;
using System.Drawing;
using System.Windows.Forms;
using MapEngine;
using MapSend.Utils;

namespace MapSend
{
    /// <summary>
    /// Drags the map while the left button is held: the point grabbed stays under the pointer.
    /// On release the listener that was active before comes back, and a map still moving when
    /// the button was let go glides on (a NavigationListener's coasting).
    /// </summary>
    public class PawListener : NavigationListener
    {
        /// <summary>
        /// A release later than this after the last move means the map was held still.
        /// </summary>
        private const int CoastingDelay = 100;

        private UserInputListener previousListener;
        private MPoint grabbedPoint;
        private PointF lastStep = PointF.Empty;
        private DateTime lastMoveTime = DateTime.MinValue;

        public PawListener(MainMapView view, MapSendContext context, Point start)
            : base(view, context)
        {
            // The view still holds the listener this one replaces.
            previousListener = view.InputListener;
            grabbedPoint = view.MapView.inspectionTool.GetCoordinates(start).pos;
        }

        public override Cursor MouseCursor
        {
            get { return CustomCursors.Paw; }
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
        }

        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !grabbedPoint.IsValid())
                return;
            MPoint current = mainMapView.MapView.inspectionTool.GetCoordinates(e.Location).pos;
            if (!current.IsValid())
                return;
            lastStep = new PointF((float)(grabbedPoint.x - current.x), (float)(grabbedPoint.y - current.y));
            lastMoveTime = DateTime.Now;
            mainMapView.MapView.coordinateSystem.LatLonScroll(lastStep.X, lastStep.Y);
            mainMapView.MapView.DrawMap(false);
        }

        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            UserInputListener previous = previousListener != null ? previousListener : new NavigationListener(mainMapView, mapsendContext);
            mainMapView.InputListener = previous;
            NavigationListener navigation = previous as NavigationListener;
            if (navigation != null && (DateTime.Now - lastMoveTime).TotalMilliseconds < CoastingDelay)
            {
                navigation.SetContinuousScroll(lastStep);
            }
        }
    }
}
