/*
 * Draws a 32 by 32 geocaching activity indicator over the main map, centered horizontally and 48
 * pixels above the bottom edge. Setting Status shows or hides it and redraws the map only when
 * visibility changes. In Marquee mode a 50 ms timer keeps redrawing the map, and each Paint lights
 * the four 14-pixel quadrants in turn on a two-second clock, clockwise from bottom-left. Grayed
 * washes the image with half-transparent white, and Filled shows it plain.
 */
using System;
using System.ServiceModel;
using System.Web;
using System.Web.Services;
using System.Drawing;
using System.Windows.Forms;
using MapEngine;
using MapSend.Properties;
using MapSend.GroundSpeakAPI;
using DevComponents.DotNetBar;

namespace MapSend.MapControls
{
    public class GeocachingLiveProgress : TransparentControl
    {
        public enum ProgressStatus
        {
            Hidden = 0,
            Grayed,
            Filled,
            Marquee
        }
        /// <summary>
        /// Runs from construction onward, but a tick does nothing unless the control is visible in
        /// Marquee mode.
        /// </summary>
        Timer timer = new Timer();
        private Bitmap image0;
        ProgressStatus status;

        public GeocachingLiveProgress(MainMapView mapView)
            : base(mapView)
        {
            image0 = global::MapSend.Properties.Resources.imageGeocachingLiveProgress;
            timer.Interval = 50;
            timer.Tick += new EventHandler(OnTick);
            timer.Start();
            Visible = false;
        }

        public ProgressStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
                bool vis = Visible;
                if (status == ProgressStatus.Hidden)
                {
                    Visible = false;
                }
                else
                {
                    Visible = true;
                }
                if (vis != Visible)
                {
                    mainMapView.MapView.DrawMap(true);
                }
            }
        }

        private void OnTick(object sender, EventArgs e)
        {
            if (Visible && status == ProgressStatus.Marquee)
            {
                mainMapView.MapView.DrawMap(true);
            }
        }

        /// <summary>
        /// Maps an angle to a brightness that rises over the first quarter turn, falls over the
        /// second and stays 0 for the second half turn. After the angle is reduced to 0..2π and
        /// divided by π, 0.25 gives 128, and 0.5 gives 256, which is clamped to 255.
        /// </summary>
        private int GetAlpha(double angle)
        {
            while (angle < 0)
            {
                angle += 2 * Math.PI;
            }
            while (angle > 2 * Math.PI)
            {
                angle -= 2 * Math.PI;
            }
            angle /= Math.PI;
            int alpha = 0;
            if (angle < 0.5)
            {
                alpha = (int)(512 * angle);
            }
            else if (angle < 1)
            {
                alpha = (int)(512 * (1 - angle));
            }
            else
            {
                alpha = 0;
            }
            if (alpha < 0)
            {
                alpha = 0;
            }
            if (alpha > 255)
            {
                alpha = 255;
            }
            return alpha;
        }

        protected override void Paint()
        {
            if (status == ProgressStatus.Hidden)
            {
                return;
            }
            Bitmap image = new Bitmap(32, 32);
            Graphics g = Graphics.FromImage(image);
            // Half-transparent black backing, with the resource image inset by one pixel.
            g.Clear(Color.FromArgb(128, 0, 0, 0));
            g.DrawImage(image0, 1, 1);
            if (status != ProgressStatus.Filled)
            {
                if (status == ProgressStatus.Grayed)
                {
                    g.FillRectangle(new SolidBrush(Color.FromArgb(128, Color.White)), 0, 0, 32, 32);
                }
                else
                {
                    DateTime dt = DateTime.Now;
                    // Wall-clock milliseconds within the minute, folded into a 0..1999 cycle. At t
                    // = 500 the angle is π/2, so a0 is 255 and the other three are 0.
                    int t = 1000 * dt.Second + dt.Millisecond;
                    t %= 2000;
                    double angle = 2 * Math.PI * t / 2000;
                    int a0 = GetAlpha(angle);
                    // The quarter-turn offsets stagger the peaks: a1 peaks at t = 0, a0 at 500, a3
                    // at 1000 and a2 at 1500.
                    int a1 = GetAlpha(angle + Math.PI / 2);
                    int a2 = GetAlpha(angle + Math.PI);
                    int a3 = GetAlpha(angle + 3 * Math.PI / 2);
                    g.FillRectangle(new SolidBrush(Color.FromArgb(a0, Color.White)), 1, 1, 14, 14);
                    g.FillRectangle(new SolidBrush(Color.FromArgb(a1, Color.White)), 1, 17, 14, 14);
                    g.FillRectangle(new SolidBrush(Color.FromArgb(a2, Color.White)), 17, 17, 14, 14);
                    g.FillRectangle(new SolidBrush(Color.FromArgb(a3, Color.White)), 17, 1, 14, 14);
                }
            }
            g.Dispose();
            int x = mainMapView.ClientSize.Width / 2 - 16;
            int y = mainMapView.ClientSize.Height - 48;
            Rectangle rc = new Rectangle(x, y, 32, 32);
            mainMapView.MapView.DrawImage(image, rc);
        }
    }
}
