/*
 * Hosts a small overview map that follows the main map. Before every main-map redraw it copies the
 * main visible rectangle into the overview and redraws it. A click is converted to world
 * coordinates and recenters the main map there. Two custom window messages received by this
 * control are passed to the overview map's query and raster-loading callbacks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MapSend.Utils;
using MapEngine;

namespace MapSend
{
    public class OverviewControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        MainMapView mainMapView;
        MapSendContext mapsendContext;
        MapViewOverview2 mapView;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OverviewControl));
            this.SuspendLayout();
            // 
            // OverviewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Name = "OverviewControl";
			this.MouseClick += new MouseEventHandler(OnMouseClick);
            this.ResumeLayout(false);

        }

        public OverviewControl(MapSendContext context, MainMapView mainMap)
        {
            InitializeComponent();
            
            this.mapsendContext = context;
            mainMapView = mainMap;
            mapView = new MapViewOverview2(this, mapsendContext.MapEngine, 2);
			mapView.DrawMap(true);
            mainMap.MapView.BeforeRedraw += new EventHandler(OnBeforeRedraw);
            this.VisibleChanged += new EventHandler(OnVisibleChanged);
            Cursor = Cursors.Arrow;
        }

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
                mapView.Dispose();
			}
			base.Dispose(disposing);
		}
		
		public MapViewOverview2 MapView
		{
			get
			{
				return mapView;
			}        
		}

		/// <summary>
		/// Messages 32769 and 32770 go to the overview map first, and normal processing continues
		/// afterwards.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
            if (m.Msg == 32769)
			{
                mapView.QueryFinished();
			}
            if (m.Msg == 32770)
			{
                mapView.RasterDataLoaded(m);
			}
			base.WndProc(ref m);
		}

        public void OnBeforeRedraw(Object sender, EventArgs e)
        {
            MVisibleRect rc = mainMapView.MapView.VisibleRect;
			mapView.MainMapRect = rc;
			mapView.DrawMap(true);
        }

        private void OnMouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
			// The click point is converted with the overview's coordinate system, and the main map
			// then shows that world point.
			PointF coord = mapView.coordinateSystem.GetNewCenterInWorldCoord(pt.X, pt.Y);
			mainMapView.MapView.coordinateSystem.ShowPoint(coord.X, coord.Y);
        }

        /// <summary>
        /// Redraws when the control is shown; hiding needs no work.
        /// </summary>
        private void OnVisibleChanged(object sender, EventArgs e)
        {            
            if (Visible)
            {
                mapView.DrawMap(true);
            }
        }

    }
}
