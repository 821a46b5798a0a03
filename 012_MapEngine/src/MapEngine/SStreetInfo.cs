/*
 * Plain record that places a street by map, layer, cell and index within the cell, plus its name.
 */
namespace MapEngine
{
    public class SStreetInfo
    {
        public uint map_id;
        public uint layer_id;
        public uint cell_number;
        public uint number_in_cell;
        public string name;
    }
}
