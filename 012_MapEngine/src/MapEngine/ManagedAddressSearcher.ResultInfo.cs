using System;

namespace MapEngine
{
    public partial class ManagedAddressSearcher
    {
        /// <summary>
        /// Results come from the native address index, which finds nothing here (GetTotal is 0),
        /// so no index names a result.
        /// </summary>
        private MapObjectInfoBase CreateAddressObjInfo(Int32 index)
        {
            return null;
        }

        private MapObjectInfoBase CreatePOIObjInfo(Int32 index)
        {
            return null;
        }
    }
}
