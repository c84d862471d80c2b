/*
 * Payload-free event identified only by the StandardContentLoaded id.
 */
using Brimenex.Core;
using Brimenex.GameMetrics;

using ValleRia.Events;

namespace Brimenex.Events
{
	public class StandardContentLoaded : Event
	{
		public const string EVENT_ID = "StandardContentLoaded";

		public StandardContentLoaded() : base(EVENT_ID)
		{
		}
	}
}
