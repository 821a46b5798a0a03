using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapEngine;

namespace MapSend.GroundSpeakAPI
{
    /// <summary>
    /// Sets up a geocache search around the map centre: its name, where to search (the geocaching
    /// service or the user's own geocaches), the radius, the most geocaches to find, and the
    /// types, sizes, difficulty and terrain to keep. OK adds the new filter to the saved filters;
    /// the caller then runs it (GSFilter, IsWebSearch).
    /// </summary>
    public partial class FilterForm : Office2007Form
    {
        /// <summary>
        /// The service's geocache type ids and names, as GSFilter matches them in a local search.
        /// </summary>
        private static readonly KeyValuePair<long, string>[] GeocacheTypes = {
            new KeyValuePair<long, string>(2, "Traditional Cache"),
            new KeyValuePair<long, string>(3, "Multi-cache"),
            new KeyValuePair<long, string>(8, "Unknown Cache"),
            new KeyValuePair<long, string>(5, "Letterbox Hybrid"),
            new KeyValuePair<long, string>(1858, "Wherigo Cache"),
            new KeyValuePair<long, string>(137, "Earthcache"),
            new KeyValuePair<long, string>(4, "Virtual Cache"),
            new KeyValuePair<long, string>(11, "Webcam Cache"),
            new KeyValuePair<long, string>(6, "Event Cache"),
            new KeyValuePair<long, string>(453, "Mega-Event Cache"),
            new KeyValuePair<long, string>(13, "Cache In Trash Out Event"),
            new KeyValuePair<long, string>(12, "Locationless (Reverse) Cache"),
            new KeyValuePair<long, string>(9, "Project APE Cache"),
            new KeyValuePair<long, string>(1304, "GPS Adventures Exhibit") };

        /// <summary>
        /// The service's container size ids and names.
        /// </summary>
        private static readonly KeyValuePair<long, string>[] ContainerSizes = {
            new KeyValuePair<long, string>(2, "Micro"),
            new KeyValuePair<long, string>(8, "Small"),
            new KeyValuePair<long, string>(3, "Regular"),
            new KeyValuePair<long, string>(4, "Large"),
            new KeyValuePair<long, string>(5, "Virtual"),
            new KeyValuePair<long, string>(6, "Other") };

        private MapSendContext mapsendContext;
        private MPoint center;
        private GSFilter gsFilter;

        /// <param name="center">The map centre (x longitude, y latitude with the sign inverted), as
        /// the map's camera gives it.</param>
        public FilterForm(MapSendContext mapsendContext, MPoint3D center)
        {
            InitializeComponent();
            this.mapsendContext = mapsendContext;
            this.center = center.pos;

            this.Text = Properties.Resources.stringCreateFilter;
            textBoxName.Text = mapsendContext.GsFiltersManager.GetDefaultFilterName();
            foreach (KeyValuePair<long, string> type in GeocacheTypes)
                checkedListTypes.Items.Add(type.Value, true);
            foreach (KeyValuePair<long, string> size in ContainerSizes)
                checkedListSizes.Items.Add(size.Value, true);
        }

        /// <summary>
        /// The filter made on OK.
        /// </summary>
        public GSFilter GSFilter
        {
            get { return gsFilter; }
        }

        /// <summary>
        /// True to search the geocaching service, false to search the user's own geocaches.
        /// </summary>
        public bool IsWebSearch
        {
            get { return radioButtonWeb.Checked; }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string name = textBoxName.Text.Trim();
            if (name.Length == 0 || !mapsendContext.GsFiltersManager.CheckFilterName(name))
            {
                string message = name.Length == 0
                    ? string.Format(Properties.Resources.stringEditEnterName, Properties.Resources.stringFilter.ToLower())
                    : Properties.Resources.stringFilter + " \"" + name + "\" " + Properties.Resources.stringCommonAlreadyExists;
                MessageBoxEx.Show(this, message, Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
                return;
            }
            // A web search needs the user signed in; the sign-in shows its own error.
            if (IsWebSearch && mapsendContext.GroundSpeakAPIWebService.AccessToken == null)
            {
                DialogResult = DialogResult.None;
                return;
            }

            List<BaseGeocacheFilter> filters = new List<BaseGeocacheFilter>();
            filters.Add(new PointRadiusFilter()
            {
                Point = new LatLngPoint() { Latitude = -center.y, Longitude = center.x },
                DistanceInMeters = (long)(numericRadius.Value * 1000)
            });
            // A list with every entry checked asks for nothing, so it makes no filter.
            if (checkedListTypes.CheckedIndices.Count < GeocacheTypes.Length)
            {
                GeocacheTypeFilter typeFilter = new GeocacheTypeFilter() { GeocacheTypeIds = new List<long>() };
                foreach (int index in checkedListTypes.CheckedIndices)
                    typeFilter.GeocacheTypeIds.Add(GeocacheTypes[index].Key);
                filters.Add(typeFilter);
            }
            if (checkedListSizes.CheckedIndices.Count < ContainerSizes.Length)
            {
                GeocacheContainerSizeFilter sizeFilter = new GeocacheContainerSizeFilter() { GeocacheContainerSizeIds = new List<long>() };
                foreach (int index in checkedListSizes.CheckedIndices)
                    sizeFilter.GeocacheContainerSizeIds.Add(ContainerSizes[index].Key);
                filters.Add(sizeFilter);
            }
            if (numericDifficultyMin.Value > numericDifficultyMin.Minimum || numericDifficultyMax.Value < numericDifficultyMax.Maximum)
            {
                filters.Add(new DifficultyFilter() { MinDifficulty = (double)numericDifficultyMin.Value, MaxDifficulty = (double)numericDifficultyMax.Value });
            }
            if (numericTerrainMin.Value > numericTerrainMin.Minimum || numericTerrainMax.Value < numericTerrainMax.Maximum)
            {
                filters.Add(new TerrainFilter() { MinTerrain = (double)numericTerrainMin.Value, MaxTerrain = (double)numericTerrainMax.Value });
            }

            gsFilter = new GSFilter(mapsendContext, name, filters, (int)numericMaxCount.Value);
            mapsendContext.GsFiltersManager.AddGSFilter(gsFilter);
            DialogResult = DialogResult.OK;
        }
    }
}
