/*
 * A dialog that shows the geocache folders as a tree under one root node, lets the user pick one,
 * and can create a subfolder under the selected one. Each folder is a backslash-separated path.
 * CreateFolder turns a path into nested tree nodes, one per segment, and callers store the full
 * path in the returned node's Tag. The root's Tag is "". A selection is accepted only when the
 * node's Tag is a string, which also enables OK. The chosen path is exposed through
 * SelectedFodler.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;


using MapEngine;
using MapSend;
using MapSend.Properties;
using Utils = MapSend.Utils;

using DevComponents.DotNetBar;

namespace MapSend.Geocaches
{
    public class SelectFolderForm : DevComponents.DotNetBar.Office2007Form
    {
        private MapSendContext mapsendContext;
        private string selectedFolder;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView treeViewFolders;
        private DevComponents.DotNetBar.ButtonX buttonOK;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
        private DevComponents.DotNetBar.ButtonX buttonMakeFolder;


        /// <summary>
        /// InitializeComponent must run before the tree is used. The image list is set before
        /// SetData because the nodes take icon indexes from it. OK starts disabled whatever the
        /// start folder is.
        /// </summary>
        public SelectFolderForm(MapSendContext context, string startFolder)
        {
            mapsendContext = context;

            InitializeComponent();

            this.buttonMakeFolder.Tooltip = "";

            this.treeViewFolders.ImageList = mapsendContext.CommonIconsListSmall.ImageList;

            SetData(startFolder);

            this.buttonOK.Enabled = false;
        }

        /// <summary>
        /// Splits the path on '\' and skips empty segments, so leading, trailing or doubled
        /// separators are harmless. At each level it reuses a child whose Text matches exactly,
        /// case-sensitively, or adds a new folder node, and it returns the deepest node. For
        /// example, "Trips\Alps" gives root→Trips→Alps. A null or empty path returns the root.
        /// </summary>
        private TreeNode CreateFolder(string path)
        {
            TreeNode node = treeViewFolders.Nodes[0];

            if (path == null || path.Length == 0)
            {
                return node;
            }

            string[] parts;

            parts = path.Split('\\');

            TreeNode newNode;
            bool createNode;

            foreach (string item in parts)
            {
                if (item.Length == 0)
                {
                    continue;
                }

                createNode = true;
                foreach (TreeNode tmp in node.Nodes)
                {
                    if (tmp.Text == item)
                    {
                        createNode = false;
                        node = tmp;
                        break;
                    }
                }

                if (createNode)
                {
                    newNode = new TreeNode(item);
                    newNode.ImageIndex = newNode.SelectedImageIndex = mapsendContext.CommonIconsListSmall.GetIconIndex(UserDataType.Folder);
                    node.Nodes.Add(newNode);
                    // Nodes created here for intermediate segments get no Tag, unless a later call
                    // returns them and the caller sets one.
                    node = newNode;
                }
            }

            return node;
        }

        public string SelectedFodler
        {
            get
            {
                return selectedFolder;
            }
        }

        private void SetData(string startFolder)
        {
            // The root's Tag is "" rather than null, so selecting the root enables OK and gives an
            // empty prefix for new folders.
            TreeNode node = new TreeNode(Utils.Grouping.GetGroupName(UserDataType.Geocache));
            node.ImageIndex = node.SelectedImageIndex = mapsendContext.CommonIconsListSmall.GetIconIndex(UserDataType.Geocache);
            node.Tag = "";
            treeViewFolders.Nodes.Add(node);

            List<string> folders = MainFrame2007.Instance.MainWindowControl.MyItemsControl.GeocacheFolders;

            TreeNode tmp;
            
            foreach (string item in folders)
            {
                tmp = CreateFolder(item);
                tmp.Tag = item;
                // The start folder is matched ignoring case, unlike CreateFolder's case-sensitive
                // segment matching.
                if (startFolder != null && startFolder.ToLower() == item.ToLower())
                {
                    treeViewFolders.SelectedNode = tmp;
                }
            }

            node.ExpandAll();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only a selected node with a string Tag yields a folder; an untagged intermediate node
        /// gives null, and OK is disabled.
        /// </summary>
        private void treeViewFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null && e.Node.IsSelected)
            {
                selectedFolder = e.Node.Tag as string;
            }
            else
            {
                selectedFolder = null;
            }

            this.buttonOK.Enabled = !(selectedFolder == null);
        }

        /// <summary>
        /// Needs a selected node. If that node has no string Tag, the name dialog still appears but
        /// nothing is created. The created path is added to the tree and selected, and AfterSelect
        /// then updates selectedFolder and OK.
        /// </summary>
        private void buttonMakeFolder_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewFolders.SelectedNode;
            if (node != null)
            {
                FolderNameForm folderNameForm = new FolderNameForm(node);
                if (folderNameForm.ShowDialog() == DialogResult.OK)
                {
                    string prefix = node.Tag as string;
                    if (prefix == null)
                    {
                        return;
                    }

                    string newFolder = MainFrame2007.Instance.MainWindowControl.MyItemsControl.CreateGeocacheFolder(prefix, folderNameForm.FolderName );

                    TreeNode newNode = CreateFolder(newFolder);
                    newNode.Tag = newFolder;
                    treeViewFolders.SelectedNode = newNode;
                    treeViewFolders.Focus();
                }
            } 
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFolderForm));
            this.treeViewFolders = new System.Windows.Forms.TreeView();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonMakeFolder = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // treeViewFolders
            // 
            this.treeViewFolders.HideSelection = false;
            resources.ApplyResources(this.treeViewFolders, "treeViewFolders");
            this.treeViewFolders.Name = "treeViewFolders";
            this.treeViewFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFolders_AfterSelect);
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonMakeFolder
            // 
            this.buttonMakeFolder.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonMakeFolder.Image = ((System.Drawing.Image)(resources.GetObject("buttonMakeFolder.Image")));
            resources.ApplyResources(this.buttonMakeFolder, "buttonMakeFolder");
            this.buttonMakeFolder.Name = "buttonMakeFolder";
            this.buttonMakeFolder.Click += new System.EventHandler(this.buttonMakeFolder_Click);
            // 
            // SelectFolderForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonMakeFolder);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.treeViewFolders);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectFolderForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
