/*
 * Shows the details of a downloadable update, read from an XML script, in a fixed dialog. The
 * constructor builds the controls and then calls SetData, which appends node text to label
 * captions loaded from resources. The three link labels become markup anchors only when their node
 * holds an absolute http or https address; otherwise they are hidden. Clicking a link checks the
 * href again with GetWebLink before handing it to Common.ShellExecute.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DevComponents.DotNetBar;
using System.IO;


using MapSend.Utils;

namespace MapSend.Discover
{
  public class UpdateDetailsForm : Office2007Form
  {
    #region Private Members

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private ButtonX buttonClose;
    private LabelX labelFileName;
    private LabelX labelFileSize;
    private LabelX labelFileDate;
    private LabelX labelLicenseType;
    private LabelX labelTerms;
    private LabelX labelInfo;
    private LabelX labelURL;

    #endregion

    #region Construction and.Net Code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // components is null when no designer component was added to it, so the check keeps disposal
      // from throwing.
      if (disposing && components != null) { components.Dispose(); }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateDetailsForm));
      this.buttonClose = new DevComponents.DotNetBar.ButtonX();
      this.labelFileName = new DevComponents.DotNetBar.LabelX();
      this.labelFileSize = new DevComponents.DotNetBar.LabelX();
      this.labelFileDate = new DevComponents.DotNetBar.LabelX();
      this.labelLicenseType = new DevComponents.DotNetBar.LabelX();
      this.labelTerms = new DevComponents.DotNetBar.LabelX();
      this.labelInfo = new DevComponents.DotNetBar.LabelX();
      this.labelURL = new DevComponents.DotNetBar.LabelX();
      this.SuspendLayout();

      // buttonClose
      // 
      this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.buttonClose, "buttonClose");
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);

      // labelFileName
      //
      resources.ApplyResources(this.labelFileName, "labelFileName");
      this.labelFileName.Name = "labelFileName";

      // labelFileSize
      //
      resources.ApplyResources(this.labelFileSize, "labelFileSize");
      this.labelFileSize.Name = "labelFileSize";

      // labelFileDate
      //
      resources.ApplyResources(this.labelFileDate, "labelFileDate");
      this.labelFileDate.Name = "labelFileDate";

      // labelLicenseType
      //
      resources.ApplyResources(this.labelLicenseType, "labelLicenseType");
      this.labelLicenseType.Name = "labelLicenseType";

      // labelTerms
      //
      resources.ApplyResources(this.labelTerms, "labelTerms");
      this.labelTerms.Name = "labelTerms";
      this.labelTerms.MarkupLinkClick += new DevComponents.DotNetBar.MarkupLinkClickEventHandler(this.labelTerms_MarkupLinkClick);

      // labelInfo
      //
      resources.ApplyResources(this.labelInfo, "labelInfo");
      this.labelInfo.Name = "labelInfo";
      this.labelInfo.MarkupLinkClick += new DevComponents.DotNetBar.MarkupLinkClickEventHandler(this.labelInfo_MarkupLinkClick);

      // labelURL
      //
      resources.ApplyResources(this.labelURL, "labelURL");
      this.labelURL.Name = "labelURL";
      this.labelURL.MarkupLinkClick += new DevComponents.DotNetBar.MarkupLinkClickEventHandler(this.labelURL_MarkupLinkClick);

      // UpdateDetailsForm
      //
      this.AcceptButton = this.buttonClose;
      
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonClose;
      this.Controls.Add(this.labelURL);
      this.Controls.Add(this.labelInfo);
      this.Controls.Add(this.labelTerms);
      this.Controls.Add(this.labelLicenseType);
      this.Controls.Add(this.labelFileDate);
      this.Controls.Add(this.labelFileSize);
      this.Controls.Add(this.labelFileName);
      this.Controls.Add(this.buttonClose);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "UpdateDetailsForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);

    }

    #endregion

    /// <summary>
    /// Constructor to read the update script to get the details of the file to be dowmloaded
    /// and the licensing details
    /// </summary>
    /// <param name="script">The update script</param>
    public UpdateDetailsForm(XmlDocument script)
    {
      InitializeComponent();
      // SetData must run after InitializeComponent, because it appends to and wraps the captions
      // that ApplyResources has just set.
      SetData(script);
    }

    /// <summary>
    /// Read the required fields to display
    /// </summary>
    /// <param name="script">update script</param>
    private void SetData(XmlDocument script)
    {
      // Each XPath query is absolute from the ValnotixUpdate root, so DocumentElement only
      // provides the context node. A missing node leaves that label with its resource caption
      // alone.
      XmlNode node = script.DocumentElement.SelectSingleNode("/ValnotixUpdate/FilePath");
      if (node != null)
      {
        // Only the last path segment is shown, so "updates\\maps.zip" gives "maps.zip".
        labelFileName.Text += Path.GetFileName(node.InnerText);
      }
      node = script.DocumentElement.SelectSingleNode("/ValnotixUpdate/FileSize");
      if (node != null)
      {
        labelFileSize.Text += node.InnerText;
      }
      node = script.DocumentElement.SelectSingleNode("/ValnotixUpdate/FileDate");
      if (node != null)
      {
        labelFileDate.Text += node.InnerText;
      }

      node = script.DocumentElement.SelectSingleNode("/ValnotixUpdate/Licence/Type");
      if (node != null)
      {
        labelLicenseType.Text += node.InnerText;
      }

      node = script.DocumentElement.SelectSingleNode("/ValnotixUpdate/Licence/Terms");
      // A missing node and text that is not a web address are handled the same way: link stays
      // null and the label is hidden.
      string link = node != null ? GetWebLink(node.InnerText) : null;
      if (link != null)
      {
        // The address has already been normalised by GetWebLink, and the existing caption becomes
        // the clickable text.
        labelTerms.Text = "<a href=\"" + link + "\">" + labelTerms.Text + "</a>";
      }
      else
        labelTerms.Visible = false;

      node = script.DocumentElement.SelectSingleNode("/ValnotixUpdate/Licence/Info");
      link = node != null ? GetWebLink(node.InnerText) : null;
      if (link != null)
      {
        labelInfo.Text = "<a href=\"" + link + "\">" + labelInfo.Text + "</a>";
      }
      else
        labelInfo.Visible = false;

      node = script.DocumentElement.SelectSingleNode("/ValnotixUpdate/Licence/PurchaseURL");
      link = node != null ? GetWebLink(node.InnerText) : null;
      if (link != null)
      {
        labelURL.Text = "<a href=\"" + link + "\">" + labelURL.Text + "</a>";
      }
      else
        labelURL.Visible = false;

    }

    /// <summary>
    /// Returns the absolute http or https address in the given text, or null if there is none
    /// </summary>
    /// <param name="text">address text</param>
    private static string GetWebLink(string text)
    {
      Uri uri;
      if (!string.IsNullOrEmpty(text)
          && Uri.TryCreate(text.Trim(), UriKind.Absolute, out uri)
          && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
      {
        return uri.AbsoluteUri;
      }
      return null;
    }

    private static void OpenWebLink(string href)
    {
      // The href is validated again here, so only an http or https address is ever passed to the
      // shell.
      string link = GetWebLink(href);
      if (link != null)
      {
        Common.ShellExecute(link);
      }
    }
    
    #region Eventhandlers
    private void buttonClose_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void labelTerms_MarkupLinkClick(object sender, MarkupLinkClickEventArgs e)
    {
      OpenWebLink(e.HRef);
    }
    private void labelInfo_MarkupLinkClick(object sender, MarkupLinkClickEventArgs e)
    {
      OpenWebLink(e.HRef);
    }
    private void labelURL_MarkupLinkClick(object sender, MarkupLinkClickEventArgs e)
    {
      OpenWebLink(e.HRef);
    }
  #endregion

  }
}
