// Stand-in for the WinForms control suite (namespaces DevComponents.*): the super tooltip, a
// small borderless window with a header, a body (image and text) and a footer.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	/// <summary>The content of a tooltip.</summary>
	public class SuperTooltipInfo
	{
		public SuperTooltipInfo() { }
		public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage, eTooltipColor color)
		{
			HeaderText = headerText;
			FooterText = footerText;
			BodyText = bodyText;
			BodyImage = bodyImage;
			FooterImage = footerImage;
			Color = color;
		}
		public string HeaderText { get; set; } = "";
		public string BodyText { get; set; } = "";
		public string FooterText { get; set; } = "";
		public Image BodyImage { get; set; }
		public Image FooterImage { get; set; }
		public eTooltipColor Color { get; set; }
	}

	public delegate void SuperTooltipEventHandler(object sender, SuperTooltipEventArgs e);

	/// <summary>Event data of BeforeTooltipDisplay: where and what is about to be shown.</summary>
	public class SuperTooltipEventArgs : EventArgs
	{
		public SuperTooltipEventArgs(object source, SuperTooltipInfo info, Point location)
		{
			Source = source;
			TooltipInfo = info;
			Location = location;
		}
		public readonly object Source;
		public SuperTooltipInfo TooltipInfo;
		/// <summary>Screen position of the tooltip; may be changed by the handler.</summary>
		public Point Location;
		public bool Cancel;
	}

	/// <summary>Shows rich tooltips for controls and items, on hover or on request.</summary>
	public class SuperTooltip : Component
	{
		private static readonly Color[] s_Colors =
		{
			SystemColors.Info, Color.FromArgb(221, 231, 248), Color.FromArgb(255, 255, 196), Color.FromArgb(220, 245, 220),
			Color.FromArgb(250, 215, 215), Color.FromArgb(245, 220, 245), Color.FromArgb(235, 235, 240),
			Color.FromArgb(225, 225, 225), Color.FromArgb(255, 230, 200)
		};
		private readonly Dictionary<object, SuperTooltipInfo> m_Infos = new Dictionary<object, SuperTooltipInfo>();
		private readonly Timer m_HideTimer = new Timer();
		private Form m_Window;
		private PanelEx m_Header;
		private Label m_Body;
		private Label m_Footer;
		private object m_ShownFor;

		public SuperTooltip()
		{
			m_HideTimer.Tick += delegate { HideTooltip(); };
		}

		public SuperTooltip(IContainer container) : this() { container.Add(this); }

		/// <summary>False: tooltips show only when ShowTooltip is called.</summary>
		public bool Enabled { get; set; } = true;
		public int MaximumWidth { get; set; } = 300;
		public Size MinimumTooltipSize { get; set; } = new Size(150, 20);
		public Font DefaultFont { get; set; }
		/// <summary>Seconds the tooltip stays up; 0 keeps it until hidden.</summary>
		public int TooltipDuration { get; set; } = 20;
		public bool CheckTooltipPosition { get; set; } = true;
		public bool ShowTooltipImmediately { get; set; }
		public bool IsTooltipVisible { get { return m_Window != null && m_Window.Visible; } }
		/// <summary>The window that shows the tooltip, while one has been shown.</summary>
		public Control SuperTooltipControl { get { return IsTooltipVisible ? m_Window : null; } }

		public event SuperTooltipEventHandler BeforeTooltipDisplay;
		public event MarkupLinkClickEventHandler MarkupLinkClick;

		/// <summary>Sets (or with null removes) the tooltip of a control or item.</summary>
		public void SetSuperTooltip(object source, SuperTooltipInfo info)
		{
			bool known = m_Infos.ContainsKey(source);
			if (info == null)
			{
				m_Infos.Remove(source);
				return;
			}
			m_Infos[source] = info;
			if (known)
				return;
			Control control = source as Control;
			BaseItem item = source as BaseItem;
			if (control != null)
			{
				control.MouseHover += delegate { OnHover(source); };
				control.MouseLeave += delegate { if (m_ShownFor == source) HideTooltip(); };
			}
			else if (item != null)
			{
				item.MouseHover += delegate { OnHover(source); };
				item.MouseLeave += delegate { if (m_ShownFor == source) HideTooltip(); };
			}
		}

		private SuperTooltipInfo GetSuperTooltip(object source)
		{
			SuperTooltipInfo info;
			return m_Infos.TryGetValue(source, out info) ? info : null;
		}

		private void OnHover(object source)
		{
			if (Enabled && m_Infos.ContainsKey(source))
				ShowTooltip(source, Cursor.Position + new Size(0, 20));
		}

		public void ShowTooltip(object source)
		{
			ShowTooltip(source, Cursor.Position + new Size(0, 20));
		}

		/// <summary>Shows the tooltip of the source at a screen position.</summary>
		public void ShowTooltip(object source, Point screenLocation)
		{
			SuperTooltipInfo info = GetSuperTooltip(source);
			if (info == null)
				return;
			SuperTooltipEventArgs e = new SuperTooltipEventArgs(source, info, screenLocation);
			BeforeTooltipDisplay?.Invoke(this, e);
			if (e.Cancel)
				return;
			info = e.TooltipInfo;
			EnsureWindow();
			Font font = DefaultFont ?? SystemFonts.StatusFont;
			m_Window.Font = font;
			m_Window.BackColor = s_Colors[Math.Abs((int)info.Color) % s_Colors.Length];
			m_Header.Text = Markup.Plain(info.HeaderText);
			m_Header.Font = new Font(font, FontStyle.Bold);
			m_Header.Tag = Markup.Link(info.HeaderText);
			m_Header.Cursor = m_Header.Tag != null ? Cursors.Hand : Cursors.Default;
			bool header = !string.IsNullOrEmpty(info.HeaderText);
			m_Header.Visible = header;
			m_Body.Text = Markup.Plain(info.BodyText);
			m_Body.Image = info.BodyImage;
			m_Footer.Text = Markup.Plain(info.FooterText);
			m_Footer.Image = info.FooterImage;
			bool footer = !string.IsNullOrEmpty(info.FooterText) || info.FooterImage != null;
			m_Footer.Visible = footer;

			// Size: text wrapped to the maximum width, the body image to the left of the text.
			int imageWidth = info.BodyImage != null ? info.BodyImage.Width + 6 : 0;
			int textWidth = Math.Max(MinimumTooltipSize.Width, MaximumWidth) - imageWidth - 8;
			Size body = TextRenderer.MeasureText(m_Body.Text ?? "", font, new Size(textWidth, 0), TextFormatFlags.WordBreak);
			int width = Math.Max(MinimumTooltipSize.Width, Math.Min(MaximumWidth, body.Width + imageWidth + 12));
			int bodyHeight = Math.Max(body.Height, info.BodyImage != null ? info.BodyImage.Height : 0) + 8;
			m_Body.Padding = new Padding(imageWidth, 0, 0, 0);
			m_Body.Height = bodyHeight;
			m_Header.Height = header ? TextRenderer.MeasureText(m_Header.Text, m_Header.Font).Height + 6 : 0;
			m_Footer.Height = footer ? Math.Max(20, info.FooterImage != null ? info.FooterImage.Height + 4 : 0) : 0;
			Size size = new Size(width, Math.Max(MinimumTooltipSize.Height, m_Header.Height + bodyHeight + m_Footer.Height + 4));
			Point location = e.Location;
			if (CheckTooltipPosition)
			{
				Rectangle screen = Screen.FromPoint(location).WorkingArea;
				location.X = Math.Max(screen.Left, Math.Min(location.X, screen.Right - size.Width));
				location.Y = Math.Max(screen.Top, Math.Min(location.Y, screen.Bottom - size.Height));
			}
			m_Window.Bounds = new Rectangle(location, size);
			m_ShownFor = source;
			if (!m_Window.Visible)
				m_Window.Show();
			m_HideTimer.Stop();
			if (TooltipDuration > 0)
			{
				m_HideTimer.Interval = TooltipDuration * 1000;
				m_HideTimer.Start();
			}
		}

		public void HideTooltip()
		{
			m_HideTimer.Stop();
			m_ShownFor = null;
			if (m_Window != null && m_Window.Visible)
			{
				m_Window.Hide();
			}
		}

		private void EnsureWindow()
		{
			if (m_Window != null)
				return;
			m_Window = new TooltipWindow();
			m_Header = new PanelEx();
			m_Header.Dock = DockStyle.Top;
			m_Header.Style.LineAlignment = StringAlignment.Center;
			m_Header.Style.MarginLeft = 4;
			m_Header.Click += delegate
			{
				string href = m_Header.Tag as string;
				if (href != null)
					MarkupLinkClick?.Invoke(this, new MarkupLinkClickEventArgs("", href));
			};
			m_Body = new Label();
			m_Body.Dock = DockStyle.Top;
			m_Body.ImageAlign = ContentAlignment.MiddleLeft;
			m_Body.TextAlign = ContentAlignment.MiddleLeft;
			m_Body.UseMnemonic = true;
			m_Footer = new Label();
			m_Footer.Dock = DockStyle.Top;
			m_Footer.ImageAlign = ContentAlignment.MiddleLeft;
			m_Footer.TextAlign = ContentAlignment.MiddleRight;
			m_Window.Controls.Add(m_Footer);
			m_Window.Controls.Add(m_Body);
			m_Window.Controls.Add(m_Header);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_HideTimer.Dispose();
				if (m_Window != null)
					m_Window.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>Borderless top-most window that doesn't take the focus.</summary>
		private class TooltipWindow : Form
		{
			public TooltipWindow()
			{
				FormBorderStyle = FormBorderStyle.None;
				ShowInTaskbar = false;
				StartPosition = FormStartPosition.Manual;
				TopMost = true;
				Padding = new Padding(2);
			}

			protected override bool ShowWithoutActivation { get { return true; } }
		}
	}
}
