using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;

using MapSend.Properties;

namespace MapSend
{
    /// <summary>
    /// Provides methods to print different viewing modes
    /// </summary>
    public class PrintableControl : UserControl    
    {
        /// <summary>
        /// Index of the first ListView item to draw on the next page. DrawTable sets it at a page
        /// break, PrintListView resets it to 0 after the last row, and the next PrintListView call
        /// resumes from it.
        /// </summary>
        protected int numberHolder;
        /// <summary>
        /// PrintControl service
        /// </summary>
        public PrintControl printControl;

        /// <summary>
        /// The upper position of text printing in list view mode
        /// </summary>
        protected int sortTypeLabelHeight;

        /// <summary>
        /// Prints current mode
        /// </summary>
        /// <param name="prntControl">PrintControl with printer, aligh and another options, selected by user</param>
        /// <returns></returns>
        public virtual Boolean Print(PrintControl prntControl)
        {
            // Base versions of Print, ShowPrintPreview and PrintPage only report false, so a
            // subclass must override them to produce any output.
            return false;
        }

        /// <summary>
        /// Shows PrintPreviewDialog with parameters of current PrintControl
        /// </summary>
        /// <param name="prntControl">PrintControl with printer, aligh and another options, selected by user</param>
        /// <returns></returns>
        public virtual Boolean ShowPrintPreview(PrintControl prntControl)
        {
            return false;
        }

        /// <summary>
        /// Defines exercise of printDocument
        /// </summary>
        /// <param name="page">PrintPageEventArgs of current PrintDocument</param>
        /// <param name="copyrightText">Text of copyright string</param>
        /// <returns></returns>
        public virtual Boolean PrintPage(PrintPageEventArgs page, string copyrightText)
        {
            return false;
        }

        /// <summary>
        /// Drawing columns names of table to print
        /// </summary>
        /// <param name="page">PrintPageEventArgs of current PrintDocument</param>
        /// <param name="listToPrint">ListView to print</param>
        /// <param name="step_from_headers">output count of line height from header</param>
        /// <param name="columnLength">output length of columns</param>
        private void DrawColumnsNames(PrintPageEventArgs page, ListView listToPrint,
            ref float step_from_headers, out float columnLength)
        {
            Graphics graph = page.Graphics;

            FontFamily family = new FontFamily(System.Drawing.Text.GenericFontFamilies.Monospace);
            int headerFont = 10;
            Font font = new Font(family, headerFont);                         

            // The columns' on-screen widths are summed so that each column can get a proportional
            // share of the printable width.
            float listWidth = 0;
            for (int i = 0; i < listToPrint.Columns.Count; i++)
            {
                listWidth += listToPrint.Columns[i].Width;
            }

            // Hard margins are read here, but they are added as drawing offsets only in preview,
            // because they are zeroed below when printing to paper.
            float page_width = page.PageSettings.PrinterSettings.DefaultPageSettings.HardMarginX;
            float page_height = page.PageSettings.PrinterSettings.DefaultPageSettings.HardMarginY;
            float leftBorder = 5;

            // Usable width is the margin width minus a 4-unit gap per column, both hard margins
            // and a 5-unit border on each side. For example, width 650 with 3 columns and no hard
            // margin gives 650 - 12 - 10 = 628.
            float pageLengthForDrawing = page.MarginBounds.Width - 4 * listToPrint.Columns.Count - 2 * page_width - 2 * leftBorder;
            // The usable width is computed before this check, so both hard margins reduce it on
            // paper too. Only in preview are the positions shifted by them.
            if (!printControl.PrintDoc.PrintController.IsPreview)
            {
                page_width = 0;
                page_height = 0;
            }
            // Headers sit below the view label. This relies on DrawSortType having already set
            // sortTypeLabelHeight to 30, because PrintListView calls it first.
            page_height += sortTypeLabelHeight;

            float step_from_page_top = page.MarginBounds.Y; // begin of columns
            SolidBrush myBrush = new SolidBrush(Color.Black);
            
            // Running x position of the next column, starting at the left margin. After the loop
            // it holds the x position just past the last column.
            columnLength = page.MarginBounds.Left;

            for (int i = 0; i < listToPrint.Columns.Count; i++)
            {
                SizeF size = new SizeF(100, 30);
                // Header text is measured inside its column's share, minus 0.5, and up to 60 units
                // high, so long names wrap within the column. With widths 100, 200 and 100 on 628
                // units, the shares are 157, 314 and 157.
                size = graph.MeasureString(listToPrint.Columns[i].Text, font,
                    new SizeF(listToPrint.Columns[i].Width / listWidth * pageLengthForDrawing - 0.5f, 60), StringFormat.GenericTypographic);

                graph.DrawString(listToPrint.Columns[i].Text, font, myBrush, new RectangleF(
                    new PointF(page_width + columnLength + leftBorder, page_height + step_from_page_top + leftBorder),
                    new SizeF(size.Width + 0.5f, size.Height + 0.1f)), StringFormat.GenericTypographic);                

                // Advancing by the share plus 4 gives the same column starts that DrawTable uses
                // for cells, so header and cell text line up.
                columnLength += listToPrint.Columns[i].Width / listWidth * pageLengthForDrawing + 4;

                // Keeps the lowest header bottom across all columns. For example, on paper with
                // MarginBounds.Y 100 and a 15-unit header, this gives 15 + 30 + 5 + 100 = 150.
                if (step_from_headers < size.Height + page_height + leftBorder + page.MarginBounds.Y) //save height for first row
                {
                    step_from_headers = size.Height + page_height + leftBorder + page.MarginBounds.Y;
                }
            }
        }

