/*
 * Public event with no payload, identified by the MetricsUpdated id.
 */
using Brimenex.Core;
using ValleRia.Events;

namespace Brimenex.Events.Public
{
	public class MetricsUpdated : Event
	{
		public const string EVENT_ID = "MetricsUpdated";

		public MetricsUpdated() : base(EVENT_ID)
		{
		}
	}
}
