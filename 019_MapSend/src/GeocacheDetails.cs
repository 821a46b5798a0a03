/*
 * A dialog that creates, edits or duplicates one Geocache and saves it to the user object store. A
 * constructor picks the object to work on: the one passed in, a copy with a fresh waypoint name
 * and CacheID, or a new cache built from a map point. InitControls then fills every control from
 * that object. buttonSave_Click checks the ID, name and elevation, writes the control values back
 * into the same object, stores it with Replace, refreshes the map's user data, adds it to recent
 * places and raises a full-update event. The caller reads GeoCache once the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;

using MapEngine;
using UserObjectsBase;
using MapSend.Geocaches;
using MapSend.CommonControls;
using MapSend.Utils;

namespace MapSend
{
	/// <summary>
	/// Editor form for a single geocache; control fields come from InitializeComponent, and the
	/// location and icon controls are built in InitControls.
	/// </summary>
	public class GeocacheDetails : Office2007Form
	{
		private ButtonX buttonCancel;
		private ButtonX buttonSave;
		private TextBoxX textBoxName;
		private TextBoxX textBoxCacheID;
		private TextBoxX textBoxHider;
		private Panel panelLocation;
		private Panel panelType;
		private TextBoxX textBoxHint;
		private TextBoxX textBoxLongDescription;
		private TextBoxX textBoxShortDescription;
		private ComboBoxExFixed comboBoxContainerSize;
		private TextBoxX textBoxState;
		private TextBoxX textBoxCountry;
		private ComboBoxExFixed comboBoxDifficulty;
		private ComboBoxExFixed comboBoxTerrain;
		private LabelX labelID;
		private LabelX labelName;
		private LabelX labelCountry;
		private LabelX labelState;
		private LabelX labelShortDescription;
		private LabelX labelLongDescription;
		private LabelX labelHint;
		private LabelX ContainerSize;
		private LabelX labelPlacedBy;
		private LabelX labelDatePlaced;
		private LabelX labelDifficulty;
		private LabelX labelTerrain;
		private System.Windows.Forms.DateTimePicker dateTimePicker;
		private MapSend.CommonControls.ComboBoxExFixed comboBoxAvailable;
		private DevComponents.Editors.ComboItem comboItemAvailable;
		private DevComponents.Editors.ComboItem comboItemNotAvailable;
		private DevComponents.Editors.ComboItem comboItemArchived;
		private LabelX labelAvailable;
		/// <summary>
		/// Built in InitControls rather than by the designer; on save its Position and Elevation
		/// give the coordinates.
		/// </summary>
		private LocCoordsControl m_location_control;
		private MapSendContext mapsendContext;
		private Geocache geoCache;
		private SelectIconControl iconControl;
		/// <summary>
		/// Set only by the map-point constructor; it decides whether a new numeric CacheID is drawn
		/// on save.
		/// </summary>
		private bool isNewCache;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// With duplicate false the passed cache is stored and edited; with duplicate true a copy
		/// gets the owner fields and a default waypoint name and CacheID from the store in place of
		/// the original's.
		/// </summary>
		public GeocacheDetails(Geocache oldGeoCache, MapSendContext context, bool duplicate)
		{
			mapsendContext = context;
			if (!duplicate)
				geoCache = oldGeoCache;
			else
			{
				geoCache = new Geocache(oldGeoCache);
				geoCache.OwnerId = oldGeoCache.OwnerId;
				geoCache.OwnerText = oldGeoCache.OwnerText;
				geoCache.WaypointName = UDSAccess.GetDefaultWaypointName(context.UserObjectsManager);
				geoCache.CacheID = UDSAccess.GetDefaultGeocacheIDInt(context.UserObjectsManager);
			}
			// Runs before InitControls builds the SelectIconControl over the same icon collection.
			mapsendContext.GeocacheIcons.ImageSelected(geoCache.GeocacheType);

			InitControls();

			// Only editing sets this title; a duplicate keeps the designer's title.
			if (!duplicate)
				Text = Properties.Resources.stringEditGeocacheTitle;
			// An empty hint leaves whatever text the designer gave the box.
			if (geoCache.Hint != "")
				textBoxHint.Text = geoCache.Hint;
		}

		/// <summary>
		/// Map y is negated to get latitude, so a point with y = -45 becomes latitude 45.
		/// </summary>
		public GeocacheDetails(MPoint3D worldPoint, MapSendContext context, string folder)
		{
			mapsendContext = context;
			isNewCache = true;
			geoCache = new Geocache();
			geoCache.Longitude = worldPoint.pos.x;
			geoCache.Latitude = -worldPoint.pos.y;
			// Rounds to the nearest whole number: 12.5 gives Floor(13.0) = 13, and -2.5 gives
			// Floor(-2.0) = -2.
			geoCache.Elevation = (double)(int)Math.Floor(worldPoint.elevation + 0.5);
			geoCache.WaypointName = UDSAccess.GetDefaultWaypointName(context.UserObjectsManager);
			geoCache.time = DateTime.Now;
			if (folder != null)
				geoCache.Source = folder;
			geoCache.Available = true;
			InitControls();
			textBoxHint.Text = geoCache.Hint;
		}

		public Geocache GeoCache { get { return geoCache; } }

		#region Private methods

		private void InitControls()
		{
			InitializeComponent();

			//Get difficulty and terrain strings
            comboBoxDifficulty.BeginUpdate();
            comboBoxTerrain.BeginUpdate();
            comboBoxDifficulty.Items.Clear();
            comboBoxTerrain.Items.Clear();
			// Builds nine items, 1, 1.5 … 5, putting the same item objects in both lists; ShowItem
			// and the save code rely on index = (value - 1) * 2. Steps of 0.5 are exact in binary,
			// so the loop does not drift.
			for (double i = 1; i <= 5; i += 0.5)
			{
                ComboItem item = new ComboItem();
                item.Text = (i).ToString();
                comboBoxDifficulty.Items.Add(item);
                comboBoxTerrain.Items.Add(item);
			}
            comboBoxDifficulty.EndUpdate();
            comboBoxTerrain.EndUpdate();


			textBoxName.Focus();

			// Name and ID of the geocache:
			textBoxCacheID.Text = geoCache.WaypointName;
			textBoxName.Text = geoCache.Name;
			if (geoCache.Available)
				comboBoxAvailable.SelectedItem = comboItemAvailable;
			else
				comboBoxAvailable.SelectedItem = comboItemNotAvailable;

			// Archived wins over the availability choice made just above.
			if (geoCache.Archived)
				comboBoxAvailable.SelectedItem = comboItemArchived;

			// Container size:
			for (int i = 0; i < GeocacheLangHelper.Instance.ContSizesQty; i++)
			{
				string item;
				item = GeocacheLangHelper.Instance.GetContSizeLocalName(i);
				ComboItem comboItem = new ComboItem();
				comboItem.Text = item;
				comboBoxContainerSize.Items.Add(comboItem);
			}
			// The list shows localized names, but the index is looked up from the corrected stored
			// name; the save path converts the index back to the English name.
			comboBoxContainerSize.SelectedIndex = GeocacheLangHelper.Instance.GetContSizeIndex(UserObjectsBase.Utils.CorrectContainerName(geoCache));

			// Country and state
			textBoxCountry.Text = geoCache.Country;
			textBoxState.Text = geoCache.State;

			// Location
			MPoint3D mpoint = new MPoint3D(

				 geoCache.Longitude,
				-geoCache.Latitude,
				 geoCache.Elevation == double.MinValue? 0: geoCache.Elevation);
			// The point above negates latitude back to map y and shows elevation 0 when the cache
			// has double.MinValue.
			m_location_control = new LocCoordsControl(mpoint, true, true, false, false);
			m_location_control.Dock = DockStyle.Top;
			// The panel is sized to the control so the control's full height is visible.
			panelLocation.Height = m_location_control.Height;
			panelLocation.Controls.Add(m_location_control);

			// Description
			textBoxShortDescription.Text = geoCache.ShortDescription.Replace("<BR>", "\r\n");
			textBoxLongDescription.Text = geoCache.LongDescription.Replace("<BR>", "\r\n");
			ShowItem(comboBoxDifficulty, geoCache.Difficulty);
			ShowItem(comboBoxTerrain, geoCache.Terrain);
			textBoxHider.Text = geoCache.PlacedBy;

			// Creation date - there are geocaches with creation date equal to default DateTime.MinValue (0001.01.01 00:00:00)
			// This value does not fit DateTimePicker min value that is 1753.01.01 00:00:00
			if (geoCache.time == DateTime.MinValue)
				dateTimePicker.Value = new DateTime(2000, 1, 1);
			else
			{
				// A date outside the picker's range throws, and the same 2000-01-01 fallback is
				// used.
				try { dateTimePicker.Value = geoCache.time;	}
				catch { dateTimePicker.Value = new DateTime(2000, 1, 1); }
			}
			// geocache icon
			iconControl = new SelectIconControl(mapsendContext.GeocacheIcons, (geoCache.GeocacheType == "" ? null : geoCache.GeocacheType), false, null, null, true);
			// An empty GeocacheType is passed to SelectIconControl as null.
			iconControl.Dock = DockStyle.Fill;
			panelType.Controls.Add(iconControl);
		}

		/// <summary>
		/// Maps a rating to its list index and clamps it to 0..8: 3.5 gives 5 ("3.5"), 3.7 gives
		/// Floor(5.4) = 5, and 0 gives -2, clamped to 0.
		/// </summary>
		private void ShowItem(ComboBoxEx comboBox, double value)
		{
			int i = (int)Math.Floor((value - 1) * 2);
			if (i < 0) i = 0;
			if (i > 8) i = 8; 
			comboBox.SelectedIndex = i;
		}

		/// <summary>
		/// Each failed check shows a message, focuses the bad control and returns with the dialog
		/// still open; most fields are written only after all checks pass.
		/// </summary>
		private void buttonSave_Click(object sender, EventArgs e)
		{
			// Geocache image
			string selectedImageName = iconControl.CurrentIcon;
			// With no icon chosen, the previous type is kept.
			if (selectedImageName != null)
				geoCache.GeocacheType = selectedImageName;

			// ID of the geocache
			string text = textBoxCacheID.Text.Trim();
			// The ID is trimmed, so input made only of spaces counts as empty.
			if (text.Length == 0)
			{
				MessageBoxEx.Show(this, 
					Properties.Resources.stringGeocacheDetailsEnterID,
					Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				textBoxCacheID.Focus();
				return;
			}

			if (!UDSAccess.CheckWaypointName(mapsendContext.UserObjectsManager, text, geoCache))
			{
				string strError = string.Format(Properties.Resources.stringEditAlreadyUsed,
					Properties.Resources.stringUDSGeocacheID);
				MessageBoxEx.Show(this, strError,
					Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				textBoxCacheID.Focus();
				return;
			}

			string name = textBoxName.Text.Trim();
			if (name.Length == 0)
			{
				string strError = string.Format(Properties.Resources.stringEditEnterName,
					Properties.Resources.stringUDSGeocache);
				MessageBoxEx.Show(this, strError,
					Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				textBoxName.Focus();
				return;
			}

			bool need_update_objects = false;
			try
			{
				MPoint pos = m_location_control.Position;
				double lat = -pos.y;
				double lon = pos.x;
				// Accepts elevations from -457 to 9144 inclusive; the check runs before any
				// coordinate is written.
				if (m_location_control.Elevation < -457 || m_location_control.Elevation > 9144)
				{
					MessageBoxEx.Show(this, 
						Properties.Resources.stringCoordsErrWrongElevation,
						Properties.Resources.StringError, 
						MessageBoxButtons.OK, MessageBoxIcon.Hand);
					m_location_control.FocusElevation();
					return;
				}

				// A change under 1e-7 degrees is ignored; a larger one marks the display for a
				// possible full refresh.
				if (Math.Abs(geoCache.Latitude - lat) > 0.0000001)
				{
					geoCache.Latitude = lat;
					need_update_objects = true;
				}

				if (Math.Abs(geoCache.Longitude - lon) > 0.0000001)
				{
					geoCache.Longitude = lon;
					need_update_objects = true;
				}
				// Elevation is always written but never forces a refresh on its own.
				geoCache.Elevation = (double)m_location_control.Elevation;
			}
			catch (Exception ex)
			{
				// Any exception while reading the location control is shown as its message, and
				// the save stops.
				MessageBoxEx.Show(this, ex.Message,
					Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				m_location_control.Focus();
				return;
			}

			geoCache.WaypointName = text;
			// A new default numeric ID is assigned only to a cache created in this dialog; edits and
			// copies keep the CacheID they already hold.
			if (isNewCache)
				geoCache.CacheID = UDSAccess.GetDefaultGeocacheIDInt(mapsendContext.UserObjectsManager);
			geoCache.Name = name;
			geoCache.Country = textBoxCountry.Text.Trim();
			geoCache.State = textBoxState.Text.Trim();
			geoCache.ShortDescription = textBoxShortDescription.Text.Replace("\r\n", "<BR>");
			geoCache.LongDescription = textBoxLongDescription.Text.Replace("\r\n", "<BR>");
			
			// A disabled hint box leaves the stored hint as it was.
			if(textBoxHint.Enabled)
				geoCache.Hint = textBoxHint.Text;
			geoCache.ContainerText = GeocacheLangHelper.Instance.GetContSizeEnglName(comboBoxContainerSize.SelectedIndex);
			// Inverse of ShowItem: index 5 gives 1 + 2.5 = 3.5.
			geoCache.Difficulty = 1 + comboBoxDifficulty.SelectedIndex * .5;
			geoCache.Terrain = 1 + comboBoxTerrain.SelectedIndex * .5;
			// The Archived item gives Available false and Archived true; Not Available gives both
			// false.
			geoCache.Available = comboBoxAvailable.SelectedItem == comboItemAvailable;
			geoCache.Archived = comboBoxAvailable.SelectedItem == comboItemArchived;
			geoCache.PlacedBy = textBoxHider.Text;
			geoCache.time = dateTimePicker.Value;
			mapsendContext.GeocacheIcons.ImageSelected(geoCache.GeocacheType);
			// Replace overwrites an equal stored object without prompting, so editing
			// updates in place.
			mapsendContext.UserObjectsManager.AddUserObject(geoCache, OperationsForEqualObjects.Replace);
			// Moved coordinates lead to a full display rebuild only when the cache has route
			// points; otherwise the single cache's data is added to the display container.
			if (need_update_objects)
			{// if coordinates were changed in the editor - need to recalc indicators
				need_update_objects = geoCache.RoutePointsCount() > 0;
			}
			if (need_update_objects)
			{			
				mapsendContext.UpdateUserDataDisplayContainer(true); 
			}
			else
			{
				GeocacheCachedData gdata = new GeocacheCachedData(geoCache, 
					UserDataOrigin.LocalUDSData, UDSObjectPart.Full);
				mapsendContext.MapEngine.GetUserDataDisplayContainer().Add(gdata, true);
			}
			// add to recent places
			mapsendContext.RecentPlaces.Add(new UserObjectDesc(geoCache));

			// Listeners get a full-update event after the store and the display are changed.
			mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
			DialogResult = DialogResult.OK;
			Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// Nothing is written on cancel; the close is the same as pressing Escape, since
			// buttonCancel is the form's CancelButton.
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion

		#region Designer stuff


		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeocacheDetails));
			this.panelLocation = new System.Windows.Forms.Panel();
			this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
			this.buttonSave = new DevComponents.DotNetBar.ButtonX();
			this.textBoxCacheID = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.textBoxName = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.textBoxHider = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.panelType = new System.Windows.Forms.Panel();
			this.textBoxHint = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.textBoxLongDescription = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.textBoxShortDescription = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.comboBoxContainerSize = new MapSend.CommonControls.ComboBoxExFixed();
			this.textBoxState = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.textBoxCountry = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.comboBoxDifficulty = new MapSend.CommonControls.ComboBoxExFixed();
			this.comboBoxTerrain = new MapSend.CommonControls.ComboBoxExFixed();
			this.labelID = new DevComponents.DotNetBar.LabelX();
			this.labelName = new DevComponents.DotNetBar.LabelX();
			this.labelCountry = new DevComponents.DotNetBar.LabelX();
			this.labelState = new DevComponents.DotNetBar.LabelX();
			this.labelShortDescription = new DevComponents.DotNetBar.LabelX();
			this.labelLongDescription = new DevComponents.DotNetBar.LabelX();
			this.labelHint = new DevComponents.DotNetBar.LabelX();
			this.ContainerSize = new DevComponents.DotNetBar.LabelX();
			this.labelPlacedBy = new DevComponents.DotNetBar.LabelX();
			this.labelDatePlaced = new DevComponents.DotNetBar.LabelX();
			this.labelDifficulty = new DevComponents.DotNetBar.LabelX();
			this.labelTerrain = new DevComponents.DotNetBar.LabelX();
			this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.comboBoxAvailable = new MapSend.CommonControls.ComboBoxExFixed();
			this.comboItemAvailable = new DevComponents.Editors.ComboItem();
			this.comboItemNotAvailable = new DevComponents.Editors.ComboItem();
			this.comboItemArchived = new DevComponents.Editors.ComboItem();
			this.labelAvailable = new DevComponents.DotNetBar.LabelX();
			this.SuspendLayout();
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
			// textBoxCacheID
			// 
			this.textBoxCacheID.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxCacheID, "textBoxCacheID");
			this.textBoxCacheID.Name = "textBoxCacheID";
			// 
			// textBoxName
			// 
			this.textBoxName.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxName, "textBoxName");
			this.textBoxName.Name = "textBoxName";
			// 
			// textBoxHider
			// 
			this.textBoxHider.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxHider, "textBoxHider");
			this.textBoxHider.Name = "textBoxHider";
			// 
			// panelType
			// 
			resources.ApplyResources(this.panelType, "panelType");
			this.panelType.Name = "panelType";
			// 
			// textBoxHint
			// 
			this.textBoxHint.AcceptsReturn = true;
			this.textBoxHint.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxHint, "textBoxHint");
			this.textBoxHint.Name = "textBoxHint";
			// 
			// textBoxLongDescription
			// 
			this.textBoxLongDescription.AcceptsReturn = true;
			this.textBoxLongDescription.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxLongDescription, "textBoxLongDescription");
			this.textBoxLongDescription.Name = "textBoxLongDescription";
			// 
			// textBoxShortDescription
			// 
			this.textBoxShortDescription.AcceptsReturn = true;
			this.textBoxShortDescription.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxShortDescription, "textBoxShortDescription");
			this.textBoxShortDescription.Name = "textBoxShortDescription";
			// 
			// comboBoxContainerSize
			// 
			this.comboBoxContainerSize.DisplayMember = "Text";
			this.comboBoxContainerSize.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxContainerSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxContainerSize.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxContainerSize, "comboBoxContainerSize");
			this.comboBoxContainerSize.Name = "comboBoxContainerSize";
			// 
			// textBoxState
			// 
			this.textBoxState.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxState, "textBoxState");
			this.textBoxState.Name = "textBoxState";
			// 
			// textBoxCountry
			// 
			this.textBoxCountry.Border.Class = "TextBoxBorder";
			resources.ApplyResources(this.textBoxCountry, "textBoxCountry");
			this.textBoxCountry.Name = "textBoxCountry";
			// 
			// comboBoxDifficulty
			// 
			this.comboBoxDifficulty.DisplayMember = "Text";
			this.comboBoxDifficulty.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxDifficulty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDifficulty.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxDifficulty, "comboBoxDifficulty");
			this.comboBoxDifficulty.Name = "comboBoxDifficulty";
			// 
			// comboBoxTerrain
			// 
			this.comboBoxTerrain.DisplayMember = "Text";
			this.comboBoxTerrain.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxTerrain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTerrain.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxTerrain, "comboBoxTerrain");
			this.comboBoxTerrain.Name = "comboBoxTerrain";
			// 
			// labelID
			// 
			resources.ApplyResources(this.labelID, "labelID");
			this.labelID.Name = "labelID";
			// 
			// labelName
			// 
			resources.ApplyResources(this.labelName, "labelName");
			this.labelName.Name = "labelName";
			// 
			// labelCountry
			// 
			resources.ApplyResources(this.labelCountry, "labelCountry");
			this.labelCountry.Name = "labelCountry";
			// 
			// labelState
			// 
			resources.ApplyResources(this.labelState, "labelState");
			this.labelState.Name = "labelState";
			// 
			// labelShortDescription
			// 
			resources.ApplyResources(this.labelShortDescription, "labelShortDescription");
			this.labelShortDescription.Name = "labelShortDescription";
			// 
			// labelLongDescription
			// 
			resources.ApplyResources(this.labelLongDescription, "labelLongDescription");
			this.labelLongDescription.Name = "labelLongDescription";
			// 
			// labelHint
			// 
			resources.ApplyResources(this.labelHint, "labelHint");
			this.labelHint.Name = "labelHint";
			// 
			// ContainerSize
			// 
			resources.ApplyResources(this.ContainerSize, "ContainerSize");
			this.ContainerSize.Name = "ContainerSize";
			// 
			// labelPlacedBy
			// 
			resources.ApplyResources(this.labelPlacedBy, "labelPlacedBy");
			this.labelPlacedBy.Name = "labelPlacedBy";
			// 
			// labelDatePlaced
			// 
			resources.ApplyResources(this.labelDatePlaced, "labelDatePlaced");
			this.labelDatePlaced.Name = "labelDatePlaced";
			// 
			// labelDifficulty
			// 
			resources.ApplyResources(this.labelDifficulty, "labelDifficulty");
			this.labelDifficulty.Name = "labelDifficulty";
			// 
			// labelTerrain
			// 
			resources.ApplyResources(this.labelTerrain, "labelTerrain");
			this.labelTerrain.Name = "labelTerrain";
			// 
			// dateTimePicker
			// 
			this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			resources.ApplyResources(this.dateTimePicker, "dateTimePicker");
			this.dateTimePicker.Name = "dateTimePicker";
			// 
			// comboBoxAvailable
			// 
			this.comboBoxAvailable.DisplayMember = "Text";
			this.comboBoxAvailable.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxAvailable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAvailable.FormattingEnabled = true;
			this.comboBoxAvailable.Items.AddRange(new object[] {
            this.comboItemAvailable,
            this.comboItemNotAvailable,
            this.comboItemArchived});
			resources.ApplyResources(this.comboBoxAvailable, "comboBoxAvailable");
			this.comboBoxAvailable.Name = "comboBoxAvailable";
			// 
			// comboItemAvailable
			// 
			resources.ApplyResources(this.comboItemAvailable, "comboItemAvailable");
			// 
			// comboItemNotAvailable
			// 
			resources.ApplyResources(this.comboItemNotAvailable, "comboItemNotAvailable");
			// 
			// comboItemArchived
			// 
			resources.ApplyResources(this.comboItemArchived, "comboItemArchived");
			// 
			// labelAvailable
			// 
			resources.ApplyResources(this.labelAvailable, "labelAvailable");
			this.labelAvailable.Name = "labelAvailable";
			// 
			// GeocacheDetails
			// 
			this.AcceptButton = this.buttonSave;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.labelAvailable);
			this.Controls.Add(this.comboBoxAvailable);
			this.Controls.Add(this.dateTimePicker);
			this.Controls.Add(this.labelTerrain);
			this.Controls.Add(this.labelDifficulty);
			this.Controls.Add(this.labelDatePlaced);
			this.Controls.Add(this.labelPlacedBy);
			this.Controls.Add(this.ContainerSize);
			this.Controls.Add(this.labelHint);
			this.Controls.Add(this.labelLongDescription);
			this.Controls.Add(this.labelShortDescription);
			this.Controls.Add(this.labelState);
			this.Controls.Add(this.labelCountry);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelID);
			this.Controls.Add(this.comboBoxTerrain);
			this.Controls.Add(this.comboBoxDifficulty);
			this.Controls.Add(this.textBoxState);
			this.Controls.Add(this.comboBoxContainerSize);
			this.Controls.Add(this.textBoxCountry);
			this.Controls.Add(this.textBoxShortDescription);
			this.Controls.Add(this.textBoxLongDescription);
			this.Controls.Add(this.textBoxHint);
			this.Controls.Add(this.panelType);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.textBoxCacheID);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.panelLocation);
			this.Controls.Add(this.textBoxHider);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GeocacheDetails";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
