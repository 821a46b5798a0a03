/*
 * Shows a world point as two coordinate text boxes, plus an optional UTM zone box and an optional
 * elevation box, and parses edited text back into a point. Init lays out and fills the boxes for
 * the current coordinate transform and remembers both the shown strings and the original point.
 * Position returns that original point when nothing was edited; otherwise it parses and checks the
 * text and throws LocControlException with a resource message. Focus runs the same checks to put
 * the caret on the first field that would fail, and Elevation rounds the parsed height to a whole
 * number.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MapEngine;
using MapSend.Properties;
using System.Collections.Generic;

namespace MapSend
{
	public class LocCoordsControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The strings shown at construction; Position compares the boxes against them, so an
		/// unedited point comes back as startPos exactly rather than being re-parsed from text.
		/// </summary>
		private string startLongitude;
		private string startLatitude;
		private string startUTMZone;
		private MapEngine.MPoint startPos;
		/// <summary>
		/// When true, an invalid point shows blank boxes, and all-blank boxes read back as
		/// MPoint.Invalid.
		/// </summary>
		private bool useEmptyValues;
		private bool showElevation;

		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.Controls.TextBoxX textBoxXLat;
		private DevComponents.DotNetBar.Controls.TextBoxX textBoxXLon;
		private DevComponents.DotNetBar.Controls.TextBoxX textBoxXElevation;
		private DevComponents.DotNetBar.LabelX labelLocation;
		private DevComponents.DotNetBar.Controls.TextBoxX textBoxXUTMZone;

		#region coordinates control constructor

		public LocCoordsControl(MapEngine.MPoint3D worldPoint, bool showElevation
			, bool showText, bool readOnly, bool useEmptyValues)
		{
			// Must be set before Init, because Init reads this field rather than a parameter.
			this.useEmptyValues = useEmptyValues;
			Init(worldPoint, showElevation, showText, readOnly);
		}

		void Init(MapEngine.MPoint3D worldPoint, bool showElevation
					, bool showText, bool readOnly)
		{
			this.InitializeComponent();
			this.showElevation = showElevation;
			startPos = worldPoint.pos;
			textBoxXUTMZone.Text = "";


			// Without a title, the boxes are restacked 3 px apart, starting where the label was.
			if (!showText)
			{
				this.labelLocation.Hide();
				this.textBoxXUTMZone.Top = this.labelLocation.Top;
				this.textBoxXLat.Top = this.textBoxXUTMZone.Bottom + 3;
				this.textBoxXLon.Top = this.textBoxXLat.Bottom + 3;
				this.textBoxXElevation.Top = this.textBoxXLon.Bottom + 3;
				Size s = this.Size;
				Size size = new Size(s.Width, this.Size.Height
					- (this.textBoxXElevation.Top - (textBoxXLon.Bottom + 3)));

				this.Size = size;
			}

			// Outside UTM the zone box is hidden and each box takes the slot of the one above it;
			// the moves run bottom-up so each location is read before it is overwritten.
			if (CoordinateTransformFactory.currentCT.Type
						!= MapEngine.CoordinateTransformType.UTM)
			{
				this.textBoxXUTMZone.Visible = false;
				this.Height -= (this.textBoxXLat.Top - this.textBoxXUTMZone.Top);
				this.textBoxXElevation.Location = this.textBoxXLon.Location;
				this.textBoxXLon.Location = this.textBoxXLat.Location;
				this.textBoxXLat.Location = this.textBoxXUTMZone.Location;
			}

			if (!useEmptyValues || worldPoint.IsValid())
			{
				// The transform returns longitude at [0], latitude at [1] and, if it has one, the
				// zone at [2]; an empty list falls back to geographic strings.
				List<string> coordsInfo = CoordinateTransformFactory.currentCT.GetCoordinatesInfo(worldPoint.pos.x, worldPoint.pos.y);
				if (coordsInfo.Count == 0) 
				{
					coordsInfo = MapEngine.CoordinateTransformFactory.GeographicCT.GetCoordinatesInfo(worldPoint.pos.x, worldPoint.pos.y);
				}
				startLongitude = coordsInfo[0];
				startLatitude = coordsInfo[1];

				if (coordsInfo.Count > 2)
					startUTMZone = coordsInfo[2];
				else
					startUTMZone = "";

				// In UTM mode a point with no zone shows blank coordinates, and the start strings
				// are blanked too so Position's comparison still matches the boxes.
				if (textBoxXUTMZone.Visible
					&& startUTMZone == "")
				{
					startLongitude = "";
					startLatitude = "";
				}

				this.textBoxXLon.Text = startLongitude;
				this.textBoxXLat.Text = startLatitude;
				this.textBoxXUTMZone.Text = startUTMZone;
			}
			else
			{
				this.textBoxXLon.Text = "";
				this.textBoxXLat.Text = "";
				this.textBoxXUTMZone.Text = "";
				this.textBoxXElevation.Text = "";
			}



			if (!showElevation)
			{
				this.textBoxXElevation.Visible = false;
				this.Height = this.textBoxXElevation.Top;
			}
			else
			{
				// Elevations below -1000 are shown as 0, e.g. -5000 displays as the string for
				// 0.0.
				this.textBoxXElevation.Text = worldPoint.elevation < -1000.0 ? MeasureSystem.GetElevationString(0.0) :
					MeasureSystem.GetElevationString(worldPoint.elevation);
			}

			// In any non-geographic system the two coordinate boxes swap both screen position and
			// tab order.
			if (CoordinateTransformFactory.currentCT.Type
								!= CoordinateTransformType.Geographic)
			{
				Point p = textBoxXLat.Location;
				textBoxXLat.Location = this.textBoxXLon.Location;
				textBoxXLon.Location = p;

				int i = this.textBoxXLat.TabIndex;
				this.textBoxXLat.TabIndex = this.textBoxXLon.TabIndex;
				this.textBoxXLon.TabIndex = i;
			}

			this.textBoxXElevation.ReadOnly = readOnly;
			this.textBoxXLat.ReadOnly = readOnly;
			this.textBoxXLon.ReadOnly = readOnly;
			this.textBoxXUTMZone.ReadOnly = readOnly;

			// Hooked last, so the size changes made above do not reach OnResize.
			this.Resize += new EventHandler(OnResize);
		}

		/// <summary>
		/// Stretches all four boxes to the control's width and keeps the latitude box's height.
		/// </summary>
		void OnResize(object sender, EventArgs e)
		{
			Size s = this.textBoxXLat.Size;
			s.Width = this.Size.Width;
			this.textBoxXLat.Size = s;
			this.textBoxXLon.Size = s;
			this.textBoxXElevation.Size = s;
			this.textBoxXUTMZone.Size = s;
		}
		#endregion

		public string TitleText
		{
			get { return this.labelLocation.Text; }
			set { this.labelLocation.Text = value; }
		}

		// throws LocControlException in case of error
		public MapEngine.MPoint Position
		{
			get
			{
				// Checks run in order: all blank, unedited, zone, parse, system validity, then
				// zone consistency.
				if (useEmptyValues && textBoxXLat.Text == "" && textBoxXLon.Text == "" && textBoxXUTMZone.Text == "")
				{
					return MapEngine.MPoint.Invalid;
				}
				if( startLatitude == textBoxXLat.Text 
					&& startLongitude == textBoxXLon.Text
					&& startUTMZone == textBoxXUTMZone.Text)
				{
					return startPos;
				}
				// The typed zone must be accepted by SetCurrentUTMZone before the coordinates are
				// parsed.
				if (textBoxXUTMZone.Visible 
					&& !CoordinateTransformFactory.currentCT.SetCurrentUTMZone(textBoxXUTMZone.Text))
				{
					throw new LocControlException(Resources.stringCoordsErrWrongZoneName);
				}

				MapEngine.MPoint pt = new MPoint();
				CoordinatesError err = MapEngine.CoordinatesConvertor.ParseCoordinates(
					textBoxXLon.Text.Replace('°', ' '),	textBoxXLat.Text.Replace('°', ' '), ref pt);
				// A both-fields error is reported as a latitude error in geographic mode and as an
				// east error otherwise; any other error value falls through to the checks below.
				if (err != CoordinatesError.OK)
				{
					if (CoordinateTransformFactory.currentCT.Type
								== CoordinateTransformType.Geographic)
					{
						if(err == CoordinatesError.LatitudeError || err == CoordinatesError.LonAndLatError)
						{
							throw new LocControlException(Resources.stringCoordsErrWrongLat);
						}
						else if (err == CoordinatesError.LongitudeError)
						{
							throw new LocControlException(Resources.stringCoordsErrWrongLong);
						}
					}
					else
					{
						if (err == CoordinatesError.LongitudeError || err == CoordinatesError.LonAndLatError)
						{
							throw new LocControlException(Resources.stringCoordsErrWrongEast);
						}
						else if (err == CoordinatesError.LatitudeError)
						{
							throw new LocControlException(Resources.stringCoordsErrWrongNorth);
						}
					}
				}
				if (!MapEngine.CoordinatesConvertor.CSIsValidForCoordinates(pt.x, pt.y))
				{
					throw new LocControlException(Resources.stringCSIsNotValidForPoint);
				}

				// The zone worked out from the parsed point must equal the typed zone, ignoring
				// case, or the coordinates are rejected.
				if (CoordinateTransformFactory.currentCT.Type
						== CoordinateTransformType.UTM)
				{
					List<string> info = CoordinateTransformFactory.currentCT.GetCoordinatesInfo(pt.x, pt.y);

					if (info.Count < 3 || this.textBoxXUTMZone.Text.ToUpper() != info[2].ToUpper())
						throw new LocControlException(Resources.stringCoordsErrWrongCoords);
				}

				return pt;
			}
		}

		// throws LocControlException in case of error
		public int Elevation
		{
			get
			{
				if (!this.showElevation)
				{
					return 0;
				}
				if (this.textBoxXElevation.Text.Length == 0) return 0;
				try
				{
					// Rounds half up: 12.5 gives 13 and -12.5 gives -12.
					return (int)Math.Floor(MapEngine.CoordinatesConvertor.ParseElevation(this.textBoxXElevation.Text) + 0.5);
				}
				catch
				{
					if (this.textBoxXElevation.Text == null
						|| this.textBoxXElevation.Text == "")
					{
						return 0;
					}
					throw new LocControlException(Resources.stringCoordsErrWrongElevation);
				}
			}
		}

		#region Location control focusing

		public void FocusUTMZone()
		{
			this.textBoxXUTMZone.Focus();
		}

		public void FocusElevation()
		{
			this.textBoxXElevation.Focus();
		}

		public void FocusLatitude()
		{
			this.textBoxXLat.Focus();
		}

		public void FocusLongitude()
		{
			this.textBoxXLon.Focus();
		}

		/// <summary>
		/// Hides Control.Focus, so a call made through a Control reference does not reach this
		/// method.
		/// </summary>
		public new void Focus()
		{
			if (this.textBoxXUTMZone.Visible && !CoordinateTransformFactory.currentCT.SetCurrentUTMZone(this.textBoxXUTMZone.Text))
			{
				this.textBoxXUTMZone.Focus();
				return;
			}

				// Coordinates are parsed only when edited, so unedited text never draws focus.
				if (startLatitude != textBoxXLat.Text 
					|| startLongitude != textBoxXLon.Text 
					|| startUTMZone != textBoxXUTMZone.Text)
				{
					MapEngine.MPoint pt = new MPoint();
					CoordinatesError err = MapEngine.CoordinatesConvertor.ParseCoordinates(
						textBoxXLon.Text.Replace('°', ' '), textBoxXLat.Text.Replace('°', ' '), ref pt);

					if (CoordinateTransformFactory.currentCT.Type 
							== CoordinateTransformType.Geographic)
					{
						if (err == CoordinatesError.LatitudeError || err == CoordinatesError.LonAndLatError)
						{
							textBoxXLat.Focus();
							return;
						}
						else if (err == CoordinatesError.LongitudeError)
						{
							textBoxXLon.Focus();
							return;
						}
					}
					else
					{
						if (err == CoordinatesError.LongitudeError || err == CoordinatesError.LonAndLatError)
						{
							textBoxXLon.Focus();
							return;
						}
						else if (err == CoordinatesError.LatitudeError)
						{
							textBoxXLat.Focus();
							return;
						}
					}
				}

			try
			{
				// Read only for its exception: a bad elevation moves focus to that box.
				int elev = this.Elevation;
			}
			catch
			{
				textBoxXElevation.Focus();
				return;
			}

			if (this.textBoxXUTMZone.Visible)
			{
				this.textBoxXUTMZone.Focus();
				return;
			}
			this.textBoxXLat.Focus();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocCoordsControl));
			this.textBoxXLat = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.textBoxXLon = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.textBoxXElevation = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.labelLocation = new DevComponents.DotNetBar.LabelX();
			this.textBoxXUTMZone = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.SuspendLayout();
			// 
			// textBoxXLat
			// 
			this.textBoxXLat.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxXLat, "textBoxXLat");
			this.textBoxXLat.Name = "textBoxXLat";
			// 
			// textBoxXLon
			// 
			this.textBoxXLon.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxXLon, "textBoxXLon");
			this.textBoxXLon.Name = "textBoxXLon";
			// 
			// textBoxXElevation
			// 
			this.textBoxXElevation.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxXElevation, "textBoxXElevation");
			this.textBoxXElevation.Name = "textBoxXElevation";
			// 
			// labelLocation
			// 
			resources.ApplyResources(this.labelLocation, "labelLocation");
			this.labelLocation.Name = "labelLocation";
			// 
			// textBoxXUTMZone
			// 
			this.textBoxXUTMZone.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxXUTMZone, "textBoxXUTMZone");
			this.textBoxXUTMZone.Name = "textBoxXUTMZone";
			// 
			// LocCoordsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBoxXUTMZone);
			this.Controls.Add(this.labelLocation);
			this.Controls.Add(this.textBoxXElevation);
			this.Controls.Add(this.textBoxXLon);
			this.Controls.Add(this.textBoxXLat);
			this.Name = "LocCoordsControl";
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// Carries a resource message from Position or Elevation describing which field failed.
	/// </summary>
	public class LocControlException : System.Exception
	{
		public LocControlException() : base() { }
		public LocControlException(System.String message) : base(message) { }
		public LocControlException(System.String message, System.Exception innerException) : base(message, innerException) { }
	}
}
