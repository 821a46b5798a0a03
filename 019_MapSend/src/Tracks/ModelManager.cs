using System;
using System.Collections.Generic;
using MapEngine;

namespace MapSend.Tracks
{
    /// <summary>
    /// Keeps the positions of the moving object (the GPS log, a played track) and moves the
    /// position model of the main map with them. The map follows the object when AutoPan is on,
    /// and turns so that the direction of travel points up (TrackUp) or north points up (NorthUp).
    /// </summary>
    public class ModelManager
    {
        /// <summary>
        /// One position of the object: longitude and latitude in degrees, elevation in metres and
        /// the time it was reached.
        /// </summary>
        public class PositionInfo
        {
            public double longitude;
            public double latitude;
            public double elevation;
            public DateTime time;

            /// <param name="point">A world point: x is the longitude, y the negated latitude.</param>
            public PositionInfo(MPoint point)
            {
                longitude = point.x;
                latitude = -point.y;
                elevation = 0;
                time = DateTime.Now;
            }
        }

        private static bool autoPan = true;
        private static bool trackUp = false;
        private static bool northUp = false;

        private MainMapView mainMapView;
        private List<PositionInfo> positions = new List<PositionInfo>();
        private MPoint curPosition = MPoint.Invalid;
        private double curAngle = 0;

        public ModelManager(MainMapView mainMapView)
        {
            this.mainMapView = mainMapView;
        }

        /// <summary>
        /// Whether the map is moved to keep the object in view.
        /// </summary>
        public static bool AutoPan
        {
            get { return autoPan; }
            set { autoPan = value; }
        }

        /// <summary>
        /// Whether the map turns so that the direction of travel points up.
        /// </summary>
        public static bool TrackUp
        {
            get { return trackUp; }
            set { trackUp = value; }
        }

        /// <summary>
        /// Whether the map turns back so that north points up.
        /// </summary>
        public static bool NorthUp
        {
            get { return northUp; }
            set { northUp = value; }
        }

        public List<PositionInfo> Positions
        {
            get { return positions; }
        }

        /// <summary>
        /// The last position, as a world point (MPoint.Invalid before the first one).
        /// </summary>
        public MPoint CurPosition
        {
            get { return curPosition; }
        }

        /// <summary>
        /// The direction of travel at the last position, in degrees clockwise from north.
        /// </summary>
        public double CurAngle
        {
            get { return curAngle; }
        }

        /// <summary>
        /// Adds a position and puts the model there, pointing from the previous position; then
        /// pans and turns the map as the settings say. With redraw the map is drawn again.
        /// </summary>
        public void AddPos(PositionInfo info, bool redraw)
        {
            MPoint point = new MPoint(info.longitude, -info.latitude);
            if (positions.Count > 0)
            {
                PositionInfo last = positions[positions.Count - 1];
                double east = (info.longitude - last.longitude) * Math.Cos(info.latitude * Math.PI / 180);
                double north = info.latitude - last.latitude;
                // A position repeated keeps the last direction.
                if (east != 0 || north != 0)
                {
                    curAngle = Math.Atan2(east, north) * 180 / Math.PI;
                    if (curAngle < 0)
                        curAngle += 360;
                }
            }
            positions.Add(info);
            curPosition = point;

            MapView2 mapView = mainMapView.MapView;
            mapView.Model.SetPos(curPosition, (float)curAngle);
            ManagedCoordSystem coordinateSystem = mapView.coordinateSystem;
            if (autoPan)
            {
                coordinateSystem.ShowPoint(point.x, point.y);
            }
            MPoint3D center = mainMapView.GetCenterPoint();
            if (trackUp)
            {
                coordinateSystem.RotateAbout(curAngle - coordinateSystem.cameraParams.theta, 0, center);
            }
            else if (northUp && coordinateSystem.cameraParams.theta != 0)
            {
                coordinateSystem.RotateAbout(360 - coordinateSystem.cameraParams.theta, 0, center);
            }
            if (redraw)
                mapView.DrawMap(true);
        }

        /// <summary>
        /// Forgets the positions and takes the model off the map.
        /// </summary>
        public void Clear()
        {
            positions.Clear();
            curPosition = MPoint.Invalid;
            curAngle = 0;
            mainMapView.MapView.Model.Clear();
        }
    }
}
