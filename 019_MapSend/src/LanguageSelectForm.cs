using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DevComponents.DotNetBar;
using MapSend.UserProfile;

namespace MapSend
{
    /// <summary>
    /// Chooses the language of the program. The choice is written to Language.xml in the common
    /// data folder, which the program reads when it starts, so it takes effect on the next start.
    /// </summary>
    public partial class LanguageSelectForm : Office2007Form
    {
        /// <summary>
        /// The languages the map engine can label maps in.
        /// </summary>
        private static readonly string[] languages = new string[] {
            "en-US", "da-DK", "de-DE", "es-ES", "fi-FI", "fr-FR", "it-IT", "nl-NL", "no", "pt-PT", "sv-SE" };

        public LanguageSelectForm()
        {
            InitializeComponent();

            string current = Thread.CurrentThread.CurrentUICulture.Name;
            foreach (string name in languages)
            {
                CultureInfo culture = new CultureInfo(name);
                this.comboBoxLanguage.Items.Add(culture.NativeName);
                if (name == current)
                    this.comboBoxLanguage.SelectedIndex = this.comboBoxLanguage.Items.Count - 1;
            }
            if (this.comboBoxLanguage.SelectedIndex < 0)
                this.comboBoxLanguage.SelectedIndex = 0;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string selected = languages[this.comboBoxLanguage.SelectedIndex];
            if (selected == Thread.CurrentThread.CurrentUICulture.Name)
                return;

            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlElement root = doc.CreateElement("Language");
            doc.AppendChild(root);
            XmlElement value = doc.CreateElement("Value");
            value.InnerText = selected;
            root.AppendChild(value);
            doc.Save(CurrentProfile.CommonDataFolder + "Language.xml");

            MessageBoxEx.Show(this, Properties.Resources.stringLanguageChangeRestart, Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
