/*
 * Base for the service locator's events: pairs a string event id, passed to the base event, with
 * the key and service object it concerns.
 */
using ValleRia.Events;

namespace ValleRia.Application
{
	public abstract class AbstractServiceEvent<TKey> : Event
	{
		private TKey   m_key;
		private object        m_service;

		public AbstractServiceEvent(string _id, TKey _key, object _service) : base(_id)
		{
			m_key         = _key;
			m_service     = _service;
		}


		public TKey Key
		{
			get { return m_key; }
		}


		public object Service
		{
			get { return m_service; }
		}
	}
}
