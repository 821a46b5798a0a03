using System.Collections.Generic;

namespace MapSend.Utils
{
    /// <summary>
    /// generic container for sortable list of gpx objects
    /// </summary>
    public class GPXObjectsList
    {
        /// <summary>
        /// comparison type 
        /// </summary>
        public enum CmpType
        {
            ByName,
            ByUniqID
        }

        #region Public methods

        /// <summary>
        /// access of the items in list
        /// </summary>
        public List<GPXObjectInfo> Items
        {
            get
            {
                return data;
            }
        }

		/// <summary>
		/// add single object
		/// </summary>
		public void Add(GPXObjectInfo obj)
		{
			data.Add(obj);
		}

		/// <summary>
		/// add list of objects
		/// </summary>
		public void Add(GPXObjectsList anotherList)
		{
			// Items are appended in order, which breaks any earlier sort; call Sort again before
			// FindAll.
			data.AddRange(anotherList.Items);
		}

        /// <summary>
        /// perform sorting of the objects
        /// </summary>
        /// <param name="sortType">sort type - by name or by uniq ID</param>
        public void Sort(CmpType sortType)
        {
            data.Sort(new GPXObjectsComparer(sortType));
        }

        /// <summary>
        /// find all indexes (within this sorted list) of given object located in list
        /// </summary>
        /// <param name="obj">object for finding</param>
        /// <param name="cmpType">type of comparison</param>
        /// <returns>list of possible indexes in the list </returns>
        public List<int> FindAll(GPXObjectInfo obj, CmpType cmpType)
        {
            List<int> retVal = new List<int>();

            GPXObjectsComparer comp = new GPXObjectsComparer(cmpType);
            int idx = data.BinarySearch(obj, comp);

            if (idx >= 0)
            {
                retVal.Add(idx);
                for (int i = idx - 1; i >= 0; i--)
                {
                    if (comp.Compare(obj, data[i]) != 0)
                        break;
                    retVal.Add(i);
                }

                for (int i = idx + 1; i < data.Count; i++)
                {
                    if (comp.Compare(obj, data[i]) != 0)
                        break;
                    retVal.Add(i);
                }
            }

            return retVal;
        }

        /// <summary>
        /// calculate total weight of the objects in the list
        /// </summary>
        public int TotalWeight
        {
            get
            {
                // The sum is unchecked int arithmetic, so a very large total wraps around.
                int weigth = 0;
                foreach (GPXObjectInfo obj in data)
                    weigth += obj.Weight;

                return weigth;
            }
        }

        #endregion

        #region Private section

        /// <summary>
        /// compare two gpxobjects by UID 
        /// </summary>
        private static int GPXObjCompareByUID(GPXObjectInfo obj1, GPXObjectInfo obj2)
        {
            // Orders by Type first. Within a type, objects that are neither both UDS nor both
            // media compare as equal.
            int compare = ((int)obj1.Type).CompareTo((int)obj2.Type);
            if (compare == 0)
            {
                if (obj1.udsObject != null && obj2.udsObject != null)
                {
                    // The uniqID is compared only when both IDs are non-empty; otherwise the names
                    // decide. String CompareTo is culture-sensitive.
                    if (obj1.udsObject.uniqID != "" && obj2.udsObject.uniqID != "")
                        compare = obj1.udsObject.uniqID.CompareTo(obj2.udsObject.uniqID);
                    else
                        compare = obj1.udsObject.name.CompareTo(obj2.udsObject.name);

                    
                    // Ties between objects from different gpx files fall back to each file's last
                    // write time. The order therefore depends on the disk and can change when a
                    // file is modified.
                    if (compare == 0 && 
                        obj1.udsObject.gpxFileName != null && obj1.udsObject.gpxFileName != "" &&
                        obj2.udsObject.gpxFileName != null && obj2.udsObject.gpxFileName != "" &&
                        obj1.udsObject.gpxFileName != obj2.udsObject.gpxFileName)
                    {
                        compare = System.IO.File.GetLastWriteTime(obj1.udsObject.gpxFileName).CompareTo(
                                System.IO.File.GetLastWriteTime(obj2.udsObject.gpxFileName));
                    }
                }
                else if (obj1.mediaObject != null && obj2.mediaObject != null)
                {
                    compare = ((int)obj1.mediaObject.Type).CompareTo((int)obj2.mediaObject.Type);
                    if (compare == 0)
                        compare = obj1.Name.CompareTo(obj2.Name);
                }
            }
            return compare;
        }

        /// <summary>
        /// compare two gpxobjects by Name
        /// </summary>
        private static int GPXObjCompareByName(GPXObjectInfo obj1, GPXObjectInfo obj2)
        {
            // Type first, then the culture-sensitive Name comparison.
            int compare = ((int)obj1.Type).CompareTo((int)obj2.Type);
            if (compare == 0)
                compare = obj1.Name.CompareTo(obj2.Name);

            return compare;
        }
        #endregion

        private List<GPXObjectInfo> data = new List<GPXObjectInfo>();

        /// <summary>
        /// implementation of comparison of GPXObject instances
        /// </summary>
        private class GPXObjectsComparer : IComparer<GPXObjectInfo>
        {
            /// <summary>
            /// type of comparison
            /// </summary>
            GPXObjectsList.CmpType cmpType;

            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="type">comparison type</param>
            public GPXObjectsComparer(GPXObjectsList.CmpType type)
            {
                cmpType = type;
            }

            #region IComparer methods impl
            /// <summary>
            /// comparing of two gpx objects
            /// </summary>
            public int Compare(GPXObjectInfo x, GPXObjectInfo y)
            {
                switch(cmpType)
                {
                    case GPXObjectsList.CmpType.ByName:
                        return GPXObjectsList.GPXObjCompareByName(x, y);
                    case GPXObjectsList.CmpType.ByUniqID:
                        return GPXObjectsList.GPXObjCompareByUID(x, y);
                    default:
                        // Unknown comparison types treat every pair as equal, leaving the order to
                        // the sort algorithm.
                        return 0;
                }
            }
            
            #endregion
        }
    }
}
