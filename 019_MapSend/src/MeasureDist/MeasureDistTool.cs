/*
 * Runs an interactive distance measurement on the map. Each committed click extends a polyline
 * drawn through LinearObject3D, adds the straight-line length from the previous node to a running
 * total, and recomputes the area enclosed by the nodes. Between clicks, SetTempNode previews the
 * next leg to the cursor and its heading. A measurement stays open until StopMeasure; the next
 * AddNode after that, or after Clear, starts a fresh one. Results go either to a MeasureResults
 * panel or to a tooltip, as chosen by resType, and are reformatted whenever the unit system
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MapSend.MeasureDist
{
	public class MeasureDistTool
	{
		private MainMapView mapView;
		/// <summary>
		/// Committed vertices in click order, kept in step with line3D by AddNode. The temporary
		/// cursor node is never added here, so CalculateArea sees only committed points.
		/// </summary>
		private List<MapEngine.MPoint> nodes = new List<MapEngine.MPoint>();
		private MapEngine.LinearObject3D line3D;
		/// <summary>
		/// True before the first node and after StopMeasure or Clear. AddNode reads it to decide
		/// whether to start a new measurement, and SetTempNode ignores the cursor while it is set.
		/// </summary>
		private bool isStoped = true;

		private MapSendContext mapsendContext;

		/// <summary>
		/// Sum of committed legs only; the preview leg is added at display time in SetTempNode.
		/// </summary>
		private double distance = 0;
		/// <summary>
		/// AddNode resets this to -1 on a new measurement so the first node shows 0 legs: nodes A,
		/// B and C give -1 + 3 = 2.
		/// </summary>
		private int legs = 0;
		/// <summary>
		/// Length of the preview leg from lastAddedNode to the cursor. It is zero whenever no
		/// preview is pending, and OnMeasureSystemChanged relies on that to decide whether to show
		/// an azimuth.
		/// </summary>
		private double legDistance = 0;
		private MapEngine.MPoint tempNode;
		/// <summary>
		/// Starts at the value that GetDistanceFromLastPoint treats as no previous point, so the
		/// first node adds nothing to distance.
		/// </summary>
		private MapEngine.MPoint lastAddedNode = new MapEngine.MPoint(1000, 1000);

		private ToolTip simpleToolTip;
		private Point curTooltipPos = new Point();

		/// <summary>
		/// Selects the output surface. The constructor creates only the matching control, and every
		/// display method branches on this same field.
		/// </summary>
		EResultOutput resType = EResultOutput.ERO_CONTROL;
		private MeasureResults resultControl = null;

		public MeasureDistTool(MapSendContext context, MainMapView map)
		{
			this.mapView = map;
			this.mapsendContext = context;
			line3D = new MapEngine.LinearObject3D(map.MapView, Color.FromArgb(0xfd, 0x9d, 0x06), true);

			if (resType == EResultOutput.ERO_TOOLTIP)
			{
				simpleToolTip = new ToolTip();
				simpleToolTip.Active = true;
				simpleToolTip.ShowAlways = true;
				simpleToolTip.ToolTipTitle = Properties.Resources.stringCommonDistance;
				Color tColor = Color.FromArgb(110, 151, 230);
				simpleToolTip.BackColor = tColor;
				simpleToolTip.Hide(MainFrame2007.Instance);
			}
			else
			{
				resultControl = new MeasureResults();
				resultControl.Hide();
			}

			// Lets OnMeasureSystemChanged reformat the shown values in the new units.
			MapEngine.MeasureSystem.MeasureSystemChanged += OnMeasureSystemChanged;
		}

		public MeasureResults MeasureResultsControl
		{
			get { return resultControl; }
		}

		/// <summary>
		/// Discards the measurement, hides the results and redraws the map so the erased line
		/// disappears.
		/// </summary>
		public void Clear()
		{
			line3D.Clear();
			isStoped = true;
			nodes.Clear();
			if (resType == EResultOutput.ERO_TOOLTIP)
				simpleToolTip.Hide(MainFrame2007.Instance);
			else
				resultControl.Hide();
			mapView.MapView.DrawMap(true);
		}

		public bool Stopped
		{
			get { return isStoped; }
		}

		public void AddNode(MapEngine.MPoint3D pos)
		{
			// First node after a stop: wipe the old line and counters, and reset lastAddedNode so
			// this node is measured as the first.
			if (isStoped == true)
			{
				line3D.Clear();
				nodes.Clear();
				lastAddedNode = new MapEngine.MPoint(1000, 1000);
				distance = 0;
				legs = -1;
				isStoped = false;
			}
			line3D.AddNode(pos.pos);
			nodes.Add(pos.pos);

			// Must run before lastAddedNode is replaced below, because it measures from the
			// previous node.
			distance += GetDistanceFromLastPoint(pos.pos);

			// The new node sits where the preview leg ended, so no leg is pending until the cursor
			// moves again.
			legDistance = 0;

			legs++;

			string distance_string = MapEngine.MeasureSystem.GetDistanceString(distance);
			string legdistance_string = MapEngine.MeasureSystem.GetDistanceString(legDistance);
			string area_string = MapEngine.MeasureSystem.GetAreaString(CalculateArea());
			lastAddedNode = pos.pos;

			if (resType == EResultOutput.ERO_TOOLTIP)
			{
				// The tooltip is placed 5 px right of and below the cursor. SetTempNode and unit
				// changes reuse this spot, so the tooltip stays put until the next click.
				curTooltipPos = Cursor.Position;
				curTooltipPos.X += 5;
				curTooltipPos.Y += 5;
				simpleToolTip.Show(distance_string, MainFrame2007.Instance, curTooltipPos.X, curTooltipPos.Y);
			}
			else
			{
				resultControl.SetTotalDist(distance_string);
				resultControl.SetLegs(legs);
				resultControl.SetLegDist(legdistance_string);
				resultControl.SetArea(area_string);

				if (resultControl.Visible == false)
					resultControl.Show();
			}
		}

		/// <summary>
		/// Previews the leg to the cursor while a measurement is open. The total shown is distance
		/// + legDistance: with 3 km committed and the cursor 0.5 km past the last node, it shows
		/// 3.5 km total and a 0.5 km leg. An invalid position drops the preview line instead.
		/// </summary>
		public void SetTempNode(MapEngine.MPoint3D pos)
		{
			if (isStoped == false)
			{
				if (pos.IsValid())
				{
					tempNode = pos.pos;

					line3D.SetTempNode(tempNode);

					legDistance = GetDistanceFromLastPoint(tempNode);

					string distance_string = MapEngine.MeasureSystem.GetDistanceString(distance + legDistance);
					string legdistance_string = MapEngine.MeasureSystem.GetDistanceString(legDistance);
					string azimuth_string = Calculations.GetHeading(lastAddedNode, tempNode);

					if (resType == EResultOutput.ERO_TOOLTIP)
					{
						simpleToolTip.Show(distance_string, MainFrame2007.Instance, curTooltipPos.X, curTooltipPos.Y);
					}
					else
					{
						resultControl.SetTotalDist(distance_string);
						resultControl.SetLegDist(legdistance_string);
						resultControl.SetAzimuth(azimuth_string);

						if (resultControl.Visible == false)
							resultControl.Show();
					}
				}
				else
				{
					line3D.RemoveTempNode();
				}
			}
		}

		public void RemoveTempNode()
		{
			line3D.RemoveTempNode();
		}

		/// <summary>
		/// Ends the measurement but keeps the line and the results. The totals fall back to
		/// committed values and the azimuth is hidden, since no leg is pending.
		/// </summary>
		public void StopMeasure()
		{
			line3D.RemoveTempNode();

			// Важно ! Обнулить temp line
			resultControl.SetTotalDist(MapEngine.MeasureSystem.GetDistanceString(distance));

			legDistance = 0;

			resultControl.SetLegDist(MapEngine.MeasureSystem.GetDistanceString(legDistance));
			resultControl.HideAzimuth();

			isStoped = true;
		}

		/// <summary>
		/// Reformats the stored totals in the new units; it does nothing while the line is empty.
		/// </summary>
		private void OnMeasureSystemChanged(object sender, EventArgs e)
		{
			if (line3D.GetSize() > 0)
			{
				string distance_string = MapEngine.MeasureSystem.GetDistanceString(distance);
				string legdistance_string = MapEngine.MeasureSystem.GetDistanceString(legDistance);
				string area_string = MapEngine.MeasureSystem.GetAreaString(CalculateArea());

				if (resType == EResultOutput.ERO_TOOLTIP)
				{
					simpleToolTip.Show(distance_string, MainFrame2007.Instance, curTooltipPos.X, curTooltipPos.Y);
				}
				else
				{
					resultControl.SetTotalDist(distance_string);
					resultControl.SetLegDist(legdistance_string);
					resultControl.SetArea(area_string);

					// legDistance is non-zero only while a preview leg exists, so the azimuth is
					// shown only then.
					if (legDistance != 0)
						resultControl.SetAzimuth(Calculations.GetHeading(lastAddedNode, tempNode));

					if (resultControl.Visible == false)
						resultControl.Show();
				}
			}
		}

		/// <summary>
		/// Straight-line length between the given point and the last committed node, or 0 when
		/// there is no committed node yet.
		/// </summary>
		private double GetDistanceFromLastPoint(MapEngine.MPoint pos)
		{
			if (lastAddedNode.IsValid() == false)   // Если это первая точка.
				return 0;

			return Calculations.GetIntervalLength(pos.x, pos.y, lastAddedNode.x, lastAddedNode.y);
		}

		private double CalculateArea()
		{
			return Calculations.CalculateArea(nodes);
		}
	}
}
