// Stand-in for the WinForms control suite (namespaces DevComponents.*): the ribbon. The ribbon
// shows a quick access toolbar, a row of tabs and the panel of the selected tab; each panel holds
// ribbon bars whose items are ToolStrip buttons (sub-items open as menus).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Rendering;

namespace DevComponents.DotNetBar
{
	/// <summary>Ribbon: quick access toolbar, tabs, and the panel of the selected tab.</summary>
	public class RibbonControl : Control
	{
		private readonly SubItemsCollection m_Items;
		private readonly SubItemsCollection m_QuickToolbarItems;
		private readonly ItemStrip m_TabStrip;
		private readonly ItemStrip m_QatStrip;
		private RibbonTabItem m_SelectedTab;
		private eOffice2007ColorScheme m_ColorTable;
		private bool m_QatBelowRibbon;

		public RibbonControl()
		{
			m_Items = new SubItemsCollection(this);
			m_QuickToolbarItems = new SubItemsCollection(this, false);
			m_TabStrip = new ItemStrip(m_Items);
			m_QatStrip = new ItemStrip(m_QuickToolbarItems, ItemLook.Compact);
			m_Items.Changed += delegate
			{
				if (m_SelectedTab == null || !m_Items.Contains(m_SelectedTab))
				{
					foreach (BaseItem item in m_Items)
						if (item is RibbonTabItem && ((RibbonTabItem)item).Checked)
							SelectedRibbonTabItem = (RibbonTabItem)item;
				}
				PerformLayout();
			};
			m_QuickToolbarItems.Changed += delegate
			{
				foreach (BaseItem item in m_QuickToolbarItems)
					if (item is QatCustomizeItem)
						((QatCustomizeItem)item).Ribbon = this;
				PerformLayout();
			};
			Controls.Add(m_QatStrip);
			Controls.Add(m_TabStrip);
			Dock = DockStyle.Top;
			Size = new Size(200, 150);
			ApplyColorTable();
		}

		public SubItemsCollection Items { get { return m_Items; } }
		/// <summary>The items of the quick access toolbar (the same objects as in the ribbon bars).</summary>
		public SubItemsCollection QuickToolbarItems { get { return m_QuickToolbarItems; } }
		public RibbonLocalization SystemText { get; } = new RibbonLocalization();

		/// <summary>Colour scheme of the ribbon; the strips take a matching background.</summary>
		public eOffice2007ColorScheme Office2007ColorTable
		{
			get { return m_ColorTable; }
			set { m_ColorTable = value; ApplyColorTable(); }
		}

