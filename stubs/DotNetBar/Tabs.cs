// Stand-in for the WinForms control suite (namespaces DevComponents.*): the tab control and the
// navigation pane. Both keep their pages as child panels and show the one that is selected; the
// tabs are ToolStrip buttons, the navigation buttons are push-like check boxes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	/// <summary>A tab of a TabControl; AttachedControl is its page.</summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class TabItem : Component
	{
		private string m_Text = "";
		private bool m_Visible = true;

		public TabItem() { }
		public TabItem(IContainer container) { container.Add(this); }

		public string Name { get; set; } = "";
		public object Tag { get; set; }
		public Image Image { get; set; }
		public string Tooltip { get; set; } = "";
		public eTabItemColor PredefinedColor { get; set; }
		public Control AttachedControl { get; set; }
		internal TabControl Owner;
		public string Text { get { return m_Text; } set { m_Text = value ?? ""; Owner?.RefreshTabs(); } }
		public bool Visible { get { return m_Visible; } set { m_Visible = value; Owner?.RefreshTabs(); } }

		public event EventHandler Click;

		internal void RaiseClick() { Click?.Invoke(this, EventArgs.Empty); }

		public override string ToString() { return Text; }
	}

	/// <summary>The tabs of a TabControl.</summary>
	public class TabsCollection : Collection<TabItem>
	{
		private readonly TabControl m_Owner;

		internal TabsCollection(TabControl owner) { m_Owner = owner; }

		public TabItem this[string name]
		{
			get
			{
				foreach (TabItem tab in this)
					if (tab.Name == name)
						return tab;
				return null;
			}
		}

		public void AddRange(TabItem[] tabs)
		{
			foreach (TabItem tab in tabs)
				Add(tab);
		}

		protected override void InsertItem(int index, TabItem item)
		{
			base.InsertItem(index, item);
			item.Owner = m_Owner;
			m_Owner.RefreshTabs();
		}

		protected override void RemoveItem(int index)
		{
			this[index].Owner = null;
			base.RemoveItem(index);
			m_Owner.RefreshTabs();
		}

		protected override void ClearItems()
		{
			foreach (TabItem tab in this)
				tab.Owner = null;
			base.ClearItems();
			m_Owner.RefreshTabs();
		}

		protected override void SetItem(int index, TabItem item)
		{
			this[index].Owner = null;
			base.SetItem(index, item);
			item.Owner = m_Owner;
			m_Owner.RefreshTabs();
		}
	}

	/// <summary>Tabs in a strip and the page of the selected tab.</summary>
	public class TabControl : Control, ISupportInitialize
	{
		private readonly TabsCollection m_Tabs;
		private readonly ToolStrip m_Strip;
		private TabItem m_Selected;
		private int m_SelectedIndex = -1;
		private Font m_SelectedTabFont;
		private eTabStripAlignment m_Alignment;

		public TabControl()
		{
			// The designer code gives it a transparent background.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			m_Tabs = new TabsCollection(this);
			m_Strip = new ToolStrip();
			m_Strip.GripStyle = ToolStripGripStyle.Hidden;
			m_Strip.Dock = DockStyle.None;
			Controls.Add(m_Strip);
		}

		/// <summary>The designer code brackets its settings with these; nothing waits for them.</summary>
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }

		public TabsCollection Tabs { get { return m_Tabs; } }
		public eTabStripStyle Style { get; set; }
		/// <summary>
		/// This stub only stores this value and always shows the tabs in a single ToolStrip row.
		/// The real control wraps them into several rows for MultiLine.
		/// </summary>
		public eTabLayoutType TabLayoutType { get; set; }
		/// <summary>
		/// This stub only stores this value and never lets tabs be dragged into a new order, as the
		/// real control does while this is true.
		/// </summary>
		public bool CanReorderTabs { get; set; }
		public eTabStripAlignment TabAlignment { get { return m_Alignment; } set { m_Alignment = value; PerformLayout(); } }
		public Font SelectedTabFont { get { return m_SelectedTabFont; } set { m_SelectedTabFont = value; RefreshTabs(); } }

		public TabItem SelectedTab
		{
			get { return m_Selected; }
			set
			{
				if (m_Selected == value)
					return;
				m_Selected = value;
				m_SelectedIndex = value != null ? m_Tabs.IndexOf(value) : -1;
				RefreshTabs();
			}
		}

		public int SelectedTabIndex
		{
			get { return m_Selected != null ? m_Tabs.IndexOf(m_Selected) : m_SelectedIndex; }
			set
			{
				m_SelectedIndex = value;
				SelectedTab = value >= 0 && value < m_Tabs.Count ? m_Tabs[value] : null;
			}
		}

		/// <summary>Shows the tabs again and the page of the selected one.</summary>
		internal void RefreshTabs()
		{
			if (m_Selected != null && (!m_Tabs.Contains(m_Selected) || !m_Selected.Visible))
				m_Selected = null;
			if (m_Selected == null)
			{
				if (m_SelectedIndex >= 0 && m_SelectedIndex < m_Tabs.Count && m_Tabs[m_SelectedIndex].Visible)
					m_Selected = m_Tabs[m_SelectedIndex];
				else
					foreach (TabItem tab in m_Tabs)
						if (tab.Visible) { m_Selected = tab; break; }
			}
			m_Strip.SuspendLayout();
			ItemRenderer.Clear(m_Strip.Items);
			foreach (TabItem tab in m_Tabs)
			{
				TabItem t = tab;
				ToolStripButton b = new ToolStripButton(tab.Text, tab.Image);
				b.Name = tab.Name;
				b.Checked = tab == m_Selected;
				b.Available = tab.Visible;
				b.ToolTipText = tab.Tooltip.Length > 0 ? tab.Tooltip : null;
				if (b.Checked && m_SelectedTabFont != null)
					b.Font = m_SelectedTabFont;
				b.Click += delegate { SelectedTab = t; t.RaiseClick(); };
				m_Strip.Items.Add(b);
			}
			m_Strip.ResumeLayout();
			PerformLayout();
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			PerformLayout();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			Rectangle r = ClientRectangle;
			int h = m_Strip.PreferredSize.Height;
			// Only Bottom differs here: Left and Right lay the tabs out as Top does in this stub,
			// whereas the real control places the tabs along that side.
			if (m_Alignment == eTabStripAlignment.Bottom)
				m_Strip.SetBounds(r.X, r.Bottom - h, r.Width, h);
			else
				m_Strip.SetBounds(r.X, r.Y, r.Width, h);
			Rectangle page = new Rectangle(r.X, m_Alignment == eTabStripAlignment.Bottom ? r.Y : r.Y + h, r.Width, Math.Max(0, r.Height - h));
			Control shown = m_Selected != null ? m_Selected.AttachedControl : null;
			foreach (TabItem tab in m_Tabs)
			{
				Control c = tab.AttachedControl;
				if (c == null || c.Parent != this)
					continue;
				if (c == shown)
					c.Bounds = page;
				c.Visible = c == shown;
			}
		}
	}

	/// <summary>The page of a tab.</summary>
	public class TabControlPanel : PanelEx
	{
		public TabItem TabItem { get; set; }
	}

	/// <summary>
	/// Navigation pane: a title, the page of the checked button, and a stack of buttons at the
	/// bottom. A page belongs to the button that is its ParentItem.
	/// </summary>
	public class NavigationPane : Control
	{
		private const int ButtonHeight = 32;
		private const int CollapsedWidth = 36;
		private readonly SubItemsCollection m_Items;
		private readonly PanelEx m_TitlePanel;
		private readonly Panel m_Bar;
		private bool m_Expanded = true;
		private int m_ExpandedWidth;

		public NavigationPane()
		{
			m_Items = new SubItemsCollection(this);
			m_TitlePanel = new PanelEx();
			m_TitlePanel.Height = 24;
			m_Bar = new Panel();
			Controls.Add(m_TitlePanel);
			Controls.Add(m_Bar);
			m_Items.Changed += delegate { RebuildBar(); };
		}

		public SubItemsCollection Items { get { return m_Items; } }
		public PanelEx TitlePanel { get { return m_TitlePanel; } }
		public bool CanCollapse { get; set; }
		public bool ConfigureAddRemoveVisible { get; set; }
		public bool ConfigureItemVisible { get; set; }
		public bool ConfigureNavOptionsVisible { get; set; }
		public bool ConfigureShowHideVisible { get; set; }
		public Size ImageSizeSummaryLine { get; set; }
		public int ItemPaddingBottom { get; set; }
		public int ItemPaddingTop { get; set; }
		public int NavigationBarHeight { get; set; }
		public eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.Office2007;

		/// <summary>The checked button, whose page is shown.</summary>
		public ButtonItem CheckedButton
		{
			get
			{
				foreach (BaseItem item in m_Items)
					if (item is ButtonItem && ((ButtonItem)item).Checked)
						return (ButtonItem)item;
				return null;
			}
		}

		/// <summary>False shrinks the pane to a strip of button images.</summary>
		public bool Expanded
		{
			get { return m_Expanded; }
			set
			{
				if (m_Expanded == value)
					return;
				m_Expanded = value;
				if (!value)
				{
					m_ExpandedWidth = Width;
					Width = CollapsedWidth;
				}
				else if (m_ExpandedWidth > 0)
					Width = m_ExpandedWidth;
				RebuildBar();
			}
		}

		private void RebuildBar()
		{
			foreach (Control c in m_Bar.Controls)
				c.Dispose();
			m_Bar.Controls.Clear();
			List<Control> buttons = new List<Control>();
			foreach (BaseItem item in m_Items)
			{
				BaseItem it = item;
				CheckBox b = new CheckBox();
				b.Appearance = Appearance.Button;
				b.AutoCheck = false;
				b.Dock = DockStyle.Top;
				b.Height = ButtonHeight;
				b.TextImageRelation = TextImageRelation.ImageBeforeText;
				b.ImageAlign = ContentAlignment.MiddleLeft;
				b.TextAlign = ContentAlignment.MiddleLeft;
				b.Click += delegate { it.RaiseClick(); };
				EventHandler update = delegate
				{
					b.Text = m_Expanded ? it.Text : "";
					b.Image = it.Image;
					b.Enabled = it.Enabled;
					b.Visible = it.Visible;
					b.Checked = it is ButtonItem && ((ButtonItem)it).Checked;
				};
				update(null, EventArgs.Empty);
				it.ItemChanged += update;
				b.Disposed += delegate { it.ItemChanged -= update; };
				ButtonItem button = it as ButtonItem;
				if (button != null)
				{
					EventHandler clicked = delegate { button.Checked = true; };
					EventHandler checkedChanged = delegate { if (button.Checked) PerformLayout(); };
					button.Click += clicked;
					button.CheckedChanged += checkedChanged;
					b.Disposed += delegate { button.Click -= clicked; button.CheckedChanged -= checkedChanged; };
				}
				buttons.Add(b);
			}
			// Docked to the top in reverse, so the first item ends up at the top.
			for (int i = buttons.Count - 1; i >= 0; i--)
				m_Bar.Controls.Add(buttons[i]);
			PerformLayout();
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			PerformLayout();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			Rectangle r = ClientRectangle;
			int visible = 0;
			foreach (BaseItem item in m_Items)
				if (item.Visible)
					visible++;
			int barHeight = Math.Min(visible * ButtonHeight, Math.Max(0, r.Height - m_TitlePanel.Height));
			m_Bar.SetBounds(r.X, r.Bottom - barHeight, r.Width, barHeight);
			m_TitlePanel.Visible = m_Expanded;
			int top = r.Y;
			if (m_Expanded)
			{
				m_TitlePanel.SetBounds(r.X, r.Y, r.Width, m_TitlePanel.Height);
				top += m_TitlePanel.Height;
			}
			ButtonItem checkedButton = CheckedButton;
			if (checkedButton != null)
				m_TitlePanel.Text = checkedButton.Text;
			foreach (Control c in Controls)
			{
				NavigationPanePanel page = c as NavigationPanePanel;
				if (page == null)
					continue;
				bool shown = m_Expanded && checkedButton != null && page.ParentItem == checkedButton;
				if (shown)
					page.SetBounds(r.X, top, r.Width, Math.Max(0, r.Bottom - barHeight - top));
				page.Visible = shown;
			}
		}
	}

	/// <summary>A page of the navigation pane, shown while its ParentItem is checked.</summary>
	public class NavigationPanePanel : PanelEx
	{
		public BaseItem ParentItem { get; set; }
	}
}
