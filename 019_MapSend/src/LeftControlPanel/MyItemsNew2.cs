using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MapEngine;
using MapSend.Utils;
using UserObjectsBase;

namespace MapSend.LeftControlPanel
{
    /// <summary>
    /// The "My Items" tab of the left pane: the user's waypoints, geocaches (in their folders),
    /// routes and tracks as a tree. A double click shows an item on the map; an item can be
    /// dragged onto the route planner.
    /// </summary>
    public partial class MyItemsNew2 : UserControl
    {
        /// <summary>
        /// Tag of an item node: the kind of the object and its descriptor.
        /// </summary>
        public class UserObjectItem
        {
            private UserDataType type;
            private UserObjectDesc userObjectDesc;

            public UserObjectItem(UserObjectDesc userObjectDesc)
            {
                this.type = userObjectDesc.type;
                this.userObjectDesc = userObjectDesc;
            }

            public UserDataType Type
            {
                get { return type; }
            }

            public UserObjectDesc UserObjectDesc
            {
                get { return userObjectDesc; }
            }
        }

        private MapSendContext mapsendContext;
        private MainMapView mainView;

        /// <summary>
        /// Geocache folders made through CreateGeocacheFolder that hold no cache yet.
        /// </summary>
        private List<string> createdFolders = new List<string>();

        public MyItemsNew2(MapSendContext context, MainMapView mainView)
        {
            InitializeComponent();

            mapsendContext = context;
            this.mainView = mainView;

            treeViewItems.ImageList = mapsendContext.CommonIconsListSmall.ImageList;
            SetData();

            mapsendContext.UserDataChanged += new UserDataChangedEventHandler(OnUserDataChanged);
        }

        /// <summary>
        /// The geocache folders (backslash-separated paths), those of the caches and the ones
        /// made here, sorted.
        /// </summary>
        public List<string> GeocacheFolders
        {
            get
            {
                List<string> folders = new List<string>(createdFolders);
                foreach (Geocache geocache in mapsendContext.UserObjectsManager.Geocaches)
                {
                    if (!String.IsNullOrEmpty(geocache.Source) && !folders.Contains(geocache.Source))
                    {
                        folders.Add(geocache.Source);
                    }
                }
                folders.Sort();
                return folders;
            }
        }

        /// <summary>
        /// Makes a geocache folder named name inside the folder prefix ("" is the top) and
        /// returns its path.
        /// </summary>
        public string CreateGeocacheFolder(string prefix, string name)
        {
            string folder = (prefix == null || prefix.Length == 0) ? name : prefix + "\\" + name;
            if (!createdFolders.Contains(folder))
            {
                createdFolders.Add(folder);
            }
            SetData();
            return folder;
        }

        /// <summary>
        /// Builds the tree again from the user's objects; the groups and folders that were open
        /// stay open.
        /// </summary>
        private void SetData()
        {
            List<string> expanded = new List<string>();
            CollectExpanded(treeViewItems.Nodes, expanded);

            UserObjectsManager manager = mapsendContext.UserObjectsManager;

            treeViewItems.BeginUpdate();
            treeViewItems.Nodes.Clear();

            TreeNode group = AddGroup(UserDataType.Waypoint, manager.Waypoints.Count);
            foreach (Waypoint waypoint in manager.Waypoints)
            {
                AddItem(group, waypoint, new UserObjectDesc(waypoint));
            }

            group = AddGroup(UserDataType.Geocache, manager.Geocaches.Count);
            foreach (string folder in GeocacheFolders)
            {
                GetFolderNode(group, folder);
            }
            foreach (Geocache geocache in manager.Geocaches)
            {
                AddItem(GetFolderNode(group, geocache.Source), geocache, new UserObjectDesc(geocache));
            }

            group = AddGroup(UserDataType.Route, manager.Routes.Count);
            foreach (Route route in manager.Routes)
            {
                AddItem(group, route, new UserObjectDesc(route));
            }

            group = AddGroup(UserDataType.Track, manager.Tracks.Count);
            foreach (Track track in manager.Tracks)
            {
                AddItem(group, track, new UserObjectDesc(track));
            }

            RestoreExpanded(treeViewItems.Nodes, expanded);
            treeViewItems.EndUpdate();
        }

        private TreeNode AddGroup(UserDataType type, int count)
        {
            TreeNode node = new TreeNode(Grouping.GetGroupName(type) + " (" + count.ToString() + ")");
            node.Name = type.ToString();
            node.ImageIndex = node.SelectedImageIndex = mapsendContext.CommonIconsListSmall.GetIconIndex(type);
            treeViewItems.Nodes.Add(node);
            return node;
        }

        private void AddItem(TreeNode parent, UserObject userObject, UserObjectDesc desc)
        {
            UserObjectHolder holder = new UserObjectHolder(userObject);
            TreeNode node = new TreeNode(holder.NameUI);
            node.ImageIndex = node.SelectedImageIndex = mapsendContext.CommonIconsListSmall.GetIconIndex(userObject);
            node.Tag = new UserObjectItem(desc);
            parent.Nodes.Add(node);
        }

        /// <summary>
        /// The node of a geocache folder under the geocaches' group, made with its parents where
        /// missing; a null or empty path is the group itself.
        /// </summary>
        private TreeNode GetFolderNode(TreeNode group, string path)
        {
            TreeNode node = group;
            if (path == null)
            {
                return node;
            }

            foreach (string part in path.Split('\\'))
            {
                if (part.Length == 0)
                {
                    continue;
                }

                TreeNode child = null;
                foreach (TreeNode tmp in node.Nodes)
                {
                    if (tmp.Tag == null && tmp.Text == part)
                    {
                        child = tmp;
                        break;
                    }
                }
                if (child == null)
                {
                    child = new TreeNode(part);
                    child.Name = part;
                    child.ImageIndex = child.SelectedImageIndex = mapsendContext.CommonIconsListSmall.GetIconIndex(UserDataType.Folder);
                    node.Nodes.Add(child);
                }
                node = child;
            }
            return node;
        }

        private static void CollectExpanded(TreeNodeCollection nodes, List<string> expanded)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == null && node.IsExpanded)
                {
                    expanded.Add(NodePath(node));
                    CollectExpanded(node.Nodes, expanded);
                }
            }
        }

        private static void RestoreExpanded(TreeNodeCollection nodes, List<string> expanded)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == null && expanded.Contains(NodePath(node)))
                {
                    node.Expand();
                    RestoreExpanded(node.Nodes, expanded);
                }
            }
        }

        /// <summary>
        /// A group or folder node by the names from the top (the texts of the groups carry the
        /// counts).
        /// </summary>
        private static string NodePath(TreeNode node)
        {
            return node.Parent == null ? node.Name : NodePath(node.Parent) + "\\" + node.Name;
        }

        private void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
        {
            SetData();
        }

        private void treeViewItems_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            UserObjectItem item = e.Node.Tag as UserObjectItem;
            if (e.Button == MouseButtons.Left && item != null)
            {
                mainView.GoTo(item.UserObjectDesc, true);
            }
        }

        private void treeViewItems_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = e.Item as TreeNode;
            if (node != null && node.Tag is UserObjectItem)
            {
                treeViewItems.SelectedNode = node;
                DoDragDrop(node, DragDropEffects.Copy);
            }
        }
    }
}
