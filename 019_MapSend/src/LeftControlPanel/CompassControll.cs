/*
 * Draws a compass card whose heading, in radians, rotates the N/E/S/W letters, the 30-degree
 * numerals and the 10-degree ticks around the control's center, with an optional bearing arrow
 * fixed in the middle. Setting Heading or ValidHeading only stores the value, which OnPaint reads
 * on the next paint and passes to DrawElements.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using MapSend.Properties;

namespace MapSend.LeftControlPanel {
	public partial class CompassControll : UserControl {
		/// <summary>
		/// Added to each mark's own bearing; 0 puts N at the top, and a larger value turns the card
		/// clockwise.
		/// </summary>
		private double heading;
		/// <summary>
		/// When false the card still turns, but no bearing arrow is drawn.
		/// </summary>
		private bool validHeading;


		public double Heading {
			set {
				heading = value;
			}
		}

		public bool ValidHeading {
			set {
				validHeading = value;
			}
		}

		public CompassControll() {
			InitializeComponent();
		}

		protected override void OnPaint(PaintEventArgs e) {
			// The drawing is built on a control-sized bitmap, then copied once at (0,0).
			using (Bitmap bmpDrawing = new Bitmap(this.Width, this.Height))
			using (Graphics gr = Graphics.FromImage(bmpDrawing)) {
				DrawElements(gr, heading, validHeading);

				e.Graphics.DrawImage(bmpDrawing, new Point(0, 0));
			}
		}

		private void DrawElements(Graphics gr, double heading, bool validHeading) {
			Bitmap Ring = Resources.bknd_CompassRing;
			Bitmap N = Resources.i_CompassCardinal_N;
			Bitmap E = Resources.i_CompassCardinal_E;
			Bitmap S = Resources.i_CompassCardinal_S;
			Bitmap W = Resources.i_CompassCardinal_W;
			Bitmap To30 = Resources.i_30;
			Bitmap To60 = Resources.i_60;
			Bitmap To120 = Resources.i_120;
			Bitmap To150 = Resources.i_150;
			Bitmap To210 = Resources.i_210;
			Bitmap To240 = Resources.i_240;
			Bitmap To300 = Resources.i_300;
			Bitmap To330 = Resources.i_330;
			Bitmap Bearing = Resources.i_BearingArrow;

			// The white disc is 3 pixels smaller in radius, so it sits inside the ring: a
			// 200-pixel ring gives radius 100 and a 194-pixel disc.
			int radius = Ring.Width / 2;
			radius -= 3;
			gr.FillEllipse(Brushes.White, this.Width / 2 - radius, this.Height / 2 - radius, radius * 2, radius * 2);
			radius += 3;
			gr.DrawImage(Ring, this.Width / 2 - radius + 0.5f, this.Height / 2 - radius + 0.5f, radius * 2, radius * 2);

			DrawElement(gr, N, heading, true, radius);
			DrawElement(gr, E, heading + Math.PI / 2, true, radius);
			DrawElement(gr, S, heading + Math.PI, true, radius);
			DrawElement(gr, W, heading + Math.PI * 3 / 2, true, radius);

			DrawElement(gr, To30, heading + Math.PI / 6, false, radius);
			DrawElement(gr, To60, heading + Math.PI / 3, false, radius);
			DrawElement(gr, To120, heading + Math.PI * 2 / 3, false, radius);
			DrawElement(gr, To150, heading + Math.PI * 5 / 6, false, radius);
			DrawElement(gr, To210, heading + Math.PI * 7 / 6, false, radius);
			DrawElement(gr, To240, heading + Math.PI * 4 / 3, false, radius);
			DrawElement(gr, To300, heading + Math.PI * 5 / 3, false, radius);
			DrawElement(gr, To330, heading + Math.PI * 11 / 6, false, radius);

			gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			// Of the 36 ten-degree steps, the 12 multiples of 30 already hold a letter or numeral,
			// which leaves 24 ticks.
			for (int angle = 0; angle < 360; angle += 10) {
				if ((angle % 30) != 0) {
					DrawLine(gr, heading + angle * Math.PI / 180, radius - 2);
				}
			}

			if (validHeading) {
				gr.DrawImage(Bearing, new Rectangle(new Point(this.Width / 2 - Bearing.Width / 2, this.Height / 2 - Bearing.Height / 2), Bearing.Size));
			}
			// Each bitmap read from Resources above is disposed once drawing is done.
			foreach (Bitmap b in new Bitmap[] { Ring, N, E, S, W, To30, To60, To120, To150, To210, To240, To300, To330, Bearing }) b.Dispose();
		}

		/// <summary>
		/// Centers the bitmap on a circle around the control's center, with numerals 15 pixels
		/// further in than letters. Because y is the negated cosine, angle 0 points up, and radius
		/// 100 at π/2 lands 100 pixels right of center.
		/// </summary>
		private void DrawElement(Graphics gr, Bitmap element, double angle, bool isLetter, int radius) {
			int r = radius;
			if (!isLetter)
				r -= 15;
			int x = (int)(r * Math.Sin(angle) + 0.5);
			int y = (int)(-r * Math.Cos(angle) + 0.5);

			x += this.Width / 2;
			y += this.Height / 2;

			gr.DrawImage(element, new Rectangle(new Point(x - element.Width / 2, y - element.Height / 2), element.Size));
		}

		/// <summary>
		/// Draws an 8-pixel white tick from the given radius inward.
		/// </summary>
		private void DrawLine(Graphics gr, double angle, int radius) {
			float x = this.Width / 2 + radius * (float)Math.Sin(angle);
			float y = this.Height / 2 - radius * (float)Math.Cos(angle);

			radius -= 8;

			float x2 = this.Width / 2 + radius * (float)Math.Sin(angle);
			float y2 = this.Height / 2 - radius * (float)Math.Cos(angle);

			gr.DrawLine(Pens.White, x, y, x2, y2);
		}
	}
}
