/*
 * Shows a maximized print preview of a PrintControl's document, with a localized toolbar and an
 * added page-setup button. The constructor stores the PrintControl before building the form, so
 * every handler works on the same PrintDoc. Setup walks the dialog's child controls once. A
 * ToolStrip has its items renamed and gets the new button after Print; a ToolBar gets the button
 * at position 1 plus a click dispatcher. Page setup edits the shared document and refreshes the
 * preview, and Escape closes the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using MapSend.Properties;

namespace MapSend.CommonControls
{
    class PrintPreviewForm : PrintPreviewDialog
    {
        /// <summary>
        /// Source of the PrintDocument that is previewed, printed and edited by page setup; it is
        /// set once, in the constructor.
        /// </summary>
        private PrintControl prntControl;
       
        #region Constructors

        public PrintPreviewForm(PrintControl printControl)
        {
            // Must be assigned before InitPrintPreviewForm, which reads PrintDoc from it.
            prntControl = printControl;
            
            InitPrintPreviewForm();
        }

        
        #endregion

        #region PrintPreviewControl initialization

        private void InitPrintPreviewForm()
        {
            this.WindowState = FormWindowState.Maximized;
            this.ShowIcon = false;
            this.Text = Resources.stringPrinterPreview;

            // The preview renders this document; OnSettingsClicked later reassigns the same object
            // to make it render again.
            this.Document = prntControl.PrintDoc;

            foreach (Control control in Controls)
            {
                // Picks out the dialog's built-in ToolStrip by its Text. Both branches break out
                // of the loop, so only the first matching toolbar is changed.
                if (control.Text == "toolStrip1")
                {
                    ToolStrip printToolbar = (ToolStrip)control; //get the toolbar control 
                    printToolbar.RenderMode = ToolStripRenderMode.Professional; // adjust the rendering mode 
                    printToolbar.Height = 25; //set the height of the toolbar 

                    //Manage the toolbar 
                    ToolStripItemCollection itemCollection = printToolbar.Items;
                    // Stays 0 if no ToolStripButton reads exactly "Print", and the new items then
                    // go at the head of the toolbar; with Print at index 0 they go at indexes 1, 2
                    // and 3.
                    int startInsertIndex = 0;
                    for (int i = 0; i < itemCollection.Count; ++i)
                    {
                        ToolStripItem item = (ToolStripItem)itemCollection[i];

                        if ((item is ToolStripButton) && (item.Text == "Print"))
                        {
                            startInsertIndex = i + 1;
                        }

                        // Matching uses the lower-cased text, so "Print" and "&Close" are found
                        // whatever their case; items that match no case keep their text.
                        string itemText = item.Text.ToLower();
                        string newItemText = null; 
                        switch (itemText)
                        {
                            case "print":
                                newItemText = Resources.stringPrinterPrint;
                                break;
                            case "&close":
                                newItemText = Resources.stringCommonClose;
                                break;
                            case "zoom":
                                newItemText = Resources.stringPrinterZoom;
                                break;
                            case "one page":
                                newItemText = Resources.stringPrinterOnePage;
                                break;
                            case "two pages":
                                newItemText = Resources.stringPrinterTwoPages;
                                break;
                            case "three pages":
                                newItemText = Resources.stringPrinterThreePages;
                                break;
                            case "four pages":
                                newItemText = Resources.stringPrinterFourPages;
                                break;
                            case "six pages":
                                newItemText = Resources.stringPrinterSixPages;
                                break;
                            case "&page":
                                newItemText = Resources.stringPrinterPage;
                                break;
                        }

                        if (newItemText != null)
                        {
                            item.Text = newItemText;
                        }

                    }

                    // Add new buttons
                    Bitmap printsetup = new Bitmap(Resources.page_settings);
                    // The button shows only its image, but it still carries the localized text,
                    // which the ToolStrip shows as its tooltip.
                    ToolStripButton setupButton = new ToolStripButton(printsetup);
                    setupButton.Text = Resources.stringPrinterPageSetup; 
                    // Pixels of this color in the bitmap are drawn transparent.
                    setupButton.ImageTransparentColor = System.Drawing.Color.FromArgb(255, 0, 255);
                    setupButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    ToolStripSeparator sep1 = new ToolStripSeparator();
                    ToolStripSeparator sep2 = new ToolStripSeparator();

                    ToolStripButton closeButton = new ToolStripButton();
                    closeButton.Text = Resources.stringCommonClose; 
                    closeButton.Click += new EventHandler(on_close_Click);
               
                    setupButton.Click += new EventHandler(OnSettingsClicked);


                    // Inserting at consecutive indexes keeps the setup button between two
                    // separators, right after Print.
                    printToolbar.Items.Insert(startInsertIndex, sep1); 
                    printToolbar.Items.Insert(startInsertIndex + 1, setupButton); 
                    printToolbar.Items.Insert(startInsertIndex + 2, sep2); 
                    break;
                }
                else if (control is ToolBar)
                {
                    // Mono's dialog holds a ToolBar instead, whose Print button (Tag 0) prints nothing.
                    ToolBar printToolBar = (ToolBar)control;
                    ToolBarButton setupToolBarButton = new ToolBarButton();
                    // Images.Add returns the index of the new image, which is what the button
                    // needs; the color passed is made transparent.
                    setupToolBarButton.ImageIndex = printToolBar.ImageList.Images.Add(Resources.page_settings, Color.FromArgb(255, 0, 255));
                    // This tooltip text also identifies the button in OnToolBarButtonClick.
                    setupToolBarButton.ToolTipText = Resources.stringPrinterPageSetup;
                    // Mono's Insert leaves the button out of the toolbar's layout; setting it in place adds it.
                    printToolBar.Buttons.Insert(1, setupToolBarButton);
                    printToolBar.Buttons[1] = setupToolBarButton;
                    printToolBar.ButtonClick += new ToolBarButtonClickEventHandler(OnToolBarButtonClick);
                    break;
                }
            }
        }

        /// <summary>
        /// Prints straight through the shared document rather than through the preview.
        /// </summary>
        private void OnprintButtonClick(object sender, EventArgs ev)
        {
            // The preview leaves its own controller on the document, which would print into the preview.
            prntControl.PrintDoc.PrintController = new StandardPrintController();
            prntControl.PrintDoc.Print(); 
        }

        private void OnToolBarButtonClick(object sender, ToolBarButtonClickEventArgs ev)
        {
            // Page setup is tested first, by tooltip text; any other button without Tag 0 gets no
            // extra handling here.
            if (ev.Button.ToolTipText == Resources.stringPrinterPageSetup)
            {
                OnSettingsClicked(ev.Button, ev);
            }
            else if (0.Equals(ev.Button.Tag))
            {
                OnprintButtonClick(sender, ev);
            }
        }

        private void OnSettingsClicked(object sender, EventArgs ev)
        {       
            // Only toolbar buttons open the dialog; any other sender is ignored.
            if (sender is ToolStripButton || sender is ToolBarButton)
            {
                PageSetupDialog pageSetupDialog = new PageSetupDialog();
                pageSetupDialog.Document = prntControl.PrintDoc;
                // Lets the dialog show margins in millimetres when the system uses metric units.
                pageSetupDialog.EnableMetric = true;
                if (pageSetupDialog.ShowDialog() == DialogResult.OK)
                {
                    // Reassigning the same document and invalidating the preview makes it render
                    // again with the new page settings.
                    this.Document = prntControl.PrintDoc;
                    PrintPreviewControl.InvalidatePreview();
                }
            }           
        }

        private void on_close_Click(object sender, EventArgs ev)
        {
            this.Close(); 
        }
            

        /// <summary>
        /// Trap the Escape key and exit the dialogue.
        /// </summary>
        /// <param name="keyData">The keydata that has passed in the down event.</param>
        /// <returns>True if the m=key was processed, false otherwise.</returns>
        protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            // Every other key keeps the base dialog's handling.
            return base.ProcessDialogKey(keyData);
        }
        #endregion
    }
}
