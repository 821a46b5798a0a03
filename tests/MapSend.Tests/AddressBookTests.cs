/*
 * Tests the contact dialog and the address book pane by driving their private text boxes, handlers
 * and tree. Dialogs raised while a handler runs are handled in two ways. PressCreate closes any
 * window that appears by means of a timer, and the main-window tests pass RunInMainWindow a second
 * callback that answers each form shown. Names carry GUIDs so they stay apart from stored contacts
 * and categories, and each test removes what it created.
 */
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
        /// <summary>
        /// Presses the dialog's Create button. Returns the caption of the message box that it
        /// raised (closed at once), or null when it raised none.
        /// </summary>
        private static string PressCreate(ContactCreate form)
        {
            // Holds the caption of the last window the timer closed, and stays null if none
            // appeared.
            string shown = null;
            // A Windows Forms timer ticks on its creating thread, and only while that thread pumps
            // messages. A modal message box runs its own message loop, so the tick fires while the
            // handler is still blocked and can close the box.
            Timer timer = new Timer() { Interval = 100 };
            timer.Tick += delegate
            {
                // ToList copies the collection first, because closing a form inside the loop
                // changes Application.OpenForms.
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Skips the dialog itself, hidden forms, and forms owned by another thread,
                    // which this thread may not close directly.
                    if (open != form && open.Visible && !open.InvokeRequired)
                    {
                        shown = open.Text;
                        open.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                DeviceTests.Call(form, "buttonCreate_Click");
            }
            finally
            {
                // Stopped even if the handler throws, so the timer cannot close windows of a later
                // test.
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
                // A name of only spaces counts as empty; with no company either, the dialog shows
                // its error box.
                DeviceTests.Field<TextBox>(form, "textBoxName").Text = "   ";
                DeviceTests.Field<TextBox>(form, "textBoxCompany").Text = "";

                Assert.Equal(Resources.StringError, PressCreate(form));
                Assert.False(form.IsSavedSuccessfully);
                // The unchanged count shows nothing was saved.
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
                DeviceTests.Field<TextBox>(create, "textBoxName").Text = name;
                DeviceTests.Field<TextBox>(create, "textBoxHomePhone").Text = "555 0100";
                Assert.Null(PressCreate(create));
                Assert.True(create.IsSavedSuccessfully);
                Contact contact = context.UserObjectsManager.Contacts.Single(c => c.Name == name);
                Assert.Equal("555 0100", contact.HomePhone);

                // A second contact of that name is refused.
                ContactCreate again = new ContactCreate(context);
                DeviceTests.Field<TextBox>(again, "textBoxName").Text = name;
                Assert.Equal(Resources.StringError, PressCreate(again));
                again.Dispose();

                // Editing changes the one contact.
                ContactCreate edit = new ContactCreate(context, contact, ContactCreate.CreateMode.Edit);
                DeviceTests.Field<TextBox>(edit, "textBoxCompany").Text = "Acme";
                Assert.Null(PressCreate(edit));
                // Single shows the edit changed the existing contact rather than adding a second
                // one of that name.
                Assert.Equal("Acme", context.UserObjectsManager.Contacts.Single(c => c.Name == name).Company);

                // Removes the contact so later runs start without it.
                context.UserObjectsManager.DeleteUserObject(contact);
            }
            finally
            {
                context.Dispose();
            }
        }

        /// <summary>
        /// A contact whose category is not in the category list (none is selected) is saved.
        /// </summary>
        [Fact]
        public void ContactOfAnUnlistedCategoryIsSaved()
        {
            string name = "AddressBookTests" + Guid.NewGuid().ToString("N");
            MapSendContext context = new MapSendContext(null);
            try
            {
                // The unique category cannot be in the category list. The contact is added
                // directly, without the dialog.
                Contact contact = new Contact() { Name = name, Category = "Gone " + name };
                context.UserObjectsManager.AddUserObject(contact, OperationsForEqualObjects.Skip);
                ContactCreate edit = new ContactCreate(context, contact, ContactCreate.CreateMode.Edit);
                DeviceTests.Field<TextBox>(edit, "textBoxCompany").Text = "Acme";
                Assert.Null(PressCreate(edit));
                Assert.Equal("Acme", contact.Company);
                // Saving from the dialog must keep the unlisted category instead of clearing it.
                Assert.Equal("Gone " + name, contact.Category);
                context.UserObjectsManager.DeleteUserObject(contact);
            }
            finally
            {
                context.Dispose();
            }
        }

        /// <summary>
        /// Renaming a folder renames the category of its subfolder too.
        /// </summary>
        [Fact]
        public void RenamedFolderTakesItsSubfolderAlong()
        {
            string id = Guid.NewGuid().ToString("N");
            DeviceTests.RunInMainWindow(frame =>
            {
                ContactCategoriesManager categories = frame.MapsendContext.ContactCategoriesManager;
                AddressBook book = DeviceTests.Field<AddressBook>(frame.MainWindowControl, "addressBook");
                TreeView tree = DeviceTests.Field<TreeView>(book, "treeViewItems");
                // The backslash nests categories, so Sub becomes a subfolder of the Old folder.
                categories.AddCategory("Old " + id);
                categories.AddCategory("Old " + id + @"\Sub");
                // The private SetData is run to rebuild the tree from the categories just added,
                // so the folder can be found under the root node.
                typeof(AddressBook).GetMethod("SetData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(book, null);
                TreeNode folder = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Old " + id);
                // Starts a label edit on the node before the AfterLabelEdit handler is invoked
                // with the new text.
                folder.BeginEdit();
                typeof(AddressBook).GetMethod("treeViewItems_AfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(book, new object[] { tree, new NodeLabelEditEventArgs(folder, "New " + id) });
                Assert.True(categories.IsCategoryUsed("New " + id + @"\Sub"));
                Assert.False(categories.IsCategoryUsed("Old " + id + @"\Sub"));
                // Removing both categories and saving leaves the stored list without them.
                categories.RemoveCategory("New " + id + @"\Sub");
                categories.RemoveCategory("New " + id);
                categories.Save();
            });
        }

        /// <summary>
        /// In the address book pane: a folder is made and named, a contact is added into it through
        /// the contact dialog, renamed, shown on the map, and deleted with the folder.
        /// </summary>
        [Fact]
        public void AddressBookGroupsRenamesShowsAndDeletesAContact()
        {
            string id = Guid.NewGuid().ToString("N");
            string folderName = "Friends " + id;
            string name = "AddressBookTests" + id;
            DeviceTests.RunInMainWindow(frame =>
            {
                MapSendContext context = frame.MapsendContext;
                AddressBook book = DeviceTests.Field<AddressBook>(frame.MainWindowControl, "addressBook");
                TreeView tree = DeviceTests.Field<TreeView>(book, "treeViewItems");
                MethodInfo labelEdited = typeof(AddressBook).GetMethod("treeViewItems_AfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance);

                // The new folder ends up as the selected node, which is then named through the
                // label-edit handler.
                DeviceTests.Call(book, "buttonMakeFolder_Click");
                TreeNode folder = tree.SelectedNode;
                labelEdited.Invoke(book, new object[] { tree, new NodeLabelEditEventArgs(folder, folderName) });
                Assert.True(context.ContactCategoriesManager.IsCategoryUsed(folderName));

                // Add, with the folder selected: the dialog (answered below) files the contact there.
                DeviceTests.Call(book, "buttonAdd_Click");
                // The form callback below fills in and submits the dialog, so the contact exists
                // once buttonAdd_Click returns.
                Contact contact = context.UserObjectsManager.Contacts.Single(c => c.Name == name);
                Assert.Equal(folderName, contact.Category);
                // The contact is the first child of its folder node under the root.
                TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == folderName).Nodes[0];
                Assert.Equal(name, node.Text);

                // Renaming the tree node renames the contact itself.
                labelEdited.Invoke(book, new object[] { tree, new NodeLabelEditEventArgs(node, name + " 2") });
                Assert.Equal(name + " 2", contact.Name);

                contact.HomeAddress.Latitude = 47.5;
                contact.HomeAddress.Longitude = 8.25;
                tree.SelectedNode = node;
                DeviceTests.Call(book, "buttonView_Click");
                // The view's y axis runs opposite to latitude, so latitude 47.5 appears as y
                // -47.5. Both values are checked to 2 decimal places.
                MapEngine.MPoint3D centre = frame.MainWindowControl.MainView.GetCenterPoint();
                Assert.Equal(8.25, centre.pos.x, 2);
                Assert.Equal(-47.5, centre.pos.y, 2);

                // Deleting the folder (confirmed) deletes the contact in it.
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == folderName);
                DeviceTests.Call(book, "buttonDelete_Click");
                Assert.DoesNotContain(contact, context.UserObjectsManager.Contacts);
                Assert.False(context.ContactCategoriesManager.IsCategoryUsed(folderName));
            },
            form =>
            {
                // Runs for each form shown during the test: the contact dialog is filled and
                // submitted, and any other form is taken as the delete question.
                ContactCreate create = form as ContactCreate;
                if (create != null)
                {
                    DeviceTests.Field<TextBox>(create, "textBoxName").Text = name;
                    PressCreate(create);
                    return;
                }
                // The delete question is answered Yes.
                DeviceTests.Press(form, "Yes");
            });
        }
    }
}
