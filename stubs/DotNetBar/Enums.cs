// Stand-in for the WinForms control suite (namespaces DevComponents.*): the style and layout
// enumerations. The controls keep these as plain values.
namespace DevComponents.DotNetBar
{
	/// <summary>
	/// The suite's style enumeration also names later looks such as Office2010 and Windows7; only
	/// these four are declared here.
	/// </summary>
	public enum eDotNetBarStyle { OfficeXP, Office2003, VS2005, Office2007 }
	public enum eColorSchemePart
	{
		None, BarBackground, BarBackground2, BarDockedBorder, ItemText, ItemPressedBackground,
		ItemPressedBackground2, PanelBackground, PanelBackground2, PanelBorder, PanelText, Custom
	}
	public enum eBorderType { None, SingleLine, Etched, Raised, Sunken, DoubleLine }
	[System.Flags]
	public enum eBorderSide { None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8, All = 15 }
	public enum eStyleBorderType { None, Solid, Dash, Dot, DashDot, Double, Etched }
	public enum eStyleTextAlignment { Near, Center, Far }
	public enum eCornerType { Inherit, Square, Rounded, Diagonal }
	public enum eButtonColor { Flat, BlueWithBackground, OrangeWithBackground, Orange, Blue, Magenta }
	public enum eButtonStyle { Default, TextOnlyAlways, ImageAndText }
	public enum eImagePosition { Left, Right, Top, Bottom }
	public enum eCheckBoxStyle { CheckBox, RadioButton }
	public enum eProgressItemType { Standard, Marquee }
	public enum eHorizontalItemsAlignment { Left, Center, Right }
	public enum eVerticalItemsAlignment { Top, Middle, Bottom }
	public enum eSplitterStyle { Default, Mozilla, Office2007 }
	public enum eTabStripStyle { Flat, Office2003, OneNote, VS2005, RoundHeader, Office2007Document, Office2007Dock }
	public enum eTabStripAlignment { Top, Bottom, Left, Right }
	public enum eTabLayoutType { FitContainer, FixedWithNavigationBox, MultiLine }
	public enum eTabItemColor { Default, Blue, Yellow, Green, Orange, Red, Magenta, Silver }
	public enum eSliderLabelPosition { Left, Right, Top, Bottom }
	/// <summary>Tooltip colours; values past the named ones are used by number.</summary>
	public enum eTooltipColor { Default, Blue, Yellow, Green, Red, Magenta, Silver, Gray, Orange }
}

namespace DevComponents.DotNetBar.Rendering
{
	public enum eOffice2007ColorScheme { Blue, Black, Silver }
}
