/*
 * Dialog that shows the predefined coordinate transforms as a three-level tree and copies the
 * chosen one into the user collection. The constructor reads every predefined name, sorts the
 * names and splits each on '/' into system, datum and zone levels, filling gaps with an unnamed
 * placeholder. Selecting a node enables Add only for third-level nodes. Add then rebuilds the full
 * name from the node path and adds each predefined entry with that name to the user collection as
 * a new item made from its WKT. It also stores the name in AdditionalCSName and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MapEngine;

namespace MapSend
{
    partial class PredefinedCoordinateSystems : DevComponents.DotNetBar.Office2007Form
    {
        #region Private Members

        /// <summary>
        /// Container for designer components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TreeView treeView;
        private DevComponents.DotNetBar.ButtonX Add;

        /// <summary>
        /// Full name of the system added by Add; it stays null if the dialog closes any other way.
        /// </summary>
        private string additionalCSName;

        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tree and button from form resources and wires the selection and click
        /// handlers. Add is also the accept button, so Enter goes through AddClick.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PredefinedCoordinateSystems));
            this.treeView = new System.Windows.Forms.TreeView();
            this.Add = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // treeView
            // 
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.Name = "treeView";
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewAfterSelect);
            // 
            // Add
            // 
            this.Add.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.Add, "Add");
            this.Add.Name = "Add";
            this.Add.Click += new System.EventHandler(this.AddClick);
            // 
            // PredefinedCoordinateSystems
            // 
            this.AcceptButton = this.Add;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Add);
            this.Controls.Add(this.treeView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PredefinedCoordinateSystems";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }

        #endregion


        #region Public Properties

        public string AdditionalCSName
        {
            get { return additionalCSName; }
        }

        #endregion


        #region Public Fuctions

        public PredefinedCoordinateSystems() 
        {
            InitializeComponent();

            // Disabled until a third-level node is selected, because AddClick reads the selected
            // node's grandparent.
            Add.Enabled = false;

            CoordinateTransformCollection ct_collection = CoordinateTransformFactory.PredefinedCTCollection;
            // With no predefined entries, the tree stays empty and Add stays disabled.
            if (ct_collection.Count == 0)
            {
                return;
            }
            List<string> list = new List<string>();
            for (int i = 0, count = ct_collection.Count; i < count; i++)
            {
                list.Add(ct_collection.op_Subscript(i).Name);
            }
            // Sorting puts names with the same leading parts next to each other. The loop below
            // merges only adjacent equal parts, finding the last top node by CSNameNum−1 and its
            // last datum node by DatumNameNum−1.
            list.Sort();

            string prevCSName = null;
            string prevDatumName = null;
            int CSNameNum = 0;
            int DatumNameNum = 0;

            foreach (string fullName in list)
            {
                string CSName;
                string DatumName;
                string ZoneName;

                GetCSNames(fullName, out CSName, out DatumName, out ZoneName);
                // A new system starts a new top node with its first datum and zone, and resets the
                // datum index. Example: sorted A/D1/Z1, A/D1/Z2, A/D2 give A → D1 → Z1, Z2 and A →
                // D2 → the unnamed placeholder.
                if (CSName != prevCSName)
                {
                    DatumNameNum = 0;

                    treeView.Nodes.Add(CSName);
                    treeView.Nodes[CSNameNum].Nodes.Add(DatumName);
                    treeView.Nodes[CSNameNum].Nodes[DatumNameNum].Nodes.Add(ZoneName);

                    prevCSName = CSName;
                    prevDatumName = DatumName;
                    CSNameNum++;
                    DatumNameNum++;
                }
                else
                {
                    // Same system, new datum: a datum node with its zone is added under the last
                    // system node.
                    if (DatumName != prevDatumName)
                    {
                        treeView.Nodes[CSNameNum - 1].Nodes.Add(DatumName);
                        treeView.Nodes[CSNameNum - 1].Nodes[DatumNameNum].Nodes.Add(ZoneName);

                        prevDatumName = DatumName;
                        DatumNameNum++;
                    }
                    else
                    {
                        // Same system and datum: only the zone is added under the last datum node.
                        treeView.Nodes[CSNameNum - 1].Nodes[DatumNameNum - 1].Nodes.Add(ZoneName);
                    }
                }
            }
        }

        #endregion


        #region Private Functions

        /// <summary>
        /// Three parts map directly, and two parts get an unnamed zone. Any other count, including
        /// a name without '/' or one with more than three parts, keeps only the first part and
        /// names both lower levels as unnamed.
        /// </summary>
        private void GetCSNames(string fullName, out string CSName, out string DatumName, out string ZoneName)
        {
            char[] c = { '/' };
            string[] array = fullName.Split(c);

            if (array.Length == 3)
            {
                CSName = array[0];
                DatumName = array[1];
                ZoneName = array[2];
            }
            else if (array.Length == 2)
            {
                CSName = array[0];
                DatumName = array[1];
                ZoneName = MapSend.Properties.Resources.stringCommonUnnamed;
            }
            else
            {
                CSName = array[0];
                DatumName = MapSend.Properties.Resources.stringCommonUnnamed;
                ZoneName = MapSend.Properties.Resources.stringCommonUnnamed;
            }
        }

        #endregion

        private void AddClick(object sender, EventArgs e)
        {
            // Guard for the case where the handler runs without a third-level selection, where
            // Parent.Parent would not exist.
            if (!Add.Enabled)
            {
                return;
            }
            TreeNode selectedNode = treeView.SelectedNode;
            string csName = selectedNode.Parent.Parent.Text;
            string datumName = selectedNode.Parent.Text;
            string zoneName = selectedNode.Text;

            // The name is rebuilt without placeholder parts, and a zone is appended only if the
            // datum is named. For example, A/D1, shown as A → D1 → unnamed, becomes A/D1 again and
            // matches the predefined name.
            additionalCSName = csName;
            if (datumName != MapSend.Properties.Resources.stringCommonUnnamed)
            {
                additionalCSName += "/" + datumName;
                if (zoneName != MapSend.Properties.Resources.stringCommonUnnamed)
                {
                    additionalCSName += "/" + zoneName;
                }
            }

            CoordinateTransformCollection ct_collection = CoordinateTransformFactory.PredefinedCTCollection;
            CoordinateTransformCollection dst_collection = CoordinateTransformFactory.UserCTCollection;

            // Every predefined entry with exactly that name is added, so equal names produce
            // several user items.
            for (int i = 0, count = ct_collection.Count; i < count; i++)
            {
                if (ct_collection.op_Subscript(i).Name == additionalCSName)
                {
                    dst_collection.Add(new ItemCT(ct_collection.op_Subscript(i).WKT));
                }
            }

            // OK is set before closing, which tells the caller that AdditionalCSName holds the
            // added name.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void treeViewAfterSelect(object sender, TreeViewEventArgs e)
        {
              TreeNode node = treeView.SelectedNode;
              // Only nodes with a grandparent, which are the zone level, can be added.
              if (node.Parent == null || node.Parent.Parent == null)
              {
                  Add.Enabled = false;
              }
              else
              {
                  Add.Enabled = true;
              }
        }

        /// <summary>
        /// Escape closes the dialog without setting OK and is reported as handled; other keys keep
        /// the default handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }


    }
}
