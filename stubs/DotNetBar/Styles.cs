// Stand-in for the WinForms control suite (namespaces DevComponents.*): the style objects that
// panels, labels and text boxes carry. They keep their values; PanelEx reads a few of them.
using System.ComponentModel;
using System.Drawing;

namespace DevComponents.DotNetBar
{
	/// <summary>A colour given either directly or as a part of the colour scheme.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ColorEx
	{
		public Color Color { get; set; } = Color.Empty;
		public eColorSchemePart ColorSchemePart { get; set; }
	}

	/// <summary>Style of a panel: colours, border, text alignment.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ItemStyle
	{
		public ColorEx BackColor1 { get; } = new ColorEx();
		public ColorEx BackColor2 { get; } = new ColorEx();
		public ColorEx BorderColor { get; } = new ColorEx();
		public ColorEx ForeColor { get; } = new ColorEx();
		public int GradientAngle { get; set; }
		public eBorderType Border { get; set; }
		public eBorderSide BorderSide { get; set; } = eBorderSide.All;
		public StringAlignment Alignment { get; set; }
		public StringAlignment LineAlignment { get; set; } = StringAlignment.Center;
		public int MarginLeft { get; set; }
	}

	/// <summary>Style of an element: background, borders, corners, text alignment.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ElementStyle
	{
		public string Class { get; set; } = "";
		public Color BackColor { get; set; } = Color.Empty;
		public Color BackColor2 { get; set; } = Color.Empty;
		public eColorSchemePart BackColorSchemePart { get; set; }
		public eColorSchemePart BackColor2SchemePart { get; set; }
		public int BackColorGradientAngle { get; set; }
		public Color BorderColor { get; set; } = Color.Empty;
		public eColorSchemePart BorderColorSchemePart { get; set; }
		public eStyleBorderType Border { get; set; }
		public eStyleBorderType BorderBottom { get; set; }
		public eStyleBorderType BorderLeft { get; set; }
		public eStyleBorderType BorderRight { get; set; }
		public eStyleBorderType BorderTop { get; set; }
		public int BorderBottomWidth { get; set; }
		public int BorderLeftWidth { get; set; }
		public int BorderRightWidth { get; set; }
		public int BorderTopWidth { get; set; }
		public eCornerType CornerType { get; set; }
		public int CornerDiameter { get; set; }
		public eColorSchemePart TextColorSchemePart { get; set; }
		public eStyleTextAlignment TextAlignment { get; set; }
		public eStyleTextAlignment TextLineAlignment { get; set; }
		public int PaddingBottom { get; set; }
		public int PaddingLeft { get; set; }
		public int PaddingRight { get; set; }
		public int PaddingTop { get; set; }
		public int MarginLeft { get; set; }
	}

	/// <summary>A colour scheme: colours of the scheme parts.</summary>
	public class ColorScheme
	{
		public Color ItemDesignTimeBorder { get; set; } = Color.Black;
	}
}
