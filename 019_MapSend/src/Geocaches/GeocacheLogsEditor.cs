/*
 * A dialog for reviewing, adding, editing and removing one geocache's logs. It works on a separate
 * list and writes that list back to the cache only when OK is pressed. The constructor copies the
 * qualifying stored logs into logsInfo. Init rebuilds the sorted ListView from logsInfo after
 * every add or edit, while deletion removes entries from the ListView and logsInfo directly.
 * Selecting a single row renders that log as HTML in the browser pane. Until buttonOK_Click
 * replaces, deletes and creates the cache's logs, the cache itself is left untouched, so Cancel
 * discards everything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using UserObjectsBase;

using MapSend.Utils;


namespace MapSend.Geocaches
{
    public partial class GeocacheLogsEditor : DevComponents.DotNetBar.Office2007Form
    {
        #region Constructors

        public GeocacheLogsEditor(Geocache geoCache)
        {
            InitializeComponent();

            this.geoCache = geoCache;

            logsInfo = new List<GeocacheLogDetails.LogInfo>();

            foreach (GeocacheLog gcLog in geoCache.Logs)
            {
                // Only logs with a logID of "VPID" or a non-empty finderText are offered for
                // editing, and buttonOK_Click uses the same test to decide which stored logs to
                // delete, so the two conditions must stay in step.
                if (gcLog.logID == "VPID" || gcLog.finderText != "")
                    logsInfo.Add(new GeocacheLogDetails.LogInfo(gcLog, geoCache));
            }

            // Init(null) fills the list with nothing selected, so Edit and Delete stay disabled as
            // the designer left them.
            Init(null);

            // One image list serves both views, and the ImageIndex values from GetImageLogIndex
            // index into it.
            logsList.SmallImageList = GeocacheLangHelper.Instance.ImageLogTypesList;
            logsList.LargeImageList = GeocacheLangHelper.Instance.ImageLogTypesList;
        }

        #endregion
        #region members
        Geocache geoCache;
        /// <summary>
        /// The ListView rows hold these same objects in their Tag, which is how a row is traced
        /// back to its entry for preview, edit and delete.
        /// </summary>
        List<GeocacheLogDetails.LogInfo> logsInfo;

        #endregion
        #region private methods
        /// <summary>
        /// Newest first, with dateless entries (DateTime.MinValue) last: for X earlier than Y,
        /// logY.date &gt; logX.date returns 1, so X goes after Y, and if only X has MinValue it
        /// also returns 1.
        /// </summary>
        static int CompareLogs(GeocacheLogDetails.LogInfo logX, GeocacheLogDetails.LogInfo logY)
        {
            if (logY.date == DateTime.MinValue && logX.date == DateTime.MinValue)
                return 0;
            if (logY.date == DateTime.MinValue)
                return -1;
            if (logX.date == DateTime.MinValue)
                return 1;

            if (logY.date < logX.date)
                return -1;
            if (logY.date > logX.date)
                return 1;
            return 0;
        }

        void Init(GeocacheLogDetails.LogInfo logInfo)
        {
            // Sorting a copy leaves logsInfo in insertion order; only the displayed order changes.
            List<GeocacheLogDetails.LogInfo> sortLogsInfo = new List<GeocacheLogDetails.LogInfo>();
            foreach (GeocacheLogDetails.LogInfo inf in logsInfo)
            {
                sortLogsInfo.Add(inf);
            }
            sortLogsInfo.Sort(CompareLogs);
            logsList.BeginUpdate();
            logsList.Items.Clear();
            foreach (GeocacheLogDetails.LogInfo inf in sortLogsInfo)
            {
                // Entries with a null reporter stay in logsInfo and are still written back on OK,
                // but get no row, so they cannot be selected, edited or deleted here.
                if (inf.reporter == null)
                    continue;
                string typeStr = inf.type;
                // A type missing from TypesDict is shown as its raw string, while the icon is
                // always looked up by the raw type.
                if (GeocacheLangHelper.Instance.TypesDict.ContainsKey(typeStr))
                    typeStr = GeocacheLangHelper.Instance.TypesDict[typeStr];
                ListViewItem lvItem = new ListViewItem(typeStr);
                lvItem.ImageIndex = GeocacheLangHelper.Instance.GetImageLogIndex(inf.type);
                lvItem.Tag = inf;
                // Lets Add and Edit highlight the entry they just touched after the rebuild; with
                // null no row is selected.
                if (inf == logInfo)
                    lvItem.Selected = true;
                lvItem.SubItems.Add(inf.reporter);
                lvItem.SubItems.Add(inf.date.ToShortDateString());
                logsList.Items.Add(lvItem);
            }
            logsList.EndUpdate();
        }

        void DeleteSelectedLogs()
        {
            int count = logsList.SelectedItems.Count;
            if (count == 0)
                return;

            logsList.BeginUpdate();

            // Each row's Tag points to its logsInfo entry, so the row and the entry are removed
            // together.
            foreach (ListViewItem lvItem in logsList.SelectedItems)
            {
                GeocacheLogDetails.LogInfo logInfo = lvItem.Tag as GeocacheLogDetails.LogInfo;
                logsInfo.Remove(logInfo);
                logsList.Items.Remove(lvItem);
            }

            // Reselects the focused row, if any, so Delete can be pressed again without clicking.
            if (logsList.FocusedItem != null)
                logsList.FocusedItem.Selected = true;

            logsList.EndUpdate();
        }
        #endregion
        #region Event Handlers

        private void buttonItemDelete_Click(object sender, EventArgs e)
        {
            DeleteSelectedLogs();
        }


        private void logsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSelectedLogInfo();
        }
        #endregion

        #region private methods
        private void ShowSelectedLogInfo()
        {
            // Edit needs exactly one selected row, Delete at least one.
            buttonItemEdit.Enabled = (logsList.SelectedItems.Count == 1);
            buttonItemDelete.Enabled = (logsList.SelectedItems.Count > 0);

            // With zero or several rows selected the preview is cleared.
            if (logsList.SelectedItems.Count != 1)
            {
                webBrowserText.DocumentText = "";
                return;
            }

            ListViewItem lvItem = logsList.SelectedItems[0];
            GeocacheLogDetails.LogInfo info = lvItem.Tag as GeocacheLogDetails.LogInfo;

            // Wraps the fragment from LogHtmlInfo in a page with a coloured background and a
            // centred white table, and the closing tags after it end that wrapper.
            string html = @"<body bgcolor = ""74914F"">" + "\n";
            html += @" <font face=" + "\"Verdana\"" + @" size = ""1"">";
            html += "<table " + @"align=""center""" + @" bgcolor = ""FFFFFF""" + @" width=""98%"" border=""0"" cellpadding=""10"" cellspacing=""0"">" + "\n";
            html += GeocacheLangHelper.Instance.LogHtmlInfo(info.type, info.reporter, info.date, info.comment);
            html += "</td>\n" + "</font></table>\n" + @"</body>";

            webBrowserText.DocumentText = html;
        }

        private void buttonItemAdd_Click(object sender, EventArgs e)
        {
            // This constructor starts a new entry for the cache. Only after OK is its
            // LogInformation added and the list rebuilt with it selected.
            GeocacheLogDetails frm = new GeocacheLogDetails(geoCache);
            if (frm.ShowDialog() != DialogResult.OK)
                return;
            GeocacheLogDetails.LogInfo info = frm.LogInformation;
            logsInfo.Add(info);
            Init(info);
        }
        #endregion

        private void buttonItemEdit_Click(object sender, EventArgs e)
        {
            int count = logsList.SelectedItems.Count;
            if (count != 1)
                return;

            ListViewItem lvItem = logsList.SelectedItems[0];
            GeocacheLogDetails.LogInfo logInfo = lvItem.Tag as GeocacheLogDetails.LogInfo;

            // The dialog gets the selected entry object itself. After OK, Init rebuilds every row
            // from logsInfo and reselects that entry, so its text, sort position and icon reflect
            // its current fields.
            GeocacheLogDetails frm = new GeocacheLogDetails(logInfo);
            if (frm.ShowDialog() != DialogResult.OK)
                return;
            Init(logInfo);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A stored log whose id matches a remaining entry's GCLID is replaced by a copy that
            // carries the edited fields. A stored log that was offered and has no match is deleted.
            // The loop runs over a snapshot, since adding and deleting change the cache's own list.
            foreach (GeocacheLog log in new List<GeocacheLog>(geoCache.Logs))
            {
                bool toDel = log.logID == "VPID" || log.finderText != "";
                foreach (GeocacheLogDetails.LogInfo info in logsInfo)
                {
                    if (log.id == info.GCLID)
                    {
                        // The copy is added first and then given the edited type, reporter, date
                        // and comment.
                        GeocacheLog newLog = new GeocacheLog(log);
                        geoCache.AddLog(newLog);
                        newLog.Type = info.type;
                        newLog.finderText = info.reporter;
                        newLog.foundDate = info.date;
                        newLog.text = info.comment;
                        break;
                    }
                }
                if (toDel)
                {
                    geoCache.DeleteLog(log);
                }
            }

            foreach (GeocacheLogDetails.LogInfo info in logsInfo)
            {
                // An entry whose GCLID is -1 matched no stored log above, so a new log is created
                // on the cache through UDSAccess and filled from the entry.
                if (info.GCLID == -1)
                {
                    GeocacheLog newLog = UDSAccess.CreateLog(geoCache);
                    newLog.Type = info.type;
                    newLog.finderText = info.reporter;
                    newLog.foundDate = info.date;
                    newLog.text = info.comment;
                }
            }
            

            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void logsList_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key does the same as the toolbar button.
            if (e.KeyCode == Keys.Delete)
                DeleteSelectedLogs();
        }
    }
}
