/*
 * Becomes ready on the first StorePageReady event naming the given page. It subscribes in the
 * constructor and unsubscribes on that match, after which IsReady stays true.
 */
using ValleRia.Actions;
using ValleRia.Events;
using ZENLALIA.Flow;

namespace ZENLALIA.Data
{
	/// <summary>
	/// Ready once the named store page reports itself as ready.
	/// </summary>
	public class StorePageReadyTrigger : ITrigger, IEventReceiver
	{
		private string m_storePageName;
		private IEventDispatcher m_dispatcher;
		private bool m_ready;

		public StorePageReadyTrigger(string _storePageName, IEventDispatcher _dispatcher)
		{
			m_storePageName = _storePageName;
			m_dispatcher = _dispatcher;
			// Subscribing here means a StorePageReady dispatched before this trigger exists is
			// never seen.
			m_dispatcher.AddListener(this);
		}

		public bool IsReady()
		{
			return m_ready;
		}

		public void notify(Event _event)
		{
			// Non-matching event types cast to null and are skipped, as are events for other
			// pages.
			StorePageReady ev = _event as StorePageReady;
			if (ev != null && ev.StorePageName == m_storePageName)
			{
				m_ready = true;
				m_dispatcher.RemoveListener(this);
			}
		}
	}
}
