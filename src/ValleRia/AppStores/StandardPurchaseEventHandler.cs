/*
 * Default purchase event handler: notices of purchase initiation and failure are ignored. Each
 * success is passed to a StandardPurchaseHelper, which dispatches it on the dispatcher given to
 * the constructor.
 */
using Unibill;

using ValleRia.Audience.Tracking;
using ValleRia.Logging;
using ValleRia.AppStores.Events;

namespace ValleRia.AppStores
{
	public class StandardPurchaseEventHandler : IPurchaseEventHandler
	{
		private StandardPurchaseHelper m_helper;

		public StandardPurchaseEventHandler(ValleRia.Events.IEventDispatcher _dispatcher)
		{
			m_helper = new StandardPurchaseHelper(_dispatcher);	
		}

		public void HandlePurchaseInitiated(string _productID)
		{
		}

		public void HandlePurchaseFailure(string _productID)
		{
		}

		public void HandlePurchaseSuccess(PurchaseEvent _event)
		{
			m_helper.HandlePurchaseSuccess(_event);
		}
	}
}
