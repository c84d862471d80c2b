/*
 * Contract deciding from an event whether to go online, with callbacks for each mode switch.
 */
using ValleRia.Events;

namespace Brimenex.ConnectionMode
{
	public interface IConnectionAvailability
	{
		bool ShouldSwitchToOnline(Event _ev);
		void OnSwitchToOffline();
		void OnSwitchToOnline();
	}
}
