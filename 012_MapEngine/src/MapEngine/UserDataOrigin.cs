/*
 * Sources of user data: local, remote, or web, numbered implicitly from zero.
 */
namespace MapEngine
{
    public enum UserDataOrigin
    {
        LocalUDSData,
        RemoteUDSData,
        WebData
    }
}
