/*
 * Lets the user build a route on the map. A left click adds a route node to the planner panel, and
 * mouse moves and map shifts keep a temporary node under the cursor. A 100 ms timer runs from the
 * constructor until TurnedOff and removes that temporary node whenever the mouse is outside the
 * map window. On a click, local UDS objects under the cursor are offered to the panel first, and a
 * plain coordinate is added only when no object is accepted.
 */
using System.Windows.Forms;
using MapEngine;
using MapSend.Utils;
namespace MapSend.Planner {
    public class RoutePlannerAddListener : BaseInstrumentListener {
        private RoutePlannerPanel2 plannerPanel;
        private Timer checkMouseInWindowTimer;

        public RoutePlannerAddListener( MainMapView view, MapSendContext context, RoutePlannerPanel2 planner ) :
            base( view, context ) {
            plannerPanel = planner;
            // Polls ten times a second so the temporary node also goes away when the cursor leaves
            // the window without another move on the map.
            checkMouseInWindowTimer = new Timer();
            checkMouseInWindowTimer.Interval = 100;
            checkMouseInWindowTimer.Start();
            checkMouseInWindowTimer.Tick += new System.EventHandler( OnCheckMouseInWindowTimer );
        }

        private void OnCheckMouseInWindowTimer( object sender, System.EventArgs e ) {
            if( !mainMapView.IsMouseOverWindow() )
                plannerPanel.RemoveTempNode();
        }

        #region Prj Events Handlers
        public override void OnMouseClick( object sender, MouseEventArgs e ) {
            // Buttons other than the left one keep the base listener's behavior.
            if( e.Button != MouseButtons.Left ) {
                base.OnMouseClick(sender, e);
                return;
            }
            // One action mode. Add a new object.
            System.Collections.Generic.List<InspectionInfoBase> list = mainMapView.MapView.inspectionTool.ExecuteObjectsInspection(e.Location,
                Selectable.ALL, InspectionTool.ObjectsType.All);
            foreach( InspectionInfoBase inspArgs2 in list ) {
                // Only objects from local UDS data can become route nodes, so other objects under
                // the cursor are passed over.
                if( inspArgs2.userObjectDesc.orig != UserDataOrigin.LocalUDSData )
                    continue;
                if( plannerPanel.AddNode( inspArgs2.userObjectDesc, Selectable.ALL ) ) {
                    // We can add object. So no other objects and/or coordinate request.
                    return;
                }
            }
            //Add a new coordinate.
            MPoint3D coordinates = mainMapView.MapView.inspectionTool.GetCoordinates(e.Location);
            // An invalid coordinate adds no node.
            if (coordinates.IsValid())
                plannerPanel.AddNode( coordinates );
            return;
        }

        public override void OnMouseMove( object sender, MouseEventArgs e )
        {
            base.OnMouseMove( sender, e );
            MPoint3D point = mainMapView.MapView.inspectionTool.GetCoordinates(e.Location);
            plannerPanel.SetTempNode( point );
        }

        public override void OnMapPositionChanged()
        {
            // A pan or zoom moves the map under a still cursor, so the temporary node is
            // recomputed from the screen cursor position converted to map client coordinates.
            if( mainMapView.IsMouseOverWindow() )
            {
                System.Drawing.Point mousePos = mainMapView.PointToClient(Cursor.Position);
                MPoint3D point = mainMapView.MapView.inspectionTool.GetCoordinates(mousePos);
                plannerPanel.SetTempNode( point );
            }
        }

        public override System.Windows.Forms.Cursor MouseCursor
        {
            get { return CustomCursors.Route; }
        }

        public override void TurnedOff()
        {
            // The poll ends with the tool (it went on after the map window was gone).
            checkMouseInWindowTimer.Stop();
            plannerPanel.StopBuildingRoute();
        }
        #endregion
    }
}
