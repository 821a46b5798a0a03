/*
 * A map tool for the elevation profile. A left click inspects the user objects under the cursor
 * and passes the first local track or route it can resolve to the map view's profile control, then
 * makes that control visible and redraws. Other mouse buttons go to the base listener. An object
 * is skipped, and the next hit tried, when it is not local data, its ID no longer resolves, or the
 * control rejects its route geometry.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MapEngine;
using MapSend.Utils;

namespace MapSend
{
    /// <summary>
    /// The elevation-profile tool: a left click on a track or a route of the user's data opens
    /// the elevation profile of that object over the map.
    /// </summary>
    public class ObjectProfileListener : BaseInstrumentListener
    {
        public ObjectProfileListener(MainMapView view, MapSendContext context)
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
                ShowProfile(e.Location);
                // The left click is consumed here whether or not a profile was shown, so the base
                // listener never sees it.
                return;
            }
            base.OnMouseDown(sender, e);
        }

        /// <summary>
        /// Left empty so that double clicks do nothing with this tool; the base handler is not
        /// called.
        /// </summary>
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// The first track or route under the point is shown; false when there is none.
        /// </summary>
        private bool ShowProfile(Point location)
        {
            List<InspectionInfoBase> objects = mainMapView.MapView.inspectionTool.ExecuteObjectsInspection(
                location, Selectable.ALL, InspectionTool.ObjectsType.UserObjectsOnly);
            foreach (InspectionInfoBase info in objects)
            {
                UserObjectDesc desc = info.userObjectDesc;
                // Hits without an object description, or not from the local store, are passed
                // over.
                if (desc == null || desc.orig != UserDataOrigin.LocalUDSData)
                    continue;
                ProfileControl profile = mainMapView.ProfileControl;
                if (desc.type == UserDataType.Track)
                {
                    UserObjectsBase.Track track = UDSAccess.GetTrackByID(mapsendContext.UserObjectsManager, desc.id);
                    if (track == null)
                        continue;
                    profile.Track = track;
                }
                else if (desc.type == UserDataType.Route)
                {
                    UserObjectsBase.Route route = UDSAccess.GetRouteByID(mapsendContext.UserObjectsManager, desc.id);
                    if (route == null)
                        continue;
                    // Route y is the negated latitude, the map's convention.
                    List<PointF> coords = new List<PointF>();
                    foreach (UserObjectsBase.RoutePoint point in route.RoutePoints)
                        coords.Add(new PointF((float)point.Longitude, -(float)point.Latitude));
                    // If the control refuses these points, the loop moves on to the next object
                    // under the cursor.
                    if (!profile.SetGeometry(coords, desc))
                        continue;
                }
                else
                {
                    continue;
                }
                mainMapView.RetractedProfile.Visible = false;
                profile.Visible = true;
                mainMapView.MapView.DrawMap(true);
                return true;
            }
            // OnMouseDown ignores this result.
            return false;
        }
    }
}
