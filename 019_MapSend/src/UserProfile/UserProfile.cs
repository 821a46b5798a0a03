/*
 * Manages user profiles and the active profile's settings. UserProfilesList holds the profiles,
 * the selected index and an auto-login flag. Its Load adds one fixed default profile, selects it
 * and turns auto-login on, and Save writes the list to XML. CurrentProfile keeps the active
 * profile in a static field: ActivateProfile builds a list and, when auto-login applies with a
 * valid selection, adopts that profile; otherwise it shows SelectProfileForm and saves the list on
 * OK. The folder properties build paths under the user's Personal folder and create the
 * directories on every read. IsValidFileFormat decides which import formats the active GPS type
 * accepts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ImportExportConverter;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace MapSend.UserProfile
{
    public class UserProfilesList
    {
        private List<UserProfile> profiles = new List<UserProfile>();
        /// <summary>
        /// Index into profiles. It may be out of range, in which case SelectedProfile returns null.
        /// </summary>
        int selectedProfile;
        bool autoLogin;

        public List<UserProfile> Items
        {
            get
            {
                return profiles;
            }
        }

        public int SelectedIndex
        {
            get
            {
                return selectedProfile;
            }
            set
            {
                selectedProfile = value;
            }
        }

        public bool AutoLogin
        {
            get
            {
                return autoLogin;
            }
            set
            {
                autoLogin = value;
            }
        }

        public UserProfile SelectedProfile
        {
            get
            {
                // The bounds check turns a stale or negative index into null instead of an
                // exception.
                if (selectedProfile >= 0 && selectedProfile < profiles.Count)
                    return profiles[selectedProfile];
                else
                    return null;
            }
            set
            {
                try
                {
                    // IndexOf gives -1 for a profile not in the list, so an unknown value leaves
                    // the selection unchanged.
                    int pos = profiles.IndexOf(value);
                    if (pos >= 0 && pos < profiles.Count)
                        selectedProfile = pos;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The same single Triton profile is produced every time, and it always returns true.
        /// </summary>
        public bool Load(string fileName)
        {
            UserProfile up = new UserProfile();
            up.displayName = "User1 - Triton";
            up.gpsType = GPSType.Triton;
            up.userName = "User1";

            profiles.Add(up);
            selectedProfile = 0;
            autoLogin = true;
            return true;
        }

        /// <summary>
        /// Writes a Profiles root holding Selected, then AutoLogin, then one Profile element per
        /// entry with GPSType, Name and DisplayName. Any exception makes it return false.
        /// </summary>
        public bool Save(string fileName)
        {
            try
            {
                // Create the XML Document 
                XmlDocument doc = new XmlDocument();

                // Add the XML Declaration
                string style = "1.0";

                string encoding = System.Text.Encoding.Default.BodyName;

                XmlNode node = doc.CreateXmlDeclaration(style, encoding, string.Empty);

                doc.AppendChild(node);

                XmlNode rootElement;

                rootElement = doc.CreateElement("Profiles");
                doc.AppendChild(rootElement);

                // selected profile
                XmlNode selectedNode = doc.CreateElement("Selected");
                selectedNode.InnerText = selectedProfile.ToString();
                rootElement.AppendChild(selectedNode);

                // auto login
                XmlNode autoLoginNode = doc.CreateElement("AutoLogin");
                // bool.ToString writes "True" or "False".
                autoLoginNode.InnerText = autoLogin.ToString();
                rootElement.AppendChild(autoLoginNode);

                foreach (UserProfile profile in profiles)
                {
                    XmlElement profileNode = doc.CreateElement("Profile");

                    XmlElement gpsTypeNode = doc.CreateElement("GPSType");
                    // The enum is stored by its member name.
                    gpsTypeNode.InnerText = profile.gpsType.ToString();
                    profileNode.AppendChild(gpsTypeNode);

                    XmlElement userNode = doc.CreateElement("Name");
                    userNode.InnerText = profile.userName;
                    profileNode.AppendChild(userNode);

                    XmlElement displayNode = doc.CreateElement("DisplayName");
                    displayNode.InnerText = profile.displayName;
                    profileNode.AppendChild(displayNode);

                    rootElement.AppendChild(profileNode);
                }

                // Save the document
                doc.Save(fileName);

            }
            catch
            {
                return false;
            }
            return true;

        }


        /// <summary>
        /// The comparison ignores case by lowering both sides. A null userName or name throws.
        /// </summary>
        public bool isNameUsed(string name)
        {
            foreach (UserProfile profile in profiles)
            {
                if (profile.userName.ToLower() == name.ToLower())
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A new profile defaults to user "User1" on a Triton with no display name.
    /// </summary>
    public class UserProfile
    {
        public string userName;
        public GPSType gpsType;
        public string displayName;

        public UserProfile()
        {
            userName = "User1";
            gpsType = GPSType.Triton;
        }
    }

    class CurrentProfile
    {
        /// <summary>
        /// Starts as a default profile, so the static getters work before ActivateProfile has run.
        /// </summary>
        private static UserProfile currentProfile = new UserProfile();

        public static bool ActivateProfile()
        {
            UserProfilesList profilesList = new UserProfilesList();

            // With Load as shown, all three conditions hold, so this branch is taken and the
            // dialog is not reached.
            if ((profilesList.Load(CommonDataFolder+"Profiles.xml")) && (profilesList.AutoLogin) && (profilesList.SelectedProfile != null))
            {
                currentProfile = profilesList.SelectedProfile;
                // Old user data is copied only in the auto-login path.
                if (UserProfileCopy.CanUseOldUserData())
                    UserProfileCopy.CopyOldUserData();

                return true;
            }

            SelectProfileForm spf = new SelectProfileForm(profilesList);

            if (spf.ShowDialog() == DialogResult.OK)
            {
                // The list is saved to the common folder only after the dialog closes with OK.
                profilesList.Save(CommonDataFolder+"Profiles.xml");
                return true;
            }
            else
                return false;
        }

        public static GPSType GPSType
        {
            get
            {
                return currentProfile.gpsType;
            }
        }

        public static string UserName
        {
            get
            {
                return currentProfile.userName;
            }
        }

        public static string CommonDataFolder
        {
            get
            {
                // Every folder property follows the same pattern: build the path, create the
                // directory if missing, return it with a trailing backslash.
                string dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\VantagePoint\Common\";

                if (!Directory.Exists(dataFolder))
                    Directory.CreateDirectory(dataFolder);

                return dataFolder;
            }
        }

         public static string MapsFolder
        {
            get
            {
                string dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\VantagePoint\Maps\";

                if (!Directory.Exists(dataFolder))
                    Directory.CreateDirectory(dataFolder);

                return dataFolder;
            }
        }

        
        public static string DataFolder
        {

            get
            {
                // Per-user folder, e.g. user "User1" gives ...\VantagePoint\Users\User1\. It
                // changes whenever Profile is reassigned.
                string dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\VantagePoint\Users\"+UserName+@"\";

                if (!Directory.Exists(dataFolder))
                    Directory.CreateDirectory(dataFolder);

                return dataFolder;
            }
        }
        public static string MediaFolder
        {
            get
            {
                string dataFolder = DataFolder + @"Media\";

                if (!Directory.Exists(dataFolder))
                    Directory.CreateDirectory(dataFolder);

                return dataFolder;
            }
        }
        /// <summary>
        /// Only the UDS directory is created. The returned uds_base.sql path is not checked or
        /// created.
        /// </summary>
        public static string UDSVolumeName
        {
            get
            {
                string dataFolder = DataFolder + @"UDS\";

                if (!Directory.Exists(dataFolder))
                    Directory.CreateDirectory(dataFolder);

                return dataFolder + @"uds_base.sql";
            }
        }
        public static UserProfile Profile
        {
            get
            {
                return currentProfile;
            }
            set
            {
                currentProfile = value;
            }
        }

        public static bool IsValidFileFormat(EInputFormat format)
        {
            // These formats are accepted whatever the GPS type.
            switch (format)
            {
                case EInputFormat.SFP:
                case EInputFormat.XML:
                case EInputFormat.IF_GPX_XML_W_R_T:
                case EInputFormat.TRL:
                case EInputFormat.IF_GARMIN_PCX5_W_R_T:
                case EInputFormat.RSD:
                case EInputFormat.IF_GOOGLE_KML_W_R_T:
                case EInputFormat.MM_MOD:
                    return true;
            }

            // The remaining formats depend on the device, e.g. TXT is accepted for MiniULC but not
            // for Triton. Any other GPS type accepts only the common formats.
            switch (currentProfile.gpsType)
            {
                case GPSType.Triton:
                case GPSType.TritonX:
                    switch (format)
                    {
                        case EInputFormat.PGK:
                        case EInputFormat.ALS:
                        case EInputFormat.SFZ:
                        case EInputFormat.PTI:
                        case EInputFormat.RTE:
                        case EInputFormat.USR:
                            return true;
                        default:
                            return false;
                    }
                case GPSType.MiniULC:
                    switch (format)
                    {
                        case EInputFormat.TXT:
                            return true;
                        default:
                            return false;
                    }
            }
            return false;
        }
    }
}
