/*
 * Event raised just before a service is removed, while it is still registered.
 */
namespace ValleRia.Application
{
	public class ServiceWillBeRemovedEvent<TKey> : AbstractServiceEvent<TKey>
	{
		public const string EVENT_ID = "ServiceWillBeRemoved";


		public ServiceWillBeRemovedEvent(TKey _key, object _service) : base(EVENT_ID, _key, _service)
		{}
	}
}
