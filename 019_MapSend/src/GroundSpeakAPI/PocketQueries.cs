/*
 * Dialog that lists the user's pocket queries from the GroundSpeak API and imports the checked
 * ones. The constructor fetches the list synchronously with the live client and access token, then
 * fills the list view, tagging each row with its PQData. Checking rows toggles the OK button.
 * Clicking OK downloads each checked query's files and imports them as GPX into the user objects
 * under a per-query source label, then refreshes user data once at the end.
 */
using System;
using System.Collections.Generic;
using DevComponents.DotNetBar;
using System.Windows.Forms;

namespace MapSend.GroundSpeakAPI
{
    public class PocketQueries : Office2007Form
    {
        private List<PQData> pocketQueries = new List<PQData>();
        private MapSendContext mapsendContext;

        private System.ComponentModel.IContainer components;
        private ButtonX buttonCancel;
        private ButtonX buttonOK;
        private LabelX labelPocketQueries;
        private ListView listPocketQueries;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderLastGenerated;

        public PocketQueries(MapSendContext mapsendContext)
        {
            this.mapsendContext = mapsendContext;

            InitializeComponent();
            // This runs before the list is filled, so OK starts disabled until the user checks a
            // row.
            UpdateButtonsStates();

            Cursor.Current = Cursors.WaitCursor;
            pocketQueries = mapsendContext.PocketQueriesManager.GetPocketQueryList(mapsendContext.GroundSpeakAPIWebService.LiveClient, mapsendContext.GroundSpeakAPIWebService.AccessToken);
            UpdatePocketQueriesList();
            listPocketQueries.Focus();
        }

        private void UpdatePocketQueriesList()
        {
            listPocketQueries.BeginUpdate();
            listPocketQueries.Items.Clear();

            foreach (PQData data in pocketQueries)
            {
                ListViewItem newItem = new ListViewItem(data.Name);
                // Any date before the year 2000 is shown as the Never text, so a default year-1
                // date counts as a query that was never generated.
                newItem.SubItems.Add(data.DateLastGenerated.Year < 2000 ? Properties.Resources.stringNever : data.DateLastGenerated.ToShortDateString());
                newItem.Checked = false;
                newItem.Tag = data;
                listPocketQueries.Items.Add(newItem);
            }
            listPocketQueries.EndUpdate();
        }

        private void UpdateButtonsStates()
        {
            bool buttonOkEnabled = false;
            foreach (ListViewItem item in listPocketQueries.Items)
            {
                if (item != null && item.Checked) 
                {
                    buttonOkEnabled = true;
                }
            }
            buttonOK.Enabled = buttonOkEnabled;
        }

        private void listPocketQueries_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            UpdateButtonsStates();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

			PQData theData = null;
			string[] theFilenames;
			foreach (ListViewItem item in listPocketQueries.Items)
			{
				if (item.Checked)
				{
					theData = item.Tag as PQData;

					if (theData != null)
					{
						theFilenames = mapsendContext.PocketQueriesManager.GetPocketQueryFiles(theData.GUID, mapsendContext.GroundSpeakAPIWebService.LiveClient, mapsendContext.GroundSpeakAPIWebService.AccessToken);
						if (theFilenames != null)
						{
							// DefaultSource labels every object imported from this query's files
							// with the pocket-queries resource text, a backslash and the query
							// name. It is cleared after the loop so that later imports carry no
							// source.
							mapsendContext.UserObjectsManager.DefaultSource = Properties.Resources.stringPocketQueries + "\\" + theData.Name;
							foreach (string theFilename in theFilenames)
							{
								mapsendContext.ImportData(theFilename, ImportExportConverter.EInputFormat.IF_GPX_XML_W_R_T, null);
							}
							mapsendContext.UserObjectsManager.DefaultSource = "";
						}
					}
				}
			}

			// The refresh runs once, after all imports. Because the OK button's DialogResult is
			// OK, the dialog closes after this handler returns.
			mapsendContext.RefreshUserData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PocketQueries));
            buttonCancel = new ButtonX();
            buttonOK = new ButtonX();
            labelPocketQueries = new LabelX();
            listPocketQueries = new ListView();
            columnHeaderName = new ColumnHeader();
            columnHeaderLastGenerated = new ColumnHeader();
            SuspendLayout();

            buttonCancel.AccessibleRole = AccessibleRole.PushButton;
            buttonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.Name = "buttonCancel";

            buttonOK.AccessibleRole = AccessibleRole.PushButton;
            buttonOK.DialogResult = DialogResult.OK;
            resources.ApplyResources(buttonOK, "buttonOK");
            buttonOK.Name = "buttonOK";
            buttonOK.Click += new EventHandler(buttonOK_Click);

            resources.ApplyResources(labelPocketQueries, "labelPocketQueries");
            labelPocketQueries.Name = "labelPocketQueries";

            listPocketQueries.CheckBoxes = true;
            listPocketQueries.Columns.AddRange(new ColumnHeader[] { columnHeaderName, columnHeaderLastGenerated });
            listPocketQueries.FullRowSelect = true;
            listPocketQueries.HideSelection = false;
            resources.ApplyResources(listPocketQueries, "listPocketQueries");
            listPocketQueries.MultiSelect = false;
            listPocketQueries.Name = "listPocketQueries";
            listPocketQueries.TileSize = new System.Drawing.Size(200, 40);
            listPocketQueries.UseCompatibleStateImageBehavior = false;
            listPocketQueries.View = View.Details;
            listPocketQueries.ItemChecked += new ItemCheckedEventHandler(listPocketQueries_ItemChecked);

            resources.ApplyResources(columnHeaderName, "columnHeaderName");
            resources.ApplyResources(columnHeaderLastGenerated, "columnHeaderLastGenerated");

            AcceptButton = buttonOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(labelPocketQueries);
            Controls.Add(listPocketQueries);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PocketQueries";
            ShowIcon = false;
            ShowInTaskbar = false;
            ResumeLayout(false);
        }
	}
}
