/*
 * Lets the user assign an output field to each column of a delimited text file. The grid's first
 * row holds one drop-down per column, listing the labels in FieldItemMap. The rows below preview
 * the file's lines, split with the sheet's separator. The constructor fills FieldItemMap, which
 * maps each label to the key later given out through Fields and FieldsLine; importUserPOI decides
 * which description and symbol labels exist. OnSetActive rebuilds the grid from the owning sheet
 * each time the page is shown, CellEndEdit recolours duplicate choices, and OnWizardFinish blocks
 * finishing until no field is chosen twice and name, latitude and longitude are all assigned.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

namespace ImportExportUI
{
    public class TextImportFieldPage : TextImportPage
    {
        #region Fields

        private System.ComponentModel.IContainer components;

        // Controls
        private System.Windows.Forms.Label m_lbFileName;
        private System.Windows.Forms.DataGridView m_dgvField;

        // Data
        protected Dictionary<string, string> m_fieldItemMap = new Dictionary<string, string>();

        #endregion

        #region Constructor

        public TextImportFieldPage(bool importUserPOI)
        {
            InitializeComponent();

            FieldItemMap.Clear();

            // The empty label stands for an unassigned column and maps to an empty key, so Fields
            // yields an empty entry for such a column.
            FieldItemMap[string.Empty] = string.Empty;

            FieldItemMap[Properties.Resources.RESSTR_FIELD_ITEM_NAME] = "name";
            FieldItemMap[Properties.Resources.RESSTR_FIELD_ITEM_LAT] = "lat";
            FieldItemMap[Properties.Resources.RESSTR_FIELD_ITEM_LON] = "lon";
            FieldItemMap[Properties.Resources.RESSTR_FIELD_ITEM_ALT_METRE] = "alt_m";
            FieldItemMap[Properties.Resources.RESSTR_FIELD_ITEM_ALT_FOOT] = "alt_ft";

            // The flag picks between two description labels with different keys ("notes" or
            // "desc") and between two symbol labels that share the key "sym".
            if (importUserPOI)
            {
                FieldItemMap[Properties.Resources.RESSTR_FIELD_ITEM_DESCR] = "notes";
            }
            else
            {
                FieldItemMap[Properties.Resources.RESSTR_FIELD_ITEM_COMMENT] = "desc";
            }

            if (importUserPOI)
            {
                FieldItemMap[Properties.Resources.RESSTR_FIELD_ITEM_CATEGORY] = "sym";
            }
            else
            {
                FieldItemMap[Properties.Resources.RESSTR_FIELD_ITEM_ICON] = "sym";
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reads only row 0, the selection row, giving one entry per column in column order; a null
        /// cell becomes the empty key. Row 0 exists only after OnSetActive has built the grid.
        /// Every combo cell is filled from the map's own keys, so the lookup finds each chosen
        /// label.
        /// </summary>
        public string[] Fields
        {
            get
            {
                List<string> l_strLst = new List<string>();

                foreach (DataGridViewCell l_cell in m_dgvField.Rows[0].Cells)
                {
                    if (null == l_cell.Value)
                    {
                        l_strLst.Add(FieldItemMap[string.Empty]);
                    }
                    else
                    {
                        l_strLst.Add(FieldItemMap[l_cell.Value.ToString()]);
                    }
                }

                return l_strLst.ToArray();
            }
        }

        /// <summary>
        /// Example: columns set to the name label, the latitude label and nothing give "name,lat,".
        /// </summary>
        public string FieldsLine
        {
            get { return string.Join(",", Fields); }
        }

        protected Dictionary<string, string> FieldItemMap
        {
            get { return m_fieldItemMap; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns false with an empty grid when the page has no text-import sheet. Returns true
        /// without calling base when the sheet has no lines. Otherwise it fills the preview and
        /// returns base's result.
        /// </summary>
        public override bool OnSetActive()
        {
            // Clear DataGridView first
            m_dgvField.Columns.Clear();
            m_lbFileName.Text = string.Empty;

            // Make sure text import sheet is valid
            if (null == TextImportSheet) return false;

            m_lbFileName.Text = TextImportSheet.FileName;

            // Initialize DataGridView
            int l_fieldCount = TextImportSheet.FieldCount;

            // FieldCount is the largest split count over all lines, so every preview row fits in
            // the columns created here.
            for (int l_index = 0; l_index < l_fieldCount; l_index++)
            {
                m_dgvField.Columns.Add(l_index.ToString(), string.Empty);
            }

            // Row 0 is the only editable row; its combo cells are what Fields, the duplicate
            // highlighting and OnWizardFinish read.
            m_dgvField.Rows.Add();

            for (int l_index = 0; l_index < l_fieldCount; l_index++)
            {
                m_dgvField.Rows[0].Cells[l_index] = GetNewFieldNameSelectionCell();
            }

            if (null == TextImportSheet.Lines) return true;

            // Add rows
            foreach (string l_line in TextImportSheet.Lines)
            {
                // Skip empty line
                if ((null == l_line) || (string.Empty == l_line)) continue;

                DataGridViewRow l_newRow = m_dgvField.Rows[m_dgvField.Rows.Add()];

                // Preview rows are read-only, so only row 0 can be edited, which is why
                // OnFieldNameSelectionValidating ignores other rows.
                l_newRow.ReadOnly = true;

                // Fill cells
                string[] l_cellsArray = TextImportTools.Split(l_line, TextImportSheet.Separator).ToArray();

                // A line with fewer fields than FieldCount leaves its trailing cells empty.
                for (int l_pos = 0; l_pos < l_cellsArray.Length; l_pos++)
                {
                    l_newRow.Cells[l_pos].Value = l_cellsArray[l_pos];
                }
            }

            return base.OnSetActive();
        }

        /// <summary>
        /// Builds one drop-down listing every FieldItemMap key, preselected to the first key
        /// enumerated from the map.
        /// </summary>
        protected DataGridViewComboBoxCell GetNewFieldNameSelectionCell()
        {
            DataGridViewComboBoxCell l_ce = new DataGridViewComboBoxCell();

            l_ce.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
            l_ce.Style.BackColor = System.Drawing.Color.LightSteelBlue;
            l_ce.Style.Font = new System.Drawing.Font(m_dgvField.Font, System.Drawing.FontStyle.Bold);

            foreach (object l_key in FieldItemMap.Keys)
            {
                l_ce.Items.Add(l_key);
            }

            Debug.Assert(0 < l_ce.Items.Count);

            if (0 < l_ce.Items.Count)
            {
                l_ce.Value = l_ce.Items[0];
            }

            return l_ce;
        }

        /// <summary>
        /// Wired to CellEndEdit. Resets every selection cell to black, then compares each pair of
        /// non-empty selections and paints both cells of any equal pair red, so each edit
        /// recomputes the highlighting from scratch. Example: three columns set to lat, name and
        /// lat turn columns 0 and 2 red.
        /// </summary>
        private void OnFieldNameSelectionValidating(object p_sender, DataGridViewCellEventArgs p_args)
        {
            if (0 != p_args.RowIndex) return;

            for (int l_index = 0; l_index < m_dgvField.Columns.Count; l_index++)
            {
                m_dgvField.Rows[p_args.RowIndex].Cells[l_index].Style.ForeColor = System.Drawing.Color.Black;
            }

            for (int l_index = 0; l_index < m_dgvField.Columns.Count; l_index++)
            {
                DataGridViewCell l_itsCell = m_dgvField.Rows[p_args.RowIndex].Cells[l_index];
                if ((null == l_itsCell.Value) || (string.Empty == l_itsCell.Value.ToString())) continue;

                for (int l_tryIndex = l_index + 1; l_tryIndex < m_dgvField.Columns.Count; l_tryIndex++)
                {
                    DataGridViewCell l_triedCell = m_dgvField.Rows[p_args.RowIndex].Cells[l_tryIndex];

                    if ((null == l_triedCell.Value) || (string.Empty == l_triedCell.Value.ToString())) continue;

                    if (EqualFieldName(l_itsCell.Value.ToString(), l_triedCell.Value.ToString()))
                    {
                        l_itsCell.Style.ForeColor = l_triedCell.Style.ForeColor = System.Drawing.Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// Metre and foot altitude labels count as equal, so choosing both altitude units is
        /// treated as a duplicate.
        /// </summary>
        private bool EqualFieldName(string fieldName1, string fieldName2)
        {
            if (fieldName1 == fieldName2) return true;

            // Take the metre and foot field as the same one
            if ((fieldName1 == Properties.Resources.RESSTR_FIELD_ITEM_ALT_METRE) && (fieldName2 == Properties.Resources.RESSTR_FIELD_ITEM_ALT_FOOT)) return true;

            if ((fieldName2 == Properties.Resources.RESSTR_FIELD_ITEM_ALT_METRE) && (fieldName1 == Properties.Resources.RESSTR_FIELD_ITEM_ALT_FOOT)) return true;

            return false;
        }

        /// <summary>
        /// Same equivalence as EqualFieldName, checked against the labels already chosen.
        /// </summary>
        private bool ContainsFieldName(List<string> l_selectedFieldNameList, string fieldName)
        {
            if (l_selectedFieldNameList.Contains(fieldName)) return true;

            // Take the metre and foot field as the same one
            if (fieldName == Properties.Resources.RESSTR_FIELD_ITEM_ALT_METRE) return l_selectedFieldNameList.Contains(Properties.Resources.RESSTR_FIELD_ITEM_ALT_FOOT);

            if (fieldName == Properties.Resources.RESSTR_FIELD_ITEM_ALT_FOOT) return l_selectedFieldNameList.Contains(Properties.Resources.RESSTR_FIELD_ITEM_ALT_METRE);

            return false;
        }

        /// <summary>
        /// Walks row 0 from left to right, adding each non-empty label to l_selectionList. The
        /// first label already present, with metres and feet counting as one, shows the duplicate
        /// warning and returns false without calling base. After that, name, latitude and longitude
        /// must all be present, or the incomplete-selection warning is shown and false is returned.
        /// </summary>
        public override bool OnWizardFinish()
        {
            // Verify the selections
            List<string> l_selectionList = new List<string>();

            DataGridViewRow l_firstRow = m_dgvField.Rows[0];
            foreach (DataGridViewCell l_fileNameSelCell in l_firstRow.Cells)
            {
                if ((null == l_fileNameSelCell.Value) || (l_fileNameSelCell.Value.ToString() == string.Empty)) continue;

                string l_selName = l_fileNameSelCell.Value.ToString();

                if (!ContainsFieldName(l_selectionList, l_selName))
                {
                    l_selectionList.Add(l_selName);
                    continue;
                }

                MessageBox.Show(
                    ResManager.GetString("RESSTR_DUPLICATED_SELECTION_MSG"),
                    ResManager.GetString("RESSTR_BAD_SELECTION_CAPTION"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                return false;
            }

            if (!l_selectionList.Contains(Properties.Resources.RESSTR_FIELD_ITEM_NAME)
                || !l_selectionList.Contains(Properties.Resources.RESSTR_FIELD_ITEM_LAT)
                || !l_selectionList.Contains(Properties.Resources.RESSTR_FIELD_ITEM_LON))
            {
                MessageBox.Show(
                    ResManager.GetString("RESSTR_INCOMPLETE_SELECTION_MSG"),
                    ResManager.GetString("RESSTR_BAD_SELECTION_CAPTION"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                return false;
            }

            return base.OnWizardFinish();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Column headers are hidden because row 0 itself carries the field choices; CellEndEdit is
        /// hooked to the duplicate highlighting.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TextImportFieldPage));
            this.m_lbFileName = new System.Windows.Forms.Label();
            this.m_dgvField = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.m_dgvField)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lbFileName
            // 
            resources.ApplyResources(this.m_lbFileName, "m_lbFileName");
            this.m_lbFileName.Name = "m_lbFileName";
            // 
            // m_dgvField
            // 
            this.m_dgvField.AllowUserToAddRows = false;
            this.m_dgvField.AllowUserToDeleteRows = false;
            this.m_dgvField.AllowUserToResizeRows = false;
            this.m_dgvField.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_dgvField.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.m_dgvField.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dgvField.ColumnHeadersVisible = false;
            resources.ApplyResources(this.m_dgvField, "m_dgvField");
            this.m_dgvField.Name = "m_dgvField";
            this.m_dgvField.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnFieldNameSelectionValidating);
            // 
            // TextImportFieldPage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_dgvField);
            this.Controls.Add(this.m_lbFileName);
            this.Name = "TextImportFieldPage";
            this.Title = global::ImportExportUI.Properties.Resources.RESSTR_FIELD_PAGE_TITLE;
            ((System.ComponentModel.ISupportInitialize)(this.m_dgvField)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
