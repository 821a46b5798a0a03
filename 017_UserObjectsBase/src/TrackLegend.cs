/*
 * Maps track values to colors through two threshold tables, one for speed and one for elevation,
 * each held in a DataInfo. Legends are read from a GPXTrackLegend, where entries are matched by
 * the names "Speed" and "Elevation", and written back the same way. Colors travel in GPX as
 * decimal strings of their ARGB integer. In binary serialization, activeMode is stored as an int
 * and each DataInfo serializes itself.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Drawing;
using GPXParser;
using System.Xml;
using System.Collections.ObjectModel;

namespace UserObjectsBase
{
    [Serializable()]
    public class TrackLegend : ISerializable
    {
        public enum LegendMode
        {
            Speed,
            Elevation,
        }

        /// <summary>
        /// Serialized with the legend. Copy does not transfer it, so a copied legend starts in
        /// Speed mode.
        /// </summary>
        public LegendMode activeMode = LegendMode.Speed;
         
        DataInfo speedInfo = new DataInfo(true);
        DataInfo elevationInfo = new DataInfo(false);

        public TrackLegend()
        {
        }

        public TrackLegend(TrackLegend other)
        {
            Copy(other);
        }

        /// <summary>
        /// Relies on DataInfo.Copy, which appends to the lists already present, so an exact copy
        /// comes only from freshly constructed targets as in the copy constructor.
        /// </summary>
        public void Copy(TrackLegend other)
        {
            speedInfo.Copy(other.speedInfo);
            elevationInfo.Copy(other.elevationInfo);
        }

        public DataInfo SpeedInfo
        {
            get { return speedInfo; }
            // The flag is forced so an assigned DataInfo is exported under the name that matches
            // the slot it occupies.
            set
            {
                speedInfo = value;
                speedInfo.isSpeedInfo = true;
            }
        }

        public DataInfo ElevationInfo
        {
            get { return elevationInfo; }
            set
            {
                elevationInfo = value;
                elevationInfo.isSpeedInfo = false;
            }
        }

        /// <summary>
        /// Entries with other names are ignored, and a later entry with the same name replaces an
        /// earlier one. Any slot without a matching entry keeps its default.
        /// </summary>
        internal TrackLegend(GPXTrackLegend gpxTrackLegend)
        {
            if (gpxTrackLegend == null) return;

            foreach (GPXTrackLegend.GPXDataInfo gpxDataInfo in gpxTrackLegend.GPXDataInfoList)
            {
                if (gpxDataInfo.Name == "Speed")
                    speedInfo = new DataInfo(gpxDataInfo);
               
                if (gpxDataInfo.Name == "Elevation")
                    elevationInfo = new DataInfo(gpxDataInfo);
            }
        }

        private TrackLegend(SerializationInfo info, StreamingContext context)
        {
            activeMode = (LegendMode)info.GetInt32("activeMode");
            speedInfo = (DataInfo)info.GetValue("speedInfo", typeof(DataInfo));
            elevationInfo = (DataInfo)info.GetValue("elevationInfo", typeof(DataInfo));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
			info.AddValue("activeMode", (int)activeMode);
            info.AddValue("speedInfo",speedInfo,typeof(DataInfo));
            info.AddValue("elevationInfo", elevationInfo, typeof(DataInfo));
        }

        /// <summary>
        /// The speed entry is added before the elevation entry.
        /// </summary>
        internal GPXTrackLegend CreateGPXTrackLegend(XmlDocument xmlDocument)
        {
            GPXTrackLegend gpxTrackLegend = new GPXTrackLegend(xmlDocument);
            GPXTrackLegend.GPXDataInfo sgpxDataInfo = speedInfo.CreateGPXDataInfo(xmlDocument);
            GPXTrackLegend.GPXDataInfo egpxDataInfo = elevationInfo.CreateGPXDataInfo(xmlDocument);

            if (sgpxDataInfo == null && egpxDataInfo == null) return null;

            if(sgpxDataInfo != null)
                gpxTrackLegend.AddGPXDataInfo(sgpxDataInfo);
            
            if(egpxDataInfo != null)
                gpxTrackLegend.AddGPXDataInfo(egpxDataInfo);

            return gpxTrackLegend;
        }
        #region DataInfo Class

        [Serializable()]
        public class DataInfo : ISerializable
        {
            /// <summary>
            /// Returned by GetColor when the value is below every threshold. As an ARGB integer it
            /// is -16777016, the string form used in GPX.
            /// </summary>
            public Color defaultColor = Color.FromArgb(255, 0, 0, 200);

            internal bool isSpeedInfo = true;
                 
            /// <summary>
            /// colors[i] pairs with values[i]. AddData keeps the two lists the same length.
            /// </summary>
            List<Color> colors = new List<Color>();
            List<double> values = new List<double>();

            public DataInfo(bool isSpeedInfo)
            {
                this.isSpeedInfo = isSpeedInfo;
            }

            /// <summary>
            /// Appends rather than replaces, so copying into a DataInfo that already has entries
            /// yields a longer table.
            /// </summary>
            public void Copy(DataInfo other)
            {
                foreach (Color color in other.colors)
                    colors.Add(color);

                foreach (double value in other.values)
                    values.Add(value);
                
                this.isSpeedInfo = other.isSpeedInfo;
                this.defaultColor = other.defaultColor;
            }

            public DataInfo(DataInfo other)
            {
                Copy(other);
            }

            public bool IsSpeedInfo
            {
                get{ return isSpeedInfo; }
            }

            public void AddData(Color color, double value)
            {
                colors.Add(color);
                values.Add(value);
            }

            /// <summary>
            /// Replaces the lists instead of clearing them, so read-only views handed out before
            /// this call still show the old entries.
            /// </summary>
            public void Clear()
            {
                colors = new List<Color>();
                values = new List<double>();
                defaultColor = Color.FromArgb(255, 0, 0, 200);
            }

            /// <summary>
            /// Scans from the last threshold backwards and returns the color of the first value
            /// that data reaches. With values [0, 30, 60], 45 fails at 60, matches 30 and returns
            /// colors[1], while -5 matches nothing and returns defaultColor. This yields the
            /// highest reached threshold only when values are in ascending order.
            /// </summary>
            public Color GetColor(double data)
            {
                for (int i = values.Count - 1; i >= 0; --i)
                {
                    if (data >= values[i]) return colors[i];
                }
                return defaultColor;
            }

            /// <summary>
            /// A read-only view of the live list, so later AddData calls show through it.
            /// </summary>
            public ReadOnlyCollection<Color> Colors
            {
                get { return colors.AsReadOnly(); }
            }

            public ReadOnlyCollection<double> Values
            {
                get { return values.AsReadOnly(); }
            }

            /// <summary>
            /// Int32.Parse throws on a color string that isn't a decimal integer. Negative strings
            /// are expected, because opaque colors have the sign bit set.
            /// </summary>
            internal DataInfo(GPXTrackLegend.GPXDataInfo gpxDataInfo)
            {
                isSpeedInfo = (gpxDataInfo.Name == "Speed");
                defaultColor = Color.FromArgb(Int32.Parse(gpxDataInfo.DefaultColor));
                foreach (String colorName in gpxDataInfo.Colors)
                    colors.Add(Color.FromArgb(Int32.Parse(colorName)));
                foreach (double value in gpxDataInfo.Values)
                    values.Add(value);
            }

            /// <summary>
            /// defaultColor is restored when present in the saved data; otherwise it falls back to
            /// the field initializer.
            /// </summary>
            private DataInfo(SerializationInfo info, StreamingContext context)
            {
				isSpeedInfo = info.GetBoolean("isSpeedInfo");
				// Both lists are required, and GetValue throws if either entry is missing.
				colors = (List<Color>)info.GetValue("colors", typeof(List<Color>));
				values = (List<double>)info.GetValue("values", typeof(List<double>));
                foreach (SerializationEntry entry in info)
                {
                    if (entry.Name == "defaultColor")
                        defaultColor = Color.FromArgb(info.GetInt32("defaultColor"));
                }
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
				info.AddValue("isSpeedInfo", isSpeedInfo);
                info.AddValue("colors", colors, typeof(List<Color>));
                info.AddValue("values", values, typeof(List<double>));
                info.AddValue("defaultColor", defaultColor.ToArgb());
            }

            internal GPXTrackLegend.GPXDataInfo CreateGPXDataInfo(XmlDocument xmlDocument)
            {
                GPXTrackLegend.GPXDataInfo gpxDataInfo = new GPXTrackLegend.GPXDataInfo(xmlDocument);
                if (isSpeedInfo)
                    gpxDataInfo.Name = "Speed";
                else
                    gpxDataInfo.Name = "Elevation";
                gpxDataInfo.DefaultColor = defaultColor.ToArgb().ToString();
                // Stops at the shorter list. With three colors and two values, only two pairs are
                // written.
                for (int i = 0, j = 0; i < colors.Count && j < values.Count; i++, j++)
                    gpxDataInfo.AddColorAndValue(colors[i].ToArgb().ToString(), values[j]);

                return gpxDataInfo;
            }
        }

        #endregion
    }
}
