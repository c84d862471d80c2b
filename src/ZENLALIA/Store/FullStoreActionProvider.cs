/*
 * Turns store and unlock outcome events into IAction objects for the caller to run. Most are
 * sequences that hide the loading gears, dispatch a refresh or the event itself, record analytics
 * and show a translated panel. Setup must supply the dispatcher before any Get method that uses
 * GetDispatch, because the current m_dispatcher is passed in when the action is built. Success
 * messages read a per-device flag, so the sync suggestion is appended only the first time. Failure
 * messages sort the event's error strings into a FailureType and pick a translation key from it.
 * The public Get methods are virtual, so subclasses can replace single reactions with NullAction
 * or another flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Application;
using ValleRia.Core;
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.Offline.Transactions;
using Brimenex.Resources;
using Brimenex.Servercomm;
using Brimenex.State;
using Brimenex.Transactions;
using ValleRia.Actions;
using ValleRia.AppStores;
using ValleRia.AppStores.Events;
using ValleRia.Events;
using ValleRia.Logging;
using ZENLALIA.Flow;
using UnityEngine;
using FailureType = ZENLALIA.Store.IAPFailure.FailureType;
using Event = ValleRia.Events.Event;
using Logger = ValleRia.Logging.Logger;

namespace ZENLALIA.Store
{
	public class FullStoreActionProvider : IStoreActionProvider
	{
		/// <summary>
		/// Set only by Setup and null until then; GetDispatch passes its current value into each
		/// dispatch action it builds.
		/// </summary>
		protected IEventDispatcher m_dispatcher;
		/// <summary>
		/// Kept for subclasses; UpsellStoreActionProvider reads an AbstractUpsellPanel component
		/// from it.
		/// </summary>
		protected GameObject m_gameObject;

		public FullStoreActionProvider (GameObject _gameObj)
		{
			m_gameObject = _gameObj;
		}

		public void Setup (IEventDispatcher _dispatcher)
		{
			m_dispatcher = _dispatcher;
		}

		/// <summary>
		/// The gears are hidden first and the same event is re-dispatched second, so listeners
		/// receive it after that step.
		/// </summary>
		public virtual IAction GetIAPInfoReady (IAPInfoReady _event)
		{
			return new SequencialCompositeAction (new List<IAction> {
				ActionFactory.CreateHideLoadingGears (),
				GetDispatch (_event)
			} );
		}

		/// <summary>
		/// Same shape as GetIAPInfoReady: the gears are hidden before the not-ready event is
		/// forwarded.
		/// </summary>
		public virtual IAction GetIAPInfoNotReady (IAPInfoNotReady _event)
		{
			return new SequencialCompositeAction (new List<IAction> {
				ActionFactory.CreateHideLoadingGears (),
				GetDispatch (_event)
			} );
		}

		/// <summary>
		/// The EnergyRefill name is checked first, then the expiring-access or consumable traits;
		/// anything else counts as non-consumable. The chosen message takes the original item's
		/// product name as {0}. It is shown after the gears hide and UpdateAllElements is
		/// dispatched, and _onConfirmationClosed runs, if given, only from the panel's close
		/// callback.
		/// </summary>
		public virtual IAction GetIAPSuccess (IAPSuccess _event, IAction _onConfirmationClosed = null)
		{
			// ResourceID is mapped through GetOriginalItemID before lookup, so the traits and name
			// come from the same ID that GetOriginalItemName uses for the displayed name.
			FriendlyGameResource resource = ShopUtils.GetResource (ShopUtils.GetOriginalItemID (_event.ResourceID));
			string message;
			if (resource.Name == "EnergyRefill") {
				message = TextManager.Translate ("msgEnergyRefillPurchased");
			} else if (resource.HasTrait (ContextConsts.kTraitExpiringAccess)) {
				message = GetConsumablePurchasedMessage (resource);
			} else if (resource.HasTrait (ContextConsts.kTraitConsumable)) {
				message = GetConsumablePurchasedMessage (resource);
			} else {
				message = GetNonConsumablePurchasedMessage (resource);
			}

			return new SequencialCompositeAction (new List<IAction> {
				ActionFactory.CreateHideLoadingGears (),
				GetDispatch (new NamedEvent ("UpdateAllElements")),
				new ShowNotificationPanel (string.Format (message, GetOriginalItemName (_event.ResourceID)), TextManager.Translate ("btnOK"),
					delegate {
						if (_onConfirmationClosed != null) {
							_onConfirmationClosed.Execute ();
						};
					})
			} );
		}

		/// <summary>
		/// Expiring-access items get msgItemActivated and their own subscriptions flag; other
		/// consumables share the purchases flag with GetNonConsumablePurchasedMessage. On the first
		/// call for a flag, one suggestion is appended after a newline. That is
		/// msgSuggestICloudForPurchaseSyncing only for MonthlyPass when PlatformIsIOS is true,
		/// otherwise msgSuggestFBForPurchaseSyncing. Later calls return the bare message.
		/// </summary>
		private string GetConsumablePurchasedMessage (GameResource _resource)
		{
			bool isExpiringAccess = _resource.HasTrait (ContextConsts.kTraitExpiringAccess);
			string flagName;
			string message;
			if (isExpiringAccess) {
				message = TextManager.Translate ("msgItemActivated");
				flagName = "suggest_syncing_for_subscriptions";
			} else {
				message = TextManager.Translate ("msgItemPurchasedConsumable");
				flagName = "suggest_syncing_for_purchases";
			}
			IPerDeviceFlagMgr flagMgr = ServicesByType.GetService<IPerDeviceFlagMgr> ();
			bool flag = flagMgr.GetFlag (flagName);
			// The flag is set before the text is returned, so the suggestion is produced once per
			// device per flag even if the panel is never shown.
			if (!flag) {
				flagMgr.SetFlagTrue (flagName);
				if (_resource.Name == "MonthlyPass" && SW.PlatformIsIOS) {
					return string.Format ("{0}\n{1}", message, TextManager.Translate ("msgSuggestICloudForPurchaseSyncing"));
				}
				return string.Format ("{0}\n{1}", message, TextManager.Translate ("msgSuggestFBForPurchaseSyncing"));
			}
			return message;
		}

		/// <summary>
		/// Shares suggest_syncing_for_purchases with plain consumables, so whichever of the two
		/// kinds is bought first on a device carries the suggestion and the other does not.
		/// </summary>
		private string GetNonConsumablePurchasedMessage (GameResource _resource)
		{
			string flagName = "suggest_syncing_for_purchases";
			string message = TextManager.Translate ("msgItemPurchased");
			IPerDeviceFlagMgr flagMgr = ServicesByType.GetService<IPerDeviceFlagMgr> ();
			bool flag = flagMgr.GetFlag (flagName);
			if (!flag) {
				flagMgr.SetFlagTrue (flagName);
				return string.Format ("{0}\n{1}", message, TextManager.Translate ("msgSuggestFBForPurchaseSyncing"));
			}
			return message;
		}

		/// <summary>
		/// Logs the raw errors first. It then builds, in this order, an analytics call with the raw
		/// ResourceID, the failure panel and a re-dispatch of the same failure event.
		/// </summary>
		public virtual IAction GetIAPFailure (IAPFailure _event, IAction _onConfirmationClosed = null)
		{
			IEnumerable<string> errors = _event.Errors;
			Logger.Warning (this + " PurchaseResult.Purchase.Fail, errors=" + string.Join (", ", errors.ToArray ()), null);
			FailureType failureType = GetIAPFailureType (_event);
			string message = GetIAPFailureMessage (_event);
			// Analytics receives not_available whenever RuleResult is null; otherwise it receives
			// the status name.
			string statusStr = "not_available";
			if (_event.RuleResult != null) {
				statusStr = _event.RuleResult.status.ToString ();
			}
			Logger.Info ("statusStr=" + statusStr, null);
			return new SequencialCompositeAction (new List<IAction> {
				new DelegateAction<string, string, string> (ZENLALIAAnalytics.instance.TransactionFailure, _event.ResourceID, statusStr, failureType.ToString ()),
				new ShowNotificationPanel (message, TextManager.Translate ("btnOK"), delegate {
					if (_onConfirmationClosed != null) {
						_onConfirmationClosed.Execute ();
					};
				}),
				GetDispatch (_event)
			} );
		}

		/// <summary>
		/// A cancelled purchase gets no reaction at all, not even hiding the gears.
		/// </summary>
		public virtual IAction GetPurchaseResultCancel (PurchaseResult _event)
		{
			return new NullAction ();
		}

		public virtual IAction GetPurchaseResultDefer (PurchaseResult _event)
		{
			return new ShowNotificationPanel (TextManager.Translate (string.Format ("msgItemPurchaseDeferred", _event.Product.ProductId)), TextManager.Translate ("btnOK"));
		}

		/// <summary>
		/// Only a failed restore shows a panel; any other result just hides the gears.
		/// </summary>
		public virtual IAction GetPurchaseResultRestore (PurchaseResult _event)
		{
			if (_event.Success == PurchaseResult.SuccessType.Fail) {
				return new SequencialCompositeAction (new List<IAction> {
					ActionFactory.CreateHideLoadingGears (),
					new ShowNotificationPanel (TextManager.Translate ("msgIAPRestoringError"), TextManager.Translate ("btnOK"))
				});
			}
			return ActionFactory.CreateHideLoadingGears ();
		}

		public virtual IAction GetUnlockInProgress (UnlockInProgress _event)
		{
			return new NullAction ();
		}

		public virtual IAction GetUnlockNotEnoughResources (UnlockNotEnoughResources _event)
		{
			// Only the tokens count is read from MissingResources, so other missing resource kinds
			// never appear in the message.
			int missingTokens = _event.MissingResources.GetResourceCount ("tokens");
			string message = string.Format (TextManager.Translate ("msgConfirmUpgradeNotEnoughTokens"), missingTokens.ToString (), GetOriginalItemName (_event.ResourceID));
			// The fourth argument is built as "NotEnoughTokensToUnlock_GetMore:" plus the product
			// name. Accepting builds and runs GetNotEnoughResourcesAction at that moment, so a
			// subclass override such as the upsell provider changes where Get More leads.
			return new ShowConfirmationPanel (message, TextManager.Translate ("btnGetMore"), TextManager.Translate ("btnClose"), string.Format ("{0}:{1}", "NotEnoughTokensToUnlock_GetMore", GetOriginalItemName (_event.ResourceID)),
				delegate (GenericPanel.Notification n) {
					// Declining runs nothing here.
					if (n.accepted) {
						GetNotEnoughResourcesAction (GetOriginalItemName (_event.ResourceID)).Execute ();
					}
				});
		}

		public virtual IAction GetUnlockNotAllowed (UnlockNotAllowed _event)
		{
			return new ShowNotificationPanel (String.Format (TextManager.Translate ("msgItemAlreadyUnlocked"), GetOriginalItemName (_event.ResourceID)), TextManager.Translate ("btnOK"));
		}

		/// <summary>
		/// No panel on unlock success: after the gears hide and UpdateAllElements is dispatched,
		/// _onConfirmationClosed runs directly as the last step.
		/// </summary>
		public virtual IAction GetUnlockSuccess (UnlockSuccess _event, IAction _onConfirmationClosed = null)
		{
			return new SequencialCompositeAction (new List<IAction> {
				ActionFactory.CreateHideLoadingGears (),
				GetDispatch (new NamedEvent ("UpdateAllElements")),
				StandardActionFactory.CreateDelegate (delegate {
					if (_onConfirmationClosed != null) {
						_onConfirmationClosed.Execute ();
					};
				})
			} );
		}

		/// <summary>
		/// RuleResult must be non-null, because its status is read without a check. The chain
		/// always starts by hiding the gears. Analytics and the error panel are added only for FAIL
		/// or NOT_RESOLVED, so any other status returns just the gear hide.
		/// </summary>
		public virtual IAction GetUnlockFailure (UnlockFailure _event, IAction _onConfirmationClosed = null)
		{
			string productName = GetOriginalItemName (_event.ResourceID);
			ServerResponseStatus status = _event.RuleResult.status;
			SequencialCompositeAction chain = new SequencialCompositeAction (ActionFactory.CreateHideLoadingGears ());

			if (status == ServerResponseStatus.FAIL || status == ServerResponseStatus.NOT_RESOLVED) {
				string message = "msgItemUnlockError";
				string reason = "generic_reason";
				bool hasEnoughResources = true;
				// If the requirement check throws, the generic message and generic_reason stay in
				// place and the exception is only logged.
				try {
					// The success field of the check on the resource's VirtualRequirements decides
					// between the generic wording and the requirements wording.
					hasEnoughResources = RuleUtils.HasEnoughResources (Luminus.Instance.UserStateMgr, new FriendlyGameResource (Luminus.Instance.GetResource (_event.ResourceID)).VirtualRequirements).success;
					if (!hasEnoughResources) {
						message = "msgItemUnlockErrorRequirements";
						reason = "requirements_not_met";
					}
				} catch (Exception) {
					Logger.Warning ("Harmless exception when trying to check if user meets requirements for unlocking " + _event.ResourceID, null);
				}
				// Analytics receives the product name here, whereas GetIAPFailure passes the raw
				// ResourceID.
				chain.Add (new DelegateAction<string, string, string> (ZENLALIAAnalytics.instance.TransactionFailure, productName, status.ToString (), reason));
				chain.Add (new ShowNotificationPanel (string.Format (TextManager.Translate (message), GetOriginalItemName (_event.ResourceID)), TextManager.Translate ("btnOK"),
					delegate {
						if (_onConfirmationClosed != null) {
							_onConfirmationClosed.Execute ();
						};
					}));
			}
			return chain;
		}

		public virtual IAction GetPurchasePointless (PointlessPurchase _event)
		{
			// ReasonMsg itself is the format string, used untranslated, with the product name as
			// {0}.
			return new ShowNotificationPanel (String.Format (_event.ReasonMsg, GetOriginalItemName (_event.ResourceID)), TextManager.Translate ("btnOK"));
		}

		public virtual IAction GetRewardedAdsViewSuccessCustom (RewardedAdsSuccess _event)
		{
			return new NullAction ();
		}

		/// <summary>
		/// Reads the tokens count from the ad resource's VirtualWorth for both texts; for example,
		/// 5 gives "+ 5". ReplayRewardedAds is dispatched only if the player accepts.
		/// </summary>
		private IAction GetAdResourceRewardAskToReplay (GameResource _resource)
		{
			FriendlyGameResource adResource = new FriendlyGameResource (_resource);
			int tokencount = adResource.VirtualWorth.GetResourceCount ("tokens");

			return new SequencialCompositeAction (new List<IAction> {
				ActionFactory.CreateHideLoadingGears (),
				GetDispatch (new NamedEvent ("UpdateAllElements")),
				new ShowTokenInfoPanel (string.Format (TextManager.Translate ("msgVideoAdWatchedSuccess"), tokencount), "+ " + tokencount, TextManager.Translate ("btnYes"), TextManager.Translate ("btnNo"),
					delegate(GenericPanel.Notification n) {
						if(n.accepted)
						{
							GetDispatch (new ReplayRewardedAds ()).Execute ();
						}
					}, null)
			});
		}

		public virtual IAction GetRewardedAdsViewFailure (RewardedAdsFailure _event)
		{
			return new ShowNotificationPanel (TextManager.Translate ("msgVideoAdWatchedFailure"), TextManager.Translate ("btnOK"));
		}

		/// <summary>
		/// All three connection failures share GetConnectionFailure unless a subclass overrides one
		/// of them.
		/// </summary>
		public virtual IAction GetConnectionFailureForIAPInfo ()
		{
			return GetConnectionFailure ();
		}

		public virtual IAction GetConnectionFailureForIAP ()
		{
			return GetConnectionFailure ();
		}

		public virtual IAction GetConnectionFailureForIAPRestore ()
		{
			return GetConnectionFailure ();
		}

		/// <summary>
		/// Names the item through GetItemOrOfferName (the purchasable ID) rather than the original
		/// item ID. It reports not_available and iaps_not_supported to analytics before the delay,
		/// the gear hide and the panel.
		/// </summary>
		public virtual IAction GetCannotPurchaseIAPNotSupported (string _iapID)
		{
			string message = string.Format (TextManager.Translate ("msgItemPurchaseErrorNotSupported"), GetItemOrOfferName (_iapID));

			return new SequencialCompositeAction (
				new DelegateAction<string, string, string> (ZENLALIAAnalytics.instance.TransactionFailure, _iapID, "not_available", "iaps_not_supported"),
				ActionFactory.CreateDelay (0.05),
				ActionFactory.CreateHideLoadingGears (),
				new ShowNotificationPanel (message, TextManager.Translate ("btnOK"))
			);
		}

		/// <summary>
		/// Opens the tokens shop. Only when an IAP completes there is OnClosed set to open the
		/// upgrades panel, so closing the shop after a purchase leads to upgrades, while closing
		/// without one keeps the OnClosed that a new ShopPanelActions starts with.
		/// </summary>
		protected virtual IAction GetNotEnoughResourcesAction (string _referrer)
		{
			ShopPanelActions customActions = new ShopPanelActions ();
			// Built now but attached to OnClosed only from the success callback.
			IAction onClosed = GetCustomTokensShopIAPSuccessAction (_referrer);
			customActions.OnIAPSuccessComplete = new DelegateAction (delegate {
				customActions.OnClosed = onClosed;
			});

			return ActionFactory.CreateShowTokensPanel (_referrer, customActions);
		}
		
		private IAction GetCustomTokensShopIAPSuccessAction (string _referrer)
		{
			return ActionFactory.CreateShowUpgradesPanel (_referrer, null);
		}

		/// <summary>
		/// Uses m_dispatcher as it is at build time, so this must be called after Setup.
		/// </summary>
		protected IAction GetDispatch (Event _event)
		{
			return StandardActionFactory.CreateDispatchEvent (_event, m_dispatcher);
		}

		/// <summary>
		/// The 0.05 delay runs before the gears hide and the server-unavailable panel shows, the
		/// same order GetCannotPurchaseIAPNotSupported uses.
		/// </summary>
		protected virtual IAction GetConnectionFailure ()
		{
			return new SequencialCompositeAction (new List<IAction> {
				ActionFactory.CreateDelay (0.05),
				ActionFactory.CreateHideLoadingGears (),
				new ShowNotificationPanel (TextManager.Translate ("msgLuminusServerUnavailable"), TextManager.Translate ("btnOK"))
			});
		}

		/// <summary>
		/// Maps the failure type to a translation key. Only the generic case passes the distinct
		/// errors joined by ", " as {1}; for example, errors A, A, B give "A, B".
		/// </summary>
		protected virtual string GetIAPFailureMessage (IAPFailure _event)
		{
			FailureType failureType = GetIAPFailureType (_event);
			List<string> errors = _event.Errors.Distinct ().ToList ();
			string productName = GetOriginalItemName (_event.ResourceID);

			switch (failureType) {
			case FailureType.NotSupportedOffline:
				return string.Format (TextManager.Translate ("msgItemPurchaseErrorNotSupported"), productName);
			case FailureType.PurchaseAborted:
				return string.Format (TextManager.Translate ("msgItemPurchaseAborted"), productName);
			case FailureType.PurchasesNotAvailable:
				return TextManager.Translate ("msgPurchasesUnavailable");
			case FailureType.GenericError:
			default:
				return string.Format (TextManager.Translate ("msgItemPurchaseError"), productName, string.Join (", ", errors.ToArray ()));
			}
		}

		/// <summary>
		/// Checks in priority order: PurchasesNotAvailable first, then NOT_SUPPORTED_OFFLINE, then
		/// an UnknownError counts as PurchaseAborted only when PlatformIsWindowsPhone is true.
		/// Everything else, including an empty error list, is GenericError.
		/// </summary>
		protected virtual FailureType GetIAPFailureType (IAPFailure _event)
		{
			List<string> errors = _event.Errors.Distinct ().ToList ();
			if (errors.Contains (StoreError.PurchasesNotAvailable.ToString ())) {
				return FailureType.PurchasesNotAvailable;
			}
			if (_event.Errors.Contains (ServerResponseStatus.NOT_SUPPORTED_OFFLINE.ToString ())) {
				return FailureType.NotSupportedOffline;
			}
			if (SW.PlatformIsWindowsPhone) {
				if (errors.Contains (StoreError.UnknownError.ToString ())) {
					return FailureType.PurchaseAborted;
				}
			}
			return FailureType.GenericError;
		}

		/// <summary>
		/// Resolves the name through the purchasable item ID, whereas GetOriginalItemName goes
		/// through the original item ID.
		/// </summary>
		protected string GetItemOrOfferName (string _resourceID)
		{
			string purchasableItemID = ShopUtils.GetPurchasableItemID (_resourceID);
			return StoreUtils.GetProductName (purchasableItemID);
		}

		protected string GetOriginalItemName (string _resourceID)
		{
			string id = ShopUtils.GetOriginalItemID (_resourceID);
			return StoreUtils.GetProductName (id);
		}
	}
}
