/*
 * Wraps an mgn medialist element, exposes its children as GPXMedia wrappers, and adds media by
 * appending their nodes.
 */
using System.Collections.Generic;
using System.Xml;

namespace GPXParser
{
    public class GPXMediaList
    {
        internal XmlNode mediaListNode;

        private XmlDocument xmlDocument;

        internal GPXMediaList(XmlNode mediaListNode)
        {
            this.mediaListNode = mediaListNode;
        }
        
        public GPXMediaList(XmlDocument xmlDocument, bool isAllMedia)
        {
            this.xmlDocument = xmlDocument;
            mediaListNode = xmlDocument.CreateElement("mgn", "medialist", GPXDocument.mgnURI);
            // Only an all-media list is attached to the document root at once; any other list
            // stays detached until the caller appends mediaListNode.
            if (isAllMedia)
                xmlDocument.DocumentElement.AppendChild(mediaListNode);
        }

        public List<GPXMedia> MediaList
        {
            get
            {
                List<GPXMedia> media = new List<GPXMedia>();

                // Every child node is wrapped, with no name filter, and a fresh list is built on
                // each call.
                foreach (XmlNode node in mediaListNode.ChildNodes)
                {
                    media.Add(new GPXMedia(node));
                }

                return media;
            }
        }

        public void AddGPXMedia(GPXMedia gpxMedia)
        {
            mediaListNode.AppendChild(gpxMedia.mediaNode);
        }
    }
}
