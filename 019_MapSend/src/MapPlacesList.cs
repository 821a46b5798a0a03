/*
 * Keeps a user's list of named map places, each either a world rectangle or a saved camera pose,
 * and shows each one as a toolbar button whose click moves the main map view there. MapPlacesList
 * loads the places from MapRegions.xml in the profile data folder and falls back to built-in
 * continent rectangles when that load throws. It writes the list back through Save or from its
 * finalizer. Each place writes its own RegionInfo element and has a static parser that returns
 * null when an element does not fit its shape, so the loader can try one kind and then the other.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using MapEngine;

namespace MapSend
{
    /// <summary>
    /// Base for a named place. The constructor builds a DotNetBar button and wires its Click to the
    /// subclass's OnClick, so every instance, copies included, owns its own button.
    /// </summary>
    public abstract class MapPlaceBase
    {
        public string Name;
        /// <summary>
        /// False marks a place whose name CanUseName refuses to give to another place.
        /// </summary>
        protected bool canDelete;
        protected DevComponents.DotNetBar.ButtonItem buttonItem = null;

        public abstract void OnClick(object sender, EventArgs e);

        public abstract void WriteXML(XmlDocument doc);
        public abstract MapPlaceBase Copy();

        public MapPlaceBase(string name, bool canDelete)
        {
            Name = name;
            this.canDelete = canDelete;
            buttonItem = new DevComponents.DotNetBar.ButtonItem(name);
            buttonItem.CanCustomize=false;
            // A single ampersand in button text marks a mnemonic key, so doubling it shows the
            // character literally; a name "A & B" displays as written.
            buttonItem.Text = name.Replace("&", "&&");
            buttonItem.Tooltip = buttonItem.Text;
            buttonItem.AutoExpandOnClick = true;
            buttonItem.Click += new EventHandler(this.OnClick);
        }

        public bool CanDelete
        {
            get { return canDelete; }
        }

        public DevComponents.DotNetBar.ButtonItem Button
        {
            get { return buttonItem; }
            set { buttonItem = value; }
        }
    }

    /// <summary>
    /// Place stored as a world rectangle; a click passes that rectangle to the main view's GoTo.
    /// </summary>
    public class MapPlaceRect : MapPlaceBase
    {
        /// <summary>
        /// x0 and x1 hold left and right, and y0 and y1 hold top and bottom, as passed to the
        /// constructor.
        /// </summary>
        private MWorldRect rect;

        public MapPlaceRect(string name, bool canDelete, double left, double top, double right, double bottom)
            : base(name, canDelete)
        {
            rect.x0 = left;
            rect.x1 = right;
            rect.y0 = top;
            rect.y1 = bottom;
        }

        /// <summary>
        /// Used by Copy. It copies the four coordinates and gets a new button of its own through
        /// the base constructor.
        /// </summary>
        public MapPlaceRect(MapPlaceRect other)
            : base(other.Name, other.canDelete)
        {
            rect.x0 = other.rect.x0;
            rect.x1 = other.rect.x1;
            rect.y0 = other.rect.y0;
            rect.y1 = other.rect.y1;
        }

        /// <summary>
        /// Appends one RegionInfo element under the document root with Name, CanDelete and a
        /// Rectangle holding Left, Right, Top and Bottom. The root must already exist, as Save
        /// provides. Numbers are written in the current culture's format, and CreateRegions parses
        /// them back in that same culture.
        /// </summary>
        public override void WriteXML(XmlDocument doc)
        {
            XmlNode xn = doc.CreateNode(XmlNodeType.Element, "RegionInfo", "");
            doc.DocumentElement.AppendChild(xn);

            XmlNode xnn = doc.CreateNode(XmlNodeType.Element, "Name", "");
            xn.AppendChild(xnn);
            xnn.InnerText = Name;

            XmlNode cd = doc.CreateNode(XmlNodeType.Element, "CanDelete", "");
            xn.AppendChild(cd);
            cd.InnerText = CanDelete.ToString();

            XmlNode xre = doc.CreateNode(XmlNodeType.Element, "Rectangle", "");
            xn.AppendChild(xre);
            XmlNode r = doc.CreateNode(XmlNodeType.Element, "Left", "");
            xre.AppendChild(r);
            r.InnerText = rect.x0.ToString();
            r = doc.CreateNode(XmlNodeType.Element, "Right", "");
            xre.AppendChild(r);
            r.InnerText = rect.x1.ToString();
            r = doc.CreateNode(XmlNodeType.Element, "Top", "");
            xre.AppendChild(r);
            r.InnerText = rect.y0.ToString();
            r = doc.CreateNode(XmlNodeType.Element, "Bottom", "");
            xre.AppendChild(r);
            r.InnerText = rect.y1.ToString();
        }

        /// <summary>
        /// Parses an element written by WriteXML. A missing child makes SelectSingleNode return
        /// null, so InnerText throws; that error, or any value that fails to parse, is caught and
        /// yields null. This is how AddRegionsFromFile recognizes a camera entry, which has no
        /// Rectangle.
        /// </summary>
        public static MapPlaceRect CreateRegions(XmlNode region)
        {
            try
            {
                XmlNode node = region.SelectSingleNode("Name");
                string name = node.InnerText;

                node = region.SelectSingleNode("CanDelete");
                bool cdel = bool.Parse(node.InnerText);

                XmlNode rnode = region.SelectSingleNode("Rectangle");

                node = rnode.SelectSingleNode("Left");
                double left = double.Parse(node.InnerText);
                node = rnode.SelectSingleNode("Right");
                double right = double.Parse(node.InnerText);
                node = rnode.SelectSingleNode("Top");
                double top = double.Parse(node.InnerText);
                node = rnode.SelectSingleNode("Bottom");
                double bottom = double.Parse(node.InnerText);

                return new MapPlaceRect(name, cdel, left, top, right, bottom);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override void OnClick(object sender, EventArgs e)
        {
            MapSend.MainFrame2007.Instance.MainWindowControl.MainView.GoTo(rect);
        }

        public override MapPlaceBase Copy()
        {
            return new MapPlaceRect(this);
        }
    }

    
    /// <summary>
    /// Place stored as a camera pose (angle, phi, theta) plus the 3D point the camera centers on; a
    /// click applies them to the map view's coordinate system.
    /// </summary>
    public class MapPlaceCameraParams : MapPlaceBase
    {
        MCameraParams cameraParams;
        MPoint3D center;

        public MapPlaceCameraParams(string name, bool canDelete, MCameraParams cameraParams, MPoint3D center)
            : base(name, canDelete)
        {
            this.cameraParams = cameraParams;
            this.center = center;
        }

        /// <summary>
        /// Copies the stored pose and center and creates a fresh button through the base
        /// constructor.
        /// </summary>
        public MapPlaceCameraParams(MapPlaceCameraParams other)
            : base(other.Name, other.canDelete)
        {
            this.cameraParams = other.cameraParams;
            this.center = other.center;
        }

        /// <summary>
        /// Writes RegionInfo with Name, CanDelete, a CameraParams element (Angle, Phi, Theta) and a
        /// Center element (Elevation, X, Y). It has no Rectangle child, so
        /// MapPlaceRect.CreateRegions rejects it.
        /// </summary>
        public override void WriteXML(XmlDocument doc)
        {
            XmlNode xn = doc.CreateNode(XmlNodeType.Element, "RegionInfo", "");
            doc.DocumentElement.AppendChild(xn);

            XmlNode xnn = doc.CreateNode(XmlNodeType.Element, "Name", "");
            xn.AppendChild(xnn);
            xnn.InnerText = Name;

            XmlNode cd = doc.CreateNode(XmlNodeType.Element, "CanDelete", "");
            xn.AppendChild(cd);
            cd.InnerText = CanDelete.ToString();

            XmlNode xes = doc.CreateNode(XmlNodeType.Element, "CameraParams", "");
            xn.AppendChild(xes);

            XmlNode myElement = doc.CreateNode(XmlNodeType.Element, "Angle", "");
            xes.AppendChild(myElement);
            myElement.InnerText = cameraParams.angle.ToString();

            myElement = doc.CreateNode(XmlNodeType.Element, "Phi", "");
            xes.AppendChild(myElement);
            myElement.InnerText = cameraParams.phi.ToString();

            myElement = doc.CreateNode(XmlNodeType.Element, "Theta", "");
            xes.AppendChild(myElement);
            myElement.InnerText = cameraParams.theta.ToString();

            XmlNode xe = doc.CreateNode(XmlNodeType.Element, "Center", "");
            xn.AppendChild(xe);

            myElement = doc.CreateNode(XmlNodeType.Element, "Elevation", "");
            xe.AppendChild(myElement);
            myElement.InnerText = center.elevation.ToString();

            myElement = doc.CreateNode(XmlNodeType.Element, "X", "");
            xe.AppendChild(myElement);
            myElement.InnerText = center.pos.x.ToString();

            myElement = doc.CreateNode(XmlNodeType.Element, "Y", "");
            xe.AppendChild(myElement);
            myElement.InnerText = center.pos.y.ToString();
        }

        /// <summary>
        /// Mirror of WriteXML. It returns null if any expected element is missing or a value fails
        /// to parse, so the loader drops entries of other shapes.
        /// </summary>
        public static MapPlaceCameraParams CreateRegions(XmlNode region)
        {
            try
            {
                XmlNode node = region.SelectSingleNode("Name");
                string name = node.InnerText;

                node = region.SelectSingleNode("CanDelete");
                bool cdel = bool.Parse(node.InnerText);

                XmlNode cameraParamsNode = region.SelectSingleNode("CameraParams");

                MCameraParams cameraParams = new MCameraParams();
                node = cameraParamsNode.SelectSingleNode("Angle");
                cameraParams.angle = double.Parse(node.InnerText);
                node = cameraParamsNode.SelectSingleNode("Phi");
                cameraParams.phi = double.Parse(node.InnerText);
                node = cameraParamsNode.SelectSingleNode("Theta");
                cameraParams.theta = double.Parse(node.InnerText);

                XmlNode centerNode = region.SelectSingleNode("Center");
                MPoint3D center = new MPoint3D();
                node = centerNode.SelectSingleNode("Elevation");
                center.elevation = double.Parse(node.InnerText);
                node = centerNode.SelectSingleNode("X");
                center.pos.x = double.Parse(node.InnerText);
                node = centerNode.SelectSingleNode("Y");
                center.pos.y = double.Parse(node.InnerText);

                return new MapPlaceCameraParams(name, cdel, cameraParams, center);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Applies the stored orientation but keeps the view's current angle, and scales the stored
        /// elevation so the same ground width stays in view.
        /// </summary>
        public override void OnClick(object sender, EventArgs e)
        {
            ManagedCoordSystem cs = MapSend.MainFrame2007.Instance.MainWindowControl.MainView.MapView.coordinateSystem;
            double startAngle = cs.cameraParams.angle;
            double endAngle = this.cameraParams.angle;

            MCameraParams cameraParams = this.cameraParams;
            MPoint3D center = this.center;
            cameraParams.angle = startAngle;
            // The visible half-width is elevation times tan(angle/2), and pi*angle/360 is half the
            // angle in radians for an angle in degrees. Example: stored angle 60 at elevation
            // 1000, with a current angle of 90, gives 1000 * tan(30°) / tan(45°) ≈ 577, so the
            // camera moves lower to make up for the wider view.
            center.elevation = this.center.elevation * Math.Tan(Math.PI * endAngle / 360) /
                Math.Tan(Math.PI * startAngle / 360);


            cs.cameraParams = cameraParams;
            cs.Center = center;
        }

        public override MapPlaceBase Copy()
        {
            return new MapPlaceCameraParams(this);
        }
    }
    
    /// <summary>
    /// List of places keyed by name without regard to case. The rules live in the hiding Add, in
    /// Delete and in the MapPlacesListChanged event, and the parameterless constructor loads from
    /// the profile file.
    /// </summary>
    public class MapPlacesList : List<MapPlaceBase>
    {
        /// <summary>
        /// True for lists made by the copy constructor. The finalizer checks it so that only a
        /// loaded list writes the file.
        /// </summary>
        private bool isCopy = false;

        /// <summary>
        /// Deep copy: each place goes through Copy, so the new list has its own place objects and
        /// buttons and can be edited without touching the original.
        /// </summary>
        public MapPlacesList(MapPlacesList other)
        {
            isCopy = true;
            foreach (MapPlaceBase m in other)
            {
                Add(m.Copy());
            }
        }

        /// <summary>
        /// If AddRegionsFromFile throws, for example on a missing or malformed file, the built-in
        /// continents are added, none of them deletable. Single entries that fail to parse are
        /// skipped inside the loader and do not trigger this fallback.
        /// </summary>
        public MapPlacesList()
        {
            try
            {
                AddRegionsFromFile(UserProfile.CurrentProfile.DataFolder + "MapRegions.xml");
            }
            catch
            {
                // In every default rectangle the top value is numerically smaller than the bottom:
                // World runs from -90 to 90 and Antarctica from 60 to 90.
                Add(new MapPlaceRect(Properties.Resources.stringContinentWorld, false, -180, -90, 180, 90));
                Add(new MapPlaceRect(Properties.Resources.stringContinentUSA, false, -125.2, -50, -66.3, -24));
                Add(new MapPlaceRect(Properties.Resources.stringContinentEurope, false, -11, -73.0, 33.0, -33.0));
                Add(new MapPlaceRect(Properties.Resources.stringContinentAustralia, false, 112, 10, 154, 44));
                Add(new MapPlaceRect(Properties.Resources.stringContinentNorthAm, false, -141.5, -84, -52, -7));
                Add(new MapPlaceRect(Properties.Resources.stringContinentSouthAm, false, -82, -13, -34, 56));
                Add(new MapPlaceRect(Properties.Resources.stringContinentAfrica, false, -18, -38, 52, 36));
                Add(new MapPlaceRect(Properties.Resources.stringContinentWestAsia, false, 26.2, -57, 89, 6));
                Add(new MapPlaceRect(Properties.Resources.stringContinentEastAsia, false, 73, -54, 153, 10.4));
                Add(new MapPlaceRect(Properties.Resources.stringContinentAntarctica, false, -160, 60, 180, 90));
            }
        }

        /// <summary>
        /// A name is refused only when it matches, ignoring case, a place that cannot be deleted. A
        /// match with a deletable place is allowed, because Add will then replace that place.
        /// </summary>
        public bool CanUseName(string regionName)
        {
            foreach (MapPlaceBase item in this)
            {
                if (item.Name.ToUpper() == regionName.ToUpper() &&
                    item.CanDelete == false)
                {
                    return false;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Ignores case, as Add does. IsPlaceNameUsed and Delete compare names exactly.
        /// </summary>
        public bool IsExist(string regionName)
        {
            foreach (MapPlaceBase item in this)
            {
                if (item.Name.ToUpper() == regionName.ToUpper())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Loads the file, then for each RegionInfo under the root tries the rectangle parser first
        /// and the camera parser second; entries that neither accepts are dropped. Load errors go
        /// to the caller. Entries pass through the hiding Add, so a later entry with a name already
        /// used replaces the earlier one.
        /// </summary>
        public void AddRegionsFromFile(string fileName)
        {
            XmlDocument xdoc = new XmlDocument();
            // With no resolver, the document loads without fetching external DTDs or entities.
            xdoc.XmlResolver = null;
            xdoc.Load(fileName);

            XmlNodeList nodeList = xdoc.DocumentElement.SelectNodes("RegionInfo");
            foreach (XmlNode region in nodeList)
            {
                MapPlaceBase place = null;
                place = MapPlaceRect.CreateRegions(region);
                if (place == null)
                {
                    place = MapPlaceCameraParams.CreateRegions(region);
                }

                if (place != null)
                {
                    Add(place);
                }
            }
        }

        /// <summary>
        /// Saving from the finalizer runs on the finalizer thread at an unpredictable time, and
        /// possibly never. Copies do not save here, and any exception thrown from Save is caught.
        /// </summary>
        ~MapPlacesList()
        {
            if (isCopy)
            {
                return;
            }
            try
            {
                Save();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds the whole file from the current list and overwrites MapRegions.xml in the
        /// profile data folder; each place appends its own RegionInfo under the MapRegions root.
        /// </summary>
        public void Save()
        {
            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?><MapRegions></MapRegions>");

            foreach (MapPlaceBase m in this)
            {
                m.WriteXML(xdoc);
            }

            xdoc.Save(UserProfile.CurrentProfile.DataFolder + "MapRegions.xml");
        }

		/// <summary>
		/// Tries the resource prefix plus a space and 1, 2, 3 and so on, and returns the first name
		/// that no place has exactly. With the names ending in 1 and 2 taken, it returns the one
		/// ending in 3.
		/// </summary>
		public string GetDefaultPlaceName()
        {
            int i = 1;
            string baseName = Properties.Resources.stringRegionRegion + " ";
            while (true)
            {
                string placeName = baseName + i.ToString();
                if (!IsPlaceNameUsed(placeName))
                {
                    return placeName;
                }
                i++;
            }
        }

        private bool IsPlaceNameUsed(string name)
        {
            foreach (MapPlaceBase place in this)
            {
                if (place.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Hides List.Add, so only calls through a MapPlacesList reference replace duplicates; a
        /// call through a List&lt;MapPlaceBase&gt; reference just appends. A name that matches an
        /// existing place, ignoring case, replaces it at the same index: adding "europe" to [World,
        /// Europe, Asia] gives [World, europe, Asia].
        /// </summary>
        public new void Add(MapPlaceBase obj)
        {
            foreach (MapPlaceBase m in this)
            {
                if (m.Name.ToUpper() == obj.Name.ToUpper())
                {
                    int index = IndexOf(m);
                    Remove(m);
                    Insert(index, obj);

                    if (MapPlacesListChanged != null)
                    {
                        MapPlacesListChanged(this, EventArgs.Empty);
                    }
                    // Returning right after changing the list keeps the foreach from moving on
                    // over a modified list, which would throw.
                    return;
                }
            }
            base.Add(obj);

            if (MapPlacesListChanged != null)
            {
                MapPlacesListChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Removes every place whose name equals obj's exactly. It walks backward so that RemoveAt
        /// does not shift entries not yet visited. The event is raised even when nothing matched.
        /// </summary>
        public void Delete(MapPlaceBase obj)
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                if (this[i].Name == obj.Name)
                {
                    RemoveAt(i);
                }
            }

            if (MapPlacesListChanged != null)
            {
                MapPlacesListChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised after every Add, whether it appended or replaced, and after every Delete.
        /// </summary>
        public event EventHandler MapPlacesListChanged;
    }
}
