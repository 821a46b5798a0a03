/*
 * Map tool for placing a waypoint. A left click at a valid map point asks UDSAccess for a default
 * waypoint name and opens WaypointCreate modally with that point and name; other buttons go on to
 * the base listener.
 */
using System.Windows.Forms;
using MapEngine;
using MapSend.Utils;

namespace MapSend
{
    /// <summary>
    /// The waypoint tool: a left click opens the new-waypoint dialog for the point clicked, under
    /// the next free default name.
    /// </summary>
    public class PlaceWayPointListener : BaseInstrumentListener
    {
        public PlaceWayPointListener(MainMapView view, MapSendContext context)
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
                if (point.IsValid())
                {
                    // The name is fetched anew at each click, from the context's
                    // UserObjectsManager, not once when the tool is made.
                    string name = UDSAccess.GetDefaultWPTName(mapsendContext.UserObjectsManager, null);
                    WaypointCreate form = new WaypointCreate(point, name, mapsendContext, null);
                    form.StartPosition = FormStartPosition.CenterScreen;
                    form.ShowDialog();
                }
                // Returning here keeps every left click away from the base listener, even when no
                // point was valid.
                return;
            }
            base.OnMouseDown(sender, e);
        }

        /// <summary>
        /// The empty override keeps the base listener's double-click handling from running.
        /// </summary>
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
        }
    }
}
