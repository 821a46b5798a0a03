/*
 * Shows user objects in a check-box tree, grouped by data type and, for multimedia, by media
 * subtype. SetData builds group nodes on demand through GetGroup and adds one checked leaf per
 * item, tagged with its info object. A check change pushes the state down to the node's
 * descendants and up to its ancestors, then rewrites every group's label with checked and total
 * leaf counts. GetSelectedObjects walks checked nodes and collects the tags of checked leaves.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MapSend.CommonControls
{
	#region ObjectsTreeViewBase

	/// <summary>
	/// Basic class for showing tree of objects
	/// </summary>
	public class ObjectsTreeViewBase : TreeView
	{
		protected Utils.IconsImageListCommon icons;
		/// <summary>
		/// Set while OnAfterCheck propagates check states, so the AfterCheck events raised by those
		/// changes return early.
		/// </summary>
		protected bool skipCheckProcessing;

		/// <summary>
		/// Notify about change selected objects
		/// </summary>
		public event EventHandler SelectedObjectsChanged;

		public ObjectsTreeViewBase(MapSendContext context)
		{
			icons = context.CommonIconsListSmall;

			ImageList = icons.ImageList;
			CheckBoxes = true;
		}

		protected int GetImageIndex(MapEngine.UserDataType dataType, MapSend.Multimedia.MediaType mediaType)
		{
			if (dataType == MapEngine.UserDataType.Media)
			    return icons.GetIconIndex(MapEngine.UserDataType.Media,
			                              mediaType.ToString());
		    return icons.GetIconIndex(dataType);
		}

		/// <summary>
		/// Looks up a direct child of parent, or a root node when parent is null, by Name and
		/// creates a checked node if none matches. Name keeps the plain group name so ShowCount can
		/// rebuild Text around it.
		/// </summary>
		protected TreeNode GetGroup(TreeNode parent, string groupName)
		{
			TreeNodeCollection collection;

			if (parent != null)
				collection = parent.Nodes;
			else
				collection = Nodes;

			foreach (TreeNode node in collection)
				if (node.Name == groupName)
					return node;

			TreeNode newGroup = new TreeNode(groupName);
			newGroup.Name = groupName;
			newGroup.Checked = true;
			collection.Add(newGroup);
			return newGroup;
		}

		protected TreeNode GetGroup(MapEngine.UserDataType udsType,
			MapSend.Multimedia.MediaType mediaType)
		{
			// Path of group names from the root down, for example the multimedia name followed by
			// the image name, giving a two-level group.
			List<string> names = new List<string>();
			switch (udsType)
			{
				case MapEngine.UserDataType.Waypoint:
					names.Add(Properties.Resources.stringUDSWaypoints);
					break;
				case MapEngine.UserDataType.Geocache:
					names.Add(Properties.Resources.stringUDSGeocaches);
					break;
				case MapEngine.UserDataType.Route:
					names.Add(Properties.Resources.stringUDSRoutes);
					break;
				case MapEngine.UserDataType.Track:
					names.Add(Properties.Resources.stringUDSTracks);
					break;
				case MapEngine.UserDataType.AddressBookContact:
					names.Add(Properties.Resources.stringUDSContacts);
					break;
				case MapEngine.UserDataType.Media:
					names.Add(Properties.Resources.stringUDSMultimedia);
					switch (mediaType)
					{
						case MapSend.Multimedia.MediaType.Recording:
						case MapSend.Multimedia.MediaType.Audio:
							names.Add(Properties.Resources.stringMediaTypeAudio);
							break;
						case MapSend.Multimedia.MediaType.Image:
							names.Add(Properties.Resources.stringMediaTypeImage);
							break;
						case MapSend.Multimedia.MediaType.Video:
							names.Add(Properties.Resources.stringMediaTypeVideo);
							break;
					}
					break;
			}

			// Needs udsType from the cases above so parent is non-null; a multimedia item with an
			// unlisted mediaType goes into the multimedia group itself.
			TreeNode parent = null;
			foreach (string name in names)
				parent = GetGroup(parent, name);

			parent.ImageIndex = parent.SelectedImageIndex =
				GetImageIndex(udsType, mediaType);

			if (udsType == MapEngine.UserDataType.Media)
			{
				// When a subtype was added, parent is the subtype node and parent.Parent is the
				// multimedia group; otherwise parent is the multimedia group itself, which then
				// gets the generic media icon.
				TreeNode mediaGroup = parent.Parent ?? parent;
				mediaGroup.ImageIndex = mediaGroup.SelectedImageIndex =
					GetImageIndex(MapEngine.UserDataType.Media,
					MapSend.Multimedia.MediaType.Unknown);
			}

			return parent;
		}

		/// <summary>
		/// Check is objects selected
		/// </summary>
		public bool AreObjectsSelected()
		{
			// Only root groups are read; after check propagation a root is checked when any node
			// below it is checked.
			foreach (TreeNode node in Nodes)
				if (node.Checked)
					return true;
			return false;
		}

		/// <summary>
		/// Counts only leaves: a node with children is recursed into, and a node without children
		/// counts as one item. For a group with leaves A (checked), B and C, count is 3 and check
		/// is 1.
		/// </summary>
		protected void GetItemsCount(TreeNode node, out int count, out int check)
		{
			count = 0;
			check = 0;
			int cCount, cCheck;
			foreach (TreeNode cNode in node.Nodes)
				if (cNode.Nodes.Count > 0)
				{
					GetItemsCount(cNode, out cCount, out cCheck);
					count = count + cCount;
					check = check + cCheck;
				}
				else
				{
					++count;
					if (cNode.Checked)
						++check;
				}
		}

		protected void ShowCount(TreeNode node)
		{
			// Leaves keep their item name as text.
			if (node.Nodes.Count == 0)
				return;

			int count, check;
			GetItemsCount(node, out count, out check);
			// Text is always rebuilt from Name, so repeated calls do not stack counts.
			node.Text = node.Name + " (" +
				String.Format(Properties.Resources.stringTrackPlayerProgress,
				check.ToString(), count.ToString()) + ")";

			foreach (TreeNode cNode in node.Nodes)
				ShowCount(cNode);
		}

		protected void ShowCount()
		{
			foreach (TreeNode node in Nodes)
				ShowCount(node);
		}

		protected void CheckChildren(TreeNode node)
		{
			foreach (TreeNode cNode in node.Nodes)
			{
				// Copies the node's state to every descendant, so checking a group checks all its
				// items.
				cNode.Checked = node.Checked;
				CheckChildren(cNode);
			}
		}

		protected void CheckParent(TreeNode node)
		{
			TreeNode pNode = node.Parent;
			if (pNode == null)
				return;
			// A parent stays checked while any child is checked; only unchecking its last checked
			// child unchecks it.
			bool check = false;
			foreach (TreeNode cNode in pNode.Nodes)
				if (cNode.Checked)
				{
					check = true;
					break;
				}
			pNode.Checked = check;
			CheckParent(pNode);
		}

		protected override void OnAfterCheck(TreeViewEventArgs e)
		{
			base.OnAfterCheck(e);

			if (skipCheckProcessing)
				return;

			// Setting Checked in CheckChildren and CheckParent raises OnAfterCheck again; the flag
			// keeps those nested calls from propagating and counting themselves.
			skipCheckProcessing = true;
			CheckChildren(e.Node);
			CheckParent(e.Node);
			skipCheckProcessing = false;
			// Counts are refreshed once, after all states have settled.
			ShowCount();

			if (SelectedObjectsChanged != null)
				SelectedObjectsChanged(this, EventArgs.Empty);
		}
	}

	#endregion ObjectsTreeViewBase

	#region ObjectsTreeView

	/// <summary>
	/// Control for showing objects list
	/// </summary>
	public class ObjectsTreeView : ObjectsTreeViewBase
	{
		public ObjectsTreeView(MapSendContext context)
            : base(context)
		{
		}

		private int GetImageIndex(Utils.UserObjectsList.UserObjectInfo item)
		{
			// The media type wins, then a contact's own icon, then the uds object, and finally the
			// user object.
			if (item.mediaObject != null)
			{
				MapSend.Multimedia.MediaType type = item.mediaObject.Type;
			    return icons.GetIconIndex(MapEngine.UserDataType.Media,
			                              type.ToString());
			}
			if (item.userObject != null && item.userObject is UserObjectsBase.Contact)
				return icons.GetIconIndex(MapEngine.UserDataType.AddressBookContact,
					(item.userObject as UserObjectsBase.Contact).Icon);
		    if (item.udsObject != null)
		        return icons.GetIconIndex(item.udsObject);
		    return icons.GetIconIndex(item.userObject);
		}

		/// <summary>
		/// Set objects list
		/// </summary>
        public void SetData(Utils.UserObjectsList objectsList)
		{
			// A null list changes nothing; existing nodes are never cleared, so a second call adds
			// to the tree.
			if (objectsList == null)
				return;

			// Suspends redrawing while nodes are added, until EndUpdate.
			BeginUpdate();

			TreeNode cgroup;
			foreach (Utils.UserObjectsList.UserObjectInfo item in objectsList.Items)
			{
				cgroup = GetGroup(item.Type, item.MediaType);

				TreeNode node = new TreeNode(item.NameUI);
				node.ImageIndex = node.SelectedImageIndex = GetImageIndex(item);
				node.Tag = item;
				node.Checked = true;
				cgroup.Nodes.Add(node);
			}

			EndUpdate();
			ShowCount();
		}

		private void GetSelectedObjectsInt(ref Utils.UserObjectsList objectsList,
			TreeNodeCollection nodes)
		{
			// Unchecked nodes are skipped with their whole subtree. A checked node whose Tag is
			// not an item info is treated as a group and searched.
			foreach (TreeNode node in nodes)
				if (node.Checked)
				{
					Utils.UserObjectsList.UserObjectInfo item = node.Tag as Utils.UserObjectsList.UserObjectInfo;
					if (item != null)
					{
						objectsList.Items.Add(item);
					}
					else
					{
						GetSelectedObjectsInt(ref objectsList, node.Nodes);
					}
				}
		}

		/// <summary>
		/// Get selected objects
		/// </summary>
        public Utils.UserObjectsList GetSelectedObjects()
		{
            Utils.UserObjectsList objectsList = new Utils.UserObjectsList();
			GetSelectedObjectsInt(ref objectsList, Nodes);
			return objectsList;
		}
	}

	#endregion
}
