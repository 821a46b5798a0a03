/*
 * Internal fields describing one map: its name, image name, layer groups, layer numbers and names,
 * map type, and search group indices, with counts kept next to the arrays.
 */
namespace MapEngine
{
    public class SingleMapInfo
    {
        internal string m_name;
		internal string m_image_name;
		internal uint m_groups_qty;
		internal ManGroupInfo [] m_layers_group_info;
		internal uint m_layers_qty;
		internal uint [] m_abs_lays_no;
        internal string[] m_lays_names;
		internal MapType m_map_type;
		internal short m_search_groups_qty;
		internal uint [] m_group_indices;
    }
}
