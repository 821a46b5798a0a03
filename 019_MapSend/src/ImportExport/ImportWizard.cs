using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using ImportExportConverter;
using MapSend;
using MapSend.MyGPS;
using StepWizard;

using Resources = MapSend.Properties.Resources;

namespace ImportExportUI
{
    /// <summary>
    /// Reads a file into the user's data: the file and its format, then the kinds of objects to
    /// take from it, then a summary of what came in (MapSendContext.ImportData).
    /// </summary>
    public partial class ImportWizard : StepWizardForm
    {
        #region Fields

        /// <summary>
        /// The formats offered, in the order of the format list. A text file is read through the
        /// text import wizard.
        /// </summary>
        private static readonly EInputFormat[] formats =
        {
            EInputFormat.IF_GPX_XML_W_R_T, EInputFormat.IF_GOOGLE_KML_W_R_T, EInputFormat.IF_GEOCACHING_LOC_W,
            EInputFormat.IF_ASCII_CSV_W, EInputFormat.IF_ASCII_CSV_W, EInputFormat.IF_TOMTOM_OV2_W,
            EInputFormat.IF_OZI_EXPLORER_W_R_T, EInputFormat.IF_NATIONAL_GEOGRAPHIC_TPO_W_R_T,
            EInputFormat.IF_GARMIN_PCX5_W_R_T, EInputFormat.IF_VALNOTIX_EXPLORIST_W_R_T,
            EInputFormat.IF_VALNOTIX_MERIDIAN_W_R_T
        };

        private MapSendContext mapsendContext;

        /// <summary>
        /// The format of the chosen file: as recognised from its contents, or as chosen in the list.
        /// </summary>
        private EInputFormat fileFormat = EInputFormat.IF_UNKNOWN;

        #endregion

        #region Constructor

        public ImportWizard(MapSendContext mapsendContext)
        {
            InitializeComponent();

            this.mapsendContext = mapsendContext;

            pageFormat.Title = Resources.stringImportWizPageFileFormat;
            pageType.Title = Resources.stringImportWizPageFileType;
            pageInfo.Title = Resources.stringImportWizPageInfo;

            comboBoxFormat.Items.AddRange(new object[] { Resources.stringFileFormatGPX, Resources.stringFileFormatKMLFiles,
                                                         Resources.stringFileFormatGeocaching, Resources.stringFileFormatCSV,
                                                         Resources.stringFileFormatText, Resources.stringFileFormatTomTom,
                                                         Resources.stringFileFormatOziEplorer, Resources.stringFileFormatNGTopo,
                                                         Resources.stringFileFormatGarminPCX, Resources.stringFileFormatExplorist,
                                                         Resources.stringFileFormatMeridian });
            checkBoxWaypoints.Text = Resources.stringUDSWaypoints;
            checkBoxGeocaches.Text = Resources.stringUDSGeocaches;
            checkBoxRoutes.Text = Resources.stringUDSRoutes;
            checkBoxTracks.Text = Resources.stringUDSTracks;

        }

        #endregion

        #region Methods

        /// <summary>
        /// The pages are added when the form loads (as the text import wizard does), so that the
        /// banner shows the first page's title.
        /// </summary>
        protected override void OnLoad(object sender, EventArgs e)
        {
            AddPage(pageFormat);
            AddPage(pageType);
            AddPage(pageInfo);

            base.OnLoad(sender, e);
        }

        #endregion

        #region Event handlers

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = mapsendContext.CreateOpenFileDialog();
            dlg.Filter = Resources.stringCommonAllFiles + "|*.*";
            if (dlg.ShowDialog(this) == DialogResult.OK)
                textBoxFile.Text = dlg.FileName;
        }

        /// <summary>
        /// The list shows the format recognised in the file (nothing for a format it doesn't
        /// offer, such as the unit's geocache file).
        /// </summary>
        private void textBoxFile_TextChanged(object sender, EventArgs e)
        {
            fileFormat = ImportExport.GuessFileFormat(textBoxFile.Text);
            comboBoxFormat.SelectedIndex = Array.IndexOf(formats, fileFormat);
        }

        private void comboBoxFormat_SelectionChangeCommitted(object sender, EventArgs e)
        {
            fileFormat = formats[comboBoxFormat.SelectedIndex];
        }

        /// <summary>
        /// A file whose format is neither recognised nor chosen is refused.
        /// </summary>
        private void pageFormat_WizardNext(object sender, CancelEventArgs e)
        {
            if (fileFormat == EInputFormat.IF_UNKNOWN)
            {
                MessageBoxEx.Show(this, Resources.stringMainFrameOpenFormatUnknown + " \"" + textBoxFile.Text + "\".",
                                  Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }
            e.Cancel = !MapSend.Utils.Common.CheckFileAccess(textBoxFile.Text, this, true);
        }

        /// <summary>
        /// Reads the file; the wizard moves on to the summary once something could be read.
        /// </summary>
        private void pageType_WizardNext(object sender, CancelEventArgs e)
        {
            List<ExportWizard.ObjectsTypes> objectsTypes = new List<ExportWizard.ObjectsTypes>();
            if (checkBoxWaypoints.Checked)
                objectsTypes.Add(ExportWizard.ObjectsTypes.WaypointType);
            if (checkBoxGeocaches.Checked)
                objectsTypes.Add(ExportWizard.ObjectsTypes.GeocacheType);
            if (checkBoxRoutes.Checked)
                objectsTypes.Add(ExportWizard.ObjectsTypes.RouteType);
            if (checkBoxTracks.Checked)
                objectsTypes.Add(ExportWizard.ObjectsTypes.TrackType);

            if (objectsTypes.Count == 0 || !mapsendContext.ImportData(textBoxFile.Text, fileFormat, objectsTypes))
            {
                e.Cancel = true;
                return;
            }
            mapsendContext.RefreshUserData();

            UDSUploadFile.ObjectsCount count = UDSUploadFile.ImportedObjectsCount;
            labelImported.Text = Resources.stringImportWizImported + " " + count.TotalCount + "\n\n" +
                                 Resources.stringUDSWaypoints + ": " + count.waypoints + "\n" +
                                 Resources.stringUDSGeocaches + ": " + count.geocaches + "\n" +
                                 Resources.stringUDSRoutes + ": " + count.routes + "\n" +
                                 Resources.stringUDSTracks + ": " + count.tracks;
        }

        /// <summary>
        /// The file is read: the summary can only be closed.
        /// </summary>
        private void pageInfo_SetActive(object sender, EventArgs e)
        {
            SetNavigationState(ENavigationState.E_NS_FINISH);
        }

        #endregion
    }
}
