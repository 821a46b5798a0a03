/*
 * Turns the user's choices in this search panel into a CacheSearchParams value and starts a
 * geocache search when Return is pressed. The constructor selects the "any" item in each combo box
 * and adds one type entry per icon key in the manager's context. GeocacheParams reads each combo
 * box by comparing its selected item by reference against the items the designer created.
 * ProcessDialogKey hands the text box contents and those parameters to the manager's SearchCaches.
 */
using System;
using System.Windows.Forms;
using DevComponents.Editors;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace MapSend.Search {
    public partial class GeocacheParamsControl : UserControl {
        public GeocacheParamsControl(SearchManager manager) {
            InitializeComponent();
            this.manager = manager;
            comboBoxType.SelectedItem = comboItemTypeAny;
            comboBoxDifficulty.SelectedItem = comboItemDiffAny;
            comboBoxTerrain.SelectedItem = comboItemTerrainAny;
            comboBoxBags.SelectedItem = comboItemBagsAny;
            comboBoxStatus.SelectedItem = comboItemStatusAny;

            // Icon keys longer than six characters that start with "Found_" are skipped, so
            // "Found_Traditional" adds no entry while a key of exactly "Found_" does. Each added
            // entry comes after the designer's "any" item.
            foreach (string key in manager.Context.GeocacheIcons.ImageList.Images.Keys) {
                if (key.Length > 6 && key.Substring(0,6) == "Found_")
                    continue;
                ComboItem cbItem = new ComboItem();
                cbItem.Text = key;
                comboBoxType.Items.Add(cbItem);
            }
        }
        private SearchManager manager;
        public string SearchText {
            get { return textBoxContaining.Text; }
        }
        public CacheSearchParams GeocacheParams {
            get {
                // The local is assigned field by field with no initializer, so every branch below
                // must set every field for the struct to count as assigned; a new field needs a
                // value in every branch.
                CacheSearchParams p;
                if (Object.ReferenceEquals(comboItemTypeAny, comboBoxType.SelectedItem)) {
                    p.isAnyType = true;
                    p.type = "";
                }
                else {
                    p.isAnyType = false;
                    // The type text is taken from the selected item itself.
                    p.type = comboBoxType.SelectedItem.ToString();
                }
                // Each band pairs a lower and upper rating: easy 1 to 2, mid 2 to 4, high 4 to 5.
                // Bands share their edge values, so a rating of 2 falls in both easy and mid if
                // the search compares inclusively.
                if (Object.ReferenceEquals(comboItemDiffEasy, comboBoxDifficulty.SelectedItem)) {
                    p.difficultyFrom = 1;
                    p.difficultyTo = 2;
                }
                else if (Object.ReferenceEquals(comboItemDiffMid, comboBoxDifficulty.SelectedItem)) {
                    p.difficultyFrom = 2;
                    p.difficultyTo = 4;
                }
                else if (Object.ReferenceEquals(comboItemDiffHigh, comboBoxDifficulty.SelectedItem)) {
                    p.difficultyFrom = 4;
                    p.difficultyTo = 5;
                }
                else {
                    // The "any" item, or any unmatched selection, gets the full Int32 range so
                    // that no rating is excluded.
                    p.difficultyFrom = Int32.MinValue;
                    p.difficultyTo = Int32.MaxValue;
                }
                if (Object.ReferenceEquals(comboItemTerrainEasy, comboBoxTerrain.SelectedItem)) {
                    p.terrainFrom = 1;
                    p.terrainTo = 2;
                }
                else if (Object.ReferenceEquals(comboItemTerrainMid, comboBoxTerrain.SelectedItem)) {
                    p.terrainFrom = 2;
                    p.terrainTo = 4;
                }
                else if (Object.ReferenceEquals(comboItemTerrainHigh, comboBoxTerrain.SelectedItem)) {
                    p.terrainFrom = 4;
                    p.terrainTo = 5;
                }
                else {
                    p.terrainFrom = Int32.MinValue;
                    p.terrainTo = Int32.MaxValue;
                }
                if (Object.ReferenceEquals(comboItemBagsYes, comboBoxBags.SelectedItem)) {
                    // isTravelBagsConsider says whether travelBags should be applied at all; when
                    // it is false, travelBags is just set to false.
                    p.isTravelBagsConsider = true;
                    p.travelBags = true;
                }
                else if (Object.ReferenceEquals(comboItemBagsNo, comboBoxBags.SelectedItem)) {
                    p.isTravelBagsConsider = true;
                    p.travelBags = false;
                }
                else {
                    p.isTravelBagsConsider = false;
                    p.travelBags = false;
                }
                if (Object.ReferenceEquals(comboBoxStatus.SelectedItem, comboItemStatusAny)) {
                    p.found = FoundStatus.Any;
                }
                else if (Object.ReferenceEquals(comboBoxStatus.SelectedItem, comboItemStatusFound)) {
                    p.found = FoundStatus.Found;
                }
                else if (Object.ReferenceEquals(comboBoxStatus.SelectedItem, comboItemStatusNotFound)) {
                    p.found = FoundStatus.NotFound;
                }
                else if (Object.ReferenceEquals(comboBoxStatus.SelectedItem, comboItemStatusNeedsMaintenance)) {
                    p.found = FoundStatus.NeedsMaintenance;
                }
                else if (Object.ReferenceEquals(comboBoxStatus.SelectedItem, comboItemStatusNotAttempted)) {
                    p.found = FoundStatus.NotAttempted;
                }
                else {
                    // This last branch catches the final status item and also any selection that
                    // matched none of the earlier items.
                    p.found = FoundStatus.NotFoundAndNotAttempted;
                }
                return p;
            }
        }
        public void SetInputFocus() {
            textBoxContaining.Focus();
            // Selecting existing text lets a new query replace it as soon as the user types.
            if (textBoxContaining.Text != "")
                textBoxContaining.SelectAll();
        }
        protected override bool ProcessDialogKey(Keys keyData) {
            // Return is consumed here so that Enter runs the search, and true stops further
            // handling; all other keys go to the base class.
            if (keyData == Keys.Return) {
                manager.SearchCaches(textBoxContaining.Text, this.GeocacheParams);
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }
    }
}
