/*
 * Logs the user in to an imagery provider's subscription service and lets them pick which listed
 * GPS unit becomes the active device. The constructor fills in the stored credentials and lists
 * the units from any earlier query. buttonLogin_Click requests fresh data, keeps the credentials
 * on success and refills the list through FillDevices. OK or a double-click checks the chosen
 * unit, calls SetActiveDevice and closes with DialogResult.OK. Every handler reads and updates the
 * one provider data object passed in.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapSend.Properties;
using MapSend.Utils;

namespace MapSend.RMP
{
    /// <summary>
    /// The imagery provider's account: logs in to the provider's subscription service, lists the
    /// GPS units the account has subscriptions for and makes the chosen unit the active device.
    /// Only a unit whose subscription has not expired (judged by internet time) can be chosen.
    /// </summary>
    public partial class ProviderUserLogin : Office2007Form
    {
        /// <summary>
        /// This is the caller's own object, so the login, password and active device set here
        /// remain visible to the caller after the dialog closes.
        /// </summary>
        private ProviderUserDataBase providerUserData;

        public ProviderUserLogin(ProviderUserDataBase providerUserData)
        {
            InitializeComponent();
            this.providerUserData = providerUserData;

            // National Geographic gets its own title resource; any other provider shows its
            // localized name.
            if (providerUserData is NationalGeographicUserData)
            {
                this.Text = Resources.stringNationalGeographicSubscriberLogin;
            }
            else
            {
                this.Text = providerUserData.LocalizationProviderName;
            }
            textBoxLogin.Text = providerUserData.Login;
            textBoxPassword.Text = providerUserData.Password;
            // Lists units from an earlier query, so the user can choose one without logging in
            // again.
            FillDevices();
        }

        /// <summary>
        /// Lists the units of the last login with the state of their subscriptions; the active
        /// unit, else the first subscribed one, is selected.
        /// </summary>
        private void FillDevices()
        {
            listViewDevices.Items.Clear();
            int selected = -1;
            for (int i = 0; i < providerUserData.DeviceInfoList.Count; i++)
            {
                ProviderUserDataBase.DeviceInfo device = providerUserData.DeviceInfoList[i];
                // Status is judged at ConnectTime, the time of the last query, so the Status
                // column and the OK check give the same answer.
                bool subscribed = device.RegStatus(providerUserData.ConnectTime) == ProviderUserDataBase.RegistrationStatus.Subscribed;
                ListViewItem item = new ListViewItem(new string[] { device.Model, device.SerialNumber, device.Description,
                    device.ExpirationDate, subscribed ? Resources.stringSubscribed : Resources.stringExpired });
                listViewDevices.Items.Add(item);
                // The active unit overrides an earlier pick, while the first subscribed unit is
                // taken only if nothing is picked yet. With [A expired, B subscribed, C active],
                // selected becomes 1 and then 2. With [A active, B subscribed], it becomes 0 and
                // stays 0.
                if (Object.ReferenceEquals(device, providerUserData.ActiveDevice) || (selected < 0 && subscribed))
                {
                    selected = i;
                }
            }
            if (selected >= 0)
            {
                listViewDevices.Items[selected].Selected = true;
            }
            // A ConnectTime of MinValue means no query has been made yet, so the warning shows
            // only after a login that returned no units.
            labelNoSubscription.Visible = providerUserData.ConnectTime != DateTime.MinValue && providerUserData.DeviceInfoList.Count == 0;
            buttonOK.Enabled = providerUserData.DeviceInfoList.Count > 0;
        }

        #region Event Handlers

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // The request blocks the UI thread; the wait cursor is the only sign of it.
            ProviderUserDataBase.QueryResult result = providerUserData.RequestUserData(textBoxLogin.Text.Trim(), textBoxPassword.Text);
            Cursor = Cursors.Default;

            // On either error the credentials are not stored and the list is not refilled.
            if (result == ProviderUserDataBase.QueryResult.ConnectingError)
            {
                MessageBoxEx.Show(this, Resources.stringLoginErrServerConnect, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (result == ProviderUserDataBase.QueryResult.LoginError)
            {
                MessageBoxEx.Show(this, Resources.stringLoginErr, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Kept (encoded) in the profile for the next login.
            providerUserData.Login = textBoxLogin.Text.Trim();
            providerUserData.Password = textBoxPassword.Text;
            FillDevices();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // With nothing selected, OK does nothing and shows no message.
            if (listViewDevices.SelectedIndices.Count == 0)
            {
                return;
            }
            // Row index equals the DeviceInfoList index, because FillDevices adds one row per
            // device, in order.
            int index = listViewDevices.SelectedIndices[0];
            // The check is repeated here because a selection can rest on an expired row.
            if (providerUserData.DeviceInfoList[index].RegStatus(providerUserData.ConnectTime) != ProviderUserDataBase.RegistrationStatus.Subscribed)
            {
                MessageBoxEx.Show(this, Resources.stringSubscribtionDeviceExpired, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            providerUserData.SetActiveDevice(index);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void listViewDevices_DoubleClick(object sender, EventArgs e)
        {
            buttonOK_Click(sender, e);
        }

        /// <summary>
        /// buttonClose carries DialogResult.Cancel, so the caller gets Cancel.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void labelPurchase_MarkupLinkClick(object sender, MarkupLinkClickEventArgs e)
        {
            Common.OpenMyValnotixURL(providerUserData.PurchaseUrl, true);
        }

        #endregion
    }
}
