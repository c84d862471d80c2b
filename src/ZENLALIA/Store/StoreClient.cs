/*
 * Front end for Store that adds policy and connectivity gating, and turns each store outcome into
 * an action from the action provider. The constructor creates the store, listens to it, and only
 * then hands itself to the provider's Setup. Requests pass through policy checks and, when a
 * connection detector is present, through a connection-based dual action that runs either the real
 * call or a no-connection handler. notify receives every store event, runs the matching provider
 * action, and then re-dispatches the event to this client's own listeners.
 */
using ValleRia.Events;
using ValleRia.AppStores;
using ValleRia.AppStores.Events;
using Brimenex.Core;
using ValleRia.Actions;
using ValleRia.Logging;
using ValleRia.Network.Connectivity;
using ValleRia.Core;
using Brimenex.Content.Core;
using Brimenex.Content;
using Brimenex.Offers;

namespace ZENLALIA.Store {
	public class StoreClient : EventDispatcher, IStore {
		private Store m_store;
		private IStoreActionProvider m_actionProvider;
		private IStoreIAPPolicy m_iapPolicy;
		/// <summary>
		/// Overwritten by each EnableIAPs, RestoreIAPs or gated BuyIAP call when a detector is
		/// present, so it holds only the most recent dual action.
		/// </summary>
		private ConnectorBasedDualAction m_connectionBasedAction;
		/// <summary>
		/// May be null, as with the one-argument constructor. The operations then run directly with
		/// no connection check.
		/// </summary>
		private IBroadcastingDetector m_connectionDetector;

		public StoreClient(IStoreActionProvider _actionProvider, IStoreIAPPolicy _iapPolicy, IBroadcastingDetector _detector) : base() {
			m_actionProvider = _actionProvider;
			m_iapPolicy = _iapPolicy;
			m_connectionDetector = _detector;
			m_store = new Store();
			m_store.AddListener(this);
			// Setup runs last, so the provider receives a client whose store already exists and is
			// already listened to.
			m_actionProvider.Setup(this);
		}

		/// <summary>
		/// Uses a policy that allows both info requests and purchases, with no connection detector.
		/// </summary>
		public StoreClient(IStoreActionProvider _actionProvider) : this(_actionProvider, new DefaultStoreIAPPolicy(), null) {

		}

		public void Destroy() {
			m_store.RemoveListener(this);
			m_store.Destroy();
		}


		#region IStore implementation
		/// <summary>
		/// When the policy disables info requests this returns silently, with no action and no
		/// event.
		/// </summary>
		public void EnableIAPs() {
			if(!m_iapPolicy.EnableIAPInfoRequest) {
				return;
			}

			// The dual action runs DoEnableIAPs when connected and HandleNoConnectionForIAPInfo
			// otherwise.
			if(m_connectionDetector != null) {
				m_connectionBasedAction = new ConnectorBasedDualAction(m_connectionDetector, StandardActionFactory.CreateDelegate(DoEnableIAPs), StandardActionFactory.CreateDelegate(HandleNoConnectionForIAPInfo));
				m_connectionBasedAction.Execute();
			} else {
				DoEnableIAPs();
			}
		}

		public void ListenForIAPs() {
			m_store.ListenForIAPs();
		}

		public void RestoreIAPs() {
			if(m_connectionDetector != null) {
				m_connectionBasedAction = new ConnectorBasedDualAction(m_connectionDetector, StandardActionFactory.CreateDelegate(DoRestoreIAPs), StandardActionFactory.CreateDelegate(HandleNoConnectionForIAPRestore));
				m_connectionBasedAction.Execute();
			} else {
				DoRestoreIAPs();
			}
		}

		public void UnlockItem(string _itemID) {
			m_store.UnlockItem(_itemID);
		}

		/// <summary>
		/// Checks run in this order: policy, online mode, CanBuyIAP, pointless purchase, then
		/// connection. Each early exit runs a provider action. The not-allowed and pointless exits
		/// also dispatch their event.
		/// </summary>
		public void BuyIAP(Product _product) {
			if(!m_iapPolicy.AllowPurchases) {
				// This path dereferences the mapped resource, so the product must map to one.
				HandlePurchasesNotSupported(ZENLALIALumHelper.Instance.GetResourceByIapProductID(_product.ProductId).Name);
				return;
			}
			
			if(ZENLALIALumHelper.Instance.ConnectionMode != Brimenex.ConnectionMode.AbstractConnectionMode.Mode.Online) {
				HandleNoConnectionForIAP(_product.ProductId);
				return;
			}

			if(!m_store.CanBuyIAP(_product)) {
				var notAllowedResource = ZENLALIALumHelper.Instance.GetResourceByIapProductID(_product.ProductId);
				// Falls back to the product ID as the item name when no resource is mapped.
				UnlockNotAllowed unlockNotAllowed = new UnlockNotAllowed(notAllowedResource != null ? notAllowedResource.Name : _product.ProductId);
				m_actionProvider.GetUnlockNotAllowed(unlockNotAllowed).Execute();
				DispatchEvent(unlockNotAllowed);
				return;
			}

			string itemID = ZENLALIALumHelper.Instance.GetResourceByIapProductID(_product.ProductId).Name;
			string message;
			// IsPurchasePointless returns a message key through out, and that key is translated
			// for the event.
			if(ShopUtils.IsPurchasePointless(itemID, out message)) {
				PointlessPurchase purchase = new PointlessPurchase(itemID, TextManager.Translate(message));
				m_actionProvider.GetPurchasePointless(purchase).Execute();
				DispatchEvent(purchase);
				return;
			}

			if(m_connectionDetector != null) {
				// Both delegates capture their argument: the product for the buy, and the product
				// ID for the failure handler.
				m_connectionBasedAction = new ConnectorBasedDualAction(m_connectionDetector, StandardActionFactory.CreateDelegate(DoBuyIAP, _product), StandardActionFactory.CreateDelegate(HandleNoConnectionForIAP, _product.ProductId));
				m_connectionBasedAction.Execute();
			} else {
				DoBuyIAP(_product);
			}
		}

