/*
 * Shows a tooltip for the ListView sub-item under the mouse after a half-second delay. Mouse move
 * and item hover both call UpdateToolTip. It hit-tests the cursor and, when the sub-item changes,
 * hides any shown tooltip, stores the new sub-item with its text and starts the timer. The timer's
 * tick shows the stored text. The text comes from GetTextEventHandler when subscribed, otherwise
 * from the column header plus the cell text. Clicks, mouse-down and double-clicks hide the
 * tooltip, mouse leave only stops the timer, and Dispose detaches everything.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace MapSend.Utils
{
    class ToolTipProvider
    {
        private ListView list;
        private ToolTip toolTip;
        private System.Windows.Forms.Timer tooltipDisplayDelay;
        private string lastText;
        /// <summary>
        /// The sub-item whose tooltip is pending or shown; null means none. HideSubItemTooltip
        /// relies on it to know whether anything needs hiding.
        /// </summary>
        private ListViewItem.ListViewSubItem lastSubItem;

        /// <summary>Provides text to the tooltip</summary>
        public event TextEventHandler GetTextEventHandler;

        private void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            HideSubItemTooltip();
        }

        public ToolTipProvider(ListView list)
        {
            this.list = list;

            list.MouseDoubleClick += new MouseEventHandler(OnMouseDoubleClick);
            list.MouseMove += new MouseEventHandler(OnMouseMove);
            list.ItemMouseHover += new ListViewItemMouseHoverEventHandler(OnItemMouseHover);
            list.MouseLeave += new EventHandler(OnMouseLeave);
            list.MouseDown += new MouseEventHandler(OnMouseDown);
            list.MouseClick += new MouseEventHandler(OnMouseClick);

            toolTip = new ToolTip();

            tooltipDisplayDelay = new System.Windows.Forms.Timer();
            // Delay in milliseconds before a tooltip appears.
            tooltipDisplayDelay.Interval = 500;
            tooltipDisplayDelay.Tick += new EventHandler(tooltipDisplayDelay_Tick);
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            UpdateToolTip();
        }

        private void OnItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            UpdateToolTip();
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            // Only stops a pending show; a tooltip already visible stays up.
            tooltipDisplayDelay.Stop();
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            HideSubItemTooltip();
        }

        private void OnMouseClick(object sender, MouseEventArgs e)
        {
            HideSubItemTooltip();
        }

        private void tooltipDisplayDelay_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire once per UpdateToolTip.
            tooltipDisplayDelay.Stop();
            if (lastSubItem != null)
            {
                ShowSubItemTooltip();
            }
        }

        private void UpdateToolTip()
        {
            Point p = list.PointToClient(Cursor.Position);
            ListViewHitTestInfo hit = list.HitTest(p);
            ListViewItem.ListViewSubItem subItem = hit.SubItem;

            // Movement inside the same cell, or across empty space (both null), does not restart
            // the delay.
            if (subItem == lastSubItem) return;

            ListViewItem item = hit.Item;

            HideSubItemTooltip();

            lastSubItem = subItem;
            if (GetTextEventHandler != null)
                lastText = GetTextEventHandler(subItem, item);
            else
                lastText = GetText(subItem, item);

            // Over empty space the text is still computed, but no timer starts.
            if (subItem != null) tooltipDisplayDelay.Start();
        }

        private void ShowSubItemTooltip()
        {
            if (lastSubItem == null) return;

            Point p = list.PointToClient(Cursor.Position);
            // Moves the tooltip below the cursor image, e.g. a 32-pixel cursor with hotspot Y 0
            // gives an offset of 34 pixels.
            p.Y += 2 + list.Cursor.Size.Height - list.Cursor.HotSpot.Y;
            toolTip.Show(lastText, list, p);
        }

        public void Dispose()
        {
            // Removing a newly created delegate works because delegates compare equal by target
            // and method.
            list.MouseDoubleClick -= new MouseEventHandler(OnMouseDoubleClick);
            list.MouseMove -= new MouseEventHandler(OnMouseMove);
            list.ItemMouseHover -= new ListViewItemMouseHoverEventHandler(OnItemMouseHover);
            list.MouseLeave -= new EventHandler(OnMouseLeave);
            list.MouseDown -= new MouseEventHandler(OnMouseDown);
            list.MouseClick -= new MouseEventHandler(OnMouseClick);
            tooltipDisplayDelay.Stop();
            tooltipDisplayDelay.Dispose();
            toolTip.Dispose();
            lastText = null;
            lastSubItem = null;
        }

        private void HideSubItemTooltip()
        {
            if (lastSubItem == null) return;

            toolTip.Hide(list);
            lastText = null;
            lastSubItem = null;
        }

        private string GetText(ListViewItem.ListViewSubItem subItem, ListViewItem item)
        {
            if (subItem == null)
                return null;

            // Counts the sub-items before the match; index 0 is the item's own first column.
            int iCol = 0;
            //Find the column identifier of the subitem.
            foreach (ListViewItem.ListViewSubItem si in item.SubItems)
            {
                if (si == subItem)
                    break;
                iCol++;
            }

            // Sub-items beyond the defined columns get no tooltip.
            if (iCol < 0 || iCol >= list.Columns.Count)
                return null;

            // A French UI culture gets a space before the colon, e.g. "Name : value" instead of
            // "Name: value".
            string sep = Thread.CurrentThread.CurrentUICulture.Name.ToLower() == "fr-fr" ? " : " : ": ";
            return list.Columns[iCol].Text + sep + subItem.Text;
        }

        public delegate string TextEventHandler(ListViewItem.ListViewSubItem subItem, ListViewItem item);
    }
}
