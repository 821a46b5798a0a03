/*
 * Works like the zoom-in tool but passes a factor of 0.5 instead of 2.0: each left click zooms out
 * at the clicked map point and redraws the map, and other buttons go to the base class.
 */
using System.Windows.Forms;
using MapEngine;
using MapSend.Utils;

namespace MapSend
{
    /// <summary>
    /// The zoom-out tool: each left click takes the map twice as far around the point clicked.
    /// </summary>
    public class ZoomOutListener : BaseInstrumentListener
    {
        public ZoomOutListener(MainMapView view, MapSendContext context)
            : base(view, context)
        {
        }

        public override Cursor MouseCursor
        {
            get { return CustomCursors.ZoomOut; }
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // An invalid point from the conversion leaves the scale and the view unchanged.
                MPoint3D point = mainMapView.MapView.inspectionTool.GetCoordinates(e.Location);
                if (point.IsValid())
                {
                    mainMapView.MapView.coordinateSystem.ZoomTo(point, 0.5);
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