		public RibbonTabItem SelectedRibbonTabItem
		{
			get { return m_SelectedTab; }
			set
			{
				if (m_SelectedTab == value)
					return;
				m_SelectedTab = value;
				foreach (BaseItem item in m_Items)
				{
					RibbonTabItem tab = item as RibbonTabItem;
					if (tab != null)
						tab.SetChecked(tab == value);
				}
				PerformLayout();
				SelectedRibbonTabChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The quick access toolbar as text: "1" when it sits below the ribbon, else "0", then the
		/// names of its items, separated by commas.
		/// </summary>
		public string QatLayout
		{
			get
			{
				string layout = m_QatBelowRibbon ? "1" : "0";
				foreach (BaseItem item in m_QuickToolbarItems)
					if (!(item is QatCustomizeItem))
						layout += "," + item.Name;
				return layout;
			}
			set
			{
				string[] parts = (value ?? "").Split(',');
				m_QatBelowRibbon = parts[0].Trim() == "1";
				List<BaseItem> items = new List<BaseItem>();
				for (int i = 1; i < parts.Length; i++)
				{
					BaseItem item = FindItem(parts[i].Trim());
					if (item != null && !items.Contains(item))
						items.Add(item);
				}
				for (int i = m_QuickToolbarItems.Count - 1; i >= 0; i--)
					if (!(m_QuickToolbarItems[i] is QatCustomizeItem))
						m_QuickToolbarItems.RemoveAt(i);
				for (int i = 0; i < items.Count; i++)
					m_QuickToolbarItems.Insert(i, items[i]);
			}
		}

		public event EventHandler SelectedRibbonTabChanged;
		/// <summary>
		/// This stub has no customize dialog. It raises this event after each toggle in the
		/// customize menu instead, while the real ribbon raises it once the dialog's changes are
		/// applied.
		/// </summary>
		public event EventHandler AfterQatDialogChangesApplied;
		public event DotNetBarManager.LocalizeStringEventHandler LocalizeString;

		/// <summary>Finds an item of the ribbon (tabs, bars and their sub-items) by name.</summary>
		private BaseItem FindItem(string name)
		{
			foreach (BaseItem item in AllItems())
				if (item.Name == name)
					return item;
			return null;
		}

		private IEnumerable<BaseItem> AllItems()
		{
			List<BaseItem> all = new List<BaseItem>();
			AddAll(all, m_Items);
			foreach (Control c in Controls)
				if (c is RibbonPanel)
					foreach (Control b in c.Controls)
						if (b is RibbonBar)
							AddAll(all, ((RibbonBar)b).Items);
			return all;
		}

		private static void AddAll(List<BaseItem> all, SubItemsCollection items)
		{
			foreach (BaseItem item in items)
			{
				all.Add(item);
				AddAll(all, item.SubItems);
			}
		}

		private string Localize(string key, string text)
		{
			LocalizeEventArgs e = new LocalizeEventArgs(key, text);
			LocalizeString?.Invoke(this, e);
			return e.Handled ? e.LocalizedValue : text;
		}

		/// <summary>Builds the menu of the quick access toolbar's customize item.</summary>
		internal void FillQatMenu(QatCustomizeItem customize)
		{
			customize.SubItems.Clear();
			customize.SubItems.Add(new LabelItem("qatLabel", Localize("QatCustomizeMenuLabel", SystemText.QatCustomizeMenuLabel)));
			ItemContainer list = new ItemContainer();
			List<BaseItem> candidates = new List<BaseItem>();
			foreach (BaseItem item in m_QuickToolbarItems)
				if (!(item is QatCustomizeItem))
					candidates.Add(item);
			if (m_SelectedTab != null && m_SelectedTab.Panel != null)
				foreach (Control c in m_SelectedTab.Panel.Controls)
					if (c is RibbonBar)
						foreach (BaseItem item in ((RibbonBar)c).Items)
							if (item is ButtonItem && item.CanCustomize && item.Text.Length > 0 && !candidates.Contains(item))
								candidates.Add(item);
			foreach (BaseItem item in candidates)
			{
				BaseItem target = item;
				ButtonItem toggle = new ButtonItem("qat" + item.Name, item.Text);
				toggle.Checked = m_QuickToolbarItems.Contains(item);
				toggle.Click += delegate
				{
					if (m_QuickToolbarItems.Contains(target))
						m_QuickToolbarItems.Remove(target);
					else
						m_QuickToolbarItems.Insert(Math.Max(0, m_QuickToolbarItems.IndexOf(customize)), target);
					AfterQatDialogChangesApplied?.Invoke(this, EventArgs.Empty);
				};
				list.SubItems.Add(toggle);
			}
			customize.SubItems.Add(list);
			customize.SubItems.Add(new SeparatorItem());
			ButtonItem placement = new ButtonItem("qatPlacement", m_QatBelowRibbon
				? Localize("QatPlaceAboveRibbonText", SystemText.QatPlaceAboveRibbonText)
				: Localize("QatPlaceBelowRibbonText", SystemText.QatPlaceBelowRibbonText));
			placement.Click += delegate { m_QatBelowRibbon = !m_QatBelowRibbon; PerformLayout(); };
			customize.SubItems.Add(placement);
		}

		private void ApplyColorTable()
		{
			Color back;
			switch (m_ColorTable)
			{
				case eOffice2007ColorScheme.Black: back = Color.FromArgb(200, 200, 200); break;
				case eOffice2007ColorScheme.Silver: back = Color.FromArgb(221, 225, 232); break;
				default: back = Color.FromArgb(191, 219, 255); break;
			}
			BackColor = back;
			m_TabStrip.BackColor = back;
			m_QatStrip.BackColor = back;
			foreach (Control c in Controls)
				if (c is RibbonPanel)
					c.BackColor = back;
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is RibbonPanel)
				e.Control.BackColor = BackColor;
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			// Strips first (the toolbar above or below the tabs), the selected tab's panel in the rest.
			Rectangle r = ClientRectangle;
			bool qat = m_QatStrip.Items.Count > 0;
			m_QatStrip.Visible = qat;
			int tabHeight = m_TabStrip.PreferredSize.Height;
			int qatHeight = qat ? Math.Max(m_QatStrip.PreferredSize.Height, tabHeight) : 0;
			if (!m_QatBelowRibbon)
			{
				m_QatStrip.SetBounds(r.X, r.Y, r.Width, qatHeight);
				r.Y += qatHeight;
				r.Height -= qatHeight;
			}
			m_TabStrip.SetBounds(r.X, r.Y, r.Width, tabHeight);
			r.Y += tabHeight;
			r.Height -= tabHeight;
			if (m_QatBelowRibbon)
			{
				m_QatStrip.SetBounds(r.X, r.Bottom - qatHeight, r.Width, qatHeight);
				r.Height -= qatHeight;
			}
			RibbonPanel shown = m_SelectedTab != null ? m_SelectedTab.Panel : null;
			foreach (Control c in Controls)
			{
				if (!(c is RibbonPanel))
					continue;
				if (c == shown)
					c.SetBounds(r.X, r.Y, r.Width, Math.Max(0, r.Height));
				c.Visible = c == shown;
			}
		}
	}

	/// <summary>The panel of a ribbon tab; holds ribbon bars.</summary>
	public class RibbonPanel : Panel
	{
	}

	/// <summary>A tab of the ribbon; selecting it shows its panel.</summary>
	public class RibbonTabItem : ButtonItem
	{
		private bool m_Setting;

		public RibbonPanel Panel { get; set; }

