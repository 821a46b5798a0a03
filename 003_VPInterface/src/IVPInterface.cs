namespace VPInterface
{
	/// <summary>
	/// Interface for VPComm Library.
	/// </summary>
	public interface IVPInterface 
	{
		string VPVersion {get;}
		/// <summary>
		/// Returns object rather than IMSDKInterface, so callers must cast.
		/// </summary>
		object QueryMSDKInterface(byte[] AuthorizationData);
	}
}
