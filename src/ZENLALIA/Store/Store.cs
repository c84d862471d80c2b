/*
 * Runs IAP purchases, token-based unlocks and rewarded ads, and turns the events it receives into
 * its own events. Incoming events such as product information, purchase results, transaction
 * completions and ad results all enter through notify. notify routes each one by its type string,
 * either to a handler or straight back out to listeners. The cached product list and the current
 * ad player are shared state that the transaction handlers read when they build success and
 * failure events. The constructor registers with LuminusDispatchProxy, and Destroy must be called
 * to remove that listener and the product-information listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.AppStores;
using ValleRia.Events;
using ValleRia.AppStores.Events;
using ValleRia.Core;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.Content.Core;
using ValleRia.Logging;
using Brimenex.Transactions;
using ValleRia.Offers;
using Brimenex.Content;
using Brimenex.Offers;

namespace ZENLALIA.Store {
	public class Store : EventDispatcher, IStore {
		/// <summary>
		/// Replaced on each ShowRewardedAd call. The ad properties and the "rewarded_ad"
		/// transaction branches read it, so they assume ShowRewardedAd has already run.
		/// </summary>
		private RewardedAdPlayer m_adPlayer;
		/// <summary>
		/// Holds the last non-empty product list. It starts empty, so GetProduct returns null until
		/// a ProductInformation event with products arrives.
		/// </summary>
		private IList<Product> m_products;

		public Store() : base() {
			// Registering here means TransactionComplete events reach notify from the moment the
			// store is built. Destroy undoes it.
			ListenForCompleteTransaction();
			m_products = new List<Product>();
		}

		public void Destroy() {
			StopListeningForCompleteTransaction();
			ACBIAPHelper.Instance.StopListeningForProductInformation(this);
		}

		#region IStore implementation
		/// <summary>
		/// The listener is added before the request so that the ProductInformation reply is not
		/// missed.
		/// </summary>
		public void EnableIAPs() {
			ListenForIAPs();
			SW.Logger.Info("Will now attempt to load IAP product information");
			ACBIAPHelper.Instance.RequestIAPInfo();
		}

		public void ListenForIAPs() {
			ACBIAPHelper.Instance.ListenForProductInformation(this);
		}

		public void RestoreIAPs() {
			SW.AppStore.RestorePurchases();
		}

		/// <summary>
		/// UnlockSuccess and UnlockFailure are not raised here. Only the TransactionComplete
		/// handlers raise them, for rule "buy". An item that is already unlocked yields
		/// UnlockNotAllowed.
		/// </summary>
		public void UnlockItem(string _itemID) {
			if(ZENLALIALumHelper.Instance.IsFeatureUnlocked(_itemID) == false) {
				int playerTokens = ZENLALIALumHelper.Instance.GetPlayerTokens();
				int unlockCost = ZENLALIALumHelper.Instance.GetUnlockCost(_itemID);
				// Equal counts pass. With 30 tokens and a cost of 50, the else branch reports 50 -
				// 30 = 20 missing "tokens".
				bool playerCanAfford = playerTokens >= unlockCost;

				if(playerCanAfford) {
					DispatchEvent(new UnlockInProgress(_itemID));
					ZENLALIALumHelper.Instance.UnlockResource(_itemID);
				} else {
					int tokensNeeded = unlockCost - playerTokens;
					Brimenex.State.BasicState notEnoughTokens = new Brimenex.State.BasicState();
					notEnoughTokens.AddResourceCount("tokens", tokensNeeded);
					DispatchEvent(new UnlockNotEnoughResources(_itemID, notEnoughTokens));
				}
			} else {
				DispatchEvent(new UnlockNotAllowed(_itemID));
			}
		}

		/// <summary>
		/// Returns false for a null product, for a product ID with no mapped resource, and for a
		/// resource that is already unlocked.
		/// </summary>
		public bool CanBuyIAP(Product _product) {
			if(_product == null) {
				return false;
			}

			Brimenex.Resources.GameResource resource = ZENLALIALumHelper.Instance.GetResourceByIapProductID(_product.ProductId);
			if(resource == null) {
				return false;
			}

			bool alreadyUnlocked = ZENLALIALumHelper.Instance.IsFeatureUnlocked(resource.Name);
			return !alreadyUnlocked;
		}

		public void BuyIAP(Product _product) {
			// The resource is looked up before CanBuyIAP so that the UnlockNotAllowed event can
			// carry the item name. The name is an empty string when the product is null or
			// unmapped.
			Brimenex.Resources.GameResource resource = _product != null ? ZENLALIALumHelper.Instance.GetResourceByIapProductID(_product.ProductId) : null;
			string itemID = resource != null ? resource.Name : string.Empty;

			if(!CanBuyIAP(_product)) {
				DispatchEvent(new UnlockNotAllowed(itemID));
				return;
			}

			// Exceptions from Buy are logged and not rethrown. In developer mode a notification
			// panel is also shown. Purchase outcomes are handled in notify through the
			// PurchaseResult path.
			try {
				SW.AppStore.Buy(_product, Luminus.Instance.UserToken);
			} catch(Exception e) {
				if(SW.AppHelper.DeveloperMode) {
					GenericPanel.CreateNotificationPanel("Dev message: Unknown error occurred, see the console log:\n" + e.Message, TextManager.Translate("btnOK"));
				}
				SW.Logger.Error("EXCEPTION: " + e.Message + "\n" + e.StackTrace);
			}
		}

		/// <summary>
		/// The previous player is detached and destroyed first, so its events stop reaching this
		/// store. On Windows Phone the count is forced to 1. Returns false without showing anything
		/// when the player lacks enough ads.
		/// </summary>
		public bool ShowRewardedAd(int _totalAds, string _placementID, string _reward, int _maxRetryCycles = 2) {
			if(m_adPlayer != null) {
				m_adPlayer.RemoveListener(this);
				m_adPlayer.Destroy();
			}

			int totalAds = _totalAds;
			if(SW.PlatformIsWindowsPhone) {
				totalAds = 1;
			}
			m_adPlayer = new RewardedAdPlayer(totalAds, _placementID, _reward, _maxRetryCycles);
			m_adPlayer.AddListener(this);

			return DoShowRewardedAd();
		}

		/// <summary>
		/// Replays with the settings of the last ShowRewardedAd call. Without a player it logs and
		/// returns false.
		/// </summary>
		public bool ReplayRewardedAd() {
			if(m_adPlayer == null) {
				Logger.Error("Cannot replay rewarded ads. The AdPlayer hasn't been created yet. Call ShowRewardedAd() first.");
				return false;
			}
			return DoShowRewardedAd();
		}

		/// <summary>
		/// This and the next three properties read m_adPlayer directly, so they are valid only
		/// after ShowRewardedAd.
		/// </summary>
		public string RewardID {
			get { return m_adPlayer.RewardID; }
		}

		public int TotalAds {
			get { return m_adPlayer.TotalAds; }
		}

		public string PlacementID {
			get { return m_adPlayer.PlacementID; }
		}

		public int MaxRetryCycles {
			get { return m_adPlayer.MaxRetryCycles; }
		}

		public bool IsCurrentlyRestoringPurchases {
			get { return ACBIAPHelper.Instance.IsCurrentlyRestoringPurchases; }
		}


		private bool DoShowRewardedAd() {
			if(!m_adPlayer.HasEnoughAds) {
				return false;
			}
			m_adPlayer.StartShowing();
			return true;
		}

		private void ListenForCompleteTransaction() {
			LuminusDispatchProxy.Instance.AddListener(this);
		}

		private void StopListeningForCompleteTransaction() {
			LuminusDispatchProxy.Instance.RemoveListener(this);
		}

		/// <summary>
		/// An empty list raises IAPInfoNotReady and keeps the previous cache. A non-empty list is
		/// copied into m_products before IAPInfoReady is raised.
		/// </summary>
		private void HandleProductInfoEvent(ProductInformation _event) {
			SW.Logger.Info("StoreTokensScene ProductInformation, total products=" + _event.Products.Count);
			if(_event.Products.Count == 0) {
				DispatchEvent(new IAPInfoNotReady());
			} else {
				m_products = new List<Product>(_event.Products);
				DispatchEvent(new IAPInfoReady(_event.Products));
			}
		}

		/// <summary>
		/// Success goes to rule execution and failure becomes IAPFailure. Cancel, Defer and Restore
		/// are re-dispatched unchanged, and any other value is ignored.
		/// </summary>
		private void HandlePurchaseResult(PurchaseResult _event) {
			SW.Logger.Debug("Store PurchaseResult, product=" + _event.Product + ", result=" + _event.Result);
			switch(_event.Result) {
				case PurchaseResult.Purchase.Success:
					HandleSuccessfulIAP(_event.Product);
					break;

				case PurchaseResult.Purchase.Fail:
					HandleFailedIAP(_event.Product, _event.Errors);
					break;

				case PurchaseResult.Purchase.Cancel:
				case PurchaseResult.Purchase.Defer:
				case PurchaseResult.Purchase.Restore:
					DispatchEvent(_event);
					break;
			}
		}

		/// <summary>
		/// No IAPSuccess is raised here. It comes only when the later TransactionComplete for rule
		/// "buy_iap" succeeds.
		/// </summary>
		private void HandleSuccessfulIAP(Product _product) {
			ZENLALIALumHelper.Instance.ExecuteBuyIAPRule(
				_product.ProductId,
				_product.Receipt,
				_product.Price,
				string.Empty,
				_product.CurrencyCode
			);
		}

		/// <summary>
		/// The errors are joined with ", " for the log. The item ID lookup dereferences the mapped
		/// resource, so the product must map to one.
		/// </summary>
		private void HandleFailedIAP(Product _product, IList<StoreError> _errors, RuleExecutionResult _ruleResult = null) {
			var err = from e in _errors select e.ToString();
			SW.Logger.Error(this + " PurchaseResult.Purchase.Fail, errors=" + string.Join(", ", err.ToArray()));
			string itemID = ZENLALIALumHelper.Instance.GetResourceByIapProductID(_product.ProductId).Name;
			DispatchEvent(new IAPFailure(itemID, _errors, _ruleResult));
		}

		/// <summary>
		/// The item is the first entry of resourceList, or an empty string when the list is null or
		/// empty.
		/// </summary>
		private void HandleTransactionComplete(TransactionComplete _event) {
			string rule = _event.Results.TransactionParams.rule;
			List<string> resourceList = _event.Results.TransactionParams.resourceList;
			string itemID = resourceList != null && resourceList.Count > 0 ? resourceList[0] : string.Empty;
			if(_event.Success) {
				HandleTransactionSuccess(itemID, rule);
			} else {
				HandleTransactionFailure(itemID, rule, _event.Results.Result);
			}
		}

		/// <summary>
		/// The rule string picks the event to raise. A rule other than the three listed raises
		/// nothing.
		/// </summary>
		private void HandleTransactionSuccess(string _itemID, string _rule) {
			if(_rule == "buy_iap") {
				DispatchEvent(new IAPSuccess(_itemID, GetProduct(_itemID)));
			} else if(_rule == "buy") {
				DispatchEvent(new UnlockSuccess(_itemID));
			} else if(_rule == "rewarded_ad") {
				DispatchEvent(new RewardedAdsSuccess(m_adPlayer.ShownAds, m_adPlayer.RewardID));
			}
		}

		private void HandleTransactionFailure(string _itemID, string _rule, RuleExecutionResult _result) {
			if(_rule == "buy_iap") {
				// The rule status is wrapped in a one-item list so that it fits IAPFailure's
				// error-list form.
				List<string> errors = new List<string>{ _result.status.ToString() };
				DispatchEvent(new IAPFailure(_itemID, errors, _result));
			} else if(_rule == "buy") {
				DispatchEvent(new UnlockFailure(_itemID, _result));
			} else if(_rule == "rewarded_ad") {
				DispatchEvent(new RewardedAdsFailure(m_adPlayer.ShownAds, m_adPlayer.TotalAds, m_adPlayer.RewardID));
			}
		}

		/// <summary>
		/// Maps the item to its IAP ID through FriendlyGameResource, then searches the cached
		/// products linearly. Returns null when none match.
		/// </summary>
		private Product GetProduct(string _itemID) {
			FriendlyGameResource resource = new FriendlyGameResource(Luminus.Instance.GetResource(_itemID));
			foreach(Product product in m_products) {
				if(resource.IAPID == product.ProductId) {
					return product;
				}
			}
			return null;
		}

		#endregion

		#region IEventReceiver implementation
		/// <summary>
		/// Events are matched by type string. UserStateChange and the two rewarded-ad events are
		/// forwarded unchanged, and unmatched types are dropped.
		/// </summary>
		public void notify(Event _event) {
			if(_event.type == "ProductInformation") {
				HandleProductInfoEvent((ProductInformation)_event);
			} else if(_event.type == "PurchaseResult") {
				HandlePurchaseResult(_event as PurchaseResult);
			} else if(_event.type == "UserStateChange") {
				DispatchEvent(_event);
			} else if(_event.type == "TransactionComplete") {
				HandleTransactionComplete(_event as TransactionComplete);
			} else if(_event.type == "RewardedAdsFailedToComplete") {
				DispatchEvent(_event);
			} else if(_event.type == "RewardedAdsShownCompletely") {
				DispatchEvent(_event);
			}
		}
		#endregion
	}
}
