/*
 * Declares change kinds for user data and a matching event-handler delegate.
 */
namespace MapSend
{
	public enum UserDataChangedState
	{
		ObjectAdded,
        ObjectDeleted,
        ObjectChanged,
		FullUpdate
	};

	public delegate void UserDataChangedEventHandler(object sender, UserDataChangedEventArgs e);
}
