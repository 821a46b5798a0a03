/*
 * Holds the Media entries attached to one user object and converts them to and from a
 * GPXMediaList. A null GPX list produces an empty MediaList.
 */
using System.Collections.Generic;
using GPXParser;
using System.Xml;

namespace UserObjectsBase
{
	public class MediaList
	{
        internal List<Media> medias = new List<Media>();

		public MediaList()
		{
		}

        internal MediaList(GPXMediaList gpxMediaList)
        {
            if (gpxMediaList == null) return;

            foreach (GPXMedia gpxMedia in gpxMediaList.MediaList)
            {
                medias.Add(new Media(gpxMedia));
            }
        }

        /// <summary>
        /// Returns null rather than an empty GPXMediaList when there are no media. Each Media is
        /// converted in list order with the same export direction.
        /// </summary>
        internal GPXMediaList CreateGPXMediaList(XmlDocument xmlDocument, bool isAllMedia, ExportDirection exportDirection)
        {
            if (medias.Count == 0) return null;

            GPXMediaList gpxMediaList =
                new GPXMediaList(xmlDocument, isAllMedia);
            foreach (Media media in medias)
            {
                GPXMedia gpxMedia = media.CreateGPXMedia(xmlDocument, exportDirection);
                gpxMediaList.AddGPXMedia(gpxMedia);
            }
            
            return gpxMediaList;
        }

    }
}
