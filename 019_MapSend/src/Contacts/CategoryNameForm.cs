/*
 * A dialog that asks for a new contact category name. It proposes a default name that is not yet
 * taken, checks the input when OK is pressed, then adds and saves the category and raises a full
 * update. The button handlers set canClose, and FormClosing reads it to keep the dialog open after
 * invalid input.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MapSend.Contacts
{
    public partial class CategoryNameForm : DevComponents.DotNetBar.Office2007Form
    {
        private MapSendContext mapsendContext;
        /// <summary>
        /// Names are stored lower-cased, so duplicate checks ignore case.
        /// </summary>
        private List<string> existingCategories = new List<string>();

        private string categoryName = null;
        public string CategoryName
        {
            get
            {
                return categoryName;
            }
        }

        public CategoryNameForm(MapSendContext mapsendContext)
        {
            InitializeComponent();
            this.mapsendContext = mapsendContext;

            foreach (Contacts.Category c in mapsendContext.ContactCategoriesManager.categories)
            {
                existingCategories.Add(c.name.ToLower());
            }

            string defCategoryName = MapSend.Properties.Resources.stringNewCategory;
            // Candidates are tried in order: the base name B, then "B 1", "B 2", and so on. If B
            // and "B 1" exist, then i=1 sets "B 1", i=2 sets "B 2", and i=3 finds "B 2" free. If
            // every name up to "B 9998" is taken, "B 9999" is used without being checked.
            for (int i = 1; i < 10000; i++)
            {
                if (!existingCategories.Contains(defCategoryName.ToLower()))
                {
                    break;
                }
                else
                    defCategoryName = MapSend.Properties.Resources.stringNewCategory + " " + i.ToString();
            }
            textBoxCategoryName.Text = defCategoryName;
        }

        bool canClose;

        private void buttonOK_Click(object sender, EventArgs e)
        {

            // The name is trimmed and every backslash becomes an underscore before validation, so
            // the stored name may differ from what was typed.
            categoryName = textBoxCategoryName.Text.Trim().Replace('\\', '_');

            // buttonOK has DialogResult OK, so returning with canClose false makes FormClosing
            // cancel the close.
            if (categoryName.Length == 0)
            {
                canClose = false;
                return;
            }

            if (existingCategories.Contains(categoryName.ToLower()))
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(
                        MainFrame2007.Instance,
                        String.Format(MapSend.Properties.Resources.stringEditAlreadyUsed, MapSend.Properties.Resources.stringCommonName),
                        MapSend.Properties.Resources.StringError,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                canClose = false;
                return;
            }
            // The category is added and saved only after both checks pass, and listeners get a
            // full update.
            mapsendContext.ContactCategoriesManager.AddCategory(categoryName);
            mapsendContext.ContactCategoriesManager.Save();
            mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
            canClose = true;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            canClose = true;
        }

        /// <summary>
        /// Only an OK close is blocked. Cancel and the window's close button always close.
        /// </summary>
        private void CategoryNameForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && !canClose)
                e.Cancel = true;
        }

        /// <summary>
        /// This keeps OK disabled for blank input.
        /// </summary>
        private void textBoxCategoryName_TextChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = (textBoxCategoryName.Text.Trim().Length > 0);
        }
    }
}
