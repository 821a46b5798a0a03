/*
 * Dialog that lets the user pick a projection and datum, edit the projection's parameters in a
 * grid, and register the result under a name as a user coordinate transform. Each opening
 * deep-copies the static originalManager into the static manager. Grid rows are tagged with that
 * copy's Parameter objects, so CellValidating checks typed text and CellEndEdit writes parsed
 * values back into them. Create assembles a COMPD_CS WKT string and adds it to the user
 * collection. Only a successful add promotes the edited copy to originalManager.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using MapEngine;
using MapSend.Properties;

namespace MapSend
{
    public partial class CreateCoordinateSystem : Office2007Form
    {
        /// <summary> Format Provider for numbers </summary>
        class FormatProvider : IFormatProvider
        {
            /// <summary>
            /// Returns invariant NumberFormatInfo whatever type is asked for.
            /// double.ToString(formatProvider) therefore writes a period as the decimal separator,
            /// which keeps numbers from clashing with the commas that separate WKT items.
            /// </summary>
            public object GetFormat(Type formatType)
            {
                return System.Globalization.NumberFormatInfo.InvariantInfo;
            }
        }

        /// <summary> Format Provider for numbers (invariant culture) </summary>
        static FormatProvider formatProvider = new FormatProvider();

        /// <summary> Original data </summary>
        static CSManager originalManager = new CSManager();
        /// <summary> Datum manager </summary>
        static CSManager manager;
        
        #region Constructor

        /// <summary> Constructor
        /// </summary>
        public CreateCoordinateSystem()
        {
            InitializeComponent();

            // A fresh deep copy is made for each dialog, so grid edits from a cancelled dialog
            // never reach originalManager.
            manager = new CSManager(originalManager);
            textBoxCSName.Text = CoordinateTransformFactory.GetDefaultCSName(Resources.stringCoordinateSystem);
            
            comboBoxExFixedProjection.Items.Clear();
            for (int i = 0; i < manager.projections.Count; i++)
            {
                ComboItem comboItem = new ComboItem();
                comboItem.Text = manager.projections[i].nameForDisplay;
                comboItem.Tag = manager.projections[i];
                comboBoxExFixedProjection.Items.Add(comboItem);
            }
            // The items were just cleared, so moving from no selection to index 0 raises
            // SelectedIndexChanged, which fills the parameter grid.
            comboBoxExFixedProjection.SelectedIndex = 0;

            comboBoxExFixedDatum.Items.Clear();
            for (int i = 0; i < manager.datums.Count; i++)
            {
                ComboItem comboItem = new ComboItem();
                comboItem.Text = manager.datums[i].NameForDisplay;
                comboItem.Tag = manager.datums[i];
                comboBoxExFixedDatum.Items.Add(comboItem);
            }
            comboBoxExFixedDatum.SelectedIndex = 0;
        }
        #endregion

        private void comboBoxExFixedProjection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rows are cleared first so that switching projection never mixes rows. Values typed
            // for the previous projection stay in its Parameter objects within manager.
            dataGridViewXParameters.Rows.Clear();
            ComboItem listItem = comboBoxExFixedProjection.SelectedItem as ComboItem;
            if (listItem == null)
            {
                return;
            }
            CSManager.Projection projection = listItem.Tag as CSManager.Projection;
            if (projection == null)
            {
                return;
            }
            for (int i = 0; i < projection.parameters.Count; i++)
            {
                CSManager.Projection.Parameter parameter = projection.parameters[i];
                dataGridViewXParameters.Rows.Add(
                    new Object[] { parameter.NameForDisplay, parameter.ValueForDisplay });
                // Row i gets the Parameter itself as its Tag; CellValidating and CellEndEdit use
                // this link to reach it.
                dataGridViewXParameters.Rows[i].Tag = parameter;
            }
        }

        private void buttonCreate_Click(object sender, EventArgs e)
        {
            // Moving focus to the button ends a pending cell edit and runs CellValidating. If
            // validation cancels, focus stays in the cell, Focused is false, and the click is
            // dropped so the user can correct the value.
            if (dataGridViewXParameters.CurrentCell != null && dataGridViewXParameters.CurrentCell.IsInEditMode)
            {
                this.buttonCreate.Focus();
                if (!this.buttonCreate.Focused)
                {
                    return;
                }
            }


            // Empty names and names already known to CoordinateTransformFactory are refused before
            // any WKT is built.
            if (textBoxCSName.Text.Length == 0 || CoordinateTransformFactory.CSNameIsUsed(textBoxCSName.Text))
            {
                string message;
                if (textBoxCSName.Text.Length == 0)
                {
                    message = String.Format(Resources.stringEditEnterName, Resources.stringCoordinateSystem);
                }
                else
                {
                    message = String.Format(Resources.stringEditAlreadyUsed, Resources.stringCommonName);
                }
                MessageBoxEx.Show(this, message, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxCSName.Focus();
                return;
            }

            // The Tag values are the manager's own objects, so projection already carries every
            // value edited in the grid.
            ComboItem listItem = comboBoxExFixedProjection.SelectedItem as ComboItem;
            CSManager.Projection projection = listItem.Tag as CSManager.Projection;

            listItem = comboBoxExFixedDatum.SelectedItem as ComboItem;
            CSManager.Datum datum = listItem.Tag as CSManager.Datum;

            // The title joins the projection's display name, the datum's raw name and the typed
            // name with slashes, for example "<display>/WGS84/<name>". The datum clause goes
            // inside an unnamed GEOGCS.
            string wktString = "COMPD_CS[\"" +
                projection.nameForDisplay + "/" + datum.name + "/" +
                    this.textBoxCSName.Text +
                    "\"," +
                "PROJCS[\"\"," +
                "GEOGCS[\"\"," + datum.wktString + "," + 
                    "PRIMEM[\"Greenwich\",0]," +
                    "UNIT[\"Radians\",1]," +
                    "AXIS[\"Long\",East],AXIS[\"Lat\",North]]," +
                "PROJECTION[\"" + projection.name + "\"],";

            for (int i = 0; i < projection.parameters.Count; i++)
            {
                CSManager.Projection.Parameter parameter = projection.parameters[i];
                wktString += "PARAMETER[\"";
                wktString += parameter.name + "\",";
                // With the invariant provider, scale_factor 1.0 becomes
                // PARAMETER["scale_factor",1], in any culture. Each clause ends with a comma
                // because the UNIT clause follows.
                wktString += (parameter.value.ToString(formatProvider)) + "],";
            }

            // Closes the PROJCS and appends a VERT_CS, which completes the outer COMPD_CS bracket.
            wktString += "UNIT[\"Meters\",1]," +
                        "AXIS[\"East\",East],AXIS[\"North\",North]]," +
                "VERT_CS[\"\",VERT_DATUM[\"Ellipsoid\",2002],UNIT[\"Meters\",1],AXIS[\"Ellips height\",Up]]]";

            CoordinateTransformCollection ctCollection = CoordinateTransformFactory.UserCTCollection;
            // Add signals rejection only by leaving Count unchanged, so the counts before and
            // after are compared.
            int oldNumber = ctCollection.Count;
            ctCollection.Add(new ItemCT(wktString));
            if (oldNumber == ctCollection.Count)
            {
                string message = Resources.stringProjectionCSIsNotValid;
                MessageBoxEx.Show(this, message, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // An accepted entry is the last one, so index Count - 1 is the new entry. If its
            // transform is not valid, it is removed again and the dialog stays open.
            if (!ctCollection.op_Subscript(ctCollection.Count - 1).CoordinateTransform.IsValid())
            {
                string message = Resources.stringProjectionCSIsNotValid;
                MessageBoxEx.Show(this, message, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ctCollection.RemoveAt(ctCollection.Count - 1);
                return;
            }

            this.DialogResult = DialogResult.OK;
            // After the add succeeds, the edited copy becomes the template, so the next dialog
            // opens with these parameter values.
            originalManager = manager;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary> Process dialog key </summary>
        /// <param name="keyData">Key data</param>
        /// <returns>Result</returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // While a cell is being edited, Escape goes to the base handling instead of closing
            // the form. Otherwise Escape closes the dialog with a Cancel result.
            if (keyData == Keys.Escape && !dataGridViewXParameters.IsCurrentCellInEditMode)
            {
                buttonCancel_Click(this, EventArgs.Empty);
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        private void dataGridViewXParameters_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Validating also fires when a cell merely loses focus without being edited; those
            // cases are skipped.
            if (!dataGridViewXParameters.CurrentCell.IsInEditMode)
            {
                return;
            }
            string filteredValue;
            CSManager.Projection.Parameter parameter = dataGridViewXParameters.Rows[e.RowIndex].Tag as CSManager.Projection.Parameter;
            string formattedValue = e.FormattedValue as string;

            // Text that fails ValueIsValid sets e.Cancel, which keeps the editor open until the
            // text is valid or the edit is cancelled.
            filteredValue = parameter.ValueIsValid(formattedValue) ? formattedValue : null;

            // Cancel edit if no valid version of the text exists.
            e.Cancel = (filteredValue == null);
        }

        private void dataGridViewXParameters_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // This runs after CellValidating has accepted the text, so the value goes straight
            // into the tagged Parameter, which lives in manager and feeds the WKT built on Create.
            string value = (string)dataGridViewXParameters.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            CSManager.Projection.Parameter parameter = dataGridViewXParameters.Rows[e.RowIndex].Tag as CSManager.Projection.Parameter;
            switch (parameter.type)
            {
                case CSManager.ParameterType.Double:
                    parameter.value = Double.Parse(value);
                    break;
                case CSManager.ParameterType.Longitude:
                    // ParseLongitude writes the degrees into parameter.value through ref.
                    CoordinatesConvertor.ParseLongitude(value, ref parameter.value);
                    break;
                case CSManager.ParameterType.Latitude:
                    CoordinatesConvertor.ParseLatitude(value, ref parameter.value);
                    parameter.value *= -1;
                    break;
                default:
                    break;
            }
        }

        /// <summary> Clean up any resources being used. </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
