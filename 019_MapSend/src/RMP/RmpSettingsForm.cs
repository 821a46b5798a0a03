/*
 * Dialog where the user picks a details level and a name for an RMP map of a chosen frame. It
 * shows the frame's area, its estimated file size and the provider's current size limit. The
 * constructor fills the details combo with one of two item sets, depending on the provider, and
 * suggests a free default name. Changing the combo writes the details type back into the shared
 * RmpFrame, and UpdateRmpInfo then asks that frame for a new size. Create checks the size and the
 * name again before setting DialogResult to OK, so callers read MapName, MinLevel and MaxLevel
 * after that.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using MapSend.Properties;

using MapEngine;

namespace MapSend.RMP
{
    public partial class RmpSettingsForm : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// The frame is shared with the caller: combo changes write its details type directly, so
        /// the caller sees the choice even if the dialog is cancelled.
        /// </summary>
        MapEngine.RmpFrame rmpFrame;
        string mapName;
        MainMapView mainMapView;
        MapSendContext context;
        ProviderUserDataBase providerUserData;

        public RmpSettingsForm(MainMapView mainMap, MapSendContext context, MapEngine.RmpFrame rmpFrame, ProviderUserDataBase providerUserData)
        {
            InitializeComponent();

            // The designer texts are captured as base prefixes before anything appends to them,
            // because later updates rebuild these labels as prefix + value rather than appending
            // again.
            labelRmpSizeText = labelRmpSize.Text;
            labelLimitSizeText = labelLimitSize.Text;
            labelAreaText = labelArea.Text;
            this.mainMapView = mainMap;
            this.context = context;
            this.rmpFrame = rmpFrame;
            this.providerUserData = providerUserData;

            // The base texts must be set before OnMeasureSystemChanged, which appends the
            // per-pixel resolution to them.
            comboItemDGBestText = Resources.stringBest;
            comboItemDGBetterText = Resources.stringBetter;
            comboItemDGGoodText = Resources.stringGood;
            comboItemNG24000.Text = "1 : 24 000";
            comboItemNG100000.Text = "1 : 100 000";
            comboItemNGBoth.Text = Resources.stringBoth;
            // Called once directly so the area label and the DG item texts are filled before the
            // form is shown; the event subscription further down only covers later changes.
            OnMeasureSystemChanged(this, EventArgs.Empty);

            // Only this provider name gets the 1:24 000 / 1:100 000 items; any other provider gets
            // the Best/Better/Good items, so only one set is ever in the combo.
            if (providerUserData.ProviderName == "NationalGeographicDataProvider")
            {
                // Setting SelectedItem raises SelectedIndexChanged, which writes the same type
                // back to the frame and calls UpdateRmpInfo.
                comboBoxExDetailsLevel.Items.AddRange(new object[] { comboItemNG24000, comboItemNG100000, comboItemNGBoth });
                if (rmpFrame.NGDetailsType == RmpFrame.DetailsType.NG_24000)
                    comboBoxExDetailsLevel.SelectedItem = comboItemNG24000;
                if (rmpFrame.NGDetailsType == RmpFrame.DetailsType.NG_100000)
                    comboBoxExDetailsLevel.SelectedItem = comboItemNG100000;
                if (rmpFrame.NGDetailsType == RmpFrame.DetailsType.NG_Both)
                    comboBoxExDetailsLevel.SelectedItem = comboItemNGBoth;
            }
            else
            {
                comboBoxExDetailsLevel.Items.AddRange(new object[] { comboItemDGBest, comboItemDGBetter, comboItemDGGood });
                if (rmpFrame.DGDetailsType == RmpFrame.DetailsType.DG_Best)
                    comboBoxExDetailsLevel.SelectedItem = comboItemDGBest;
                if (rmpFrame.DGDetailsType == RmpFrame.DetailsType.DG_Better)
                    comboBoxExDetailsLevel.SelectedItem = comboItemDGBetter;
                if (rmpFrame.DGDetailsType == RmpFrame.DetailsType.DG_Good)
                    comboBoxExDetailsLevel.SelectedItem = comboItemDGGood;
            }

            // Both handlers are removed again in RmpSettingsForm_FormClosed.
            MeasureSystem.MeasureSystemChanged += new EventHandler(OnMeasureSystemChanged);
            providerUserData.CurrentLimitChanged += new ProviderUserDataBase.CurrentLimitChangedEventHandler(ShowCurrentLimit);

            textBoxMapName.Text = GetDefaultMapName();
            if (providerUserData.ActiveDevice != null)
                labelTargetDevice.Text += " " + providerUserData.ActiveDevice.Model;
            ShowCurrentLimit();
            // ActiveDeviceHasSmallSize currently returns true in every case, so the 500 Mb note is
            // always appended and the label is never hidden.
            if (ActiveDeviceHasSmallSize())
                labelSizeLimit.Text += " 500 Mb";
            else
                labelSizeLimit.Visible = false;
            
            UpdateRmpInfo();
        }

        /// <summary>
        /// Runs at construction and whenever the provider raises CurrentLimitChanged, rebuilding
        /// the label from the stored prefix.
        /// </summary>
        void ShowCurrentLimit()
        {
            double currentLimit = providerUserData.CurrentLimit;
            labelLimitSize.Text = labelLimitSizeText + " " + Utils.Common.FormateFileSize(currentLimit);
        }

        /// <summary>
        /// Tries "Map 1", "Map 2", … and returns the first candidate that CheckMapName accepts. For
        /// example, if "Map 1.rmp" exists in the maps folder, "Map 2" is returned. As a side
        /// effect, the candidate is left in the mapName field.
        /// </summary>
        string GetDefaultMapName()
        {
            int i = 1;
            for (; ; )
            {
                mapName = "Map ";
                mapName += i.ToString();

                if (CheckMapName(mapName) == true)
                    return mapName;

                i++;
            }
        }

        /// <summary>
        /// A name is taken if any file in the profile's maps folder is named name + ".rmp" ignoring
        /// case (so "map 1" clashes with "Map 1.RMP"), or if the download manager already has a map
        /// by that name.
        /// </summary>
        bool CheckMapName(string mapName)
        {
            string rmpFolder = MapSend.UserProfile.CurrentProfile.MapsFolder;
            string[] allFiles = Directory.GetFiles(rmpFolder);
            foreach (string file in allFiles)
            {
                string fileNameName = Path.GetFileName(file);
                if (fileNameName.ToLower() == mapName.ToLower() + ".rmp")
                    return false;
            }

            if (context.DownloadManager.MapIsLoaded(mapName) == true)
                return false;
            return true;
        }

        bool CheckMapNameOnUnit(string mapName)
        {
            if (Communication.CurrentDevice.Device == null)
                return true;
            string rmpFile = Communication.CurrentDevice.Device.GetSpecialFolderPath(Communication.DeviceProtocol.SpecialFolder.DetailMaps) + "\\" + mapName + ".rmp";
            long size = Communication.CurrentDevice.Device.GetFileSize(rmpFile);
            if (size < 0)
                return true;
            return false;
        }

        bool ActiveDeviceHasSmallSize()
        {
            return true;
        }

        /// <summary>
        /// The size label turns red when the estimate exceeds either the provider's current limit
        /// or 500 × 1024 × 1024 = 524 288 000 bytes for small-size devices. These are the same two
        /// conditions that buttonCreate_Click rejects.
        /// </summary>
        void UpdateRmpInfo()
        {
            double fileSize = rmpFrame.FileSize(providerUserData.ProviderName);
            if (fileSize > providerUserData.CurrentLimit
                || (ActiveDeviceHasSmallSize() && fileSize > (500 * 1024 * 1024)))
                labelRmpSize.ForeColor = Color.Red;
            else
                labelRmpSize.ForeColor = SystemColors.ControlText;
            labelRmpSize.Text = labelRmpSizeText + " " + Utils.Common.FormateFileSize(fileSize);
        }

        /// <summary>
        /// The area and the DG resolutions are both shown in the current unit system. Each DG
        /// item's text is its base text followed by the mpp or fpp entry at the frame's minimum
        /// level for that type. For example, a level of 4 gives "(1 …per pixel)" in metric.
        /// </summary>
        void OnMeasureSystemChanged(object sender, EventArgs e)
        {
            labelArea.Text = labelAreaText + " " + MeasureSystem.GetAreaString(Calculations.CalculateArea(rmpFrame.WorldRect));

            // Nautical with metres counts as metric here; every other system uses the feet table.
            if (MeasureSystem.CurrentMeasureSystem == MeasureEnum.METRIC || MeasureSystem.CurrentMeasureSystem == MeasureEnum.NAUTICAL_MT)
            {
                comboItemDGBest.Text = comboItemDGBestText + " (" + mpp[rmpFrame.GetMinLevel(RmpFrame.DetailsType.DG_Best)] + " " + Resources.stringMetersPerPixel + ")";
                comboItemDGBetter.Text = comboItemDGBetterText + " (" + mpp[rmpFrame.GetMinLevel(RmpFrame.DetailsType.DG_Better)] + " " + Resources.stringMetersPerPixel + ")";
                comboItemDGGood.Text = comboItemDGGoodText + " (" + mpp[rmpFrame.GetMinLevel(RmpFrame.DetailsType.DG_Good)] + " " + Resources.stringMetersPerPixel + ")";
            }
            else
            {


                comboItemDGBest.Text = comboItemDGBestText + " (" + fpp[rmpFrame.GetMinLevel(RmpFrame.DetailsType.DG_Best)] + " " + Resources.stringFeetPerPixel + ")";
                comboItemDGBetter.Text = comboItemDGBetterText + " (" + fpp[rmpFrame.GetMinLevel(RmpFrame.DetailsType.DG_Better)] + " " + Resources.stringFeetPerPixel + ")";
                comboItemDGGood.Text = comboItemDGGoodText + " (" + fpp[rmpFrame.GetMinLevel(RmpFrame.DetailsType.DG_Good)] + " " + Resources.stringFeetPerPixel + ")";

            }
        }
        #region Properties
        /// <summary>
        /// Holds the trimmed user-entered name after a successful Create. If the dialog is closed
        /// otherwise, it holds the last default candidate.
        /// </summary>
        public string MapName { get { return mapName; } }
        private string UnitID
        {
            get { return providerUserData.ActiveDevice != null ? providerUserData.ActiveDevice.SerialNumber : null; }
        }

        /// <summary>
        /// Gets the minimum level for the selected "Details Level"
        /// </summary>
        public int MinLevel { get { return minLevel; } }

        /// <summary>
        /// Gets the maximum level for current scale
        /// </summary>
        public int MaxLevel { get { return maxLevel; } }
        #endregion
        #region Member variables
        /// <summary>
        /// Both default to 21, the last index of the mpp/fpp tables, until Create reads the real
        /// levels from the frame.
        /// </summary>
        private int minLevel = 21;
        private int maxLevel = 21;
        /// <summary>
        /// Display strings indexed by level; each table has 22 entries, so valid levels are 0–21.
        /// </summary>
        string[] mpp = { "0.1", "0.2", "0.3", "0.5", "1", "2", "5", "10", "20", "40", "80", "150", "300", "600", "1200", "2500", "5000", "10000", "20000", "40000", "80000", "150000" };
        string[] fpp = { "0.3", "0.6", "1", "2", "4", "8", "15", "30", "60", "120", "250", "500", "1000", "2000", "4000", "8000", "15000", "30000", "60000", "130000", "250000", "500000" };

        /// <summary>
        /// The NG items get fixed texts in the constructor, while the DG item texts are rebuilt on
        /// every measure-system change. The selection handler identifies items by reference.
        /// </summary>
        ComboItem comboItemDGBest = new ComboItem();
        ComboItem comboItemDGBetter = new ComboItem();
        ComboItem comboItemDGGood = new ComboItem();
        ComboItem comboItemNG24000 = new ComboItem();
        ComboItem comboItemNG100000 = new ComboItem();
        ComboItem comboItemNGBoth = new ComboItem();

        string comboItemDGBestText = "";
        string comboItemDGBetterText = "";
        string comboItemDGGoodText = "";

        string labelRmpSizeText;
        string labelLimitSizeText;
        string labelAreaText;
        #endregion


        /// <summary>
        /// The name is rejected when it is empty, when it fails the file-name check, or when any
        /// character lies outside ' ' (32) to 127. An accented letter such as 'é' (233) fails this
        /// check.
        /// </summary>
        private bool IsValidRMPName(string name)
        {
            if (name == null || name.Length == 0)
                return false;
            name = name.ToLower();
            // Check name consists of all English characters
            if (Utils.Common.IsValidFileName(name) == false)
                return false;
            foreach (Char ch in name)
            {
                if (ch < ' ' || ch > 127)
                    return false;
            }

            return true;
        }

        #region Event Handlers
        /// <summary>
        /// The checks run from cheapest to most specific: the two size limits, then an empty name,
        /// then an invalid name, then a name already in use. Each failure shows an error and leaves
        /// the dialog open.
        /// </summary>
        private void buttonCreate_Click(object sender, EventArgs e)
        {
            double currentLimit = providerUserData.CurrentLimit;
            double fileSize = rmpFrame.FileSize(providerUserData.ProviderName);
            if (ActiveDeviceHasSmallSize()
                && fileSize > (500 * 1024 * 1024))
            {
                string messageLimitSize = Resources.stringExceedingFileSizeForSmallSizeDevice;

                MessageBoxEx.Show(this, messageLimitSize, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (fileSize > currentLimit)
            {
                string messageLimitSize = Resources.stringRMPLimitSizeOneDay;

                MessageBoxEx.Show(this, messageLimitSize, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The levels are stored before the name checks, so MinLevel and MaxLevel can change
            // even when the name is then rejected.
            minLevel = rmpFrame.GetMinLevel(providerUserData.ProviderName);
            maxLevel = rmpFrame.GetMaxLevel(providerUserData.ProviderName);
            // Trimming means a name of only spaces is treated as empty.
            mapName = textBoxMapName.Text.Trim();
            if (mapName.Length == 0)
            {
                string messageNameEmpty = string.Format(Resources.stringEditEnterName, Resources.stringMap);
                MessageBoxEx.Show(this, messageNameEmpty, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxMapName.Focus();
                return;
            }

            if (IsValidRMPName(mapName) == false)
            {
                MessageBoxEx.Show(this, Resources.stringInvalidRMPName , Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxMapName.Focus();
                return;
            }


            if (CheckMapName(mapName) == false)
            {
                string messageAlreadyUsed = string.Format(Resources.stringEditAlreadyUsed, Resources.stringCommonName);
                MessageBoxEx.Show(this, messageAlreadyUsed, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxMapName.Focus();
                return;
            }

            this.Close();
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void buttonClose_Click(object sender, EventArgs e)// Close Button
        {
            Close();
        }

        /// <summary>
        /// Each item maps to one details type. A DG item only sets DGDetailsType and an NG item
        /// only sets NGDetailsType, so the other provider's setting on the frame is left unchanged.
        /// </summary>
        private void comboBoxExDetailsLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxExDetailsLevel.SelectedItem == comboItemDGBest)
                rmpFrame.DGDetailsType = RmpFrame.DetailsType.DG_Best;
            if (comboBoxExDetailsLevel.SelectedItem == comboItemDGBetter)
                rmpFrame.DGDetailsType = RmpFrame.DetailsType.DG_Better;
            if (comboBoxExDetailsLevel.SelectedItem == comboItemDGGood)
                rmpFrame.DGDetailsType = RmpFrame.DetailsType.DG_Good;
            if (comboBoxExDetailsLevel.SelectedItem == comboItemNG24000)
                rmpFrame.NGDetailsType = RmpFrame.DetailsType.NG_24000;
            if (comboBoxExDetailsLevel.SelectedItem == comboItemNG100000)
                rmpFrame.NGDetailsType = RmpFrame.DetailsType.NG_100000;
            if (comboBoxExDetailsLevel.SelectedItem == comboItemNGBoth)
                rmpFrame.NGDetailsType = RmpFrame.DetailsType.NG_Both;

            // The size estimate depends on the details type just written, so it must be recomputed
            // after the assignment.
            UpdateRmpInfo();
        }

        /// <summary>
        /// A newly created delegate for the same method and instance is equal to the one that was
        /// added, so these lines remove the constructor's subscriptions. Without this, the events
        /// would keep calling into the closed form.
        /// </summary>
        private void RmpSettingsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            MeasureSystem.MeasureSystemChanged -= new EventHandler(OnMeasureSystemChanged);
            providerUserData.CurrentLimitChanged -= new ProviderUserDataBase.CurrentLimitChangedEventHandler(ShowCurrentLimit);
        }
        #endregion
    }
}
