/*
 * Contract that inspects an event and returns an Event rather than a bool.
 */
using ValleRia.Events;

namespace Brimenex.Events
{
	public interface IRelayDecisionMaker
	{
		Event ShouldRelay(Event _ev);
	}
}
