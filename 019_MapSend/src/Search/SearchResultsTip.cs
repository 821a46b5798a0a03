/*
 * Shows a delayed rich tooltip for the list item under the mouse in a results view. The owner
 * reports every mouse move through MouseMoved. When the hovered item changes, any open tip is
 * hidden, and a 500 ms timer starts if the item's Tag is a POI map object or a user object holder.
 * When the timer fires, TimerTick builds the tip from that Tag with ToolTipCreator and shows it
 * near the last reported position. Links clicked inside the tip are passed to Common.ShellExecute.
 */
using System;
using DevComponents.Editors;
using System.Windows.Forms;
using System.Drawing;
using MapSend.Utils;
using DevComponents.DotNetBar;

namespace MapSend.Search
{
    public class SearchResultsTip
    {
        private SuperTooltip toolTip;
        private UserControl view;

        private Timer timer;
        private IconsImageListCommon imageList;

        /// <summary>
        /// Holds the last mouse position given to MouseMoved; it starts far off at -100000 until
        /// the first move arrives.
        /// </summary>
        public Point position;
        /// <summary>
        /// The hovered item is compared by reference, so moving within the same item neither hides
        /// the tip nor restarts the timer.
        /// </summary>
        private ListViewItem item;

        private UserObjectsBase.UserObjectsManager userObjectsManager;

        public SearchResultsTip(UserControl view, MapSend.Utils.IconsImageListCommon imageList, UserObjectsBase.UserObjectsManager userObjectsManager)
        {
            this.view = view;
            this.imageList = imageList;
            this.userObjectsManager = userObjectsManager;

            toolTip = new SuperTooltip();
            toolTip.MarkupLinkClick += new MarkupLinkClickEventHandler(toolTip_MarkupLinkClick);

            toolTip.Enabled = false;
            toolTip.MinimumTooltipSize = new System.Drawing.Size(30, 20);
            toolTip.MaximumWidth = 350;
            toolTip.DefaultFont = new Font(new FontFamily("Arial"), 10.0F, FontStyle.Regular);
            toolTip.CheckTooltipPosition = false;

            position.X = -100000;
            position.Y = -100000;

            timer = new Timer();
            // Sets a 500 ms hover delay; TimerTick stops the timer on its first tick, so it fires
            // once per start.
            timer.Interval = 500;
            timer.Tick += new EventHandler(TimerTick);
        }

        public bool IsTooltipVisible
        {
            get
            {
                return toolTip.IsTooltipVisible;
            }
        }

        public void Hide()
        {
            // Stopping the timer before hiding keeps a pending tick from showing a tip for the
            // item that was just left.
            timer.Stop();
            toolTip.HideTooltip();
        }

        public void MouseMoved(Point newPosition, ListViewItem newItem)
        {
            MapEngine.CommonMapObjectInfo mapObjectInfo;
            MapSend.Utils.UserObjectHolder userObjectHolder;
            // While the mouse is over the open tip itself, nothing changes, so the user can move
            // onto the tip and click a link without it closing.
            if (toolTip.SuperTooltipControl != null && Common.IsMouseOverWindow(toolTip.SuperTooltipControl.Handle))
                return;
                    
            bool needToStartTimer = false;
            if (!object.ReferenceEquals(this.item, newItem))
            {
                Hide();
                this.item = newItem;
                if (item != null)
                {
                    mapObjectInfo = item.Tag as MapEngine.CommonMapObjectInfo;
                    // Only POI map objects start the timer; a CommonMapObjectInfo tag that is not
                    // a POI gets no tip.
                    if (mapObjectInfo != null && mapObjectInfo.IsPOIObj())
                        needToStartTimer = true;
                    
                    userObjectHolder = item.Tag as MapSend.Utils.UserObjectHolder;
                    if (userObjectHolder != null)
                        needToStartTimer = true;
                }
            }

            if (needToStartTimer)
                timer.Start();
            // The position is updated on every move, even when the item is unchanged, so the tip
            // appears where the mouse is when the timer fires.
            position = newPosition;
            return;
        }

        private bool ShowUserObject(MapSend.Utils.UserObjectHolder userObjectHolder)
        {
            // A null or uninitialized holder shows nothing and reports false.
            if (userObjectHolder == null || !userObjectHolder.Initialized)
                return false;

            Point pos = position;
            // The tip is offset 10 units from the mouse, so a move at (200, 50) places it at (210,
            // 60); map objects use an offset of 5 instead.
            pos.X += 10;
            pos.Y += 10;
            SuperTooltipInfo info = MapSend.Utils.ToolTipCreator.CreateUserObjTip(userObjectHolder, imageList, userObjectsManager);
            if (info == null)
                return false;
            // Every ampersand in the body is doubled before display, so "Fish & Chips" becomes
            // "Fish && Chips".
            info.BodyText = info.BodyText.Replace("&", "&&");
            toolTip.SetSuperTooltip(view, info);
            toolTip.ShowTooltip(view, pos);
            return true;
        }

        private bool ShowMapObject(MapEngine.CommonMapObjectInfo mapObjectInfo)
        {
            if (mapObjectInfo == null)
                return false;

            Point pos = position;
            pos.X += 5;
            pos.Y += 5;
            SuperTooltipInfo info = MapSend.Utils.ToolTipCreator.CreateMapObjTip(mapObjectInfo);
            if (info == null)
            {
                return false;
            }
            info.BodyText = info.BodyText.Replace("&", "&&");
            toolTip.SetSuperTooltip(view, info);
            toolTip.ShowTooltip(view, pos);
            return true;
        }

        private void toolTip_MarkupLinkClick(object sender, MarkupLinkClickEventArgs e)
        {
            MapSend.Utils.Common.ShellExecute(e.HRef);
        }

        private void TimerTick(object sender, EventArgs e)
        {
            // Stopping here makes the timer fire once; item is the last one set by MouseMoved, and
            // it is non-null because the timer only starts for a non-null item.
            timer.Stop();

            MapEngine.CommonMapObjectInfo mapObjectInfo = item.Tag as MapEngine.CommonMapObjectInfo;
            if (mapObjectInfo != null)
                ShowMapObject(mapObjectInfo);

            MapSend.Utils.UserObjectHolder userObjectHolder = item.Tag as MapSend.Utils.UserObjectHolder;
            if (userObjectHolder != null)
                ShowUserObject(userObjectHolder);
        }
                        
    }
}
