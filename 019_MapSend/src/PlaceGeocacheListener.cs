/*
 * Map tool for placing a geocache. A left click at a valid map point opens GeocacheDetails modally
 * for that point, centred on the screen; other buttons go on to the base listener.
 */
using System.Windows.Forms;
using MapEngine;

namespace MapSend
{
    /// <summary>
    /// The geocache tool: a left click opens the new-geocache dialog for the point clicked.
    /// </summary>
    public class PlaceGeocacheListener : BaseInstrumentListener
    {
        public PlaceGeocacheListener(MainMapView view, MapSendContext context)
            : base(view, context)
        {
        }

        public override Cursor MouseCursor
        {
            get { return Cursors.Cross; }
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                MPoint3D point = mainMapView.MapView.inspectionTool.GetCoordinates(e.Location);
                // A click that yields no valid map point opens nothing, but the left click is
                // still consumed.
                if (point.IsValid())
                {
                    GeocacheDetails form = new GeocacheDetails(point, mapsendContext, null);
                    form.StartPosition = FormStartPosition.CenterScreen;
                    form.ShowDialog();
                }
                return;
            }
            base.OnMouseDown(sender, e);
        }

        /// <summary>
        /// The empty override keeps the base listener's double-click handling from running for this
        /// tool.
        /// </summary>
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
        }
    }
}