		internal void SetChecked(bool value)
		{
			m_Setting = true;
			Checked = value;
			m_Setting = false;
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			RibbonControl ribbon = ContainerControl as RibbonControl;
			if (!m_Setting && ribbon != null)
			{
				if (Checked)
					ribbon.SelectedRibbonTabItem = this;
				else if (ribbon.SelectedRibbonTabItem == this)
					SetChecked(true);
			}
			base.OnCheckedChanged(e);
		}

		protected override void OnClick()
		{
			Checked = true;
			base.OnClick();
		}
	}

	/// <summary>A group of items on a ribbon panel with its title below.</summary>
	public class RibbonBar : Control
	{
		private readonly SubItemsCollection m_Items;
		private readonly ItemStrip m_Strip;
		private readonly Label m_Title;
		private bool m_TitleVisible = true;

		public RibbonBar()
		{
			m_Items = new SubItemsCollection(this);
			m_Strip = new ItemStrip(m_Items);
			m_Strip.Dock = DockStyle.Fill;
			m_Strip.BackColor = Color.Transparent;
			m_Title = new Label();
			m_Title.Dock = DockStyle.Bottom;
			m_Title.TextAlign = ContentAlignment.MiddleCenter;
			m_Title.Height = 16;
			Controls.Add(m_Strip);
			Controls.Add(m_Title);
			Dock = DockStyle.Left;
			m_Items.Changed += delegate { FitWidth(); };
		}

		public SubItemsCollection Items { get { return m_Items; } }
		/// <summary>
		/// This stub only stores this value. It never folds the bar into a single button with its
		/// items on a popup when space runs short, as the real ribbon bar does while this is true.
		/// </summary>
		public bool AutoOverflowEnabled { get; set; } = true;
		public bool AutoSizeItems { get; set; } = true;
		public string LicenseKey { get; set; } = "";
		public eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.Office2007;
		public eVerticalItemsAlignment VerticalItemAlignment { get; set; }
		public eHorizontalItemsAlignment HorizontalItemAlignment { get; set; }
		public bool TitleVisible { get { return m_TitleVisible; } set { m_TitleVisible = value; m_Title.Visible = value; FitWidth(); } }

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			m_Title.Text = Text;
			FitWidth();
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			FitWidth();
		}

		/// <summary>Makes the bar as wide as its items or its title need.</summary>
		private void FitWidth()
		{
			int width = m_Strip.GetPreferredSize(Size.Empty).Width;
			if (TitleVisible)
				width = Math.Max(width, TextRenderer.MeasureText(Text, m_Title.Font).Width + 8);
			Width = width + Padding.Horizontal + 4;
		}
	}

	/// <summary>The customize button at the end of the quick access toolbar.</summary>
	public class QatCustomizeItem : BaseItem
	{
		internal RibbonControl Ribbon;

		protected internal override void OnPopupOpen()
		{
			if (Ribbon != null)
				Ribbon.FillQatMenu(this);
			base.OnPopupOpen();
		}
	}

	/// <summary>Texts the ribbon shows for its own commands.</summary>
	public class RibbonLocalization
	{
		public string MaximizeRibbonText { get; set; } = "Maximize the Ribbon";
		public string MinimizeRibbonText { get; set; } = "Minimize the Ribbon";
		public string QatAddItemText { get; set; } = "Add to Quick Access Toolbar";
		public string QatCustomizeMenuLabel { get; set; } = "Customize Quick Access Toolbar";
		public string QatCustomizeText { get; set; } = "Customize Quick Access Toolbar...";
		public string QatDialogAddButton { get; set; } = "Add >>";
		public string QatDialogCancelButton { get; set; } = "Cancel";
		public string QatDialogCaption { get; set; } = "Customize Quick Access Toolbar";
		public string QatDialogCategoriesLabel { get; set; } = "Choose commands from:";
		public string QatDialogOkButton { get; set; } = "OK";
		public string QatDialogPlacementCheckbox { get; set; } = "Place Quick Access Toolbar below the Ribbon";
		public string QatDialogRemoveButton { get; set; } = "Remove";
		public string QatPlaceAboveRibbonText { get; set; } = "Place Quick Access Toolbar above the Ribbon";
		public string QatPlaceBelowRibbonText { get; set; } = "Place Quick Access Toolbar below the Ribbon";
		public string QatRemoveItemText { get; set; } = "Remove from Quick Access Toolbar";
	}

	/// <summary>Holds the delegate type for system text localization.</summary>
	public class DotNetBarManager : Component
	{
		public delegate void LocalizeStringEventHandler(object sender, LocalizeEventArgs e);
	}

	/// <summary>Event data of LocalizeString: the key and the text to show instead.</summary>
	public class LocalizeEventArgs : EventArgs
	{
		public LocalizeEventArgs() { }
		public LocalizeEventArgs(string key, string value) { Key = key; LocalizedValue = value; }
		public string Key;
		public string LocalizedValue;
		public bool Handled;
		public bool Cancel;
	}

	/// <summary>The window of a ribbon application.</summary>
	public class Office2007RibbonForm : Office2007Form
	{
	}
}
