// Stands in for the engine's descriptions of map objects (a map POI, an address or another object
// found by an inspection of the map or by a search): what the native map readers tell of an
// object, kept here as plain data. No vector map reader is available on this machine, so only the
// code that builds a description from known data (a balloon, a test) creates them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MapEngine
{
	/// <summary>One line of the description of a map object: a field name and its value.</summary>
	public class StringDescriptionItem
	{
		public string name;
		public string value;

		public StringDescriptionItem(string name, string value)
		{
			this.name = name;
			this.value = value;
		}
	}

	/// <summary>The full address of an address object.</summary>
	public class SFullAddress
	{
		public string country = "";
		public string state = "";
		public string city = "";
		public string settlement = "";
		public string street = "";
		public string house = "";
		public string zip = "";
	}

	/// <summary>The address found around a map object by the inspection.</summary>
	public class AddressData
	{
		public string country = "";
		public string state = "";
		public string city = "";
		public string settlement = "";
		public string street = "";
		public string streetNumber = "";
		public string zipCode = "";
	}

	/// <summary>A picture or text attached to a map object, with its file type ("jpg", "txt").</summary>
	public class MultimediaStream
	{
		public string file_type;
		public Stream stream;

		public MultimediaStream(string file_type, Stream stream)
		{
			this.file_type = file_type;
			this.stream = stream;
		}
	}

	public abstract partial class MapObjectInfoBase : IDisposable
	{
		protected string m_name;
		protected string m_category;
		protected MPoint m_position;
		protected MWorldRect m_bounds;
		protected List<StringDescriptionItem> m_description;

		/// <param name="bounds">The area of the object; an empty one (x0 == x1, y0 == y1) for a point.</param>
		protected MapObjectInfoBase(string name, string category, MPoint position, MWorldRect bounds, List<StringDescriptionItem> description)
		{
			m_name = name;
			m_category = category;
			m_position = position;
			m_bounds = bounds;
			m_description = description;
		}

		/// <summary>The position of the object and the area it covers.</summary>
		public void GetGeometry(ref MPoint position, ref MWorldRect bounds)
		{
			position = m_position;
			bounds = m_bounds;
		}

		public string GetObjectName()
		{
			return m_name;
		}

		/// <summary>A point when the object covers no area (see the constructor); otherwise the
		/// stand-in does not tell lines from areas and answers Area.</summary>
		public EObjectShapeType ShapeType
		{
			get { return m_bounds.x0 == m_bounds.x1 && m_bounds.y0 == m_bounds.y1 ? EObjectShapeType.Point : EObjectShapeType.Area; }
		}

		/// <summary>The category (search group) the object was found in.</summary>
		public string GetCategoryName()
		{
			return m_category;
		}

		/// <summary>The lines of the object's description; null when it has none.</summary>
		public List<StringDescriptionItem> GetTextualDescriptionOfObject()
		{
			return m_description;
		}

		/// <summary>A copy that lives on its own (the original may be disposed by its list).</summary>
		public abstract MapObjectInfoBase Clone();

		public virtual void Dispose()
		{
		}
	}

	/// <summary>A map object (POI or other object) with its icon, address, link and pictures.</summary>
	public class CommonMapObjectInfo : MapObjectInfoBase
	{
		private uint m_mnemonicID;
		private uint m_iconID;
		private string m_groupName;
		private bool m_isPOI;
		private string m_url;
		private AddressData m_address;
		private List<MultimediaStream> m_media;

		/// <param name="mnemonicID">Skin mnemonic of the object; UInt32.MaxValue when it has none.</param>
		/// <param name="iconID">Icon of the POI; UInt32.MaxValue when it has none.</param>
		public CommonMapObjectInfo(string name, string groupName, MPoint position, MWorldRect bounds,
			List<StringDescriptionItem> description, bool isPOI, uint mnemonicID, uint iconID,
			string url, AddressData address, List<MultimediaStream> media)
			: base(name, groupName, position, bounds, description)
		{
			m_groupName = groupName;
			m_isPOI = isPOI;
			m_mnemonicID = mnemonicID;
			m_iconID = iconID;
			m_url = url;
			m_address = address;
			m_media = media;
		}

		public uint GetMnemonicID()
		{
			return m_mnemonicID;
		}

		public uint GetIconID()
		{
			return m_iconID;
		}

		public string GetGroupName()
		{
			return m_groupName;
		}

		public bool IsPOIObj()
		{
			return m_isPOI;
		}

		/// <summary>The object's web link; "" when it has none.</summary>
		public string URL()
		{
			return m_url ?? "";
		}

		/// <summary>The address around the object; null when unknown.</summary>
		public AddressData GetInspectionData()
		{
			return m_address;
		}

		/// <summary>The pictures and texts attached to the object; null when none.</summary>
		public List<MultimediaStream> GetMultiMediaStream()
		{
			return m_media;
		}

		public string ToolTipHeader()
		{
			return m_name;
		}

		/// <summary>
		/// The description as "name: value" lines. The maps here carry one language, so a French
		/// text is the same text.
		/// </summary>
		public string ToolTipText(bool french)
		{
			if (m_description == null)
				return "";
			StringBuilder text = new StringBuilder();
			foreach (StringDescriptionItem item in m_description)
			{
				if (String.IsNullOrEmpty(item.value))
					continue;
				if (text.Length > 0)
					text.Append('\n');
				text.Append(item.name).Append(": ").Append(item.value);
			}
			return text.ToString();
		}

		/// <summary>The text of the object under the pointer: its name, then its description lines.</summary>
		public string MakeInspectionString()
		{
			string text = ToolTipText(false);
			return text.Length == 0 ? m_name : m_name + "\n" + text;
		}

		/// <summary>
		/// The description as title and value lists (lists given as null are created). The maps
		/// here carry one language, so the French titles are the same.
		/// </summary>
		public void ObtainObjectInfo(ref List<string> keys, ref List<string> values, bool french)
		{
			if (keys == null)
				keys = new List<string>();
			if (values == null)
				values = new List<string>();
			if (m_description == null)
				return;
			foreach (StringDescriptionItem item in m_description)
			{
				keys.Add(item.name);
				values.Add(item.value);
			}
		}

		/// <summary>The copy holds copies of the pictures, so disposing one leaves the other whole.</summary>
		public override MapObjectInfoBase Clone()
		{
			List<MultimediaStream> media = null;
			if (m_media != null)
			{
				media = new List<MultimediaStream>();
				foreach (MultimediaStream item in m_media)
				{
					MemoryStream copy = new MemoryStream();
					item.stream.Position = 0;
					item.stream.CopyTo(copy);
					media.Add(new MultimediaStream(item.file_type, copy));
				}
			}
			return new CommonMapObjectInfo(m_name, m_groupName, m_position, m_bounds,
				m_description == null ? null : new List<StringDescriptionItem>(m_description),
				m_isPOI, m_mnemonicID, m_iconID, m_url, m_address, media);
		}

		/// <summary>Closes the streams of the attached pictures.</summary>
		public override void Dispose()
		{
			if (m_media != null)
				foreach (MultimediaStream media in m_media)
					if (media.stream != null)
						media.stream.Dispose();
		}
	}

	/// <summary>An address found by the address search.</summary>
	public class AddressObjectInfo : MapObjectInfoBase
	{
		private SFullAddress m_address;

		/// <param name="description">Street and house number first, then the rest of the address.</param>
		public AddressObjectInfo(string name, string category, MPoint position, MWorldRect bounds,
			List<StringDescriptionItem> description, SFullAddress address)
			: base(name, category, position, bounds, description)
		{
			m_address = address;
		}

		/// <summary>The parts of the address; null when unknown.</summary>
		public SFullAddress GetFullAddressInfo()
		{
			return m_address;
		}

		public override MapObjectInfoBase Clone()
		{
			return new AddressObjectInfo(m_name, m_category, m_position, m_bounds,
				m_description == null ? null : new List<StringDescriptionItem>(m_description), m_address);
		}
	}
}
