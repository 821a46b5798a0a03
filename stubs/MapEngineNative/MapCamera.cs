// Stands in for the camera of the engine's map views (the native coordinate system behind
// ManagedCoordSystem): the point looked at, the camera's height above it, its field of view,
// heading and tilt, and the conversions between the view's pixels and the world (x = longitude,
// y = -latitude). The stand-in renderer draws flat: the map turns with the heading and the tilt
// shortens it in the direction of view.
using System;
using System.Drawing;

namespace MapEngine
{
	public partial class ManagedCoordSystem
	{
		/// <summary>Metres in a degree of latitude (and of longitude at the equator).</summary>
		internal const double MetersPerDegree = 111319.49;
		internal const double DefaultMinElevation = 50.0;
		private const double DefaultMaxElevation = 20000000.0;
		private const double MaxTilt = 75.0;

		private readonly MapView2 m_view;
		private MPoint3D m_center;
		private MCameraParams m_camera_params = new MCameraParams(60.0, 0.0, 0.0);

		internal unsafe ManagedCoordSystem(MapView2 view, MapEngine2 engine)
		{
			m_view = view;
			m_map_engine = engine;
			m_coord_system = (CoordinateSystemBase*)Module1.@new((uint)sizeof(CoordinateSystemBase));
			m_coord_system->min_alt = DefaultMinElevation;
			m_coord_system->max_alt = DefaultMaxElevation;
			m_center.pos = new MPoint(0.0, 0.0);
			m_center.elevation = 15000000.0;
		}

		/// <summary>
		/// The point in the middle of the view (pos) and the camera's height above it in metres
		/// (elevation). Setting it moves the camera there.
		/// </summary>
		public MPoint3D Center
		{
			get { return m_center; }
			set
			{
				m_center = value;
				Normalize();
				Changed(MapPositionChangedState.Zoom);
			}
		}

		/// <summary>Field of view (angle), heading (theta) and tilt (phi), in degrees.</summary>
		public MCameraParams cameraParams
		{
			get { return m_camera_params; }
			set
			{
				m_camera_params = value;
				Normalize();
				Changed(MapPositionChangedState.Rotate);
			}
		}

		/// <summary>Ground metres per pixel in the middle of the view.</summary>
		internal double MetersPerPixel
		{
			get
			{
				Size size = m_view.ViewSize;
				return 2 * m_center.elevation * Math.Tan(m_camera_params.angle * Math.PI / 360) / size.Height;
			}
		}

		private double CosLat
		{
			get { return Math.Max(Math.Cos(m_center.pos.y * Math.PI / 180), 0.01); }
		}

		/// <summary>The cosine of the latitude of the view's centre (how much a degree of longitude shrinks there).</summary>
		public double GetCosLatValue()
		{
			return CosLat;
		}

		#region Conversions

		internal PointF WorldToScreen(double x, double y)
		{
			Size size = m_view.ViewSize;
			double east = (x - m_center.pos.x) * MetersPerDegree * CosLat;
			double north = -(y - m_center.pos.y) * MetersPerDegree;
			double theta = m_camera_params.theta * Math.PI / 180;
			double right = east * Math.Cos(theta) - north * Math.Sin(theta);
			double up = north * Math.Cos(theta) + east * Math.Sin(theta);
			double mpp = MetersPerPixel;
			double tilt = Math.Cos(m_camera_params.phi * Math.PI / 180);
			return new PointF((float)(size.Width / 2.0 + right / mpp), (float)(size.Height / 2.0 - up * tilt / mpp));
		}

		internal MPoint ScreenToWorld(double sx, double sy)
		{
			Size size = m_view.ViewSize;
			double mpp = MetersPerPixel;
			double tilt = Math.Cos(m_camera_params.phi * Math.PI / 180);
			double right = (sx - size.Width / 2.0) * mpp;
			double up = -(sy - size.Height / 2.0) * mpp / tilt;
			double theta = m_camera_params.theta * Math.PI / 180;
			double east = right * Math.Cos(theta) + up * Math.Sin(theta);
			double north = up * Math.Cos(theta) - right * Math.Sin(theta);
			return new MPoint(m_center.pos.x + east / (MetersPerDegree * CosLat), m_center.pos.y - north / MetersPerDegree);
		}

		/// <summary>The world point under a pixel of the view.</summary>
		public PointF GetNewCenterInWorldCoord(int x, int y)
		{
			MPoint p = ScreenToWorld(x, y);
			return new PointF((float)p.x, (float)p.y);
		}

		/// <summary>The four corners of the area shown.</summary>
		public unsafe MVisibleRect GetVisibleRect()
		{
			Size size = m_view.ViewSize;
			LAYERRECT rect = new LAYERRECT();
			MVisibleRect visible = new MVisibleRect(&rect);
			MPoint leftTop = ScreenToWorld(0, 0);
			MPoint leftBottom = ScreenToWorld(0, size.Height);
			MPoint rightBottom = ScreenToWorld(size.Width, size.Height);
			MPoint rightTop = ScreenToWorld(size.Width, 0);
			VisibleRectangle* vr = visible.visible_rect;
			vr->x1 = leftTop.x; vr->y1 = leftTop.y;
			vr->x2 = leftBottom.x; vr->y2 = leftBottom.y;
			vr->x3 = rightBottom.x; vr->y3 = rightBottom.y;
			vr->x4 = rightTop.x; vr->y4 = rightTop.y;
			return visible;
		}

		#endregion

		#region Moves

