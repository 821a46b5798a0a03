/*
 * Holds one set of geocache filter criteria in private fields and shows them in a dialog for
 * editing. GetInstance hands out a single shared form, so the fields keep the last applied filter
 * between showings. On Load the fields are copied into the controls; Apply copies the controls
 * back into the fields, sets a flag and closes, and FormClosing turns that flag into DialogResult
 * OK or Cancel. IsGeocacheMatch then tests each cache against the stored fields, and MoveToFolder
 * exposes the folder chosen through Browse.
 */
using System;
using System.Windows.Forms;
using DevComponents.Editors;
using MapEngine;
using MapSend.Utils;
using DevComponents.DotNetBar;
using UserObjectsBase;


namespace MapSend.Geocaches
{
    public partial class GeocachesFilter : Office2007Form
    {
        /// <summary>
        /// Created on the first GetInstance call with that call's context; the contexts passed on
        /// later calls are ignored.
        /// </summary>
        private static GeocachesFilter instance = null;
        private string type = "";
        /// <summary>
        /// A value of -1 means no limit. IsGeocacheMatch only looks at the Max field, and Apply
        /// always sets Min and Max together.
        /// </summary>
        private double difficultyMin = -1;
        private double difficultyMax = -1;
        private double terrainMin = -1;
        private double terrainMax = -1;
        /// <summary>
        /// Left at its default, the first member (all), so a new filter passes every cache on
        /// travel bugs; found likewise starts at Any.
        /// </summary>
        private Availability travelBugs;
        private FoundStatus found;
        /// <summary>
        /// Stored in kilometres after conversion in Apply; -1 turns the distance test off.
        /// </summary>
        private double distanceMax = -1;
        private string country = "";
        private string state = "";
        private string containerSize = "";
        /// <summary>
        /// Matches the picker's MinDate, so a cache with no creation time passes only while the
        /// date is left at this value.
        /// </summary>
        private DateTime createdAfterDate = new DateTime(2000, 1, 1);
        private string containing = "";
        private bool onlyAvailable = false;
        /// <summary>
        /// Read by FormClosing to choose the DialogResult, so it must be set before Close is
        /// called.
        /// </summary>
        private bool applyClicked = false;

        #region Filtering staff

