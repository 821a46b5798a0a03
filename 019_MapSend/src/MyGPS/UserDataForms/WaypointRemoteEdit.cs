/*
 * Edits the name, comment, coordinates and elevation of one waypoint in the remote unit data
 * store, found by its ID. The constructor loads the waypoint, fills the controls from it and
 * disposes it. Save loads it again by ID and checks the name, its uniqueness and the elevation. It
 * then writes the fix, comment and name, and notifies UnitDataManager. IsSavedSuccessfully becomes
 * true only after that whole sequence succeeds, so the caller reads it after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using mgnUds;
using MapSend.Utils;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using MapEngine;
using MapSend.Properties;

namespace MapSend.MyGPS.UserDataForms
{
	public class WaypointRemoteEdit : DevComponents.DotNetBar.Office2007Form
	{
		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.LabelX labelComment;
		private DevComponents.DotNetBar.LabelX labelName;
		private DevComponents.DotNetBar.Controls.TextBoxX richTextBoxComment;
		private DevComponents.DotNetBar.Controls.TextBoxX textBoxName;
		private System.Windows.Forms.Panel panelLocation;
		private DevComponents.DotNetBar.ButtonX buttonCancel;
		private DevComponents.DotNetBar.ButtonX buttonSave;
		private LocCoordsControl m_location_control;

		private MapSendContext	mapsendContext;
		/// <summary>
		/// The waypoint is kept only as this ID, so every access reads it fresh from the remote
		/// store.
		/// </summary>
		private UInt32			wptID;
		private bool			isSavedSuccessfully;

		public WaypointRemoteEdit(UInt32 id, MapSendContext mapsendContext)
		{
			this.mapsendContext	= mapsendContext;
			this.wptID			= id;

			mgnCUdsWayPoint wpt	= UDSAccess.GetWaypointByID(mapsendContext.UnitDataManager.RemoteUds.RemoteUds, id);

			if ( wpt != null )
			{
				this.InitControls(wpt);
				wpt.Dispose();
				wpt	= null;
			}
		}

		#region Properties

		public bool IsSavedSuccessfully
		{
			get	{ return isSavedSuccessfully; }
		}
		#endregion Properties

		private void InitControls(mgnCUdsWayPoint wayPoint)
		{
			// The designer fields are created here rather than in the constructor, so they exist
			// only after this call.
			this.InitializeComponent();

			this.textBoxName.Focus();
			double lon	= 0;
			lon			= wayPoint.GeoPoint.Longitude;

			double lat	= 0;
			// The latitude sign is flipped for the location control, and save flips it back: a
			// stored 45 shows as -45, and -(-45) gives 45 again.
			lat			= -wayPoint.GeoPoint.Latitude;

			double alt	= 0;
			// Altitude is 0 when there is no fix or no altitude, and it is truncated to an int.
			alt			= (wayPoint.GeoPoint.Fix.IsNull() || wayPoint.GeoPoint.Fix.Altitude.IsNull()) ? 0 : (int)wayPoint.GeoPoint.Fix.Altitude;

			MapEngine.MPoint3D	loc	= new MapEngine.MPoint3D(lon, lat, alt);

			this.m_location_control			= new LocCoordsControl(loc, true, true, false, false);

			// Add m_location_control in panelLocation
			this.m_location_control.Dock	= DockStyle.Top;
			// The panel grows to the control's height, and the comment widgets move down by the
			// same amount. For example, a 120 control in an 80 panel gives an offset of 40, so the
			// comment box moves 40 down and loses 40 of height, and its bottom edge stays put.
			int offset						= this.m_location_control.Height - this.panelLocation.Height;
			this.panelLocation.Height		= this.m_location_control.Height;
			this.panelLocation.Controls.Add( this.m_location_control );
			this.labelComment.Top			+= offset;
			this.richTextBoxComment.Top		+= offset;
			this.richTextBoxComment.Height	-= offset;

			this.textBoxName.Text			= wayPoint.Name;

			if (false == wayPoint.Comment.IsNull())
			{
				this.richTextBoxComment.Text = wayPoint.Comment;
			}
		}

		private void PrintErrorMessage()
		{
			String msg = "";
			msg = string.Format(Resources.stringUDSErrWrite, 
								Resources.stringUDSWaypoint);

			MessageBoxEx.Show(this, 
								msg, 
								Resources.StringError, 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Error);
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// The name is trimmed, so a name of only whitespace counts as empty.
			string userNameValue = this.textBoxName.Text.Trim();
			string msg = "";
			
			if (userNameValue.Length == 0) // Name is empty
			{
				msg = string.Format(Resources.stringEditEnterName, 
									Resources.stringUDSWaypoint);

				MessageBoxEx.Show(this, 
					msg, 
					Resources.StringError, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				this.textBoxName.Focus();
				return;
			}

			mgnCUdsWayPoint	wayPoint	= null;

			try
			{
				wayPoint	= UDSAccess.GetWaypointByID(this.mapsendContext.UnitDataManager.RemoteUds.RemoteUds, this.wptID);

		        UnitDataManager unitDataManager = mapsendContext.UnitDataManager;
		        // A name already in use is rejected, and the dialog stays open for correction.
		        if (false == unitDataManager.CanRenameObject(wayPoint, userNameValue)) // userNameValue is not unique
				{
					msg = string.Format(Resources.stringEditAlreadyUsed, 
										Resources.stringCommonName);

					MessageBoxEx.Show(this, 
						msg, 
						Resources.StringError, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Error);
					this.textBoxName.Focus();
					wayPoint.Dispose();
					wayPoint	= null;
					return;
				}

				// gps coords
				try
				{
					MapEngine.MPoint pos = m_location_control.Position;
					double lat			= -pos.y;
					double lon			= pos.x;

					// Latitude and longitude are assigned only when they differ by more than
					// 1e-07.
					if (Math.Abs(wayPoint.GeoPoint.Latitude - lat) > 1e-07)
					{
						wayPoint.GeoPoint.Latitude	= lat;
					}

					if (Math.Abs( wayPoint.GeoPoint.Longitude - lon ) > 1e-07)
					{
						wayPoint.GeoPoint.Longitude	= lon;
					}

					// Elevations from -457 to 9144 inclusive are accepted. Anything else leaves
					// the dialog open with the elevation field focused.
					if (m_location_control.Elevation < -457 || m_location_control.Elevation > 9144)
					{
						MessageBoxEx.Show(this, 
							Resources.stringCoordsErrWrongElevation, 
							Resources.StringError, 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Error);
						m_location_control.FocusElevation();
						wayPoint.Dispose();
						wayPoint	= null;
						return;
					}


					// With no fix, a new one is created, tied to the waypoint's geopoint and
					// written. Otherwise the existing fix's altitude is updated.
					if (wayPoint.GeoPoint.Fix.IsNull())
					{
						mgnCUdsGpsFix GPSFix	= new mgnCUdsGpsFix(unitDataManager.RemoteUds.RemoteUds);
						GPSFix.Altitude			= m_location_control.Elevation;
						GPSFix.GeoPoint			= wayPoint.GeoPoint;
						GPSFix.Write();
					}
					else
					{
						mgnCUdsGpsFix gpsFix	= wayPoint.GeoPoint.Fix;
						gpsFix.Altitude			= m_location_control.Elevation;
						gpsFix.Write();
					}
				}
				catch (LocControlException exc)
				{
					// Errors raised by the location control are shown, and the dialog stays open.
					MessageBoxEx.Show(this, 
						exc.Message, 
						Resources.StringError, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Error);
					m_location_control.Focus();
					wayPoint.Dispose();
					wayPoint	= null;
					return;
				}

		        // comments
		        string commentsWpt = this.richTextBoxComment.Text.Trim();
				wayPoint.Comment = commentsWpt;

				// waypoint name
				wayPoint.Name = userNameValue;

				// The waypoint is written before UnitDataManager is notified, and the success flag
				// is set only after both steps.
				wayPoint.Write();
				unitDataManager.ObjectWasUpdated(wayPoint);

				this.isSavedSuccessfully = true;
			}
			catch (mgnUdsException)
			{
				// Store and device errors show a generic write error and leave the flag false. The
				// dialog still closes below.
				this.PrintErrorMessage();
			}
			catch (MapSend.Communication.DeviceProtocol.DeviceException)
			{
				this.PrintErrorMessage();
			}

			try
			{
				// Failures while disposing are swallowed, so the dialog always closes after a save
				// attempt.
				wayPoint.Dispose();
			}
			catch
			{
			}

			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaypointRemoteEdit));
			this.labelComment = new DevComponents.DotNetBar.LabelX();
			this.labelName = new DevComponents.DotNetBar.LabelX();
			this.richTextBoxComment = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.textBoxName = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.panelLocation = new System.Windows.Forms.Panel();
			this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
			this.buttonSave = new DevComponents.DotNetBar.ButtonX();
			this.SuspendLayout();
			// 
			// labelComment
			// 
			resources.ApplyResources(this.labelComment, "labelComment");
			this.labelComment.Name = "labelComment";
			// 
			// labelName
			// 
			resources.ApplyResources(this.labelName, "labelName");
			this.labelName.Name = "labelName";
			// 
			// richTextBoxComment
			// 
			this.richTextBoxComment.AcceptsReturn = true;
			this.richTextBoxComment.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.richTextBoxComment, "richTextBoxComment");
			this.richTextBoxComment.Name = "richTextBoxComment";
			// 
			// textBoxName
			// 
			this.textBoxName.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxName, "textBoxName");
			this.textBoxName.Name = "textBoxName";
			// 
			// panelLocation
			// 
			resources.ApplyResources(this.panelLocation, "panelLocation");
			this.panelLocation.Name = "panelLocation";
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonSave, "buttonSave");
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// WaypointRemoteEdit
			// 
			this.AcceptButton = this.buttonSave;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.labelComment);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.richTextBoxComment);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.panelLocation);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WaypointRemoteEdit";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
