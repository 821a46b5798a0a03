// Stand-in for the WinForms control suite (namespaces DevComponents.*): items (buttons, labels,
// containers) and their collection. Items are components; the controls that host them show them
// as ToolStrip items (ItemRenderer below).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	/// <summary>Base of every item: text, image, tooltip, state and sub-items.</summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class BaseItem : Component
	{
		private string m_Text = "";
		private string m_Tooltip = "";
		private bool m_Enabled = true;
		private bool m_Visible = true;
		private bool m_BeginGroup;
		private Image m_Image;
		private SubItemsCollection m_SubItems;

		public BaseItem()
		{
			m_SubItems = new SubItemsCollection(this);
		}

		public string Name { get; set; } = "";
		public object Tag { get; set; }
		public bool CanCustomize { get; set; } = true;
		/// <summary>The control that holds this item directly, if any.</summary>
		internal Control ContainerControl { get { return Collection != null ? Collection.Owner as Control : null; } }
		public SubItemsCollection SubItems { get { return m_SubItems; } }
		internal SubItemsCollection Collection;

		public virtual string Text { get { return m_Text; } set { m_Text = value ?? ""; OnItemChanged(); } }
		public string Tooltip { get { return m_Tooltip; } set { m_Tooltip = value ?? ""; OnItemChanged(); } }
		public bool Enabled { get { return m_Enabled; } set { m_Enabled = value; OnItemChanged(); } }
		public bool Visible { get { return m_Visible; } set { m_Visible = value; OnItemChanged(); } }
		public bool BeginGroup { get { return m_BeginGroup; } set { m_BeginGroup = value; OnItemChanged(); } }
		public Image Image { get { return m_Image; } set { m_Image = value; OnItemChanged(); } }

		public event EventHandler Click;
		public event EventHandler DoubleClick;
		public event MouseEventHandler MouseDown;
		public event MouseEventHandler MouseUp;
		public event EventHandler MouseHover;
		public event EventHandler MouseLeave;
		/// <summary>Raised just before the item's sub-items are shown.</summary>
		public event PopupOpenEventHandler PopupOpen;
		/// <summary>Raised when a shown property changes (hosts refresh their view of the item).</summary>
		internal event EventHandler ItemChanged;

		/// <summary>Acts as if the user clicked the item.</summary>
		public void RaiseClick() { OnClick(); }

		protected virtual void OnClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
		}

		protected internal virtual void OnPopupOpen()
		{
			PopupOpen?.Invoke(this, new PopupOpenEventArgs());
		}

		internal void RaiseDoubleClick() { DoubleClick?.Invoke(this, EventArgs.Empty); }
		internal void RaiseMouseDown(MouseEventArgs e) { MouseDown?.Invoke(this, e); }
		internal void RaiseMouseUp(MouseEventArgs e) { MouseUp?.Invoke(this, e); }
		internal void RaiseMouseHover() { MouseHover?.Invoke(this, EventArgs.Empty); }
		internal void RaiseMouseLeave() { MouseLeave?.Invoke(this, EventArgs.Empty); }

		protected internal void OnItemChanged()
		{
			ItemChanged?.Invoke(this, EventArgs.Empty);
		}

		public override string ToString() { return Text; }
	}

	public delegate void PopupOpenEventHandler(object sender, PopupOpenEventArgs e);

	/// <summary>Event data of PopupOpen.</summary>
	public class PopupOpenEventArgs : EventArgs
	{
	}

	/// <summary>The sub-items of an item or the items of a control.</summary>
	public class SubItemsCollection : Collection<BaseItem>
	{
		private readonly bool m_OwnsItems;

		internal SubItemsCollection(object owner) : this(owner, true) { }

		internal SubItemsCollection(object owner, bool ownsItems)
		{
			Owner = owner;
			m_OwnsItems = ownsItems;
		}

		/// <summary>The item or control the collection belongs to.</summary>
		internal object Owner { get; }
		/// <summary>Raised when items are added, removed or replaced.</summary>
		internal event EventHandler Changed;

		public BaseItem this[string name]
		{
			get
			{
				foreach (BaseItem item in this)
					if (item.Name == name)
						return item;
				return null;
			}
		}

		public bool Contains(string name) { return this[name] != null; }

		public void AddRange(BaseItem[] items)
		{
			foreach (BaseItem item in items)
				Add(item);
		}

		protected override void InsertItem(int index, BaseItem item)
		{
			base.InsertItem(index, item);
			if (m_OwnsItems)
				item.Collection = this;
			OnChanged();
		}

		protected override void SetItem(int index, BaseItem item)
		{
			Release(this[index]);
			base.SetItem(index, item);
			if (m_OwnsItems)
				item.Collection = this;
			OnChanged();
		}

		protected override void RemoveItem(int index)
		{
			Release(this[index]);
			base.RemoveItem(index);
			OnChanged();
		}

		protected override void ClearItems()
		{
			foreach (BaseItem item in this)
				Release(item);
			base.ClearItems();
			OnChanged();
		}

		private void Release(BaseItem item)
		{
			if (item.Collection == this)
				item.Collection = null;
		}

		internal void OnChanged()
		{
			Changed?.Invoke(this, EventArgs.Empty);
			BaseItem owner = Owner as BaseItem;
			if (owner != null)
			{
				owner.OnItemChanged();
				// A container's items are shown inline, so its host has to rebuild.
				if (owner is ItemContainer && owner.Collection != null)
					owner.Collection.OnChanged();
			}
		}
	}

	/// <summary>A button: clickable, checkable, with an optional menu of sub-items.</summary>
	public class ButtonItem : BaseItem
	{
		private bool m_Checked;
		private Size m_FixedSize = Size.Empty;
		private eImagePosition m_ImagePosition;
		private eButtonStyle m_ButtonStyle;

		public ButtonItem() { }
		public ButtonItem(string name) { Name = name; }
		public ButtonItem(string name, string text) { Name = name; Text = text; }

		/// <summary>Buttons sharing an option group act as one group: checking one unchecks the others.</summary>
		public string OptionGroup { get; set; } = "";
		public bool AutoExpandOnClick { get; set; }
		public int ImagePaddingHorizontal { get; set; }
		public int SubItemsExpandWidth { get; set; }
		public Size ImageFixedSize { get; set; } = Size.Empty;
		public bool Checked
		{
			get { return m_Checked; }
			set
			{
				if (m_Checked == value)
					return;
				m_Checked = value;
				if (value && OptionGroup.Length > 0 && Collection != null)
				{
					foreach (BaseItem item in Collection)
					{
						ButtonItem b = item as ButtonItem;
						if (b != null && b != this && b.OptionGroup == OptionGroup)
							b.Checked = false;
					}
				}
				OnItemChanged();
				OnCheckedChanged(EventArgs.Empty);
			}
		}
		public Size FixedSize { get { return m_FixedSize; } set { m_FixedSize = value; OnItemChanged(); } }
		public eImagePosition ImagePosition { get { return m_ImagePosition; } set { m_ImagePosition = value; OnItemChanged(); } }
		public eButtonStyle ButtonStyle { get { return m_ButtonStyle; } set { m_ButtonStyle = value; OnItemChanged(); } }

		public event EventHandler CheckedChanged;

		protected virtual void OnCheckedChanged(EventArgs e)
		{
			CheckedChanged?.Invoke(this, e);
		}

		protected override void OnClick()
		{
			if (OptionGroup.Length > 0)
				Checked = true;
			base.OnClick();
		}
	}

	/// <summary>A text (and image) that can't be clicked.</summary>
	public class LabelItem : BaseItem
	{
		public LabelItem() { }
		public LabelItem(string name, string text) { Name = name; Text = text; }
		public StringAlignment TextAlignment { get; set; }
	}

	/// <summary>Groups items; its sub-items are shown in place of it.</summary>
	public class ItemContainer : BaseItem
	{
	}

	/// <summary>A line between items.</summary>
	internal class SeparatorItem : BaseItem { }

	/// <summary>How items are shown: large in a bar, as menu entries, or as small images (toolbar).</summary>
	internal enum ItemLook { Bar, Menu, Compact }

	/// <summary>Shows items as ToolStrip items and keeps them in step with the items.</summary>
	internal static class ItemRenderer
	{
		/// <summary>Adds the view of each item to a ToolStrip collection; containers are expanded in place.</summary>
		public static void Fill(ToolStripItemCollection target, IEnumerable<BaseItem> items, ItemLook look)
		{
			foreach (BaseItem item in items)
			{
				if (item is ItemContainer)
				{
					Fill(target, item.SubItems, look);
					continue;
				}
				ToolStripSeparator separator = null;
				if (item.BeginGroup && target.Count > 0)
				{
					separator = new ToolStripSeparator();
					separator.Available = item.Visible;
					target.Add(separator);
				}
				target.Add(Create(item, look, separator));
			}
		}

		/// <summary>Removes and disposes the views in a ToolStrip collection.</summary>
		public static void Clear(ToolStripItemCollection target)
		{
			List<ToolStripItem> old = new List<ToolStripItem>();
			foreach (ToolStripItem t in target)
				old.Add(t);
			target.Clear();
			foreach (ToolStripItem t in old)
				t.Dispose();
		}

		private static bool NeedsDropDown(BaseItem item)
		{
			return item.SubItems.Count > 0 || item is QatCustomizeItem;
		}

		private static ToolStripItem Create(BaseItem item, ItemLook look, ToolStripSeparator separator)
		{
			ToolStripItem t;
			if (item is SeparatorItem)
				return new ToolStripSeparator { Available = item.Visible };
			if (item is LabelItem)
				t = new ToolStripLabel();
			else if (look == ItemLook.Menu)
				t = new ToolStripMenuItem();
			else if (NeedsDropDown(item))
				t = new ToolStripDropDownButton();
			else
				t = new ToolStripButton();

			ToolStripDropDownItem dropDown = t as ToolStripDropDownItem;
			if (dropDown != null)
			{
				Fill(dropDown.DropDownItems, item.SubItems, ItemLook.Menu);
				dropDown.DropDownOpening += delegate
				{
					item.OnPopupOpen();
					Clear(dropDown.DropDownItems);
					Fill(dropDown.DropDownItems, item.SubItems, ItemLook.Menu);
				};
			}
			if (!(item is LabelItem))
				t.Click += delegate { item.RaiseClick(); };
			t.DoubleClickEnabled = true;
			t.DoubleClick += delegate { item.RaiseDoubleClick(); };
			t.MouseDown += delegate(object s, MouseEventArgs e) { item.RaiseMouseDown(e); };
			t.MouseUp += delegate(object s, MouseEventArgs e) { item.RaiseMouseUp(e); };
			t.MouseHover += delegate { item.RaiseMouseHover(); };
			t.MouseLeave += delegate { item.RaiseMouseLeave(); };
			if (look == ItemLook.Bar)
				t.ImageScaling = ToolStripItemImageScaling.None;
			Update(t, item, look, separator);

			EventHandler changed = null;
			changed = delegate
			{
				if (t.IsDisposed)
					return;
				if (dropDown == null && look != ItemLook.Menu && NeedsDropDown(item) && t.Owner != null)
				{
					// The item got sub-items: it is shown as a drop-down from now on.
					ToolStrip owner = t.Owner;
					int index = owner.Items.IndexOf(t);
					owner.Items.Insert(index, Create(item, look, separator));
					t.Dispose();
					return;
				}
				if (dropDown != null && !dropDown.DropDown.Visible)
				{
					Clear(dropDown.DropDownItems);
					Fill(dropDown.DropDownItems, item.SubItems, ItemLook.Menu);
				}
				Update(t, item, look, separator);
			};
			item.ItemChanged += changed;
			t.Disposed += delegate { item.ItemChanged -= changed; };
			return t;
		}

		private static void Update(ToolStripItem t, BaseItem item, ItemLook look, ToolStripSeparator separator)
		{
			t.Name = item.Name;
			t.Text = item.Text;
			t.ToolTipText = item.Tooltip.Length > 0 ? item.Tooltip : null;
			t.Image = item.Image;
			t.Enabled = item.Enabled;
			t.Available = item.Visible;
			if (separator != null)
				separator.Available = item.Visible;
			ButtonItem button = item as ButtonItem;
			if (button == null)
				return;
			if (t is ToolStripButton)
				((ToolStripButton)t).Checked = button.Checked;
			else if (t is ToolStripMenuItem)
				((ToolStripMenuItem)t).Checked = button.Checked;
			if (button.ButtonStyle == eButtonStyle.TextOnlyAlways || item.Image == null)
				t.DisplayStyle = ToolStripItemDisplayStyle.Text;
			else
				t.DisplayStyle = look == ItemLook.Compact ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
			switch (button.ImagePosition)
			{
				case eImagePosition.Top: t.TextImageRelation = TextImageRelation.ImageAboveText; break;
				case eImagePosition.Bottom: t.TextImageRelation = TextImageRelation.TextAboveImage; break;
				case eImagePosition.Right: t.TextImageRelation = TextImageRelation.TextBeforeImage; break;
				default: t.TextImageRelation = TextImageRelation.ImageBeforeText; break;
			}
			if (look == ItemLook.Bar && !button.FixedSize.IsEmpty)
			{
				t.AutoSize = false;
				t.Size = button.FixedSize;
			}
		}
	}

	/// <summary>A ToolStrip that shows a collection of items and rebuilds when it changes.</summary>
	internal class ItemStrip : ToolStrip
	{
		private readonly SubItemsCollection m_Items;
		private readonly ItemLook m_Look;

		public ItemStrip(SubItemsCollection items) : this(items, ItemLook.Bar) { }

		public ItemStrip(SubItemsCollection items, ItemLook look)
		{
			m_Items = items;
			m_Look = look;
			GripStyle = ToolStripGripStyle.Hidden;
			items.Changed += delegate { Rebuild(); };
		}

		public void Rebuild()
		{
			SuspendLayout();
			ItemRenderer.Clear(Items);
			ItemRenderer.Fill(Items, m_Items, m_Look);
			ResumeLayout();
		}
	}
}
