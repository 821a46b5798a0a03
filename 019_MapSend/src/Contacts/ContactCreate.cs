/*
 * Provides the dialog for creating, duplicating or editing a contact: name, company, category,
 * icon, phones, notes and a home and work address, each with map coordinates. Each constructor
 * chooses the contact object and whether it is new, builds working Address objects from it, then
 * calls InitInterface to fill the controls. The category combo, address links and icon button
 * change only these working values and the selected items. buttonCreate_Click validates input and
 * copies everything back into the contact. It then adds the contact or refreshes the map markers,
 * raises a full user-data update and closes. Latitude is kept with the opposite sign to the map
 * point's y.
 */
namespace MapSend.Contacts
{
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using DevComponents.Editors;
    using MapEngine;
    using MapSend;
    using MapSend.CommonControls;
    using MapSend.Properties;
    using MapSend.Utils;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using UserObjectsBase;

    /// <summary>
    /// Callers read IsSavedSuccessfully after the dialog closes to learn whether the contact was
    /// stored.
    /// </summary>
    public class ContactCreate : Office2007Form
    {
        /// <summary>
        /// Starts empty; sorted copies of it are passed to the icon picker.
        /// </summary>
        private List<string> childContactIcons = new List<string>(new string[0]);
        private IContainer components;
        private ComboBoxExFixed comboBoxCategory;
        /// <summary>
        /// The last combo item that holds a real Category. The combo handler restores it when
        /// creating a new category is cancelled.
        /// </summary>
        private Category currentItem;
        /// <summary>
        /// True for a new or duplicated contact: saving then adds the object and its two map
        /// markers instead of refreshing the existing display.
        /// </summary>
        private bool isCreate;
        private bool isSavedSuccessfully;
        private LabelX labelCategory;
        private LabelX labelCompany;
        private LabelX labelHomeAddress;
        private LabelX labelHomePhone;
        private LabelX labelMobilePhone;
        private LabelX labelName;
        private LabelX labelNotes;
        private LabelX labelWorkAddress;
        private LabelX labelWorkPhone;
        private LocCoordsControl homeLocationControl;
        private LocCoordsControl workLocationControl;
        /// <summary>
        /// Working address objects: the location controls and AddressDetails dialogs act on these,
        /// and they are assigned to the contact only when saving.
        /// </summary>
        private UserObjectsBase.Address homeAddress;
        private UserObjectsBase.Address workAddress;
        private MapSendContext mapsendContext;
        private Panel panelLocationHome;
        private Panel panelLocationWork;
        private TextBoxX textBoxCompany;
        private TextBoxX textBoxHomeAddress;
        private TextBoxX textBoxHomePhone;
        private TextBoxX textBoxMobilePhone;
        private TextBoxX textBoxName;
        private TextBoxX textBoxNotes;
        private TextBoxX textBoxWorkAddress;
        private TextBoxX textBoxWorkPhone;
        private ComboItem selectedItem;
        private ButtonX buttonIcon;
        private ButtonX buttonCancel;
        private ButtonX buttonCreate;
        private UserObjectsBase.Contact contact;

        /// <summary>
        /// Blank new contact with a generated default name and no preset category.
        /// </summary>
        public ContactCreate(MapSendContext mapsendContext)
        {
            this.InitializeComponent();
            this.mapsendContext = mapsendContext;
            this.contact = new UserObjectsBase.Contact();
            this.contact.Name = UDSAccess.GetDefaultContactName(mapsendContext.UserObjectsManager, null);
            // Both addresses must exist before InitInterface, which reads their coordinates and
            // address strings.
            this.homeAddress = new UserObjectsBase.Address(this.contact.HomeAddress);
            this.workAddress = new UserObjectsBase.Address(this.contact.WorkAddress);
            this.isCreate = true;
            this.Text = Resources.stringContactNew;
            this.InitInterface();
        }