        /// <summary>
        /// Gets height of line
        /// </summary>
        /// <param name="graph">graphic panel of PrintDocument</param>
        /// <param name="listToPrint">ListView to print</param>
        /// <param name="itemIndex">Index of current item of listView</param>
        /// <param name="font">Font of items</param>
        /// <param name="img">Image of item</param>
        /// <param name="listLength">Length of all list</param>
        /// <param name="pageLengthForDrawing">Width of page for drawing</param>
        /// <returns></returns>
        private float GetLineHeight(Graphics graph, ListView listToPrint, int itemIndex, Font font, Image img, 
            float listLength, float pageLengthForDrawing)
        {
            // The item's image sits in the first cell, so only the first subitem's measuring width
            // is reduced by the image width. The reduction is cleared after the first pass.
            int deltaWidthForImage = 0;
            if (img != null)
            {
                deltaWidthForImage = img.Width;
            }
            float maxStringHeight = 0;
            // Each subitem j is measured in column j's share, with at most 80 units of height. The
            // tallest cell sets the row height.
            for (int j = 0; j < listToPrint.Items[itemIndex].SubItems.Count; j++)
            {
                SizeF size = new SizeF(0, 0);
                size = graph.MeasureString(listToPrint.Items[itemIndex].SubItems[j].Text, font,
                    new SizeF(listToPrint.Columns[j].Width / listLength * pageLengthForDrawing - 0.5f - deltaWidthForImage, 80), StringFormat.GenericTypographic);
                if (maxStringHeight < size.Height)
                {
                    maxStringHeight = size.Height;
                }

                deltaWidthForImage = 0;
            }

            // A row is never shorter than its item image, even when all texts are shorter.
            if (img != null && img.Height > maxStringHeight)
            {
                return img.Height;
            }
            return maxStringHeight;
        }

