/*
 * Public event with no payload, identified only by the ResourcesUpdated id.
 */
using Brimenex.Core;
using ValleRia.Events;

namespace Brimenex.Events.Public
{
	public class ResourcesUpdated : Event
	{
		public const string EVENT_ID = "ResourcesUpdated";

		public ResourcesUpdated() : base(EVENT_ID)
		{
		}
	}
}
