/*
 * Builds UDS Contact and Waypoint records from map objects. Both converters read the object's
 * position through GetGeometry and its text description list, fill in names and address or comment
 * text, and pass the name through a UDSAccess helper before returning. For contacts, the address
 * comes from the first source that is available: full address info, then inspection data, then a
 * prefix scan of the description items.
 */
using System;
using System.Collections.Generic;

using MapEngine;
using UserObjectsBase;
using System.Globalization;
using System.Drawing;

namespace MapSend.Utils
{
	internal class MapObjToUDSConvertor
	{
		public static Contact MapObjToContact(UserObjectsManager userObjectsManager, MapObjectInfoBase mapObj, bool isHomeAddress)
		{
			MPoint pos = new MPoint();
			MWorldRect rect = new MWorldRect();
			mapObj.GetGeometry(ref pos, ref rect);
			Contact contact = new Contact();
			// Fields are written through curAddress, so one code path fills either the work or the
			// home address, depending on the flag.
			Address curAddress = contact.WorkAddress;
			if (isHomeAddress)
			{
				curAddress = contact.HomeAddress;
			}
			List<StringDescriptionItem> textDescList = mapObj.GetTextualDescriptionOfObject();
			SFullAddress address = null;
			if (mapObj is AddressObjectInfo)
			{
				address = (mapObj as AddressObjectInfo).GetFullAddressInfo();
			}
			if (address != null)
			{
				curAddress.City = address.city;
				curAddress.Country = address.country;
				curAddress.Settlement = address.settlement;
				curAddress.State = address.state;
				curAddress.Street = address.street;
				curAddress.StreetNumber = address.house;
				curAddress.ZipCode = address.zip;
			}
			else
			{
				AddressData data = null;
				if (mapObj is CommonMapObjectInfo)
				{
					data = (mapObj as CommonMapObjectInfo).GetInspectionData();
				}
				if (data != null)
				{
					curAddress.City = data.city;
					curAddress.Country = data.country;
					curAddress.Settlement = data.settlement;
					curAddress.State = data.state;
					curAddress.Street = data.street;
					curAddress.StreetNumber = data.streetNumber;
					curAddress.ZipCode = data.zipCode;
				}
				else
				{
					// iterate description list for common items
					if (textDescList != null)
					{
						foreach (StringDescriptionItem item in textDescList)
						{
							// Prefix matching ignores case, so "Phone", "PHONE 2" and "phone" all
							// match. Each item matches at most one branch, and a later item with
							// the same prefix overwrites the earlier value.
							if (item.name.StartsWith("phone", true, CultureInfo.CurrentCulture))
							{
								if (isHomeAddress)
								{
									contact.HomePhone = item.value;
								}
								else
								{
									contact.WorkPhone = item.value;
								}
							}
							else if (item.name.StartsWith("address", true, CultureInfo.CurrentCulture))
							{
								curAddress.Street = item.value;
							}
							else if (item.name.StartsWith("city", true, CultureInfo.CurrentCulture))
							{
								curAddress.City = item.value;
							}
							else if (item.name.StartsWith("state", true, CultureInfo.CurrentCulture))
							{
								curAddress.State = item.value;
							}
							else if (item.name.StartsWith("country", true, CultureInfo.CurrentCulture))
							{
								curAddress.Country = item.value;
							}
						}
					}
				}
			}
			// Map y is negated to get latitude. For example, pos.y = -45.5 gives a Latitude of
			// 45.5. The coordinates are set on every path, whatever the address source was.
			curAddress.Longitude = pos.x;
			curAddress.Latitude = -pos.y;
			contact.time = DateTime.Now;
			// For an address object with at least two description items, the name joins the first
			// two values with a space: "A" and "B" become "A B". Otherwise the object's own name
			// is used.
			if (mapObj is AddressObjectInfo && textDescList != null && textDescList.Count > 1)
			{
				contact.Name = textDescList[0].value + " " + textDescList[1].value;
			}
			else
			{
				contact.Name = mapObj.GetObjectName();
			}
			contact.Name = UDSAccess.GetDefaultContactName(userObjectsManager, contact.Name);
			return contact;
		}
		public static Waypoint MapObjToWpt(UserObjectsManager userObjectsManager, MapObjectInfoBase mapObj)
		{
			MPoint pos = new MPoint();
			MWorldRect rect = new MWorldRect();
			mapObj.GetGeometry(ref pos, ref rect);
			Waypoint wp = new Waypoint();
			// Comment starts empty so that the check for an empty comment below adds ", " only
			// between values.
			wp.Comment = "";
			List<StringDescriptionItem> textDescList = mapObj.GetTextualDescriptionOfObject();
			AddressObjectInfo addrObj = mapObj as AddressObjectInfo;
			CommonMapObjectInfo commonObj = mapObj as CommonMapObjectInfo;
			if (addrObj != null && textDescList != null && textDescList.Count > 1)
			{
				wp.Name = textDescList[0].value + " " + textDescList[1].value;
				// it is important to write in comment an exactly addess that is on map
				// in case of merged address places, the information in database can be obsolete
				// iterate description list for common items
				for (int i = 2; i < textDescList.Count; i++)
				{
					if (textDescList[i].value == "")
					{
						continue;
					}
					// exclude double entries from comment
					// the exscape addresses are usually placed at the end of description
					// so it gets possible to do excluding as long as it is enough to test
					// if the current item is like the previous one
					if (i > 2 && (textDescList[i].value == textDescList[i - 1].value))
					{
						continue;
					}
					if (wp.Comment != "")
					{
						wp.Comment += ", ";
					}
					wp.Comment += textDescList[i].value;
				}
			}
			else
			{
				wp.Name = mapObj.GetObjectName();
			}
			wp.Name = UDSAccess.GetDefaultWPTName(userObjectsManager, wp.Name);
			// A common map object with at least two items gets its first two non-empty values
			// appended after any comment already built, again separated by ", ".
			if (commonObj != null && textDescList != null && textDescList.Count > 1)
			{
				for (int i = 0; i < Math.Min(2, textDescList.Count); i++)
				{
					if (textDescList[i].value == "")
					{
						continue;
					}
					if (wp.Comment != "")
					{
						wp.Comment += ", ";
					}
					wp.Comment += textDescList[i].value;
				}
			}
			wp.SymbolName = "House";
			// The elevation lookup gets the raw map coordinates as floats, not the negated
			// latitude. Its first result is truncated to an int, while the waypoint keeps the
			// double coordinates.
			PointF point = new PointF((float)pos.x, (float)pos.y);
			wp.Latitude = -pos.y;
			wp.Longitude = pos.x;
			int el = (int)TopDataAccess.GetElevation(new List<PointF> { point })[0];
			wp.Elevation = el;
			wp.time = DateTime.Now;

			return wp;
		}
	}
}