        /// <summary>
        /// Drawing table of listView items (only if ListView.View = Details)
        /// </summary>
        /// <param name="page">PrintPageEventArgs of current PrintDocument</param>
        /// <param name="listToPrint">ListView to print</param>
        /// <param name="maxStringHeight">Count of line height</param>
        /// <returns></returns>
        private bool DrawTable(PrintPageEventArgs page, ListView listToPrint, float maxStringHeight)
        {
            Graphics graph = page.Graphics;
            FontFamily family = new FontFamily(System.Drawing.Text.GenericFontFamilies.Monospace);
            int textFont = 10;
            Font font = new Font(family, textFont); 

            //header print
            float listWidth = 0;
            for (int i = 0; i < listToPrint.Columns.Count; i++)
            {
                listWidth += listToPrint.Columns[i].Width;
            }

            float page_width = page.PageSettings.PrinterSettings.DefaultPageSettings.HardMarginX;
            float page_height = page.PageSettings.PrinterSettings.DefaultPageSettings.HardMarginY;
            float leftBorder = 5;

            float pageLengthForDrawing = page.MarginBounds.Width - 4 * listToPrint.Columns.Count - 2 * page_width - 2 * leftBorder; 
            if (!printControl.PrintDoc.PrintController.IsPreview)
            {
                page_width = 0;
                page_height = 0;
            }
            // Item images are placed at the left margin's x position.
            float step_from_page_top = page.MarginBounds.X; //begin of columns

            // This fixed space above the bottom margin edge is never used for rows. DrawLogo draws
            // the logo so that it ends at that same edge.
            float maxPageLength = 70;
            SolidBrush myBrush = new SolidBrush(Color.Black);
            // Reset on every page, so the first grouped item on each page draws its group header
            // again.
            string groupHeader = null;

            // maxStringHeight is the running y position of the next row. It starts just below the
            // column headers and grows by each row's height plus 5.
            for (int i = numberHolder, count = listToPrint.Items.Count; i < count; i++)
            {
                int imgHeight = 0;
                int imgWidth = 0;
                Image imgToPrint = null;

                // A non-negative ImageIndex takes the image from the item's ImageList.
                if (listToPrint.Items[i].ImageIndex >= 0)
                {
                    imgToPrint = listToPrint.Items[i].ImageList.Images[listToPrint.Items[i].ImageIndex];
                    imgHeight = imgToPrint.Height;
                    imgWidth = imgToPrint.Width;
                }

                float maxStringHeight1 = GetLineHeight(graph, listToPrint, i, font, imgToPrint, listWidth, pageLengthForDrawing);

                // Offset that centres an image shorter than the row vertically in the row.
                float stepOfImgOnY = 0;
                if (imgHeight < maxStringHeight1)
                {
                    stepOfImgOnY = (maxStringHeight1 - imgHeight) / 2;
                }

                // A group header is drawn only when an item's group differs from the previously
                // drawn one.
                if (listToPrint.Items[i].Group != null && groupHeader != listToPrint.Items[i].Group.Header)
                {
                    // A header needs 75 units (a 40 gap, a 30 advance and the 5 row gap) on top of
                    // the row itself. If that would pass the bottom limit, the page ends before
                    // the header, so the header and its first row move to the next page together.
                    if (maxStringHeight + 75 + maxStringHeight1 + leftBorder > page.MarginBounds.Height + page.MarginBounds.Y + page_height - maxPageLength) // end of page drawing
                    {
                        // The page ends here. This item becomes the first one on the next page,
                        // and the frame is closed at the current y position.
                        numberHolder = i;
                        page.HasMorePages = true; // more page for printing

                        page_height += sortTypeLabelHeight; //label height added in each part of printing

                        // The frame starts 2.5 units above the header text and ends 5 units below
                        // the running y position. Its width is the sum of the column shares plus
                        // their 4-unit gaps.
                        graph.DrawRectangle(Pens.Black, leftBorder / 2 + page_width + page.MarginBounds.X,
                            leftBorder / 2 + page_height + page.MarginBounds.Y,
                            pageLengthForDrawing + 4 * listToPrint.Columns.Count, 
                            maxStringHeight + leftBorder / 2 - page.MarginBounds.Y - page_height);

                        return true;
                    }
                    // A 40-unit gap separates a new group from the previous group's rows on the
                    // same page, but not before the page's first header.
                    if (groupHeader != null)
                    {
                        maxStringHeight += 40;
                    }
                    Font headerFont = new Font(family, 12, FontStyle.Underline | FontStyle.Bold);
                    groupHeader = listToPrint.Items[i].Group.Header;
                    graph.DrawString(groupHeader, headerFont, myBrush, new PointF(page_width + page.MarginBounds.Left + leftBorder, maxStringHeight + leftBorder));
                    
                    maxStringHeight += 30;
                }

                // Page-break test for a plain row. For example, with MarginBounds.Y 100, Height
                // 900 and no hard margin, the limit is 930. A 20-unit row at y 910 needs 910 + 20
                // + 5 + 5 = 940, so it moves to the next page.
                if (maxStringHeight + maxStringHeight1 + 5 + leftBorder > page.MarginBounds.Height + page.MarginBounds.Y + page_height - maxPageLength) // end of page drawing
                {
                    numberHolder = i;
                    page.HasMorePages = true; // more page for printing

                    page_height += sortTypeLabelHeight; //label height added in each part of printing
                    
                    graph.DrawRectangle(Pens.Black, leftBorder / 2 + page_width + page.MarginBounds.X,
                        leftBorder / 2 + page_height + page.MarginBounds.Y,
                        pageLengthForDrawing + 4 * listToPrint.Columns.Count,
                        maxStringHeight + leftBorder / 2 - page.MarginBounds.Y - page_height);

                    return true;
                }

                if (imgToPrint != null)
                {
                    graph.DrawImage(imgToPrint, new PointF(page_width + step_from_page_top + leftBorder,
                        maxStringHeight + stepOfImgOnY));
                }

                // The first cell's text starts to the right of the item image.
                float stepAfterSubItem = imgWidth + page.MarginBounds.Left;

                for (int j = 0; j < listToPrint.Items[i].SubItems.Count; j++)
                {
                    ListViewItem.ListViewSubItem szItem = listToPrint.Items[i].SubItems[j];
                    Image imgInSubItem = null;
                    // A subitem whose Tag is an Image is drawn as that image instead of its text.
                    if (szItem.Tag != null && szItem.Tag is Image)
                    {
                        imgInSubItem = szItem.Tag as Image;
                    }
                    imgWidth = 0;
                    SizeF size = new SizeF(0, 0);
                    if (imgToPrint != null)
                    {
                        imgWidth = imgToPrint.Width;
                    }
                    if (imgInSubItem != null)
                    {
                        //label image in subitem of row
                        float stepOfImgOnYInSubItem = 0;
                        if (imgInSubItem.Height < maxStringHeight1)
                        {
                            stepOfImgOnYInSubItem = (maxStringHeight1 - imgInSubItem.Height) / 2;
                        }

                        // If the image is wider than the column share, only its left part is
                        // drawn, up to the share's width. In the first column the share is also
                        // reduced by the item image width.
                        float widthOfImage = listToPrint.Columns[j].Width / listWidth * pageLengthForDrawing - 0.5f - imgWidth;
                        if (widthOfImage < imgInSubItem.Width)
                        {
                            graph.DrawImage(imgInSubItem, page_width + stepAfterSubItem + leftBorder,
                                maxStringHeight + stepOfImgOnYInSubItem + leftBorder,
                                new Rectangle(0, 0, (int)(widthOfImage), imgInSubItem.Height),
                                GraphicsUnit.Pixel);
                        }
                        else
                        {
                            graph.DrawImage(imgInSubItem, page_width + stepAfterSubItem + leftBorder,
                                maxStringHeight + stepOfImgOnYInSubItem + leftBorder,
                                imgInSubItem.Width,
                                imgInSubItem.Height);
                        }
                    }
                    else
                    {
                        size = graph.MeasureString(szItem.Text, font,
                        new SizeF(listToPrint.Columns[j].Width / listWidth * pageLengthForDrawing - 0.5f - imgWidth, 80), StringFormat.GenericTypographic);

                        // Text is centred vertically in the row, using the row height from
                        // GetLineHeight.
                        float stringOnY = (maxStringHeight1 - size.Height) / 2;
                        graph.DrawString(szItem.Text, font, myBrush, new RectangleF(
                            new PointF(page_width + stepAfterSubItem + leftBorder, maxStringHeight + stringOnY + leftBorder),
                            new SizeF(size.Width + 0.5f, size.Height + 0.1f)), StringFormat.GenericTypographic);
                    }

                    // Removing the image offset after the first cell makes later cells start
                    // exactly at their column boundaries. For example, with a 16-wide image and a
                    // 157 share, the second cell starts at Left + 16 - 16 + 161 = Left + 161.
                    if (imgToPrint != null)
                    {
                        stepAfterSubItem -= imgToPrint.Width; //for other rows
                    }
                    // Cleared so that later cells do not reduce their width by the image width.
                    imgToPrint = null;
                    stepAfterSubItem += listToPrint.Columns[j].Width / listWidth * pageLengthForDrawing + 4;
                }

                maxStringHeight += (maxStringHeight1 + 5); // step for new row
            }

            // Reached only when all remaining items fit on this page. The frame is then drawn
            // around everything printed on it.
            page_height += sortTypeLabelHeight; //label height added in each part of printing

            graph.DrawRectangle(Pens.Black, leftBorder / 2 + page_width + page.MarginBounds.X,
                        leftBorder / 2 + page_height + page.MarginBounds.Y,
                        pageLengthForDrawing + 4 * listToPrint.Columns.Count,
                        maxStringHeight + leftBorder / 2 - page.MarginBounds.Y - page_height);

            // False tells PrintListView that no page break happened, so it can reset the row
            // index.
            return false;
        }
        
