/*
 * Holds one geocache attribute as an ID, an inc value and a text, and moves it between the
 * parser's GPXAttribute objects and .NET binary serialization. The GPXAttribute constructor and
 * CreateGPXAttribute copy the same three fields in opposite directions. The serialization
 * constructor reads back the keys "id", "inc" and "text" that GetObjectData writes, so renaming a
 * key on one side breaks loading of data written by the other.
 */
using System;
using System.Xml;
using System.Text;
using System.Runtime.Serialization;
using GPXParser;

namespace UserObjectsBase
{
    [Serializable]
    public class GeocacheAttribute : ISerializable
    {
        /// <summary>
        /// int.MinValue remains only when the parameterless constructor is used and nothing assigns
        /// the field afterwards.
        /// </summary>
        public int attributeID = int.MinValue;
        public int inc = int.MinValue;
        public string text = "";

        public GeocacheAttribute()
        {
        }

        public GeocacheAttribute(GeocacheAttribute other)
        {
            this.attributeID = other.attributeID;
            this.text = other.text;
            this.inc = other.inc;
        }

        internal GeocacheAttribute(GPXAttribute gpxAttribute)
        {
            attributeID = gpxAttribute.AttributeID;
            inc = gpxAttribute.Inc;
            text = gpxAttribute.Text;
        }

        private GeocacheAttribute(SerializationInfo info, StreamingContext context)
        {
            attributeID = info.GetInt32("id");
            inc = info.GetInt32("inc");
            text = info.GetString("text");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("id", attributeID);
            info.AddValue("inc", inc);
            info.AddValue("text", text);
        }


        internal GPXAttribute CreateGPXAttribute(XmlDocument xmlDocument)
        {
            GPXParser.GPXAttribute gpxAttribute = new GPXAttribute(xmlDocument);
            gpxAttribute.AttributeID = attributeID;
            gpxAttribute.Inc = inc;
            gpxAttribute.Text = text;
            return gpxAttribute;
        }
    }
}
