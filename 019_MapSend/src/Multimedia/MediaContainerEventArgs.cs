/*
 * Carries a media container event's kind and the affected file path as event data for subscribers.
 */
using System;

namespace MapSend.Multimedia
{
	public class MediaContainerEventArgs : EventArgs
	{
		public MediaContainerEventType eventType;

		public string filePath;

		public MediaContainerEventArgs()
		{
		}

		public MediaContainerEventArgs(MediaContainerEventType type, string path)
		{
			this.eventType = type;
			this.filePath = path;
		}
	}
}
