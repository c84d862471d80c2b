/*
 * Event raised before a service is stored. Service holds the incoming object and PreviousService
 * the outgoing one, with FirstTime true when PreviousService is null.
 */
namespace ValleRia.Application
{
	public class ServiceWillBeSetEvent<TKey> : AbstractServiceEvent<TKey>
	{
		public const string EVENT_ID = "ServiceWillBeSet";
		
		private object m_previousService;


		public ServiceWillBeSetEvent(TKey _key, object _prevService, object _newService) : base(EVENT_ID, _key, _newService)
		{
			m_previousService = _prevService;
		}


		public object PreviousService
		{
			get { return m_previousService; }
		}


		public bool FirstTime
		{
			get { return m_previousService == null; }
		}
	}
}
