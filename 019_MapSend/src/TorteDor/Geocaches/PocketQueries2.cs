/*
 * Lets the user sign in to geocaching.com through GeocachingApi, lists that account's pocket
 * queries in a checkable list, and imports each checked one into the TorteDor context as GPX data.
 * The constructor fills in the saved login from the profile. Login opens a session, keeps its
 * token in sessionToken and rebuilds pocketQueries and the list view from the returned XML. OK
 * uses that token to download each checked query as base64 zip data, which LoadPocketQuery unpacks
 * and imports. OK therefore only works after a successful Login. On closing, the form saves or
 * clears the stored credentials and closes the session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using ImportExportConverter;
using MSPLibrary;
using System.Xml;
using TorteDor.GroundSpeak;
using System.Web;
using TorteDor.Properties;





namespace TorteDor.Geocaches
{
    public partial class PocketQueries2 : Office2007Form
    {
        // API for communications with geocaching.com files
        GeocachingApi geocachingApi = new GeocachingApi();

        // Session token for API calls
        string sessionToken;

        // TorteDor context
        TorteDorContext tortedorContext = null;

        // UDS developer ID (provided by Geocaching.com, needed to use API)
        readonly string licenseKey = "YOUR-GEOCACHING-LICENSE-KEY";
        
        // Geocaching username and password, need to store it in case the session ends and we need to login again
        string username = "";
        /// <summary>
        /// Together with username, this holds the credentials captured at the last Login click, so
        /// FormClosed stores the pair that opened the session even if the text boxes were edited
        /// afterwards.
        /// </summary>
        string password = "";
        
        // XmlNS is needed when using XmlNode.SelectSingleNode method to retrieve inner xml subnodes
        XmlNamespaceManager XmlNS;



        // Structure to hold pocket query information
        private class PocketQuery
        {
            /// <summary>
            /// Holds the name after two rounds of HTML decoding at parse time.
            /// </summary>
            public string name;
            public string Guid;
            public bool available;
            /// <summary>
            /// Stays at MinValue when the list XML has no LastGenerated element.
            /// UpdatePocketQueriesList treats any year before 2000 as never generated.
            /// </summary>
            public DateTime lastGenerated = DateTime.MinValue;
        }

        
        // Pocket queries list collected for the user
        List<PocketQuery> pocketQueries = new List<PocketQuery>();
        

        // Constructor
        public PocketQueries2(TorteDorContext context )
        {
            // The context must not be null, because the constructor reads MyProfile from it
            // straight away.
            tortedorContext = context;

            // XmlNS is needed when using XmlNode.SelectSingleNode method to retrieve inner xml subnodes
            XmlNS = new XmlNamespaceManager(new NameTable());
            // These prefixes are the ones used in the XPath strings in buttonLogin_Click and
            // LoadPocketQuery, so the two must stay in step.
            XmlNS.AddNamespace("StatusNS", "http://tempuri.org/StatusDataSet.xsd");
            XmlNS.AddNamespace("PocketQueryNS", "http://tempuri.org/PocketQueryDataSet.xsd");
            XmlNS.AddNamespace("PocketQueryZF", "http://tempuri.org/PocketQueryZippedFileDataSet.xsd");

            // Add event handler for GetPocketQueryZippedFile API
            geocachingApi.GetPocketQueryZippedFileCompleted += new GetPocketQueryZippedFileCompletedEventHandler(GetPocketQueryZippedFileCompleted);

            // Has to run before the text boxes and check box are touched, because they are created
            // here.
            InitializeComponent();

            // A non-empty stored login or password ticks Remember. Without that, closing the form
            // would clear the stored values.
            if(tortedorContext.MyProfile.GeocachingLogin.Length > 0)
            {
                textBoxUserName.Text = tortedorContext.MyProfile.GeocachingLogin;
                checkBoxRemember.Checked = true;
            }
            if (tortedorContext.MyProfile.GeocachingPassword.Length > 0)
            {
                textBoxPassword.Text = tortedorContext.MyProfile.GeocachingPassword;
                checkBoxRemember.Checked = true;
            }

            // Sets the buttons when neither stored value was filled in and no TextChanged event
            // has fired.
            UpdateButtonsStates();

        }

        
        // Process "Login" button click
        private void buttonLogin_Click(object sender, EventArgs e)
        {
            // The text is copied here so the values sent to OpenSession are the ones saved later.
            username = textBoxUserName.Text;
            password = textBoxPassword.Text;

            // Login is disabled for empty fields anyway. This check also covers a call that
            // arrives by another route.
            if (username.Length == 0 || password.Length == 0) { return; }

            // Close previously opened session
            try { if (sessionToken != null) geocachingApi.CloseSession(licenseKey, sessionToken); }
            catch { };

            // The token and the list are reset before the new attempt, so a failed login leaves no
            // stale session or queries behind.
            sessionToken = null;
            pocketQueries.Clear();

            Cursor.Current = Cursors.WaitCursor;
            
            XmlNode openSessionNode = null;
            // A null reply is turned into an exception so it takes the same error path as a failed
            // call.
            try { openSessionNode = geocachingApi.OpenSession(licenseKey, username, password); if (openSessionNode == null) throw new Exception(); }

            // Failed to open session
            catch
            {
                MessageBoxEx.Show(this, Resources.stringGeocachingComLoginError, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Rebuilds the list from the now empty pocketQueries, which clears any rows left
                // from an earlier login.
                UpdatePocketQueriesList();
                return;
            }

            // Get session token string
            sessionToken = openSessionNode.SelectSingleNode("//StatusNS:SessionGUID", XmlNS).InnerText.ToString();

            // Session token starts with 0000000, it indicates that the login attempt was unsuccessful. Show message and return.
            if (sessionToken.StartsWith("0000000"))
            {
                MessageBoxEx.Show(this, Resources.stringLoginError, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                sessionToken = null;
                UpdatePocketQueriesList();
                return;
            }

            // Retrieve pocket queries list for the user
            XmlNode pocketQueryList = geocachingApi.GetPocketQueryList(sessionToken);
            // The leading "//" searches the whole reply document for PocketQuery elements.
            XmlNodeList PocketQueryNodes = pocketQueryList.SelectNodes("//PocketQueryNS:PocketQuery", XmlNS);
            foreach (XmlNode PocketQueryNode in PocketQueryNodes)
            {
                PocketQuery pocketQuery = new PocketQuery();
                // Child elements are matched by name and unknown ones are ignored. A missing
                // element leaves its default: a null name or Guid, or available set to false.
                foreach (XmlNode PocketQueryInfoNode in PocketQueryNode.ChildNodes)
                {
                    // The text is decoded twice, so "&amp;amp;" becomes "&amp;" and then "&".
                    if (PocketQueryInfoNode.Name == "Name") pocketQuery.name = HttpUtility.HtmlDecode(HttpUtility.HtmlDecode(PocketQueryInfoNode.InnerText));
                    if (PocketQueryInfoNode.Name == "PQGuid") pocketQuery.Guid = PocketQueryInfoNode.InnerText;
                    // DateTime.Parse uses the current culture and throws FormatException on text
                    // it cannot read. That exception is not caught in this method.
                    if (PocketQueryInfoNode.Name == "LastGenerated") pocketQuery.lastGenerated = DateTime.Parse(PocketQueryInfoNode.InnerText);
                    if (PocketQueryInfoNode.Name == "DownloadAvailable") pocketQuery.available = bool.Parse(PocketQueryInfoNode.InnerText);
                }
                // The order of pocketQueries matches the order of the list rows, which
                // listPocketQueries_ItemCheck relies on when it uses e.Index.
                pocketQueries.Add(pocketQuery);
            }
            UpdatePocketQueriesList();
            listPocketQueries.Focus();

        }



        // Updates pocket queries list
        private void UpdatePocketQueriesList()
        {
            listPocketQueries.BeginUpdate();
            listPocketQueries.Items.Clear();
            foreach (PocketQuery pq in pocketQueries)
            {
                ListViewItem listItem = new ListViewItem(pq.name);
                // For example, a query with no LastGenerated element keeps MinValue (year 1), so
                // the never string is shown.
                listItem.SubItems.Add(pq.lastGenerated.Year < 2000 ? Resources.stringNever : pq.lastGenerated.ToShortDateString());
                listItem.Checked = false;
                listItem.Tag = pq;
                listPocketQueries.Items.Add(listItem);
            }
            listPocketQueries.EndUpdate();

        }



        // Update buttons state
        private void UpdateButtonsStates()
        {
            string user = textBoxUserName.Text;
            string password = textBoxPassword.Text;
            // Login is enabled only when both fields are non-empty.
            buttonLogin.Enabled = (user.Length > 0 && password.Length > 0);
            bool anyPqIsChecked = false;
            foreach(ListViewItem pq in listPocketQueries.Items)
            {
                if (pq.Checked) anyPqIsChecked = true;
            }
            // OK is enabled only while at least one row is checked.
            buttonOK.Enabled = anyPqIsChecked;
        }



        // User name has changed
        private void textBoxUserName_TextChanged(object sender, EventArgs e)
        {
            UpdateButtonsStates();
        }


        // Password has changed
        private void textBoxPassword_TextChanged(object sender, EventArgs e)
        {
            UpdateButtonsStates();
        }

        


        /// <summary>
        /// ItemChecked fires after the state has changed, so the Checked values read by
        /// UpdateButtonsStates are already current.
        /// </summary>
        private void listPocketQueries_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            UpdateButtonsStates();
        }

        /// <summary>
        /// ItemCheck fires before the change. Setting NewValue back to Unchecked cancels the tick,
        /// so queries whose download is unavailable can never be checked.
        /// </summary>
        private void listPocketQueries_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // If a not available pocket query was checked - show message
            if (e.NewValue == CheckState.Checked) 
                if (pocketQueries[e.Index].available == false)
                {
                    e.NewValue = CheckState.Unchecked;
                    MessageBoxEx.Show(this, Resources.stringPocketQueryNotAvailable, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
        }



        // Process "OK" button click
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            foreach (ListViewItem listItem in listPocketQueries.Items)
            {
                if(listItem.Checked == true)
                {
                    // The Tag was set to the PocketQuery in UpdatePocketQueriesList.
                    PocketQuery pq = listItem.Tag as PocketQuery;
                    if(pq != null)
                    {
                        XmlNode pocketQuery = null;
                        // The download call blocks until the zip data arrives.
                        try { pocketQuery = geocachingApi.GetPocketQueryZippedFile(sessionToken, pq.Guid); }

                        // Failed to download and load this pocket query
                        catch
                        {
                            MessageBoxEx.Show(this, Resources.stringGeocachingComLoginError, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Stops at the first failure. Queries imported before it stay
                            // imported, and RefreshUserData is not called.
                            return;
                        }
                        try { LoadPocketQuery(pocketQuery); }

                        // Failed to download and load this pocket query
                        catch
                        {
                            MessageBoxEx.Show(this, Resources.stringUDSErrUnhandledEx, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
            }

            // refresh user data (required to remove unnatural waypoints)
            tortedorContext.RefreshUserData();
        }



        // Load one pocket query
        private void LoadPocketQuery(XmlNode pocketQuery)
        {
            // XPath beginning with "//" searches from the document root, whatever node it is
            // called on.
            XmlNode pocketQueryInfoNode = pocketQuery.SelectSingleNode("//PocketQueryZF:PocketQueryZippedFile", XmlNS);
            string fileSize = pocketQueryInfoNode.SelectSingleNode("//PocketQueryZF:FileSize", XmlNS).InnerText;
            string base64String = pocketQueryInfoNode.SelectSingleNode("//PocketQueryZF:FileData", XmlNS).InnerText;
            
            // Convert Base64 to zip file
            byte[] bytes;
            // Invalid base64 throws FormatException, which reaches the catch around
            // LoadPocketQuery in buttonOK_Click.
            bytes = Convert.FromBase64String(base64String);

            // GetTempFileName creates an empty file, so opening it in Append mode writes the bytes
            // from the start.
            string tempZipFile = Path.GetTempFileName();
            FileStream stream = new FileStream(tempZipFile, System.IO.FileMode.Append);
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();

            // Extract zip file
            string tempZipFileNoExt = Path.GetFileNameWithoutExtension(tempZipFile);
            // For example, a temp file named tmp1A2B.tmp gives the folder tmp1A2B inside the temp
            // path.
            string outputDirectory = Path.GetTempPath() + tempZipFileNoExt + @"\";

            // Removes any older folder of the same name, so no leftover GPX files get imported.
            if (Directory.Exists(outputDirectory)) { Directory.Delete(outputDirectory, true); }
            Compress unzipLibrary = new Compress();
            unzipLibrary.SetSourceFileName(tempZipFile);
            unzipLibrary.SetDestinationDirectoryName(outputDirectory);
            // When Uncompress reports false, the method returns quietly and nothing is imported.
            if (unzipLibrary.Uncompress() == false) { return; }

            // Import GPX data into VantagePoint
            string[] gpxFiles = Directory.GetFiles(outputDirectory, "*.gpx", System.IO.SearchOption.TopDirectoryOnly);
            // Only .gpx files at the top level of the extracted folder are imported, each one as
            // GroundSpeak GPX.
            foreach(string file in gpxFiles)
            {
                tortedorContext.ImportData(file, EInputFormat.GroundSpeakGpx, null);
            }

        }



        // Callback for asynchronous pocket query downloads
        void GetPocketQueryZippedFileCompleted(object sender, GetPocketQueryZippedFileCompletedEventArgs e)
        {
            
        }



        // Process "Cancel" button click
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The button's DialogResult closes the dialog. This call only cancels asynchronous API
            // operations.
            geocachingApi.CancelAsync(null);
        }



        // Form closed, clean up everything
        private void PocketQueries2_FormClosed(object sender, FormClosedEventArgs e)
        {
            geocachingApi.CancelAsync(null);
            // A non-null sessionToken means a login succeeded, so only working credentials are
            // saved. When Remember is unticked, the stored values are cleared.
            if (checkBoxRemember.Checked)
            {
                if (sessionToken != null)
                {
                    tortedorContext.MyProfile.GeocachingLogin = username;
                    tortedorContext.MyProfile.GeocachingPassword = password;
                }
            }
            else {
                tortedorContext.MyProfile.GeocachingLogin = "";
                tortedorContext.MyProfile.GeocachingPassword = "";
            }
            // Any exception from closing the session is swallowed so that closing the form goes
            // ahead.
            try { if (sessionToken != null) geocachingApi.CloseSession(licenseKey, sessionToken); }
            catch { };
        }

        // Process keystroke, if enter is pressed fire off the login attempt
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                // Enter starts a login only while focus is in one of the credential boxes and
                // Login is enabled. The key is still passed on to the base handling.
                if (textBoxPassword.Focused || textBoxUserName.Focused)
                {
                    if (buttonLogin.Enabled) buttonLogin.PerformClick();
                }
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
