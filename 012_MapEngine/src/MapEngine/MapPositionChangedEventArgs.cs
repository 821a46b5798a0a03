/*
 * Carries the new MapPositionChangedState for a map position change notification.
 */
namespace MapEngine
{
	public class MapPositionChangedEventArgs
	{
		public MapPositionChangedState State;

		public MapPositionChangedEventArgs(MapPositionChangedState state)
		{
			State = state;
		}
	}
}
