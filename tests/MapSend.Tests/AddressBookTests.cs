using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MapSend.Contacts;
using MapSend.Properties;
using UserObjectsBase;
using Xunit;

namespace MapSend.Tests
{
    /// <summary>
    /// The address book: the contact dialog's own checks, and the address book pane of the main
    /// window.
    /// </summary>
    public class AddressBookTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Call(object owner, string handler)
        {
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Presses the dialog's Create button. Returns the caption of the message box that it
        /// raised (closed at once), or null when it raised none.
        /// </summary>
        private static string PressCreate(ContactCreate form)
        {
            string shown = null;
            Timer timer = new Timer() { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (open != form && open.Visible)
                    {
                        shown = open.Text;
                        open.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                Call(form, "buttonCreate_Click");
            }
            finally
            {
                timer.Stop();
            }
            return shown;
        }

        [Fact]
        public void ContactWithoutNameOrCompanyIsRefused()
        {
            MapSendContext context = new MapSendContext(null);
            try
            {
                int contacts = context.UserObjectsManager.Contacts.Count;
                ContactCreate form = new ContactCreate(context);
                Field<TextBox>(form, "textBoxName").Text = "   ";
                Field<TextBox>(form, "textBoxCompany").Text = "";

                Assert.Equal(Resources.StringError, PressCreate(form));
                Assert.False(form.IsSavedSuccessfully);
                Assert.Equal(contacts, context.UserObjectsManager.Contacts.Count);
                form.Dispose();
            }
            finally
            {
                context.Dispose();
            }
        }

        [Fact]
        public void ContactIsCreatedEditedAndItsNameKeptUnique()
        {
            string name = "AddressBookTests" + Guid.NewGuid().ToString("N");
            MapSendContext context = new MapSendContext(null);
            try
            {
                ContactCreate create = new ContactCreate(context);
                Field<TextBox>(create, "textBoxName").Text = name;
                Field<TextBox>(create, "textBoxHomePhone").Text = "555 0100";
                Assert.Null(PressCreate(create));
                Assert.True(create.IsSavedSuccessfully);
                Contact contact = context.UserObjectsManager.Contacts.Single(c => c.Name == name);
                Assert.Equal("555 0100", contact.HomePhone);

                // A second contact of that name is refused.
                ContactCreate again = new ContactCreate(context);
                Field<TextBox>(again, "textBoxName").Text = name;
                Assert.Equal(Resources.StringError, PressCreate(again));
                again.Dispose();

                // Editing changes the one contact.
                ContactCreate edit = new ContactCreate(context, contact, ContactCreate.CreateMode.Edit);
                Field<TextBox>(edit, "textBoxCompany").Text = "Acme";
                Assert.Null(PressCreate(edit));
                Assert.Equal("Acme", context.UserObjectsManager.Contacts.Single(c => c.Name == name).Company);

                context.UserObjectsManager.DeleteUserObject(contact);
            }
            finally
            {
                context.Dispose();
            }
        }
    }
}