        /// <summary>
        /// Checks the criteria one after another and returns false at the first one that fails.
        /// Only a cache that passes every active criterion reaches the final true. The distance
        /// test needs the main map view, so it runs last.
        /// </summary>
        public bool IsGeocacheMatch(Geocache cache)
        {
            bool isCacheAvail = cache.Available;
            if (onlyAvailable && !isCacheAvail)
            {
                return false;
            }
            if (containing != null && containing != "")
            {
                // For example, "old mine" gives {"old", "mine"}. The showDisabled value returned
                // through ref is not used afterwards.
                string[] containingArr = containing.Trim().Split(new Char[] { ' ', ',' });
                bool showDisabled = false;
                if (!UDSAccess.IsGeoCacheMatch(cache, containingArr, ref showDisabled))
                {
                    return false;
                }
            }
            if (type != null && type != "")
            {
                // A cache with no type fails any type filter other than Any.
                if (cache.GeocacheType == "")
                    return false;
                if (type.ToLower() != cache.GeocacheType.ToLower())
                {
                    return false;
                }
            }
            // Bounds are inclusive, so the ranges share their edges. A cache of difficulty 2
            // passes Easy (0..2) and also Mid (2..4).
            if (difficultyMax >= 0)
            {
                double diff = cache.Difficulty;
                if (diff < difficultyMin || diff > difficultyMax)
                {
                    return false;
                }
            }
            if (terrainMax >= 0)
            {
                double terr = cache.Terrain;
                if (terr < terrainMin || terr > terrainMax)
                {
                    return false;
                }
            }
            if (travelBugs != Availability.all)
            {
                bool hasBugs = cache.TravelBugs.Count > 0;
                // Passes only when the cache has bugs and Yes was chosen, or has none and No was
                // chosen; both other combinations fail.
                if (hasBugs && travelBugs != Availability.available ||
                    !hasBugs && travelBugs != Availability.notAvailable)
                {
                    return false;
                }
            }
            if (found != FoundStatus.Any)
            {
                UDSAccess.FoundStatus foundStatus = UDSAccess.GetFoundStatus(cache);
                // Each choice needs the exact matching status, except NotFoundAndNotAttempted,
                // which accepts either NotFound or NotAttempted.
                if ((found == FoundStatus.Found && foundStatus != UDSAccess.FoundStatus.Found) ||
                    (found == FoundStatus.NotAttempted && foundStatus != UDSAccess.FoundStatus.NotAttempted) ||
                    (found == FoundStatus.NeedsMaintenance && foundStatus != UDSAccess.FoundStatus.NeedsMaintenance) ||
                    (found == FoundStatus.NotFound && foundStatus != UDSAccess.FoundStatus.NotFound) ||
                    (found == FoundStatus.NotFoundAndNotAttempted && foundStatus != UDSAccess.FoundStatus.NotFound
                      && foundStatus != UDSAccess.FoundStatus.NotAttempted))
                {
                    return false;
                }
            }
            // A case-insensitive substring test, so "ger" matches "Germany". Input made only of
            // spaces trims to "", which every country contains, so it passes all caches.
            if (country != "" && (!cache.Country.ToLower().Contains(country.Trim().ToLower())))
            {
                return false;
            }
            if (state != "" && !cache.State.ToLower().Contains(state.Trim().ToLower()))
            {
                return false;
            }
            if (containerSize != "")
            {
                // Apply stores the English container name, so the cache's name is normalised to
                // that form before the two are compared without regard to case.
                string contSize = UserObjectsBase.Utils.CorrectContainerName(cache);
                if (contSize.ToLower() != containerSize.ToLower())
                {
                    return false;
                }
            }

            // A cache with no time is rejected only when the chosen date is later than 2000-01-01.
            if (cache.time == DateTime.MinValue)
            {
                if (createdAfterDate > new DateTime(2000, 1, 1))
                {
                    return false;
                }
            }
            else if (createdAfterDate > cache.time)
            {
                return false;
            }
            if (distanceMax >= 0)
            {
                // Measured from the current map centre and compared directly with distanceMax,
                // which Apply has already converted to kilometres.
                double dist = MainFrame2007.Instance.MainWindowControl.MainView.GetDistanceFromMapCenter(cache.Longitude, cache.Latitude);
                if (dist > distanceMax)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Lazily creates the single form on first use and returns the same object on every later
        /// call.
        /// </summary>
        public static GeocachesFilter GetInstance(MapSendContext context)
        {
            if (instance == null)
            {
                instance = new GeocachesFilter(context);
            }
            return instance;
        }

        /// <summary>
        /// Builds the lists that depend on runtime data. The designer has already placed the Any
        /// item at index 0 of both combos, so the items added here start at index 1.
        /// </summary>
        private GeocachesFilter(MapSendContext context)
        {
            InitializeComponent();
            
            // Construct types list
            foreach (string s in context.GeocacheIcons.ImageList.Images.Keys)
            {
                // Skip "Found_" types
                if (s.Length > 6 && s.Substring(0, 6) == "Found_")
                {
                    // Icon keys beginning with "Found_" are skipped, so only base type names are
                    // offered. A key that is exactly "Found_" is kept, because the length must
                    // exceed 6.
                    continue;
                }

                var newitem = new ComboItem();

                newitem.Text = s;
                comboBoxType.Items.Add(newitem);

            }

            // Construct Container sizes list
            for (int i = 0; i < GeocacheLangHelper.Instance.ContSizesQty; i++)
            {
                // Combo index i + 1 matches helper index i; Apply subtracts 1 and Load adds 1 to
                // keep this offset.
                string csName = GeocacheLangHelper.Instance.GetContSizeLocalName(i);
                var newitem = new ComboItem();

                newitem.Text = csName;
                comboBoxContSize.Items.Add(newitem);
            }

            // Apply treats the localized Any text, case-insensitively, as no distance limit.
            textBoxDistance.Text = Properties.Resources.stringAny;
        }

        #region IsEnabled property

        private bool isEnabled = false;
        /// <summary>
        /// Only stored and returned here; nothing in this class reads it.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                isEnabled = value;
            }
        }

