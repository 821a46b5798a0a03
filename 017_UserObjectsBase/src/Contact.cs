/*
 * Models a contact that holds company, category, icon, phone and notes strings, along with one
 * home and one work Address. Each address keeps its own copy of the contact's name and company.
 * Because of that, every constructor, the Name and Company setters, the address setters and Copy
 * rewrite contactName and contactCompany on both addresses. Contacts come in by copying, by GPX
 * import or by .NET deserialization. They go out through GetObjectData or CreateGPXObject, which
 * writes both addresses into a GPXContact.
 */
using System;
using System.Xml;
using GPXParser;

namespace UserObjectsBase
{
	[Serializable]
	public class Contact : UserObject
	{
		/// <summary>
		/// Both addresses exist from construction, so the members below use them without null
		/// checks; the flag passed differs between the home and the work instance.
		/// </summary>
		private Address homeAddress = new Address(true), workAddress = new Address(false);

		private string type = "Contact", company = "", category = "", icon = "", homePhone = "", workPhone = "", mobilePhone = "", notes = "";

		public Contact()
		{
			// Stamps the inherited time field with the creation moment; the copy, import and
			// deserialization constructors do not run this line.
			time = DateTime.Now;
			// At this point company is still "", so both addresses start with an empty
			// contactCompany.
			homeAddress.contactName = Name;
			workAddress.contactName = Name;
			homeAddress.contactCompany = company;
			workAddress.contactCompany = company;
		}

		public Contact(Contact other)
		{
			// Copy fills the address objects created by the field initializers instead of sharing
			// the other contact's instances.
			Copy(other);
		}

		public override bool Equals(UserObject other)
		{
			Contact contact = other as Contact;
			if (contact == null) return false;
			// Equality is by name alone, so two contacts with the same name but different
			// companies or phones compare equal.
			if (Name == contact.Name) return true;
			return false;
		}

		public override UserObject Clone()
		{
			return new Contact(this);
		}

		public override string Name
		{
			get {return base.Name;}
			set
			{
				base.Name = value;
				// Keeps the name cached on both addresses in step with the contact's own name.
				homeAddress.contactName = value;
				workAddress.contactName = value;
			}
		}

		public string Company
		{
			get {return company;}
			set
			{
				company = value;
				homeAddress.contactCompany = value;
				workAddress.contactCompany = value;
				Modified();
			}
		}

		public override uint RelativeWeight {get {return 5;}}

		public string NameOrCompany 
		{
			// Example: with Name "" and company "Depot" the getter returns "Depot", and the setter
			// then writes Company rather than Name.
			get {return Name == "" ? company : Name;}
			set {if(Name != "") Name = value; else Company = value;}
		}

		public Address HomeAddress
		{
			get {return homeAddress;}
			set
			{
				// A null value resets the current address object in place, so HomeAddress never
				// becomes null.
				if (value == null)
				{
					homeAddress.Copy(new Address(true));
				}
				else
				{
					// Assume that the source address will be deleted.
					foreach(RoutePoint routePoint in homeAddress.routePoints)
					{
						// Each route point on the outgoing address is repointed at the incoming
						// one and appended to its list; the old list is cleared afterwards because
						// it cannot change during the foreach.
						routePoint.address = value;
						value.routePoints.Add(routePoint);
					}
					homeAddress.routePoints.Clear();
					homeAddress = value;
					// Overrides whatever type the incoming address carried.
					homeAddress.type = "Home";
				}
				// Runs on both branches, so a reset or replaced address still carries this
				// contact's name and company.
				homeAddress.contactName = Name;
				homeAddress.contactCompany = company;
			}
		}

		public Address WorkAddress
		{
			get {return workAddress;}
			set
			{
				if (value == null)
				{
					workAddress.Copy(new Address(false));
				}
				else
				{
					// Same hand-over of route points as the home setter, ending with type "Work".
					foreach(RoutePoint routePoint in workAddress.routePoints)
					{
						routePoint.address = value;
						value.routePoints.Add(routePoint);
					}
					workAddress.routePoints.Clear();
					workAddress = value;
					workAddress.type = "Work";
				}
				workAddress.contactName = Name;
				workAddress.contactCompany = company;
			}
		}

		public string Category
		{
			get {return category;}
			set {category = value; Modified();}
		}

		public string Icon
		{
			get {return icon;}
			set {icon = value; Modified();}
		}

		public string HomePhone
		{
			get {return homePhone;}
			set {homePhone = value; Modified();}
		}

		public string WorkPhone
		{
			get {return workPhone;}
			set {workPhone = value; Modified();}
		}

