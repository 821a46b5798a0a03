// Stand-in for the WinForms control suite (namespaces DevComponents.*): forms, labels, buttons,
// panels and the splitter, each on the matching Windows Forms control.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	/// <summary>A dialog or tool window.</summary>
	public class Office2007Form : Form
	{
		/// <summary>The suite draws its own frame; here the window is simply repainted.</summary>
		public void InvalidateNonClient(bool invalidateChildren)
		{
			// Control.Invalidate marks only the client area for repainting, so the title bar and
			// border stay as the system draws them.
			Invalidate(invalidateChildren);
		}

		/// <summary>
		/// A dialog that its caller never disposed is finalized without releasing it from its
		/// owner: Mono's Form does that even from the finalizer thread, where laying the owner out
		/// fails and ends the program.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				base.Dispose(disposing);
		}

		/// <summary>
		/// The message boxes the dialog owned are let go of while it still stands: Mono keeps a
		/// closed message box among its owner's forms, and releasing it later, from the finalizer
		/// thread, lays out the closed dialog there and ends the program.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			foreach (Form owned in OwnedForms)
			{
				if (!owned.Visible)
					owned.Owner = null;
			}
			base.OnFormClosed(e);
		}
	}

	/// <summary>Text with light markup: tags are dropped, an &lt;a href&gt; link can be clicked.</summary>
	internal static class Markup
	{
		private static readonly Regex s_Tag = new Regex("<[^>]*>");
		private static readonly Regex s_Break = new Regex("<br\\s*/?>", RegexOptions.IgnoreCase);
		private static readonly Regex s_Link = new Regex("<a\\s+href\\s*=\\s*\"([^\"]*)\"", RegexOptions.IgnoreCase);

		public static bool Has(string text)
		{
			return text != null && text.IndexOf('<') >= 0 && s_Tag.IsMatch(text);
		}

		public static string Plain(string text)
		{
			if (!Has(text))
				return text;
			return WebUtility.HtmlDecode(s_Tag.Replace(s_Break.Replace(text, "\n"), ""));
		}

		/// <summary>The target of the first link, or null.</summary>
		public static string Link(string text)
		{
			Match m = text != null ? s_Link.Match(text) : Match.Empty;
			return m.Success ? m.Groups[1].Value : null;
		}
	}

	public delegate void MarkupLinkClickEventHandler(object sender, MarkupLinkClickEventArgs e);

	/// <summary>Event data of a click on a markup link.</summary>
	public class MarkupLinkClickEventArgs : EventArgs
	{
		public MarkupLinkClickEventArgs(string name, string href) { Name = name; HRef = href; }
		public readonly string Name;
		public readonly string HRef;
	}

	/// <summary>A label; its text may hold markup with a link.</summary>
	public class LabelX : Label
	{
		private StringAlignment m_TextAlignment = StringAlignment.Near;
		private StringAlignment m_TextLineAlignment = StringAlignment.Center;

		public LabelX()
		{
			UpdateAlign();
		}

		public bool WordWrap { get; set; }
		public eBorderType BorderType { get; set; }
		public eBorderSide BorderSide { get; set; } = eBorderSide.All;
		public int PaddingLeft { get; set; }
		public int PaddingRight { get; set; }
		public int PaddingTop { get; set; }
		public int PaddingBottom { get; set; }
		public ElementStyle BackgroundStyle { get; } = new ElementStyle();
		public StringAlignment TextAlignment { get { return m_TextAlignment; } set { m_TextAlignment = value; UpdateAlign(); } }
		public StringAlignment TextLineAlignment { get { return m_TextLineAlignment; } set { m_TextLineAlignment = value; UpdateAlign(); } }

		public event MarkupLinkClickEventHandler MarkupLinkClick;

		private void UpdateAlign()
		{
			int h = (int)m_TextAlignment;
			switch (m_TextLineAlignment)
			{
				case StringAlignment.Near: TextAlign = (ContentAlignment)(1 << h); break;
				case StringAlignment.Center: TextAlign = (ContentAlignment)(16 << h); break;
				default: TextAlign = (ContentAlignment)(256 << h); break;
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Cursor = Markup.Link(Text) != null ? Cursors.Hand : Cursors.Default;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!Markup.Has(Text))
			{
				base.OnPaint(e);
				return;
			}
			// Tags such as bold, italic or font are stripped here and the whole text is drawn in
			// one style; a link makes all of it underlined and blue. The suite's label renders
			// each tag in place.
			TextFormatFlags flags = TextFormatFlags.WordBreak;
			if (m_TextAlignment == StringAlignment.Center) flags |= TextFormatFlags.HorizontalCenter;
			if (m_TextAlignment == StringAlignment.Far) flags |= TextFormatFlags.Right;
			if (m_TextLineAlignment == StringAlignment.Center) flags |= TextFormatFlags.VerticalCenter;
			if (m_TextLineAlignment == StringAlignment.Far) flags |= TextFormatFlags.Bottom;
			if (!UseMnemonic) flags |= TextFormatFlags.NoPrefix;
			bool link = Markup.Link(Text) != null;
			using (Font font = link ? new Font(Font, FontStyle.Underline) : null)
				TextRenderer.DrawText(e.Graphics, Markup.Plain(Text), link ? font : Font, ClientRectangle,
					link ? Color.Blue : ForeColor, flags);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			string href = Markup.Link(Text);
			// The link's name is always passed as an empty string here, whereas the suite fills
			// Name from the link's name attribute.
			if (href != null && e.Button == MouseButtons.Left)
				MarkupLinkClick?.Invoke(this, new MarkupLinkClickEventArgs("", href));
		}
	}

	/// <summary>A push button; it keeps a checked state and can open a menu of sub-items.</summary>
	public class ButtonX : Button
	{
		private static readonly ToolTip s_ToolTip = new ToolTip();
		private readonly SubItemsCollection m_SubItems;
		private string m_Tooltip = "";
		private bool m_Checked;
		private ContextMenuStrip m_Menu;

		public ButtonX()
		{
			m_SubItems = new SubItemsCollection(this);
		}

		/// <summary>
		/// ColorTable, Style and ImagePosition are only stored and nothing here paints by them,
		/// while the suite's button takes its colours, look and image placement from them.
		/// </summary>
		public eButtonColor ColorTable { get; set; }
		public eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.Office2007;
		public eImagePosition ImagePosition { get; set; }
		public bool AutoExpandOnClick { get; set; }
		public SubItemsCollection SubItems { get { return m_SubItems; } }
		public string Tooltip
		{
			get { return m_Tooltip; }
			set { m_Tooltip = value ?? ""; s_ToolTip.SetToolTip(this, m_Tooltip.Length > 0 ? m_Tooltip : null); }
		}
		public bool Checked
		{
			get { return m_Checked; }
			set
			{
				m_Checked = value;
				FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard;
				if (value)
					FlatAppearance.BorderSize = 2;
			}
		}

		/// <summary>True while the menu of sub-items is open; setting it opens or closes the menu.</summary>
		public bool Expanded
		{
			get { return m_Menu != null && m_Menu.Visible; }
			set
			{
				if (!value)
				{
					if (m_Menu != null)
						m_Menu.Close();
					return;
				}
				if (m_SubItems.Count == 0)
					return;
				if (m_Menu == null)
					m_Menu = new ContextMenuStrip();
				ItemRenderer.Clear(m_Menu.Items);
				ItemRenderer.Fill(m_Menu.Items, m_SubItems, ItemLook.Menu);
				m_Menu.Show(this, new Point(0, Height));
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (AutoExpandOnClick || m_SubItems.Count > 0)
				Expanded = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				s_ToolTip.SetToolTip(this, null);
				if (m_Menu != null)
					m_Menu.Dispose();
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>A panel that shows its text and takes its background from its style.</summary>
	public class PanelEx : Panel
	{
		public ItemStyle Style { get; } = new ItemStyle();
		public Color CanvasColor { get; set; }
		public eDotNetBarStyle ColorSchemeStyle { get; set; } = eDotNetBarStyle.Office2007;
		public ColorScheme ColorScheme { get; set; } = new ColorScheme();

		[Browsable(true)]
		public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (Style.BackColor1.Color.IsEmpty)
			{
				base.OnPaintBackground(e);
				return;
			}
			// Only a solid fill in the first back colour is drawn; the suite's panel can also
			// blend into a second colour as a gradient.
			using (Brush b = new SolidBrush(Style.BackColor1.Color))
				e.Graphics.FillRectangle(b, ClientRectangle);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (string.IsNullOrEmpty(Text))
				return;
			TextFormatFlags flags = TextFormatFlags.SingleLine;
			if (Style.Alignment == StringAlignment.Center) flags |= TextFormatFlags.HorizontalCenter;
			if (Style.Alignment == StringAlignment.Far) flags |= TextFormatFlags.Right;
			if (Style.LineAlignment == StringAlignment.Center) flags |= TextFormatFlags.VerticalCenter;
			if (Style.LineAlignment == StringAlignment.Far) flags |= TextFormatFlags.Bottom;
			Rectangle r = ClientRectangle;
			r.X += Style.MarginLeft;
			r.Width -= Style.MarginLeft;
			Color fore = Style.ForeColor.Color.IsEmpty ? ForeColor : Style.ForeColor.Color;
			TextRenderer.DrawText(e.Graphics, Markup.Plain(Text), Font, r, fore, flags);
		}

		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			Invalidate();
		}
	}

	public delegate void ExpandChangeEventHandler(object sender, ExpandedChangeEventArgs e);

	/// <summary>Event data of an expand/collapse change.</summary>
	public class ExpandedChangeEventArgs : EventArgs
	{
		public ExpandedChangeEventArgs(bool newExpandedValue)
		{
			NewExpandedValue = newExpandedValue;
		}
		public readonly bool NewExpandedValue;
		public bool Cancel;
	}

	/// <summary>A splitter that can also collapse and expand the control beside it.</summary>
	public class ExpandableSplitter : Splitter
	{
		private bool m_Expanded = true;
		private bool m_Moved;

		public bool Expandable { get; set; } = true;
		public bool ExpandActionClick { get; set; } = true;
		public bool ExpandActionDoubleClick { get; set; }
		/// <summary>
		/// The style and all colour settings below are only stored; the splitter paints as a plain
		/// Windows Forms splitter, with no grip or expand arrow drawn.
		/// </summary>
		public eSplitterStyle Style { get; set; }
		public Color BackColor2 { get; set; }
		public eColorSchemePart BackColor2SchemePart { get; set; }
		public eColorSchemePart BackColorSchemePart { get; set; }
		public Color ExpandFillColor { get; set; }
		public eColorSchemePart ExpandFillColorSchemePart { get; set; }
		public Color ExpandLineColor { get; set; }
		public eColorSchemePart ExpandLineColorSchemePart { get; set; }
		public Color GripDarkColor { get; set; }
		public eColorSchemePart GripDarkColorSchemePart { get; set; }
		public Color GripLightColor { get; set; }
		public eColorSchemePart GripLightColorSchemePart { get; set; }
		public Color HotBackColor { get; set; }
		public Color HotBackColor2 { get; set; }
		public eColorSchemePart HotBackColor2SchemePart { get; set; }
		public eColorSchemePart HotBackColorSchemePart { get; set; }
		public Color HotExpandFillColor { get; set; }
		public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
		public Color HotExpandLineColor { get; set; }
		public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
		public Color HotGripDarkColor { get; set; }
		public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
		public Color HotGripLightColor { get; set; }
		public eColorSchemePart HotGripLightColorSchemePart { get; set; }

		/// <summary>Whether the control beside the splitter is shown; setting it raises ExpandedChanging first.</summary>
		public bool Expanded
		{
			get { return m_Expanded; }
			set { SetExpanded(value); }
		}

		public event ExpandChangeEventHandler ExpandedChanging;

		private void SetExpanded(bool value)
		{
			if (value == m_Expanded)
				return;
			ExpandedChangeEventArgs e = new ExpandedChangeEventArgs(value);
			ExpandedChanging?.Invoke(this, e);
			if (e.Cancel)
				return;
			// Only the flag changes: no control is hidden or shown and no event follows the
			// change, whereas the suite's splitter collapses or restores its expandable control
			// and then raises ExpandedChanged.
			m_Expanded = value;
		}

		protected override void OnSplitterMoved(SplitterEventArgs sevent)
		{
			m_Moved = true;
			base.OnSplitterMoved(sevent);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			m_Moved = false;
			base.OnMouseDown(e);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (Expandable && ExpandActionClick && !m_Moved)
				SetExpanded(!m_Expanded);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (Expandable && ExpandActionDoubleClick)
				SetExpanded(!m_Expanded);
		}
	}

	/// <summary>A panel that shows its items as buttons, wrapping them into lines.</summary>
	public class ItemPanel : Panel
	{
		private readonly SubItemsCollection m_Items;
		private readonly ItemStrip m_Strip;
		private bool m_MultiLine;

		public ItemPanel()
		{
			m_Items = new SubItemsCollection(this);
			m_Strip = new ItemStrip(m_Items);
			m_Strip.Dock = DockStyle.None;
			m_Strip.AutoSize = false;
			m_Strip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			m_Strip.BackColor = Color.Transparent;
			AutoScroll = true;
			Controls.Add(m_Strip);
			m_Items.Changed += delegate { RecalcLayout(); };
		}

		public SubItemsCollection Items { get { return m_Items; } }
		public ElementStyle BackgroundStyle { get; } = new ElementStyle();
		public string LicenseKey { get; set; } = "";
		public int ItemSpacing { get; set; }
		public bool MultiLine
		{
			get { return m_MultiLine; }
			set
			{
				m_MultiLine = value;
				m_Strip.LayoutStyle = value ? ToolStripLayoutStyle.Flow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
				RecalcLayout();
			}
		}

		/// <summary>Lays the items out again (after items were added or removed).</summary>
		public void RecalcLayout()
		{
			if (!Controls.Contains(m_Strip))
				Controls.Add(m_Strip);
			int width = Math.Max(1, ClientSize.Width - (VerticalScroll.Visible ? 0 : SystemInformation.VerticalScrollBarWidth));
			int height = m_MultiLine ? m_Strip.GetPreferredSize(new Size(width, 0)).Height : ClientSize.Height;
			m_Strip.SetBounds(0, AutoScrollPosition.Y, width, Math.Max(height, 1));
		}

		public override void Refresh()
		{
			RecalcLayout();
			base.Refresh();
		}

		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			RecalcLayout();
		}
	}

	/// <summary>Message box; shows a Windows Forms message box and returns the answer.</summary>
	public static class MessageBoxEx
	{
		public static DialogResult Show(string text)
		{
			return MessageBox.Show(text);
		}
		public static DialogResult Show(string text, string caption)
		{
			return MessageBox.Show(text, caption);
		}
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
		{
			return MessageBox.Show(text, caption, buttons);
		}
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(text, caption, buttons, icon);
		}
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return MessageBox.Show(text, caption, buttons, icon, defaultButton);
		}
		public static DialogResult Show(IWin32Window owner, string text)
		{
			return MessageBox.Show(owner, text);
		}
		public static DialogResult Show(IWin32Window owner, string text, string caption)
		{
			return MessageBox.Show(owner, text, caption);
		}
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
		{
			return MessageBox.Show(owner, text, caption, buttons);
		}
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(owner, text, caption, buttons, icon);
		}
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
		}
	}
}
