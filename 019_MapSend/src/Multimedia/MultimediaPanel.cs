/*
 * Lists a MultimediaHolder's media files as checkable picture buttons with View, Add and Delete
 * commands. SetMediaData rebuilds the list from the holder and skips deleted or missing files. A
 * CheckedChanged handler on each button keeps View enabled only while an item is checked, and
 * Delete likewise unless read-only. Add and Delete change the holder before the panel. A
 * MediaItemsChecker watching the same item collection starts in the constructor and is stopped on
 * Disposed; its removal events trigger a relayout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MapSend.Utils;


namespace MapSend.Multimedia
{
	public class MultimediaPanel : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private DevComponents.DotNetBar.ItemPanel itemPanel1;
		private DevComponents.DotNetBar.RibbonBar ribbonBar2;
		private DevComponents.DotNetBar.LabelItem labelItem1;
		private DevComponents.DotNetBar.RibbonBar ribbonBar1;
		private DevComponents.DotNetBar.ButtonItem buttonView;
		private DevComponents.DotNetBar.ButtonItem buttonAdd;
		private DevComponents.DotNetBar.ButtonItem buttonDelete;
		private System.Windows.Forms.Panel panel2;

		private bool readOnly;
		private MultimediaHolder multimediaHolder;
		private MapSendContext mapsendContext;
		private MediaItemsChecker existanceChecker;

		public MultimediaPanel(MapSendContext mapsendContext, bool readOnly)
		{
			Disposed += new System.EventHandler(MultimediaPanel_Disposed);
			this.InitializeComponent();

			this.mapsendContext = mapsendContext;
			this.readOnly = readOnly;

			// All commands stay off until SetMediaData supplies a holder.
			buttonAdd.Enabled = false;
			buttonDelete.Enabled = false;
			buttonView.Enabled = false;

			existanceChecker = new MediaItemsChecker(itemPanel1.Items);
			existanceChecker.SomeItemsWereRemoved += new MapSend.Utils.ItemsRemovedEventHandler(existanceChecker_SomeItemsWereRemoved);
			existanceChecker.StartChecking();
		}

		/// <summary>
		/// A null holder leaves an empty list with Add disabled; a file whose button fails to build
		/// is skipped silently. Checking the first button fires CheckedChanged, which sets the
		/// command states; with no buttons they are set directly.
		/// </summary>
		public void SetMediaData(MultimediaHolder media)
		{
			multimediaHolder = media;
			buttonAdd.Enabled = !readOnly && multimediaHolder != null;

			itemPanel1.Items.Clear();

			if (multimediaHolder != null)
			{
				foreach (MultimediaHolder.MultimediaItem item in multimediaHolder.Multimedia)
				{
					if (!item.isDeleted && File.Exists(item.name))
					{
						try
						{
							PictureButton3 button = new PictureButton3(item.name, true, mapsendContext.UserObjectsManager);

							button.CheckedChanged += new EventHandler(MediaButtonCheckedChanged);
							itemPanel1.Items.Add(button);
						}
						catch
						{
						}
					}
				}
			}

			Refresh();

			PictureButton3 pb = this.GetFirstItem();

			if (pb != null)
			{
				pb.Checked = true;
			}
			else
			{
				this.SetButtonsState();
			}

		}

		private PictureButton3 GetFirstItem()
		{
			foreach (DevComponents.DotNetBar.BaseItem pb in itemPanel1.Items)
			{
				PictureButton3 b = pb as PictureButton3;
				if (b != null)
				{
					return b;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first checked button, so View shows only that one.
		/// </summary>
		private PictureButton3 GetCheckedItem()
		{
			foreach (DevComponents.DotNetBar.BaseItem pb in itemPanel1.Items)
			{
				PictureButton3 b = pb as PictureButton3;
				if (b != null && b.Checked)
				{
					return b;
				}
			}
			return null;
		}

		private void SetButtonsState()
		{
			bool hasCheckedItems = GetCheckedItem() != null;

			buttonDelete.Enabled = readOnly ? false : hasCheckedItems;
			buttonView.Enabled = hasCheckedItems;
		}

		private void UncheckAllButtons()
		{
			foreach (DevComponents.DotNetBar.BaseItem pb in itemPanel1.Items)
			{
				PictureButton3 b = pb as PictureButton3;
				if (b != null && b.Checked)
				{
					b.Checked = false;
				}
			}
		}

		private void MediaButtonCheckedChanged(object sender, EventArgs e)
		{
			SetButtonsState();
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			AttachMediaForm form = new AttachMediaForm(mapsendContext);
			form.ShowDialog(this);

			if (form.MediaToAttach != null && form.MediaToAttach.Count > 0)
			{
				// Items are unchecked first so the new buttons are the checked ones; SetMediaData
				// then rebuilds the whole list from the holder after each file and checks its
				// first item. Files already in the holder are skipped.
				UncheckAllButtons();

				foreach (string item in form.MediaToAttach)
				{
					string mimeType = MediaUtils.GetMimeType(Path.GetExtension(item));
					if (multimediaHolder.AddMultimediaIfNotExist(item, mimeType))
					{
						PictureButton3 button = new PictureButton3(item, true, mapsendContext.UserObjectsManager);

						button.CheckedChanged += new EventHandler(MediaButtonCheckedChanged);
						button.Checked = true;
						itemPanel1.Items.Add(button);
					}
					SetMediaData(multimediaHolder);
				}
			}

			SetButtonsState();
		}

		private void buttonView_Click(object sender, EventArgs e)
		{
			foreach (DevComponents.DotNetBar.BaseItem pb in itemPanel1.Items)
			{
				PictureButton3 b = pb as PictureButton3;
				if (b != null && b.Checked)
				{
					b.ShowMedia();
					break;
				}
			}
		}

		/// <summary>
		/// Removes only the first checked item the holder agrees to delete. firstAfterDeleted ends
		/// as the last button before it, e.g. with A, B, C and C checked, B becomes checked; if
		/// nothing was deleted it is the last button.
		/// </summary>
		private void buttonDelete_Click(object sender, EventArgs e)
		{
			PictureButton3 firstAfterDeleted = null;

			for( int i = 0; i< itemPanel1.Items.Count; ++i)
			{
				PictureButton3 b = itemPanel1.Items[i] as PictureButton3;

				if (b != null)
				{
					if (b.Checked && multimediaHolder.DeleteMultimedia(b.MediaName, false))
					{
						itemPanel1.Items.Remove(b);
						itemPanel1.RecalcLayout();
						Refresh();
						
						break;
					}
					firstAfterDeleted = b;
				}
			}

			if (firstAfterDeleted == null)
			{
				firstAfterDeleted = this.GetFirstItem();
			}

			if (firstAfterDeleted != null)
			{
				firstAfterDeleted.Checked = true;
			}

			this.SetButtonsState();
		}

		/// <summary>
		/// Lays the panel out again after the checker drops items.
		/// </summary>
		private void existanceChecker_SomeItemsWereRemoved(object sender, EventArgs e)
		{
			itemPanel1.RecalcLayout();
			Refresh();
		}

		/// <summary>
		/// Stops checking before disposing the checker.
		/// </summary>
		private void MultimediaPanel_Disposed(object sender, EventArgs e)
		{
			existanceChecker.StopChecking();
			existanceChecker.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultimediaPanel));
			this.panel1 = new System.Windows.Forms.Panel();
			this.itemPanel1 = new DevComponents.DotNetBar.ItemPanel();
			this.ribbonBar2 = new DevComponents.DotNetBar.RibbonBar();
			this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
			this.ribbonBar1 = new DevComponents.DotNetBar.RibbonBar();
			this.buttonView = new DevComponents.DotNetBar.ButtonItem();
			this.buttonAdd = new DevComponents.DotNetBar.ButtonItem();
			this.buttonDelete = new DevComponents.DotNetBar.ButtonItem();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.ribbonBar2);
			this.panel1.Controls.Add(this.ribbonBar1);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// itemPanel1
			// 
			resources.ApplyResources(this.itemPanel1, "itemPanel1");
			this.itemPanel1.BackgroundStyle.BackColor = System.Drawing.Color.White;
			this.itemPanel1.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.itemPanel1.BackgroundStyle.BorderBottomWidth = 1;
			this.itemPanel1.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(127, 157, 185);
			this.itemPanel1.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.itemPanel1.BackgroundStyle.BorderLeftWidth = 1;
			this.itemPanel1.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.itemPanel1.BackgroundStyle.BorderRightWidth = 1;
			this.itemPanel1.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.itemPanel1.BackgroundStyle.BorderTopWidth = 1;
			this.itemPanel1.BackgroundStyle.PaddingBottom = 1;
			this.itemPanel1.BackgroundStyle.PaddingLeft = 1;
			this.itemPanel1.BackgroundStyle.PaddingRight = 1;
			this.itemPanel1.BackgroundStyle.PaddingTop = 1;
			this.itemPanel1.ItemSpacing = 10;
			this.itemPanel1.LicenseKey = "DOTNETBAR-LICENSE-KEY";
			this.itemPanel1.MultiLine = true;
			this.itemPanel1.Name = "itemPanel1";
			// 
			// ribbonBar2
			// 
			this.ribbonBar2.AutoOverflowEnabled = false;
			this.ribbonBar2.AutoSizeItems = false;
			resources.ApplyResources(this.ribbonBar2, "ribbonBar2");
			this.ribbonBar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				this.labelItem1});
			this.ribbonBar2.LicenseKey = "DOTNETBAR-LICENSE-KEY";
			this.ribbonBar2.Name = "ribbonBar2";
			this.ribbonBar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.ribbonBar2.TitleVisible = false;
			this.ribbonBar2.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
			// 
			// labelItem1
			// 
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
				this.buttonView,
				this.buttonAdd,
				this.buttonDelete});
			this.ribbonBar1.LicenseKey = "DOTNETBAR-LICENSE-KEY";
			this.ribbonBar1.Name = "ribbonBar1";
			this.ribbonBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.ribbonBar1.TitleVisible = false;
			this.ribbonBar1.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
			// 
			// buttonView
			// 
			this.buttonView.BeginGroup = true;
			this.buttonView.Image = ((System.Drawing.Image)(resources.GetObject("buttonView.Image")));
			this.buttonView.ImagePaddingHorizontal = 8;
			this.buttonView.Name = "buttonView";
			this.buttonView.SubItemsExpandWidth = 14;
			resources.ApplyResources(this.buttonView, "buttonView");
			this.buttonView.Click += new System.EventHandler(this.buttonView_Click);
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
			// panel2
			// 
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// MultimediaPanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.itemPanel1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Name = "MultimediaPanel";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

	}
}
