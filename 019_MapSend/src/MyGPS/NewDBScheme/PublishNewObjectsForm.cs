/*
 * Lists the geocaches among the objects copied to the PC, all checked at first, and publishes the
 * checked ones one after another through modal PublishGeocache dialogs. The Publish button is
 * enabled only while at least one item is checked.
 */
using System;
using System.Windows.Forms;

using MapSend.Geocaches;
using MapSend.Utils;
using UserObjectsBase;

namespace MapSend.MyGPS.NewDBScheme
{
    /// <summary>
    /// Lists the new geocaches just copied from the unit and publishes the checked ones on the
    /// geocaching site (PublishGeocache, signed in with the profile's geocaching login).
    /// </summary>
    public partial class PublishNewObjectsForm : DevComponents.DotNetBar.Office2007Form
    {
        private MapSendContext context;

        public PublishNewObjectsForm(MapSendContext context, UserObjectsList objectsCopiedToVP)
        {
            InitializeComponent();

            this.context = context;

            if (objectsCopiedToVP != null)
            {
                foreach (UserObjectsList.UserObjectInfo info in objectsCopiedToVP.Items)
                {
                    // Objects of other kinds in the copied list are skipped.
                    Geocache geocache = info.userObject as Geocache;
                    if (geocache == null)
                        continue;
                    ListViewItem item = new ListViewItem(new string[] { geocache.Name, geocache.WaypointName });
                    // The Tag carries the geocache to the click handler.
                    item.Tag = geocache;
                    item.Checked = true;
                    listViewCaches.Items.Add(item);
                }
            }
            // With a null list or no geocaches, the list is empty and the button stays disabled.
            buttonPublish.Enabled = listViewCaches.CheckedItems.Count > 0;
        }

        private void buttonPublish_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewCaches.CheckedItems)
            {
                Geocache geocache = (Geocache)item.Tag;
                PublishGeocache publish = new PublishGeocache(geocache, context.MyProfile.GeocachingLogin,
                    context.MyProfile.GeocachingPassword, geocache.PlacedBy);
                // Modal, so the next cache's dialog opens only after this one closes.
                publish.ShowDialog();
                // Unchecked whatever the dialog returned; ItemChecked then updates the button.
                item.Checked = false;
            }
        }

        private void listViewCaches_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            buttonPublish.Enabled = listViewCaches.CheckedItems.Count > 0;
        }
    }
}
