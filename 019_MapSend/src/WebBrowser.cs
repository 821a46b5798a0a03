using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace MapSend
{
	/// <summary>
	/// Window that shows a ready-made HTML page (e.g. the logs of a geocache) under the given
	/// title.
	/// </summary>
	public partial class WebBrowser : Office2007Form
	{
		public WebBrowser(string html, string title)
		{
			InitializeComponent();

			Text = title;
			webBrowserPage.DocumentText = html;
		}
	}
}
