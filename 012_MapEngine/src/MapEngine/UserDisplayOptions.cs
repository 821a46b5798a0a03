/*
 * Controls which kinds of user objects and labels are drawn by setting bits in the visFlagsVector
 * of a UserDisplayData block that it borrows and does not free. Each of five categories has a
 * managed visible field and a native bit: waypoints 1, geocaches 2, user POIs 4, routes 32, tracks
 * 64. A set bit means hidden. A stable-condition flag per category decides whether the property
 * setter writes through to the bit or only records the user's choice. Dispose saves the managed
 * choices and the two label bits to MapSession.xml and leaves the block alone.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using ThreadsInteraction;

namespace MapEngine
{
    public partial class UserDisplayOptions : IDisposable
    {
        /// <summary>
        /// Borrowed pointer, usually from UserDataDisplayContainer.GetNativeObject; it must outlive
        /// this object, because Dispose reads it through the label properties.
        /// </summary>
        unsafe private UserDisplayData* userDisplayData;

        /// <summary>
        /// The user's chosen visibility, which is what gets saved; while a category is unstable,
        /// this can differ from the native bit.
        /// </summary>
        private bool geocachesVisible;
        private bool wayPointsVisible;
        private bool userPOIsVisible;
        private bool routesVisible;
        private bool tracksVisible;

        /// <summary>
        /// When false, the property setters update only the managed field and leave the native bit
        /// to SetXxxStableCondition.
        /// </summary>
        private bool geocachesStableCondition;
        private bool wayPointsStableCondition;
        private bool userPOIsStableCondition;
        private bool routesStableCondition;
        private bool tracksStableCondition;

        unsafe public UserDisplayOptions(UserDisplayData* userDisplayData)
        {
            this.userDisplayData = userDisplayData;
            
            // These defaults are set before LoadUserDisplayOptions runs; the constructor itself
            // writes no native bits.
            geocachesVisible = true;
            wayPointsVisible = true;
            userPOIsVisible = true;
            routesVisible = true;
            tracksVisible = true;

            geocachesStableCondition = true;
            wayPointsStableCondition = true;
            userPOIsStableCondition = true;
            routesStableCondition = true;
            tracksStableCondition = true;

            LoadUserDisplayOptions();
        }

    
        #region IDisposable Members...

        /// <summary>
        /// Only saves, because the native block belongs to whoever passed it in.
        /// </summary>
        private void DisposeUserDisplayOptions()
        {
            SaveUserDisplayOptions();
        }

        private void DestroyOptions()
        {
            DisposeUserDisplayOptions();
        }

        #endregion

        #region FrontID Property - ID of the object to be displayed upper all others
        /// <summary>
        /// Write-only; the value goes straight into the block's front_object.
        /// </summary>
        public unsafe int FrontID
        {
            set
            {
                userDisplayData->front_object = value;
            }
        }
        #endregion

        #region Methods, allowing display of the objects of some type when the object changes it's visibility.
        /* The main purpose is to allow automatic hide/show of an object type whose visibility is changed when
         * this object is added or deleted.*/
        unsafe public void SetWayPointsStableCondition(bool stable, bool visible)
        {
            // The bit always follows the visible argument. The managed choice is only overwritten
            // when stable is true, so a temporary change made with stable false is not saved.
            wayPointsStableCondition = stable;
            if (stable)
            {
                wayPointsVisible = visible;
            }

            uint origVisVec = (uint)userDisplayData->visFlagsVector;
            // The bit is flipped only when it currently equals the visibility, which leaves bit =
            // not visible. For example, visible = true with bit 1 flips it to 0; visible = true
            // with bit 0 leaves it at 0.
            if ((ushort)(visible? 1:0) == ((origVisVec & 1) == 1? 1:0))
            {
                userDisplayData->visFlagsVector = (int)((uint)userDisplayData->visFlagsVector ^ 1);
            }

        }

        unsafe public void SetGeocachesStableCondition(bool stable, bool visible)
        {
            geocachesStableCondition = stable;
            if (stable)
            {
                geocachesVisible = visible;
            }

            uint origVisVec = (uint)userDisplayData->visFlagsVector;
            // Same inverted test as for waypoints, on bit 2.
            if ((ushort)(visible ? 1 : 0) == ((origVisVec & 2) == 2 ? 1 : 0))
            {
                userDisplayData->visFlagsVector = (int)((uint)userDisplayData->visFlagsVector ^ 2);
            }
        }

        unsafe public void SetUserPOIsStableCondition(bool stable, bool visible)
        {
            userPOIsStableCondition = stable;
            if (stable)
            {
                userPOIsVisible = visible;
            }

            uint origVisVec = (uint)userDisplayData->visFlagsVector;
            // Same inverted test on bit 4.
            if ((ushort)(visible ? 1 : 0) == ((origVisVec & 4) == 4 ? 1 : 0))
            {
                userDisplayData->visFlagsVector = (int)((uint)userDisplayData->visFlagsVector ^ 4);
            }
        }

        unsafe public void SetRoutesStableCondition(bool stable, bool visible)
        {
            routesStableCondition = stable;
            if (stable)
            {
                routesVisible = visible;
            }
            uint origVisVec = (uint)userDisplayData->visFlagsVector;
            // Routes use bit 32, not 8, and tracks use 64.
            if ((ushort)(visible ? 1 : 0) == ((origVisVec & 32) == 32 ? 1 : 0))
            {
                userDisplayData->visFlagsVector = (int)((uint)userDisplayData->visFlagsVector ^ 32);
            }
        }

        unsafe public void SetTracksStableCondition(bool stable, bool visible)
        {
            tracksStableCondition = stable;
            if (stable)
            {
                tracksVisible = visible;
            }
            uint origVisVec = (uint)userDisplayData->visFlagsVector;
            if ((ushort)(visible ? 1 : 0) == ((origVisVec & 64) == 64 ? 1 : 0))
            {
                userDisplayData->visFlagsVector = (int)((uint)userDisplayData->visFlagsVector ^ 64);
            }
        }
        #endregion
        #region GeocachesVisible Property
        unsafe public bool GeocachesVisible
        {
            get {  return geocachesVisible; }
            set 
            {
                geocachesVisible = value;

                // While the category is unstable, the value is remembered but the native bit is
                // left as the last SetGeocachesStableCondition call set it.
                if (geocachesStableCondition)
                {
                    uint origVisVec = (uint)userDisplayData->visFlagsVector;
                    if ((ushort)(value ? 1 : 0) == ((origVisVec & 2) == 2 ? 1 : 0))
                    {
                        userDisplayData->visFlagsVector = (int)((uint)userDisplayData->visFlagsVector ^ 2);
                    }
                }
            }
        }
        #endregion

        #region WayPointsVisible Property
        unsafe public bool WayPointsVisible
        {
            get { return wayPointsVisible; }
            set 
            { 
                wayPointsVisible = value;

                if (wayPointsStableCondition)
                {
                    uint origVisVec = (uint)userDisplayData->visFlagsVector;
                    // The flip leaves the bit cleared when visible and set when hidden.
                    if ((ushort)(value ? 1 : 0) == ((origVisVec & 1) == 1 ? 1 : 0))
                    {
                        userDisplayData->visFlagsVector = (int)((uint)userDisplayData->visFlagsVector ^ 1);
                    }
                }
            }
        }
        #endregion
        #region UserPOIsVisible Property
        unsafe public bool UserPOIsVisible
        {
            get { return userPOIsVisible; }
            set 
            {
                userPOIsVisible = value;

                if (userPOIsStableCondition)
                {
                    uint origVisVec = (uint)userDisplayData->visFlagsVector;
                    if ((ushort)(value ? 1 : 0) == ((origVisVec & 4) == 4 ? 1 : 0))
                    {
                        userDisplayData->visFlagsVector = (int)((uint)userDisplayData->visFlagsVector ^ 4);
                    }
                }
            }
        }
        #endregion

        #region RoutesVisible Property
        unsafe public bool RoutesVisible
        {
            get { return routesVisible; }
            set
            {
                routesVisible = value;

                if (routesStableCondition)
                {
                    uint origVisVec = (uint)userDisplayData->visFlagsVector;
                    if ((ushort)(value ? 1 : 0) == ((origVisVec & 32) == 32 ? 1 : 0))
                    {
                        userDisplayData->visFlagsVector = (int)((uint)userDisplayData->visFlagsVector ^ 32);
                    }
                }
            }
        }
        #endregion
        #region TracksVisible Property
        unsafe public bool TracksVisible
        {
            get { return tracksVisible; }
            set
            {
                tracksVisible = value;

                if (tracksStableCondition)
                {
                    uint origVisVec = (uint)userDisplayData->visFlagsVector;
                    if ((ushort)(value ? 1 : 0) == ((origVisVec & 64) == 64 ? 1 : 0))
                    {
                        userDisplayData->visFlagsVector = (int)((uint)userDisplayData->visFlagsVector ^ 64);
                    }
                }
            }
        }
        #endregion

        #region WaypointLabelsVisible Property

        unsafe public bool WaypointLabelsVisible
        {
            // Bit 24 set means the labels are hidden, so the getter returns true when the bit is
            // clear.
            get { return ((userDisplayData->visFlagsVector >> 24) & 1) != 1; }
            set 
            {
                // It flips only on a real change, so setting the current value leaves the vector
                // unchanged.
                if (value != WaypointLabelsVisible)
                {
                    userDisplayData->visFlagsVector = (int)((uint)userDisplayData->visFlagsVector ^ 0x1000000);
                }
                
            }
        }

        #endregion
        #region GeocacheLabelsVisible Property

        unsafe public bool GeocacheLabelsVisible
        {
            // Bit 25 for geocache labels, with the same inverted meaning as bit 24.
            get { return ((userDisplayData->visFlagsVector >> 25) & 1) != 1; }
            set
            {
                if (value != GeocacheLabelsVisible)
                {
                    userDisplayData->visFlagsVector = (int)((uint)userDisplayData->visFlagsVector ^ 0x2000000);
                }

            }
        }

        #endregion

        private void SaveUserDisplayOptions()
        {
            // Reads or creates MapSession.xml the same way MapDisplayOptions.Save does, and writes
            // a UserOptions sibling of its MapOptions section.
            XmlDocument session_doc = new XmlDocument();
            string map_session_filename = MapEngine2.DataFolder + @"MapSession.xml";
            XmlNode map_session;
            if (File.Exists(map_session_filename))
            {
                session_doc.Load(map_session_filename);
                map_session = session_doc.DocumentElement;
            }
            else
            {
                //create new map session XML file
                session_doc.AppendChild(session_doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                map_session = session_doc.AppendChild(session_doc.CreateElement("MapSession"));
            }

            XmlNode map_display_options = Module1.GetOrCreateXmlElement(session_doc, map_session, "MapDisplayOptions");
            XmlNode user_options = Module1.GetOrCreateXmlElement(session_doc, map_display_options, "UserOptions");
            XmlNode geocaches_visible = Module1.GetOrCreateXmlElement(session_doc, user_options, "GeocachesVisible");
            // Category values come from the managed fields, so a temporary unstable state is not
            // written.
            geocaches_visible.InnerText = geocachesVisible.ToString();
            XmlNode geocache_labels_visible = Module1.GetOrCreateXmlElement(session_doc, user_options, "GeocacheLabelsVisible");
            // Label values come from the native bits through the properties, so the block must
            // still exist here.
            geocache_labels_visible.InnerText = GeocacheLabelsVisible.ToString();
            
            XmlNode waypoints_visible = Module1.GetOrCreateXmlElement(session_doc, user_options, "WayPointsVisible");
            waypoints_visible.InnerText = wayPointsVisible.ToString();
            XmlNode waypoint_labels_visible = Module1.GetOrCreateXmlElement(session_doc, user_options, "WaypointLabelsVisible");
            waypoint_labels_visible.InnerText = WaypointLabelsVisible.ToString();

            XmlNode user_pois_visible = Module1.GetOrCreateXmlElement(session_doc, user_options, "UserPOIsVisible");
            user_pois_visible.InnerText = userPOIsVisible.ToString();
            XmlNode routes_visible = Module1.GetOrCreateXmlElement(session_doc, user_options, "RoutesVisible");
            routes_visible.InnerText = routesVisible.ToString();
            XmlNode tracks_visible = Module1.GetOrCreateXmlElement(session_doc, user_options, "TracksVisible");
            tracks_visible.InnerText = tracksVisible.ToString();

            session_doc.Save(map_session_filename);
        }

        /// <summary>
        /// Both branches only save; neither frees userDisplayData.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                DestroyOptions();
            }
            else
            {
                DisposeUserDisplayOptions();
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
    }
}