        /// <summary>
        /// Drawing logo and copyright text on current page
        /// </summary>
        /// <param name="page">PrintPageEventArgs of current PrintDocument</param>
        /// <param name="copyrightText">Text of copyright string</param>
        /// <param name="copyrightHeight">Output height of bottom string</param>
        protected void DrawLogo(PrintPageEventArgs page, string copyrightText, out float copyrightHeight)
        {
            FontFamily family = new FontFamily(System.Drawing.Text.GenericFontFamilies.Monospace);
            float textFont = 7; // 8 but it is larger than Logo size with 200 symbols

            Font font = new Font(family, textFont);

            Graphics graph = page.Graphics;
            SolidBrush myBrush = new SolidBrush(Color.Black);

            Bitmap img = Resources.ValnotixLogo;
            float page_width = page.PageSettings.PrinterSettings.DefaultPageSettings.HardMarginX;
            float page_height = page.PageSettings.PrinterSettings.DefaultPageSettings.HardMarginY;

            if (!printControl.PrintDoc.PrintController.IsPreview)
            {
                page_width = 0;
                page_height = 0;
            }

            float leftBorder = 5;

            SizeF size = graph.MeasureString(copyrightText, font);
            // The font shrinks in 0.5 steps until the text is narrower than the margin width minus
            // the logo width, also minus both hard margins in preview.
            while (size.Width >= (page.MarginBounds.Width - 2f * page_width - img.Width) && textFont > 0)
            {
                textFont -= 0.5f;
                font = new Font(family, textFont);
                size = graph.MeasureString(copyrightText, font);
            }

            float imageHeight = size.Height + 25;

            if (!printControl.PrintDoc.PrintController.IsPreview)
            {
                imageHeight += 15;
            }

            // A logo taller than the band is scaled in proportion to the band height. For example,
            // a 200x100 logo with a 40-unit band becomes 80x40. A shorter logo keeps its size.
            if (img.Height > imageHeight)
            {
                Size max = new Size((int)(img.Width * imageHeight / img.Height), (int)imageHeight);
                img = new Bitmap(img, max);
            }

             // The band ends at the bottom margin edge, also shifted by the hard margin in
             // preview.
             PointF logoPoint = new PointF(page_width + page.MarginBounds.Left + leftBorder,
                                            page.MarginBounds.Height + page.MarginBounds.Y + page_height - imageHeight);
            

            graph.DrawImage(img, new RectangleF(logoPoint, img.Size));
            graph.DrawString(copyrightText, font, myBrush, new PointF(page_width + page.MarginBounds.Left + leftBorder + img.Width,
                                    page.MarginBounds.Height + page.MarginBounds.Y + page_height - imageHeight - 1));

            // Reports the band height. This is the full band even when the logo is smaller.
            copyrightHeight = imageHeight;
        }

