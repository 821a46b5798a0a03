/*
 * Gives callers one type for checking and publishing new objects and logs on a device. GetInstance
 * returns a DeviceNewObjectsMan for a device that implements INewUserObjects, and otherwise this
 * base class, whose methods report nothing new and publish nothing.
 */
using MapSend.Communication;
using System.Windows.Forms;
using UserObjectsBase;

namespace MapSend.MyGPS.NewDBScheme
{
    public class DeviceNewObjectsBase
    {
        static public DeviceNewObjectsBase GetInstance(MapSendContext context, DeviceProtocol device)
        {
            if (device is INewUserObjects)
                return new DeviceNewObjectsMan(context, device as INewUserObjects);
            else
                return new DeviceNewObjectsBase();
        }
        public virtual bool IsNewObjectsExist()
        {
            return false;
        }

        public virtual bool IsNewLogsExist()
        {
            return false;
        }

        public virtual void PublishNewObjects(bool skipQuestion)
        {
        }

        public virtual void PublishNewLogs(bool skipQuestion)
        {
        }

    }
}
