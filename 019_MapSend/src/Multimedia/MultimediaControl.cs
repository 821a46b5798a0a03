using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using MapSend.Multimedia;
using MapSend.Utils;
using Resources = MapSend.Properties.Resources;

namespace MapSend
{
	/// <summary>
	/// The media library, shown in place of the map: the media files of the media folders by
	/// kind, with import, view, delete, and showing or hiding a file on the map.
	/// </summary>
	public partial class MultimediaControl : PrintableControl
	{
		private MapSendContext mapsendContext;
		private ListOfMedia listOfMedia;
		/// <summary>Set while the check box follows the selection, so that no file changes.</summary>
		private bool settingState;

		public MultimediaControl(MapSendContext mapsendContext)
		{
			this.mapsendContext = mapsendContext;
			InitializeComponent();
			panelExHeader.Text = Resources.stringUDSMultimedia;

			listOfMedia = new ListOfMedia(mapsendContext, true);
			listOfMedia.Dock = DockStyle.Fill;
			listOfMedia.SelectedMediaChanged += new SelectedMediaChangedEventHandler(listOfMedia_SelectedMediaChanged);
			listOfMedia.DblClickOrEnter += new DblClickOrEnterEventHandler(listOfMedia_DblClickOrEnter);
			panelMedia.Controls.Add(listOfMedia);

			ShowSelection(null);
			// The list follows the media container until it is released.
			Disposed += delegate { listOfMedia.Release(); };
		}

		/// <summary>
		/// Shows name, type and the objects the last selected file is attached to; null when none
		/// is selected.
		/// </summary>
		private void ShowSelection(MediaListEventArgs args)
		{
			bool selected = args != null;
			buttonView.Enabled = selected;
			buttonDelete.Enabled = selected;
			checkBoxShowOnMap.Enabled = selected;

			if (!selected)
			{
				labelInfo.Text = "";
				return;
			}

			labelInfo.Text = Resources.stringObjInfoName + " " + args.mediaName + "\n" +
				Resources.stringObjInfoType + " " + args.mediaType;
			if (!String.IsNullOrEmpty(args.attachedTo))
				labelInfo.Text += "\n" + Resources.stringMediaControlAttachedTo + " " + args.attachedTo;

			List<string> media = listOfMedia.SelectedMedia;
			settingState = true;
			checkBoxShowOnMap.Checked = media.Count > 0 && mapsendContext.MediaContainer.IsVisibleOnMap(media[media.Count - 1]);
			settingState = false;
		}

		private void listOfMedia_SelectedMediaChanged(object sender, MediaListEventArgs args)
		{
			ShowSelection(args);
		}

		private void listOfMedia_DblClickOrEnter(object sender, List<string> selectedMedia)
		{
			foreach (string file in selectedMedia)
				Common.OpenFile(file);
		}

		private void buttonImport_Click(object sender, EventArgs e)
		{
			listOfMedia.ImportMedia();
		}

		private void buttonView_Click(object sender, EventArgs e)
		{
			listOfMedia.ViewSelectedMedia();
		}

		private void buttonDelete_Click(object sender, EventArgs e)
		{
			listOfMedia.DeleteSelectedMedia();
		}

		/// <summary>
		/// Shows the selected files on the map or hides them, and redraws the map.
		/// </summary>
		private void checkBoxShowOnMap_CheckedChanged(object sender, EventArgs e)
		{
			if (settingState)
				return;
			foreach (string file in listOfMedia.SelectedMedia)
				mapsendContext.MediaContainer.ShowOnMap(file, checkBoxShowOnMap.Checked);
			mapsendContext.UpdateUserDataDisplayContainer(true);
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			Common.CloseWindow(this);
		}
	}
}
