using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace VantagePointLite
{
    /// <summary>
    /// How the .resx files hold a ListViewGroup (UpdatesListForm.resx, listViewUpdates.Groups..):
    /// read back, it turns into a ListViewGroup with the stored name, header and alignment. Mono's
    /// own ListViewGroup comes back from its serialized form without an item list and then can't
    /// be added to a ListView.
    /// </summary>
    [Serializable]
    internal sealed class SerializedListViewGroup : ISerializable, IObjectReference
    {
        private string name;
        private string header;
        private HorizontalAlignment headerAlignment;

        private SerializedListViewGroup(SerializationInfo info, StreamingContext context)
        {
            name = info.GetString("Name");
            header = info.GetString("Header");
            headerAlignment = (HorizontalAlignment)info.GetInt32("HeaderAlignment");
        }

        public object GetRealObject(StreamingContext context)
        {
            ListViewGroup group = new ListViewGroup(header, headerAlignment);
            group.Name = name;
            return group;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", name);
            info.AddValue("Header", header);
            info.AddValue("HeaderAlignment", (int)headerAlignment);
        }
    }
}
