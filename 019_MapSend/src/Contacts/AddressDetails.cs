using System;
using System.Windows.Forms;

namespace MapSend.Contacts
{
    /// <summary>
    /// Dialog for the parts of one address of a contact. OK writes them into the address it was
    /// given; Cancel leaves the address as it was.
    /// </summary>
    public partial class AddressDetails : DevComponents.DotNetBar.Office2007Form
    {
        private UserObjectsBase.Address address;

        public AddressDetails(UserObjectsBase.Address address)
        {
            InitializeComponent();
            this.address = address;
            this.Text = MapSend.Properties.Resources.stringContactAddrEdit;

            textBoxStreetNumber.Text = address.StreetNumber;
            textBoxStreet.Text = address.Street;
            textBoxCity.Text = address.City;
            textBoxState.Text = address.State;
            textBoxZipCode.Text = address.ZipCode;
            textBoxCountry.Text = address.Country;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            address.StreetNumber = textBoxStreetNumber.Text.Trim();
            address.Street = textBoxStreet.Text.Trim();
            address.City = textBoxCity.Text.Trim();
            address.State = textBoxState.Text.Trim();
            address.ZipCode = textBoxZipCode.Text.Trim();
            address.Country = textBoxCountry.Text.Trim();
        }
    }
}
