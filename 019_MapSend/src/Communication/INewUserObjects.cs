/*
 * Reports which data types have new objects or new logs, and returns the files holding each type's
 * new objects or logs.
 */
namespace MapSend.Communication
{
    public interface INewUserObjects
    {
        DeviceSupportedType[] SupportedNewObjects
        {
            get;
        }

        DeviceSupportedType[] SupportedNewLogs
        {
            get;
        }

        string[] NewObjectsFiles(DeviceSupportedType dataType);

        string[] NewLogFiles(DeviceSupportedType dataType);
    }
}
