// Stands in for the parts of the engine's renderer that draw over a map view: the lines laid over
// the map (LinearObject3D: a measured distance, a planned route, the GPS log), the position model
// (MeshModel, a Direct3D mesh there, a plain arrow here), the selection of a track line, the RMP
// frame's screen rectangle and the printing of a view (PrintMapContext3D).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace MapEngine
{
	/// <summary>A polyline drawn over the map, with a loose end that follows the pointer.</summary>
	public partial class LinearObject3D
	{
		private readonly MapView2 view;
		private readonly Color color;
		private readonly bool showNodes;
		private MPoint tempNode = MPoint.Invalid;
		private int updating;

		/// <param name="showNodes">Whether the nodes are marked as well as joined.</param>
		public LinearObject3D(MapView2 view, Color color, bool showNodes)
		{
			this.view = view;
			this.color = color;
			this.showNodes = showNodes;
			view.lines.Add(this);
		}

		/// <summary>The loose end drawn from the last node (a segment being measured or added).</summary>
		public void SetTempNode(MPoint point)
		{
			tempNode = point;
			Redraw();
		}

		public void RemoveTempNode()
		{
			tempNode = MPoint.Invalid;
			Redraw();
		}

		public void Clear()
		{
			nodes.Clear();
			tempNode = MPoint.Invalid;
			Redraw();
		}

		/// <summary>The number of nodes.</summary>
		public int GetSize()
		{
			return nodes.Count;
		}

		/// <summary>Holds back the redraws until EndUpdate (many nodes added at once).</summary>
		public void BeginUpdate()
		{
			updating++;
		}

		public void EndUpdate()
		{
			if (updating > 0)
				updating--;
			Redraw();
		}

		private void Redraw()
		{
			if (updating == 0)
				view.DrawMap(false);
		}

		internal void Draw(Graphics g, MapView2 target)
		{
			List<PointF> points = new List<PointF>();
			foreach (MPoint node in nodes)
				points.Add(target.ToScreen(node.x, node.y));
			if (tempNode.IsValid() && points.Count > 0)
				points.Add(target.ToScreen(tempNode.x, tempNode.y));
			using (Pen pen = new Pen(color, 3))
			{
				if (points.Count > 1)
					g.DrawLines(pen, points.ToArray());
			}
			if (!showNodes)
				return;
			using (SolidBrush brush = new SolidBrush(color))
			{
				for (int i = 0; i < nodes.Count; i++)
					g.FillEllipse(brush, points[i].X - 4, points[i].Y - 4, 8, 8);
			}
		}
	}

	public partial class MeshModel
	{
		/// <summary>The arrow is drawn by the view; no mesh file needs reading.</summary>
		private unsafe bool Load(IDirect3DDevice9* device)
		{
			return true;
		}

		private unsafe bool StoreCloned(IDirect3DDevice9* device)
		{
			return true;
		}

		private void ClearTexture()
		{
		}

		/// <summary>Draws the arrow at the position, pointing along the angle (degrees from north).</summary>
		internal void Draw(Graphics g, MapView2 view)
		{
			isVisible = false;
			if (!position.IsValid())
				return;
			PointF s = view.ToScreen(position.x, position.y);
			Size size = view.ViewSize;
			if (s.X < 0 || s.Y < 0 || s.X > size.Width || s.Y > size.Height)
				return;
			isVisible = true;
			double a = (angle - view.coordinateSystem.cameraParams.theta) * Math.PI / 180;
			PointF[] arrow = new PointF[4];
			double[,] shape = { { 0, -14 }, { 9, 10 }, { 0, 4 }, { -9, 10 } };
			for (int i = 0; i < 4; i++)
			{
				double x = shape[i, 0], y = shape[i, 1];
				arrow[i] = new PointF((float)(s.X + x * Math.Cos(a) - y * Math.Sin(a)), (float)(s.Y + x * Math.Sin(a) + y * Math.Cos(a)));
			}
			g.FillPolygon(Brushes.DodgerBlue, arrow);
			g.DrawPolygon(Pens.Navy, arrow);
		}
	}

	public partial class MemoryLine
	{
		/// <summary>The selected points (indices over all segments), drawn apart.</summary>
		internal unsafe List<int> GetSelectedIndices()
		{
			return Module1.MemoryLine_GetSelectedPoints(lineNative);
		}
	}

	public partial class RmpFrame
	{
		/// <summary>Where the view drew the frame, without moving the frame on the ground.</summary>
		internal void UpdateScreenRect(Rectangle rect)
		{
			scrRect = rect;
		}

		/// <summary>The ground under a rectangle of the view the frame belongs to.</summary>
		private unsafe bool ScreenToWorld(Rectangle rect, out MWorldRect world)
		{
			MapView2 view = NativeObjects.Get<MapView2>(CoordTransform);
			world = new MWorldRect();
			if (view == null || rect.IsEmpty)
				return false;
			world = view.ScreenToWorldRect(rect);
			return true;
		}
	}

	public partial class PrintMapContext3D
	{
		/// <summary>
		/// Prints the view as it is on the screen, fitted into the page's margins, with the logo
		/// in the lower left corner and the copyright text in the lower right one.
		/// </summary>
		/// <param name="quality">How many page pixels the view draws for each of its screen pixels.</param>
		public void PrintMap(PrintPageEventArgs page, string copyright, int quality, bool isPreview, Bitmap logo)
		{
			Size size = mapView.ViewSize;
			quality = Math.Max(1, quality);
			using (Bitmap image = new Bitmap(size.Width * quality, size.Height * quality))
			{
				using (Graphics g = Graphics.FromImage(image))
				{
					g.ScaleTransform(quality, quality);
					mapView.Render(g, size);
				}
				Rectangle bounds = page.MarginBounds;
				double fit = Math.Min((double)bounds.Width / size.Width, (double)bounds.Height / size.Height);
				Rectangle target = new Rectangle(bounds.X, bounds.Y, (int)(size.Width * fit), (int)(size.Height * fit));
				page.Graphics.DrawImage(image, target);
				page.Graphics.DrawRectangle(Pens.Black, target);
				if (logo != null)
					page.Graphics.DrawImage(logo, target.Left + 5, target.Bottom - logo.Height - 5, logo.Width, logo.Height);
				if (!string.IsNullOrEmpty(copyright))
				{
					using (Font font = new Font(FontFamily.GenericSansSerif, 8f))
					{
						SizeF text = page.Graphics.MeasureString(copyright, font);
						page.Graphics.DrawString(copyright, font, Brushes.Black, target.Right - text.Width - 5, target.Bottom - text.Height - 5);
					}
				}
			}
			page.HasMorePages = false;
		}
	}
}
