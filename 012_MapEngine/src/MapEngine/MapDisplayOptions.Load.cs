/*
 * Reads the saved display options back at start-up. The grid and isoline switches go into the
 * native vector-map options through the pointer. The vertical exaggeration and colour map go
 * straight to the topographic side through MapEngineWrapper. Each value is applied on its own, so
 * one missing or bad entry does not stop the others.
 */
using System;
using System.Xml;
using System.IO;

namespace MapEngine
{
    public partial class MapDisplayOptions
    {
        /// <summary>
        /// Applies the MapOptions saved in MapSession.xml; a missing file or value keeps the
        /// constructed default.
        /// </summary>
        private unsafe void Load()
        {
            // DataFolder ends with a backslash, so plain concatenation gives the full path.
            string map_session_filename = MapEngine2.DataFolder + @"MapSession.xml";
            if (!File.Exists(map_session_filename))
                return;
            XmlDocument session_doc = new XmlDocument();
            session_doc.Load(map_session_filename);
            // The path is relative to the root element; without this section nothing is changed.
            XmlNode map_options = session_doc.DocumentElement.SelectSingleNode("MapDisplayOptions/MapOptions");
            if (map_options == null)
                return;
            bool flag;
            double value;
            XmlNode node = map_options.SelectSingleNode("MapGridVisible");
            // TryParse leaves an unparseable value unapplied instead of throwing.
            if (node != null && bool.TryParse(node.InnerText, out flag))
                m_vector_map_options->map_grid_visible = flag;
            node = map_options.SelectSingleNode("IsolinesVisible");
            if (node != null && bool.TryParse(node.InnerText, out flag))
                m_vector_map_options->isolines_visible = flag;
            node = map_options.SelectSingleNode("VerticalExaggeration");
            if (node != null && double.TryParse(node.InnerText, out value))
                MapEngineWrapper.TopoSetExaggeration(value);
            node = map_options.SelectSingleNode("ColorMap");
            if (node != null && bool.TryParse(node.InnerText, out flag))
                MapEngineWrapper.TopoSetColorMap(flag);
        }
    }
}
