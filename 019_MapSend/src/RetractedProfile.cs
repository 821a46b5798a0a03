/*
 * Draws a small retracted tab in the lower right corner of the map view that stands in for a
 * ProfileControl. Moving the mouse over the tab hides it, shows the profile control and redraws
 * the map. The profile control must be assigned through the ProfileControl setter before the tab
 * is painted or the map data changes, because those paths read it. When map data changes and the
 * profile has no track, both the tab and the profile are hidden and the map is redrawn.
 */
using System;

using System.Windows.Forms;
using System.Drawing;


namespace MapSend
{
	public class RetractedProfile : TransparentControl
	{
		#region Fields 

		/// <summary>
		/// Null until the ProfileControl setter runs.
		/// </summary>
		private ProfileControl profileControl;

		#endregion
			
		#region Costructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mapView">MainMapView</param>
		/// <param name="mapsendContext">MapSendContext</param>
		public RetractedProfile(MainMapView mapView, MapSendContext mapsendContext) : base(mapView)
		{
			mapsendContext.MapEngine.MapDataChanged += new EventHandler(this.OnMapDataChanged);
		}
		
		#endregion

		#region Events

		/// <summary>
		/// Map data changed
		/// </summary>
		private void OnMapDataChanged(object sender, EventArgs e)
		{
			// If a track is loaded, the profile is left as it is.
			if(this.profileControl.Track != null)
			{
				return;
			}
			
			// If both are already hidden, this skips a needless redraw.
			if(this.Visible == false && this.profileControl.Visible == false)
			{
				return;
			}

			this.Visible = false;
			this.profileControl.Visible = false;
			this.profileControl.SetGeometry(null, null);
			this.profileControl.Track = null;
			mainMapView.MapView.DrawMap(true);
		}

		#endregion

		#region Methods

		public ProfileControl ProfileControl
		{
			set
			{
				profileControl = value;

				InitialBackgroundImage();
			}
		}

		public void InitialBackgroundImage()
		{
			Bitmap[] images = new Bitmap[2];
			Rectangle[] rects = new Rectangle[2];

			// Ascent takes precedence over descent; flat is the fallback icon.
			if(profileControl.IsAscent == true)
			{
				images[0] = Properties.Resources.i_elev_retract_ascent;
			}
			else if(profileControl.IsDescent == true)
			{
				images[0] = Properties.Resources.i_elev_retract_descent;
			}
			else
			{
				images[0] = Properties.Resources.i_elev_retract_flat;
			}
			
			backgroundImage = new Bitmap(70, Properties.Resources.EP_pad_retracted.Height);
			Graphics g = Graphics.FromImage(backgroundImage);

			controlRect.Width = backgroundImage.Width;
			controlRect.Height = backgroundImage.Height;
			// Anchors the tab to the right edge, 30 pixels above the bottom. For example, an
			// 800x600 view with a pad height of 100 gives X=730 and Y=470.
			controlRect.X = mainMapView.Width - controlRect.Width;
			controlRect.Y = mainMapView.Height - controlRect.Height - 30;

			// Centres the icon vertically, one pixel lower. For example, a height of 100 and an
			// icon of 20 give y=1+50-10=41.
			rects[0] = new Rectangle(new Point(0, 1 + controlRect.Height/2 - images[0].Height/2), images[0].Size);
			g.DrawImage(images[0], rects[0]);
			
			// Stretches the pad to the control height and draws it flush right.
			images[1] = new Bitmap(Properties.Resources.EP_pad_retracted, new Size(Properties.Resources.EP_pad_retracted.Width, controlRect.Height));
			rects[1] = new Rectangle(new Point(controlRect.Width - images[1].Width, 0), images[1].Size);
			g.DrawImage(images[1], rects[1]);
		}
		#endregion

		#region Base Overloadings
		protected override void Paint ()
		{
			if(isVisible == false)
			{
				return;
			}

			if(this.backgroundImage == null)
			{
				InitialBackgroundImage();
			}

			mainMapView.MapView.DrawImage(backgroundImage, controlRect);

		}

		protected override void OnResize(object sender, EventArgs e)
		{
			// Re-anchors the tab to the new size; the image is not rebuilded.
			this.controlRect.X = this.mainMapView.Width - this.controlRect.Width;
			this.controlRect.Y = this.mainMapView.Height - this.controlRect.Height - 30;
			mainMapView.MapView.DrawMap(true);
		}

		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			if(this.isVisible == false)
			{
				return;
			}
			
			if(this.IsMouseOverControl() == false)
			{
				return;
			}

			this.EstablishChangesIfNeeded();
		}

		protected override void EstablishChangesIfNeeded()
		{
			// Swaps the tab for the expanded profile.
			this.Visible = false;
			this.profileControl.Visible = true;
			this.mainMapView.MapView.DrawMap(true);
		}
		
		#endregion
	}
}
