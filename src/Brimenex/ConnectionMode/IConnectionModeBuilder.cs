/*
 * Contract building an AbstractConnectionMode from the given event dispatcher.
 */
using ValleRia.Events;

namespace Brimenex.ConnectionMode {
	public interface IConnectionModeBuilder {
		AbstractConnectionMode GetConnectionMode(IEventDispatcher _eventDispatcher);
	}
}
