/*
 * Defines two main window kinds, map and GPS info, with explicit values.
 */
using System.Xml.Serialization;

namespace MapSend
{
	public enum EMainWindowType
	{
		EMWT_MAIN_MAP	= 0,
		EMWT_GPS_INFO	= 1,
	}
}
