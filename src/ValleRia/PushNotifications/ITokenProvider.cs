/*
 * Exposes a push token together with a resolved flag, a lock object and an event dispatcher.
 */
using ValleRia.Events;

namespace ValleRia.PushNotifications
{
	public interface ITokenProvider
	{
		object Lock { get; }
		IEventDispatcher EventDispatcher { get; }
		bool Resolved { get; }
		string Token { get; }
	}
}
