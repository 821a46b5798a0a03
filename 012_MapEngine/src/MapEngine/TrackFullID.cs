/*
 * Identifies a track by its origin together with its ID, so equal IDs from different origins stay
 * distinct.
 */
using System;

namespace MapEngine
{
	public class TrackFullID: IEquatable<TrackFullID>
	{
		public UserDataOrigin origin;
		public UInt32 id;

		public TrackFullID(UserDataOrigin origin, UInt32 id)
		{
			this.origin = origin;
			this.id = id;
		}

		public TrackFullID()
		{

		}

		public virtual bool Equals(TrackFullID other)
		{
			if (this.origin == other.origin && this.id == other.id)
				return true;
			return false;
		}

		public override int GetHashCode()
		{
			// Remote IDs hash negated, e.g. ID 5 gives -5 when remote and 5 otherwise.
			if(this.origin == UserDataOrigin.RemoteUDSData)
				return -(int)id;
			return (int)id;
		}
	}
}