		public bool ShowRewardedAd(int _totalAds, string _placementID, string _reward, int _maxRetryCycles = 2) {
			return m_store.ShowRewardedAd(_totalAds, _placementID, _reward, _maxRetryCycles);
		}

		public bool ReplayRewardedAd() {
			return m_store.ReplayRewardedAd();
		}

		public string RewardID {
			get { return m_store.RewardID; }
		}

		public int TotalAds {
			get { return m_store.TotalAds; }
		}

		public string PlacementID {
			get { return m_store.PlacementID; }
		}

		public int MaxRetryCycles {
			get { return m_store.MaxRetryCycles; }
		}

		public bool IsCurrentlyRestoringPurchases {
			get { return m_store.IsCurrentlyRestoringPurchases; }
		}


		private void DoBuyIAP(Product _product) {
			m_store.BuyIAP(_product);
		}

		private void DoEnableIAPs() {
			m_store.EnableIAPs();
		}

		private void DoRestoreIAPs() {
			m_store.RestoreIAPs();
		}
		#endregion

		private void HandleNoConnectionForIAP(string _iapID) {
			m_actionProvider.GetConnectionFailureForIAP().Execute();
		}

		private void HandlePurchasesNotSupported(string _iapID) {
			m_actionProvider.GetCannotPurchaseIAPNotSupported(_iapID).Execute();
		}

		private void HandleNoConnectionForIAPInfo() {
			m_actionProvider.GetConnectionFailureForIAPInfo().Execute();
		}

		private void HandleNoConnectionForIAPRestore() {
			m_actionProvider.GetConnectionFailureForIAPRestore().Execute();
		}

		/// <summary>
		/// Only Cancel, Defer and Restore get actions here. Success and failure reach the provider
		/// through the IAPSuccess and IAPFailure events that Store raises.
		/// </summary>
		private void HandlePurchaseResult(PurchaseResult _event) {
			switch(_event.Result) {
				case PurchaseResult.Purchase.Cancel:
					m_actionProvider.GetPurchaseResultCancel(_event).Execute();
					break;

				case PurchaseResult.Purchase.Defer:
					m_actionProvider.GetPurchaseResultDefer(_event).Execute();
					break;

				case PurchaseResult.Purchase.Restore:
					m_actionProvider.GetPurchaseResultRestore(_event).Execute();
					break;

				default:
					break;
			}
		}

		#region IEventReceiver overrides
		/// <summary>
		/// For success and failure events, the provider receives both the original event and a
		/// ready-made action that dispatches the matching FullyComplete event from this client.
		/// </summary>
		public void notify(Event _event) {
			if(_event.type == "IAPInfoReady") {
				m_actionProvider.GetIAPInfoReady(_event as IAPInfoReady).Execute();
			} else if(_event.type == "IAPInfoNotReady") {
				m_actionProvider.GetIAPInfoNotReady(_event as IAPInfoNotReady).Execute();
			} else if(_event.type == "IAPSuccess") {
				IAPSuccess originalEvent = _event as IAPSuccess;
				m_actionProvider.GetIAPSuccess(originalEvent, StandardActionFactory.CreateDispatchEvent(new IAPSuccessFullyComplete(originalEvent.ResourceID, originalEvent.ProductInfo), this)).Execute();
			} else if(_event.type == "IAPFailure") {
				IAPFailure originalEvent = _event as IAPFailure;
				m_actionProvider.GetIAPFailure(originalEvent, StandardActionFactory.CreateDispatchEvent(new IAPFailureFullyComplete(originalEvent.ResourceID), this)).Execute();
			} else if(_event.type == "PurchaseResult") {
				HandlePurchaseResult(_event as PurchaseResult);
			} else if(_event.type == "UnlockInProgress") {
				m_actionProvider.GetUnlockInProgress(_event as UnlockInProgress).Execute();
			} else if(_event.type == "UnlockNotEnoughResources") {
				m_actionProvider.GetUnlockNotEnoughResources(_event as UnlockNotEnoughResources).Execute();
			} else if(_event.type == "UnlockNotAllowed") {
				m_actionProvider.GetUnlockNotAllowed(_event as UnlockNotAllowed).Execute();
			} else if(_event.type == "UnlockSuccess") {
				UnlockSuccess originalEvent = _event as UnlockSuccess;
				m_actionProvider.GetUnlockSuccess(originalEvent, StandardActionFactory.CreateDispatchEvent(new UnlockSuccessFullyComplete(originalEvent.ResourceID), this)).Execute();
			} else if(_event.type == "UnlockFailure") {
				UnlockFailure originalEvent = _event as UnlockFailure;
				m_actionProvider.GetUnlockFailure(originalEvent, StandardActionFactory.CreateDispatchEvent(new UnlockFailureFullyComplete(originalEvent.ResourceID), this)).Execute();
			} else if(_event.type == "PointlessPurchase") {
				m_actionProvider.GetPurchasePointless(_event as PointlessPurchase).Execute();
			}
			// Every event is re-dispatched after any matching action runs, including events of
			// unmatched types.
			DispatchEvent(_event); // Propagate backwards
		}
		#endregion
	}
}