        #endregion

        #region MoveToFolder property

        private string moveToFolder = null;
        /// <summary>
        /// null means no move. Browse sets it, and Apply clears it when the move box is unchecked.
        /// </summary>
        public string MoveToFolder
        {
            get
            {
                return moveToFolder;
            }
        }
        
        #endregion

        #region Event receiving

        /// <summary>
        /// Copies every control into its filter field, then validates the distance. If the distance
        /// is rejected, the fields set before that step already hold the new values, but the dialog
        /// stays open.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Types
            if (object.ReferenceEquals(comboBoxType.SelectedItem, comboItemTypeAny))
            {
                type = "";
            }
            else
            {
                ComboItem comboItem = comboBoxType.SelectedItem as ComboItem;
                // An item other than Any is read by its text, which comes from an icon key added
                // in the constructor.
                type = comboItem.Text;
            }
            // Difficulty
            if (object.ReferenceEquals(comboBoxDifficulty.SelectedItem, comboItemDiffAny))
            {
                difficultyMin = -1;
                difficultyMax = -1;
            }
            else if (object.ReferenceEquals(comboBoxDifficulty.SelectedItem, comboItemDiffEasy))
            {
                difficultyMin = 0;
                difficultyMax = 2;
            }
            else if (object.ReferenceEquals(comboBoxDifficulty.SelectedItem, comboItemDiffMid))
            {
                difficultyMin = 2;
                difficultyMax = 4;
            }
            else
            {
                // Any item other than Any, Easy or Mid, including no selection, falls to the 4..5
                // range.
                difficultyMin = 4;
                difficultyMax = 5;
            }
            // Terrain
            if (object.ReferenceEquals(comboBoxTerrain.SelectedItem, comboItemTerrainAny))
            {
                terrainMin = -1;
                terrainMax = -1;
            }
            else if (object.ReferenceEquals(comboBoxTerrain.SelectedItem, comboItemTerrainEasy))
            {
                terrainMin = 0;
                terrainMax = 2;
            }
            else if (object.ReferenceEquals(comboBoxTerrain.SelectedItem, comboItemTerrainMid))
            {
                terrainMin = 2;
                terrainMax = 4;
            }
            else
            {
                terrainMin = 4;
                terrainMax = 5;
            }
            // TB's
            if (object.ReferenceEquals(comboBoxBugs.SelectedItem, comboItemBagsAny))
            {
                // Any item other than Any or Yes is treated as No.
                travelBugs = Availability.all;
            }
            else if (object.ReferenceEquals(comboBoxBugs.SelectedItem, comboItemBagsYes))
            {
                travelBugs = Availability.available;
            }
            else
            {
                travelBugs = Availability.notAvailable;
            }
            // Status
            if (object.ReferenceEquals(comboBoxStatus.SelectedItem, comboItemStatusAny))
            {
                found = FoundStatus.Any;
            }
            else if (object.ReferenceEquals(comboBoxStatus.SelectedItem, comboItemStatusFound))
            {
                found = FoundStatus.Found;
            }
            else if (object.ReferenceEquals(comboBoxStatus.SelectedItem, comboItemStatusNotFound))
            {
                found = FoundStatus.NotFound;
            }
            else if (object.ReferenceEquals(comboBoxStatus.SelectedItem, comboItemStatusNeedsMaintenance))
            {
                found = FoundStatus.NeedsMaintenance;
            }
            else if (object.ReferenceEquals(comboBoxStatus.SelectedItem, comboItemStatusNotAttempted))
            {
                found = FoundStatus.NotAttempted;
            }
            else if (object.ReferenceEquals(comboBoxStatus.SelectedItem, comboItemStatusNotFoundAndNotAttempted))
            {
                // With no final else, an unmatched selection leaves found at its previous value.
                found = FoundStatus.NotFoundAndNotAttempted;
            }
            // Country
            country = textBoxCountry.Text;
            // State
            state = textBoxState.Text;
            // CreatedAfterDate
            createdAfterDate = dateTimePickerCreatedAfter.Value;
            // Container size
            containerSize = (comboBoxContSize.SelectedIndex == 0) ? "" : GeocacheLangHelper.Instance.GetContSizeEnglName(comboBoxContSize.SelectedIndex - 1);
            // OnlyAvailable
            onlyAvailable = checkBoxAvailOnly.Checked;
            // Containing
            containing = textBoxContaining.Text;
            // Distance Max
            try
            {
                // Empty text or the localized Any text turns the limit off; anything else must
                // parse as a number in the current display unit.
                string checkStr = textBoxDistance.Text;
                if (checkStr.Length == 0 || checkStr.ToLower() == Properties.Resources.stringAny.ToLower())
                {
                    distanceMax = -1;
                }
                else
                {
                    // For example, "10" is converted from the current unit to kilometres. Text
                    // that does not parse throws and is caught below. A negative result is thrown
                    // on purpose so that it shares the same error message.
                    distanceMax = MeasureSystem.CurrentToKmUnits(double.Parse(checkStr));
                    if (distanceMax < 0)
                    {
                        // Throw exception
                        throw new Exception();
                    }
                }
            }
            catch
            {
                // Shows the error and returns, so applyClicked stays false and the form stays open
                // with the distance box focused.
                MessageBoxEx.Show(this, Properties.Resources.stringCoordsErrWrongDistance, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxDistance.Focus();
                return;
            }

            // Move caches to folder?
            if (!checkBoxMoveToFolder.Checked)
            {
                // When the box is checked, the folder picked through Browse is kept; it stays null
                // if no folder was ever chosen.
                moveToFolder = null;
            }

            // Must come before Close, because FormClosing reads it to set DialogResult.
            applyClicked = true;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            applyClicked = false;
            this.Close();
        }
        
