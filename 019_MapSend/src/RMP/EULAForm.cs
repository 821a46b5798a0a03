using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace MapSend.RMP
{
    /// <summary>
    /// The licence agreement of the National Geographic maps, which the user must accept before
    /// the maps are shown or downloaded.
    /// </summary>
    public partial class EULAForm : Office2007Form
    {
        public EULAForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the agreement unless the user accepted it before and asked not to see it again;
        /// true when it is accepted.
        /// </summary>
        public static bool ShowNGEULA(MapSendContext context)
        {
            if (!context.MyProfile.NationalGeographicEULA)
            {
                return true;
            }
            using (EULAForm form = new EULAForm())
            {
                if (form.ShowDialog(MainFrame2007.Instance) != DialogResult.Yes)
                {
                    return false;
                }
                if (form.checkBoxDontShow.Checked)
                {
                    context.MyProfile.NationalGeographicEULA = false;
                }
            }
            return true;
        }
    }
}
