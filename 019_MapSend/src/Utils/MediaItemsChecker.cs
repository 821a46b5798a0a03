using System;
using System.IO;
using System.Collections.Generic;
using DevComponents.DotNetBar;
using MapSend.Multimedia;
using Timer = System.Windows.Forms.Timer;

namespace MapSend.Utils
{
	// MainForm announced about some media items on its toolbar were removed
	internal delegate void ItemsRemovedEventHandler(object sender, EventArgs e);

	// Report on situation when a selected media item is removed from toolbar
	internal delegate void SelectedItemRemovedEventHandler(object sender, EventArgs e);

	// Checks if some media items were deleted
	// Deletes them from toolbar and announces about this event
	internal class MediaItemsChecker : IDisposable
	{
		private SubItemsCollection items; // toolbar embedded items collection
		private Timer timer; // timer invokes regular checks
		private bool isDisposed;

		public event ItemsRemovedEventHandler SomeItemsWereRemoved;
		public event SelectedItemRemovedEventHandler SelectedItemWasRemoved;

		// Creates MediaItemsChecker
		public MediaItemsChecker(SubItemsCollection items)
		{
			this.items = items;
			timer = new Timer();
			// Checks every half second on the UI thread, so the file checks run on that thread.
			timer.Interval = 500;
			timer.Tick += new EventHandler(timer_Tick);
		}

		// Starts checking
		public void StartChecking()
		{
			timer.Start();
		}

		// Stops checking
		public void StopChecking()
		{
			timer.Stop();
		}

		public void Dispose()
		{
			timer.Dispose();
			isDisposed = true;
		}

		// Checks for deleted media files
		// Excludes items with removed media files from collection
		// Informs MainFrame about this event
		// Handles selected items removal separately
		private void timer_Tick(object sender, EventArgs e)
		{
			// Ticks already queued can still arrive after Dispose, so a disposed checker must not
			// touch the collection.
			if (isDisposed)
			{
				return;
			}
			// find deleted media files
			List<BaseItem> items2remove = new List<BaseItem>();
			// Doomed items are gathered first and removed in a second pass, because removing from
			// the collection while enumerating it would break the foreach.
			foreach (BaseItem item in items)
			{
				PictureButton3 mediaItem = item as PictureButton3;
				if (mediaItem != null)
				{
					FileInfo fileInfo = new FileInfo(mediaItem.MediaName);
					if (!fileInfo.Exists)
					{
						items2remove.Add(item);
					}
				}
			}
			// remove items with deleted files
			foreach (BaseItem item in items2remove)
			{
				PictureButton3 mediaItem = item as PictureButton3;
				if (mediaItem != null)
				{
					items.Remove(mediaItem);
					// The Checked state is read after removal, so the selected-item event fires
					// once for each removed checked button, before the general event.
					if (mediaItem.Checked)
					{
						// inform MainForm that a selected item was removed
						if (SelectedItemWasRemoved != null)
						{
							SelectedItemWasRemoved(this, null);
						}
					}
				}
			}
			// inform MainForm that some items were removed
			if (items2remove.Count > 0 && SomeItemsWereRemoved != null)
			{
				// Raised at most once per tick however many items went, and only if at least one
				// was removed.
				SomeItemsWereRemoved(this, null);
			}
		}
	}
}
