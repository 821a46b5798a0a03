using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace ImportExportUI
{
	/// <summary>
	/// <para>Represents an OLE Step Page dedicated to the specification of file and format
	///       properties used in text based imports.</para>
	/// </summary>
	public partial class TextImportFilePage : TextImportPage
	{
		#region Class definition

		protected decimal		m_firstLine = 1;
		protected List<string>	m_removedLines = new List<string>();

		#region Construction / Destruction
		public TextImportFilePage()
		{
			InitializeComponent();

			// Initialize the delimiter to a standard CSV format.
			Separator = ',';

			// Enable MaskedEditBox when custom character radio button is checked
			m_mtbSeparator.DataBindings.Add("Enabled", m_rbOther, "Checked");
		}
		#endregion

		#region Properties
		/// <summary>
		/// <para>The line in file from which to import data.</para>
		/// </summary>
		public decimal FirstLine
		{
			get { return m_firstLine; }
			protected set { m_firstLine = value; }
		}

		/// <summary>
		/// <para>The separator to use when separating addresses in files.</para>
		/// </summary>
		public char Separator
		{
			get
			{
				if (m_rbComma.Checked)
					return ',';
				else if (m_rbTab.Checked)
					return '\t';
				else if (m_rbSemicolon.Checked)
					return ';';

				// An empty or multi-character custom entry returns a space, which OnKillActive
				// then rejects, so the user cannot leave the page without a single usable
				// character.
				if (1 != m_mtbSeparator.Text.Length)
					return ' ';
				
				return m_mtbSeparator.Text[0];
			}
			protected set
			{
			    if (',' == value)
				{
				    m_rbComma.Checked = true;
				}
				else if ('\t' == value)
				{
				    m_rbTab.Checked = true;
				}
				else if (';' == value)
				{
				    m_rbSemicolon.Checked = true;
				}
				else
				{
					// Any character other than the three presets selects the custom button, and
					// the data binding set in the constructor enables the custom box.
					m_rbOther.Checked = true;
					m_mtbSeparator.Text = value.ToString();
				}
			}
		}

		/// <summary>
		/// <para>Retrieves the contents of the multiline text box as an array of
		///       string, each element corresponding to the content of a line.</para>
		/// </summary>
		/// <remarks>
		/// <para>The lines that were removed using the control on top of the display
		///       are not taken into account.</para>
		/// </remarks>
		public string[] Lines
		{
			// Lines reflects the box after the top lines are cut, so callers get only the lines
			// from FirstLine on.
			get { return m_rtbContents.Lines; }
		}

		/// <summary>
		/// <para>Retrieves a string collection of all the lines above the FirstLine pointer.</para>
		/// </summary>
		protected List<string> RemovedLines
		{
			get { return m_removedLines; }
		}
		#endregion
		#endregion

		#region Event handling
		/// <summary>
		/// <para>Occurs when the page has finished loading; Loads the file and displays it
		///       in a multiple lines edit box.</para> 
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			try
			{
				m_lbFileName.Text = TextImportSheet.FileName;

				string thisLine = null;

				// Reading line by line and appending "\n" normalizes CR/LF endings, so the
				// line-cutting code can rely on a one-character separator.
				StreamReader file = new StreamReader(TextImportSheet.FileName);
                while ((thisLine = file.ReadLine()) != null)
					m_rtbContents.Text += thisLine + "\n";

				file.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, ResManager.GetString("RESSTR_FILE_LOAD_FAILED_CAPTION"));
			}

			// Every loaded line ends with "\n", so Lines has one extra empty entry at the end;
			// subtracting one caps the first line at the number of file lines. If the file is
			// empty or loading fails, the text is empty, Lines has no entry and the maximum stays
			// at the first line.
			m_nudFirstLine.Maximum = Math.Max(1, m_rtbContents.Lines.Length - 1);
		}

		/// <summary>
		/// <para>Occurs when a text box containing the text of the field separator is edited.
		///       Selects all the text in that control.</para>
		/// </summary>
		private void OnMtbSeparatorEdition(object sender, EventArgs e)
		{
			// SelectAll is deferred with BeginInvoke so it runs after the Enter or TextChanged
			// handling finishes; called directly, the box would reset the selection afterwards.
			BeginInvoke((MethodInvoker)delegate { m_mtbSeparator.SelectAll(); });
		}

		/// <summary>
		/// <para>Occurs when the value of the "first line" up-and-down control changes.
		///       Updates the multi-line text box to remove the top lines.</para>
		/// </summary>
		private void OnNudFirstLineValueChanged(object sender, System.EventArgs e)
		{
			// Store the last displayed line into a member.
			FirstLine = m_nudFirstLine.Value;

			// decrement by 1 in order to translate into a zero based index.
			decimal remainder = --FirstLine - RemovedLines.Count;

			// remainder is the gap between the requested zero-based first line and the lines
			// already removed. For example, moving from line 2 (one line removed) to line 5 gives
			// 5 - 1 - 1 = 3 more lines to cut, and going back to line 1 gives -1, so one line is
			// restored.
			if (remainder > 0)
			{
				// Each pass cuts the current top line, including its trailing newline, and appends
				// it to RemovedLines, so the list holds the removed lines in file order, oldest
				// first.
				for (decimal index = 0; index < remainder; ++index)
				{
					// Select the first line in the control
					m_rtbContents.Select(0, m_rtbContents.Lines[0].Length + 1);

					// Store the contents of the first line.
					string thisLine = m_rtbContents.SelectedText;

					// Push that line at the end of a list.
					RemovedLines.Add(thisLine);

					// Remove the line.
					m_rtbContents.Cut();
				}
			}
			else if (remainder < 0)
			{
				// Add back some lines if required.
				for (decimal index = 0; index < -remainder; ++index)
				{
					// Set the position at the start of the buffer
					m_rtbContents.Select(0, 0);

					// Put back in the last removed line.
					m_rtbContents.SelectedText = RemovedLines[RemovedLines.Count - 1];

					// Remove the front the buffer.
					RemovedLines.RemoveAt(RemovedLines.Count - 1);
				}
			}
		}
		#endregion

		#region Wizard Handling
		/// <summary>
		/// <para>Verifies that the field separator is valid before leaving the page.</para>
		/// </summary>
		/// <returns>True if we can leave the page, false if we cannot.</returns>
		public override bool OnKillActive()
		{
			// Space, double quote and single quote are refused because a space is what Separator
			// returns for an invalid custom entry.
			if (' ' == Separator || '\"' == Separator || '\'' == Separator)
			{
				MessageBox.Show(ResManager.GetString("RESSTR_INVALID_CSV_SEPARATOR_MSG"),
								ResManager.GetString("RESSTR_INVALID_CSV_FILE_SPECIF_CAPTION"),
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				
				// Focus goes to the custom box even when a radio button is selected, because a
				// space can only come from the custom entry.
				m_mtbSeparator.Focus();
				return false;
			}

			return base.OnKillActive();
		}
		#endregion
	}

	/// <summary>
	/// <para>Certain <see cref="TextImportSheet">import sheets</see>, the ones expecting
	///       a tabularized formatting of the name and address array, require all that
	///       information to be parsed accordingly.</para>
	/// </summary>
	/// <remarks>
	/// <para>The import sheet makes the decision to store the parsed string in a new
	///       collection or in a collection derived from its base StringCollection store.</para>
	/// </remarks>
	public interface ITextImportSheet
	{
		/// <summary>
		/// <para>Retrieves the name of the file to use in this text import sheet.</para>
		/// </summary>
		string FileName { get; }

		/// <summary>
		/// <para>Retrieves all the lines we are interested in processing; 
		///       If lines are expected, they will not be part of those lines.</para>
		/// </summary>
		string[] Lines { get; }

		/// <summary>
		/// <para>Retrieves the line where we are to start our parsing.</para>
		/// </summary>
		decimal	FirstLine { get; }

		/// <summary>
		/// <para>Retrieves the symbol to use when splitting fields.</para>
		/// </summary>
		char Separator { get; }

		/// <summary>
		/// <para>Retrieves the number of fields expected in the Fields array.</para>
		/// </summary>
		int FieldCount { get; }

		/// <summary>
		/// <para>Retrieves the fields that were imported from the file.</para>
		/// </summary>
		string[] Fields { get; }

		/// <summary>
		/// <para>Retrieves all the fields as a single string -- used for debugging only.</para>
		/// </summary>
		string FieldsLine { get; }
	}
}
