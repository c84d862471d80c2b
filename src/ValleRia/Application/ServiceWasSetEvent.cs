/*
 * Event raised after a service is stored under a key, with a flag telling whether no non-null
 * service was held there before.
 */
using ValleRia.Application;

namespace ValleRia.Application
{
	public class ServiceWasSetEvent<TKey> : AbstractServiceEvent<TKey>
	{
		public const string EVENT_ID = "ServiceWasSet";
		
		
		private bool m_firstTime;
		

		public ServiceWasSetEvent(TKey _key, object _service, bool _firstTime) : base(EVENT_ID, _key, _service)
		{
			m_firstTime = _firstTime;
		}


		public bool FirstTime
		{
			get { return m_firstTime; }
		}
	}
}
