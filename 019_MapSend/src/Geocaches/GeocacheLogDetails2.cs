/*
 * Dialog for writing a new log entry on one geocache. The constructor embeds a media control for
 * the cache and fills the type list with five log types, each shown with its translated text and
 * image. It then tries to preselect Found it and sets the date to now. Saving creates the log
 * through UDSAccess, maps the chosen display text back to its type key, copies the date and text
 * into the log, saves the media, raises a full user-data update and closes with OK. Cancel closes
 * without creating a log, so Log stays null.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using MapSend.Multimedia;
using UserObjectsBase;
using MapSend.Geocaches;
using MapSend.Utils;
using DevComponents.DotNetBar;
#endregion

namespace MapSend.Geocaches
{
    public partial class GeocacheLogDetails2 : Office2007Form
    {
        private MediaControl m_media_control;
        private Geocache cache;
        private MapSendContext context;
        private GeocacheLog log;

        public GeocacheLog Log
        {
            get { return log; }
        }

        public GeocacheLogDetails2(Geocache cache, MapSendContext context)
        {
            InitializeComponent();
            this.cache = cache;
            this.context = context;
            MultimediaHolder mulm_holder = new MultimediaHolder(context.UserObjectsManager, false, cache, false);
            m_media_control = new MediaControl(mulm_holder, context, false);
            m_media_control.Dock = DockStyle.Fill;
            this.panelMultiMedia.Controls.Add(m_media_control);

            InitializeComboBoxType();
            int i = 0;
            foreach(string text in GeocacheLangHelper.Instance.TypesDict.Keys)
            {
                if (text.ToLower() == "found it")
                {
                    comboBoxType.SelectedIndex = (i);
                    break;
                }
                i++;
            }
            dateTimePicker.Value = DateTime.Now;
        }
        private void InitializeComboBoxType()
        {
            comboBoxType.Images = GeocacheLangHelper.Instance.ImageLogTypesList;

            DevComponents.Editors.ComboItem item;
            foreach (string type in GeocacheLangHelper.Instance.TypesDict.Keys)
            {
                // Only these five keys, matched exactly and case-sensitively, get a combo item;
                // each item shows the translated text and the image index for that key.
                if (type == "Found it" || type == "Didn't find it" || type == "Write note" || type == "Needs Archived" || type == "Needs Maintenance")
                {
                    item = new DevComponents.Editors.ComboItem();
                    item.TextLineAlignment = System.Drawing.StringAlignment.Center;
                    item.Text = GeocacheLangHelper.Instance.TypesDict[type];
                    item.ImageIndex = GeocacheLangHelper.Instance.GetImageLogIndex(type);
                    this.comboBoxType.Items.Add(item); 
                }
            }
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            this.log = UDSAccess.CreateLog(this.cache);
            log.finderText = "User";
            DevComponents.Editors.ComboItem selectedItem = comboBoxType.SelectedItem as DevComponents.Editors.ComboItem;
            // The selection is mapped back by comparing translated text case-insensitively, and
            // the first key whose text matches wins. If none matches, log.Type keeps whatever
            // CreateLog set.
            foreach (string type in GeocacheLangHelper.Instance.TypesDict.Keys)
            {
                if (GeocacheLangHelper.Instance.TypesDict[type].ToUpper() == selectedItem.Text.ToUpper())
                {
                    log.Type = type;
                    break;
                }
            }

            log.foundDate = dateTimePicker.Value;
            log.text = textBoxLogText.Text;
            log.logID = "VPID";
            // Runs after the new log's date and type are filled in; the media control is saved
            // next, and then listeners get a full update.
            cache.SortLogs();
            m_media_control.Save();

            context.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
