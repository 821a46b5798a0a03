/*
 * Plays back a recorded track on the map by simulating time. The track's points are copied into a
 * list sorted by time, each with its distance from the start. A WinForms timer then moves a
 * simulated clock forward on each tick, scaled by the speed slider. Position, altitude, heading,
 * speed and odometer are interpolated between the two points around that clock and shown in
 * labels, while a model marker is moved on the map. All handlers share vptList, curVptNo,
 * timeAtPoint, totalDistance and the isPlaying/isFinished flags, which PlayTrack sets up first;
 * the step buttons, the progress slider and outside events adjust that state and stop or restart
 * the timer.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;


using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using UserObjectsBase;
using MapEngine;
using MapSend.Utils;

namespace MapSend.Tracks
{
	/// <summary>
	/// Track Player
	/// </summary>
	public class TrackPlayer : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Copy of one track point kept in the order it had in the track (index), with latitude
		/// stored as recorded; every map point built from it uses -latitude as y.
		/// </summary>
		private class TrackViaPoint
		{
			public int index;
			public DateTime timeStamp;
			public double longitude;
			public double latitude;
			public double altitude;
			
			/// <summary>
			/// Distance from the first point to this one along the sorted list, filled in by
			/// InitPlaying; differences of it give segment lengths for speed and the odometer.
			/// </summary>
			public double distance;

			public TrackViaPoint()
			{

			}
		}

		/// <summary>
		/// Track viapoint comparer. Used for sorting trackmodels.
		/// </summary>
		private class TrackViaPointComparer : IComparer<TrackPlayer.TrackViaPoint>
		{
			/// <summary>
			/// Orders by timestamp and breaks ties with the original index, so points with equal
			/// times keep their track order; e.g. two points at the same second with index 7 and 3
			/// sort as 3 then 7, which List.Sort alone would not guarantee.
			/// </summary>
			public int Compare(TrackPlayer.TrackViaPoint vpt1, TrackPlayer.TrackViaPoint vpt2)
			{
				int res = DateTime.Compare(vpt1.timeStamp, vpt2.timeStamp);
				if(res == 0)
				{
					/// if timestamp of two points are equal compare indexes
					if (vpt1.index < vpt2.index)
					{
						res = -1;
					}
					else if (vpt1.index > vpt2.index)
					{
						res = 1;
					}
					else
					{
						res = 0;
					}
				}
				return res;
			}
		}

		private MapSendContext context = null;
		private TrackManager manager;
		private MainMapView mainView;
		private ModelManager modelManager;

		private Track activeTrack = null;
		
		private System.Windows.Forms.Timer timer = null;
		/// <summary>
		/// Simulated clock of the playback; it lies between the timestamps of vptList[curVptNo - 1]
		/// and vptList[curVptNo] while playing.
		/// </summary>
		private DateTime timeAtPoint;
		/// <summary>
		/// Index of the next point: the current segment runs from vptList[curVptNo - 1] to
		/// vptList[curVptNo], and curVptNo == vptList.Count means the end was reached.
		/// </summary>
		private int curVptNo;
		/// <summary>
		/// Distance at the start of the current segment; SetPositionOnMap adds the part of the
		/// segment already covered.
		/// </summary>
		private double totalDistance;

		private bool isPlaying = false;
		/// <summary>
		/// Set by OnVisibleAreaChanged when the map hides the model, so the model is put back once
		/// its position is in view again.
		/// </summary>
		private bool isModelInvisible = false;
		private bool isFinished = true;
		/// <summary>
		/// Raised around programmatic writes to sliderProgress.Value so sliderProgress_ValueChanged
		/// ignores them and does not jump the playback.
		/// </summary>
		private bool isFromCode = false;

		private List<TrackViaPoint> vptList = new List<TrackViaPoint>();
		#region

		public TrackPlayer(MapSendContext context, TrackManager manager, MainMapView mainView)
		{
			this.InitializeComponent();
			
			//to adiust labelPos control
			Label lab = new Label();
			lab.AutoSize = true;
			lab.Text = string.Format(Properties.Resources.stringTrackPlayerProgress, "55555", "55555");

			// Measures the progress text filled with five-digit placeholders; if it is wider than
			// labelPos, the slider is moved right and narrowed by the difference so the label can
			// grow without overlapping it.
			int labProg = lab.PreferredWidth;
			if (labProg > labelPos.Width)
			{
				sliderProgress.Left += (labProg - labelPos.Width);
				sliderProgress.Width -= (labProg - labelPos.Width);
				labelPos.Width = labProg;
			}

			this.context	= context;
			this.manager	= manager;
			this.mainView	= mainView;

			this.modelManager = new ModelManager(this.mainView);

			timer = new System.Windows.Forms.Timer();
			timer.Tick += new EventHandler(OnTimer);
			timer.Stop();
			
			this.context.UserDataChanged += new UserDataChangedEventHandler(this.OnUserDataChanged);
			MeasureSystem.MeasureSystemChanged += new EventHandler(OnMeasureSystemChanged);
			mainView.MapView.VisibleAreaChanged += new EventHandler(this.OnVisibleAreaChanged);
			// Called directly to set the speed label from the slider's starting value before any
			// user change.
			this.sliderSpeed_ValueChanged(null, null);
		}

		/// <summary>
		/// Stops playback and forgets the track; the map's model is cleared and redrawn only when
		/// GPS logging is inactive, and a new ModelManager replaces the old one.
		/// </summary>
		public void Clear()
		{
			StopPlaying();
			
			/// if GPS is active we don't clear model overlay
			if(!GPSLog.IsActive())
			{
				mainView.MapView.Model.Clear();
				mainView.MapView.DrawMap(true);
			}
						
			this.activeTrack = null;
			this.vptList.Clear();
			
			this.modelManager = new ModelManager(this.mainView);
		}
		
		/// <summary>
		/// Rebuilds the point list only when a different track ID is given, so replaying the same
		/// track reuses it; if InitPlaying fails, activeTrack is reset and false is returned with
		/// the timer stopped.
		/// </summary>
		public bool PlayTrack(Track track)
		{	
			timer.Stop();
			if(this.activeTrack == null || this.activeTrack.ID != track.ID)
			{
				this.activeTrack = track;
				if(!this.InitPlaying())
				{
					this.activeTrack = null;
					return false;
				}
			}
			
			this.isPlaying = true;
			this.isFinished = false;
			this.totalDistance = 0;
			// Playback always restarts at the first segment, from point 0 toward point 1.
			this.timeAtPoint = this.vptList[0].timeStamp;
			this.curVptNo = 1;
			
			this.buttonStop.Text = Properties.Resources.stringCommonStop;
			this.SetPositionOnMap(true);
			
			this.sliderProgress.Minimum = 0;
			this.sliderProgress.Maximum = this.vptList.Count - 1;
			// Guarded so resetting the slider does not trigger MoveToViapoint.
			this.isFromCode = true;
			this.sliderProgress.Value = 0;
			this.isFromCode = false;
			this.labelPos.Text = string.Format(Properties.Resources.stringTrackPlayerProgress, "1", this.vptList.Count.ToString());
			
			this.timer.Interval = 40; //40ms -> 25 frames per second
			this.timer.Start();
			
			return true;
		}
		
		public void StopPlaying()
		{
			this.timer.Stop();
			this.buttonStop.Text = Properties.Resources.stringTrackPlayerPlay;
			this.isPlaying = false;
		}

		public bool IsPlaying
		{
			get { return (this.isPlaying && this.activeTrack != null); }
		}
		#endregion
		
		/// <summary>
		/// Fills vptList from every segment of the active track and returns false if any point is
		/// null, has no real timestamp, or fewer than two points exist; on success the list is
		/// sorted by time and cumulative distances are computed.
		/// </summary>
		private bool InitPlaying()
		{
			this.vptList.Clear();
			this.modelManager = new ModelManager(this.mainView);
			
			//fill vptList by creating point objects
			int i = 0;
			foreach(TrackSegment trackSegment in this.activeTrack.TrackSegments)
			{
				foreach(TrackPoint trackPoint in trackSegment.trackPoints)
				{
					//if user has selected tracks during upload then time for each trackpoint is given
					//if not then year == 1601
					if(trackPoint == null || trackPoint.timeStamp.Year <= 1601)
					{
						return false;
					}

					TrackViaPoint viaPoint = new TrackViaPoint();
					viaPoint.index = i;
					viaPoint.timeStamp = trackPoint.timeStamp;
					viaPoint.longitude = trackPoint.longitude;
					viaPoint.latitude = trackPoint.latitude;
					// double.MinValue marks a missing elevation, which is shown as 0.
					if(trackPoint.elevation != double.MinValue)
					{
						viaPoint.altitude = trackPoint.elevation;
					}
					else
					{
						viaPoint.altitude = 0.0;
					}
					this.vptList.Add(viaPoint);
					i++;
				}
			}

			if(this.vptList.Count < 2)
			{
				return false; // one point means no movement possible
			}
			
			//sort the vptList by time
			this.vptList.Sort(new TrackViaPointComparer());			
			
			//calc distances from start to current vpt (of current trackmodel)
			for(i=0; i < this.vptList.Count; i++)
			{
				if(i == 0)
				{
					this.vptList[i].distance = 0;
				}
				else
				{
					// Adds each leg length to the previous total, with latitude negated as
					// elsewhere; e.g. legs of 100 and 50 give distances 0, 100 and 150.
					this.vptList[i].distance = this.vptList[i-1].distance + Calculations.GetIntervalLength(this.vptList[i-1].longitude, -this.vptList[i-1].latitude, this.vptList[i].longitude, -this.vptList[i].latitude);
				}
			}
			
			//in the beginning sum of all distance traveled so far is 0
			this.totalDistance = 0;

			//time at current point
			this.timeAtPoint = this.vptList[0].timeStamp;
			this.curVptNo = 1;
			this.isFinished = false;
			return true;
		}
		
		/// <summary>
		/// Jumps to the point chosen on the slider: curVptNo becomes position + 1, so the segment
		/// starts at that point, and the model is redrawn from an empty overlay with the previous
		/// point added first; the last position shows the finish display instead. Always returns
		/// true.
		/// </summary>
		private bool MoveToViapoint(int position)
		{
			//stop timer
			if(this.isPlaying)
			{
				this.timer.Stop();
			}

			curVptNo = position + 1;
			this.totalDistance = this.vptList[position].distance;
			this.timeAtPoint = this.vptList[position].timeStamp;
			
			
			this.modelManager.Clear();

			//add model at previous point to avoid "flickering"
			if(position > 0)
			{
				MPoint prevPoint = new MPoint(this.vptList[position - 1].longitude, -this.vptList[position - 1].latitude);
				ModelManager.PositionInfo info = new ModelManager.PositionInfo(prevPoint);				
				this.modelManager.AddPos(info, false);
			}

			//add model at current position
			
			if(curVptNo < this.vptList.Count)
			{
				this.SetPositionOnMap(true);
			}
			else
			{
				this.SetFinishPositionOnMap(true);
			}			
			
			//restart timer
			if(this.isPlaying)
			{
				this.timer.Start();
			}
			
			//don't redraw map here!
			return true;
		}
		
		/// <summary>
		/// Each tick advances the clock, passes every point whose time is already behind it, and
		/// redraws; GPS activity stops playback.
		/// </summary>
		private void OnTimer(object Object, EventArgs EventArgs)
		{
			if(GPSLog.IsActive())
			{
				//if we receive some gps data than stop playing to avoid collisions
				//and updating of model overlay
				this.StopPlaying();
				return;				
			}

			//check if we've reached the end of the track
			if(this.curVptNo == this.vptList.Count)
			{
				this.FinishTrack();
				return;				
			}

			//calculate time addition respectively to the speed
			int intervalLenInSec = (int)(this.timer.Interval * this.GetSpeedMultiplier());
			this.timeAtPoint = this.timeAtPoint.AddMilliseconds((double)intervalLenInSec);
			
			//check whether times in vpt are smaller  then the current fake time because it's possible in case of speed > 1
			//if yes the fake time is still bigger than the next time in vpt -> switch point in vector
			while(this.timeAtPoint >= this.vptList[this.curVptNo].timeStamp)
			{
				this.totalDistance = this.vptList[this.curVptNo].distance;
				this.curVptNo++;
				if(this.curVptNo == this.vptList.Count)
				{
					this.FinishTrack();
					return;
				}
			}
			this.SetPositionOnMap(true);
		}

		/// <summary>
		/// Interpolates the display between the current segment's ends by the clock's share of the
		/// segment's time; drawModel false updates only the labels and slider.
		/// </summary>
		private void SetPositionOnMap(bool drawModel)
		{
			double cosLatValue = this.mainView.MapView.coordinateSystem.GetCosLatValue();

			this.isModelInvisible = false;
			//set curAngle, curMapPoint and distance in current ViaPoint		
			
			TrackViaPoint prevVpt = this.vptList[this.curVptNo - 1];
			TrackViaPoint nextVpt = this.vptList[this.curVptNo];
			
			int loopInd = this.curVptNo;
			// Skips later points at the same distance (legs of zero length) so heading and speed
			// use the next point that moved; curVptNo itself is not changed.
			while(nextVpt.distance == prevVpt.distance && loopInd + 1 < this.vptList.Count)
			{
				loopInd++;
				nextVpt = this.vptList[loopInd];
			}

			TimeSpan biggerTimeDiff = this.timeAtPoint - prevVpt.timeStamp;
			TimeSpan timeDiff =  nextVpt.timeStamp - prevVpt.timeStamp;
			// Fraction of the segment covered; e.g. prev at 10:00:00, next at 10:00:10 and a clock
			// of 10:00:04 give 0.4. Equal timestamps give 1.0, putting the model at the next point
			// and avoiding a division by zero.
			double top = (nextVpt.timeStamp == prevVpt.timeStamp) ? 1.0 : biggerTimeDiff.TotalMilliseconds / timeDiff.TotalMilliseconds;
			

			double altitude = prevVpt.altitude + (nextVpt.altitude - prevVpt.altitude)  * top;
			MPoint newPoint;
			newPoint.x = prevVpt.longitude + (nextVpt.longitude - prevVpt.longitude) * top;
			// Map y is negated latitude, so the latitude step is subtracted.
			newPoint.y = -prevVpt.latitude - (nextVpt.latitude - prevVpt.latitude) * top;
			
			if(drawModel && !GPSLog.IsActive())
			{
				//updating the model/position overlay
				ModelManager.PositionInfo info = new ModelManager.PositionInfo(newPoint);
				this.modelManager.AddPos(info, true);
			}
			string crds = MapEngine.CoordinateTransformFactory.currentCT.GetCoordinatesString(newPoint.x, newPoint.y);
			this.labelCoords.Text = crds;
			this.labelElevation.Text = MeasureSystem.GetElevationString(altitude);
			
			MPoint prevPointMap;
			prevPointMap.x = prevVpt.longitude;
			prevPointMap.y = -prevVpt.latitude;
			
			MPoint nextPointMap;
			nextPointMap.x = nextVpt.longitude;
			nextPointMap.y = -nextVpt.latitude;

			this.labelHeading.Text = Calculations.GetHeading(prevPointMap, nextPointMap);				
			
			double vptLen = nextVpt.distance - prevVpt.distance;
			double speed = 0.0;
			// With equal timestamps the time difference is zero, so the speed is taken from the
			// nearest neighbouring pair whose times differ.
			if(nextVpt.timeStamp == prevVpt.timeStamp)
			{
				speed = this.CalcSpeedInCaseOfEqualTime();
			}
			else
			{
				// Segment length divided by hours times 1000 is the value passed to
				// GetSpeedString.
				speed = vptLen / (timeDiff.TotalHours * 1000.0);
			}
			this.labelSpeed.Text = MeasureSystem.GetSpeedString(speed, true);

			this.labelTime.Text = this.timeAtPoint.ToString();

			//the sum of all traveled distances so far + trip distance in current vpt

			this.labelOdometer.Text = MeasureSystem.GetDistanceString(this.totalDistance + vptLen * top);
			
			this.isFromCode = true;
			// The slider shows the index of the segment's start point.
			this.sliderProgress.Value = this.curVptNo - 1;
			this.isFromCode = false;
			this.labelPos.Text = string.Format(Properties.Resources.stringTrackPlayerProgress, this.curVptNo.ToString(), this.vptList.Count.ToString());
		}

		/// <summary>
		/// Searches backward from the current segment for the nearest pair of neighbouring points
		/// with different timestamps, then forward from curVptNo + 1, and returns that pair's speed
		/// with the same formula as SetPositionOnMap; returns 0 if every timestamp in reach is
		/// equal.
		/// </summary>
		private double CalcSpeedInCaseOfEqualTime()
		{
			//search up
			for(int i = this.curVptNo - 1; i > 0; i--)
			{
				TrackViaPoint prev = this.vptList[i - 1];
				TrackViaPoint next = this.vptList[i];
				
				if(prev.timeStamp != next.timeStamp)
				{
					TimeSpan timeDiff = next.timeStamp - prev.timeStamp;
					double distance = next.distance - prev.distance;
					double preRes = distance/ (timeDiff.TotalHours * 1000.0);

					return preRes;
				}
			}

			//search down
			for(int i = this.curVptNo + 1; i < this.vptList.Count; i++)
			{
				TrackViaPoint prev = this.vptList[i - 1];
				TrackViaPoint next = this.vptList[i];
				
				if(prev.timeStamp != next.timeStamp)
				{
					TimeSpan timeDiff = next.timeStamp - prev.timeStamp;
					double distance = next.distance - prev.distance;
					double preRes = distance/ (timeDiff.TotalHours * 1000.0);

					return preRes;
				}
			}
			return 0.0;
		}

		/// <summary>
		/// Shows the final state at point curVptNo - 1, with zero speed, an empty heading and the
		/// clock set to that point's time; callers reach it with curVptNo of at least 2.
		/// </summary>
		private void SetFinishPositionOnMap(bool drawModel)
		{
			this.isModelInvisible = false;
			TrackViaPoint prevVpt = this.vptList[this.curVptNo - 2];
			TrackViaPoint nextVpt = this.vptList[this.curVptNo - 1];
			this.timeAtPoint = nextVpt.timeStamp;
			
			MPoint newPoint;
			newPoint.x = nextVpt.longitude;
			newPoint.y = -nextVpt.latitude;
			double altitude = nextVpt.altitude;
			
			if(drawModel && !GPSLog.IsActive())
			{
				//updating the model/position overlay
				ModelManager.PositionInfo info = new ModelManager.PositionInfo(newPoint);
				this.modelManager.AddPos(info, true);
			}
			string crds = MapEngine.CoordinateTransformFactory.currentCT.GetCoordinatesString(newPoint.x, newPoint.y);
			this.labelCoords.Text = crds;
			this.labelElevation.Text = MeasureSystem.GetElevationString(altitude);
			
			this.labelHeading.Text = "";	
			this.labelSpeed.Text = MeasureSystem.GetSpeedString(0.0, true);
			this.labelTime.Text = this.timeAtPoint.ToString();
			this.labelOdometer.Text = MeasureSystem.GetDistanceString(this.totalDistance);
			
			this.isFromCode = true;
			this.sliderProgress.Value = this.vptList.Count - 1;
			this.isFromCode = false;
			this.labelPos.Text = string.Format(Properties.Resources.stringTrackPlayerProgress, this.vptList.Count.ToString(), this.vptList.Count.ToString());
		}

		/// <summary>
		/// Stops the timer, marks the end so the play button restarts from the beginning, and shows
		/// the last point.
		/// </summary>
		private void FinishTrack()
		{
			this.StopPlaying();
			this.isFinished = true;
			this.SetFinishPositionOnMap(true);
		}

		/// <summary>
		/// Maps slider positions 0 to 8 to time multipliers, with 1.0 for any other value; the
		/// labels in sliderSpeed_ValueChanged must match this table.
		/// </summary>
		private double GetSpeedMultiplier()
		{
			switch(this.sliderSpeed.Value)
			{
				case 0:
					return 0.25;
				case 1:
					return 0.5;
				case 2:
					return 1.0;
				case 3:
					return 2.0;
				case 4:
					return 5.0;
				case 5:
					return 10.0;
				case 6:
					return 20.0;
				case 7:
					return 30.0;
				case 8:
					return 50.0;
				default:
					break;
			}
			return 1.0;
		}

		#region events
		/// <summary>
		/// One button pauses while playing, resumes a paused track from the current clock, restarts
		/// a finished track through PlayTrack, and shows an error when no track is loaded.
		/// </summary>
		private void buttonStop_Click(object sender, EventArgs e)
		{
			if(this.isPlaying)
			{
				this.StopPlaying();
				return;
			}
			else if(this.activeTrack != null)
			{
				if(!this.isFinished)
				{
					this.isPlaying = true;
					this.buttonStop.Text = Properties.Resources.stringCommonStop;
					this.timer.Start();
					return;
				}
				else
				{
					this.PlayTrack(this.activeTrack);
				}
			}
			else
			{
				MessageBoxEx.Show(Properties.Resources.stringTrackPlayerErr, Properties.Resources.StringError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
		}

		/// <summary>
		/// Jumps to the start of the next segment by setting the clock and distance to point
		/// curVptNo and advancing; stepping onto the last point finishes the track. Does nothing
		/// once finished.
		/// </summary>
		private void buttonRewForw_Click(object sender, EventArgs e)
		{			
			this.timer.Stop();
			if(this.isFinished) return;
			
			this.totalDistance = this.vptList[this.curVptNo].distance;
			this.timeAtPoint = this.vptList[this.curVptNo].timeStamp;
			
			this.curVptNo++;
			if(this.curVptNo == this.vptList.Count)
			{
				this.FinishTrack();
				return;
			}
						
			this.SetPositionOnMap(true);
			
			//restart timer
			if(this.isPlaying)
			{
				this.timer.Start();
			}
		}

		/// <summary>
		/// Moves back one segment, setting the clock to its start point; e.g. curVptNo 5 becomes 4
		/// with the clock at point 3. On the first segment it rewinds to the track start, and it
		/// clears isFinished so playback can resume.
		/// </summary>
		private void buttonRewBack_Click(object sender, EventArgs e)
		{
			if(this.vptList.Count < 2) return;

			this.timer.Stop();

			if(this.curVptNo > 1)
			{
				curVptNo--;
				this.totalDistance = this.vptList[this.curVptNo - 1].distance;
				this.timeAtPoint = this.vptList[this.curVptNo - 1].timeStamp;
			}
			else
			{
				this.totalDistance = 0;
				this.timeAtPoint = this.vptList[0].timeStamp;
			}
			this.SetPositionOnMap(true);
			this.isFinished = false;
			
			//restart timer
			if(this.isPlaying)
			{
				this.timer.Start();
			}
		}
		
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.manager.CloseTrackPlayer();
		}
		
		private void sliderProgress_ValueChanged(object sender, EventArgs e)
		{
			//value is changed in code
			if(this.isFromCode)
			{
				return;
			}

			//we couldn't always reach the latest time since the interval time fraction in sum is getting more bigger somewhere than the track finish time
			this.MoveToViapoint(this.sliderProgress.Value);
			// Dragging to the last index leaves curVptNo equal to the count, which marks the track
			// finished.
			this.isFinished = (this.curVptNo >= this.vptList.Count);
		}

		/// <summary>
		/// Pauses the timer, closes the player through the manager when the active track no longer
		/// exists in the user data, and otherwise resumes only if playback was running.
		/// </summary>
		private void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
		{
			//stop player
			this.timer.Stop();
			bool isClosed = false;

			//check whether the active track got deleted
			if(this.activeTrack != null )
			{
				Track track = UDSAccess.GetTrackByID(this.context.UserObjectsManager, this.activeTrack.ID);
				if(track == null)
				{
					this.manager.CloseTrackPlayer();
					isClosed = true;
				}
			}

			//check whether manager hasn't closed it , continue player if needed
			if( (this.activeTrack != null) && (!isClosed) && this.isPlaying)
			{
				this.timer.Start();
			}
		}
		
		/// <summary>
		/// Label text for each slider position, matching GetSpeedMultiplier.
		/// </summary>
		private void sliderSpeed_ValueChanged(object sender, System.EventArgs e)
		{
			switch(this.sliderSpeed.Value)
			{
				case 0:
					this.labelPlaySpeed.Text = Properties.Resources.stringCommonSpeed + ": x/4";
					break;
				case 1:
					this.labelPlaySpeed.Text = Properties.Resources.stringCommonSpeed + ": x/2";
					break;
				case 2:
					this.labelPlaySpeed.Text = Properties.Resources.stringCommonSpeed + ": 1x";
					break;
				case 3:
					this.labelPlaySpeed.Text = Properties.Resources.stringCommonSpeed + ": 2x";
					break;
				case 4:
					this.labelPlaySpeed.Text = Properties.Resources.stringCommonSpeed + ": 5x";
					break;
				case 5:
					this.labelPlaySpeed.Text = Properties.Resources.stringCommonSpeed + ": 10x";
					break;
				case 6:
					this.labelPlaySpeed.Text = Properties.Resources.stringCommonSpeed + ": 20x";
					break;
				case 7:
					this.labelPlaySpeed.Text = Properties.Resources.stringCommonSpeed + ": 30x";
					break;
				case 8:
					this.labelPlaySpeed.Text = Properties.Resources.stringCommonSpeed + ": 50x";
					break;
				default:
					this.labelPlaySpeed.Text = Properties.Resources.stringCommonSpeed + ": 1x";
					break;
			}
		}

		/// <summary>
		/// Redraws the labels in the new units only while paused, without moving the model; the
		/// finish display is used when the track is finished or at its last point.
		/// </summary>
		private void OnMeasureSystemChanged(object sender, EventArgs e)
		{
			if ((this.isPlaying == false) && (this.activeTrack != null) && (this.vptList != null) && (this.vptList.Count != 0))
			{
				if ((this.isFinished == false) && (this.curVptNo < this.vptList.Count))
				{
					SetPositionOnMap(false);
				}
				else
				{
					SetFinishPositionOnMap(false);
				}
			}
		}

		/// <summary>
		/// Reapplies the color scheme of both group panels when the info panel's visibility
		/// changes.
		/// </summary>
		private void groupPanel2_VisibleChanged(object sender, EventArgs e)
		{
			this.groupPanel1.RefreshStyleSystemColors();
			this.groupPanel2.RefreshStyleSystemColors();
		}

		/// <summary>
		/// While paused and without GPS, notes when the map hides the model, and once the model's
		/// position is strictly inside the visible rectangle again, puts the model back at its
		/// position and angle and redraws the map.
		/// </summary>
		private void OnVisibleAreaChanged(object sender, EventArgs e)
		{
			if ((activeTrack != null) && (!isPlaying) && (!GPSLog.IsActive()))
			{
				if ((!isModelInvisible) && (!mainView.MapView.Model.IsVisible))
				{
					isModelInvisible = true;
				}
				else if (((isModelInvisible) && (modelManager.CurPosition.x > mainView.MapView.coordinateSystem.GetVisibleRect().GetLeftMargin())) && ((modelManager.CurPosition.x < mainView.MapView.coordinateSystem.GetVisibleRect().GetRightMargin()) && (modelManager.CurPosition.y > mainView.MapView.coordinateSystem.GetVisibleRect().GetTopMargin())) && (modelManager.CurPosition.y < mainView.MapView.coordinateSystem.GetVisibleRect().GetBottomMargin()))
				{
					isModelInvisible = false;
					mainView.MapView.Model.SetPos(modelManager.CurPosition, (float)modelManager.CurAngle);
					mainView.MapView.DrawMap(true);
				}
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrackPlayer));
			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			this.panelEx4 = new DevComponents.DotNetBar.PanelEx();
			this.buttonClose = new DevComponents.DotNetBar.ButtonX();
			this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
			this.groupPanel2 = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.labelElevation = new DevComponents.DotNetBar.LabelX();
			this.labelX2 = new DevComponents.DotNetBar.LabelX();
			this.labelPos = new DevComponents.DotNetBar.LabelX();
			this.sliderProgress = new DevComponents.DotNetBar.Controls.Slider();
			this.labelX4 = new DevComponents.DotNetBar.LabelX();
			this.labelOdometer = new DevComponents.DotNetBar.LabelX();
			this.labelCoords = new DevComponents.DotNetBar.LabelX();
			this.labelX9 = new DevComponents.DotNetBar.LabelX();
			this.labelX5 = new DevComponents.DotNetBar.LabelX();
			this.labelTime = new DevComponents.DotNetBar.LabelX();
			this.labelHeading = new DevComponents.DotNetBar.LabelX();
			this.labelX8 = new DevComponents.DotNetBar.LabelX();
			this.labelX7 = new DevComponents.DotNetBar.LabelX();
			this.labelSpeed = new DevComponents.DotNetBar.LabelX();
			this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
			this.groupPanel1 = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.labelPlaySpeed = new DevComponents.DotNetBar.LabelX();
			this.sliderSpeed = new DevComponents.DotNetBar.Controls.Slider();
			this.buttonRewForw = new DevComponents.DotNetBar.ButtonX();
			this.buttonStop = new DevComponents.DotNetBar.ButtonX();
			this.buttonRewBack = new DevComponents.DotNetBar.ButtonX();
			this.panelEx1.SuspendLayout();
			this.panelEx4.SuspendLayout();
			this.panelEx3.SuspendLayout();
			this.groupPanel2.SuspendLayout();
			this.panelEx2.SuspendLayout();
			this.groupPanel1.SuspendLayout();
			this.SuspendLayout();
			// panelEx1
			this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.panelEx1.Controls.Add(this.panelEx4);
			this.panelEx1.Controls.Add(this.panelEx3);
			this.panelEx1.Controls.Add(this.panelEx2);
			resources.ApplyResources(this.panelEx1, "panelEx1");
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx1.Style.GradientAngle = 90;
			// panelEx4
			this.panelEx4.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx4.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.panelEx4.Controls.Add(this.buttonClose);
			resources.ApplyResources(this.panelEx4, "panelEx4");
			this.panelEx4.Name = "panelEx4";
			this.panelEx4.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx4.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx4.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx4.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx4.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx4.Style.GradientAngle = 90;
			// buttonClose
			this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// panelEx3
			this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.panelEx3.Controls.Add(this.groupPanel2);
			resources.ApplyResources(this.panelEx3, "panelEx3");
			this.panelEx3.Name = "panelEx3";
			this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx3.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx3.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx3.Style.GradientAngle = 90;
			// groupPanel2
			this.groupPanel2.CanvasColor = System.Drawing.SystemColors.Control;
			this.groupPanel2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.groupPanel2.Controls.Add(this.labelElevation);
			this.groupPanel2.Controls.Add(this.labelX2);
			this.groupPanel2.Controls.Add(this.labelPos);
			this.groupPanel2.Controls.Add(this.sliderProgress);
			this.groupPanel2.Controls.Add(this.labelX4);
			this.groupPanel2.Controls.Add(this.labelOdometer);
			this.groupPanel2.Controls.Add(this.labelCoords);
			this.groupPanel2.Controls.Add(this.labelX9);
			this.groupPanel2.Controls.Add(this.labelX5);
			this.groupPanel2.Controls.Add(this.labelTime);
			this.groupPanel2.Controls.Add(this.labelHeading);
			this.groupPanel2.Controls.Add(this.labelX8);
			this.groupPanel2.Controls.Add(this.labelX7);
			this.groupPanel2.Controls.Add(this.labelSpeed);
			resources.ApplyResources(this.groupPanel2, "groupPanel2");
			this.groupPanel2.Name = "groupPanel2";
			this.groupPanel2.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.groupPanel2.Style.BackColorGradientAngle = 90;
			this.groupPanel2.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.groupPanel2.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanel2.Style.BorderBottomWidth = 1;
			this.groupPanel2.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.groupPanel2.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanel2.Style.BorderLeftWidth = 1;
			this.groupPanel2.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanel2.Style.BorderRightWidth = 1;
			this.groupPanel2.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanel2.Style.BorderTopWidth = 1;
			this.groupPanel2.Style.CornerDiameter = 4;
			this.groupPanel2.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.groupPanel2.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.groupPanel2.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.groupPanel2.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.groupPanel2.VisibleChanged += new System.EventHandler(this.groupPanel2_VisibleChanged);
			// labelElevation
			this.labelElevation.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
			resources.ApplyResources(this.labelElevation, "labelElevation");
			this.labelElevation.Name = "labelElevation";
			// labelX2
			resources.ApplyResources(this.labelX2, "labelX2");
			this.labelX2.Name = "labelX2";
			// labelPos
			resources.ApplyResources(this.labelPos, "labelPos");
			this.labelPos.Name = "labelPos";
			// sliderProgress
			this.sliderProgress.LabelVisible = false;
			this.sliderProgress.LabelWidth = 1;
			resources.ApplyResources(this.sliderProgress, "sliderProgress");
			this.sliderProgress.Name = "sliderProgress";
			this.sliderProgress.TrackMarker = false;
			this.sliderProgress.Value = 0;
			this.sliderProgress.ValueChanged += new System.EventHandler(this.sliderProgress_ValueChanged);
			// labelX4
			resources.ApplyResources(this.labelX4, "labelX4");
			this.labelX4.Name = "labelX4";
			// labelOdometer
			this.labelOdometer.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
			resources.ApplyResources(this.labelOdometer, "labelOdometer");
			this.labelOdometer.Name = "labelOdometer";
			// labelCoords
			this.labelCoords.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
			resources.ApplyResources(this.labelCoords, "labelCoords");
			this.labelCoords.Name = "labelCoords";
			// labelX9
			resources.ApplyResources(this.labelX9, "labelX9");
			this.labelX9.Name = "labelX9";
			// labelX5
			resources.ApplyResources(this.labelX5, "labelX5");
			this.labelX5.Name = "labelX5";
			// labelTime
			this.labelTime.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
			resources.ApplyResources(this.labelTime, "labelTime");
			this.labelTime.Name = "labelTime";
			// labelHeading
			this.labelHeading.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
			resources.ApplyResources(this.labelHeading, "labelHeading");
			this.labelHeading.Name = "labelHeading";
			// labelX8
			resources.ApplyResources(this.labelX8, "labelX8");
			this.labelX8.Name = "labelX8";
			// labelX7
			resources.ApplyResources(this.labelX7, "labelX7");
			this.labelX7.Name = "labelX7";
			// labelSpeed
			this.labelSpeed.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
			resources.ApplyResources(this.labelSpeed, "labelSpeed");
			this.labelSpeed.Name = "labelSpeed";
			// panelEx2
			this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.panelEx2.Controls.Add(this.groupPanel1);
			resources.ApplyResources(this.panelEx2, "panelEx2");
			this.panelEx2.Name = "panelEx2";
			this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx2.Style.GradientAngle = 90;
			// groupPanel1
			this.groupPanel1.CanvasColor = System.Drawing.SystemColors.Control;
			this.groupPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.groupPanel1.Controls.Add(this.labelPlaySpeed);
			this.groupPanel1.Controls.Add(this.sliderSpeed);
			this.groupPanel1.Controls.Add(this.buttonRewForw);
			this.groupPanel1.Controls.Add(this.buttonStop);
			this.groupPanel1.Controls.Add(this.buttonRewBack);
			resources.ApplyResources(this.groupPanel1, "groupPanel1");
			this.groupPanel1.Name = "groupPanel1";
			this.groupPanel1.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.groupPanel1.Style.BackColorGradientAngle = 90;
			this.groupPanel1.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.groupPanel1.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanel1.Style.BorderBottomWidth = 1;
			this.groupPanel1.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.groupPanel1.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanel1.Style.BorderLeftWidth = 1;
			this.groupPanel1.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanel1.Style.BorderRightWidth = 1;
			this.groupPanel1.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanel1.Style.BorderTopWidth = 1;
			this.groupPanel1.Style.CornerDiameter = 4;
			this.groupPanel1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.groupPanel1.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.groupPanel1.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.groupPanel1.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			// labelPlaySpeed
			resources.ApplyResources(this.labelPlaySpeed, "labelPlaySpeed");
			this.labelPlaySpeed.Name = "labelPlaySpeed";
			this.labelPlaySpeed.TextAlignment = System.Drawing.StringAlignment.Center;
			// sliderSpeed
			this.sliderSpeed.LabelPosition = DevComponents.DotNetBar.eSliderLabelPosition.Right;
			this.sliderSpeed.LabelVisible = false;
			resources.ApplyResources(this.sliderSpeed, "sliderSpeed");
			this.sliderSpeed.Maximum = 8;
			this.sliderSpeed.Name = "sliderSpeed";
			this.sliderSpeed.TrackMarker = false;
			this.sliderSpeed.Value = 2;
			this.sliderSpeed.ValueChanged += new System.EventHandler(this.sliderSpeed_ValueChanged);
			// buttonRewForw
			this.buttonRewForw.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonRewForw, "buttonRewForw");
			this.buttonRewForw.Name = "buttonRewForw";
			this.buttonRewForw.Click += new System.EventHandler(this.buttonRewForw_Click);
			// buttonStop
			this.buttonStop.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonStop, "buttonStop");
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
			// buttonRewBack
			this.buttonRewBack.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonRewBack, "buttonRewBack");
			this.buttonRewBack.Name = "buttonRewBack";
			this.buttonRewBack.Click += new System.EventHandler(this.buttonRewBack_Click);
			// TrackPlayer
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelEx1);
			this.Name = "TrackPlayer";
			this.panelEx1.ResumeLayout(false);
			this.panelEx4.ResumeLayout(false);
			this.panelEx3.ResumeLayout(false);
			this.groupPanel2.ResumeLayout(false);
			this.panelEx2.ResumeLayout(false);
			this.groupPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Controls built in InitializeComponent; the constructor later resizes labelPos and
		/// sliderProgress.
		/// </summary>
		private DevComponents.DotNetBar.PanelEx panelEx1;
		private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
		private DevComponents.DotNetBar.ButtonX buttonRewForw;
		private DevComponents.DotNetBar.ButtonX buttonStop;
		private DevComponents.DotNetBar.ButtonX buttonRewBack;
		private DevComponents.DotNetBar.Controls.Slider sliderSpeed;
		private DevComponents.DotNetBar.PanelEx panelEx2;
		private DevComponents.DotNetBar.PanelEx panelEx3;
		private DevComponents.DotNetBar.LabelX labelPlaySpeed;
		private DevComponents.DotNetBar.ButtonX buttonClose;
		private DevComponents.DotNetBar.PanelEx panelEx4;
		private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
		private DevComponents.DotNetBar.LabelX labelX4;
		private DevComponents.DotNetBar.LabelX labelOdometer;
		private DevComponents.DotNetBar.LabelX labelCoords;
		private DevComponents.DotNetBar.LabelX labelX9;
		private DevComponents.DotNetBar.LabelX labelX5;
		private DevComponents.DotNetBar.LabelX labelTime;
		private DevComponents.DotNetBar.LabelX labelHeading;
		private DevComponents.DotNetBar.LabelX labelX8;
		private DevComponents.DotNetBar.LabelX labelX7;
		private DevComponents.DotNetBar.LabelX labelSpeed;
		private DevComponents.DotNetBar.Controls.Slider sliderProgress;
		private DevComponents.DotNetBar.LabelX labelPos;
		private DevComponents.DotNetBar.LabelX labelElevation;
		private DevComponents.DotNetBar.LabelX labelX2;
	}
}
