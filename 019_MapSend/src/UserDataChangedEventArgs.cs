/*
 * Pairs the kind of user-data change with the affected object; FullUpdate is one shared instance
 * whose Object is null.
 */
using System;
using MapEngine;

namespace MapSend
{
	public class UserDataChangedEventArgs
	{
		public static UserDataChangedEventArgs FullUpdate = new UserDataChangedEventArgs(UserDataChangedState.FullUpdate, null);

		public UserDataChangedState State;
		public UserObjectDesc Object;

		public UserDataChangedEventArgs(UserDataChangedState state, UserObjectDesc obj)
		{
			State = state;
			Object = obj;
		}
	}
}
