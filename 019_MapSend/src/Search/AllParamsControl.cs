/*
 * Search box control whose recent queries live in a static list shared by every instance, shown
 * newest first, capped at 15 on insertion and saved to search.xml in the user profile's data
 * folder. Each constructor reloads that list from the profile file, or from Data\Search.xml under
 * the startup path when the profile file is absent. Pressing Enter records the query and passes it
 * to SearchManager.SearchAll, and the link label opens the GoTo dialog on the manager's main map
 * view.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using MapEngine;

namespace MapSend.Search
{
    public class AllParamsControl : UserControl
    {
        SearchManager manager;
        uint maxHistoryLength = 15;
        /// <summary>
        /// Oldest query at index 0, newest at the end; it is static, so Load in any instance
        /// replaces the list for all of them.
        /// </summary>
        static List<String> previousSearches = new List<String>();

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxSearch;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.LabelX labelGoTo;

        public AllParamsControl(SearchManager manager)
        {
            InitializeComponent();
            this.manager = manager;
            Load();
        }

        #region Properties

        public String SearchFor
        {
            get 
            {
                return this.comboBoxSearch.Text;
            }
            set
            {
                comboBoxSearch.Text = value;
                // Setting the text from code also records it in the history and saves the file.
                UpdateSearchesHistory();
            }
        }
        #endregion

        public void UpdateSearchesHistory()
        {

            if (comboBoxSearch.Text == null || comboBoxSearch.Text.Trim() == "")
                return;

            // A repeated query is moved to the end instead of duplicated, and only a new query can
            // push out the oldest entry: with history [a, b, c], entering a gives [b, c, a], shown
            // as a, c, b.
            int index = previousSearches.IndexOf(comboBoxSearch.Text);
            if (index != -1)
            {
                previousSearches.RemoveAt(index);
            }
            else
            {
                if (previousSearches.Count == maxHistoryLength)
                {
                    previousSearches.RemoveAt(0);
                }
            }
            previousSearches.Add(comboBoxSearch.Text);
            comboBoxSearch.Items.Clear();
            for (int i = 0; i < previousSearches.Count; i++)
            {
                comboBoxSearch.Items.Add(previousSearches[previousSearches.Count - i - 1]);
            }
            Save();
        }
        private void DeleteSearchHistoryItem(int index)
        {
            try
            {
                // The argument is a combo position, which runs newest first, so it is mirrored:
                // with 5 entries, position 0 maps to list index 4. An out-of-range index throws,
                // and the catch returns without touching the combo or the file.
                index = previousSearches.Count - index - 1;
                previousSearches.RemoveAt(index);
            }
            catch
            {
                return;
            }
            comboBoxSearch.Items.Clear();
            for (int i = 0; i < previousSearches.Count; i++)
            {
                comboBoxSearch.Items.Add(previousSearches[previousSearches.Count - i - 1]);
            }
            Save();
        }

        public void SetInputFocus()
        {
            comboBoxSearch.Focus();
            // Selecting the existing text lets the next keystroke replace it.
            if (comboBoxSearch.Text != "")
                comboBoxSearch.SelectAll();
        }

        private bool Load()
        {
            // DataFolder is joined without a separator, so it must already end with one.
            string configFile = MapSend.UserProfile.CurrentProfile.DataFolder + "search.xml";
            if (!System.IO.File.Exists(configFile))
            {
                configFile = System.Windows.Forms.Application.StartupPath + "\\Data\\Search.xml";
                if (!System.IO.File.Exists(configFile))
                    return false;
            }
            // When neither file exists, the method has already returned false, and the shared list
            // keeps its earlier contents.
            previousSearches.Clear();
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, external DTDs and entities that the file references are not
            // fetched.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(configFile);

            XmlNodeList searchNodeList = xmlDocument.DocumentElement.SelectNodes("search_item");
            foreach (XmlNode searchNode in searchNodeList)
            {
                previousSearches.Add(searchNode.InnerText);
            }

            comboBoxSearch.Items.Clear();
            for (int i = 0; i < previousSearches.Count; i++)
            {
				DevComponents.Editors.ComboItem comboItem = new DevComponents.Editors.ComboItem();
				comboItem.Text = previousSearches[previousSearches.Count - i - 1];
				comboBoxSearch.Items.Add(comboItem);
            }

            return true;
        }

        void Save()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlNode searchNode = xmlDocument.AppendChild(xmlDocument.CreateElement("Search"));
            for (int i = 0; i < previousSearches.Count; i++)
            {
                XmlNode documentNode = xmlDocument.CreateNode(XmlNodeType.Element, "search_item", "");
                documentNode.InnerText = previousSearches[i];
                searchNode.AppendChild(documentNode);
            }
            // Saving always targets the profile file, so once it exists Load no longer uses the
            // startup-path fallback.
            xmlDocument.Save(MapSend.UserProfile.CurrentProfile.DataFolder + "search.xml");
        }

        private void comboBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                // The history is updated and saved before the search runs.
                UpdateSearchesHistory();
                manager.SearchAll(comboBoxSearch.Text);
            }
        }

        private void labelGoTo_MarkupLinkClick(object sender, DevComponents.DotNetBar.MarkupLinkClickEventArgs e)
        {
            GoTo goTo = new GoTo(manager.MainMapView);
            goTo.ShowDialog(this);
            // Focus goes back to the map view once the modal GoTo dialog closes.
            manager.MainMapView.Focus();
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllParamsControl));
            this.comboBoxSearch = new MapSend.CommonControls.ComboBoxExFixed();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.labelGoTo = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // comboBoxSearch
            // 
            this.comboBoxSearch.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxSearch.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxSearch.DisplayMember = "Text";
            this.comboBoxSearch.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxSearch.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxSearch, "comboBoxSearch");
            this.comboBoxSearch.Name = "comboBoxSearch";
            this.comboBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxSearch_KeyDown);
            // 
            // labelX1
            // 
            resources.ApplyResources(this.labelX1, "labelX1");
            this.labelX1.Name = "labelX1";
            // 
            // labelGoTo
            // 
            resources.ApplyResources(this.labelGoTo, "labelGoTo");
            this.labelGoTo.Name = "labelGoTo";
            this.labelGoTo.MarkupLinkClick += new DevComponents.DotNetBar.MarkupLinkClickEventHandler(this.labelGoTo_MarkupLinkClick);
            // 
            // AllParamsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelGoTo);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.comboBoxSearch);
            this.Name = "AllParamsControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