        /// <summary>
        /// Rebuilds the control state from the stored fields, so reopening the dialog shows the
        /// last applied filter.
        /// </summary>
        private void GeocachesFilter_Load(object sender, EventArgs e)
        {
            BackColor = MainFrame2007.Instance.BackColor;

            // Type
            if (type == "")
            {
                comboBoxType.SelectedIndex = 0;
            }
            else
            {
				// The loop does not stop at a match, so the last matching item wins; with no match
				// the current selection is kept.
				int count = comboBoxType.Items.Count;
                for (int i = 0; i < count; i++)
                {
                    ComboItem comboItem = comboBoxType.Items[i] as ComboItem;
                    if (comboItem.Text.ToLower() == type.ToLower())
                    {
                        comboBoxType.SelectedIndex = i;
                    }
                }
            }
            // Difficulty
            if (difficultyMax < 0)
            {
                // Maps back by the upper bound alone: 2 gives Easy, 4 gives Mid, and 5 gives High.
                comboBoxDifficulty.SelectedIndex = 0;
            }
            else if (difficultyMax <= 2)
            {
                comboBoxDifficulty.SelectedItem = comboItemDiffEasy;
            }
            else if (difficultyMax <= 4)
            {
                comboBoxDifficulty.SelectedItem = comboItemDiffMid;
            }
            else
            {
                comboBoxDifficulty.SelectedItem = comboItemDiffHigh;
            }
            // Terrain
            if (terrainMax < 0)
            {
                comboBoxTerrain.SelectedIndex = 0;
            }
            else if (terrainMax <= 2)
            {
                comboBoxTerrain.SelectedItem = comboItemTerrainEasy;
            }
            else if (terrainMax <= 4)
            {
                comboBoxTerrain.SelectedItem = comboItemTerrainMid;
            }
            else
            {
                comboBoxTerrain.SelectedItem = comboItemTerrainHigh;
            }
            // Bugs
            if (travelBugs == Availability.all)
            {
                comboBoxBugs.SelectedIndex = 0;
            }
            else if (travelBugs == Availability.available)
            {
                comboBoxBugs.SelectedItem = comboItemBagsYes;
            }
            else
            {
                comboBoxBugs.SelectedItem = comboItemBagsNo;
            }
            // Status
            if (found == FoundStatus.Any)
            {
                comboBoxStatus.SelectedIndex = 0;
            }
            else if (found == FoundStatus.Found)
            {
                comboBoxStatus.SelectedItem = comboItemStatusFound;
            }
            else if (found == FoundStatus.NotFound)
            {
                comboBoxStatus.SelectedItem = comboItemStatusNotFound;
            }
            else if (found == FoundStatus.NeedsMaintenance)
            {
                comboBoxStatus.SelectedItem = comboItemStatusNeedsMaintenance;
            }
            else if (found == FoundStatus.NotAttempted)
            {
                comboBoxStatus.SelectedItem = comboItemStatusNotAttempted;
            }
            else
            {
                comboBoxStatus.SelectedItem = comboItemStatusNotFoundAndNotAttempted;
            }
            // Country
            textBoxCountry.Text = country;
            // State
            textBoxState.Text = state;
            // Container size
            if (containerSize == "")
            {
                comboBoxContSize.SelectedIndex = 0;
            }
            else
            {
                comboBoxContSize.SelectedIndex = GeocacheLangHelper.Instance.GetContSizeIndex(containerSize) + 1;
            }
            // CreatedAfterDate
            dateTimePickerCreatedAfter.Value = createdAfterDate;
            // OnlyAvailable
            checkBoxAvailOnly.Checked = onlyAvailable;
            // Containing
            textBoxContaining.Text = containing;
            // Distance units
            labelDistUnits.Text = MeasureSystem.CurrentMeasureUnit.maxLengthUnitName;
            // Move to folder
            buttonBrowse.Enabled = false;
            // The move choice is reset on every load, but the moveToFolder field is not cleared
            // here; Apply clears it only when the box is still unchecked.
            checkBoxMoveToFolder.Checked = false;
            textBoxFolder.Text = Properties.Resources.stringNotChoosen;
            // Clears any flag left from an earlier showing, so closing without Apply yields
            // Cancel.
            applyClicked = false;
        }

