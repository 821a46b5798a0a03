/*
 * Loads a second contact store from the address-book file on the connected device, lists both
 * stores' contacts for selection, and then copies chosen contacts each way. After copying, it
 * writes the whole device store back to the same file. The constructor loads the device store,
 * EnumerateContacts fills the caller's selection lists, and Synchronize does the copying and the
 * export. Abort sets a flag that only EnumerateContacts checks.
 */
using System;
using System.Collections;
using UserObjectsBase;
using MapSend.Communication;
using MapSend.Utils;
using MapSend.Contacts;

namespace MapSend.MyGPS
{
	// Contains logic for synchronizing contacts
	public class TouchSyncContacts
	{
        /// <summary>
        /// Filled from the device file in the constructor and exported back in full at the end of
        /// Synchronize.
        /// </summary>
        private UserObjectsManager remoteManager;   // contacts on Touch
		private UserObjectsManager localManager;   // local to VP
		private ContactCategoriesManager localCategoriesManager;

        private bool abort = false;

        /// <summary>
        /// The device path built here and the one built in Synchronize name the same file, so the
        /// export writes back to the file that was read.
        /// </summary>
        public TouchSyncContacts(MapSendContext context)
		{
			localManager = context.UserObjectsManager;
			localCategoriesManager = context.ContactCategoriesManager;
			
			string path = Communication.CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.AddressBook);
			path += "\\AddrBook.abx";
			remoteManager = new UserObjectsManager();
			remoteManager.Import(path, ImportDirection.FromTouch, true, false, false, false, false);
		}
		
		public void Abort()
		{ 
			abort = true;
		}

		// returns false if are aborted
		public bool EnumerateContacts(ref UserObjectsList localObjects, ref UserObjectsList remoteObjects)
		{
			// Each side keeps one contact per name: a later contact with a name already seen is
			// left out. On abort it returns false at once and leaves both lists partly filled.
			Hashtable localNames = new Hashtable();
			Hashtable gpsNames = new Hashtable();
			
			foreach (Contact c in localManager.Contacts)
			{
				if (this.abort)
				{
					return false;
				}
				string name = c.Name;
				if (!localNames.ContainsKey(name))
				{
					localObjects.Add(c);
					localNames.Add(name, null);
				}
			}

			foreach (Contact c in remoteManager.Contacts)
			{
				if (this.abort)
				{
					return false;
				}
				string name = c.Name;
				if (!gpsNames.ContainsKey(name))
				{
					remoteObjects.Add(c);
					gpsNames.Add(name, null);
				}
			}

			return true;

		}

		public void Synchronize(UserObjectsList localObjectsToSync, UserObjectsList remoteObjectsToSync,
			ref int qtyCopiedToVP, ref int weightCopiedToVP, ref int qtyCopiedToTouch, ref int weightCopiedToTouch, OperationsForEqualObjects operation)
		{
			Hashtable names = new Hashtable();
			ArrayList listToCopyFromGPS = new ArrayList();
			ArrayList listToCopyToGPS = new ArrayList();

			// copy from GPS to VP
			string name;
			foreach (UserObjectsList.UserObjectInfo info in remoteObjectsToSync.Items)
			{
				if (info.Type == MapEngine.UserDataType.AddressBookContact)
				{
					name = (info.userObject as Contact).Name;
					// Device contacts are deduplicated by name. A duplicate is not copied, but it
					// still advances the counters by one item and 5 weight.
					if (!names.ContainsKey(name))
					{
						listToCopyFromGPS.Add(info.userObject as Contact);
						names.Add(name, null);
					}
					else
					{
						qtyCopiedToVP++;
						weightCopiedToVP += 5;
					}
				}
			}

			// copy from VP to GPS
			foreach (UserObjectsList.UserObjectInfo info in localObjectsToSync.Items)
			{
				// Local contacts are not deduplicated, so every selected one is queued.
				if (info.Type == MapEngine.UserDataType.AddressBookContact)
				{
					listToCopyToGPS.Add(info.userObject as Contact);
				}
			}
			
			// copy from GPS to VP
			Contact contact;
			foreach (Contact c1 in listToCopyFromGPS)
			{
				// A copy is added rather than the device object. ClearModified runs only when the
				// copy reports a manager after the add.
				contact = new Contact(c1);
				localManager.AddUserObject(contact, operation);
				if (contact.UserObjectsManager != null)
				{
					contact.ClearModified();
				}

				// The contact's category is added and the category list is saved once per copied
				// contact.
				localCategoriesManager.AddCategory(c1.Category);
				localCategoriesManager.Save();

				qtyCopiedToVP++;
				weightCopiedToVP += 5;
			}

			// copy from VP to Touch
			foreach (Contact c2 in listToCopyToGPS)
			{
				// The local original is marked unmodified, and a copy goes into the device store.
				c2.ClearModified();
				remoteManager.AddUserObject(new Contact(c2), operation);

				qtyCopiedToTouch++;
				weightCopiedToTouch += 5;
			}
			
			// export contacts
			string gpsPath = Communication.CurrentDevice.Device.GetSpecialFolderPath(DeviceProtocol.SpecialFolder.AddressBook);
			gpsPath += "\\AddrBook.abx";

			// Every contact in the device store is exported, not only the ones just copied.
			remoteManager.StartExport(ExportDirection.ToTouch);
			foreach (Contact contact3 in remoteManager.Contacts)
			{
				remoteManager.Export(contact3);
			}
			remoteManager.EndExport(gpsPath);
		}
	}
}