        /// <summary>
        /// Drawing sort (order) type on current page
        /// </summary>
        /// <param name="page">PrintPageEventArgs of current PrintDocument</param>
        /// <param name="sortName">Name of sort to string</param>
        private void DrawSortType(PrintPageEventArgs page, string sortName)
        {
            // Sets the vertical offset that DrawColumnsNames and DrawTable use to place their
            // content below this label, so this method must run before them.
            sortTypeLabelHeight = 30;

            Graphics graph = page.Graphics;
            FontFamily family = new FontFamily(System.Drawing.Text.GenericFontFamilies.Monospace);
            int textFont = 10;

            Font font = new Font(family, textFont);
            SolidBrush myBrush = new SolidBrush(Color.Black);

            float page_width = page.PageSettings.PrinterSettings.DefaultPageSettings.HardMarginX;
            float page_height = page.PageSettings.PrinterSettings.DefaultPageSettings.HardMarginY;

            if (!printControl.PrintDoc.PrintController.IsPreview)
            {
                page_width = 0;
                page_height = 0;
            }

            float leftBorder = 5;

            string text = Resources.stringView + ": " + sortName;

            // The label is drawn at the top of the page, above the top margin, at the hard-margin
            // y position in preview and at 0 on paper.
            graph.DrawString(text, font, myBrush, new PointF(page_width + page.MarginBounds.Left + leftBorder,
                                    page_height));
        }

        /// <summary>
        /// Drawing ListView
        /// </summary>
        /// <param name="listToPrint">List View to print</param>
        /// <param name="page">PrintPageEventArgs of current PrintDocument</param>
        /// <param name="copyrightText">Text of copyright string</param>
        /// <param name="sortName">Name of sort to string</param>
        /// <returns></returns>
        protected Boolean PrintListView(ListView listToPrint, PrintPageEventArgs page, 
            string copyrightText, string sortName)
        {
            // The view label goes first, because it sets sortTypeLabelHeight, which the header and
            // table drawing use.
            DrawSortType(page, sortName);
            
            float maxStringHeight;
            DrawLogo(page, copyrightText, out maxStringHeight);

            float imgColColumnLenght;
            float stepUp = 0;
            
            DrawColumnsNames(page, listToPrint, ref stepUp, out imgColColumnLenght);

            // The first row starts 20 units below the lowest header bottom.
            float stepFromHeaders = stepUp + 20;

            // When DrawTable breaks the page, HasMorePages stays true and numberHolder is left
            // pointing at the first row of the next page.
            if (DrawTable(page, listToPrint, stepFromHeaders))
            {
                return true;
            }

            // The last page is done, so the row index is reset for the next print job and the
            // document is told to stop.
            numberHolder = 0;
            page.HasMorePages = false;
            return true;
        }
    }
}
