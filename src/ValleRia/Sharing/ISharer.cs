/*
 * Shares a Message, with an overload that also takes an event dispatcher.
 */
using ValleRia.Events;
namespace ValleRia.Sharing
{
	public interface ISharer
	{
		void Share( Message _message );
		void Share( Message _message, IEventDispatcher _eventDispatcher );
	}
}
