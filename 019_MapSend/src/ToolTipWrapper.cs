using System.Drawing;
using DevComponents.DotNetBar;
using MapEngine;
using MapSend.Multimedia;
using MapSend.Utils;

namespace MapSend
{
    /// <summary>
    /// The tooltip of the main map: shows what lies under the pointer (a text, a user object, a
    /// contact's address, a media file, a map object, the RMP frame) at a screen position. Links
    /// in the tooltip open in the browser.
    /// </summary>
    public class ToolTipWrapper
    {
        private SuperTooltip toolTip;
        private MainMapView mapView;
        private MapSendContext mapsendContext;

        public ToolTipWrapper(MainMapView mapView, MapSendContext mapsendContext)
        {
            this.mapView = mapView;
            this.mapsendContext = mapsendContext;

            toolTip = new SuperTooltip();
            toolTip.MarkupLinkClick += new MarkupLinkClickEventHandler(OnMarkupLinkClick);
            // Shown only when the inspection asks for it, never by hovering the map itself.
            toolTip.Enabled = false;
            toolTip.MinimumTooltipSize = new Size(30, 20);
            toolTip.MaximumWidth = 350;
            toolTip.DefaultFont = new Font(new FontFamily("Arial"), 10.0F, FontStyle.Regular);
            toolTip.CheckTooltipPosition = false;
        }

        public bool IsVisible
        {
            get { return toolTip.IsTooltipVisible; }
        }

        /// <summary>
        /// Whether the pointer is on the tooltip (to read it or click its link).
        /// </summary>
        public bool IsMouseOverTooltip
        {
            get { return toolTip.SuperTooltipControl != null && Common.IsMouseOverWindow(toolTip.SuperTooltipControl.Handle); }
        }

        public void Hide()
        {
            toolTip.HideTooltip();
        }

        public bool ShowText(string text, Point position)
        {
            SuperTooltipInfo info = new SuperTooltipInfo();
            info.BodyText = text;
            return Show(info, position);
        }

        public bool ShowBalloon(RmpFrame rmpFrame, Point position, string providerName)
        {
            return Show(ToolTipCreator.CreateRmpObjTip(rmpFrame, providerName), position);
        }

        public bool ShowBalloon(MapObjectInfoBase mapObjInfo, Point position)
        {
            AddressObjectInfo address = mapObjInfo as AddressObjectInfo;
            if (address != null)
                return Show(ToolTipCreator.CreateAddressObjTip(address), position);
            return Show(ToolTipCreator.CreateMapObjTip(mapObjInfo as CommonMapObjectInfo), position);
        }

        public bool ShowMedia(MediaContainer.MediaItem mediaItem, Point position)
        {
            SuperTooltipInfo info = ToolTipCreator.CreateMultimediaTip(mediaItem.name, mapsendContext.UserObjectsManager, mediaItem.GetPictureSize());
            info.BodyImage = mediaItem.GetSmallPicture();
            return Show(info, position);
        }

        public bool ShowAddressBook(UserObjectsBase.Contact contact, UserObjectsBase.Address address, Point position)
        {
            return Show(ToolTipCreator.CreateAddressBookTip(contact, address, mapsendContext.CommonIconsListSmall), position);
        }

        public bool ShowLocalUserObject(UserObjectHolder holder, Point position)
        {
            return Show(ToolTipCreator.CreateUserObjTip(holder, mapsendContext.CommonIconsListSmall, mapsendContext.UserObjectsManager), position);
        }

        public bool ShowCachedUserObject(UDSCachedData cachedData, Point position)
        {
            return Show(ToolTipCreator.CreateUserObjTip(cachedData, mapsendContext.CommonIconsListSmall), position);
        }

        public bool ShowMapObject(CommonMapObjectInfo mapObjectInfo, Point position)
        {
            return Show(ToolTipCreator.CreateMapObjTip(mapObjectInfo), position);
        }

        /// <summary>
        /// False when there is nothing to show.
        /// </summary>
        private bool Show(SuperTooltipInfo info, Point position)
        {
            if (info == null)
                return false;
            if (info.BodyText != null)
                info.BodyText = info.BodyText.Replace("&", "&&");
            toolTip.SetSuperTooltip(mapView, info);
            toolTip.ShowTooltip(mapView, position);
            return true;
        }

        private void OnMarkupLinkClick(object sender, MarkupLinkClickEventArgs e)
        {
            Common.ShellExecute(e.HRef);
        }
    }
}
