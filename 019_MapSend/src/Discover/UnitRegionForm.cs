using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace MapSend.Discover
{
    /// <summary>
    /// Asks for the region of a GPS unit whose updates differ by region (the abbreviation that
    /// the update service adds to the unit's product ID); it may be left empty.
    /// </summary>
    public partial class UnitRegionForm : Office2007Form
    {
        private MapSendContext mapsendContext;

        public UnitRegionForm(MapSendContext context)
        {
            InitializeComponent();
            mapsendContext = context;
        }

        /// <summary>
        /// The region as entered, in capitals.
        /// </summary>
        public string RegionAbbr
        {
            get { return textBoxRegion.Text.Trim().ToUpperInvariant(); }
        }
    }
}
