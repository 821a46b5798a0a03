using DevComponents.DotNetBar;
using MapSend.Utils;

namespace MapSend.RMP
{
    /// <summary>
    /// A Yes/No dialog offering the National Geographic subscriber login; the answer is returned
    /// through DialogResult. Enter chooses Yes and Esc chooses No.
    /// </summary>
    public partial class NationalGeographicUserLoginPrompt : Office2007Form
    {
        public NationalGeographicUserLoginPrompt()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The link in label1 opens the subscription page. The dialog stays open, so the user can
        /// still answer.
        /// </summary>
        private void label1_MarkupLinkClick(object sender, MarkupLinkClickEventArgs e)
        {
            Common.OpenMyValnotixURL(URLSettings.NGSubscription, true);
        }
    }
}
