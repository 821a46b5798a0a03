// Stand-in for the WinForms control suite (namespaces DevComponents.*): the input controls of
// DevComponents.DotNetBar.Controls and the combo item of DevComponents.Editors, each on the
// matching Windows Forms control.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.Editors;

namespace DevComponents.DotNetBar.Controls
{
	/// <summary>A text box.</summary>
	public class TextBoxX : TextBox
	{
		public ElementStyle Border { get; } = new ElementStyle();
	}

	/// <summary>A check box; as a radio button it unchecks the radio check boxes beside it.</summary>
	public class CheckBoxX : CheckBox
	{
		private eCheckBoxStyle m_CheckBoxStyle;

		public object CheckValueChecked { get; set; } = "Y";
		public object CheckValueUnchecked { get; set; } = "N";
		public ElementStyle BackgroundStyle { get; } = new ElementStyle();
		public eCheckBoxStyle CheckBoxStyle
		{
			get { return m_CheckBoxStyle; }
			set { m_CheckBoxStyle = value; AutoCheck = value == eCheckBoxStyle.CheckBox; }
		}

		/// <summary>The value matching the check state.</summary>
		public object CheckValue
		{
			get
			{
				switch (CheckState)
				{
					case CheckState.Checked: return CheckValueChecked;
					case CheckState.Unchecked: return CheckValueUnchecked;
					default: return null;
				}
			}
			set
			{
				if (Equals(value, CheckValueChecked)) CheckState = CheckState.Checked;
				else if (Equals(value, CheckValueUnchecked)) CheckState = CheckState.Unchecked;
				else CheckState = CheckState.Indeterminate;
			}
		}

		/// <summary>Raised before a click changes the state; the change can be cancelled.</summary>
		public event CheckBoxXChangeEventHandler CheckedChanging;

		protected override void OnClick(EventArgs e)
		{
			bool radio = m_CheckBoxStyle == eCheckBoxStyle.RadioButton;
			CheckState next = radio || CheckState != CheckState.Checked ? CheckState.Checked : CheckState.Unchecked;
			if (next != CheckState)
			{
				CheckBoxXChangeEventArgs args = new CheckBoxXChangeEventArgs(next);
				CheckedChanging?.Invoke(this, args);
				if (args.Cancel)
				{
					bool autoCheck = AutoCheck;
					AutoCheck = false;
					base.OnClick(e);
					AutoCheck = autoCheck;
					return;
				}
				if (radio)
					CheckState = next;
			}
			base.OnClick(e);
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			if (Checked && m_CheckBoxStyle == eCheckBoxStyle.RadioButton && Parent != null)
			{
				foreach (Control c in Parent.Controls)
				{
					CheckBoxX other = c as CheckBoxX;
					if (other != null && other != this && other.CheckBoxStyle == eCheckBoxStyle.RadioButton)
						other.Checked = false;
				}
			}
			base.OnCheckedChanged(e);
		}
	}

	public delegate void CheckBoxXChangeEventHandler(object sender, CheckBoxXChangeEventArgs e);

	/// <summary>Event data of CheckedChanging.</summary>
	public class CheckBoxXChangeEventArgs : EventArgs
	{
		public CheckBoxXChangeEventArgs(CheckState newState)
		{
			NewCheckState = newState;
		}
		public readonly CheckState NewCheckState;
		public bool Cancel;
	}

	/// <summary>A combo box; it draws its items (text and image of a ComboItem) itself when owner-drawn.</summary>
	public class ComboBoxEx : ComboBox
	{
		public eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.Office2007;
		public ImageList Images { get; set; }

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0 && e.Index < Items.Count)
			{
				object item = Items[e.Index];
				ComboItem ci = item as ComboItem;
				Rectangle r = e.Bounds;
				Image image = ci == null ? null : ci.Image ?? (Images != null && ci.ImageIndex >= 0 && ci.ImageIndex < Images.Images.Count ? Images.Images[ci.ImageIndex] : null);
				if (image != null)
				{
					int size = Math.Min(r.Height, image.Height);
					e.Graphics.DrawImage(image, r.X + 1, r.Y + (r.Height - size) / 2, size * image.Width / Math.Max(1, image.Height), size);
					r.X += size + 3;
					r.Width -= size + 3;
				}
				TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font, r, e.ForeColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
			}
			e.DrawFocusRectangle();
			base.OnDrawItem(e);
		}
	}

	/// <summary>A progress bar; the marquee type runs without a value.</summary>
	public class ProgressBarX : ProgressBar
	{
		private eProgressItemType m_ProgressType;

		public ElementStyle BackgroundStyle { get; } = new ElementStyle();
		public eProgressItemType ProgressType
		{
			get { return m_ProgressType; }
			set
			{
				m_ProgressType = value;
				Style = value == eProgressItemType.Marquee ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
			}
		}

		/// <summary>A value beyond the range shows as an empty or a full bar (it does not throw).</summary>
		public new int Value
		{
			get { return base.Value; }
			set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
		}
	}

	/// <summary>A slider (track bar).</summary>
	public class Slider : TrackBar
	{
		public Slider()
		{
			AutoSize = false;
			TickStyle = TickStyle.None;
		}

		public bool LabelVisible { get; set; } = true;
		public int LabelWidth { get; set; } = 38;
		public eSliderLabelPosition LabelPosition { get; set; }
		public bool TrackMarker { get; set; } = true;

		/// <summary>A value outside the range is taken as the nearest end of the range.</summary>
		public new int Value
		{
			get { return base.Value; }
			set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
		}
	}

	/// <summary>A data grid view.</summary>
	public class DataGridViewX : DataGridView
	{
		public bool HighlightSelectedColumnHeaders { get; set; } = true;
	}

	/// <summary>A group box with a title.</summary>
	public class GroupPanel : GroupBox
	{
		public ElementStyle Style { get; } = new ElementStyle();
		public Color CanvasColor { get; set; }
		public eDotNetBarStyle ColorSchemeStyle { get; set; } = eDotNetBarStyle.Office2007;

		/// <summary>Takes the system colours again (after a colour change).</summary>
		public void RefreshStyleSystemColors()
		{
			Invalidate(true);
		}
	}
}

namespace DevComponents.Editors.DateTimeAdv
{
	/// <summary>A date and time input.</summary>
	public class DateTimeInput : DateTimePicker
	{
	}
}

namespace DevComponents.AdvTree
{
	/// <summary>A tree of nodes; raises selection events as a tree view does.</summary>
	public class AdvTree : TreeView
	{
	}
}

namespace DevComponents.Editors
{
	/// <summary>An item of a ComboBoxEx: text, image and a tag.</summary>
	public class ComboItem
	{
		public ComboItem() { }
		public ComboItem(string text) { Text = text; }
		public string Text { get; set; } = "";
		public object Tag { get; set; }
		public Image Image { get; set; }
		public int ImageIndex { get; set; } = -1;
		public System.Drawing.StringAlignment TextAlignment { get; set; }
		public System.Drawing.StringAlignment TextLineAlignment { get; set; }
		public System.Drawing.Color ForeColor { get; set; } = System.Drawing.Color.Empty;
		public override string ToString() { return Text; }
	}
}
