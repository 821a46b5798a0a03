using System;
using System.ComponentModel;
using System.Windows.Forms;

using Resources = MapSend.Properties.Resources;

namespace MapSend.CommonControls
{
	/// <summary>
	/// Represents a standard modal dialog informing about progress and cancelation.
	/// </summary>
	public partial class WaitDialog : DevComponents.DotNetBar.Office2007Form
	{
		#region Constructors

		/// <summary>
		/// Instantiates the dialog.
		/// </summary>
		public WaitDialog()
		{
			InitializeComponent();
			// Keep the designer text so that setting LabelText to null restores it.
			labelText = labelX1.Text;
		}

		#endregion

		#region Events

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		#endregion

		#region Overriden implementation

		/// <summary>
		/// Processes the closing event.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Any close not started by CloseDialog, whether the Cancel button, Escape or the title
			// bar, counts as user cancellation.
			if (!closedFromCode)
				isCancelled = true;

			// Until CloseDialog runs, closing is refused, so the dialog stays up and the worker
			// sees the request through Cancelled or CheckStatus.
			if (!canClose)
				e.Cancel = true;
			else
				base.OnClosing(e);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets whether the dialog has been cancelled by the user.
		/// </summary>
		public bool Cancelled
		{
			get
			{
				return isCancelled;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Checks the cancellation status of the dialog.
		/// Throws a CancelException when cancellation is detected.
		/// </summary>
		public void CheckStatus()
		{
			if (isCancelled)
				throw new CancelException();
		}

		#endregion

		#region Private members

		private bool isCancelled;
		private bool canClose;
		private string labelText;
		private delegate void EmptyDelegate();

		#endregion

		#region Properties

		/// <summary>
		/// Sets the title of the dialog.
		/// </summary>
		public string Title
		{
			set
			{
				Text = value;
			}
		}

		/// <summary>
		/// Sets the text of the progress label in the dialog.
		/// </summary>
		public string LabelText
		{
			set
			{
				if (value == null)
					labelX1.Text = labelText;
				else
					labelX1.Text = value;
			}
		}

		/// <summary>
		/// Sets the progress value in the dialog.
		/// </summary>
		public int ProgressValue
		{
			set
			{
				progressBarX1.Value = value;
			}
		}

		/// <summary>
		/// Gets or sets the progress type of the dialog.
		/// </summary>
		public DevComponents.DotNetBar.eProgressItemType ProgressType
		{
			get
			{
				return progressBarX1.ProgressType;
			}
			set
			{
				progressBarX1.ProgressType = value;
			}
		}
		#endregion

		/// <summary>
		/// Close dialog ignoring else conditions.
		/// </summary>
		public void CloseDialog()
		{
			// Callable from a worker thread; Invoke reruns this on the UI thread and waits for it.
			if (InvokeRequired)
			{
				Invoke(new EmptyDelegate(CloseDialog));
				return;
			}

			// Both flags must be set before Close so OnClosing neither flags a cancel nor blocks
			// the close.
			closedFromCode = true;
			canClose = true;
		    Close();
		}
		private bool closedFromCode;

		#region Exception

		/// <summary>
		/// Represents an exception thrown by the dialog when cancellation occurs.
		/// </summary>
		public class CancelException : Exception
		{
			/// <summary>
			/// Instantiates the exception.
			/// </summary>
			public CancelException() : base()
			{
			}
		}

		#endregion
	}
}
