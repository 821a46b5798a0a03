/*
 * Shows live position, elevation, speed and heading from NMEA events, plus a satellite column
 * count for the diagram. Each GPS handler returns if the control is disposed and re-posts itself
 * to the UI thread with BeginInvoke. Accepted RMC messages and every fix are stored, and SetData
 * picks one source. It uses an RMC less than two seconds old. Otherwise it uses the newest fix and
 * earlier fixes to derive speed and heading. OnMeasureSystemChanged sets the captions and decides
 * which value label gets X and which gets Y.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MapEngine;
using MapSend.Communication;
using MapSend.Geocaches;
using MapSend.Utils;
using MapSend.Properties;
using Waypoint = UserObjectsBase.Waypoint;

namespace MapSend.LeftControlPanel
{
	public class SatellitesControl2 : UserControl
	{
	    private IContainer components;

        #region Designed Code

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SatellitesControl2));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.labelHeadingValue = new DevComponents.DotNetBar.LabelX();
            this.labelHeading = new DevComponents.DotNetBar.LabelX();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.labelSpeedValue = new DevComponents.DotNetBar.LabelX();
            this.labelSpeed = new DevComponents.DotNetBar.LabelX();
            this.labelUTM = new DevComponents.DotNetBar.LabelX();
            this.labelUTMValue = new DevComponents.DotNetBar.LabelX();
            this.labelCoordinates1Value = new DevComponents.DotNetBar.LabelX();
            this.labelCoordinates2 = new DevComponents.DotNetBar.LabelX();
            this.labelCoordinates2Value = new DevComponents.DotNetBar.LabelX();
            this.labelElevation = new DevComponents.DotNetBar.LabelX();
            this.labelElevationValue = new DevComponents.DotNetBar.LabelX();
            this.labelCoordinates1 = new DevComponents.DotNetBar.LabelX();
            this.diagrammControl = new MapSend.LeftControlPanel.DiagrammControl();
            this.compassControl = new MapSend.LeftControlPanel.CompassControll();
            this.panel1.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelRight);
            this.panel1.Controls.Add(this.panelLeft);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.labelHeadingValue);
            this.panelRight.Controls.Add(this.labelHeading);
            resources.ApplyResources(this.panelRight, "panelRight");
            this.panelRight.Name = "panelRight";
            // 
            // labelHeadingValue
            // 
            this.labelHeadingValue.BackColor = SystemColors.Window;
            resources.ApplyResources(this.labelHeadingValue, "labelHeadingValue");
            this.labelHeadingValue.ForeColor = SystemColors.WindowText;
            this.labelHeadingValue.Name = "labelHeadingValue";
            this.labelHeadingValue.TextAlignment = StringAlignment.Center;
            // 
            // labelHeading
            // 
            resources.ApplyResources(this.labelHeading, "labelHeading");
            this.labelHeading.Name = "labelHeading";
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.labelSpeedValue);
            this.panelLeft.Controls.Add(this.labelSpeed);
            resources.ApplyResources(this.panelLeft, "panelLeft");
            this.panelLeft.Name = "panelLeft";
            // 
            // labelSpeedValue
            // 
            this.labelSpeedValue.BackColor = SystemColors.Window;
            resources.ApplyResources(this.labelSpeedValue, "labelSpeedValue");
            this.labelSpeedValue.ForeColor = SystemColors.WindowText;
            this.labelSpeedValue.Name = "labelSpeedValue";
            this.labelSpeedValue.TextAlignment = StringAlignment.Center;
            // 
            // labelSpeed
            // 
            resources.ApplyResources(this.labelSpeed, "labelSpeed");
            this.labelSpeed.Name = "labelSpeed";
            // 
            // labelUTM
            // 
            resources.ApplyResources(this.labelUTM, "labelUTM");
            this.labelUTM.Name = "labelUTM";
            // 
            // labelUTMValue
            // 
            this.labelUTMValue.BackColor = SystemColors.Window;
            resources.ApplyResources(this.labelUTMValue, "labelUTMValue");
            this.labelUTMValue.ForeColor = SystemColors.WindowText;
            this.labelUTMValue.Name = "labelUTMValue";
            // 
            // labelCoordinates1Value
            // 
            this.labelCoordinates1Value.BackColor = SystemColors.Window;
            resources.ApplyResources(this.labelCoordinates1Value, "labelCoordinates1Value");
            this.labelCoordinates1Value.ForeColor = SystemColors.WindowText;
            this.labelCoordinates1Value.Name = "labelCoordinates1Value";
            // 
            // labelCoordinates2
            // 
            resources.ApplyResources(this.labelCoordinates2, "labelCoordinates2");
            this.labelCoordinates2.Name = "labelCoordinates2";
            // 
            // labelCoordinates2Value
            // 
            this.labelCoordinates2Value.BackColor = SystemColors.Window;
            resources.ApplyResources(this.labelCoordinates2Value, "labelCoordinates2Value");
            this.labelCoordinates2Value.ForeColor = SystemColors.WindowText;
            this.labelCoordinates2Value.Name = "labelCoordinates2Value";
            // 
            // labelElevation
            // 
            resources.ApplyResources(this.labelElevation, "labelElevation");
            this.labelElevation.Name = "labelElevation";
            // 
            // labelElevationValue
            // 
            this.labelElevationValue.BackColor = SystemColors.Window;
            resources.ApplyResources(this.labelElevationValue, "labelElevationValue");
            this.labelElevationValue.ForeColor = SystemColors.WindowText;
            this.labelElevationValue.Name = "labelElevationValue";
            // 
            // labelCoordinates1
            // 
            resources.ApplyResources(this.labelCoordinates1, "labelCoordinates1");
            this.labelCoordinates1.Name = "labelCoordinates1";
            // 
            // diagrammControl
            // 
            resources.ApplyResources(this.diagrammControl, "diagrammControl");
            this.diagrammControl.Name = "diagrammControl";
            this.diagrammControl.TabStop = false;
            // 
            // compassControl
            // 
            resources.ApplyResources(this.compassControl, "compassControl");
            this.compassControl.Name = "compassControl";
            this.compassControl.TabStop = false;
            // 
            // SatellitesControl2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.compassControl);
            this.Controls.Add(this.diagrammControl);
            this.Controls.Add(this.labelElevationValue);
            this.Controls.Add(this.labelElevation);
            this.Controls.Add(this.labelCoordinates2Value);
            this.Controls.Add(this.labelCoordinates2);
            this.Controls.Add(this.labelCoordinates1Value);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelCoordinates1);
            this.Controls.Add(this.labelUTMValue);
            this.Controls.Add(this.labelUTM);
            this.Name = "SatellitesControl2";
            this.Resize += new System.EventHandler(this.SatellitesControl2_Resize);
            this.panel1.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelCoordinates1Value;
		private DevComponents.DotNetBar.LabelX labelCoordinates2;
		private DevComponents.DotNetBar.LabelX labelCoordinates2Value;
		private DevComponents.DotNetBar.LabelX labelElevation;
		private DevComponents.DotNetBar.LabelX labelElevationValue;
		private DevComponents.DotNetBar.LabelX labelHeading;
		private DevComponents.DotNetBar.LabelX labelSpeed;
		private DevComponents.DotNetBar.LabelX labelHeadingValue;
		private DevComponents.DotNetBar.LabelX labelSpeedValue;
		private DevComponents.DotNetBar.LabelX labelCoordinates1;

		private Panel panel1;
		private DevComponents.DotNetBar.LabelX labelUTM;
		private DevComponents.DotNetBar.LabelX labelUTMValue;
		private DiagrammControl diagrammControl;
		private Panel panelRight;
		private Panel panelLeft;
		private CompassControll compassControl;

		/// <summary>
		/// Fixes are appended in arrival order, so the last element is the newest. Because rmcTime
		/// starts at MinValue, SetData uses the fix-based path until the first accepted RMC
		/// arrives.
		/// </summary>
		List<NMEA.GPSFix> fixes;
		NMEA.GPSGPRMC rmcMessage;
		DateTime rmcTime = DateTime.MinValue;

		/// <summary>
		/// These point at one of the two coordinate value labels and are null until
		/// OnMeasureSystemChanged runs.
		/// </summary>
		DevComponents.DotNetBar.LabelX labelCoordX;
		DevComponents.DotNetBar.LabelX labelCoordY;

		public SatellitesControl2()
		{
			InitializeComponent();
            // Called before the NMEA subscriptions, so labelCoordX and labelCoordY are set before
            // any event reaches SetData.
            OnMeasureSystemChanged(this, EventArgs.Empty);
			NMEA.GPSFixReceived += GPSFixReceived;
			MeasureSystem.MeasureSystemChanged += OnMeasureSystemChanged;
            NMEA.NMEAStop += NMEAStop;
			fixes = new List<NMEA.GPSFix>();
			NMEA.GPGSAReceived += GPGSAReceived;
			NMEA.GPRMCReceived += GPRMCReceived;
		}

		private void GPGSAReceived(NMEA.GPSGPGSA gpgsa)
		{
			if (this.IsDisposed)
				return;
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new NMEA.GPSGPGSAEventHandler(GPGSAReceived), gpgsa);
				return;
			}
			// The column count is the number of satellite IDs minus two, floored at zero. For
			// example, 14 IDs give 12 columns and 1 ID gives 0. The diagram is repainted only when
			// the count changes.
			int columnCount = gpgsa.SatelliteId.Count - 2;
			if (columnCount < 0)
				columnCount = 0;
			if (diagrammControl.columnCount == columnCount)
				return;

			diagrammControl.columnCount = columnCount;
            diagrammControl.Invalidate();
		}

		private void GPRMCReceived(NMEA.GPSGPRMC gprmc)
		{
			if (this.IsDisposed)
				return;
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new NMEA.GPSGPRMCEventHandler(GPRMCReceived), gprmc);
				return;
			}
			// Mode V messages are ignored and rmcTime is not refreshed, so SetData falls back to
			// the fixes once the last accepted RMC is two seconds old.
			if (gprmc.mode == NMEA.GPSGPRMC.MessageMode.V)
			{
                return;
			}
			rmcMessage = gprmc;
			rmcTime = DateTime.Now;
			SetData();
		}

		private void OnMeasureSystemChanged(object sender, EventArgs e)
		{
            string divider = (Thread.CurrentThread.CurrentUICulture.Name.ToLower() == "fr-fr") ? " :" : ":";
			this.labelSpeed.Text = Resources.stringCommonSpeed+", " + MeasureSystem.CurrentMeasureUnit.speedUnitName + divider;
			if (MeasureSystem.CurrentPoleEnum == PoleEnum.True)
				this.labelHeading.Text = Resources.stringHeading +", °t:";
			else
				this.labelHeading.Text = Resources.stringHeading+", °m:";
			// The UTM row is shown only for the UTM transform, and SetData checks its visibility
			// to decide whether to blank the coordinates.
			if (CoordinateTransformFactory.currentCT.Type == CoordinateTransformType.UTM)
			{
                this.labelUTM.Show();
                this.labelUTMValue.Show();
			}
			else
			{
                this.labelUTM.Hide();
                this.labelUTMValue.Hide();
			}
			// In geographic mode the first row holds latitude, which is Y. Otherwise the first row
			// holds easting, which is X. The X/Y label references are swapped to match.
			if (CoordinateTransformFactory.currentCT.Type == CoordinateTransformType.Geographic)
			{
				this.labelCoordinates1.Text = Resources.stringCoordsLatitude + divider;
				this.labelCoordinates2.Text = Resources.stringCoordsLongitude + divider;
				labelCoordX = this.labelCoordinates2Value;
				labelCoordY = this.labelCoordinates1Value;
			}
			else
			{
				this.labelCoordinates1.Text = Resources.stringCoordsEasting + divider;
				this.labelCoordinates2.Text = Resources.stringCoordsNorthing + divider;
				labelCoordX = this.labelCoordinates1Value;
				labelCoordY = this.labelCoordinates2Value;
			}
		}

		private void GPSFixReceived(NMEA.GPSFix fix)
		{
			if (this.IsDisposed)
				return;
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new NMEA.GPSFixEventHandler(GPSFixReceived), fix);
				return;
			}
			fixes.Add(fix.Clone());
			SetData();
		}

		private void SetData()
		{
			List<string> l_coordinates = null;
			string x = "";
			string y = "";
			string utm = "";
			// if we have valid data recently, show it
			TimeSpan timeFromLastRMC = DateTime.Now - rmcTime;
			// An RMC accepted at 10:00:00.0 and a fix at 10:00:01.5 give 1.5 s, so the RMC data is
			// shown.
			if (timeFromLastRMC.TotalSeconds < 2.0)
			{
				l_coordinates = CoordinateTransformFactory.currentCT.GetCoordinatesInfo(rmcMessage.longitude
					, rmcMessage.latitude);
                
				// If the current transform returns no entries, geographic coordinates are used
				// instead. A third entry, when present, goes to the UTM label. If that label is
				// visible but has no third entry, X and Y are blanked too.
				if (l_coordinates.Count == 0)
					l_coordinates = CoordinateTransformFactory.GeographicCT.GetCoordinatesInfo(rmcMessage.longitude
						, rmcMessage.latitude);
				x = l_coordinates[0];
				y = l_coordinates[1];
				if (l_coordinates.Count > 2)
					utm = l_coordinates[2];
				if (labelUTMValue.Visible && utm == "")
				{
					x = "";
					y = "";
				}
				this.labelCoordX.Text = x;
				this.labelCoordY.Text = y;
                
				this.labelUTMValue.Text = utm;

				if (fixes.Count > 0)
				{
                    this.labelElevationValue.Text = MeasureSystem.GetElevationString(fixes[fixes.Count - 1].altitude);
                }
				double speed = MeasureSystem.KmHrToCurrentSpeedUnits(rmcMessage.speed);
                this.labelSpeedValue.Text = Math.Round(speed).ToString();

                // Course is in radians. A course of π/2 shows 90, and the compass gets 2π − π/2 =
                // 3π/2.
                this.labelHeadingValue.Text = Math.Round(180.0 * rmcMessage.course / Math.PI).ToString();

                this.compassControl.Heading = 2.0 * Math.PI - rmcMessage.course;
                this.compassControl.ValidHeading = true;
				this.compassControl.Invalidate();
				return;
			}
			// otherwise determine the data by our calculations
			if (fixes.Count == 0)
			{
				return;
			}

			// Fallback path: position and elevation come from the newest fix. Speed and heading
			// need at least two fixes.
			int number = fixes.Count - 1;
			NMEA.GPSFix fix = fixes[number];
			l_coordinates = CoordinateTransformFactory.currentCT.GetCoordinatesInfo(fix.longitude, fix.latitude);
			if (l_coordinates.Count == 0)
				l_coordinates = CoordinateTransformFactory.GeographicCT
					.GetCoordinatesInfo(fix.longitude, fix.latitude);
			x = l_coordinates[0];
			y = l_coordinates[1];
			utm = "";
			if (l_coordinates.Count > 2)
				utm = l_coordinates[2];
			if (labelUTMValue.Visible && utm == "")
			{
				x = "";
				y = "";
			}
			this.labelCoordX.Text = x;
			this.labelCoordY.Text = y;
			this.labelUTMValue.Text = utm;
            this.labelElevationValue.Text = MeasureSystem.GetElevationString(fix.altitude);                
            if (fixes.Count < 2)
			{
				return;
			}

			bool validHeading = false;
			bool validSpeed = false;
			// The newest fix stays fixed while the loop walks back through earlier fixes, so a
			// longer baseline is tried until one decides. Speed is 0.001 × length / hours, then
			// treated as km/h. For example, 10 over 5 s (0.00139 h) gives 7.2. Zero elapsed time
			// leaves the speed at 0.
			for (; number > 0; number--)
			{
				NMEA.GPSFix pred = fixes[number-1];
				double length = Calculations.GetIntervalLength(pred.longitude, pred.latitude, fix.longitude, fix.latitude);
				timeFromLastRMC = fix.timeStamp - pred.timeStamp;
				double speed = 0;
				if (timeFromLastRMC.TotalHours > 0)
				{
					speed = 0.001 * length / timeFromLastRMC.TotalHours;
				}
				// Below 2, speed shows 0 and heading is invalid. This also stops the loop.
				if (speed < 2.0)
				{
                    this.labelSpeedValue.Text = "0";
					validHeading = false;
					validSpeed = true;
					break;
				}
				// if the distance to the last point is more than 3 meters, we are moving
				if (length > 3)
				{
					// calculate heading
					MPoint p, s;
					p.x = pred.longitude;
					p.y = pred.latitude;
					s.x = fix.longitude;
					s.y = fix.latitude;
					double heading = Calculations.CalculateHeading(p, s);
					speed = MeasureSystem.KmHrToCurrentSpeedUnits(speed);
					if (fix.fixQuality > 0)
					{
                        this.labelSpeedValue.Text = Math.Round(speed).ToString();
                        this.labelHeadingValue.Text = Math.Round(180.0 * heading / Math.PI).ToString();
                        this.compassControl.Heading = 2.0 * Math.PI - heading;
						validHeading = true;
						validSpeed = true;
					}
					else
					{
                        this.labelSpeedValue.Text = "";
                        this.labelHeadingValue.Text = "";
						validHeading = false;
						validSpeed = false;
					}
					// Beyond 1000 fixes, entries before number − 5 are dropped. Number is the
					// matched predecessor's index, so a match at 998 keeps the list from index
					// 993.
					if (fixes.Count > 1000)
					{
						FreeFixes(number - 5);
					}

					break;
				}
			}

			// Any value not marked valid is shown empty.
			if (!validHeading)
			{
                this.labelHeadingValue.Text = "";
			}
			if (!validSpeed)
			{
                this.labelSpeedValue.Text = "";
			}
            this.compassControl.ValidHeading = validHeading;
			this.compassControl.Invalidate();
		}

		private void FreeFixes(int number)
		{
			// A negative start index leaves the list unchanged. Otherwise a new list holds the
			// fixes from that index to the end.
			if (number < 0)
				return;

			List<NMEA.GPSFix> temp = new List<NMEA.GPSFix>();
			for (int i = number; i < fixes.Count; i++)
			{
				temp.Add(fixes[i]);
			}
			fixes = temp;
		}

		private void SatellitesControl2_Resize(object sender, EventArgs e)
		{
			// Each half panel gets half the width minus 6. For example, a width of 300 gives 144
			// each.
			this.panelLeft.Width = this.Width / 2 - 6;
            this.panelRight.Width = this.Width / 2 - 6;
		}

		private void NMEAStop(object sender, EventArgs e)
		{
            // This blanks all values, resets the diagram columns and marks the compass heading
            // invalid. The stored fixes and rmcTime are left as they are.
            this.labelUTMValue.Text = "";
            this.labelCoordX.Text = "";
            this.labelCoordY.Text = "";
            this.labelElevationValue.Text = "";
            this.labelSpeedValue.Text = "";
            this.labelHeadingValue.Text = "";
			diagrammControl.columnCount = 0;
			compassControl.Heading = 0;
			compassControl.ValidHeading = false;
		}
	}
}