        /// <summary>
        /// Places one address at a clicked map position. With a null contact, a new one is made;
        /// otherwise isCreate stays false and the existing contact is edited.
        /// </summary>
        public ContactCreate(MapSendContext mapsendContext, MPoint position, bool isHomeAddress, UserObjectsBase.Contact contact, AddressData addressData)
        {
            this.InitializeComponent();
            this.mapsendContext = mapsendContext;
            this.contact = contact;
            if (contact == null)
            {
                this.contact = new UserObjectsBase.Contact();
                this.contact.Name = UDSAccess.GetDefaultContactName(mapsendContext.UserObjectsManager, null);
                this.isCreate = true;
                this.Text = Resources.stringContactNew;
            }
            this.homeAddress = new UserObjectsBase.Address(this.contact.HomeAddress);
            this.workAddress = new UserObjectsBase.Address(this.contact.WorkAddress);
            if (isHomeAddress)
            {
                // The map y axis is the negated latitude, so a point with y = -48.2 gives Latitude
                // 48.2.
                this.homeAddress.Longitude = position.x;
                this.homeAddress.Latitude = -position.y;
                // Without reverse-geocoded data only the coordinates change and the address text
                // fields keep their earlier values.
                if (addressData != null)
                {
                    this.homeAddress.City = addressData.city;
                    this.homeAddress.Country = addressData.country;
                    this.homeAddress.Settlement = addressData.settlement;
                    this.homeAddress.State = addressData.state;
                    this.homeAddress.Street = addressData.street;
                    this.homeAddress.StreetNumber = addressData.streetNumber;
                    this.homeAddress.ZipCode = addressData.zipCode;
                }
            }
            else
            {
                this.workAddress.Longitude = position.x;
                this.workAddress.Latitude = -position.y;
                if (addressData != null)
                {
                    this.workAddress.City = addressData.city;
                    this.workAddress.Country = addressData.country;
                    this.workAddress.Settlement = addressData.settlement;
                    this.workAddress.State = addressData.state;
                    this.workAddress.Street = addressData.street;
                    this.workAddress.StreetNumber = addressData.streetNumber;
                    this.workAddress.ZipCode = addressData.zipCode;
                }
            }
            this.InitInterface();
        }

        /// <summary>
        /// New contact preassigned to the given category name, which InitInterface then selects in
        /// the combo if a category of that name exists.
        /// </summary>
        public ContactCreate(MapSendContext mapsendContext, string category)
        {
            this.InitializeComponent();
            this.mapsendContext = mapsendContext;
            this.contact = new UserObjectsBase.Contact();
            this.contact.Name = UDSAccess.GetDefaultContactName(mapsendContext.UserObjectsManager, null);
            this.homeAddress = new UserObjectsBase.Address(this.contact.HomeAddress);
            this.workAddress = new UserObjectsBase.Address(this.contact.WorkAddress);
            this.contact.Category = category;
            this.isCreate = true;
            this.Text = Resources.stringContactNew;
            this.InitInterface();
        }

