/*
 * Routes map-window mouse input to a distance-measuring tool. Left clicks add measured points,
 * while mouse moves and map moves update a temporary trailing point. A right click stops the
 * current measurement, or, once it is stopped, hands input back to navigation. A 100 ms timer
 * checks whether the cursor is still over the map window and removes the temporary point when it
 * is not. Turning the instrument off stops that timer, ends the measurement and clears the tool.
 */
using System;
using System.Windows.Forms;
using MapEngine;
using MapSend.Utils;
using System.Drawing;

namespace MapSend.MeasureDist
{
    public class MeasureDistListener : BaseInstrumentListener
    {
        private MeasureDistTool measureTool;
        /// <summary>
        /// Checks the cursor position on a timer, so the temporary point is removed even when no
        /// mouse event reaches this listener.
        /// </summary>
        private Timer checkMouseInWindowTimer;

        public MeasureDistListener(MainMapView view, MapSendContext context, MeasureDistTool measureDistTool)
            : base(view, context)
        {
            this.measureTool = measureDistTool;
            checkMouseInWindowTimer = new Timer();
            checkMouseInWindowTimer.Interval = 100;
            checkMouseInWindowTimer.Start();
            checkMouseInWindowTimer.Tick += new EventHandler(OnCheckMouseInWindowTimer);
        }

        private void OnCheckMouseInWindowTimer(object sender, EventArgs e)
        {
            if (!mainMapView.IsMouseOverWindow())
            {                
                // remove temp node
                measureTool.RemoveTempNode();
            }
        }

        #region IInputListener Members

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {                
                
                // Right click works in two stages: the first ends a running measurement, and a
                // later one replaces this listener with navigation and refreshes the instrument
                // states.
                if(measureTool.Stopped)
                {
                    mainMapView.InputListener = new NavigationListener(mainMapView, mapsendContext);
                    MainFrame2007.Instance.SetInstrumentStates();
                }
                else
                    measureTool.StopMeasure();
            }
        }

        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                MPoint3D mpt = mainMapView.MapView.inspectionTool.GetCoordinates(e.Location);

                // A click off the map surface gives an invalid point and adds nothing.
                if(mpt.IsValid())
                    measureTool.AddNode(mpt);                
            }
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);

            MPoint3D mpt = mainMapView.MapView.inspectionTool.GetCoordinates(e.Location);

            // The point is passed on without the validity check used for clicks.
            measureTool.SetTempNode(mpt);            
        }

        public override void OnMapPositionChanged()
        {
            if (mainMapView.IsMouseOverWindow())
            {
                // Cursor.Position is in screen coordinates; converting it to client coordinates
                // matches mouse-event locations, so the temporary point follows a map moved under
                // a still cursor.
                Point pt = mainMapView.PointToClient(Cursor.Position);
                MPoint3D mpt = mainMapView.MapView.inspectionTool.GetCoordinates(pt);
                measureTool.SetTempNode(mpt);
            }
        }
        


        #endregion

        #region IInstrumentListener Members

        public override void TurnedOff()
        {
            // The poll ends with the tool (it went on, and threw, after the map window was gone).
            checkMouseInWindowTimer.Stop();
            measureTool.StopMeasure();
            measureTool.Clear();
        }

        #endregion


        public override System.Windows.Forms.Cursor MouseCursor
        {
            get { return CustomCursors.Measure; }
        }
    }
}
