using System.Collections.Generic;
using System.Windows.Forms;
using MapEngine;
using MapSend.Contacts;

namespace MapSend
{
    /// <summary>
    /// The contact tool: a left click opens the contact dialog with the point clicked as the home
    /// address, for a new contact or for the contact given (the address book's "pin address").
    /// The address around the point is filled in when a map object there tells it.
    /// </summary>
    public class PlaceContactListener : BaseInstrumentListener
    {
        private UserObjectsBase.Contact contact;

        public PlaceContactListener(MainMapView view, MapSendContext context)
            : this(view, context, null)
        {
        }

        public PlaceContactListener(MainMapView view, MapSendContext context, UserObjectsBase.Contact contact)
            : base(view, context)
        {
            this.contact = contact;
        }

        public override Cursor MouseCursor
        {
            get { return Cursors.Cross; }
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                MPoint3D point = mainMapView.MapView.inspectionTool.GetCoordinates(e.Location);
                if (point.IsValid())
                {
                    AddressData address = null;
                    List<InspectionInfoBase> objects = mainMapView.MapView.inspectionTool.ExecuteObjectsInspection(
                        e.Location, 1, InspectionTool.ObjectsType.MapObjectsOnly);
                    if (objects.Count > 0 && objects[0].mapObjectInfo != null)
                    {
                        address = objects[0].mapObjectInfo.GetInspectionData();
                        objects[0].mapObjectInfo.Dispose();
                    }
                    ContactCreate form = new ContactCreate(mapsendContext, point.pos, true, contact, address);
                    form.StartPosition = FormStartPosition.CenterScreen;
                    form.ShowDialog();
                }
                return;
            }
            base.OnMouseDown(sender, e);
        }

        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
        }
    }
}