		public string MobilePhone
		{
			get {return mobilePhone;}
			set {mobilePhone = value; Modified();}
		}

		public string Notes
		{
			get {return notes;}
			set {notes = value; Modified();}
		}

		/// <summary>
		/// Copies this class's fields first, then address contents into the existing address
		/// objects, and calls base.Copy last.
		/// </summary>
		internal void Copy(Contact other)
		{
			type = other.type;
			category = other.category;
			company = other.company;
			icon = other.icon;
			homePhone = other.homePhone;
			workPhone = other.workPhone;
			mobilePhone = other.mobilePhone;
			notes = other.notes;
			
			homeAddress.Copy(other.HomeAddress);
			homeAddress.contactName = Name;
			homeAddress.contactCompany = company;

			workAddress.Copy(other.WorkAddress);
			workAddress.contactName = Name;
			workAddress.contactCompany = company;

			base.Copy(other);
		}

		internal Contact(GPXContact gpxContact) : base(gpxContact, false)
		{
			type = gpxContact.Type;
			category = gpxContact.Category;
			company = gpxContact.Company;
			icon = gpxContact.Icon;
			homePhone = gpxContact.HomePhone;
			workPhone = gpxContact.WorkPhone;
			mobilePhone = gpxContact.MobilePhone;
			notes = gpxContact.Notes;

			foreach(GPXAddress gpxAddress in gpxContact.Addresses)
			{
				Address address = new Address(gpxAddress);
				// Each GPX address that reports itself as a home address replaces homeAddress, and
				// any other replaces workAddress. If several match, the last one wins; if none
				// match, the default address stays.
				if (address.IsHomeAddress()) homeAddress = address; else workAddress = address;
			}
			homeAddress.contactName = Name;
			homeAddress.contactCompany = company;
			workAddress.contactName = Name;
			workAddress.contactCompany = company;
		}

		// You need both GetObjectData and SetObjectData definitions to serialize objects with .NET's serializer.
		private Contact(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			// Keys must match those written in GetObjectData.
			category = info.GetString("category");
			company = info.GetString("company");
			icon = info.GetString("icon");
			homePhone = info.GetString("homePhone");
			workPhone = info.GetString("workPhone");
			mobilePhone = info.GetString("mobilePhone");
			notes = info.GetString("notes");

			// The addresses are restored as whole serialized objects rather than rebuilt from
			// fields.
			homeAddress = (Address)info.GetValue("homeAddress", typeof(Address));
			workAddress = (Address)info.GetValue("workAddress", typeof(Address));
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// The base data is written first, in the same order in which the deserialization
			// constructor reads it.
			base.GetObjectData(info, context);
			info.AddValue("category", category);
			info.AddValue("company", company);
			info.AddValue("icon", icon);
			info.AddValue("homePhone", homePhone);
			info.AddValue("workPhone", workPhone);
			info.AddValue("mobilePhone", mobilePhone);
			info.AddValue("notes", notes);

			info.AddValue("homeAddress", homeAddress, typeof(Address));
			info.AddValue("workAddress", workAddress, typeof(Address));
		}

		internal override void Delete()
		{
			// We will be deleting this do we don't need to external delete the RoutePoints.
			homeAddress.Delete();
			// Both addresses are deleted before the base object.
			workAddress.Delete();

			base.Delete();
		}

		internal override void CreateGPXObject(XmlDocument xmlDocument, ExportDirection exportDirection)
		{
			// Assigned first so that the base call and the cast below both work on this
			// GPXContact.
			gpxUserObject = new GPXContact(xmlDocument);

			base.CreateGPXObject(xmlDocument, exportDirection);

			GPXContact gpxContact = gpxUserObject as GPXContact;
			gpxContact.Type = type;
			gpxContact.Category = category;
			gpxContact.Company = company;
			gpxContact.Icon = icon;
			gpxContact.HomePhone = homePhone;
			gpxContact.WorkPhone = workPhone;
			gpxContact.MobilePhone = mobilePhone;
			gpxContact.Notes = notes;

			// Both addresses are always exported, home before work; null means no route point is
			// attached.
			GPXAddress gpxAddress = homeAddress.CreateGPXAddress(xmlDocument, null);
			gpxContact.AddGPXAddress(gpxAddress);
			gpxAddress = workAddress.CreateGPXAddress(xmlDocument, null);
			gpxContact.AddGPXAddress(gpxAddress);

			// Extensions are written after all contact fields and addresses are in place.
			CreateGPXExtensions();
		}
	}
}
