/*
 * Holds a contact's address and coordinates, marked Home or Work, and keeps a two-way link with
 * the route points that refer to it. An Address can be built directly, copied from another
 * Address, converted from a GPXAddress or restored through ISerializable, and each of these draws
 * a fresh id from one static counter. Restoring a saved id moves that counter past it, so ids
 * handed out later don't repeat it. CreateGPXAddress writes the same field set back out.
 * AddRoutePoint and DeleteRoutePoint update both sides of the link, and Delete detaches every
 * route point at once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using GPXParser;
using System.Xml;

namespace UserObjectsBase
{
    [Serializable()]
    public class Address : ISerializable
    {
		/// <summary>
		/// Shared by all Address instances. It is only incremented here or raised by the
		/// deserializing constructor, so a restored id of 1000000010 makes the next new id at least
		/// 1000000011.
		/// </summary>
		static uint newId = 1000000000;
        uint id;
		internal string contactName = "";
		internal string contactCompany = "";
		internal string type = "Home";
		/// <summary>
		/// double.MinValue is the starting value for the coordinates until something sets them.
		/// </summary>
		double latitude = double.MinValue;
		double longitude = double.MinValue;
		double elevation = double.MinValue;
		string country = "";
		string state = "";
		string city = "";
		string settlement = "";
		string street = "";
		string streetNumber = "";
		string zipCode = "";
		/// <summary>
		/// Route points whose address field points back at this instance. Copy does not carry this
		/// list over.
		/// </summary>
		internal             
			List<RoutePoint> routePoints = new List<RoutePoint>();

        /// <summary>
        /// Any Address built here has type "Home" or "Work". Values from a GPXAddress or from saved
        /// data can be any string.
        /// </summary>
        public Address(bool isHomeAddress)
        {
			id = newId++;
			if(isHomeAddress)
				type = "Home";
			else
				type = "Work";
        }

        public Address(Address other)
        {
			id = newId++;
			Copy(other);
        }

        /// <summary>
        /// Compares only contact name, company and type, the same three fields that UniqName joins.
        /// Coordinates and postal fields are ignored.
        /// </summary>
        public bool Equals(Address other)
        {
			return (
				contactName == other.contactName &&
			    contactCompany == other.contactCompany &&
			    type == other.type);
        }
        
		/// <summary>
		/// Each route point gets this address's latitude and longitude before it is unlinked, so it
		/// keeps a position without the address. Elevation is not copied to it.
		/// </summary>
		public void Delete()
		{
			foreach(RoutePoint routePoint in routePoints)
			{
				routePoint.address = null;
				routePoint.Latitude = latitude;
				routePoint.Longitude = longitude;
			}
			routePoints.Clear();
		}
		
		public double Latitude
		{
			get{return latitude;}
			set{latitude = value;}
		}

		public double Longitude
		{
			get{return longitude;}
			set{longitude = value;}
		}

		public double Elevation
		{
			get{return elevation;}
			set{elevation = value;}
		}

		public string Country
		{
			get{return country;}
			set{country = value;}
		}

		public string State
		{
			get{return state;}
			set{state = value;}
		}

		public string City
		{
			get{return city;}
			set{city = value;}
		}

		public string Settlement
		{
			get{return settlement;}
			set{settlement = value;}
		}

		public string Street
		{
			get{return street;}
			set{street = value;}
		}

		public string StreetNumber
		{
			get{return streetNumber;}
			set{streetNumber = value;}
		}

		public string ZipCode
		{
			get{return zipCode;}
			set{zipCode = value;}
		}

		public string ContactName
		{
			get{return contactName;}
		}

		public string ContactCompany
		{
			get{return contactCompany;}
		}

		public bool IsHomeAddress()
		{
			return (type == "Home");
		}

		public bool IsWorkAddress()
		{
			// True for any type other than "Home", not only for "Work".
			return !IsHomeAddress();
		}

		/// <summary>
		/// Joins the non-blank parts in the order number, street, city, state, zip, country,
		/// separated by ", ". Settlement is left out. For example, number "12", street "Main St",
		/// blank city and state, and zip "10001" give "12, Main St, 10001". A part that is only
		/// whitespace is skipped.
		/// </summary>
		public string AddressString
		{
			get
			{
				string addressString = "";
				if(streetNumber.Trim() != "")
					addressString += streetNumber;
				if(street.Trim() != "")
				{
					if(addressString.Trim() != "")
						addressString += ", ";
					addressString += street;
				}
				if(city.Trim() != "")
				{
					if(addressString.Trim() != "")
						addressString += ", ";
					addressString += city;
				}
				if(state.Trim() != "")
				{
					if(addressString.Trim() != "")
						addressString += ", ";
					addressString += state;
				}
				if(zipCode.Trim() != "")
				{
					if(addressString.Trim() != "")
						addressString += ", ";
					addressString += zipCode;
				}
				if(country.Trim() != "")
				{
					if(addressString.Trim() != "")
						addressString += ", ";
					addressString += country;
				}
				return addressString;
			}
		}

		public string Type
		{
			get{return type;}
		}

		public uint ID
		{
			get{return id;}
		}

		/// <summary>
		/// Copies every value field but not the id or the routePoints list, so the copy has no
		/// linked route points.
		/// </summary>
		internal void Copy(Address other)
		{
			contactName = other.contactName;
			contactCompany = other.contactCompany;
			type = other.type;
			latitude = other.latitude;
			longitude = other.longitude;
			elevation = other.elevation;
			country = other.country;
			state = other.state;
			city = other.city;
			settlement = other.settlement;
			street = other.street;
			streetNumber = other.streetNumber;
			zipCode = other.zipCode;
		}

		internal Address(GPXAddress gpxAddress)
		{
			id = newId++;
			contactName = gpxAddress.ContactName;
			contactCompany = gpxAddress.ContactCompany;
			type = gpxAddress.Type;
			latitude = gpxAddress.Latitude;
			longitude = gpxAddress.Longitude;
			elevation = gpxAddress.Elevation;
			country = gpxAddress.Country;
			state = gpxAddress.State;
			city = gpxAddress.City;
			settlement = gpxAddress.Settlement;
			street = gpxAddress.Street;
			streetNumber = gpxAddress.StreetNumber;
			zipCode = gpxAddress.ZipCode;
		}

		/// <summary>
		/// The counter is advanced before the saved id is read. If the "id" entry is missing,
		/// GetUInt32 throws, the catch swallows it, and the freshly drawn id is kept.
		/// </summary>
		private Address(SerializationInfo info, StreamingContext context)
		{
			id = newId++;
			contactName = info.GetString("contactName");
			contactCompany = info.GetString("contactCompany");
			type = info.GetString("type");
			latitude = info.GetDouble("latitude");
			longitude = info.GetDouble("longitude");
			elevation = info.GetDouble("elevation");
			country = info.GetString("country");
			state = info.GetString("state");
			city = info.GetString("city");
			settlement = info.GetString("settlement");
			street = info.GetString("street");
			streetNumber = info.GetString("streetNumber");
			zipCode = info.GetString("zipCode");
			try
			{
				id = info.GetUInt32("id");
				if(newId <= id) newId = id + 1;
			}
			catch{}
		}  
	
		public void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			info.AddValue("contactName",contactName);
			info.AddValue("contactCompany",contactCompany);
			info.AddValue("type",type);
			info.AddValue("latitude",latitude);
			info.AddValue("longitude",longitude);
			info.AddValue("elevation",elevation);
			info.AddValue("country",country);
			info.AddValue("state",state);
			info.AddValue("city",city);
			info.AddValue("settlement",settlement);
			info.AddValue("street",street);
			info.AddValue("streetNumber",streetNumber);
			info.AddValue("zipCode",zipCode);
			info.AddValue("id",id);
		}

        /// <summary>
        /// Builds a new GPXAddress under the given route point element, field for field, mirroring
        /// the GPXAddress constructor.
        /// </summary>
        internal GPXAddress CreateGPXAddress(XmlDocument xmlDocument, GPXParser.GPXRoutePoint gpxRoutePoint)
        {
            GPXAddress gpxAddress = new GPXAddress(xmlDocument, gpxRoutePoint);
			gpxAddress.ContactName = contactName;
			gpxAddress.ContactCompany = contactCompany;
			gpxAddress.Type = type;
			gpxAddress.Latitude = latitude;
			gpxAddress.Longitude = longitude;
			gpxAddress.Elevation = elevation;
			gpxAddress.Country = country;
			gpxAddress.State = state;
			gpxAddress.City = city;
			gpxAddress.Settlement = settlement;
			gpxAddress.Street = street;
			gpxAddress.StreetNumber = streetNumber;
			gpxAddress.ZipCode = zipCode;
            
            return gpxAddress;
        }

		internal string UniqName
		{
			get{return contactName + contactCompany + type;}
		}

		/// <summary>
		/// Callers should use this pair rather than touching routePoints, so that the list and each
		/// point's address stay in step.
		/// </summary>
		internal void AddRoutePoint(RoutePoint routePoint)
		{
			routePoints.Add(routePoint);
			routePoint.address = this;
		}

		internal void DeleteRoutePoint(RoutePoint routePoint)
		{
			routePoints.Remove(routePoint);
			routePoint.address = null;
		}
    }
}
