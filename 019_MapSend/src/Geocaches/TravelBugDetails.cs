/*
 * A dialog for entering or editing a travel bug's reference and name, checked against every travel
 * bug the caller supplies. One constructor edits an existing TravelBugInfo. The other creates a
 * fresh one for a cache and proposes the first free reference. Save accepts a trimmed reference
 * only if it is non-empty and not taken by another entry, then writes reference and name into the
 * TravelBugInfo that callers read through TravelBugInformation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace MapSend.Geocaches
{
    public partial class TravelBugDetails : DevComponents.DotNetBar.Office2007Form
    {
        #region public classes
        /// <summary>
        /// This data holder is filled from a GeocacheTravelBug or created empty for a cache, and
        /// TBID stays -1 when there is no stored bug behind it.
        /// </summary>
        public class TravelBugInfo
        {
            public string reference;
            public string name;
            public string TBSID;
            public int TBID = -1;
            public UserObjectsBase.Geocache cache;

            public TravelBugInfo(UserObjectsBase.GeocacheTravelBug trBug)
            {
                reference = trBug.travelBugRef;
                name = trBug.name;
                TBSID = trBug.tbSID;
                TBID = (int)trBug.id;
                cache = trBug.Geocache;
            }

            public TravelBugInfo(UserObjectsBase.Geocache cache)
            {                
                this.cache = cache;
            }
        }
        #endregion

        #region private members fields
        TravelBugInfo travelBug;

        List<TravelBugInfo> allTravelBugsInfo;
        #endregion

        #region public fields
        public TravelBugInfo TravelBugInformation { get { return travelBug; } }
        #endregion

        #region constructors
        public TravelBugDetails(TravelBugInfo travelBug, List<TravelBugInfo> allTravelBugsInfo)
        {
            InitializeComponent();
            Text = Properties.Resources.stringTravelBugDetails;

            this.travelBug = travelBug;
            this.allTravelBugsInfo = allTravelBugsInfo;

            textBoxTravelBugID.Text = travelBug.reference;
            // The reference is always shown, but the name only when one is set, since a new info
            // has none.
            if (travelBug.name != null)
            {
                textBoxName.Text = travelBug.name;
            }
        }

        public TravelBugDetails(UserObjectsBase.Geocache cache, List<TravelBugInfo> allTravelBugsInfo)
        {
            InitializeComponent();

            // A new info keeps TBID -1, so CheckTravelBugID will reject any reference already in
            // the list.
            travelBug = new TravelBugInfo(cache);
            this.allTravelBugsInfo = allTravelBugsInfo;

            textBoxTravelBugID.Text = GetDefaultTBReference(allTravelBugsInfo);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Tries "TB" plus c in uppercase hex, counting from 1: TB1 to TB9, TBA at c=10, TB10 at
        /// c=16. It returns the first one CheckTravelBugID accepts, and with n entries that takes
        /// at most n+1 tries.
        /// </summary>
        String GetDefaultTBReference(List<TravelBugInfo> allTravelBugsInfo)
        {
            int c = 1;
            while (true)
            {
                String tmp = "TB" + string.Format("{0:X}", c);
                if (CheckTravelBugID(tmp, allTravelBugsInfo))
                    return tmp;
                c++;
            }
        }

        /// <summary>
        /// Returns true if no entry has this reference, or if the first entry that has it carries
        /// the same TBID as the bug being edited, so an existing bug may keep its own reference.
        /// The match is exact and case-sensitive.
        /// </summary>
        bool CheckTravelBugID(string travelBugID, List<TravelBugInfo> allTravelBugsInfo)
        {
            foreach (TravelBugInfo inf in allTravelBugsInfo)
            {
                if (inf.reference != null && travelBugID == inf.reference)
                {
                    if (travelBug != null && travelBug.TBID != -1 && travelBug.TBID == inf.TBID)
                        return true;

                    return false;
                }
            }

            return true;
        }
        #endregion

        #region Event Handlers

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The text is trimmed so that surrounding spaces neither pass the empty check nor end
            // up in the stored reference.
            string newID = textBoxTravelBugID.Text.Trim();
            if (newID.Length == 0)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(this, Properties.Resources.stringTravelBugDetailsEnterID,
                    Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxTravelBugID.Focus();
                return;
            }

            if (CheckTravelBugID(newID, allTravelBugsInfo) == false)
            {
                string s = String.Format(Properties.Resources.stringEditAlreadyUsed, Properties.Resources.stringUDSTravelBugID);
                DevComponents.DotNetBar.MessageBoxEx.Show(this, s, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxTravelBugID.Focus();
                return;
            }

            // Writes into the TravelBugInfo object the caller passed in, so an edited entry
            // changes only after both checks have passed.
            travelBug.reference = newID;
            travelBug.name = textBoxName.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion
    }
}