        /// <summary>
        /// Duplicate saves a copy under a new default name, Create adds the given object, and Edit
        /// leaves isCreate false so the passed object is changed in place when saving.
        /// </summary>
        public ContactCreate(MapSendContext mapsendContext, UserObjectsBase.Contact contact, CreateMode mode)
        {
            this.InitializeComponent();
            this.mapsendContext = mapsendContext;
            this.contact = contact;
            if (mode == CreateMode.Duplicate)
            {
                this.contact = new UserObjectsBase.Contact(contact);
                this.contact.Name = UDSAccess.GetDefaultContactName(mapsendContext.UserObjectsManager, null);
                this.isCreate = true;
                this.Text = Resources.stringContactNew;
            }
            if (mode == CreateMode.Create)
            {
                this.contact = contact;
                this.isCreate = true;
                this.Text = Resources.stringContactNew;
            }
            // Built from the passed contact's addresses in every mode, including Duplicate.
            this.homeAddress = new UserObjectsBase.Address(contact.HomeAddress);
            this.workAddress = new UserObjectsBase.Address(contact.WorkAddress);
            this.InitInterface();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Checks run in order, and each failure shows a message, focuses the offending control and
        /// leaves the dialog open: name or company present, no other contact with the same pair,
        /// and both coordinate fields readable.
        /// </summary>
        private void buttonCreate_Click(object sender, EventArgs e)
        {
            string str = this.textBoxName.Text.Trim();
            string str2 = this.textBoxCompany.Text.Trim();
            // A company alone is enough to identify a contact, so only both being blank is
            // rejected.
            if ((str.Length == 0) && (str2.Length == 0))
            {
                MessageBoxEx.Show(this, Resources.stringContactEnterName, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.textBoxName.Focus();
            }
            else
            {
                UserObjectsBase.Contact contactByNameAndCompany = UDSAccess.GetContactByNameAndCompany(this.mapsendContext.UserObjectsManager, str, str2);
                // A match with the same ID is the contact being edited, so saving it under its own
                // name and company is allowed.
                if ((contactByNameAndCompany != null) && (contactByNameAndCompany.ID != this.contact.ID))
                {
                    string text = string.Format(Resources.stringEditAlreadyUsed, Resources.stringCommonName);
                    MessageBoxEx.Show(this, text, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.textBoxName.Focus();
                }
                else
                {
                    MPoint position;
                    try
                    {
                        // Reading Position can throw for invalid coordinate input; the exception
                        // message is shown as the error text.
                        position = this.homeLocationControl.Position;
                        // The 1E-07 tolerance avoids rewriting a coordinate whose displayed value
                        // only differs by rounding: Latitude 40.5 and y -40.5 give a difference of
                        // 0, so nothing is written.
                        if (Math.Abs((double) (-this.homeAddress.Latitude - position.y)) > 1E-07)
                        {
                            this.homeAddress.Latitude = -position.y;
                        }
                        if (Math.Abs((double) (this.homeAddress.Longitude - position.x)) > 1E-07)
                        {
                            this.homeAddress.Longitude = position.x;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBoxEx.Show(this, ex.Message, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        this.homeLocationControl.Focus();
                        return;
                    }
                    try
                    {
                        position = this.workLocationControl.Position;
                        if (Math.Abs((double) (-this.workAddress.Latitude - position.y)) > 1E-07)
                        {
                            this.workAddress.Latitude = -position.y;
                        }
                        if (Math.Abs((double) (this.workAddress.Longitude - position.x)) > 1E-07)
                        {
                            this.workAddress.Longitude = position.x;
                        }
                    }
                    catch (Exception exception2)
                    {
                        MessageBoxEx.Show(this, exception2.Message, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        this.workLocationControl.Focus();
                        return;
                    }
                    this.contact.Name = str;
                    // The company is stored untrimmed, although the duplicate check above used the
                    // trimmed text.
                    this.contact.Company = this.textBoxCompany.Text;
                    ComboItem selectedItem = (ComboItem) this.comboBoxCategory.SelectedItem;
                    // With nothing selected the contact keeps its previous category.
                    if (selectedItem != null)
                    {
                        Category tag = (Category) selectedItem.Tag;
                        this.contact.Category = tag.name;
                    }
                    // The icon button's Tag carries the chosen icon name, set by InitInterface or
                    // the icon picker.
                    this.contact.Icon = (string) this.buttonIcon.Tag;
                    this.contact.HomeAddress = this.homeAddress;
                    this.contact.WorkAddress = this.workAddress;
                    this.contact.Notes = this.textBoxNotes.Text;
                    this.contact.HomePhone = this.textBoxHomePhone.Text;
                    this.contact.WorkPhone = this.textBoxWorkPhone.Text;
                    this.contact.MobilePhone = this.textBoxMobilePhone.Text;
                    if (this.isCreate)
                    {
                        // New contacts also get two map markers, one per address, labelled "name
                        // or company (address type)" and keyed by the address ID.
                        this.mapsendContext.UserObjectsManager.AddUserObject(this.contact, OperationsForEqualObjects.Skip);
                        AddressCachedData data = new AddressCachedData(this.contact.NameOrCompany + " (" + this.homeAddress.Type + ")", this.contact.Icon, new MPoint(this.homeAddress.Longitude, -this.homeAddress.Latitude), this.contact.HomeAddress.ID);
                        this.mapsendContext.MapEngine.GetUserDataDisplayContainer().Add(data, true);
                        AddressCachedData by = new AddressCachedData(this.contact.NameOrCompany + " (" + this.workAddress.Type + ")", this.contact.Icon, new MPoint(this.workAddress.Longitude, -this.workAddress.Latitude), this.contact.WorkAddress.ID);
                        this.mapsendContext.MapEngine.GetUserDataDisplayContainer().Add(by, true);
                    }
                    else
                    {
                        // Edits can move or rename existing markers, so the whole display
                        // container is rebuilt rather than patched.
                        this.mapsendContext.UpdateUserDataDisplayContainer(true);
                    }
                    this.mapsendContext.RaiseUserDataChanged(this, UserDataChangedEventArgs.FullUpdate);
                    this.isSavedSuccessfully = true;
                    base.Close();
                }
            }
        }

        /// <summary>
        /// The picker receives the current icon name and returns the name to keep, and the button
        /// image is reloaded for that name.
        /// </summary>
        private void buttonIcon_Click(object sender, EventArgs e)
        {
            List<string> l = new List<string>(this.childContactIcons);
            l.Sort();
            SelectIconForm form = new SelectIconForm(this.mapsendContext.ContactIcons, l, null, false);
            this.buttonIcon.Tag = form.SelectIcon((string) this.buttonIcon.Tag);
            this.buttonIcon.Image = this.mapsendContext.ContactIcons.GetIconByName((string) this.buttonIcon.Tag);
        }

        /// <summary>
        /// The trailing "new category" entry is the only item with a null Tag, and choosing it
        /// opens the category name dialog instead of taking effect.
        /// </summary>
        private void comboBoxCategory_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboItem selectedItem = (ComboItem) this.comboBoxCategory.SelectedItem;
            if (selectedItem.Tag == null)
            {
                CategoryNameForm form = new CategoryNameForm(this.mapsendContext);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // After a category is added, the list is rebuilt from the manager and the new
                    // name is selected; the trailing entry is appended again so it stays last.
                    this.comboBoxCategory.Items.Clear();
                    foreach (Category current in this.mapsendContext.ContactCategoriesManager.categories)
                    {
                        ComboItem item = new ComboItem();
                        item.Text = current.name;
                        if (current.name == "")
                        {
                            item.Text = Resources.stringNoCategory;
                        }
                        item.Tag = current;
                        this.comboBoxCategory.Items.Add(item);
                        if (form.CategoryName == current.name)
                        {
                            this.comboBoxCategory.SelectedItem = item;
                        }
                    }
                    ComboItem item2 = new ComboItem();
                    item2.Text = Resources.stringNewCategory2;
                    this.comboBoxCategory.Items.Add(item2);
                }
                else
                {
                    // On cancel, the previous real selection is restored; it has a Tag, so this
                    // handler runs again and takes the else branch.
                    this.comboBoxCategory.SelectedItem = this.selectedItem;
                }
            }
            else
            {
                this.selectedItem = (ComboItem) this.comboBoxCategory.SelectedItem;
            }
        }

        /// <summary>
        /// Sizes, positions and texts come from the form's resources. Enter triggers the create
        /// button and Escape the cancel button; the location controls are added later in
        /// InitInterface.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(ContactCreate));
            this.panelLocationHome = new Panel();
            this.buttonCreate = new ButtonX();
            this.buttonCancel = new ButtonX();
            this.textBoxName = new TextBoxX();
            this.textBoxNotes = new TextBoxX();
            this.labelName = new LabelX();
            this.labelNotes = new LabelX();
            this.labelHomeAddress = new LabelX();
            this.textBoxHomeAddress = new TextBoxX();
            this.labelWorkAddress = new LabelX();
            this.textBoxWorkAddress = new TextBoxX();
            this.labelHomePhone = new LabelX();
            this.textBoxHomePhone = new TextBoxX();
            this.labelWorkPhone = new LabelX();
            this.textBoxWorkPhone = new TextBoxX();
            this.labelMobilePhone = new LabelX();
            this.textBoxMobilePhone = new TextBoxX();
            this.panelLocationWork = new Panel();
            this.labelCompany = new LabelX();
            this.textBoxCompany = new TextBoxX();
            this.labelCategory = new LabelX();
            this.comboBoxCategory = new ComboBoxExFixed();
            this.buttonIcon = new ButtonX();
            base.SuspendLayout();
            manager.ApplyResources(this.panelLocationHome, "panelLocationHome");
            this.panelLocationHome.Name = "panelLocationHome";
            this.buttonCreate.AccessibleRole = AccessibleRole.PushButton;
            manager.ApplyResources(this.buttonCreate, "buttonCreate");
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Click += new EventHandler(this.buttonCreate_Click);
            this.buttonCancel.AccessibleRole = AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            manager.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.textBoxName.Border.Class = "TextBoxBorder";
            manager.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            this.textBoxNotes.AcceptsReturn = true;
            this.textBoxNotes.Border.Class = "TextBoxBorder";
            manager.ApplyResources(this.textBoxNotes, "textBoxNotes");
            this.textBoxNotes.Name = "textBoxNotes";
            manager.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            manager.ApplyResources(this.labelNotes, "labelNotes");
            this.labelNotes.Name = "labelNotes";
            manager.ApplyResources(this.labelHomeAddress, "labelHomeAddress");
            this.labelHomeAddress.Name = "labelHomeAddress";
            this.labelHomeAddress.MarkupLinkClick += new MarkupLinkClickEventHandler(this.labelHomeAddress_MarkupLinkClick);
            this.textBoxHomeAddress.AcceptsReturn = true;
            this.textBoxHomeAddress.Border.Class = "TextBoxBorder";
            manager.ApplyResources(this.textBoxHomeAddress, "textBoxHomeAddress");
            this.textBoxHomeAddress.Name = "textBoxHomeAddress";
            manager.ApplyResources(this.labelWorkAddress, "labelWorkAddress");
            this.labelWorkAddress.Name = "labelWorkAddress";
            this.labelWorkAddress.MarkupLinkClick += new MarkupLinkClickEventHandler(this.labelWorkAddress_MarkupLinkClick);
            this.textBoxWorkAddress.AcceptsReturn = true;
            this.textBoxWorkAddress.Border.Class = "TextBoxBorder";
            manager.ApplyResources(this.textBoxWorkAddress, "textBoxWorkAddress");
            this.textBoxWorkAddress.Name = "textBoxWorkAddress";
            manager.ApplyResources(this.labelHomePhone, "labelHomePhone");
            this.labelHomePhone.Name = "labelHomePhone";
            this.textBoxHomePhone.Border.Class = "TextBoxBorder";
            manager.ApplyResources(this.textBoxHomePhone, "textBoxHomePhone");
            this.textBoxHomePhone.Name = "textBoxHomePhone";
            manager.ApplyResources(this.labelWorkPhone, "labelWorkPhone");
            this.labelWorkPhone.Name = "labelWorkPhone";
            this.textBoxWorkPhone.Border.Class = "TextBoxBorder";
            manager.ApplyResources(this.textBoxWorkPhone, "textBoxWorkPhone");
            this.textBoxWorkPhone.Name = "textBoxWorkPhone";
            manager.ApplyResources(this.labelMobilePhone, "labelMobilePhone");
            this.labelMobilePhone.Name = "labelMobilePhone";
            this.textBoxMobilePhone.Border.Class = "TextBoxBorder";
            manager.ApplyResources(this.textBoxMobilePhone, "textBoxMobilePhone");
            this.textBoxMobilePhone.Name = "textBoxMobilePhone";
            manager.ApplyResources(this.panelLocationWork, "panelLocationWork");
            this.panelLocationWork.Name = "panelLocationWork";
            manager.ApplyResources(this.labelCompany, "labelCompany");
            this.labelCompany.Name = "labelCompany";
            this.textBoxCompany.Border.Class = "TextBoxBorder";
            manager.ApplyResources(this.textBoxCompany, "textBoxCompany");
            this.textBoxCompany.Name = "textBoxCompany";
            manager.ApplyResources(this.labelCategory, "labelCategory");
            this.labelCategory.Name = "labelCategory";
            this.comboBoxCategory.DisplayMember = "Text";
            this.comboBoxCategory.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBoxCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCategory.FormattingEnabled = true;
            manager.ApplyResources(this.comboBoxCategory, "comboBoxCategory");
            this.comboBoxCategory.Name = "comboBoxCategory";
            this.comboBoxCategory.SelectedValueChanged += new EventHandler(this.comboBoxCategory_SelectedValueChanged);
            this.buttonIcon.AccessibleRole = AccessibleRole.PushButton;
            manager.ApplyResources(this.buttonIcon, "buttonIcon");
            this.buttonIcon.Name = "buttonIcon";
            this.buttonIcon.Click += new EventHandler(this.buttonIcon_Click);
            base.AcceptButton = this.buttonCreate;
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.buttonCancel;
            base.Controls.Add(this.buttonIcon);
            base.Controls.Add(this.comboBoxCategory);
            base.Controls.Add(this.labelCategory);
            base.Controls.Add(this.labelCompany);
            base.Controls.Add(this.textBoxCompany);
            base.Controls.Add(this.panelLocationWork);
            base.Controls.Add(this.labelMobilePhone);
            base.Controls.Add(this.textBoxMobilePhone);
            base.Controls.Add(this.labelWorkPhone);
            base.Controls.Add(this.textBoxWorkPhone);
            base.Controls.Add(this.labelHomePhone);
            base.Controls.Add(this.textBoxHomePhone);
            base.Controls.Add(this.labelWorkAddress);
            base.Controls.Add(this.textBoxWorkAddress);
            base.Controls.Add(this.labelHomeAddress);
            base.Controls.Add(this.textBoxHomeAddress);
            base.Controls.Add(this.labelNotes);
            base.Controls.Add(this.labelName);
            base.Controls.Add(this.textBoxNotes);
            base.Controls.Add(this.textBoxName);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.buttonCreate);
            base.Controls.Add(this.panelLocationHome);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "ContactCreate";
            base.ShowInTaskbar = false;
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Must run after contact, homeAddress and workAddress are set, because it reads all three.
        /// </summary>
        private void InitInterface()
        {
            this.textBoxName.Text = this.contact.Name;
            this.textBoxCompany.Text = this.contact.Company;
            foreach (Category category in this.mapsendContext.ContactCategoriesManager.categories)
            {
                ComboItem item = new ComboItem();
                item.Text = category.name;
                // The category with an empty name is shown under a localized "no category" label
                // but still matches contacts whose category is empty.
                if (category.name == "")
                {
                    item.Text = Resources.stringNoCategory;
                }
                item.Tag = category;
                this.comboBoxCategory.Items.Add(item);
                // Only a category whose name equals the contact's gets selected; otherwise the
                // combo starts with no selection.
                if (category.name == this.contact.Category)
                {
                    this.comboBoxCategory.SelectedItem = item;
                    this.selectedItem = item;
                }
            }
            ComboItem item2 = new ComboItem();
            item2.Text = Resources.stringNewCategory2;
            this.comboBoxCategory.Items.Add(item2);
            MPoint3D mpointd = new MPoint3D(0.0, 0.0, 0.0);
            mpointd = new MPoint3D(this.homeAddress.Longitude, -this.homeAddress.Latitude, 0.0);
            this.textBoxHomeAddress.Text = this.homeAddress.AddressString;
            // The coordinate controls are created here rather than in InitializeComponent, because
            // they need the address position, with y negated from latitude.
            this.homeLocationControl = new LocCoordsControl(mpointd, false, true, false, true);
            this.homeLocationControl.Dock = DockStyle.Top;
            this.panelLocationHome.Controls.Add(this.homeLocationControl);
            MPoint3D mpointd2 = new MPoint3D(0.0, 0.0, 0.0);
            mpointd2 = new MPoint3D(this.workAddress.Longitude, -this.workAddress.Latitude, 0.0);
            this.textBoxWorkAddress.Text = this.workAddress.AddressString;
            this.textBoxNotes.Text = this.contact.Notes;
            this.workLocationControl = new LocCoordsControl(mpointd2, false, true, false, true);
            this.workLocationControl.Dock = DockStyle.Top;
            this.panelLocationWork.Controls.Add(this.workLocationControl);
            List<string> items = new List<string>(this.childContactIcons);
            items.Sort();
            this.textBoxHomePhone.Text = this.contact.HomePhone;
            this.textBoxWorkPhone.Text = this.contact.WorkPhone;
            this.textBoxMobilePhone.Text = this.contact.MobilePhone;
            // A contact without an icon is shown with the "House 2" icon, and that name is saved
            // unless the user picks another.
            if (this.contact.Icon == "")
            {
                this.buttonIcon.Tag = "House 2";
            }
            else
            {
                this.buttonIcon.Tag = this.contact.Icon;
            }
            this.buttonIcon.Image = this.mapsendContext.ContactIcons.GetIconByName((string) this.buttonIcon.Tag);
        }

        private void labelHomeAddress_MarkupLinkClick(object sender, MarkupLinkClickEventArgs e)
        {
            // The dialog receives the homeAddress object itself, and on OK only the summary text
            // box is refreshed from it.
            AddressDetails form = new AddressDetails(this.homeAddress);
            if (form.ShowDialog() == DialogResult.OK)
            {
                this.textBoxHomeAddress.Text = this.homeAddress.AddressString;
            }
        }

        private void labelWorkAddress_MarkupLinkClick(object sender, MarkupLinkClickEventArgs e)
        {
            // Same as the home link, but for workAddress and its text box.
            AddressDetails form = new AddressDetails(this.workAddress);
            if (form.ShowDialog() == DialogResult.OK)
            {
                this.textBoxWorkAddress.Text = this.workAddress.AddressString;
            }
        }

        /// <summary>
        /// Set only at the end of a successful save, so it stays false after cancel, a validation
        /// failure or closing the window.
        /// </summary>
        public bool IsSavedSuccessfully
        {
            get
            {
                return this.isSavedSuccessfully;
            }
        }

        /// <summary>
        /// Edit is the only mode that keeps the passed contact's name and updates it rather than
        /// adding a new object.
        /// </summary>
        public enum CreateMode
        {
            Create,
            Edit,
            Duplicate
        }
    }
}
