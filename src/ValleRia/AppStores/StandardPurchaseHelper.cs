/*
 * Reports every successful purchase unchanged as a success PurchaseResult, and never dispatches
 * the failure result its base class offers.
 */
using Unibill;

using ValleRia.Audience.Tracking;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.AppStores.Events;

namespace ValleRia.AppStores
{
	public class StandardPurchaseHelper : AbstractPurchaseHelper
	{
		public StandardPurchaseHelper(IEventDispatcher _dispatcher) : base(_dispatcher)
		{
		}

		public override void HandlePurchaseSuccess(PurchaseEvent _event)
		{
			DispatchPurchaseSuccess(_event);
		}
	}
}
