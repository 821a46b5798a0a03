/*
 * Turns each left click into a zoom at the clicked map point, then redraws the map; every other
 * mouse button is handed on to the shared tool base class.
 */
using System.Windows.Forms;
using MapEngine;
using MapSend.Utils;

namespace MapSend
{
    /// <summary>
    /// The zoom-in tool: each left click brings the map twice as close around the point clicked.
    /// </summary>
    public class ZoomInListener : BaseInstrumentListener
    {
        public ZoomInListener(MainMapView view, MapSendContext context)
            : base(view, context)
        {
        }

        public override Cursor MouseCursor
        {
            get { return CustomCursors.ZoomIn; }
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // An invalid point from the screen-to-map conversion leaves the scale and the view
                // unchanged.
                MPoint3D point = mainMapView.MapView.inspectionTool.GetCoordinates(e.Location);
                if (point.IsValid())
                {
                    mainMapView.MapView.coordinateSystem.ZoomTo(point, 2.0);
                    mainMapView.MapView.DrawMap(true);
                }
                // The left click never reaches the base handler.
                return;
            }
            base.OnMouseDown(sender, e);
        }

        /// <summary>
        /// Empty, so the base double-click handling never runs for this tool.
        /// </summary>
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
        }
    }
}
