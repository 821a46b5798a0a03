using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapSend.Properties;

namespace MapSend.UserProfile
{
    /// <summary>
    /// Dialog for creating a new user profile: its name (which names the user's data folder) and
    /// its GPS type. On OK the profile joins the list and becomes the selected one.
    /// </summary>
    public partial class CreateProfileForm : DevComponents.DotNetBar.Office2007Form
    {
        private UserProfilesList profiles;

        public CreateProfileForm(UserProfilesList profiles)
        {
            this.profiles = profiles;

            InitializeComponent();

            labelName.Text = Resources.stringUserProfileName;
            labelGPSType.Text = Resources.stringUserProfileGPSType;

            foreach (GPSType type in Enum.GetValues(typeof(GPSType)))
            {
                if (type != GPSType.None)
                    comboBoxGPSType.Items.Add(type);
            }
            comboBoxGPSType.SelectedItem = GPSType.Triton;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string name = textBoxName.Text.Trim();
            if (name.Length == 0)
            {
                textBoxName.Focus();
                return;
            }

            // The name becomes a folder under VantagePoint\Users, so the characters that Windows
            // forbids in file names are refused.
            if (name.IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
            {
                MessageBoxEx.Show(this, Resources.stringUserProfileForbiddenSymbols, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxName.Focus();
                return;
            }

            if (profiles.isNameUsed(name))
            {
                MessageBoxEx.Show(this, Resources.stringUserProfileNameUsed, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxName.Focus();
                return;
            }

            UserProfile profile = new UserProfile();
            profile.userName = name;
            profile.gpsType = (GPSType)comboBoxGPSType.SelectedItem;
            profile.displayName = name + " - " + profile.gpsType.ToString();

            profiles.Items.Add(profile);
            profiles.SelectedProfile = profile;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
