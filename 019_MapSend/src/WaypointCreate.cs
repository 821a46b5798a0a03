using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;

using MapEngine;
using UserObjectsBase;
using MapSend.Utils;
using MapSend.Properties;

namespace MapSend
{
	/// <summary>
	/// Dialog that creates, copies or edits a waypoint of the user's data: name, symbol, location
	/// and comment. On OK the saved object is available through WayPoint.
	/// </summary>
	public partial class WaypointCreate : Office2007Form
	{
		/// <summary>
		/// Symbols offered for waypoints (the program's Icons\Waypoints folder), shared by every
		/// dialog so that the recently used ones come first.
		/// </summary>
		private static IconsImageList waypointIcons;

		private MapSendContext mapsendContext;
		private Waypoint waypoint;
		private LocCoordsControl m_location_control;
		private SelectIconControl iconControl;

		/// <summary>
		/// Edits the waypoint, or a copy of it under a new default name when duplicate is true.
		/// </summary>
		public WaypointCreate(Waypoint oldWaypoint, MapSendContext context, bool duplicate)
		{
			mapsendContext = context;
			if (!duplicate)
				waypoint = oldWaypoint;
			else
			{
				waypoint = new Waypoint(oldWaypoint);
				waypoint.Name = UDSAccess.GetDefaultWPTName(context.UserObjectsManager, oldWaypoint.Name);
			}

			InitControls();

			Text = duplicate ? Resources.NewWaypoint : Resources.EditWaypoint;
		}

		/// <summary>
		/// Creates a new waypoint at the given map point, optionally in the given folder.
		/// </summary>
		public WaypointCreate(MPoint3D worldPoint, string name, MapSendContext context, string folder)
		{
			mapsendContext = context;
			waypoint = new Waypoint();
			waypoint.Longitude = worldPoint.pos.x;
			// Latitude is the negated map Y, as when saving.
			waypoint.Latitude = -worldPoint.pos.y;
			waypoint.Elevation = (double)(int)Math.Floor(worldPoint.elevation + 0.5);
			waypoint.Name = name;
			waypoint.time = DateTime.Now;
			if (folder != null)
				waypoint.Source = folder;

			InitControls();

			Text = Resources.NewWaypoint;
		}

		public Waypoint WayPoint { get { return waypoint; } }

		#region Private methods

		private void InitControls()
		{
			InitializeComponent();

			textBoxName.Text = waypoint.Name;
			textBoxComment.Text = waypoint.Comment;

			// Location
			MPoint3D mpoint = new MPoint3D(
				 waypoint.Longitude,
				-waypoint.Latitude,
				 waypoint.Elevation == double.MinValue ? 0 : waypoint.Elevation);
			m_location_control = new LocCoordsControl(mpoint, true, true, false, false);
			m_location_control.Dock = DockStyle.Top;
			// The comment moves down by what the location control needs beyond its panel.
			int offset = m_location_control.Height - panelLocation.Height;
			panelLocation.Height = m_location_control.Height;
			panelLocation.Controls.Add(m_location_control);
			labelComment.Top += offset;
			textBoxComment.Top += offset;
			buttonSave.Top += offset;
			buttonCancel.Top += offset;
			ClientSize = new Size(ClientSize.Width, ClientSize.Height + offset);

			// Symbol: the current one is marked as used, so it is among the offered buttons.
			if (waypointIcons == null)
				waypointIcons = new IconsImageList(Path.GetDirectoryName(typeof(WaypointCreate).Assembly.Location) + "\\Icons\\Waypoints\\", new Size(32, 32));
			if (waypoint.SymbolName != "")
				waypointIcons.ImageSelected(waypoint.SymbolName);
			iconControl = new SelectIconControl(waypointIcons, (waypoint.SymbolName == "" ? null : waypoint.SymbolName), false, null, null, true);
			iconControl.Dock = DockStyle.Fill;
			panelSymbol.Controls.Add(iconControl);

			textBoxName.Focus();
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			// An empty name, or one another waypoint already has, is refused.
			string name = textBoxName.Text.Trim();
			if (name.Length == 0)
			{
				MessageBoxEx.Show(this, String.Format(Resources.stringEditEnterName, Resources.stringUDSWaypoint),
					Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				textBoxName.Focus();
				return;
			}

			Waypoint sameName = UDSAccess.GetWaypointByName(mapsendContext.UserObjectsManager, name);
			if (sameName != null && !object.ReferenceEquals(sameName, waypoint))
			{
				MessageBoxEx.Show(this, String.Format(Resources.stringEditAlreadyUsed, Resources.stringCommonName),
					Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				textBoxName.Focus();
				return;
			}

			double lat, lon;
			int elevation;
			try
			{
				MPoint pos = m_location_control.Position;
				lat = -pos.y;
				lon = pos.x;
				elevation = m_location_control.Elevation;
			}
			catch (LocControlException ex)
			{
				MessageBoxEx.Show(this, ex.Message, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				m_location_control.Focus();
				return;
			}

			// The accepted elevation range is -457 to 9144 inclusive, as for geocaches and the
			// waypoints of the unit.
			if (elevation < -457 || elevation > 9144)
			{
				MessageBoxEx.Show(this, Resources.stringCoordsErrWrongElevation,
					Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				m_location_control.FocusElevation();
				return;
			}

			// A coordinate is assigned only if it differs by more than 1e-07, so values that
			// differ only by display rounding are kept as they were.
			if (Math.Abs(waypoint.Latitude - lat) > 0.0000001)
				waypoint.Latitude = lat;
			if (Math.Abs(waypoint.Longitude - lon) > 0.0000001)
				waypoint.Longitude = lon;
			waypoint.Elevation = elevation;

			waypoint.Name = name;
			waypoint.Comment = textBoxComment.Text.Trim();

			string symbol = iconControl.CurrentIcon;
			// A null icon means nothing was chosen, and the existing symbol is kept.
			if (symbol != null)
			{
				waypoint.SymbolName = symbol;
				waypointIcons.ImageSelected(symbol);
			}

			// An edited waypoint is already in the manager, which then keeps it as it is.
			mapsendContext.UserObjectsManager.AddUserObject(waypoint, OperationsForEqualObjects.Replace);
			mapsendContext.UpdateUserDataDisplayContainer(true);

			// add to recent places
			mapsendContext.RecentPlaces.Add(new UserObjectDesc(waypoint));

			mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
			DialogResult = DialogResult.OK;
			Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		#endregion
	}
}