		/// <summary>Moves the view a step (a twentieth of its size) along its own axes.</summary>
		public void Scroll(int dx, int dy)
		{
			Size size = m_view.ViewSize;
			MPoint target = ScreenToWorld(size.Width / 2.0 + dx * size.Width / 20.0, size.Height / 2.0 + dy * size.Height / 20.0);
			m_center.pos = target;
			Normalize();
			Changed(MapPositionChangedState.Scroll);
		}

		/// <summary>Moves the view by a distance in world units (degrees).</summary>
		public void LatLonScroll(double dx, double dy)
		{
			m_center.pos.x += dx;
			m_center.pos.y += dy;
			Normalize();
			Changed(MapPositionChangedState.Scroll);
		}

		/// <summary>Brings the camera closer by the ratio (above 1) or takes it away (below 1).</summary>
		public void Zoom(double ratio)
		{
			if (ratio <= 0)
				return;
			m_center.elevation /= ratio;
			Normalize();
			Changed(MapPositionChangedState.Zoom);
		}

		/// <summary>Zooms by the ratio keeping the given point where it is in the view.</summary>
		public void ZoomTo(MPoint3D point, double ratio)
		{
			if (ratio <= 0 || !point.IsValid())
				return;
			double elevation = m_center.elevation;
			m_center.elevation = Clamp(elevation / ratio);
			double actual = elevation / m_center.elevation;
			m_center.pos.x = point.pos.x + (m_center.pos.x - point.pos.x) / actual;
			m_center.pos.y = point.pos.y + (m_center.pos.y - point.pos.y) / actual;
			Normalize();
			Changed(MapPositionChangedState.Zoom);
		}

		/// <summary>Turns the camera by dTheta and tilts it by dPhi degrees around a point on the ground.</summary>
		public void RotateAbout(double dTheta, double dPhi, MPoint3D point)
		{
			if (point.IsValid())
			{
				// The centre turns around the point in metres, so the point keeps its place.
				double a = dTheta * Math.PI / 180;
				double east = (m_center.pos.x - point.pos.x) * MetersPerDegree * CosLat;
				double north = -(m_center.pos.y - point.pos.y) * MetersPerDegree;
				double e2 = east * Math.Cos(a) + north * Math.Sin(a);
				double n2 = north * Math.Cos(a) - east * Math.Sin(a);
				m_center.pos.x = point.pos.x + e2 / (MetersPerDegree * CosLat);
				m_center.pos.y = point.pos.y - n2 / MetersPerDegree;
			}
			m_camera_params.theta += dTheta;
			m_camera_params.phi += dPhi;
			Normalize();
			Changed(MapPositionChangedState.Rotate);
		}

		/// <summary>Centres the view on a world point, keeping the height.</summary>
		public void ShowPoint(double x, double y)
		{
			m_center.pos = new MPoint(x, y);
			Normalize();
			Changed(MapPositionChangedState.Scroll);
		}

		/// <summary>Shows the world rectangle whole, looking straight down at it.</summary>
		public void GoTo(MWorldRect rect)
		{
			SetView(rect);
			Changed(MapPositionChangedState.Zoom);
		}

		/// <summary>
		/// Looks at (x, y) from the given height. The flat view keeps the longitude scaled by the
		/// cosine of the latitude, so no further correction is needed.
		/// </summary>
		public void GoToWithCosLatCorrection(double x, double y, double elevation)
		{
			m_center.pos = new MPoint(x, y);
			m_center.elevation = elevation;
			Normalize();
			Changed(MapPositionChangedState.Zoom);
		}

		/// <summary>Fits the rectangle into the view without telling the listeners.</summary>
		internal void SetView(MWorldRect rect)
		{
			if (!rect.IsValid())
				return;
			Size size = m_view.ViewSize;
			m_center.pos = new MPoint((rect.x0 + rect.x1) / 2, (rect.y0 + rect.y1) / 2);
			double width = (rect.x1 - rect.x0) * MetersPerDegree * CosLat;
			double height = (rect.y1 - rect.y0) * MetersPerDegree;
			double mpp = Math.Max(width / size.Width, height / size.Height);
			m_camera_params.phi = 0;
			m_center.elevation = mpp * size.Height / (2 * Math.Tan(m_camera_params.angle * Math.PI / 360));
			Normalize();
		}

		#endregion

		private unsafe double Clamp(double elevation)
		{
			double min = m_coord_system->min_alt > 0 ? m_coord_system->min_alt : DefaultMinElevation;
			double max = m_coord_system->max_alt > min ? m_coord_system->max_alt : DefaultMaxElevation;
			if (double.IsNaN(elevation))
				return max;
			return Math.Max(min, Math.Min(max, elevation));
		}

		private void Normalize()
		{
			m_center.elevation = Clamp(m_center.elevation);
			if (m_center.pos.x > 180)
				m_center.pos.x -= 360;
			if (m_center.pos.x < -180)
				m_center.pos.x += 360;
			m_center.pos.y = Math.Max(-85, Math.Min(85, m_center.pos.y));
			double theta = m_camera_params.theta % 360;
			m_camera_params.theta = theta < 0 ? theta + 360 : theta;
			m_camera_params.phi = Math.Max(0, Math.Min(MaxTilt, m_camera_params.phi));
			if (m_camera_params.angle <= 0 || m_camera_params.angle >= 180)
				m_camera_params.angle = 60;
		}

		private void Changed(MapPositionChangedState state)
		{
			if (MapPositionChanged != null)
				MapPositionChanged(this, new MapPositionChangedEventArgs(state));
			m_view.RaiseVisibleAreaChanged();
		}
	}
}
