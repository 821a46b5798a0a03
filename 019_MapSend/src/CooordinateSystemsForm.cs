/*
 * Lets the user choose the current coordinate transform from the Geographic and UTM entries plus
 * the user collection in CoordinateTransformFactory, and add, create or delete user entries while
 * the dialog is open. The constructor snapshots the user entries as WKT strings and records the
 * current transform's name, and later edits change the shared factory state directly. On close,
 * the FormClosing handler writes every user entry to the collection's file after OK, or rebuilds
 * the collection from the snapshot after any other result. InitializeCSNamesComboBox rebuilds the
 * name combo after each add, create or delete, with Geographic at index 0, UTM at 1 and user
 * entries from 2.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.Editors;
using MapSend.Properties;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace MapSend
{
	public class CooordinateSystemsForm : DevComponents.DotNetBar.Office2007Form
	{
        private System.ComponentModel.IContainer components;
        private ButtonX buttonOK;
        private ButtonX buttonCancel;
        /// <summary>
        /// WKT of each user entry as it stood when the dialog opened; FormClosing rebuilds the
        /// collection from these when the dialog ends without OK.
        /// </summary>
        private List<string> startWKTStrings;
        /// <summary>
        /// Name of the transform that was current at open, used during that rebuild to point
        /// currentCT at the matching rebuilt entry.
        /// </summary>
        private string startCurrentCSName;
        private MapSend.CommonControls.ComboBoxExFixed comboBoxUserCSNames;
        private ButtonX buttonSelect;
        private MapSend.CommonControls.ComboBoxExFixed comboBoxCoordsFormat;
        private LabelX labelCoordinateFormat;
        private ComboItem comboItemDMS;
        private ComboItem comboItemDM;
        private ComboItem comboItemD;
        private ButtonX buttonCreate;
        private LabelX labelCoordinateSystem;
        private ButtonX buttonDelete;

		public CooordinateSystemsForm()
		{
            InitializeComponent();

            // The button that opens the predefined list is disabled when that list is empty.
            this.buttonSelect.Enabled = !MapEngine.CoordinateTransformFactory.PredefinedCTCollection.IsEmpty();
            
            startWKTStrings = new List<string>();
            startCurrentCSName = MapEngine.CoordinateTransformFactory.currentCT.Name;

            InitializeCSNamesComboBox(startCurrentCSName);

            MapEngine.CoordinateTransformCollection userCTCollection = MapEngine.CoordinateTransformFactory.UserCTCollection;
            for (int i = 0; i < userCTCollection.Count; i++)
            {
                startWKTStrings.Add(userCTCollection.op_Subscript(i).WKT);
            }

            // The enum value is used directly as an index, so the format combo items (DMS, DM, D
            // in the designer) must stay in the enum's order.
            this.comboBoxCoordsFormat.SelectedIndex = (int)MapEngine.CoordinateTransformFactory.GeographicCT.format;
        }

        /// <summary>
        /// Refills the name combo and selects csName; when no entry matches, the selection falls
        /// back to index 0, the Geographic entry.
        /// </summary>
        private void InitializeCSNamesComboBox(string csName)
        {
            this.comboBoxUserCSNames.Items.Clear();
            int i = 0;

            // Add Geographic and UTM predefined CSs to the beginning of the list.
            ComboItem comboItemGeographicCS = new ComboItem();
            comboItemGeographicCS.Text = Properties.Resources.stringCoordinateSystemGeographic;
            this.comboBoxUserCSNames.Items.Add(comboItemGeographicCS);
            ComboItem comboItemUTMCS = new ComboItem();
            comboItemUTMCS.Text = Properties.Resources.stringCoordinateSystemUTM;
            this.comboBoxUserCSNames.Items.Add(comboItemUTMCS);

            if (MapEngine.CoordinateTransformFactory.UTMCT.Name == csName)
                i = 1;

            MapEngine.CoordinateTransformCollection userCTCollection = MapEngine.CoordinateTransformFactory.UserCTCollection;
            int userCTCount = userCTCollection.Count;

            for (int j = 0; j < userCTCount; j++)
            {
                ComboItem comboItem = new ComboItem();
                comboItem.Text = userCTCollection.op_Subscript(j).Name;
                this.comboBoxUserCSNames.Items.Add(comboItem);

                // User entry j sits at combo index j + 2; with duplicate names the last match
                // wins, because the loop keeps overwriting i.
                if (userCTCollection.op_Subscript(j).Name == csName)
                    i = j + 2;
            }

            this.comboBoxUserCSNames.SelectedIndex = i;
        }

        private void OKClick(object sender, System.EventArgs e)
        {
            string currentCSName = this.comboBoxUserCSNames.Items[this.comboBoxUserCSNames.SelectedIndex].ToString();

            // The format is stored only when Geographic is chosen; for other entries the format
            // combo is disabled and its value is ignored.
            if (this.comboBoxUserCSNames.SelectedIndex == 0)
                MapEngine.CoordinateTransformFactory.GeographicCT.format = (MapEngine.GeographicCoordinatesFormat)this.comboBoxCoordsFormat.SelectedIndex;

            string newCSName = this.comboBoxUserCSNames.Items[this.comboBoxUserCSNames.SelectedIndex].ToString();
            // The choice is resolved by display text, and the Geographic and UTM labels are
            // checked before the user names, so a user entry named like either label would select
            // the built-in one.
            if (Properties.Resources.stringCoordinateSystemGeographic == newCSName)
                MapEngine.CoordinateTransformFactory.currentCT = MapEngine.CoordinateTransformFactory.GeographicCT;
            else if (Properties.Resources.stringCoordinateSystemUTM == newCSName)
                MapEngine.CoordinateTransformFactory.currentCT = MapEngine.CoordinateTransformFactory.UTMCT;
            else
            {
                MapEngine.CoordinateTransformCollection userCTCollection = MapEngine.CoordinateTransformFactory.UserCTCollection;
                int userCTCount = userCTCollection.Count;
                for (int i = 0; i < userCTCount; i++)
                {
                    if (userCTCollection.op_Subscript(i).Name == newCSName)
                    {
                        MapEngine.CoordinateTransformFactory.currentCT = userCTCollection.op_Subscript(i).CoordinateTransform;
                        break;
                    }
                }
            }

            // Assigning the property to itself runs its setter again with the same value, after
            // currentCT has already been switched.
            MapEngine.MeasureSystem.CurrentMeasureSystem = MapEngine.MeasureSystem.CurrentMeasureSystem;

            // DialogResult must be OK before Close, because FormClosing reads it to choose between
            // saving and restoring.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void CancelClick(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void NewClick(object sender, System.EventArgs e)
        {
            PredefinedCoordinateSystems predefinedCoordinateSystems = new PredefinedCoordinateSystems();

            if (predefinedCoordinateSystems.ShowDialog(this) != DialogResult.OK)
                return;

            // The combo is rebuilt so it shows whatever the predefined dialog added, with the
            // entry named AdditionalCSName selected.
            string csName = predefinedCoordinateSystems.AdditionalCSName;
            InitializeCSNamesComboBox(csName);
        }

        private void buttonCreate_Click(object sender, System.EventArgs e)
        {
            CreateCoordinateSystem createCoordinateSystem = new CreateCoordinateSystem();

            if (createCoordinateSystem.ShowDialog(this) != DialogResult.OK)
                return;

            // The entry to select is taken to be the last one in the user collection after the
            // create dialog returns OK.
            MapEngine.CoordinateTransformCollection userCTCollection = MapEngine.CoordinateTransformFactory.UserCTCollection;
            InitializeCSNamesComboBox(userCTCollection.op_Subscript(userCTCollection.Count - 1).Name);
        }

        private void buttonDelete_Click(object sender, System.EventArgs e)
        {
            MapEngine.CoordinateTransformCollection userCTCollection = MapEngine.CoordinateTransformFactory.UserCTCollection;
            int selectedIndex = this.comboBoxUserCSNames.SelectedIndex;
            // Combo index minus 2 gives the user collection index; Delete is enabled only for
            // indexes above 1, so the built-in entries are not removed this way.
            userCTCollection.RemoveAt(selectedIndex - 2);

            // Rebuilding with null selects index 0, then the old position is restored or clamped
            // to the last item: with four items and index 3 selected, three items remain, so index
            // 2 is selected.
            InitializeCSNamesComboBox(null);

            int itemsCount = this.comboBoxUserCSNames.Items.Count;
            if (selectedIndex < itemsCount)
                this.comboBoxUserCSNames.SelectedIndex = selectedIndex;
            else
                this.comboBoxUserCSNames.SelectedIndex = itemsCount - 1;

            this.comboBoxUserCSNames.Focus();
        }

        private void CooordinateSystemsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            MapEngine.CoordinateTransformCollection userCTCollection = MapEngine.CoordinateTransformFactory.UserCTCollection;
            
            if (this.DialogResult != DialogResult.OK)
            {
                MapEngine.CoordinateTransformFactory.UserCTCollection.Clear();
                MapEngine.ItemCT itemCT;
                foreach (string wktString in startWKTStrings)
                {
                    // Each entry is rebuilt from its WKT as a new ItemCT, and currentCT is pointed
                    // at the rebuilt transform whose name matches the one current at open, not at
                    // an object from the cleared list.
                    userCTCollection.Add(new MapEngine.ItemCT(wktString));
                    itemCT = userCTCollection.op_Subscript(userCTCollection.Count - 1);
                    if (itemCT.Name == startCurrentCSName)
                        MapEngine.CoordinateTransformFactory.currentCT = itemCT.CoordinateTransform;
                }
            }
            else
            {
                // The file is overwritten (append false) with one WKT per line, each followed by a
                // semicolon.
                StreamWriter stream = new StreamWriter(MapEngine.CoordinateTransformFactory.UserCTCollection.FileName, false, System.Text.Encoding.UTF8);

                for (int i = 0; i < userCTCollection.Count; i++)
                    stream.WriteLine(userCTCollection.op_Subscript(i).WKT + ";");

                stream.Flush();
                stream.Close();
            }
        }

        private void comboBoxUserCSNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The format applies only to the Geographic entry at index 0, and only user entries at
            // index 2 and above can be deleted.
            comboBoxCoordsFormat.Enabled = comboBoxUserCSNames.SelectedIndex == 0;
            buttonDelete.Enabled = comboBoxUserCSNames.SelectedIndex > 1;
        }

        #region Windows Form Designer generated code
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CooordinateSystemsForm));
            this.comboBoxUserCSNames = new MapSend.CommonControls.ComboBoxExFixed();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonSelect = new DevComponents.DotNetBar.ButtonX();
            this.comboBoxCoordsFormat = new MapSend.CommonControls.ComboBoxExFixed();
            this.comboItemDMS = new DevComponents.Editors.ComboItem();
            this.comboItemDM = new DevComponents.Editors.ComboItem();
            this.comboItemD = new DevComponents.Editors.ComboItem();
            this.labelCoordinateFormat = new DevComponents.DotNetBar.LabelX();
            this.buttonCreate = new DevComponents.DotNetBar.ButtonX();
            this.labelCoordinateSystem = new DevComponents.DotNetBar.LabelX();
            this.buttonDelete = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // comboBoxUserCSNames
            // 
            this.comboBoxUserCSNames.DisplayMember = "Text";
            this.comboBoxUserCSNames.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxUserCSNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUserCSNames.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxUserCSNames, "comboBoxUserCSNames");
            this.comboBoxUserCSNames.Name = "comboBoxUserCSNames";
            this.comboBoxUserCSNames.SelectedIndexChanged += new System.EventHandler(this.comboBoxUserCSNames_SelectedIndexChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.OKClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.CancelClick);
            // 
            // buttonSelect
            // 
            this.buttonSelect.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonSelect.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.buttonSelect, "buttonSelect");
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Click += new System.EventHandler(this.NewClick);
            // 
            // comboBoxCoordsFormat
            // 
            this.comboBoxCoordsFormat.DisplayMember = "Text";
            this.comboBoxCoordsFormat.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxCoordsFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCoordsFormat.FormattingEnabled = true;
            this.comboBoxCoordsFormat.Items.AddRange(new object[] {
            this.comboItemDMS,
            this.comboItemDM,
            this.comboItemD});
            resources.ApplyResources(this.comboBoxCoordsFormat, "comboBoxCoordsFormat");
            this.comboBoxCoordsFormat.Name = "comboBoxCoordsFormat";
            // 
            // comboItemDMS
            // 
            resources.ApplyResources(this.comboItemDMS, "comboItemDMS");
            // 
            // comboItemDM
            // 
            resources.ApplyResources(this.comboItemDM, "comboItemDM");
            // 
            // comboItemD
            // 
            resources.ApplyResources(this.comboItemD, "comboItemD");
            // 
            // labelCoordinateFormat
            // 
            this.labelCoordinateFormat.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelCoordinateFormat, "labelCoordinateFormat");
            this.labelCoordinateFormat.Name = "labelCoordinateFormat";
            // 
            // buttonCreate
            // 
            this.buttonCreate.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCreate.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.buttonCreate, "buttonCreate");
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            // 
            // labelCoordinateSystem
            // 
            this.labelCoordinateSystem.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelCoordinateSystem, "labelCoordinateSystem");
            this.labelCoordinateSystem.Name = "labelCoordinateSystem";
            // 
            // buttonDelete
            // 
            this.buttonDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonDelete.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // CooordinateSystemsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.labelCoordinateSystem);
            this.Controls.Add(this.buttonCreate);
            this.Controls.Add(this.labelCoordinateFormat);
            this.Controls.Add(this.comboBoxCoordsFormat);
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboBoxUserCSNames);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CooordinateSystemsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CooordinateSystemsForm_FormClosing);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
