using System;
using System.ComponentModel;
using System.Windows.Forms;

using MapEngine;
using MapSend;
using MapSend.CommonControls;
using StepWizard;

using Resources = MapSend.Properties.Resources;

namespace ImportExportUI
{
    /// <summary>
    /// Writes chosen user objects to a file: the objects, then the format and the file, then a
    /// summary of what was written (through UserDataSaveForm).
    /// </summary>
    public partial class ExportWizard : StepWizardForm
    {
        /// <summary>
        /// File formats the user objects are written in.
        /// </summary>
        public enum formatType
        {
            Undefined,
            ftGpx,
            ftKml,
            ftLoc,
            ftCsv
        }

        /// <summary>
        /// Kinds of user objects, e.g. those to read from a file (MapSendContext.ImportData).
        /// </summary>
        public enum ObjectsTypes
        {
            WaypointType,
            GeocacheType,
            RouteType,
            TrackType,
            POIType
        }

        #region Fields

        /// <summary>
        /// The formats offered, in the order of the format list, with their file patterns.
        /// </summary>
        private static readonly formatType[] formats = { formatType.ftGpx, formatType.ftKml, formatType.ftLoc, formatType.ftCsv };
        private static readonly string[] patterns = { "*.gpx", "*.kml", "*.loc", "*.csv" };

        private MapSendContext mapsendContext;
        private SelectUserObjectsControl selectUserObjectsControl;

        #endregion

        #region Constructor

        public ExportWizard(MapSendContext mapsendContext)
        {
            InitializeComponent();

            this.mapsendContext = mapsendContext;

            pageObjects.Title = Resources.stringExportWizPageChooseObj;
            pageFormat.Title = Resources.stringExportWizPageSelectFormat;
            pageInfo.Title = Resources.stringExportWizPageInfo;

            selectUserObjectsControl = new SelectUserObjectsControl(mapsendContext,
                UserDataType.Waypoint | UserDataType.Geocache | UserDataType.Route | UserDataType.Track);
            selectUserObjectsControl.Dock = DockStyle.Fill;
            pageObjects.Controls.Add(selectUserObjectsControl);

            comboBoxFormat.Items.AddRange(new object[] { Resources.stringFileFormatGPX, Resources.stringFileFormatKMLFiles,
                                                         Resources.stringFileFormatGeocaching, Resources.stringFileFormatCSV });
            comboBoxFormat.SelectedIndex = 0;

        }

        #endregion

        #region Methods

        /// <summary>
        /// The pages are added when the form loads (as the text import wizard does), so that the
        /// banner shows the first page's title.
        /// </summary>
        protected override void OnLoad(object sender, EventArgs e)
        {
            AddPage(pageObjects);
            AddPage(pageFormat);
            AddPage(pageInfo);

            base.OnLoad(sender, e);
        }

        #endregion

        #region Event handlers

        private void pageObjects_WizardNext(object sender, CancelEventArgs e)
        {
            e.Cancel = selectUserObjectsControl.SelectedObjects.Count == 0;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = mapsendContext.CreateSaveFileDialog();
            dlg.Filter = comboBoxFormat.Text + "|" + patterns[comboBoxFormat.SelectedIndex];
            if (dlg.ShowDialog(this) == DialogResult.OK)
                textBoxFile.Text = dlg.FileName;
        }

        /// <summary>
        /// Writes the file; the wizard moves on to the summary.
        /// </summary>
        private void pageFormat_WizardNext(object sender, CancelEventArgs e)
        {
            if (textBoxFile.Text.Length == 0 || !MapSend.Utils.Common.CheckFileAccess(textBoxFile.Text, this, false))
            {
                e.Cancel = true;
                return;
            }

            UserDataSaveForm saveForm = new UserDataSaveForm(selectUserObjectsControl.SelectedObjects,
                                                             mapsendContext.UserObjectsManager,
                                                             textBoxFile.Text,
                                                             formats[comboBoxFormat.SelectedIndex], true);
            saveForm.ShowDialog(this);
            labelExported.Text = Resources.stringExportWizExported + " " + saveForm.ExportedCount;
            labelNotExported.Text = Resources.stringExportWizNotExported + " " + saveForm.NotExportedCount;
        }

        /// <summary>
        /// The file is written: the summary can only be closed.
        /// </summary>
        private void pageInfo_SetActive(object sender, EventArgs e)
        {
            SetNavigationState(ENavigationState.E_NS_FINISH);
        }

        #endregion
    }
}
