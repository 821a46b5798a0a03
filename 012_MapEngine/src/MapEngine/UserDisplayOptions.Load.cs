/*
 * Reads the saved visibility flags from the session file and applies each through its property
 * setter. A flag is applied only when its element exists and its text parses as a boolean;
 * otherwise the property keeps its current value.
 */
using System;
using System.Xml;
using System.IO;

namespace MapEngine
{
    public partial class UserDisplayOptions
    {
        /// <summary>
        /// Applies the UserOptions saved in MapSession.xml through the properties, so the native
        /// flags follow; a missing file or value keeps the default.
        /// </summary>
        private void LoadUserDisplayOptions()
        {
            // The name is appended with no separator, so DataFolder must already end with one.
            string map_session_filename = MapEngine2.DataFolder + @"MapSession.xml";
            if (!File.Exists(map_session_filename))
                return;
            XmlDocument session_doc = new XmlDocument();
            session_doc.Load(map_session_filename);
            // The path is relative to the root element, so UserOptions must sit in
            // MapDisplayOptions directly under the root.
            XmlNode user_options = session_doc.DocumentElement.SelectSingleNode("MapDisplayOptions/UserOptions");
            if (user_options == null)
                return;
            bool flag;
            if (ReadFlag(user_options, "GeocachesVisible", out flag)) GeocachesVisible = flag;
            if (ReadFlag(user_options, "GeocacheLabelsVisible", out flag)) GeocacheLabelsVisible = flag;
            if (ReadFlag(user_options, "WayPointsVisible", out flag)) WayPointsVisible = flag;
            if (ReadFlag(user_options, "WaypointLabelsVisible", out flag)) WaypointLabelsVisible = flag;
            if (ReadFlag(user_options, "UserPOIsVisible", out flag)) UserPOIsVisible = flag;
            if (ReadFlag(user_options, "RoutesVisible", out flag)) RoutesVisible = flag;
            if (ReadFlag(user_options, "TracksVisible", out flag)) TracksVisible = flag;
        }

        private static bool ReadFlag(XmlNode parent, string name, out bool flag)
        {
            flag = false;
            XmlNode node = parent.SelectSingleNode(name);
            // bool.TryParse ignores case: "True" gives true, but "1" or "yes" fails, so the flag
            // is skipped.
            return node != null && bool.TryParse(node.InnerText, out flag);
        }
    }
}