        /// <summary>
        /// Every way of closing passes through here, so the title-bar close box and the Escape key
        /// both give Cancel unless Apply succeeded.
        /// </summary>
        private void GeocachesFilter_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (applyClicked)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Opens the folder picker starting at the current choice and, on OK, shows a short form of
        /// the result. An empty path shows the geocache group name. Otherwise only the text after
        /// the last backslash is shown: "A\\B\\C" shows "C". A backslash at index 0 is not counted,
        /// so such a path is shown whole.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            SelectFolderForm form = new SelectFolderForm(MainFrame2007.Instance.MapsendContext, moveToFolder);
            if (form.ShowDialog() == DialogResult.OK)
            {
                moveToFolder = form.SelectedFodler;
                if (moveToFolder != null)
                {
                    if (moveToFolder == "")
                    {
                        textBoxFolder.Text = Grouping.GetGroupName(UserDataType.Geocache);
                    }
                    else
                    {
                        int lastSlash = moveToFolder.LastIndexOf('\\');
                        if (lastSlash > 0)
                        {
                            textBoxFolder.Text = moveToFolder.Substring(lastSlash + 1);
                        }
                        else
                        {
                            textBoxFolder.Text = moveToFolder;
                        }
                    }
                }
                else
                {
                    // A null result leaves moveToFolder null and clears the display.
                    textBoxFolder.Text = "";
                }
            }
        }

        /// <summary>
        /// Browsing is possible only while the move box is checked.
        /// </summary>
        private void checkBoxMoveToFolder_CheckedChanged(object sender, EventArgs e)
        {
            buttonBrowse.Enabled = checkBoxMoveToFolder.Checked;
        }
        #endregion

        /// <summary>
        /// Travel bug criterion stored from comboBoxBugs: all skips the test, available needs bugs,
        /// notAvailable needs none.
        /// </summary>
        private enum Availability
        {
            all,
            available,
            notAvailable
        }
        /// <summary>
        /// Chosen status criterion. Each member except Any and NotFoundAndNotAttempted is compared
        /// with the member of UDSAccess.FoundStatus that has the same name.
        /// </summary>
        public enum FoundStatus
        {
            Any,
            Found,
            NotFound,
            NeedsMaintenance,
            NotAttempted,
            NotFoundAndNotAttempted
        }
    }
}
