/*
 * Holds one log entry of a geocache: finder, date, type text with a stored numeric type ID, and
 * the log text. Every construction path draws a number from a static counter. Deserialization then
 * restores the saved number and moves the counter past it, so later logs do not reuse it.
 * CreateGPXLog writes the entry back out and derives the type ID from the text when none is known.
 */
using System;
using GPXParser;
using System.Xml;
namespace UserObjectsBase
{
    [Serializable]
    public class GeocacheLog : System.Runtime.Serialization.ISerializable
    {
        public bool textEncoded = false;
        #region Creation/Copying/Cloning
        public GeocacheLog()
        {
            id = newId++;
        }
        public GeocacheLog(GeocacheLog other)
        {
            id = newId++;
            logID = other.logID;
            foundDate = other.foundDate;
            type = other.type;
            typeId = other.typeId;
            finderText = other.finderText;
            finderId = other.finderId;
            text = other.text;
            textEncoded = other.textEncoded;
        }
        internal GeocacheLog(GPXLog gpxLog)
        {
            id = newId++;
            logID = gpxLog.LogID;
            foundDate = gpxLog.Date;
            type = gpxLog.Type;
            typeId = gpxLog.TypeID;
            finderText = gpxLog.FinderText;
            finderId = gpxLog.FinderID;
            text = gpxLog.Text;
            textEncoded = gpxLog.TextEncoded;
        }

        #region ISerializable implementation
        private GeocacheLog(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            id = newId++;
            logID = info.GetString("logID");
            foundDate = info.GetDateTime("foundDate");
            type = info.GetString("type");
            // Data without typeId falls back to int.MinValue, so CreateGPXLog later derives the ID
            // from the type text.
            try
            {
                typeId = info.GetInt32("typeId");
            }
            catch
            {
                typeId = int.MinValue;
            }
            finderText = info.GetString("finderText");
            finderId = info.GetString("finderId");
            text = info.GetString("text");
            textEncoded = info.GetBoolean("textEncoded");
            // The saved id replaces the one drawn above. Example: with the counter at 3, the draw
            // moves it to 4; a saved id of 7 then gives id 7 and counter 8. Older data without an
            // id keeps the drawn number.
            try
            {
                id = info.GetUInt32("id");
                if (newId <= id)
                    newId = id + 1;
            }
            catch { }
        }


        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("logID", logID);
            info.AddValue("foundDate", foundDate);
            info.AddValue("type", type);
            info.AddValue("typeId", typeId);
            info.AddValue("finderText", finderText);
            info.AddValue("finderId", finderId);
            info.AddValue("text", text);
            info.AddValue("textEncoded", textEncoded);
            info.AddValue("id", id);
        }
        #endregion ISerializable implementation
        #endregion Creation/Copying/Cloning

        #region GPX methods
        /// <summary>
        /// Create xml node that corresponds current geocache log
        /// </summary>
        /// <param name="xmlDocument">parent xml document</param>
        /// <returns>xml node</returns>
        internal GPXLog CreateGPXLog(XmlDocument xmlDocument)
        {
            GPXLog gpxLog = new GPXLog(xmlDocument);
            gpxLog.LogID = logID;
            gpxLog.Date = foundDate;
            gpxLog.Type = type;
            // A negative ID means none is known or the Type setter reset it, so it is looked up
            // from the type text.
            if (typeId < 0)
                gpxLog.TypeID = IDConverter.GetLogIdByText(type);
            else
                gpxLog.TypeID = typeId;
            gpxLog.FinderText = finderText;
            gpxLog.FinderID = finderId;
            gpxLog.Text = text;
            gpxLog.TextEncoded = textEncoded;
            return gpxLog;
        }
        #endregion GPX methods
        /// <summary>
        /// Unlike the copy constructor, this keeps the log's own id and draws no new number.
        /// </summary>
        internal void Assign(GeocacheLog another)
        {
            logID = another.logID;
            foundDate = another.foundDate;
            type = another.type;
            typeId = another.typeId;
            finderText = another.finderText;
            finderId = another.finderId;
            text = another.text;
            textEncoded = another.textEncoded;
        }
        internal static int CompareByDate(GeocacheLog log1, GeocacheLog log2)
        {
            // The arguments are compared in reverse, so a later date sorts before an earlier one
            // and Sort yields newest first.
            return log2.foundDate.CompareTo(log1.foundDate);
        }
        #region Private data
        public uint id;
        /// <summary>
        /// The counter is shared by all instances; it only increases, by one per new log or to one
        /// past a larger restored id.
        /// </summary>
        static uint newId = 0;
        public string logID = "";
        public DateTime foundDate = DateTime.MinValue;
        string type = "";
        int typeId = int.MinValue;
        public string finderText = "";
        public string finderId = "";
        public string text = "";//long description
        #endregion Private data

        #region Set/Get
        public string Type
        {
            get { return type; }
            set
            {
                // Assigning the same text does nothing. A new text clears the stored ID, so export
                // derives it again.
                if (type == value)
                    return;
                type = value;
                typeId = int.MinValue;
            }
        }
        #endregion Set/Get
    }
}
