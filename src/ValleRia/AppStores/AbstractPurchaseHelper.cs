/*
 * Turns Unibill purchase events into PurchaseResult events dispatched through the decorated
 * dispatcher. Subclasses decide in HandlePurchaseSuccess which of the two protected dispatch
 * helpers to call.
 */
using System.Collections.Generic;

using Unibill;

using ValleRia.Audience.Tracking;
using ValleRia.Events;
using ValleRia.AppStores.Events;
using ValleRia.Logging;

namespace ValleRia.AppStores
{
	/// <summary>
	/// Base implementation of the purchase helper interface. 
	/// The interface-defined methods are supposed to be called by a UniBill store implementation.
	/// </summary>
	public abstract class AbstractPurchaseHelper : EventDispatcherDecorator, IPurchaseHelper
	{
		public abstract void HandlePurchaseSuccess(PurchaseEvent _event);

		public AbstractPurchaseHelper(IEventDispatcher _dispatcher) : base(_dispatcher)
		{
		}

		protected void DispatchPurchaseSuccess(PurchaseEvent _event)
		{
			Logger.Info("RelayHelper of UnibillStore will now relay a successful purchase event for item: " + _event.PurchasedItem.Id);
			DispatchEvent( new PurchaseResult( ToSWProduct(_event.PurchasedItem), PurchaseResult.Purchase.Success ) );
		}

		protected void DispatchPurchaseFailure(PurchaseEvent _event)
		{
			Logger.Info("RelayHelper of UnibillStore will now relay a failed purchase event for item: " + _event.PurchasedItem.Id);
			// A failure is always reported with a single StoreError.Timeout, whatever the store
			// reported.
			DispatchEvent( new PurchaseResult ( ToSWProduct(_event.PurchasedItem), PurchaseResult.Purchase.Fail, new List<StoreError>( new StoreError[] { StoreError.Timeout } ) ));
		}

		private Product ToSWProduct(PurchasableItem _item)
		{
			// A null item yields a result with a null product instead of calling the converter.
			return _item != null ? UniBillUtils.ToSWProduct(_item) : null;
		}
	}
}
