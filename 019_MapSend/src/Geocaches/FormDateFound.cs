using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using UserObjectsBase;
using MapSend.Utils;

namespace MapSend.Geocaches
{
    /// <summary>
    /// Marks a geocache as found on a chosen date. The date is kept in the cache's own "VPID" log
    /// (UDSAccess.SetFoundDate), the same log that the "not found" command changes.
    /// </summary>
    public partial class FormDateFound : Office2007Form
    {
        private MapSendContext mapsendContext;
        private UserObjectsManager userObjectsManager;
        private Geocache geocache;

        public FormDateFound(MapSendContext context, UserObjectsManager userObjectsManager, Geocache geocache)
        {
            InitializeComponent();

            this.mapsendContext = context;
            this.userObjectsManager = userObjectsManager;
            this.geocache = geocache;

            // A cache already found shows its find date; otherwise today is offered.
            DateTime foundDate = UDSAccess.GetFoundDate(geocache);
            if (UDSAccess.GetFoundStatus(geocache) == UDSAccess.FoundStatus.Found &&
                foundDate >= dateTimePickerFound.MinDate && foundDate <= dateTimePickerFound.MaxDate)
                dateTimePickerFound.Value = foundDate;
            else
                dateTimePickerFound.Value = DateTime.Now;

            labelName.Text = geocache.Name.Replace("&", "&&");
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            UDSAccess.SetFoundDate(geocache, UDSAccess.FoundStatus.Found, dateTimePickerFound.Value);

            // Lists showing this manager's caches refresh from the change notice; the dialog is the
            // sender, so the list that opened it updates too.
            if (ReferenceEquals(mapsendContext.UserObjectsManager, userObjectsManager))
                mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);

            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
