/*
 * Shows the address-book contacts as a tree with one root node, category folder nodes built from
 * backslash-separated paths, and contact leaves sorted by name, and lets the user create, rename,
 * move, delete and view them on the map. SetData rebuilds the whole tree from
 * UserObjectsManager.Contacts and ContactCategoriesManager, keeping the selected contact and each
 * folder's expanded state. It runs at construction and whenever another sender raises
 * UserDataChanged. Edits made here change contact Category strings and category entries, save the
 * categories, refresh the map display container and raise UserDataChanged with this control as
 * sender, so the control's own handler skips the reload. Within every node, folder children come
 * before contact children, and GetGroup, MakeFolder and the separator logic depend on that order.
 */
namespace MapSend.Contacts
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using DevComponents.Editors.DateTimeAdv;
    using MapEngine;
    using MapSend;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using MapSend.RMP;
    using UserObjectsBase;

    /// <summary>
    /// Summary description for AddressBook.
    /// </summary>
    public class AddressBook : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Shared context that supplies the contacts, the categories, the icon list, the map engine
        /// and the UserDataChanged event this control both raises and listens to.
        /// </summary>
        private MapSendContext mapsendContext;
        /// <summary>
        /// Map view used to move the map to a contact and to swap the active input listener.
        /// </summary>
        private MainMapView mainView;

        /// <summary>
        /// True between BeforeLabelEdit and AfterLabelEdit, so that ProcessDialogKey does not treat
        /// Delete pressed while typing a name as a delete command.
        /// </summary>
        private bool isEditingLabel;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel panelToolBar;
        private DevComponents.DotNetBar.RibbonBar ribbonBar1;
        private DevComponents.DotNetBar.ButtonItem buttonAdd;
        private DevComponents.DotNetBar.ButtonItem buttonDelete;

        private System.Windows.Forms.TreeView treeViewItems;
        private DevComponents.DotNetBar.RibbonBar ribbonBar2;
        private DevComponents.DotNetBar.LabelItem labelItem1;
        private ContextMenuStrip contextMenuTree;
        private ToolStripMenuItem menuItemDetails;
        private ToolStripMenuItem menuItemAdd;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem menuItemEdit;
        private ToolStripMenuItem menuItemRename;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem menuItemDelete;
        private ButtonItem buttonDetails;
        private ButtonItem buttonView;
        private ButtonItem buttonMakeFolder;
        private ToolStripMenuItem menuItemMakeFolder;
        private ToolStripMenuItem menuItemView;
        private ToolStripMenuItem menuItemPinAddress;
        /// <summary>
        /// Time of the last Apps key release, recorded by treeViewItems_KeyUp.
        /// contextMenuTree_Opening skips its mouse-position check for 1000 ms after it, so a menu
        /// opened from the keyboard is not cancelled. MinValue means the key has not been used.
        /// </summary>
        private DateTime appsKeyUsedTime = DateTime.MinValue;
        private ToolStripMenuItem menuItemRMP;
        private ToolStripMenuItem toolStripMenuItemDGImagery;
        private ToolStripMenuItem toolStripMenuItemNGImagery;

        #region "Drag drop support"
        /// <summary>
        /// Used only by treeViewItems_DragOver, which sends a message to the tree handle to scroll
        /// it while a drag hovers near the top or bottom edge.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Ansi, EntryPoint = "SendMessage")]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, int len, IntPtr order);

        #endregion "Drag drop support"

        /// <summary>
        /// Tag object of every contact node. Code tells contacts apart from folders by testing `Tag
        /// is ListItem`: folder nodes carry a string Tag and the root carries none.
        /// </summary>
        public class ListItem
        {
            public UserObjectsBase.Contact contact;
            public int icon;

            /// <summary>
            /// Comparison for List.Sort in SetData: orders contacts by NameOrCompany using
            /// string.CompareTo, which is culture-sensitive rather than ordinal.
            /// </summary>
            public static int Compare(ListItem item1, ListItem item2)
            {
                return item1.contact.NameOrCompany.CompareTo(item2.contact.NameOrCompany);
            }
        }

        /// <summary>
        /// The order of calls matters: InitializeComponent creates the tree, CreateAddressGroup
        /// adds the root that GetGroup reads as Nodes[0], and only then can SetData fill it. The
        /// UserDataChanged subscription is made after the first load.
        /// </summary>
        public AddressBook(MapSendContext context, MainMapView map)
        {
            mapsendContext = context;
            mainView = map;
            InitializeComponent();
            CreateAddressGroup();
            SetData();

            // Every ImageIndex set on nodes in this class is an index into this shared small-icon
            // list.
            treeViewItems.ImageList = mapsendContext.CommonIconsListSmall.ImageList;

            mapsendContext.UserDataChanged += this.OnUserDataChanged;
        }


        /// <summary>
        /// Creates the single root node. Its Tag stays null, so the rest of the class recognises
        /// the root by Parent == null, and GetFolderPath never includes its text in a path.
        /// </summary>
        private TreeNode CreateAddressGroup()
        {
            TreeNode addressGroup = new TreeNode(Properties.Resources.stringCommonAll);

            addressGroup.ImageIndex = addressGroup.SelectedImageIndex =
            mapsendContext.CommonIconsListSmall.GetIconIndex(MapEngine.UserDataType.AddressBookContact);

            addressGroup.ContextMenuStrip = contextMenuTree;

            treeViewItems.Nodes.Add(addressGroup);

            return addressGroup;
        }

        /// <summary>
        /// Removes a node and, if it was selected, first picks a replacement: the next sibling,
        /// else the previous sibling, else the parent. For example, deleting the only contact in a
        /// folder selects that folder.
        /// </summary>
        private void DeleteFromList(TreeNode item)
        {
            TreeNode selectNode = null;

            if (item.IsSelected)
            {
                if (item.NextNode != null)
                {
                    selectNode = item.NextNode;
                }
                else if (item.PrevNode != null)
                {
                    selectNode = item.PrevNode;
                }
                else
                {
                    selectNode = item.Parent;
                }
            }

            item.Remove();

            // Setting SelectedNode raises AfterSelect, which refreshes the buttons. When there is
            // no replacement node, nothing raises that event, so the buttons are refreshed
            // directly.
            if (selectNode != null)
            {
                treeViewItems.SelectedNode = selectNode;
            }
            else
            {
                SetButtonsState();
            }
        }

        /// <summary>
        /// Rebuilds the tree from the model: it wraps each contact with its icon, remembers the
        /// selected contact, clears everything under the top-level nodes, recreates every category
        /// folder, adds the sorted contacts, applies each folder's stored expanded state and
        /// restores the selection.
        /// </summary>
        private void SetData()
        {
            List<ListItem> items = new List<ListItem>();
            ListItem item;

            foreach (UserObjectsBase.Contact contact in mapsendContext.UserObjectsManager.Contacts)
            {
                item = new ListItem();
                item.contact = contact;
                item.icon = mapsendContext.CommonIconsListSmall.GetIconIndex(
                    MapEngine.UserDataType.AddressBookContact, item.contact.Icon);
                items.Add(item);
            }

            ListItem curItem = null;
            TreeNode seletedNode = null;
            // Only a contact selection survives the rebuild. A selected folder's Tag is a string,
            // so curItem stays null and no node is reselected.
            if (treeViewItems.SelectedNode != null)
            {
                curItem = treeViewItems.SelectedNode.Tag as ListItem;
            }

            treeViewItems.BeginUpdate();
            foreach (TreeNode n in treeViewItems.Nodes)
            {
                // Only the children are cleared. The root node itself must stay, because GetGroup
                // always starts from Nodes[0].
                n.Nodes.Clear();
            }

            // Add all possible groups
            foreach (Category category in mapsendContext.ContactCategoriesManager.categories)
            {
                // Creating a folder for each stored category makes empty categories appear as
                // folders even when no contact uses them.
                GetGroup(category.name);
            }

            // Contacts are sorted before they are added. GetGroup inserts folders ahead of the
            // first contact, so the folders stay on top and contacts stay in name order.
            items.Sort(ListItem.Compare);

            mapsendContext.MapEngine.GetUserDataDisplayContainer();
            foreach (ListItem i in items)
            {
                TreeNode node = new TreeNode(i.contact.NameOrCompany);

                node.Tag = i;
                node.ImageIndex = node.SelectedImageIndex = i.icon;
                node.ContextMenuStrip = contextMenuTree;

                // GetGroup also creates any folder named in a contact's Category that the category
                // manager does not list.
                TreeNode folder = GetGroup(i.contact.Category);
                folder.Nodes.Add(node);

                // The match is by contact reference, so the same contact object is reselected even
                // if its name changed.
                if (curItem != null && curItem.contact == i.contact)
                {
                    seletedNode = node;
                }
            }

            // Expand all visible categories
            foreach (Category category in mapsendContext.ContactCategoriesManager.categories)
            {
                TreeNode folder = GetGroup(category.name);
                if (category.expanded)
                {
                    folder.Expand();
                }
                else
                {
                    folder.Collapse();
                }
            }

            treeViewItems.EndUpdate();

            // The selection is restored after EndUpdate. SetButtonsState is then called
            // unconditionally, which also covers the case where nothing is selected.
            if (seletedNode != null)
            {
                treeViewItems.SelectedNode = seletedNode;
            }
            SetButtonsState();
        }

        /// <summary>
        /// Enables Delete and View from the selected node. Nothing selected turns both off. The
        /// root with no contacts has nothing to delete. Any folder, even an empty one, can be
        /// deleted. View is enabled only for a contact with at least one usable address.
        /// </summary>
        private void SetButtonsState()
        {
            TreeNode curNode = treeViewItems.SelectedNode;
            if (curNode == null)
            {
                buttonDelete.Enabled = false;
                buttonView.Enabled = false;
                return;
            }

            // Only the root is tested against the contact count. A folder node with no children
            // still gets Delete enabled.
            if (curNode.Parent == null && mapsendContext.UserObjectsManager.Contacts.Count == 0)
            {
                buttonDelete.Enabled = false;
            }
            else
            {
                buttonDelete.Enabled = true;
            }

            if ((!(curNode.Tag is ListItem)))
            {
                buttonView.Enabled = false;
                return;
            }

            //check for nav contact with a valid address
            ListItem item = curNode.Tag as ListItem;
            Address home = item.contact.HomeAddress;
            Address work = item.contact.WorkAddress;

            // Map points are built as (longitude, negated latitude). ViewContact and
            // contextMenuTree_Opening use the same convention, so all three agree on which
            // contacts can be viewed.
            MPoint homeMPoint = home != null ? new MPoint(home.Longitude, -home.Latitude) : default(MPoint);
            MPoint workMPoint = work != null ? new MPoint(work.Longitude, -work.Latitude) : default(MPoint);

            // && binds tighter than ||, so this reads (home exists and is valid) or (work exists
            // and is valid).
            if (home != null && homeMPoint.IsValid() || work != null && workMPoint.IsValid())
            {
                buttonView.Enabled = true;
            }
            else
            {
                buttonView.Enabled = false;
            }
        }

        /// <summary>
        /// Finds or creates the folder node for a category path. The path is split on backslashes
        /// and the code walks down from the root one segment at a time. For example, "Work\Clients"
        /// finds or creates "Work" under the root, then "Clients" under "Work". A null or empty
        /// path returns the root.
        /// </summary>
        private TreeNode GetGroup(string folder)
        {
            TreeNode groupsTab = treeViewItems.Nodes[0];

            if (folder == null || folder.Length == 0)
            {
                return groupsTab;
            }

            string[] folders = folder.Split('\\');
            foreach (string f in folders)
            {
                // Empty segments are ignored, so "Work\\Clients" and "Work\Clients" map to the
                // same folder.
                if (f.Length == 0)
                {
                    // Skip empty share group names.
                    continue;
                }
                bool expandable = true;
                int pos = 0;
                // Only the leading folder block is scanned: the loop stops at the first contact
                // node. pos ends at the end of that block, which is where a missing folder is
                // inserted.
                foreach (TreeNode n in groupsTab.Nodes)
                {
                    if (n.Tag is ListItem)
                    {
                        break;
                    }
                    // Matching is exact and case-sensitive, so "work" and "Work" become two
                    // separate folders.
                    if (n.Text == f)
                    {
                        // The group is the same
                        expandable = false;
                        groupsTab = n;
                        break;
                    }
                    pos++;
                }
                if (expandable)
                {
                    TreeNode newNode = new TreeNode(f);
                    newNode.ImageIndex = newNode.SelectedImageIndex =
                    mapsendContext.CommonIconsListSmall.GetIconIndex(MapEngine.UserDataType.Folder);

                    // Giving the folder a string Tag keeps `Tag is ListItem` false for folders.
                    newNode.Tag = Properties.Resources.stringCommonAll;

                    newNode.ContextMenuStrip = contextMenuTree;

                    // Inserting at pos keeps folders in the order they are first requested, ahead
                    // of all contacts.
                    groupsTab.Nodes.Insert(pos, newNode);
                    groupsTab = newNode;
                }
            }
            return groupsTab;
        }

        private void treeViewItems_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            SetButtonsState();
        }

        /// <summary>
        /// Stores the new expanded state under the folder's path and saves it at once. For the
        /// root, GetFolderPath returns an empty path.
        /// </summary>
        private void treeViewItems_AfterExpand(object sender, TreeViewEventArgs e)
        {
            bool expanded = e.Node.IsExpanded;

            string path = GetFolderPath(e.Node);

            mapsendContext.ContactCategoriesManager.SetExpandedForCategory(path, expanded);
            mapsendContext.ContactCategoriesManager.Save();
        }

        /// <summary>
        /// Mirror of treeViewItems_AfterExpand for collapse. IsExpanded is false at this point.
        /// </summary>
        private void treeViewItems_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            bool expanded = e.Node.IsExpanded;

            string path = GetFolderPath(e.Node);

            mapsendContext.ContactCategoriesManager.SetExpandedForCategory(path, expanded);
            mapsendContext.ContactCategoriesManager.Save();
        }

        /// <summary>
        /// The target node is read from the context menu's Tag, which contextMenuTree_Opening sets,
        /// rather than from the current selection. Owner is the context menu strip that holds this
        /// item.
        /// </summary>
        private void menuItemRename_Click(object sender, EventArgs e)
        {
            //get back the node from the popup
            ToolStripItem item = sender as ToolStripItem;
            if (item == null)
            {
                return;
            }

            TreeNode node = item.Owner.Tag as TreeNode;
            if (node == null)
            {
                return;
            }
            // Editing is possible because the tree has LabelEdit enabled. The edit then goes
            // through BeforeLabelEdit and AfterLabelEdit.
            node.BeginEdit();
        }


        private void treeViewItems_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            //don't allow renaming of the ALL parent node
            if (e.Node.Parent == null)
            {
                e.CancelEdit = true;
                return;
            }
            isEditingLabel = true;
        }

        /// <summary>
        /// Validates the new label and applies it to a contact or a folder. A null label means the
        /// edit was cancelled or left unchanged. Blank text, or text that only differs by
        /// surrounding spaces, is also rejected.
        /// </summary>
        private void treeViewItems_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            isEditingLabel = false;
            if (e.Label == null)
            {
                e.CancelEdit = true;
                return;
            }
            string l = e.Label.Trim();
            if (l.Length == 0)
            {
                e.CancelEdit = true;
                return;
            }
            if (e.Node.Text == l)
            {
                e.CancelEdit = true;
                return;
            }

            // For a contact the name is written to the model. The edit is then cancelled and Text
            // is set by hand, so the tree shows the trimmed name rather than the raw label.
            ListItem item = e.Node.Tag as ListItem;
            if (item != null)
            {
                item.contact.NameOrCompany = l;
                e.CancelEdit = true;
                e.Node.Text = l;

                this.mapsendContext.UpdateUserDataDisplayContainer(true);

                mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);

                return;
            }

            // Backslash is the path separator in category paths, so it cannot appear in a folder
            // name: for example "A\B" becomes "A_B".
            if (e.Node.Parent != null)
            {
                // Rename folder
                l = l.Replace('\\', '_');

                //first check if the folder exists and has the same case.. just case change
                if (e.Node.Text.ToLower() != l.ToLower())
                {
                    // Builds the full new path from the parent's path. Under the root that is just
                    // the new name.
                    string folder = GetFolderPath(e.Node.Parent);
                    if (folder.Length > 0)
                    {
                        folder += @"\" + l;
                    }
                    else
                    {
                        folder = l;
                    }
                    if (mapsendContext.ContactCategoriesManager.IsCategoryUsed(folder))
                    {
                        DevComponents.DotNetBar.MessageBoxEx.Show(MainFrame2007.Instance,
                            String.Format(Properties.Resources.stringEditAlreadyUsed, Properties.Resources.stringCommonName),
                            Properties.Resources.StringError,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        e.CancelEdit = true;
                        return;
                    }
                }

                // As with contacts, the edit is cancelled and Text is assigned by hand below,
                // because GetFolderPath must read the new text before the new category paths are
                // computed.
                e.CancelEdit = true;

                // Removes the renamed folder's old path. The gather that follows is done before
                // Text changes, so it yields the old paths of the subfolders.
                mapsendContext.ContactCategoriesManager.RemoveCategory(
                GetFolderPath(e.Node));
                List<ListItem> renamedItems = new List<ListItem>();
                List<VisitedFolder> renamedFolders = new List<VisitedFolder>();
                GatherObjectsToDelete(e.Node, ref renamedItems, ref renamedFolders);
                // Element 0 is the renamed folder itself, because GatherObjectsToDelete records
                // the folder before its children and this node's path is never empty. The loop
                // therefore starts at 1.
                for (int i = 1; i < renamedFolders.Count; i++)
                {
                    mapsendContext.ContactCategoriesManager.RemoveCategory(renamedFolders[i].path);
                }
                mapsendContext.ContactCategoriesManager.Save();
                // After the text changes, the same gather yields the new paths. For example,
                // renaming "Work\Old" to "New" removes "Work\Old" and "Work\Old\Sub", then adds
                // "Work\New" and "Work\New\Sub".
                e.Node.Text = l;
                mapsendContext.ContactCategoriesManager.AddCategory(GetFolderPath(e.Node));
                renamedFolders.Clear();
                GatherObjectsToDelete(e.Node, ref renamedItems, ref renamedFolders);
                for (int i = 1; i < renamedFolders.Count; i++)
                {
                    mapsendContext.ContactCategoriesManager.AddCategory(renamedFolders[i].path);
                }
                mapsendContext.ContactCategoriesManager.Save();
                // The contacts in the subtree still hold the old category strings until this
                // rewrite runs.
                UpdateObjectsFolder(e.Node);
            }
        }

        /// <summary>
        /// Delete pressed outside label editing deletes the selected contact or folder, after
        /// confirmation. Returning true consumes the key even when nothing is selected. While a
        /// label is being edited, the key falls through to base handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Delete:
                    if (!this.isEditingLabel)
                    {
                        TreeNode selected = treeViewItems.SelectedNode;
                        if (selected != null)
                        {
                            if (selected.Tag is ListItem)
                            {
                                DeleteListItem(treeViewItems.SelectedNode);
                            }
                            else
                            {
                                DeleteFolder(treeViewItems.SelectedNode);
                            }
                        }
                        return true;
                    }
                    break;

                default:
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// The root and other folders are handled differently. For the root, DeleteGroup deletes
        /// every contact and keeps the folders. For any other folder, the user confirms, then its
        /// contacts, its category entries and its node are removed. Exceptions in that branch are
        /// swallowed, and the display refresh and event still follow. Answering No returns before
        /// the refresh.
        /// </summary>
        private void DeleteFolder(TreeNode folder)
        {
            if (folder == null)
            {
                return;
            }
            if (folder.Parent == null)
            {
                DeleteGroup(folder);

                mapsendContext.UpdateUserDataDisplayContainer(true);
                mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
            }
            else
            {
                try
                {
                    string message = String.Format(Properties.Resources.ObjectDeleteWarning, Properties.Resources.stringUDSCategory, folder.Text);

                    if (MessageBoxEx.Show(this, message, Properties.Resources.StringWarning,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }
                    DeleteFolderRecursive(folder, false);
                    // By this point DeleteFolderRecursive has already removed the contact nodes.
                    // This call removes the folder node itself and picks the next selection.
                    DeleteFromList(folder);
                }
                catch
                {
                }

                mapsendContext.UpdateUserDataDisplayContainer(true);
                mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
            }
        }

        /// <summary>
        /// Removes every gathered category path, then saves once.
        /// </summary>
        private void DeleteGatheredFolders(List<VisitedFolder> folders)
        {
            foreach (VisitedFolder folder in folders)
            {
                mapsendContext.ContactCategoriesManager.RemoveCategory(folder.path);
            }
            mapsendContext.ContactCategoriesManager.Save();
        }

        /// <summary>
        /// Collects the subtree's contacts and folder paths. Each contact is removed from the tree
        /// first and then from the model. Folder categories are removed last, and only when
        /// deleteOnlyObjects is false. The return value tells whether any contact was found.
        /// </summary>
        private bool DeleteFolderRecursive(TreeNode folder, bool deleteOnlyObjects)
        {
            List<ListItem> items = new List<ListItem>();
            List<VisitedFolder> folders = new List<VisitedFolder>();

            bool deleted = GatherObjectsToDelete(folder, ref items, ref folders);

            if (deleted)
            {
                foreach (ListItem item in items)
                {
                    // Each node is looked up again from the root by contact reference. A contact
                    // whose node is missing is left in the model.
                    TreeNode tn = FindNode(item);
                    if (tn != null)
                    {
                        DeleteFromList(tn);
                        mapsendContext.UserObjectsManager.DeleteUserObject(item.contact);
                    }
                }
            }
            //now delete the folders
            //this is last so the deleteFormList() event doesn't delete any parents that are still needed
            if (!deleteOnlyObjects)
            {
                DeleteGatheredFolders(folders);
            }

            // Saving, refreshing the display and raising the event happen even when nothing was
            // deleted, so callers that do the same afterwards cause a second refresh.
            mapsendContext.ContactCategoriesManager.Save();

            mapsendContext.UpdateUserDataDisplayContainer(true);
            mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
            return deleted;
        }

        /// <summary>
        /// Clears the whole address book while keeping its folders. It does nothing when the root
        /// has no children or there are no contacts. After confirmation it deletes contacts only
        /// and then rebuilds the tree with SetData. Exceptions are swallowed.
        /// </summary>
        private void DeleteGroup(TreeNode group)
        {
            if (group == null || group.Nodes.Count == 0)
            {
                return;
            }

            try
            {
                int count = mapsendContext.UserObjectsManager.Contacts.Count;
                if (count == 0)
                {
                    return;
                }

                string message = String.Format(Properties.Resources.ObjectDeleteAllWarning, Properties.Resources.stringUDSContacts);

                if (MessageBoxEx.Show(this, message, Properties.Resources.StringWarning,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }

                // Passing true keeps every category entry, so the folders reappear empty after
                // SetData.
                DeleteFolderRecursive(group, true);

                SetData();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asks for confirmation with the contact's name, then removes the node before deleting the
        /// model object, so the selection moves to a neighbour first.
        /// </summary>
        private void DeleteListItem(TreeNode node)
        {
            ListItem item = node.Tag as ListItem;

            string message = String.Format(Properties.Resources.ObjectDeleteWarning, Properties.Resources.stringContact, item.contact.NameOrCompany);

            if (MessageBoxEx.Show(this, message, Properties.Resources.StringWarning,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            DeleteFromList(node);
            mapsendContext.UserObjectsManager.DeleteUserObject(item.contact);
            mapsendContext.UpdateUserDataDisplayContainer(true);
            mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);

            mapsendContext.ContactCategoriesManager.Save();
        }

        /// <summary>
        /// Searches from the first top-level node, the root. The result is null when the tree is
        /// empty or the contact has no node.
        /// </summary>
        private TreeNode FindNode(ListItem item)
        {
            TreeNode root = null;
            foreach (TreeNode node in treeViewItems.Nodes)
            {
                root = node;
                break;
            }
            if (root == null)
            {
                return null;
            }
            return FindNode(root, item);
        }

        /// <summary>
        /// Depth-first search comparing contact references. A folder's subtree is searched
        /// completely before its later siblings, and the first match is returned.
        /// </summary>
        private TreeNode FindNode(TreeNode folder, ListItem item)
        {
            foreach (TreeNode node in folder.Nodes)
            {
                ListItem listItem = node.Tag as ListItem;
                if (listItem != null)
                {
                    // This treenode is item
                    if (listItem.contact != item.contact)
                    {
                        continue;
                    }
                    return node;
                }

                TreeNode findNode = FindNode(node, item);
                if (findNode != null)
                {
                    return findNode;
                }
            }

            // Not found
            return null;
        }

        /// <summary>
        /// Builds a category path by climbing to the root and leaving out the root's text. For a
        /// contact node it starts from the contact's folder. For example, root &gt; Work &gt;
        /// Clients gives "Work\Clients", and the root itself gives "".
        /// </summary>
        private string GetFolderPath(TreeNode folder)
        {
            if (folder.Tag is ListItem)
            {
                folder = folder.Parent;
            }
            string folderPath = "";
            while (folder != null && folder.Parent != null)
            {
                if (folderPath.Length == 0)
                {
                    folderPath = folder.Text;
                }
                else
                {
                    folderPath = folder.Text + @"\" + folderPath;
                }
                folder = folder.Parent;
            }
            return folderPath;
        }

        /// <summary>
        /// Sets each contact's Category to the path of the folder it sits in. The path is computed
        /// again at every level, so contacts in subfolders get the deeper path.
        /// </summary>
        private void UpdateObjectsFolder(TreeNode folder)
        {
            string folderPath = GetFolderPath(folder);
            foreach (TreeNode node in folder.Nodes)
            {
                ListItem item = node.Tag as ListItem;
                if (item != null)
                {
                    item.contact.Category = folderPath;
                }
                else
                {
                    UpdateObjectsFolder(node);
                }
            }
        }

        /// <summary>
        /// Pre-order walk: a folder's path is added before its children, and the root's empty path
        /// is left out. It returns true when at least one contact exists anywhere below inNode,
        /// which DeleteFolderRecursive uses to decide whether to delete contacts.
        /// </summary>
        private bool GatherObjectsToDelete(TreeNode inNode, ref List<ListItem> objsToDelete, ref List<VisitedFolder> foldersToDelete)
        {
            bool bRes = false;

            string folderPath = GetFolderPath(inNode);
            if (folderPath != "")
            {
                foldersToDelete.Add(new VisitedFolder(folderPath));
            }
            foreach (TreeNode node in inNode.Nodes)
            {
                ListItem item = node.Tag as ListItem;
                if (item != null)
                {
                    objsToDelete.Add(item);
                    bRes = true;
                }
                else
                {
                    bRes |= GatherObjectsToDelete(node, ref objsToDelete, ref foldersToDelete);
                }
            }

            return bRes;
        }

        /// <summary>
        /// Decides whether the menu opens and what it shows. With no selection, or with the menu
        /// already visible, opening is cancelled. The selected node is stored in the menu's Tag for
        /// the Rename and Delete handlers.
        /// </summary>
        private void contextMenuTree_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TreeNode node = treeViewItems.SelectedNode;
            if (node == null)
            {
                e.Cancel = true;
                return;
            }
            if (this.contextMenuTree.Visible)
            {
                e.Cancel = true;
                return;
            }

            // Check the mouse position
            if ((DateTime.Now - appsKeyUsedTime).TotalMilliseconds > 1000)
            {
                Point p = treeViewItems.PointToClient(Cursor.Position);
                if (!node.Bounds.Contains(p))
                {
                    e.Cancel = true;
                    return;
                }
            }

            contextMenuTree.Tag = node;

            // Every item is reset first, because the rules below only hide or disable items and
            // would otherwise keep the state left from the last opening.
            foreach (ToolStripItem i in contextMenuTree.Items)
            {
                i.Visible = true;
                i.Enabled = true;
            }
            // Rename is offered for every node except the root. Make-folder is offered only on the
            // root, because new folders are always created at the top level.
            if (node.Parent == null)
            {
                menuItemRename.Visible = false;
            }
            else
            {
                menuItemRename.Visible = true;
            }
            if (node.Parent != null)
            {
                menuItemMakeFolder.Visible = false;
            }
            else
            {
                menuItemMakeFolder.Visible = true;
            }

            ListItem item = node.Tag as ListItem;
            // Folders and the root get no contact actions: edit, pin, view and the imagery submenu
            // are all hidden.
            if (item == null)
            {
                menuItemEdit.Visible = false;
                menuItemPinAddress.Visible = false;
                //disable the option for contacts if All
                if (node.Parent == null && mapsendContext.UserObjectsManager.Contacts.Count == 0)
                {
                    menuItemDelete.Enabled = false;
                }
                else
                {
                    menuItemDelete.Enabled = true;
                }
                menuItemView.Visible = false;
                menuItemRMP.Visible = false;
            }
            else
            {
                menuItemEdit.Visible = true;
                menuItemPinAddress.Visible = true;

                // Uses the same address test as SetButtonsState, so the View menu item and the
                // View button agree.
                Address home = item.contact.HomeAddress;
                Address work = item.contact.WorkAddress;

                MPoint homeMPoint = home != null ? new MPoint(home.Longitude, -home.Latitude) : default(MPoint);
                MPoint workMPoint = work != null ? new MPoint(work.Longitude, -work.Latitude) : default(MPoint);

                menuItemView.Visible = true;
                if (home != null && homeMPoint.IsValid() || work != null && workMPoint.IsValid())
                {
                    menuItemView.Enabled = true;
                }
                else
                {
                    menuItemView.Enabled = false;
                }
                menuItemRMP.Visible = true;
            }

            // Hide the double separators and separators at the end
            List<ToolStripItem> visibleItems = new List<ToolStripItem>();
            foreach (ToolStripItem i in this.contextMenuTree.Items)
            {
                if (i.Available)
                {
                    visibleItems.Add(i);
                }
            }
            // A separator is hidden when it is first, last, or directly followed by another
            // separator in the list collected above. The list is not updated as separators are
            // hidden, so of two adjacent separators only the first is hidden.
            for (int i = 0; i < visibleItems.Count; i++)
            {
                ToolStripItem item1 = visibleItems[i];
                if (item1 is ToolStripSeparator)
                {
                    if (i == 0 || i == visibleItems.Count - 1 || visibleItems[i + 1] is ToolStripSeparator)
                    {
                        item1.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Records when the Apps key was released, for contextMenuTree_Opening.
        /// </summary>
        private void treeViewItems_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Apps)
            {
                appsKeyUsedTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Right-click selects the node under the cursor, so the context menu's selection and
        /// bounds checks refer to the node that was clicked.
        /// </summary>
        private void treeViewItems_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Point p = treeViewItems.PointToClient(Cursor.Position);
                TreeNode tn = treeViewItems.HitTest(p.X, p.Y).Node;
                if (tn != null)
                {
                    treeViewItems.SelectedNode = tn;
                }
            }
        }

        /// <summary>
        /// Same dispatch as the Delete key: contact nodes go to DeleteListItem, and folders and the
        /// root go to DeleteFolder.
        /// </summary>
        private void buttonDelete_Click(object sender, System.EventArgs e)
        {
            if (treeViewItems.SelectedNode != null)
            {
                if (treeViewItems.SelectedNode.Tag is ListItem)
                {
                    DeleteListItem(treeViewItems.SelectedNode);
                }
                else
                {
                    DeleteFolder(treeViewItems.SelectedNode);
                }
            }
        }

        /// <summary>
        /// Uses the node stored in the menu Tag when the menu opened, not the current selection.
        /// </summary>
        private void menuItemDelete_Click(object sender, EventArgs e)
        {
            //get back the node from the popup
            ToolStripItem item = sender as ToolStripItem;
            if (item == null)
            {
                return;
            }

            TreeNode node = item.Owner.Tag as TreeNode;
            if (node == null)
            {
                return;
            }

            if (node.Tag is ListItem)
            {
                this.DeleteListItem(node);
            }
            else
            {
                this.DeleteFolder(node);
            }
        }

        /// <summary>
        /// New folders are created only under the root, and only when the tree has exactly that one
        /// top-level node.
        /// </summary>
        private void buttonMakeFolder_Click(object sender, System.EventArgs e)
        {
            if (treeViewItems.Nodes.Count == 1)
            {
                MakeFolder(treeViewItems.Nodes[0]);
            }
        }

        private void menuItemMakeFolder_Click(object sender, System.EventArgs e)
        {
            if (treeViewItems.Nodes.Count == 1)
            {
                MakeFolder(treeViewItems.Nodes[0]);
            }
        }

        /// <summary>
        /// Creates a top-level folder with a unique default name and starts editing its label. The
        /// existing folder names, lower-cased, are gathered from the leading folder block. The name
        /// tried first is the resource text, then that text with " 1", " 2" and so on appended. For
        /// example, if the base name and "base 1" exist, "base 2" is used. The loop ends at 9999,
        /// and if every name up to there is taken, the last name produced is used without a check.
        /// </summary>
        private void MakeFolder(TreeNode parent)
        {
            int pos = 0;
            List<string> names = new List<string>();
            foreach (TreeNode n in parent.Nodes)
            {
                if (n.Tag is ListItem)
                {
                    break;
                }
                names.Add(n.Text.ToLower());
                pos++;
            }

            const int maxFolderName = 10000;

            string name = Properties.Resources.stringNewCategory;
            for (int i = 1; i < maxFolderName; i++)
            {
                if (names.IndexOf(name.ToLower()) < 0)
                {
                    break;
                }
                name = Properties.Resources.stringNewCategory + " " + i.ToString();
            }

            TreeNode node = new TreeNode(name);
            node.ImageIndex = node.SelectedImageIndex =
            mapsendContext.CommonIconsListSmall.GetIconIndex(MapEngine.UserDataType.Folder);

            node.ContextMenuStrip = contextMenuTree;

            // The folder's category is stored and saved before BeginEdit, so a rename typed by the
            // user goes through AfterLabelEdit's folder branch as a rename of an existing
            // category.
            node.Checked = true;
            node.Tag = name;
            parent.Nodes.Insert(pos, node);
            treeViewItems.SelectedNode = node;

            //save the folder to the xml
            mapsendContext.ContactCategoriesManager.AddCategory(GetFolderPath(node));
            mapsendContext.ContactCategoriesManager.Save();

            node.BeginEdit();
        }

        /// <summary>
        /// Only contact nodes can be dragged. The payload is the ListItem itself, which DragOver
        /// and DragDrop find again in the tree by contact reference.
        /// </summary>
        private void treeViewItems_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            TreeNode node = e.Item as TreeNode;
            if (node == null)
            {
                return;
            }

            ListItem item = node.Tag as ListItem;

            if (item != null)
            {
                treeViewItems.SelectedNode = node;
                DoDragDrop(item, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Shows the drop effect and gives feedback while dragging. The effect starts as None and
        /// becomes Move only when the hovered folder differs from the contact's current folder.
        /// Within 20 pixels of the top or bottom edge the tree is scrolled.
        /// </summary>
        private void treeViewItems_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            // The drag event reports screen coordinates, so they are converted before hit testing
            // and edge checks.
            Point p = treeViewItems.PointToClient(new Point(e.X, e.Y));
            if (p.Y < 20)
            {
                // Near the top edge the same message as in the lower branch is sent, with 0
                // instead of 1 as its third argument.
                SendMessage(treeViewItems.Handle, 277, 0, IntPtr.Zero);
            }
            else if (p.Y > treeViewItems.Height - 20)
            {
                //scroll down
                SendMessage(treeViewItems.Handle, 277, 1, IntPtr.Zero);
            }

            TreeViewHitTestInfo dropObj = treeViewItems.HitTest(p);
            TreeNode node = dropObj.Node;
            TreeNode dropNode = node;
            if (node == null)
            {
                return;
            }
            // Hovering over a contact counts as hovering over that contact's folder. dropNode
            // keeps the contact itself for highlighting.
            if (node.Tag is ListItem)
            {
                node = node.Parent;
            }

            if (e.Data.GetDataPresent(typeof(ListItem)))
            {
                ListItem item = e.Data.GetData(typeof(ListItem)) as ListItem;

                TreeNode srcNode = FindNode(item);
                if (srcNode != null)
                {
                    if (srcNode.Parent != node)
                    {
                        e.Effect = DragDropEffects.Move;
                        // Selecting the hovered node marks the drop target while the drag is in
                        // progress.
                        treeViewItems.SelectedNode = dropNode;
                    }
                }
            }

            // Branch for a TreeNode payload. treeViewItems_ItemDrag only ever starts drags with a
            // ListItem payload.
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                //swap addressbook/folder
                TreeNode prevNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                if (prevNode != node && prevNode.Parent != node)
                {
                    e.Effect = DragDropEffects.Move;
                    treeViewItems.SelectedNode = dropNode;
                }
            }
        }

        /// <summary>
        /// Moves the dropped contact's node into the target folder and sets its Category. Dropping
        /// on a contact means dropping into that contact's folder. This path neither saves nor
        /// raises UserDataChanged.
        /// </summary>
        private void treeViewItems_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            Point p = treeViewItems.PointToClient(new Point(e.X, e.Y));
            TreeViewHitTestInfo dropObj = treeViewItems.HitTest(p);
            TreeNode node = dropObj.Node;
            if (node == null)
            {
                return;
            }
            if (node.Tag is ListItem)
            {
                node = node.Parent;
            }
            if (node == null)
            {
                return;
            }

            if (e.Data.GetDataPresent(typeof(ListItem)))
            {
                #region "Drop contact"
                ListItem item = e.Data.GetData(typeof(ListItem)) as ListItem;
                if (item == null)
                {
                    return;
                }
                // Remove old item from the tree
                TreeNode prevNode = FindNode(item);
                if (prevNode != null)
                {
                    prevNode.Remove();
                    node.Nodes.Add(prevNode);
                    // After the move the node's parent is the target. A target with no parent is
                    // the root, which stands for no category.
                    if (prevNode.Parent.Parent == null)
                    {
                        // No folder
                        item.contact.Category = "";
                    }
                    else
                    {
                        item.contact.Category = GetFolderPath(prevNode.Parent);
                    }
                }
                #endregion "Drop contact"
            }
            else if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                #region "Drop folder"
                // A TreeNode payload is moved under the target's path, unless it is dropped on
                // itself, and the tree is then rebuilt from the updated categories.
                TreeNode node2 = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                if (node2 == null)
                {
                    return;
                }
                else if (node == node2)
                {
                    return;
                }

                MoveFolder(node2, GetFolderPath(node));
                SetData();
                #endregion "Drop folder"
            }
        }

        /// <summary>
        /// Moves a folder's category, and the categories of all its subfolders, to insertPath plus
        /// the folder's name, and rewrites contact categories to match. The tree node is not moved,
        /// so GetFolderPath still returns the old path while this runs. For example, moving
        /// "Work\Clients" to "Home" removes "Work\Clients" and adds "Home\Clients". The categories
        /// are saved at every level.
        /// </summary>
        private void MoveFolder(TreeNode folder, string insertPath)
        {
            string parentPath = CombinePath(insertPath, folder.Text);
            // Update folder mapping
            this.mapsendContext.ContactCategoriesManager.RemoveCategory(GetFolderPath(folder));
            this.mapsendContext.ContactCategoriesManager.AddCategory(parentPath);
            // Update model
            foreach (TreeNode node in folder.Nodes)
            {
                ListItem item = node.Tag as ListItem;
                if (item != null)
                {
                    item.contact.Category = parentPath;
                }
                else
                {
                    MoveFolder(node, parentPath);
                }
            }
            this.mapsendContext.ContactCategoriesManager.Save();
        }

        /// <summary>
        /// Joins with a backslash unless the base is empty: "" and "A" give "A", and "Work" and "A"
        /// give "Work\A".
        /// </summary>
        private string CombinePath(string path, string folder)
        {
            if (path.Length > 0)
            {
                return path + @"\" + folder;
            }
            else
            {
                return folder;
            }
        }

        private void buttonDetails_Click(object sender, System.EventArgs e)
        {
            ShowAllDetails();
        }

        /// <summary>
        /// Opens the edit dialog for the selected contact. It acts on the current selection, not on
        /// the node stored in the menu Tag.
        /// </summary>
        private void menuItemEdit_Click(object sender, EventArgs e)
        {
            if (treeViewItems.SelectedNode == null)
            {
                return;
            }
            ListItem item = treeViewItems.SelectedNode.Tag as ListItem;
            if (item == null)
            {
                return;
            }
            ContactCreate contactCreate = new ContactCreate(mapsendContext, item.contact, ContactCreate.CreateMode.Edit);
            contactCreate.ShowDialog();
        }

        /// <summary>
        /// Toggles the contact-placement mode. If a placement listener is already active, whichever
        /// contact it was for, the map returns to the navigation listener. Otherwise placement
        /// starts for the selected contact.
        /// </summary>
        private void menuItemPinAddress_Click(object sender, EventArgs e)
        {
            if (treeViewItems.SelectedNode == null)
            {
                return;
            }
            ListItem item = treeViewItems.SelectedNode.Tag as ListItem;
            if (item == null)
            {
                return;
            }

            if (mainView.InputListener is PlaceContactListener)
            {
                mainView.InputListener = new NavigationListener(mainView, mapsendContext);
            }
            else
            {
                mainView.InputListener = new PlaceContactListener(mainView, mapsendContext, item.contact);
            }
        }

        /// <summary>
        /// Reloads the tree for changes raised by anyone else. Events raised by this control are
        /// skipped because it has already updated its own tree.
        /// </summary>
        private void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
        {
            // If the event source is this control, return.
            if (sender == this)
            {
                return;
            }
            // If the event source is other object, reload the contacts.
            this.SetData();
        }

        private void menuItemDetails_Click(object sender, System.EventArgs e)
        {
            ShowAllDetails();
        }

        /// <summary>
        /// Asks the planner to close and returns false if it refuses. It then closes the
        /// route-related bottom and right panels if they are showing. True means the main area can
        /// be replaced.
        /// </summary>
        private bool CloseRouteTools()
        {
            bool planClosed = true;
            MainWindowControl2 mainCtrl = MainFrame2007.Instance.MainWindowControl;
            if (mainCtrl != null && mainCtrl.PlannerManager != null)
            {
                planClosed = mainCtrl.PlannerManager.ClosePlanner();
            }
            if (!planClosed)
            {
                return false;
            }

            if (mainCtrl.CurrentCtrlInBottomPanel is StreetRouteControl)
            {
                mainCtrl.CloseBottomPanel();
            }
            if (mainCtrl.CurrentCtrlInRightPanel is GeocachesAlongRouteControl)
            {
                mainCtrl.CloseRightPanel();
            }
            return true;
        }

        /// <summary>
        /// Replaces the main control with a full contacts view, but only after CloseRouteTools has
        /// cleared the way.
        /// </summary>
        private void ShowAllDetails()
        {
            // Check first if there are other controls that need to be closed, like the route tools.
            bool canClose = CloseRouteTools();
            if (!canClose)
            {
                return;
            }

            //view
            PrintableControl contactsControl = new ContactsControl(mapsendContext, mainView);
            contactsControl.Dock = DockStyle.Fill;

            MainFrame2007.Instance.ActiveMainControl = contactsControl;
        }

        /// <summary>
        /// Opens the create dialog with a preset category. With nothing selected or the root
        /// selected, no category is preset. For a folder node its own Text is passed, which is not
        /// the full path when the folder is nested. For a contact, that contact's Category is used.
        /// </summary>
        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            TreeNode node = treeViewItems.SelectedNode;
            ContactCreate w = null;
            if (node == null || node.Parent == null)
            {
                w = new ContactCreate(this.mapsendContext);
            }
            else
            {
                ListItem item = node.Tag as ListItem;
                if (item == null)
                {
                    w = new ContactCreate(this.mapsendContext, node.Text);
                }
                else
                {
                    w = new ContactCreate(this.mapsendContext, item.contact.Category);
                }
            }
            w.ShowDialog();
        }

        /// <summary>
        /// Same as buttonAdd_Click, except that it does nothing when no node is selected.
        /// </summary>
        private void menuItemAdd_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewItems.SelectedNode;
            ContactCreate w = null;
            if (node == null)
            {
                return;
            }

            if (node.Parent == null)
            {
                w = new ContactCreate(this.mapsendContext);
            }
            else
            {
                ListItem item = node.Tag as ListItem;
                if (item == null)
                {
                    w = new ContactCreate(this.mapsendContext, node.Text);
                }
                else
                {
                    w = new ContactCreate(this.mapsendContext, item.contact.Category);
                }
            }
            w.ShowDialog();
        }

        /// <summary>
        /// Moves the map to a contact. With two valid addresses, it fits a rectangle around both
        /// and enlarges it by the 1.67 factor. For example, home (10, -50) and work (12, -48) give
        /// x 10..12 and y -50..-48 before enlarging. With one valid address, it goes to that point
        /// with the value 1500. With none, nothing happens. showSelected also marks the shown
        /// addresses as the selected map icons.
        /// </summary>
        private void ViewContact(UserObjectsBase.Contact contact, bool showSelected)
        {
            List<UserObjectDesc> userObjects = new List<UserObjectDesc>();

            Address home = contact.HomeAddress;
            Address work = contact.WorkAddress;

            MPoint homeMPoint = home != null ? new MPoint(home.Longitude, -home.Latitude) : default(MPoint);
            MPoint workMPoint = work != null ? new MPoint(work.Longitude, -work.Latitude) : default(MPoint);

            if (home != null && homeMPoint.IsValid() && work != null && workMPoint.IsValid())
            {
                //we have both - use only this view
                MWorldRect r = new MWorldRect();
                r.x0 = Math.Min(homeMPoint.x, workMPoint.x);
                r.x1 = Math.Max(homeMPoint.x, workMPoint.x);
                r.y0 = Math.Min(homeMPoint.y, workMPoint.y);
                r.y1 = Math.Max(homeMPoint.y, workMPoint.y);

                r.Inflate(1.67);

                mainView.GoTo(r);

                // The address IDs become map-object descriptors so that the main view can
                // highlight exactly these two icons.
                uint h = home.ID;
                uint w = work.ID;
                UserObjectDesc homeDesc = new UserObjectDesc(h, MapEngine.UserDataType.AddressBookContact, MapEngine.UserDataOrigin.LocalUDSData);
                UserObjectDesc workDesc = new UserObjectDesc(w, MapEngine.UserDataType.AddressBookContact, MapEngine.UserDataOrigin.LocalUDSData);

                userObjects.Add(homeDesc);
                userObjects.Add(workDesc);

                if (showSelected)
                {
                    mainView.SetSelectedIcon(userObjects);
                }
            }
            else if (home != null && homeMPoint.IsValid())
            {
                //we have only home
                mainView.GoTo(homeMPoint.x, homeMPoint.y, 1500);
                uint h = home.ID;
                UserObjectDesc homeDesc = new UserObjectDesc(h, MapEngine.UserDataType.AddressBookContact, MapEngine.UserDataOrigin.LocalUDSData);

                userObjects.Add(homeDesc);

                if (showSelected)
                {
                    mainView.SetSelectedIcon(userObjects);
                }
            }
            else if (work != null && workMPoint.IsValid())
            {
                //we have only work
                mainView.GoTo(workMPoint.x, workMPoint.y, 1500);
                uint w = work.ID;

                UserObjectDesc workDesc = new UserObjectDesc(w, MapEngine.UserDataType.AddressBookContact, MapEngine.UserDataOrigin.LocalUDSData);

                userObjects.Add(workDesc);

                if (showSelected)
                {
                    mainView.SetSelectedIcon(userObjects);
                }
            }
        }

        /// <summary>
        /// The View button, a double-click and the View menu item all call ViewContact with
        /// highlighting on.
        /// </summary>
        private void buttonView_Click(object sender, System.EventArgs e)
        {
            TreeNode node = treeViewItems.SelectedNode;
            if (node == null)
            {
                return;
            }
            ListItem item = node.Tag as ListItem;
            if (item != null)
            {
                ViewContact(item.contact, true);
            }
        }

        /// <summary>
        /// Acts on the selected node. A double-click on a folder or the root does nothing here.
        /// </summary>
        private void treeViewItems_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeNode node = treeViewItems.SelectedNode;
                if (node == null)
                {
                    return;
                }
                ListItem item = node.Tag as ListItem;
                if (item != null)
                {
                    ViewContact(item.contact, true);
                }
            }
        }

        private void menuItemView_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewItems.SelectedNode;
            if (node == null)
            {
                return;
            }
            ListItem item = node.Tag as ListItem;
            if (item != null)
            {
                ViewContact(item.contact, true);
            }
        }

        /// <summary>
        /// Centres the map on the contact without highlighting and makes sure an RMP listener is
        /// active. A new listener is created with the DigitalGlobe data only when none is active.
        /// An existing RMP listener is reused as it is, whatever data it was created with, and only
        /// its world rectangle is updated.
        /// </summary>
        private void toolStripMenuItemDGImagery_Click(object sender, EventArgs e)
        {
            if (treeViewItems.SelectedNode == null)
            {
                return;
            }
            ListItem item = treeViewItems.SelectedNode.Tag as ListItem;
            if (item == null)
            {
                return;
            }
            ViewContact(item.contact, false);
            RMPListener rmp = mainView.InputListener as RMPListener;
            if (rmp == null)
            {
                // SetInstrumentStates is called only when the listener actually changes, so the
                // main frame's tool state matches the new listener.
                rmp = new RMPListener(mainView, mapsendContext, mapsendContext.DigitalGlobeUserData);

                mainView.InputListener = rmp;
                MainFrame2007.Instance.SetInstrumentStates();
            }

            // If it is RMP already, set the current world rectangle in it.
            rmp.SetWorldRectFromCurrentPosition();
        }

        /// <summary>
        /// Same flow as toolStripMenuItemDGImagery_Click, but a newly created listener uses the
        /// NationalGeographic data.
        /// </summary>
        private void toolStripMenuItemNGImagery_Click(object sender, EventArgs e)
        {
            if (treeViewItems.SelectedNode == null)
            {
                return;
            }
            ListItem item = treeViewItems.SelectedNode.Tag as ListItem;
            if (item == null)
            {
                return;
            }
            ViewContact(item.contact, false);
            RMPListener rmp = mainView.InputListener as RMPListener;
            if (rmp == null)
            {
                rmp = new RMPListener(mainView, mapsendContext, mapsendContext.NationalGeographicUserData);

                mainView.InputListener = rmp;
                MainFrame2007.Instance.SetInstrumentStates();
            }

            // If it is RMP already, set the current world rectangle in it.
            rmp.SetWorldRectFromCurrentPosition();
        }
        /// <summary>
        /// Disposes the designer container, which owns the context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region "Component Designer generated code"

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddressBook));
            this.panelToolBar = new System.Windows.Forms.Panel();
            this.ribbonBar2 = new DevComponents.DotNetBar.RibbonBar();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.ribbonBar1 = new DevComponents.DotNetBar.RibbonBar();
            this.buttonDetails = new DevComponents.DotNetBar.ButtonItem();
            this.buttonView = new DevComponents.DotNetBar.ButtonItem();
            this.buttonMakeFolder = new DevComponents.DotNetBar.ButtonItem();
            this.buttonAdd = new DevComponents.DotNetBar.ButtonItem();
            this.buttonDelete = new DevComponents.DotNetBar.ButtonItem();
            this.treeViewItems = new System.Windows.Forms.TreeView();
            this.contextMenuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPinAddress = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRename = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMakeFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRMP = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDGImagery = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemNGImagery = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.panelToolBar.SuspendLayout();
            this.contextMenuTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelToolBar
            // 
            this.panelToolBar.Controls.Add(this.ribbonBar2);
            this.panelToolBar.Controls.Add(this.ribbonBar1);
            resources.ApplyResources(this.panelToolBar, "panelToolBar");
            this.panelToolBar.Name = "panelToolBar";
            // 
            // ribbonBar2
            // 
            this.ribbonBar2.AutoOverflowEnabled = false;
            this.ribbonBar2.AutoSizeItems = false;
            resources.ApplyResources(this.ribbonBar2, "ribbonBar2");
            this.ribbonBar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem1});
            this.ribbonBar2.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar2.Name = "ribbonBar2";
            this.ribbonBar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.ribbonBar2.TitleVisible = false;
            this.ribbonBar2.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            // 
            // labelItem1
            // 
            this.labelItem1.Image = ((System.Drawing.Image)(resources.GetObject("labelItem1.Image")));
            this.labelItem1.Name = "labelItem1";
            resources.ApplyResources(this.labelItem1, "labelItem1");
            this.labelItem1.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // ribbonBar1
            // 
            this.ribbonBar1.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar1, "ribbonBar1");
            this.ribbonBar1.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Right;
            this.ribbonBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonDetails,
            this.buttonView,
            this.buttonMakeFolder,
            this.buttonAdd,
            this.buttonDelete});
            this.ribbonBar1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar1.Name = "ribbonBar1";
            this.ribbonBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.ribbonBar1.TitleVisible = false;
            this.ribbonBar1.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            // 
            // buttonDetails
            // 
            this.buttonDetails.Image = ((System.Drawing.Image)(resources.GetObject("buttonDetails.Image")));
            this.buttonDetails.ImagePaddingHorizontal = 8;
            this.buttonDetails.Name = "buttonDetails";
            this.buttonDetails.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.buttonDetails, "buttonDetails");
            this.buttonDetails.Click += new System.EventHandler(this.buttonDetails_Click);
            // 
            // buttonView
            // 
            this.buttonView.BeginGroup = true;
            this.buttonView.Enabled = false;
            this.buttonView.Image = ((System.Drawing.Image)(resources.GetObject("buttonView.Image")));
            this.buttonView.ImagePaddingHorizontal = 8;
            this.buttonView.Name = "buttonView";
            this.buttonView.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.buttonView, "buttonView");
            this.buttonView.Click += new System.EventHandler(this.buttonView_Click);
            // 
            // buttonMakeFolder
            // 
            this.buttonMakeFolder.BeginGroup = true;
            this.buttonMakeFolder.Image = ((System.Drawing.Image)(resources.GetObject("buttonMakeFolder.Image")));
            this.buttonMakeFolder.ImagePaddingHorizontal = 8;
            this.buttonMakeFolder.Name = "buttonMakeFolder";
            this.buttonMakeFolder.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.buttonMakeFolder, "buttonMakeFolder");
            this.buttonMakeFolder.Click += new System.EventHandler(this.buttonMakeFolder_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.BeginGroup = true;
            this.buttonAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonAdd.Image")));
            this.buttonAdd.ImagePaddingHorizontal = 8;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.BeginGroup = true;
            this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
            this.buttonDelete.ImagePaddingHorizontal = 8;
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // treeViewItems
            // 
            this.treeViewItems.AllowDrop = true;
            resources.ApplyResources(this.treeViewItems, "treeViewItems");
            this.treeViewItems.HideSelection = false;
            this.treeViewItems.LabelEdit = true;
            this.treeViewItems.Name = "treeViewItems";
            this.treeViewItems.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeViewItems_MouseDoubleClick);
            this.treeViewItems.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeViewItems_AfterCollapse);
            this.treeViewItems.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewItems_MouseClick);
            this.treeViewItems.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewItems_AfterLabelEdit);
            this.treeViewItems.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewItems_DragDrop);
            this.treeViewItems.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewItems_AfterSelect);
            this.treeViewItems.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeViewItems_KeyUp);
            this.treeViewItems.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewItems_BeforeLabelEdit);
            this.treeViewItems.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeViewItems_AfterExpand);
            this.treeViewItems.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewItems_ItemDrag);
            this.treeViewItems.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewItems_DragOver);
            // 
            // contextMenuTree
            // 
            this.contextMenuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDetails,
            this.menuItemAdd,
            this.toolStripSeparator1,
            this.menuItemView,
            this.menuItemPinAddress,
            this.menuItemEdit,
            this.menuItemRename,
            this.menuItemMakeFolder,
            this.menuItemRMP,
            this.toolStripSeparator2,
            this.menuItemDelete});
            this.contextMenuTree.Name = "contextMenuTree";
            resources.ApplyResources(this.contextMenuTree, "contextMenuTree");
            this.contextMenuTree.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuTree_Opening);
            // 
            // menuItemDetails
            // 
            this.menuItemDetails.Name = "menuItemDetails";
            resources.ApplyResources(this.menuItemDetails, "menuItemDetails");
            this.menuItemDetails.Click += new System.EventHandler(this.menuItemDetails_Click);
            // 
            // menuItemAdd
            // 
            this.menuItemAdd.Name = "menuItemAdd";
            resources.ApplyResources(this.menuItemAdd, "menuItemAdd");
            this.menuItemAdd.Click += new System.EventHandler(this.menuItemAdd_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuItemView
            // 
            this.menuItemView.Name = "menuItemView";
            resources.ApplyResources(this.menuItemView, "menuItemView");
            this.menuItemView.Click += new System.EventHandler(this.menuItemView_Click);
            // 
            // menuItemPinAddress
            // 
            this.menuItemPinAddress.Name = "menuItemPinAddress";
            resources.ApplyResources(this.menuItemPinAddress, "menuItemPinAddress");
            this.menuItemPinAddress.Click += new System.EventHandler(this.menuItemPinAddress_Click);
            // 
            // menuItemEdit
            // 
            this.menuItemEdit.Name = "menuItemEdit";
            resources.ApplyResources(this.menuItemEdit, "menuItemEdit");
            this.menuItemEdit.Click += new System.EventHandler(this.menuItemEdit_Click);
            // 
            // menuItemRename
            // 
            this.menuItemRename.Name = "menuItemRename";
            resources.ApplyResources(this.menuItemRename, "menuItemRename");
            this.menuItemRename.Click += new System.EventHandler(this.menuItemRename_Click);
            // 
            // menuItemMakeFolder
            // 
            this.menuItemMakeFolder.Name = "menuItemMakeFolder";
            resources.ApplyResources(this.menuItemMakeFolder, "menuItemMakeFolder");
            this.menuItemMakeFolder.Click += new System.EventHandler(this.menuItemMakeFolder_Click);
            // 
            // menuItemRMP
            // 
            this.menuItemRMP.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDGImagery,
            this.toolStripMenuItemNGImagery});
            this.menuItemRMP.Name = "menuItemRMP";
            resources.ApplyResources(this.menuItemRMP, "menuItemRMP");
            // 
            // toolStripMenuItemDGImagery
            // 
            this.toolStripMenuItemDGImagery.Name = "toolStripMenuItemDGImagery";
            resources.ApplyResources(this.toolStripMenuItemDGImagery, "toolStripMenuItemDGImagery");
            this.toolStripMenuItemDGImagery.Click += new System.EventHandler(this.toolStripMenuItemDGImagery_Click);
            // 
            // toolStripMenuItemNGImagery
            // 
            this.toolStripMenuItemNGImagery.Name = "toolStripMenuItemNGImagery";
            resources.ApplyResources(this.toolStripMenuItemNGImagery, "toolStripMenuItemNGImagery");
            this.toolStripMenuItemNGImagery.Click += new System.EventHandler(this.toolStripMenuItemNGImagery_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Name = "menuItemDelete";
            resources.ApplyResources(this.menuItemDelete, "menuItemDelete");
            this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
            // 
            // AddressBook
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeViewItems);
            this.Controls.Add(this.panelToolBar);
            this.Name = "AddressBook";
            this.panelToolBar.ResumeLayout(false);
            this.contextMenuTree.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion

        /// <summary>
        /// Holds one folder's full category path as collected by GatherObjectsToDelete, and is used
        /// for both deleting and renaming categories.
        /// </summary>
        private class VisitedFolder
        {
            public VisitedFolder(string path)
            {
                this.path = path;
            }

            public string path;
        }
    }
}
