using System;
using System.Collections.Generic;

namespace VantagePointLite
{
    /// <summary>
    /// The kinds of product that updates are offered for.
    /// </summary>
    public enum ProductType
    {
        Firmware,
        VantagePoint,
        VantagePointLite,
        Map
    }

    /// <summary>
    /// One update offered by the update service, as GUIDProvider.GetProductVerInfo reads it from
    /// the service's reply.
    /// </summary>
    public class ProductVersionInfo
    {
        public ProductType type;
        // product name as the service gives it
        public string name;
        // version of the update
        public string version;
        // lines that describe the update
        public List<string> description = new List<string>();
        // path on the device of the file that the update replaces (maps only)
        public string pathOfFileToBeUpdated;
        // address the update package is downloaded from
        public string filePath;
        // size of the update package in bytes, 0 when the service doesn't give it
        public long fileSize;
    }
}
