/*
 * Dialog that edits a geocache log entry, or builds a new one for a cache, and carries the values
 * in a LogInfo. Both constructors fill the type combo box in TypesDict key order and then select
 * an entry by its position in that same order, so the two walks over the keys must stay in step.
 * Save checks the reporter, maps the shown type text back to its dictionary key and writes every
 * field into the LogInfo before closing with OK; Cancel leaves the LogInfo untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using MapSend.Properties;
using System.Drawing.Drawing2D;
using UserObjectsBase;


namespace MapSend.Geocaches
{
    /// <summary>
    /// Angezeigtes/anzuzeigendes dialogfeld für die Log-Infos
    /// </summary>
    public partial class GeocacheLogDetails : Office2007Form
    {
        /// <summary>
        /// Wert der Logdaten
        /// </summary>
        /// <value>The log information.</value>
        public LogInfo LogInformation
        {
            // Null when the dialog was opened with a null LogInfo, until Save creates one. Otherwise
            // it is the same instance that was passed in or created, and Save writes into it.
            get { return logInfo; }
        }

        private LogInfo logInfo;

        /// <summary>
        /// Plain holder for one log entry's values; an entry built from a cache alone starts as
        /// type "Found it", dated now, with GCLID -1.
        /// </summary>
        public class LogInfo
        {
            /// <summary>
            /// Konstruktor
            /// </summary>
            public LogInfo(UserObjectsBase.GeocacheLog lg, Geocache cache)
            {
                type = lg.Type;
                reporter = lg.finderText;
                date = lg.foundDate;
                comment = lg.text;
                GCLID = (int)lg.id;
                this.cache = cache;
            }
            public LogInfo(UserObjectsBase.Geocache cache)
            {
                this.cache = cache;
            }

            /// <summary>
            /// der Bericht über den Logeintrag.
            /// </summary>
            public String reporter = null;
            /// <summary>
            /// was man imLogeintrag schrieb
            /// </summary>
            public String type = "Found it";
            /// <summary>
            /// Das Datum
            /// </summary>
            public DateTime date = DateTime.Now;
            /// <summary>
            /// der Kommentar
            /// </summary>
            public String comment = null;
            public UserObjectsBase.Geocache cache = null;
            public int GCLID = -1;
        }

        public GeocacheLogDetails(LogInfo logInfo)
        {
            InitializeComponent();
            Text = Resources.stringGeocacheLogDetails;
            InitializeComboBoxType();

            // With no LogInfo the fields keep their designer defaults and Save creates the LogInfo
            // later.
            if (logInfo == null)
            {
                return;
            }
            this.logInfo = logInfo;
            if (logInfo.reporter != null)
            {
                textBoxReporter.Text = logInfo.reporter;
            }
            else
            {
                // A missing reporter is shown as "?", which passes the non-empty check in Save
                // unless the user clears it.
                textBoxReporter.Text = "?";
            }
            int indx = 0;
            // The item index equals the key's position because InitializeComboBoxType added one
            // item per key in this order; a type matching no key, ignoring case, leaves nothing
            // selected.
            foreach (String key in GeocacheLangHelper.Instance.TypesDict.Keys)
            {
                if (key.ToUpper() == logInfo.type.ToUpper())
                {
                    comboBoxType.SelectedIndex = indx;
                    break;
                }
                indx++;
            }
            dateTimePicker.Value = logInfo.date;
            if (logInfo.comment != null)
            {
                textBoxLogText.Text = logInfo.comment;
            }
        }


        public GeocacheLogDetails(Geocache cache)
        {
            InitializeComponent();
            InitializeComboBoxType();

            // Its default type "Found it" is what the loop below selects, if TypesDict has that
            // key.
            logInfo = new LogInfo(cache);

            int indx = 0;
            foreach (String key in GeocacheLangHelper.Instance.TypesDict.Keys)
            {
                if (key.ToLower() == logInfo.type.ToLower())
                {
                    comboBoxType.SelectedIndex = indx;
                    break;
                }
                indx++;
            }

            dateTimePicker.Value = DateTime.Now;
        }

        void InitializeComboBoxType()
        {
            // Items show the translated text from TypesDict and the icon for their key; the item
            // order is the key order every index lookup in this dialog relies on.
            comboBoxType.Images = GeocacheLangHelper.Instance.ImageLogTypesList;
            //Add the nodes
            foreach (String key in GeocacheLangHelper.Instance.TypesDict.Keys)
            {
                ComboItem item = new ComboItem();
                item.TextLineAlignment = StringAlignment.Center;
                item.Text = GeocacheLangHelper.Instance.TypesDict[key];
                item.ImageIndex = GeocacheLangHelper.Instance.GetImageLogIndex(key);
                comboBoxType.Items.Add(item);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // A blank reporter keeps the dialog open with the focus on that box, and nothing is
            // written to logInfo.
            if (textBoxReporter.Text.Trim().Length == 0)
            {
                MessageBoxEx.Show(this, Resources.stringLogDetailsEnterReporter, Resources.StringError,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxReporter.Focus();
                return;
            }

            // Covers the dialog opened with a null LogInfo; such an entry has no cache.
            if (logInfo == null)
                logInfo = new LogInfo((Geocache)null);
            logInfo.reporter = textBoxReporter.Text.Trim();

            ComboItem item = comboBoxType.SelectedItem as ComboItem;

            if (item != null)
            {
                // The combo holds only display text, so the key is found by comparing it with each
                // dictionary value, ignoring case; the first match wins, and with no selection the
                // previous type stays.
                foreach (String key in GeocacheLangHelper.Instance.TypesDict.Keys)
                {
                    if (GeocacheLangHelper.Instance.TypesDict[key].ToUpper() == item.Text.ToUpper())
                    {
                        logInfo.type = key;
                        break;
                    }
                }
            }
            logInfo.date = dateTimePicker.Value;
            logInfo.comment = textBoxLogText.Text;

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
