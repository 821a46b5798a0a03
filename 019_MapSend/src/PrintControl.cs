using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using MapSend.CommonControls;

namespace MapSend
{
	public class PrintControl
	{
		#region Fields (4) 

		/// <summary>
		/// Only handed out through MapView; nothing in this class draws it.
		/// </summary>
		private MapEngine.MapView2 mapView;
		private PrintableControl controlToPrint;
		private PrintDocument printDoc;
		private PrintPreviewForm previewDialog;

		#endregion Fields 

		#region Constructors (1) 

		public PrintControl(MapEngine.MapView2 view)
		{
			mapView = view;

			// Margins are in hundredths of an inch, so 1 leaves almost no border;
			// CheckMarginBounds restores this floor if a dialog later sets a side lower.
			printDoc = new PrintDocument();
			printDoc.DefaultPageSettings.Margins.Left = 1;
			printDoc.DefaultPageSettings.Margins.Right = 1;
			printDoc.DefaultPageSettings.Margins.Top = 1;
			printDoc.DefaultPageSettings.Margins.Bottom = 1;
			printDoc.PrintPage += new PrintPageEventHandler(prnt_doc_PrintPage);
			printDoc.QueryPageSettings += new QueryPageSettingsEventHandler(prnt_doc_QueryPageSettings);
		}

		#endregion Constructors 

		#region Methods (4) 

		// Private Methods (3) 

		private void CheckMarginBounds()
		{
			// Each side is checked on its own, e.g. Left 0 and Top 50 become 1 and 50.
			if (printDoc.DefaultPageSettings.Margins.Left < 1)
			{
				printDoc.DefaultPageSettings.Margins.Left = 1;
			}
			if (printDoc.DefaultPageSettings.Margins.Right < 1)
			{
				printDoc.DefaultPageSettings.Margins.Right = 1;
			}
			if (printDoc.DefaultPageSettings.Margins.Top < 1)
			{
				printDoc.DefaultPageSettings.Margins.Top = 1;
			}
			if (printDoc.DefaultPageSettings.Margins.Bottom < 1)
			{
				printDoc.DefaultPageSettings.Margins.Bottom = 1;
			}
		}



		private void prnt_doc_PrintPage(object sender, PrintPageEventArgs ev)
		{
			// The page is cleared first, so a null control still yields a blank white page.
			ev.Graphics.Clear(Color.White);
			if (controlToPrint != null)
			{
				controlToPrint.PrintPage(ev,MapSend.Utils.Common.CopyrightText);
			}
		}




		private void prnt_doc_QueryPageSettings(object sender, QueryPageSettingsEventArgs ev)
		{
			// Mono's preview draws each page on the paper's portrait size whatever Landscape says:
			// a landscape page is previewed on the paper turned round instead.
			if (ev.PageSettings.Landscape && printDoc.PrintController.IsPreview)
			{
				// PaperSize takes width then height, so an 850 by 1100 sheet becomes 1100 by 850
				// and is then marked portrait.
				ev.PageSettings.PaperSize = new PaperSize(ev.PageSettings.PaperSize.PaperName, ev.PageSettings.PaperSize.Height, ev.PageSettings.PaperSize.Width);
				ev.PageSettings.Landscape = false;
			}
		}




		// Public Methods (2) 

		public void DoPrint(PrintableControl control)
		{
			controlToPrint = control;

			try
			{

				// An empty printer list is turned into an exception so it reaches the same message
				// box as any other failure inside the try, including one from the dialog or from
				// Print.
				if (PrinterSettings.InstalledPrinters.Count == 0)
				{
					throw new Exception();
				}

				CheckMarginBounds();

				// Mono keeps the controller that a preview or this dialog set on the shared
				// document: printing starts again from a standard one.
				printDoc.PrintController = new StandardPrintController();
				PrintDialog dialog = new System.Windows.Forms.PrintDialog();
				dialog.Document = printDoc;
				// Printing happens only on OK; a cancel leaves the stored control in place for the
				// next call.
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					printDoc.Print();
				}
			}
			catch
			{
				DevComponents.DotNetBar.MessageBoxEx.Show(MapSend.Properties.Resources.stringPrinterNotInst, MapSend.Properties.Resources.StringError,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}



		public void ShowPrintPreview(PrintableControl control)
		{
			try
			{
				if (PrinterSettings.InstalledPrinters.Count == 0)
				{
					throw new Exception();
				}

				previewDialog = new MapSend.CommonControls.PrintPreviewForm(this);

				controlToPrint = control;

				CheckMarginBounds();

				// Mono's preview renders into its own controller only when the document holds no
				// status-dialog controller, as the Print dialog leaves there.
				printDoc.PrintController = new StandardPrintController();
				previewDialog.WindowState = FormWindowState.Maximized;
				previewDialog.PrintPreviewControl.AutoZoom = true;
				previewDialog.ShowDialog();
			}
			catch
			{
				DevComponents.DotNetBar.MessageBoxEx.Show(MapSend.Properties.Resources.stringPrinterNotInst, MapSend.Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#endregion Methods 

		#region Properties (2) 

		public PrintDocument PrintDoc
		{
			get
			{
				return printDoc;
			}
		}

		public MapEngine.MapView2 MapView
		{
			get
			{
				return mapView;
			}
		}

		#endregion Properties 
	}
}
