/*
 * Adapts the Unibill plugin to the framework's app store. The first product information request
 * initialises Unibill with the requested products and subscribes to its callbacks; later requests
 * look items up directly. Purchase callbacks are translated into PurchaseResult events and passed
 * to the base class's purchase bookkeeping, while new successful purchases also go through the
 * purchase event handler, which dispatches on this store. Every dispatched product list is cached
 * in m_infoStorage, so GetProductInfo answers from the last list. A twelve-second timer dispatches
 * a list if Unibill has not reported readiness by then.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Unibill;

using ValleRia.Logging;
using ValleRia.AppStores.Events;
using ValleRia.Tick;

namespace ValleRia.AppStores
{
	/// <summary>
	/// Uses the Unibill plugin to dispatch purchase events.
	/// </summary>
	public class UniBillStore : AbstractAppStore
	{
		//==================================
		// Private
		//==================================

		private ProductInfoStorage m_infoStorage;

		/// <summary>
		/// Set on the first RequestProductInformation(IList) call, before Unibill reports
		/// readiness, so later list requests query Unibill directly instead of initialising again.
		/// </summary>
		private bool m_initialized;
		/// <summary>
		/// Set by onBillerReady whatever state it reports; the product info timeout checks it to
		/// avoid a second dispatch.
		/// </summary>
		private bool m_billerReady;
		private IPurchaseEventHandler m_purchaseEventHandler;

		//==================================
		// Public
		//==================================

		public UniBillStore(IPurchaseHistoryStorage _historyStorage, IProductOwnershipProvider _ownershipProvider) : base(_historyStorage, _ownershipProvider)
		{
			m_initialized = false;
			m_billerReady = false;
			m_infoStorage = new ProductInfoStorage();

			// The store itself is the dispatcher, so results dispatched by the handler's helper
			// reach this store's listeners.
			m_purchaseEventHandler = PurchaseEventHandlerFactory.CreateHandler( this );
		}
		
		/// <summary>
		/// Initiates the purchase of the given item.
		/// </summary>
		public override void Buy(Product _product, string _developerPayload = "")
		{
			// The handler is told before Unibill starts the purchase; the outcome arrives later
			// through the callbacks subscribed in Initialize.
			m_purchaseEventHandler.HandlePurchaseInitiated( _product.ProductId );
			Unibiller.initiatePurchase( _product.ProductId, _developerPayload );
		}

		public override void RequestProductInformation(IList<Product> _products)
		{
			// Before initialisation no event is dispatched here; the product list arrives later
			// from onBillerReady or from the timeout.
			if (m_initialized)
			{
				var prods = new List<Product>();

				foreach (Product product in _products)
				{
					var uniItem = Unibiller.GetPurchasableItemById( product.ProductId );
					// Products unknown to Unibill are dropped, so the dispatched list can be
					// shorter than the request, or empty.
					if (uniItem != null)
					{
						prods.Add( UniBillUtils.ToSWProduct( uniItem ) );
					}
				}

				DispatchProductInformationEvent(prods);
			}
			else
			{
				Initialize( _products );
			}
		}

		public override void RequestProductInformation(Product _product)
		{
			var prods = new List<Product>();

			// Dispatches a list holding one product, or an empty list when Unibill does not know
			// the ID.
			var uniItem = Unibiller.GetPurchasableItemById( _product.ProductId );
			if (uniItem != null)
			{
				prods.Add( UniBillUtils.ToSWProduct( uniItem ) );
			}

			DispatchProductInformationEvent( prods );
		}

		/// <summary>
		/// Start the restore process.
		/// </summary>
		public override void RestorePurchasesCustom()
		{
			Unibiller.clearTransactions();
			Unibiller.restoreTransactions();
		}

		public override Product GetProductInfo(string _productID)
		{
			return m_infoStorage.GetProductInfo( _productID );
		}
		
		/// <summary>
		/// Configures the unibill implementation with the given list of products.
		/// </summary>
		private void Initialize(IList<Product> _products)
		{
			// The flag is set here, so a repeated list request takes the lookup branch and never
			// subscribes the callbacks twice.
			m_initialized = true;

			// Setup UnityBiller calls
			Unibiller.onBillerReady += onBillerReady;
			Unibiller.onPurchaseCompleteEvent += onPurchaseCompleteEvent;
			Unibiller.onPurchaseFailed += onPurchaseNotCompleted;
			Unibiller.onPurchaseDeferred += onPurchaseDeferred;
			Unibiller.onTransactionsRestored += onTransactionsRestored;
			Unibiller.onPurchaseRefunded += onPurchaseRefunded;

			List<ProductDefinition> definitions = UniBillUtils.ToUnibillProductDefinitions( _products );
			Unibiller.Initialise(definitions);

			EnableProductInfoTimeout( TimeSpan.FromSeconds( 12 ) );
		}
		
		//===================================
		// OnPurchase Success / Failed / Deferred
		//===================================

		private void onBillerReady(UnibillState _state)
		{
			m_billerReady = true;
			Logger.Debug("UniBillStore.onBillerReady, state=" + _state);

			List<Product> prods;
			// Any other state still dispatches, with an empty list, so listeners get an answer
			// even when setup failed.
			if (_state == UnibillState.SUCCESS || _state == UnibillState.SUCCESS_WITH_ERRORS )
			{
				prods = UniBillUtils.ToSWProducts( Unibiller.AllPurchasableItems );
			}
			else
			{
				prods = new List<Product>();
			}

			DispatchProductInformationEvent(prods);
		}

		private void onPurchaseCompleteEvent(PurchaseEvent _event)
		{
			Logger.Debug("UniBillStore.onPurchaseCompleteEvent, receipt=" + _event.Receipt);

			Product product = UniBillUtils.ToSWProduct( _event.PurchasedItem );

			// if the user already owns the product, we don't need to let some 
			// consumer handle a new purchase.
			if (product != null && !UserAlreadyOwnsItem(product.ProductId))
			{
				m_purchaseEventHandler.HandlePurchaseSuccess( _event );
			}

			// Runs for every completed purchase, even when the ownership check skipped the handler
			// above.
			HandleSuccessfulPurchase( _event.PurchasedItem );
		}
		
		private void onPurchaseNotCompleted(PurchaseFailedEvent _event)
		{
			Logger.Debug("UniBillStore.onPurchaseNotCompleted");

			var item = _event.PurchasedItem;
			// Only UserCancelled counts as a cancel; every other reason goes through the error
			// handling in OnPurchaseFailed.
			if (_event.Reason == PurchaseFailureReason.UserCancelled)
			{
				OnPurchaseCancelled(item);
			}
			else
			{
				OnPurchaseFailed(item);
			}
		}

		private void OnPurchaseCancelled(PurchasableItem _item)
		{
			Logger.Debug("UniBillStore.OnPurchaseCancelled");

			HandlePurchaseResult( _item, PurchaseResult.Purchase.Cancel );
			m_purchaseEventHandler.HandlePurchaseFailure( _item.Id );
		}

		private void OnPurchaseFailed(PurchasableItem _item)
		{
			Logger.Debug("UniBillStore.OnPurchaseFailed");

			// Errors are read from Unibiller.Errors at the time of the callback, not from the
			// failure event.
			var errors = UniBillUtils.ConvertUnibillErrors(Unibiller.Errors);

			if (errors.Contains(StoreError.NonConsumableCannotBePurchasedAgain))
			{
				Logger.Debug("We got a purchase failure event, but the reason was that a non-consumable(durable) item has been purchased before. We will dispatch a purchase success event, so that clients can make sure the user has what she has paid for.");
				// An already-owned non-consumable is reported as a success and recorded through
				// HandleSuccessfulPurchase, but the purchase event handler is not called.
				HandlePurchaseResult( _item, PurchaseResult.Purchase.Success );
				HandleSuccessfulPurchase(_item);
			}
			else
			{
				HandlePurchaseResult( _item, PurchaseResult.Purchase.Fail, errors );
				var product = _item != null ? UniBillUtils.ToSWProduct( _item ) : null;
				if (product != null)
				{
					HandleFailedPurchase( product );
				}
				m_purchaseEventHandler.HandlePurchaseFailure( _item.Id );
			}
		}

		private void onPurchaseDeferred(PurchasableItem _item)
		{
			Logger.Debug("UniBillStore.onPurchaseDeferred");

			// A deferred purchase is reported to listeners as Defer, but to the handler as a
			// failure.
			HandlePurchaseResult( _item, PurchaseResult.Purchase.Defer );
			m_purchaseEventHandler.HandlePurchaseFailure( _item.Id );
		}

		private void onTransactionsRestored(bool _success)
		{
			Logger.Debug("UniBillStore.onTransactionsRestored: " + _success);

			// One Restore result with no product is dispatched, whether or not the restore
			// succeeded.
			HandlePurchaseResult(null, PurchaseResult.Purchase.Restore);
		}

		private void onPurchaseRefunded(PurchasableItem _item)
		{
			Logger.Debug("UniBillStore.onPurchaseRefunded");
		}

		/// <summary>
		/// Convenience function to dispatch the product list currently known to Unibill.
		/// </summary>
		private void DispatchProductInformationEvent()
		{
			var prods = UniBillUtils.ToSWProducts( Unibiller.AllPurchasableItems );
			DispatchProductInformationEvent(prods);
		}

		// ===============================================================================
		// Shortcuts
		// ===============================================================================

		/// <summary>
		/// Store the given product info and dispatch a product information result.
		/// </summary>
		private void DispatchProductInformationEvent(List<Product> _products)
		{
			// Caching before dispatching lets listeners call GetProductInfo from inside their
			// event handler and see the new list.
			m_infoStorage.StoreProductInfo( _products );
			DispatchEvent ( new ProductInformation ( _products ) );
		}

		private void HandlePurchaseResult(PurchasableItem _item, PurchaseResult.Purchase _result)
		{
			Product prod = _item != null ? UniBillUtils.ToSWProduct( _item ) : null;
			DispatchEvent( new PurchaseResult ( prod, _result ) );
		}

		private void HandlePurchaseResult(PurchasableItem _item, PurchaseResult.Purchase _result, IList<StoreError> _errors)
		{
			Product prod = _item != null ? UniBillUtils.ToSWProduct( _item ) : null;
			DispatchEvent( new PurchaseResult ( prod, _result, _errors) );
		}

		//===================================
		// Unibill Bug-Work-Arounds
		//===================================

		private void EnableProductInfoTimeout(TimeSpan _timespan)
		{
			TickHelper.SetTimeout (_timespan, (float _secElapsed) => 
				{
					Logger.Debug("Unibill timeout for retrieving product info reached. Is Unibill ready? " + m_billerReady);
					// If Unibill is still not ready when the timeout fires, the items it currently
					// lists are dispatched, so product requests still get an answer. If
					// onBillerReady fires later, it dispatches again.
					if (!m_billerReady)
					{
						Logger.Debug("Will dispatch the current product list (should be empty).");
						DispatchProductInformationEvent();
					}
				}
			);
		}

		private void HandleSuccessfulPurchase(PurchasableItem _item)
		{
			Product prod = _item != null ? UniBillUtils.ToSWProduct( _item ) : null;

			// A null item is skipped, since the base class's HandleSuccessfulPurchase receives a
			// Product.
			if (prod != null)
			{
				base.HandleSuccessfulPurchase(prod);
			}
		}
	}
}
