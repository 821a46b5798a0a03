namespace ImportExportUI
{
	partial class TextImportFilePage
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextImportFilePage));
			this.m_panProperty = new System.Windows.Forms.Panel();
			this.m_lbFileName = new System.Windows.Forms.Label();
			this.m_gbSeparator = new System.Windows.Forms.GroupBox();
			this.m_mtbSeparator = new System.Windows.Forms.MaskedTextBox();
			this.m_rbOther = new System.Windows.Forms.RadioButton();
			this.m_rbComma = new System.Windows.Forms.RadioButton();
			this.m_rbTab = new System.Windows.Forms.RadioButton();
			this.m_rbSemicolon = new System.Windows.Forms.RadioButton();
			this.m_gbFirstLine = new System.Windows.Forms.GroupBox();
			this.m_lbFirstLine = new System.Windows.Forms.Label();
			this.m_nudFirstLine = new System.Windows.Forms.NumericUpDown();
			this.m_rtbContents = new System.Windows.Forms.RichTextBox();
			this.m_panProperty.SuspendLayout();
			this.m_gbSeparator.SuspendLayout();
			this.m_gbFirstLine.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_nudFirstLine)).BeginInit();
			this.SuspendLayout();
			// 
			// m_panProperty
			// 
			this.m_panProperty.Controls.Add(this.m_lbFileName);
			this.m_panProperty.Controls.Add(this.m_gbSeparator);
			this.m_panProperty.Controls.Add(this.m_gbFirstLine);
			resources.ApplyResources(this.m_panProperty, "m_panProperty");
			this.m_panProperty.Name = "m_panProperty";
			// 
			// m_lbFileName
			// 
			resources.ApplyResources(this.m_lbFileName, "m_lbFileName");
			this.m_lbFileName.Name = "m_lbFileName";
			// 
			// m_gbSeparator
			// 
			this.m_gbSeparator.Controls.Add(this.m_mtbSeparator);
			this.m_gbSeparator.Controls.Add(this.m_rbOther);
			this.m_gbSeparator.Controls.Add(this.m_rbComma);
			this.m_gbSeparator.Controls.Add(this.m_rbTab);
			this.m_gbSeparator.Controls.Add(this.m_rbSemicolon);
			resources.ApplyResources(this.m_gbSeparator, "m_gbSeparator");
			this.m_gbSeparator.Name = "m_gbSeparator";
			this.m_gbSeparator.TabStop = false;
			// 
			// m_mtbSeparator
			// 
			resources.ApplyResources(this.m_mtbSeparator, "m_mtbSeparator");
			this.m_mtbSeparator.Name = "m_mtbSeparator";
			this.m_mtbSeparator.Enter += new System.EventHandler(this.OnMtbSeparatorEdition);
			this.m_mtbSeparator.TextChanged += new System.EventHandler(this.OnMtbSeparatorEdition);
			// 
			// m_rbOther
			// 
			resources.ApplyResources(this.m_rbOther, "m_rbOther");
			this.m_rbOther.Name = "m_rbOther";
			this.m_rbOther.TabStop = true;
			this.m_rbOther.UseVisualStyleBackColor = true;
			// 
			// m_rbComma
			// 
			resources.ApplyResources(this.m_rbComma, "m_rbComma");
			this.m_rbComma.Name = "m_rbComma";
			this.m_rbComma.TabStop = true;
			this.m_rbComma.UseVisualStyleBackColor = true;
			// 
			// m_rbTab
			// 
			resources.ApplyResources(this.m_rbTab, "m_rbTab");
			this.m_rbTab.Name = "m_rbTab";
			this.m_rbTab.TabStop = true;
			this.m_rbTab.UseVisualStyleBackColor = true;
			// 
			// m_rbSemicolon
			// 
			resources.ApplyResources(this.m_rbSemicolon, "m_rbSemicolon");
			this.m_rbSemicolon.Name = "m_rbSemicolon";
			this.m_rbSemicolon.TabStop = true;
			this.m_rbSemicolon.UseVisualStyleBackColor = true;
			// 
			// m_gbFirstLine
			// 
			this.m_gbFirstLine.Controls.Add(this.m_lbFirstLine);
			this.m_gbFirstLine.Controls.Add(this.m_nudFirstLine);
			resources.ApplyResources(this.m_gbFirstLine, "m_gbFirstLine");
			this.m_gbFirstLine.Name = "m_gbFirstLine";
			this.m_gbFirstLine.TabStop = false;
			// 
			// m_lbFirstLine
			// 
			resources.ApplyResources(this.m_lbFirstLine, "m_lbFirstLine");
			this.m_lbFirstLine.Name = "m_lbFirstLine";
			// 
			// m_nudFirstLine
			// 
			resources.ApplyResources(this.m_nudFirstLine, "m_nudFirstLine");
			this.m_nudFirstLine.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.m_nudFirstLine.Name = "m_nudFirstLine";
			this.m_nudFirstLine.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.m_nudFirstLine.ValueChanged += new System.EventHandler(this.OnNudFirstLineValueChanged);
			// 
			// m_rtbContents
			// 
			this.m_rtbContents.DetectUrls = false;
			resources.ApplyResources(this.m_rtbContents, "m_rtbContents");
			this.m_rtbContents.Name = "m_rtbContents";
			// 
			// TextImportFilePage
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.m_rtbContents);
			this.Controls.Add(this.m_panProperty);
			this.Name = "TextImportFilePage";
			this.Title = ImportExportUI.Properties.Resources.RESSTR_FILE_PAGE_TITLE;
			this.Load += new System.EventHandler(this.OnLoad);
			this.m_panProperty.ResumeLayout(false);
			this.m_gbSeparator.ResumeLayout(false);
			this.m_gbSeparator.PerformLayout();
			this.m_gbFirstLine.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_nudFirstLine)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel m_panProperty;
		private System.Windows.Forms.GroupBox m_gbFirstLine;
		private System.Windows.Forms.RichTextBox m_rtbContents;
		private System.Windows.Forms.GroupBox m_gbSeparator;
		private System.Windows.Forms.RadioButton m_rbOther;
		private System.Windows.Forms.RadioButton m_rbComma;
		private System.Windows.Forms.RadioButton m_rbTab;
		private System.Windows.Forms.RadioButton m_rbSemicolon;
		private System.Windows.Forms.Label m_lbFirstLine;
		private System.Windows.Forms.NumericUpDown m_nudFirstLine;
		private System.Windows.Forms.MaskedTextBox m_mtbSeparator;
		private System.Windows.Forms.Label m_lbFileName;
	}
}
