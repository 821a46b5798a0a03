/*
 * Shows a dialog that lists a set of inspected objects (local and remote user data, media,
 * address-book contacts and map POIs) in a folder tree, and shows the details of the selected
 * node. The constructor builds the tree through InitializeTree, which sends each input entry to
 * one of the Add methods. Each Add method tags its node and hangs it under a folder that GetFolder
 * creates the first time it is asked for. On AfterSelect, ClearSelected empties the panes and the
 * node's tag picks the Select method that fills the name label, the key/value list and the picture
 * panel. While shown, the form closes on map data changes and rebuilds the tree on user data
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MapEngine;
using MapSend.Utils;
using MapSend.Multimedia;
using static MapSend.Multimedia.MediaContainer;
using MapSend.Contacts;
using MapSend.Properties;
using System.IO;
using System.Threading;
using System.Drawing;
using DevComponents.DotNetBar;

namespace MapSend
{
    public class ObjectInfoForm2 : Office2007Form
    {
        private System.ComponentModel.IContainer components = null;
        private ButtonX buttonClose;
        private ListView listViewInfo;
        private ColumnHeader columnHeaderTitle;
        private ColumnHeader columnHeaderData;
        private ItemPanel itemPanel1;
        private TreeView treeViewObjects;
        private LabelX labelName;

        /// <summary>
        /// Supplies the icon lists, user object manager, media container and map engine, and raises
        /// the change events subscribed in Shown.
        /// </summary>
        MapSendContext context;
        /// <summary>
        /// Input entries; each may carry a user object descriptor, a map object, or both, so one
        /// entry can produce two tree nodes.
        /// </summary>
        List<InspectionInfoBase> userAndPOIObjects;
        /// <summary>
        /// Set by the holder overload of SelectUserObj and cleared by SelectMedia and
        /// SelectContact; OnUserDataChanged uses it to restore the detail view after rebuilding the
        /// tree.
        /// </summary>
        UserObjectHolder curSelectedUdsObj;
        /// <summary>
        /// Chosen once in the constructor from the skin state; every node icon index comes from
        /// this list, whose ImageList is also attached to the tree so the indices match.
        /// </summary>
        IconsImageListCommon iconsImageList;

        /// <summary>
        /// Tag for every non-map leaf node; the Add method that creates the node fills exactly one
        /// payload field, and AfterSelect and the double-click handler test the fields to find the
        /// kind. Folder nodes carry their folder key string as tag instead, and map POI nodes carry
        /// the CommonMapObjectInfo itself.
        /// </summary>
        private class UDSInfoTag
        {
            public UserDataOrigin origin;
            public UserObjectHolder userObjectHolder;
            public UserObjectsBase.Contact contact;
            public UserObjectsBase.Address address;
            public MediaItem media;
            public UDSCachedData cachedData;
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned by InitializeComponent, so it can still be null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Most sizes, positions and texts come from the form's resources. The close button is both
        /// AcceptButton and CancelButton, so Enter and Escape close the dialog. Also hooks tree
        /// selection, tree double-click, label link clicks, Shown and FormClosed.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectInfoForm2));
            this.buttonClose = new ButtonX();
            this.listViewInfo = new ListView();
            this.columnHeaderTitle = new ColumnHeader();
            this.columnHeaderData = new ColumnHeader();
            this.itemPanel1 = new ItemPanel();
            this.treeViewObjects = new TreeView();
            this.labelName = new LabelX();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleRole = AccessibleRole.PushButton;
            this.buttonClose.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            // 
            // listViewInfo
            // 
            this.listViewInfo.BorderStyle = BorderStyle.FixedSingle;
            this.listViewInfo.Columns.AddRange(new ColumnHeader[] {
            this.columnHeaderTitle,
            this.columnHeaderData});
            this.listViewInfo.FullRowSelect = true;
            this.listViewInfo.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            resources.ApplyResources(this.listViewInfo, "listViewInfo");
            this.listViewInfo.MultiSelect = false;
            this.listViewInfo.Name = "listViewInfo";
            this.listViewInfo.UseCompatibleStateImageBehavior = false;
            this.listViewInfo.View = View.Details;
            // 
            // columnHeaderTitle
            // 
            resources.ApplyResources(this.columnHeaderTitle, "columnHeaderTitle");
            // 
            // columnHeaderData
            // 
            resources.ApplyResources(this.columnHeaderData, "columnHeaderData");
            // 
            // itemPanel1
            // 
            resources.ApplyResources(this.itemPanel1, "itemPanel1");
            this.itemPanel1.BackgroundStyle.BackColor = Color.White;
            this.itemPanel1.BackgroundStyle.BorderBottom = eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderBottomWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderColor = Color.FromArgb(127, 157, 185);
            this.itemPanel1.BackgroundStyle.BorderLeft = eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderLeftWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderRight = eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderRightWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderTop = eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderTopWidth = 1;
            this.itemPanel1.BackgroundStyle.PaddingBottom = 1;
            this.itemPanel1.BackgroundStyle.PaddingLeft = 1;
            this.itemPanel1.BackgroundStyle.PaddingRight = 1;
            this.itemPanel1.BackgroundStyle.PaddingTop = 1;
            this.itemPanel1.ItemSpacing = 10;
            this.itemPanel1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.itemPanel1.MultiLine = true;
            this.itemPanel1.Name = "itemPanel1";
            // 
            // treeViewObjects
            // 
            this.treeViewObjects.HideSelection = false;
            resources.ApplyResources(this.treeViewObjects, "treeViewObjects");
            this.treeViewObjects.Name = "treeViewObjects";
            this.treeViewObjects.MouseDoubleClick += new MouseEventHandler(this.treeViewObjects_MouseDoubleClick);
            this.treeViewObjects.AfterSelect += new TreeViewEventHandler(this.treeViewObjects_AfterSelect);
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            this.labelName.TextLineAlignment = StringAlignment.Near;
            this.labelName.UseMnemonic = false;
            this.labelName.WordWrap = true;
            this.labelName.MarkupLinkClick += new MarkupLinkClickEventHandler(this.labelName_MarkupLinkClick);
            // 
            // ObjectInfoForm2
            // 
            this.AcceptButton = this.buttonClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.treeViewObjects);
            this.Controls.Add(this.itemPanel1);
            this.Controls.Add(this.listViewInfo);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ObjectInfoForm2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Shown += new EventHandler(this.ObjectInfoForm2_Shown);
            this.FormClosed += new FormClosedEventHandler(this.ObjectInfoForm2_FormClosed);
            this.ResumeLayout(false);
        }

        public ObjectInfoForm2(List<InspectionInfoBase> userAndPOIObjects, MapSendContext context)
        {
            // Must run first, because the lines below use treeViewObjects.
            InitializeComponent();

            this.context = context;
            this.userAndPOIObjects = userAndPOIObjects;

            // GetPOIIconImageIndex checks the same skin flag to choose its icon naming scheme, so
            // that scheme must match the list picked here.
            this.iconsImageList = MapView2.IsMapSkinActive() ? context.CommonIconsListWithSkin : context.CommonIconsListSmall;

            // Attached before InitializeTree so the image indices given to new nodes resolve
            // against this list.
            this.treeViewObjects.ImageList = this.iconsImageList.ImageList;

            InitializeTree();

            // These run after InitializeTree, so they overwrite any title or name text that the
            // initial selection set.
            Text = Resources.stringObjInfoFormTitle;
            this.labelName.Text = "";
        }

        /// <summary>
        /// Walks the input list in order and adds nodes; each descriptor goes to at most one branch
        /// below, and a map object, when present, is added as well. Entries whose origin and type
        /// match no branch add no user node.
        /// </summary>
        private void InitializeTree()
        {
            for (int i = 0; i < this.userAndPOIObjects.Count; i++)
            {
                if (this.userAndPOIObjects[i].userObjectDesc != null)
                {
                    if (this.userAndPOIObjects[i].userObjectDesc.type == UserDataType.Media && this.userAndPOIObjects[i].userObjectDesc.orig == UserDataOrigin.LocalUDSData)
                    {
                        // The descriptor id is used directly as an index into MediaItems.
                        MediaItem media = context.MediaContainer.MediaItems[(int)this.userAndPOIObjects[i].userObjectDesc.id];
                        AddMedia(media, this.userAndPOIObjects[i].userObjectDesc.orig);
                    }
                    else if ((this.userAndPOIObjects[i].userObjectDesc.type == UserDataType.AddressBookContact) && this.userAndPOIObjects[i].userObjectDesc.orig == UserDataOrigin.LocalUDSData)
                    {
                        // The same descriptor id is used both to find the contact and to fetch the
                        // specific address, which later appears in the node text.
                        UserObjectsBase.Contact contact = context.UserObjectsManager.GetContactByAddressID(this.userAndPOIObjects[i].userObjectDesc.id);
                        UserObjectsBase.Address address = context.UserObjectsManager.GetAddress(this.userAndPOIObjects[i].userObjectDesc.id);
                        AddContact(contact, address, this.userAndPOIObjects[i].userObjectDesc.orig);
                    }
                    else if (this.userAndPOIObjects[i].userObjectDesc.orig == UserDataOrigin.LocalUDSData ||
                             this.userAndPOIObjects[i].userObjectDesc.orig == UserDataOrigin.WebData &&
                             this.userAndPOIObjects[i].userObjectDesc.type == UserDataType.Geocache)
                    {
                        // A failure while building or adding the holder skips only this entry; the
                        // loop goes on with the next one.
                        try
                        {
                            var holder = context.GetObjectHolder(this.userAndPOIObjects[i].userObjectDesc);
                            AddUserObject(holder, this.userAndPOIObjects[i].userObjectDesc.orig);
                        }
                        catch
                        {
                            // ignore if UDSObject holder cannot be created
                        }
                    }
                    else if (this.userAndPOIObjects[i].userObjectDesc.orig == UserDataOrigin.RemoteUDSData)
                    {
                        var holder = context.GetUDSCachedData(this.userAndPOIObjects[i].userObjectDesc);
                        AddUserObject(holder, this.userAndPOIObjects[i].userObjectDesc.orig);
                    }
                }
                if (this.userAndPOIObjects[i].mapObjectInfo != null)
                {
                    AddMapObject(this.userAndPOIObjects[i].mapObjectInfo);
                }
            }

            // Folders are created only when a child is about to be added, so the first top-level
            // folder always has a child. That child can be the nested web-geocache folder, whose
            // string tag matches neither branch in AfterSelect.
            this.treeViewObjects.ExpandAll();
            if (this.treeViewObjects.Nodes.Count > 0)
            {
                this.treeViewObjects.SelectedNode = this.treeViewObjects.Nodes[0].Nodes[0];
            }
        }

        /// <summary>
        /// Takes the first non-null of Waypoint, Geocache, Route and Track; a holder with none of
        /// these adds no node. The icon is looked up by type and the holder's symbol name.
        /// </summary>
        private void AddUserObject(UserObjectHolder userObj, UserDataOrigin origin)
        {
            // define node data (to identify node object on selection)
            UDSInfoTag info = new UDSInfoTag();
            info.origin = origin;
            info.userObjectHolder = userObj;

            if (userObj.Waypoint != null)
            {
                int iconIndex = this.iconsImageList.GetIconIndex(UserDataType.Waypoint, userObj.SymbolName(context.UserObjectsManager));

                TreeNode n = new TreeNode(userObj.NameUI, iconIndex, iconIndex);
                n.Tag = info;

                GetFolder("Waypoint").Nodes.Add(n);
            }
            else if (userObj.Geocache != null)
            {
                int iconIndex = this.iconsImageList.GetIconIndex(UserDataType.Geocache, userObj.SymbolName(context.UserObjectsManager));

                TreeNode n = new TreeNode(userObj.NameUI, iconIndex, iconIndex);
                n.Tag = info;

                // Web-origin geocaches go into the folder nested under the Geocache folder, and
                // local ones go into the Geocache folder itself.
                if (origin == UserDataOrigin.WebData)
                {
                    GetFolder("Geocaching Live").Nodes.Add(n);
                }
                else
                {
                    GetFolder("Geocache").Nodes.Add(n);
                }
            }
            else if (userObj.Route != null)
            {
                int iconIndex = this.iconsImageList.GetIconIndex(UserDataType.Route, userObj.SymbolName(context.UserObjectsManager));

                TreeNode n = new TreeNode(userObj.NameUI, iconIndex, iconIndex);
                n.Tag = info;

                GetFolder("Route").Nodes.Add(n);
            }
            else if (userObj.Track != null)
            {
                int iconIndex = this.iconsImageList.GetIconIndex(UserDataType.Track, userObj.SymbolName(context.UserObjectsManager));

                TreeNode n = new TreeNode(userObj.NameUI, iconIndex, iconIndex);
                n.Tag = info;

                GetFolder("Track").Nodes.Add(n);
            }
        }

        /// <summary>
        /// The node text is only the file-name part of media.name, and the icon is keyed by the
        /// media type derived from the MIME type string.
        /// </summary>
        private void AddMedia(MediaItem media, UserDataOrigin origin)
        {
            // define node data (to identify node object on selection)
            UDSInfoTag info = new UDSInfoTag();
            info.origin = origin;
            info.media = media;

            int iconIndex = this.iconsImageList.GetIconIndex(UserDataType.Media, MediaUtils.GetMediaTypeByMime(media.mimeType).ToString());

            TreeNode n = new TreeNode(Path.GetFileName(media.name), iconIndex, iconIndex);
            n.Tag = info;

            GetFolder("Media").Nodes.Add(n);
        }

        /// <summary>
        /// Both contact and address are dereferenced here for the icon and the text "NameOrCompany
        /// (type)".
        /// </summary>
        private void AddContact(UserObjectsBase.Contact contact, UserObjectsBase.Address address, UserDataOrigin origin)
        {
            // define node data (to identify node object on selection)
            UDSInfoTag info = new UDSInfoTag();
            info.origin = origin;
            info.contact = contact;
            info.address = address;

            int iconIndex = this.iconsImageList.GetIconIndex(UserDataType.AddressBookContact, contact.Icon);

            TreeNode n = new TreeNode(contact.NameOrCompany + " (" + address.Type + ")", iconIndex, iconIndex);
            n.Tag = info;

            GetFolder("Contact").Nodes.Add(n);
        }
        
        /// <summary>
        /// Overload for remote cached data; it files the node by UDSType instead of checking which
        /// object is present.
        /// </summary>
        private void AddUserObject(UDSCachedData cachedData, UserDataOrigin origin)
        {
            // define node data (to identify node object on selection)
            UDSInfoTag info = new UDSInfoTag();
            info.origin = origin;
            info.cachedData = cachedData;

            // For any type outside the four cases the key stays empty, and GetFolder then makes a
            // top-level folder with empty text and icon index -1.
            string nodeName = "";
            switch (cachedData.UDSType)
            {
                case UserDataType.Waypoint:
                    nodeName = "Waypoint";
                    break;
                case UserDataType.Geocache:
                    nodeName = "Geocache";
                    break;
                case UserDataType.Route:
                    nodeName = "Route";
                    break;
                case UserDataType.Track:
                    nodeName = "Track";
                    break;
            }

            int iconIndex = this.iconsImageList.GetIconIndex(cachedData.UDSType, cachedData.SymbolName);

            TreeNode n = new TreeNode(cachedData.Name, iconIndex, iconIndex);
            n.Tag = info;

            GetFolder(nodeName).Nodes.Add(n);
        }

        /// <summary>
        /// The tag is the map object itself; AfterSelect recognises it with an "as
        /// CommonMapObjectInfo" cast.
        /// </summary>
        private void AddMapObject(CommonMapObjectInfo mapObj)
        {
            int iconIndex = GetPOIIconImageIndex(mapObj);

            TreeNode n = new TreeNode(mapObj.GetObjectName(), iconIndex, iconIndex);
            n.Tag = mapObj;

            GetFolder("MapPOI").Nodes.Add(n);
        }

        /// <summary>
        /// Returns the folder for a fixed key string, creating it on first use. It matches on the
        /// tag rather than the text, because the text comes from localized resources.
        /// </summary>
        private TreeNode GetFolder(string folderName)
        {
            TreeNode folder = null;

            // search main nodes first
            foreach (TreeNode n in this.treeViewObjects.Nodes)
            {
                // The direct cast relies on every top-level node being a folder with a string tag;
                // only this method adds top-level nodes.
                if ((string)n.Tag == folderName)
                {
                    return n;
                }
            }

            // create main node
            string nodeText = "";
            // Stays -1 for keys that none of the branches below recognise.
            int iconIndex = -1;

            if (folderName == "UserPOI")
            {
                nodeText = Resources.stringUDSUserPOIs;
                iconIndex = this.iconsImageList.GetIconIndex(UserDataType.UserPOI, "Default");
            }
            else if (folderName == "MapPOI")
            {
                nodeText = Resources.stringPOIPOIs;
                iconIndex = this.iconsImageList.GetIconIndex(UserDataType.MapPOI, "All");
            }
            else if (folderName == "Waypoint")
            {
                nodeText = Resources.stringUDSWaypoints;
                iconIndex = this.iconsImageList.GetIconIndex(UserDataType.Waypoint);
            }
            else if (folderName == "Geocache")
            {
                nodeText = Resources.stringUDSGeocaches;
                iconIndex = this.iconsImageList.GetIconIndex(UserDataType.Geocache);
            }
            else if (folderName == "Contact")
            {
                nodeText = Resources.stringUDSContacts;
                iconIndex = this.iconsImageList.GetIconIndex(UserDataType.AddressBookContact);
            }
            else if (folderName == "Route")
            {
                nodeText = Resources.stringUDSRoutes;
                iconIndex = this.iconsImageList.GetIconIndex(UserDataType.Route);
            }
            else if (folderName == "Track")
            {
                nodeText = Resources.stringUDSTracks;
                iconIndex = this.iconsImageList.GetIconIndex(UserDataType.Track);
            }
            else if (folderName == "Media")
            {
                nodeText = Resources.stringUDSMultimedia;
                iconIndex = this.iconsImageList.GetIconIndex(UserDataType.Media, MediaType.Unknown.ToString());
            }
            else if (folderName == "Geocaching Live")
            {
                nodeText = Resources.stringGeocachingLive;
                iconIndex = this.iconsImageList.GetIconIndex("Geochaching_Live");

                folder = new TreeNode(nodeText, iconIndex, iconIndex);
                folder.Tag = folderName;

                // search sub nodes already
                TreeNode geocachesFolder = GetFolder("Geocache");
                foreach (TreeNode n in geocachesFolder.Nodes)
                {
                    if ((n.Tag as string) == folderName)
                    {
                        return n;
                    }
                }

                // attach it to geocache folder
                geocachesFolder.Nodes.Add(folder);
                return folder;
            }

            folder = new TreeNode(nodeText, iconIndex, iconIndex);
            folder.Tag = folderName;
            this.treeViewObjects.Nodes.Add(folder);

            return folder;
        }

        /// <summary>
        /// With the skin active, the icon is keyed by the mnemonic id as a decimal string, for
        /// example 42 becomes "42". Without the skin, the map engine turns the icon id into a name,
        /// and "Default POI" replaces a null or empty name. In both modes UInt32.MaxValue marks a
        /// missing id, and the name is then taken from the POI's group.
        /// </summary>
        private int GetPOIIconImageIndex(CommonMapObjectInfo poiHolder)
        {
            bool skinActive = MapView2.IsMapSkinActive();
            if (skinActive)
            {
                // get mnemonic id
                uint mnem = poiHolder.GetMnemonicID();

                //if invalid - get it by group name
                if (mnem == UInt32.MaxValue)
                {
                    string szIconName = Common.GetPOIIconNameByGroup(poiHolder.GetGroupName());
                    return this.iconsImageList.GetIconIndex(UserDataType.MapPOI, szIconName);
                }
                else
                {
                    return this.iconsImageList.GetIconIndex(UserDataType.MapPOI, mnem.ToString());
                }
            }
            else
            {
                uint iconID = poiHolder.GetIconID();
                string szIconName = "";
                if (iconID == UInt32.MaxValue)
                {
                    szIconName = Common.GetPOIIconNameByGroup(poiHolder.GetGroupName());
                }
                else
                {
                    szIconName = context.MapEngine.GetIconName((int)iconID);
                    if (szIconName == null || szIconName == "")
                    {
                        szIconName = "Default POI";
                    }
                }

                return this.iconsImageList.GetIconIndex(UserDataType.MapPOI, szIconName);
            }
        }

        /// <summary>
        /// Remembers the holder for OnUserDataChanged, sets the title, and lets a type-specific
        /// method fill the label and list. Update repaints the title before the detail fill. Remote
        /// holders get an extra location row, and the holder's media files are shown last.
        /// </summary>
        private void SelectUserObj(MapSend.Utils.UserObjectHolder userObject, UserDataOrigin origin)
        {
            curSelectedUdsObj = userObject;

            Text = userObject.NameUI + " - " + Resources.stringObjInfoFormTitle;
            this.Update();
            switch (userObject.ObjectDesc.type)
            {
                case UserDataType.Geocache:
                    SelectGeocache(userObject);
                    break;
                case UserDataType.Waypoint:
                    SelectWaypoint(userObject);
                    break;
                case UserDataType.Route:
                    SelectRoute(userObject);
                    break;
                case UserDataType.Track:
                    SelectTrack(userObject);
                    break;
                case UserDataType.UserPOI:
                    SelectUserPOI(userObject);
                    break;
                default:
                    Dispose();
                    return;
            }

            // Remote objects get a location row placed after the object's own rows.
            if (origin == UserDataOrigin.RemoteUDSData)
            {
                ListViewItem li = new ListViewItem(new string[] { Resources.stringObjInfoLocation + " ", Resources.stringGPSReceiver });
                this.listViewInfo.Items.Add(li);
            }

            SetUserObjMultimedia(userObject);
        }

        /// <summary>
        /// Shows the name, the full path and the MIME type; no pictures are added for media nodes.
        /// </summary>
        private void SelectMedia(MediaItem media, UserDataOrigin origin)
        {
            curSelectedUdsObj = null;

            Text = Path.GetFileName(media.name) + " - " + Resources.stringObjInfoFormTitle;
            this.Update();

            labelName.Text = Resources.stringObjInfoName + Path.GetFileName(media.name);
            listViewInfo.Items.Add(new ListViewItem(new string[] { Resources.stringMapInfoPath, media.name }));
            listViewInfo.Items.Add(new ListViewItem(new string[] { Resources.stringObjInfoType, media.mimeType }));
        }

        /// <summary>
        /// Clearing curSelectedUdsObj keeps a later user-data change from reselecting an earlier
        /// holder; the two-argument overload fills the label and list.
        /// </summary>
        private void SelectContact(UserObjectsBase.Contact contact, UserObjectsBase.Address address, UserDataOrigin origin)
        {
            curSelectedUdsObj = null;

            Text = contact.NameOrCompany + " (" + address.Type + ") - " + Resources.stringObjInfoFormTitle;
            this.Update();

            SelectContact(contact, address);
        }

        /// <summary>
        /// Overload for remote cached data. UDSAccess fills parallel key and value lists, and rows
        /// are added only when it returns true. Values have tags removed and are trimmed before
        /// display. This overload leaves curSelectedUdsObj as it was.
        /// </summary>
        private void SelectUserObj(UDSCachedData cachedData, UserDataOrigin origin)
        {
            Text = cachedData.Name + " - " + Resources.stringObjInfoFormTitle;
            this.Update();

            labelName.Text = Resources.stringObjInfoName + " " + cachedData.Name;

            List<string> outKey = new List<string>();
            List<string> outValue = new List<string>();
            if (UDSAccess.GetStringRepresentationOfCachedData(cachedData, ref outKey, ref outValue))
            {
                for (int i = 0; i < outKey.Count; i++)
                {
                    ListViewItem li = new ListViewItem(new string[] { outKey[i], Common.RemoveTags(outValue[i]).Trim() });
                    this.listViewInfo.Items.Add(li);
                }
            }
            
            // Same location row as in the holder overload, so it comes after the cached rows.
            if (origin == UserDataOrigin.RemoteUDSData)
            {
                ListViewItem li = new ListViewItem(new string[] { Resources.stringObjInfoLocation + " ", Resources.stringGPSReceiver});
                this.listViewInfo.Items.Add(li);
            }
        }

        /// <summary>
        /// Fills the list from parallel key and value lists returned by the holder. The loop is
        /// bounded by the key count, so the value list must be at least as long. CRLF becomes a
        /// space so each value stays on one row, for example "A\r\nB" becomes "A B".
        /// </summary>
        private void SetCommonUserObjInfo(UserObjectHolder userObj)
        {
            List<string> objKey = null;
            List<string> objValued = null;
            userObj.ObtainObjectInfo(ref objKey, ref objValued);
            for (int i = 0; i < objKey.Count; i++)
            {
                ListViewItem li = new ListViewItem(new string[] {objKey[i], objValued[i].Replace("\r\n", " ")});
                this.listViewInfo.Items.Add(li);
            }
        }

        /// <summary>
        /// Same as the holder overload, but the contact's lists come from UDSAccess.
        /// </summary>
        private void SetCommonUserObjInfo(UserObjectsBase.Contact contact)
        {
            List<string> objKey = null;
            List<string> objValued = null;
            UDSAccess.ObtainObjectInfo(contact, ref objKey, ref objValued);
            for (int i = 0; i < objKey.Count; i++)
            {
                ListViewItem li = new ListViewItem(new string[] { objKey[i], objValued[i].Replace("\r\n", " ") });
                this.listViewInfo.Items.Add(li);
            }
        }

        /// <summary>
        /// A URL longer than 5 characters makes the name a markup link, which
        /// labelName_MarkupLinkClick opens. A null or shorter URL gives plain text.
        /// </summary>
        private void SelectGeocache(UserObjectHolder cache)
        {
            if (cache.URL != null && cache.URL.Length > 5)
            {
                this.labelName.Text = Resources.stringObjInfoName + " <a href = \"" + cache.URL + "\">" + cache.NameUI + "</a>";
            }
            else
            {
                this.labelName.Text = Resources.stringObjInfoName + " " + cache.NameUI;
            }

            SetCommonUserObjInfo(cache);
        }

        private void SelectContact(UserObjectsBase.Contact contact, UserObjectsBase.Address address)
        {
            labelName.Text = Resources.stringObjInfoName + " " + contact.NameOrCompany + " (" + address.Type + ")";

            SetCommonUserObjInfo(contact);
        }

        /// <summary>
        /// Same link rule as SelectGeocache: more than 5 URL characters make a link.
        /// </summary>
        private void SelectWaypoint(UserObjectHolder wpt)
        {
            if (wpt.URL != null && wpt.URL.Length > 5)
            {
                this.labelName.Text = Resources.stringObjInfoName + " <a href = \"" + wpt.URL + "\">" + wpt.NameUI + "</a>";
            }
            else
            {
                this.labelName.Text = Resources.stringObjInfoName + " " + wpt.NameUI;
            }

            SetCommonUserObjInfo(wpt);
        }

        /// <summary>
        /// Same link rule as SelectGeocache, applied to the route.
        /// </summary>
        private void SelectRoute(UserObjectHolder route)
        {
            if (route.URL != null && route.URL.Length > 5)
            {
                this.labelName.Text = Resources.stringObjInfoName + " <a href = \"" + route.URL + "\">" + route.NameUI + "</a>";
            }
            else
            {
                this.labelName.Text = Resources.stringObjInfoName + " " + route.NameUI;
            }

            SetCommonUserObjInfo(route);
        }

        /// <summary>
        /// Same link rule as SelectGeocache, applied to the track.
        /// </summary>
        private void SelectTrack(UserObjectHolder track)
        {
            if (track.URL != null && track.URL.Length > 5)
            {
                this.labelName.Text = Resources.stringObjInfoName + " <a href = \"" + track.URL + "\">" + track.NameUI + "</a>";
            }
            else
            {
                this.labelName.Text = Resources.stringObjInfoName + " " + track.NameUI;
            }

            SetCommonUserObjInfo(track);
        }

        /// <summary>
        /// Same link rule as SelectGeocache, applied to the user POI.
        /// </summary>
        private void SelectUserPOI(UserObjectHolder userPOI)
        {
            if (userPOI.URL != null && userPOI.URL.Length > 5)
            {
                this.labelName.Text = Resources.stringObjInfoName + " <a href = \"" + userPOI.URL + "\">" + userPOI.NameUI + "</a>";
            }
            else
            {
                this.labelName.Text = Resources.stringObjInfoName + " " + userPOI.NameUI;
            }

            SetCommonUserObjInfo(userPOI);
        }

        /// <summary>
        /// Adds one picture button for each media entry whose file exists, then refreshes the panel
        /// once. Exceptions are swallowed per entry, so one bad file does not stop the others.
        /// </summary>
        private void SetUserObjMultimedia(UserObjectHolder userObj)
        {
            if (userObj.MediaList != null)
            {
                foreach (UserObjectsBase.Media media in userObj.MediaList)
                {
                    try
                    {
                        if (File.Exists(media.path))
                        {
                            //  Create New PictureButton3
                            PictureButton3 p3 = new PictureButton3(media.path, true, context.UserObjectsManager);
                            this.itemPanel1.Items.Add(p3);
                        }
                    }
                    catch
                    {
                    }
                }

                this.itemPanel1.Refresh();
            }
        }

        /// <summary>
        /// Unlike user objects, any non-empty URL makes the name a link. The rows come from the map
        /// object's key and value lists, followed by its multimedia streams.
        /// </summary>
        private void SelectMapObj(CommonMapObjectInfo mapObject)
        {
            Text = mapObject.GetObjectName() + " - " + Resources.stringObjInfoFormTitle;
            this.Update();

            String url = mapObject.URL();
            if (url != null && url.Length > 0)
            {
                this.labelName.Text = Resources.stringObjInfoName + " <a href = \"" + url + "\">" + mapObject.GetObjectName() + "</a>";
            }
            else
            {
                this.labelName.Text = Resources.stringObjInfoName + " " + mapObject.GetObjectName();
            }

            List<string> outKeys = null;
            List<string> outValues = null;

            // Compares the culture's English name, for example "French (France)" lowercased to
            // "french (france)", which starts with "fr".
            bool usefrenchStrings = Thread.CurrentThread.CurrentUICulture.EnglishName.ToLower().StartsWith("fr");
            mapObject.ObtainObjectInfo(ref outKeys, ref outValues, usefrenchStrings);
            // The loop is bounded by the values; a value without a matching key gets an empty key
            // column.
            for (int i = 0; i < outValues.Count; i++)
            {
                string str = outKeys.Count > i ? outKeys[i] : "";
                ListViewItem li = new ListViewItem(new string[] { str, outValues[i] });
                this.listViewInfo.Items.Add(li);
            }

            SetMapObjMultimedia(mapObject);
        }

        /// <summary>
        /// Writes each stream to a temp file and shows it as a picture button. Exceptions are
        /// swallowed per stream, but a short read returns from the whole method, skipping the
        /// remaining streams and the final Refresh.
        /// </summary>
        private void SetMapObjMultimedia(CommonMapObjectInfo mapObject)
        {
            List<MultimediaStream> streams = mapObject.GetMultiMediaStream();
            if (streams != null && streams.Count > 0)
            {
                foreach (MultimediaStream stream in streams)
                {
                    try
                    {
                        string photoDir = Path.GetTempPath();
                        string photoPath = photoDir + "VP0." + stream.file_type;
                        int i = 1;
                        // Picks the first unused VP<n> name; if VP0.jpg and VP1.jpg exist, the
                        // loop settles on VP2.jpg.
                        while (File.Exists(photoPath))
                        {
                            photoPath = photoDir + "VP" + i.ToString() + "." + stream.file_type;
                            i++;
                        }

                        long length = stream.stream.Length;
                        byte[] buffer = new byte[length];

                        // Rewinds before reading, because the stream may have been read before.
                        stream.stream.Position = 0;
                        if (stream.stream.Read(buffer, 0, (int)length) != length)
                        {
                            // incomplete read
                            return;
                        }

                        File.WriteAllBytes(photoPath, buffer);

                        PictureButton3 p3 = new PictureButton3(photoPath, true, context.UserObjectsManager);
                        this.itemPanel1.Items.Add(p3);
                    }
                    catch (System.Exception)
                    {
                    }
                }

                this.itemPanel1.Refresh();
            }
        }

        /// <summary>
        /// Resets the title, label, list and picture panel; AfterSelect calls it before every
        /// selection so details from different nodes never mix.
        /// </summary>
        private void ClearSelected()
        {
            Text = Resources.stringObjInfoFormTitle;
            this.labelName.Text = "";
            this.listViewInfo.Items.Clear();
            this.itemPanel1.Items.Clear();
            this.itemPanel1.Controls.Clear();
            this.itemPanel1.Refresh();
        }

        /// <summary>
        /// Checks the tag first as UDSInfoTag and then as a map object; folder nodes with string
        /// tags match neither and leave the panes empty. The field order inside UDSInfoTag does not
        /// matter, because each Add method sets only one payload field.
        /// </summary>
        private void treeViewObjects_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ClearSelected();

            UDSInfoTag userInfo = e.Node.Tag as UDSInfoTag;
            CommonMapObjectInfo poiInfo = e.Node.Tag as CommonMapObjectInfo;

            if (userInfo != null)
            {
                if (userInfo.userObjectHolder != null)
                {
                    SelectUserObj(userInfo.userObjectHolder, userInfo.origin);
                }
                else if (userInfo.contact != null)
                {
                    SelectContact(userInfo.contact, userInfo.address, userInfo.origin);
                }
                else if (userInfo.cachedData != null)
                {
                    SelectUserObj(userInfo.cachedData, userInfo.origin);
                }
                else if (userInfo.media != null)
                {
                    SelectMedia(userInfo.media, userInfo.origin);
                }
            }
            else if (poiInfo != null)
            {
                SelectMapObj(poiInfo);
            }
        }

        void MediaButtonDoubleClick(object sender, EventArgs e)
        {
            PictureButton3 pic = sender as PictureButton3;
            if (pic == null)
            {
                return;
            }
            pic.ShowMedia();
        }

        /// <summary>
        /// Opens the link only when GetWebLink accepts it.
        /// </summary>
        private void labelName_MarkupLinkClick(object sender, MarkupLinkClickEventArgs e)
        {
            string link = GetWebLink(e.HRef);
            if (link != null)
            {
                Common.ShellExecute(link);
            }
        }

        private static string GetWebLink(string href)
        {
            if (string.IsNullOrEmpty(href))
            {
                return null;
            }

            string link = href.Trim();
            Uri uri;
            if (!Uri.TryCreate(link, UriKind.Absolute, out uri))
            {
                // links such as "www.example.com" come without a scheme
                link = "http://" + link;
                if (!Uri.TryCreate(link, UriKind.Absolute, out uri))
                {
                    return null;
                }
            }

            if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
            {
                return link;
            }
            return null;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        void OnMapDataChanged(object sender, EventArgs e)
        {
            // Closes on any map data change; map nodes are never rebuilt while the dialog is open.
            Close();
        }

        private void ObjectInfoForm2_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removing a newly created delegate works because delegates compare equal by target
            // and method, so this undoes the subscriptions made in Shown.
            context.MapEngine.MapDataChanged -= new EventHandler(OnMapDataChanged);
            context.UserDataChanged -= new UserDataChangedEventHandler(OnUserDataChanged);
        }

        private void ObjectInfoForm2_Shown(object sender, EventArgs e)
        {
            // Subscribed only once the form is shown and removed in FormClosed.
            context.MapEngine.MapDataChanged += new EventHandler(OnMapDataChanged);
            context.UserDataChanged += new UserDataChangedEventHandler(OnUserDataChanged);
        }

        /// <summary>
        /// Reacts only to a left double-click inside the selected node's bounds. Remote items are
        /// never opened. Geocaches open the details dialog, with failures ignored, and waypoints
        /// open WaypointCreate. Contacts open ContactCreate in Edit mode, and media opens the file
        /// named by media.name when that name is non-empty. Other kinds do nothing.
        /// </summary>
        private void treeViewObjects_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeNode node = this.treeViewObjects.SelectedNode;
                if (node != null)
                {
                    if (node.Bounds.Contains(e.Location))
                    {
                        UDSInfoTag userInfo = node.Tag as UDSInfoTag;
                        if (userInfo != null)
                        {
                            if (userInfo.origin != UserDataOrigin.RemoteUDSData)
                            {
                                if (userInfo.userObjectHolder != null)
                                {
                                    if (userInfo.userObjectHolder.Type == UserDataType.Geocache)
                                    {
                                        try
                                        {
                                            MapSend.Geocaches.GeocacheDetails2 gd = new MapSend.Geocaches.GeocacheDetails2(userInfo.userObjectHolder.Geocache, this.context);
                                            gd.ShowDialog();
                                        }
                                        catch
                                        {
                                            // unsupported object
                                        }
                                    }
                                    else if (userInfo.userObjectHolder.Type == UserDataType.Waypoint)
                                    {
                                        WaypointCreate waypointDetails = new WaypointCreate(userInfo.userObjectHolder.Waypoint, context, false);
                                        waypointDetails.StartPosition = FormStartPosition.CenterScreen;
                                        waypointDetails.ShowDialog();
                                    }
                                }
                                else if (userInfo.contact != null)
                                {
                                    ContactCreate contactCreate = new ContactCreate(context, userInfo.contact, ContactCreate.CreateMode.Edit);
                                    contactCreate.ShowDialog();
                                }
                                else if (userInfo.media != null)
                                {
                                    if (userInfo.media.name != null && userInfo.media.name.Length > 0)
                                    {
                                        Common.OpenFile(userInfo.media.name);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree from the same input list. If a holder was last selected, the panes are
        /// cleared and the holder is shown again if still valid. It is reselected as local origin,
        /// so the remote location row is not added.
        /// </summary>
        void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
        {
            this.treeViewObjects.Nodes.Clear();
            InitializeTree();
            if (curSelectedUdsObj != null)
            {
                ClearSelected();
                if (curSelectedUdsObj.IsValid(context.UserObjectsManager))
                {
                    SelectUserObj(curSelectedUdsObj, UserDataOrigin.LocalUDSData);
                }
            }
        }
    }
}
