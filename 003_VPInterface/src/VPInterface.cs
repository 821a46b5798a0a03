/*
 * Defines an exception that carries an integer error code through serialization, along with
 * constant port and URI name strings for the communication host.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace VPInterface
{
	[Serializable]
	public class VPCommException : ApplicationException
	{
		private int m_ErrorCode;
		
		public VPCommException(int ErrorCode, string Description) : base(Description)
		{
			m_ErrorCode = ErrorCode;
		}

		public override void GetObjectData(SerializationInfo si, StreamingContext sc)
		{
			base.GetObjectData(si, sc);
			// The protected constructor reads the code back under this same key, so renaming
			// either side breaks deserialization.
			si.AddValue("ErrorCode", m_ErrorCode);
	
		}
		
	    public int ErrorCode
	    {
	      get {
	        return m_ErrorCode; }
	    }
	    
	    protected VPCommException(SerializationInfo si, StreamingContext sc)
			: base(si, sc)
		{
			m_ErrorCode = si.GetInt32("ErrorCode");

		}
	}

	public static class VPCommSettings 
	{
		public static string VPCommPort
		{
			get {return "VP_Server";}
		}

		public static string VPCommUri
		{
			get {return "VPCommunicationHost";}
		}
	}
}
