/*
 * Collapsed form of the tilt-and-rotate control, drawn at the map view's top-right corner. When
 * the mouse moves over it, it hides itself, shows the large control set through OtherControl and
 * redraws the map, so OtherControl must be set before the first hover.
 */
using System;
using System.Windows.Forms;
using MapEngine;

namespace MapSend
{
    public class RetractedTiltRotateControl2 : TransparentControl
    {
        LargeTiltRotateControl otherControl = null;
        
        public RetractedTiltRotateControl2(MainMapView mapView)
            : base(mapView)
        {
            backgroundImage = Properties.Resources.controllerRetracted;

            // Places the image one image width in from the view's right edge and 5 pixels from the
            // top.
            controlRect.X = mainMapView.Width - backgroundImage.Width;
            controlRect.Y = 5;
            controlRect.Width = backgroundImage.Width;
            controlRect.Height = backgroundImage.Height;
        }

        public LargeTiltRotateControl OtherControl
        {
            set
            {
                otherControl = value;
            }
        }

        protected override void Paint()
        {
            if (!isVisible)
            {
                return;
            }

            mainMapView.MapView.DrawImage(Properties.Resources.controllerRetracted, controlRect);
        }

        protected override void OnResize(object sender, EventArgs e)
        {
            // Keeps the control pinned to the right edge when the view is resized.
            controlRect.X = mainMapView.Width - backgroundImage.Width;

            mainMapView.MapView.DrawMap(true);
        }

        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!isVisible)
            {
                return;
            }

            if (!IsMouseOverControl())
            {
                return;
            }

            EstablishChangesIfNeeded();
        }

        protected override void EstablishChangesIfNeeded()
        {
            // Swaps visibility with the large control, then redraws the map so the swap shows.
            Visible = false;
            otherControl.Visible = true;
            mainMapView.MapView.DrawMap(true);
        }
    }
}
