using ValleRia.Events;

namespace ValleRia.AppStores.Events
{
	/// <summary>
	/// The game's store: in-app purchases, item unlocks and rewarded ads, with the results sent to
	/// its listeners as events.
	/// </summary>
	public interface IStore : IEventDispatcher, IEventReceiver
	{
	}
}
