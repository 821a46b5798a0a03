/*
 * Declares a single contract for attaching a map, given its path and an active flag.
 */
namespace VPInterface
{
	public interface IMSDKInterface
	{
		void AttachMap(string MapPath, bool isActive);
	}
}
