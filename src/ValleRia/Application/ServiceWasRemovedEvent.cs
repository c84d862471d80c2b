/*
 * Event raised after a service has been removed; it carries the key and the removed object.
 */
namespace ValleRia.Application
{
	public class ServiceWasRemovedEvent<TKey> : AbstractServiceEvent<TKey>
	{
		public const string EVENT_ID = "ServiceWasRemoved";
		
		public ServiceWasRemovedEvent(TKey _key, object _service) : base(EVENT_ID, _key, _service)
		{}
	}
}
