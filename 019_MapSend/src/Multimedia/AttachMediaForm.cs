using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MapSend.Multimedia
{
	/// <summary>
	/// Dialog that picks the media files to attach to an object: from the media library, or
	/// imported into it from elsewhere with Import.
	/// </summary>
	public partial class AttachMediaForm : DevComponents.DotNetBar.Office2007Form
	{
		private ListOfMedia listOfMedia;
		private List<string> mediaToAttach;

		public AttachMediaForm(MapSendContext mapsendContext)
		{
			InitializeComponent();

			listOfMedia = new ListOfMedia(mapsendContext, false);
			listOfMedia.Dock = DockStyle.Fill;
			listOfMedia.SelectedMediaChanged += new SelectedMediaChangedEventHandler(listOfMedia_SelectedMediaChanged);
			listOfMedia.DblClickOrEnter += new DblClickOrEnterEventHandler(listOfMedia_DblClickOrEnter);
			panelMedia.Controls.Add(listOfMedia);

			buttonOK.Enabled = false;
		}

		/// <summary>
		/// Full paths of the chosen files; null when the dialog was cancelled.
		/// </summary>
		public List<string> MediaToAttach
		{
			get { return mediaToAttach; }
		}

		private void listOfMedia_SelectedMediaChanged(object sender, MediaListEventArgs args)
		{
			buttonOK.Enabled = args != null;
		}

		/// <summary>
		/// A double click or Enter on files attaches them at once.
		/// </summary>
		private void listOfMedia_DblClickOrEnter(object sender, List<string> selectedMedia)
		{
			if (selectedMedia.Count == 0)
				return;
			mediaToAttach = selectedMedia;
			DialogResult = DialogResult.OK;
		}

		private void buttonImport_Click(object sender, EventArgs e)
		{
			listOfMedia.ImportMedia();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			mediaToAttach = listOfMedia.SelectedMedia;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// The list follows the media container until it is released.
			listOfMedia.Release();
			base.OnFormClosed(e);
		}
	}
}
