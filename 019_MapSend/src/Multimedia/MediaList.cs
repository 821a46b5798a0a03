/*
 * Shows the files held by the context's MediaContainer in a ListView, sorted into audio, image,
 * video and other groups, with a thumbnail for each image. The list is rebuilt by SetData whenever
 * the container reports an update. The doNotUpdate flag suppresses that rebuild while this control
 * imports or deletes files itself, so it can add or remove single items instead. Selection changes
 * raise SelectedMediaChanged with a name, type and attachment summary, and double-click or Enter
 * raises DblClickOrEnter with file paths. Hovering shows a rich tooltip after a half-second timer.
 * Release must be called to drop the container subscription.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using MapSend.Properties;
using MapSend.Utils;
using DevComponents.DotNetBar;
using System.ComponentModel;
using System.Drawing.Imaging;

namespace MapSend.Multimedia
{
	/// <summary>
	/// Summary description for ListOfMedia.
	/// </summary>
	public class ListOfMedia : System.Windows.Forms.UserControl
	{
		private MapSendContext mapsendContext;
		/// <summary>
		/// While true, container update events are ignored, so this control's own edits don't
		/// trigger a full rebuild that would also clear the selection.
		/// </summary>
		private bool doNotUpdate = false;
        /// <summary>
        /// Chooses 128-pixel tiles and large thumbnails when true, 96-pixel tiles and small
        /// thumbnails otherwise.
        /// </summary>
        private bool largeIcons = false;
		private SuperTooltip tooltip;
		/// <summary>
		/// The item whose tooltip is pending or shown; null means none. MouseMove compares against
		/// it to avoid restarting the same tooltip.
		/// </summary>
		private System.Windows.Forms.ListViewItem activeTooltipItem = null;
        private System.Windows.Forms.Timer tooltipTimer = new System.Windows.Forms.Timer();
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView listView1;

        /// <summary>
        /// The first argument is the group key and the second is the visible header text.
        /// </summary>
        private System.Windows.Forms.ListViewGroup groupAudio = new System.Windows.Forms.ListViewGroup("Audio", MapSend.Properties.Resources.stringMediaTypeAudio);
        private System.Windows.Forms.ListViewGroup groupImages = new System.Windows.Forms.ListViewGroup("Images", MapSend.Properties.Resources.stringMediaTypeImage);
        private System.Windows.Forms.ListViewGroup groupVideo = new System.Windows.Forms.ListViewGroup("Video", MapSend.Properties.Resources.stringMediaTypeVideo);
        private System.Windows.Forms.ListViewGroup groupOther = new System.Windows.Forms.ListViewGroup("Other", MapSend.Properties.Resources.stringCommonUnknown);

		#region Public interface

		/// <summary>
		/// Order matters: InitializeComponent creates listView1, and the image list and groups must
		/// exist before SetData adds icons and assigns items to groups.
		/// </summary>
		public ListOfMedia(MapSendContext context, bool largeIcons)
		{
			mapsendContext = context;
            this.largeIcons = largeIcons;

			InitializeComponent();

            // Create the list view's image list.
            listView1.TileSize = largeIcons ? new Size(128, 128) : new Size(96, 96);

            // The image size is set before SetData adds any images, and SetData reads it to scale
            // the fallback icons.
            listView1.LargeImageList = new ImageList();
            listView1.LargeImageList.ImageSize = largeIcons ? new Size(128, 128) : new Size(96, 96);
            listView1.LargeImageList.ColorDepth = ColorDepth.Depth32Bit;

            // Add the groups to the ListView.
            listView1.Groups.Add(groupAudio);
            listView1.Groups.Add(groupImages);
            listView1.Groups.Add(groupVideo);
            listView1.Groups.Add(groupOther);
			
			// Create tooltip
			tooltip = new SuperTooltip();
			tooltip.MaximumWidth = 500;
			tooltip.TooltipDuration = 12;
			tooltip.DefaultFont = new System.Drawing.Font("Arial", 10, FontStyle.Regular);
			tooltip.BeforeTooltipDisplay += new DevComponents.DotNetBar.SuperTooltipEventHandler(tooltip_BeforeTooltipDisplay);

            // Subscribing here keeps the control alive as long as the container; Release removes
            // the subscription.
            mapsendContext.MediaContainer.MediaContainerUpdated += new MediaContainerChangedEventHandler(OnMediaContainerChanged);
            tooltipTimer.Tick += new EventHandler(OnTooltipTimerTick);

			SetData();		// Set initial data
		}
		
		public void Release()
		{
            // A new delegate for the same method on the same instance compares equal, so this
            // removes the handler added in the constructor.
            mapsendContext.MediaContainer.MediaContainerUpdated -= new MediaContainerChangedEventHandler(OnMediaContainerChanged);
		}

        // Read access to selected objects
        public List<string> SelectedMedia
        {
            get
            {
				// Returns the full stored path of each selected item, in the ListView's selection
				// order.
				List<string> mediaList = new List<string>(this.listView1.SelectedItems.Count);
                ListTag tag;
                foreach (ListViewItem item in this.listView1.SelectedItems)
                {
					tag = item.Tag as ListTag;
					mediaList.Add(tag.media.name);
                }
                return mediaList;
            }
        }

        /// <summary>
        /// Copies every chosen file into the container. It stops at the first file in an
        /// unsupported format; files copied before that one stay listed. Results other than Copied,
        /// Overwritten or IncorrectFormat add nothing.
        /// </summary>
        public void ImportMedia()
        {
            // 1. Select media from dialog
            OpenFileDialog dialog = mapsendContext.CreateMediaOpenFileDialog();
			dialog.Multiselect = true;
            if (dialog.ShowDialog() != DialogResult.OK) { return; }
            if (dialog.FileNames.Length <= 0) { return; }
            
            // 2. Import and set it properly
			string fileName = null;
			doNotUpdate = true;	//! To disable update/redraw for each item, move/update list at once
            this.listView1.SelectedItems.Clear();
            foreach (string filePath in dialog.FileNames)
            {
                MediaUtils.CopyMediaResult result = mapsendContext.MediaContainer.AddMultiMediaFile(filePath, this, out fileName);
                if (result == MediaUtils.CopyMediaResult.IncorrectFormat)
                {
                    // error import
                    doNotUpdate = false;
                    MessageBoxEx.Show(this, MapSend.Properties.Resources.stringFileFormatErrIncorrect, MapSend.Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else if (result == MediaUtils.CopyMediaResult.Copied || result == MediaUtils.CopyMediaResult.Overwritten)
                {
                    // The item is built from fileName, the path the container reported back, not
                    // from the source path picked in the dialog.
                    MediaContainer.MediaItem media = new MediaContainer.MediaItem(fileName,
                        MediaUtils.GetMimeType(Path.GetExtension(fileName)), File.GetLastWriteTime(fileName));
                    ListViewItem newItem = AddListItem(media);
                    if (newItem != null)
                    {
                        // 3. Highlight and ensure visible newly added item
                        newItem.Selected = true;
                        newItem.EnsureVisible();
                    }
                }
            }
			doNotUpdate = false;
        }

        public void DeleteSelectedMedia()
        {
            // 1. Determine caption hint
            string message = "";
            int count = listView1.SelectedItems.Count;
            if (count == 0) { return; }
            else if (count == 1)
            {
				// Each & is doubled so the name shows as a literal ampersand in the message box.
				string mediaName = (listView1.SelectedItems[0].Tag as ListTag).media.name;
                message = string.Format(MapSend.Properties.Resources.ObjectDeleteWarning,
                    UDSAccess.GetUITypeName(MapEngine.UserDataType.Media),
                    System.IO.Path.GetFileNameWithoutExtension(mediaName).Replace("&", "&&"));
            }
            else
            {
                message = string.Format(MapSend.Properties.Resources.ObjectsDeleteWarning,
                    MapSend.Properties.Resources.stringUDSMultimedia);
            }
            if (MessageBoxEx.Show(this, message, MapSend.Properties.Resources.StringWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) { return; }
            
            // 2. Delete selected items
            ListTag tag;
            foreach (ListViewItem item in this.listView1.SelectedItems)
            {
				tag = item.Tag as ListTag;
				// The flag is set around each single delete, so that delete's container event
				// doesn't rebuild the list; the item is then removed by hand only if the container
				// reports success.
				doNotUpdate = true;	//! To disable update/redraw for each item, move/update list at once
                bool deleted = mapsendContext.MediaContainer.DeleteMediaFile(tag.media.name);
				doNotUpdate = false;

                if (deleted)
                {
					this.listView1.Items.Remove(item);
				}
			}
			// Reselecting the focused item raises SelectedIndexChanged and refreshes the details.
			// Without a focused item, listeners get a null argument so they can clear their
			// display.
			if (listView1.FocusedItem != null)
				listView1.FocusedItem.Selected = true;
			else if (SelectedMediaChanged != null)
				SelectedMediaChanged(this, null);
        }

        public void ViewSelectedMedia()
        {
            if (listView1.SelectedItems.Count == 0) return;
            // 1. View selected items
            foreach (ListViewItem item in listView1.SelectedItems)
            {
                ListTag tag = item.Tag as ListTag;
                if (tag != null) Common.OpenFile(tag.media.name);
            }
        }
		#endregion
		
        /// <summary>
        /// Rebuilds the whole list. The image list is cleared, then three fallback icons are stored
        /// under the keys "Audio", "Image" and "Video", which AddListItem uses when there is no
        /// thumbnail.
        /// </summary>
        private void SetData()
        {
			listView1.BeginUpdate();
            listView1.Items.Clear();

            // Define and load image list.
            Size imageSize = listView1.LargeImageList.ImageSize;
            Image resizedImage;

            listView1.LargeImageList.Images.Clear();
            resizedImage = MediaUtils.ResizePicture(Resources.imageAudio, imageSize, true, false);
            listView1.LargeImageList.Images.Add("Audio", resizedImage);

            resizedImage = MediaUtils.ResizePicture(Resources.imageImage, imageSize, true, false);
            listView1.LargeImageList.Images.Add("Image", resizedImage);

            resizedImage = MediaUtils.ResizePicture(Resources.imageVideo, imageSize, true, false);
            listView1.LargeImageList.Images.Add("Video", resizedImage);
			
			foreach (MediaContainer.MediaItem media in mapsendContext.MediaContainer.MediaItems)
			{
				AddListItem(media);
			}
			listView1.EndUpdate();
			// The rebuilt list has no selection, so listeners are told to clear their details.
			if (SelectedMediaChanged != null) SelectedMediaChanged(this, null);
        }
		
		/// <summary>
		/// Returns null when the file no longer exists on disk. Otherwise it replaces any item
		/// whose path matches the same file, so importing a file again yields one entry.
		/// </summary>
		private ListViewItem AddListItem(MediaContainer.MediaItem media)
		{
			if (!File.Exists(media.name)) { return null; }			// Don't add non-existing

			listView1.BeginUpdate();
			// A match of the same file (Common.CompareFilePaths) removes at most one existing entry.
			// The break right after RemoveAt stops enumerating the changed collection.
			foreach (ListViewItem itemInList in this.listView1.Items)
			{
				if (Common.CompareFilePaths((itemInList.Tag as ListTag).media.name, media.name) == 0)
				{
					listView1.Items.RemoveAt(itemInList.Index);
					break;
				}
			}

            ListViewItem item = new ListViewItem(Path.GetFileNameWithoutExtension(media.name));
            ListTag tag = new ListTag();
            tag.media = media;
            Bitmap picture;

            switch (MediaUtils.GetMediaTypeByMime(media.mimeType))
            {
                case MediaType.Image:
                    picture = largeIcons ? media.GetBigPicture() : media.GetSmallPicture();
                    if (picture != null)
                    {
                        // Thumbnails are keyed by full path; the old image under that key is
                        // removed first so a re-added file gets its current picture.
                        listView1.LargeImageList.Images.RemoveByKey(media.name);
                        listView1.LargeImageList.Images.Add(media.name, picture);
                        item.ImageKey = media.name;
                    }
                    else item.ImageKey = "Image";
                    // Stored for the selection summary and the tooltip; it stays (0,0) for items
                    // that are not images.
                    tag.pictureSize = media.GetPictureSize();
                    item.Group = groupImages;
                    break;
                case MediaType.Audio:
                // Recordings share the audio icon and group.
                case MediaType.Recording:
                    item.ImageKey = "Audio";
                    item.Group = groupAudio;
                    break;
                case MediaType.Video:
                    item.ImageKey = "Video";
                    item.Group = groupVideo;
                    break;
                default:
                    // Media of other types get no image key, so they show without an icon.
                    item.Group = groupOther;
                    break;
            }

			item.Tag = tag;
            listView1.Items.Add(item);			
			listView1.EndUpdate();
			// The new item is the last one in Items, so only that index is redrawn.
			listView1.RedrawItems(listView1.Items.Count - 1, listView1.Items.Count - 1, false);
			
			return item;
		}

        #region OnEvent handlers

        public event SelectedMediaChangedEventHandler SelectedMediaChanged;
		
		/// <summary>
		/// Stopping the timer also cancels a tooltip that is still waiting to appear.
		/// </summary>
		private void HideTooltip()
		{
			tooltip.HideTooltip();
			activeTooltipItem = null;
			tooltipTimer.Stop();
		}

        private void OnMediaContainerChanged(object sender, MediaContainerEventArgs e)
        {
			// The container can still raise this after the control is disposed if Release was
			// never called.
			if (IsDisposed) return;
            if (doNotUpdate) { return; }
            SetData();
        }

        private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (SelectedMediaChanged != null)
            {
                // Details come from the last item in SelectedItems. An empty selection, or a tag
                // that is not a ListTag, sends a null argument.
                if ((listView1.SelectedItems.Count == 0) ||
                    !(listView1.SelectedItems[listView1.SelectedItems.Count - 1].Tag is ListTag))
                {
                    SelectedMediaChanged(this, null);
                }
                else
                {
                    ListTag tag = listView1.SelectedItems[listView1.SelectedItems.Count - 1].Tag as ListTag;
                    MediaContainer.MediaItem media = tag.media;
                    bool firstAppendind = true;
					string mediaName = System.IO.Path.GetFileNameWithoutExtension(media.name);
					string mediaType = media.mimeType;
					string attachedTo = "";

                    // For images, the size is appended to the MIME type; a 640 by 480 JPEG gives
                    // "image/jpeg,  640 x 480" (two spaces after the comma).
                    if (MediaUtils.GetMediaTypeByMime(media.mimeType) == MediaType.Image) mediaType = mediaType +
                            ",  " + tag.pictureSize.Width.ToString() + " x " + tag.pictureSize.Height.ToString();

                    // Every user media object pointing at this same file adds its owner's name,
                    // giving for example "A, B" for two owners. Owners with a null name are
                    // skipped, and with no matches the text stays empty.
                    foreach (UserObjectsBase.Media mediaObject in mapsendContext.UserObjectsManager.MediaList)
                    {
                        if (Common.CompareFilePaths(media.name, mediaObject.path) == 0)
                        {
                            string attachedName = MediaUtils.GetAttachedObjName(mediaObject);
                            
                            if (attachedName != null)
                            {
                                if (firstAppendind == true)
                                {
									attachedTo = attachedName;
                                    firstAppendind = false;
                                }
                                else
                                {
									attachedTo = attachedTo + ", " + attachedName;
                                }
                            }

                        }
                    }

                    SelectedMediaChanged(this, new MediaListEventArgs(mediaName, mediaType, attachedTo));
                }
            }	
        }
        #endregion

        public event DblClickOrEnterEventHandler DblClickOrEnter;

        private void listView1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
			HideTooltip();
            if (DblClickOrEnter != null)
            {
                List<string> list = new List<string>();
                // Finds the item under the cursor and sends at most one path. The event is still
                // raised with an empty list if no tagged item is hit.
                foreach (ListViewItem item in listView1.Items)
                {
                    if (item.Bounds.Contains(e.Location))
                    {
						ListTag tag = item.Tag as ListTag;
						if (tag != null)
						{
							list.Add(tag.media.name);
							break;
						}
                    }
                }
                DblClickOrEnter(this, list);
            }
        }

        private void listView1_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
			HideTooltip();
            // Delete goes through the same confirmation prompt as the menu command.
            if (e.KeyCode == Keys.Delete) DeleteSelectedMedia();
            if (e.KeyCode == Keys.Return && DblClickOrEnter != null)
            {
                // Enter sends every selected path; with nothing selected, the list is empty but
                // the event is still raised.
                List<string> list = new List<string>(listView1.SelectedItems.Count);
				if (listView1.SelectedItems.Count != 0)
				{
					ListTag tag;
					foreach (ListViewItem item in this.listView1.SelectedItems)
					{
						tag = item.Tag as ListTag;
						if (tag != null) list.Add(tag.media.name);
					}
				}
                DblClickOrEnter(this, list);
            }
            if (e.Control && e.KeyCode == Keys.A)
            {
                // Selecting all is done through the native list handle, with a wait cursor shown
                // and the previous cursor restored afterwards.
                Cursor preCursor = Cursor;
                Cursor = Cursors.WaitCursor;
				MapEngine.FileOperationWrapper.SelectAllInList(listView1.Handle);
                Cursor = preCursor;
            }

        }

        private void listView1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ListViewItem item = listView1.HitTest(e.Location).Item;
			// no item or wrong tag exit...
			if (item == null || !(item.Tag is ListTag))
			{
				HideTooltip();
				return;
			}

			// ... otherwise, 

			ListTag tag = item.Tag as ListTag;

			// check active tooltip (prevent flickering)
			if (activeTooltipItem != null)
			{
				// Same item, compared by exact string, with the pointer still inside it: the
				// pending or visible tooltip is left alone, so small moves don't restart it.
				string activeFullName = (activeTooltipItem.Tag as ListTag).media.name;
				if (string.Compare(tag.media.name, activeFullName) == 0)	// same...
				{
					// ...and still inside the item, exit...
					Rectangle rect = item.Bounds;
					if (rect.Contains(e.Location)) 
						return;
				}
			}
			
			// ...otherwise, load new tooltip
			HideTooltip();

			// check location inside current item
			if (item.Bounds.Contains(e.Location))
			{
				activeTooltipItem = item;
				// The tooltip appears only after the pointer has rested 500 ms on one item; any
				// new item or click restarts or cancels this.
				tooltipTimer.Interval = 500; // wait for half a second
				tooltipTimer.Start();
			}
		}

        private void listView1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
			HideTooltip();

        }

        private void listView1_MouseLeave(object sender, System.EventArgs e)
        {
			HideTooltip();
        }

		#region Tooltip support
		private void tooltip_BeforeTooltipDisplay(object sender, SuperTooltipEventArgs e)
		{
			 // to avoid tooltip flickering issue with explorer
			if (e.Location.Y > Cursor.Position.Y) { e.Location.Y = Cursor.Position.Y + 25; }
		}

		private void OnTooltipTimerTick(object sender, EventArgs e)
		{
			// Stopped first so each hover shows the tooltip only once, and before the early
			// returns below.
			tooltipTimer.Stop();	// Single call action

			if (this.IsDisposed) return;	// App is closing

			if (activeTooltipItem == null) { return; }
            
            ListTag tag = activeTooltipItem.Tag as ListTag;
			if (tag == null) { return; }

			string fullName = tag.media.name;
			if (fullName == null) { return; }

			// The stored picture size is passed through so the tooltip can describe images without
			// reading the file again.
			SuperTooltipInfo spt = ToolTipCreator.CreateMultimediaTip(fullName, mapsendContext.UserObjectsManager, tag.pictureSize);
			tooltip.SetSuperTooltip(this.listView1, spt);
			
			tooltip.ShowTooltip(this.listView1);
		}
		#endregion

		#region Other...
		/// <summary>
		/// Per-item data kept in ListViewItem.Tag: the container's media record and, for images
		/// only, the picture size.
		/// </summary>
		private class ListTag
		{
			public MediaContainer.MediaItem media;
            public Size pictureSize;
		}
		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
			

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListOfMedia));
            this.listView1 = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // listView1
            // 
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.HideSelection = false;
            this.listView1.Name = "listView1";
            this.listView1.TileSize = new System.Drawing.Size(128, 128);
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
            this.listView1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.listView1_PreviewKeyDown);
            this.listView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseClick);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseMove);
            this.listView1.MouseLeave += new System.EventHandler(this.listView1_MouseLeave);
            // 
            // ListOfMedia
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView1);
            this.Name = "ListOfMedia";
            this.ResumeLayout(false);

		}
		#endregion

	}

	/// <summary>
	/// Payload of SelectedMediaChanged: the file name without extension, the MIME type (with
	/// dimensions for images), and a comma-separated list of the objects the file is attached to,
	/// which is empty if there are none.
	/// </summary>
	public class MediaListEventArgs
	{
        public string mediaName;
        public string mediaType;
        public string attachedTo;

		public MediaListEventArgs(string name, string type, string listOfAttachedTo)
		{
            mediaName = name;
            mediaType = type;
            attachedTo = listOfAttachedTo;
        }
    }
}
