using ValleRia.Actions;
using ValleRia.AppStores.Events;
using ValleRia.Events;

namespace ZENLALIA.Store
{
	/// <summary>
	/// Gives the action that the store runs for each of its lifecycle events.
	/// </summary>
	public interface IStoreActionProvider
	{
		void Setup(IEventDispatcher _dispatcher);
		IAction GetIAPInfoReady(IAPInfoReady _event);
		IAction GetIAPInfoNotReady(IAPInfoNotReady _event);
		IAction GetIAPSuccess(IAPSuccess _event, IAction _onConfirmationClosed = null);
		IAction GetIAPFailure(IAPFailure _event, IAction _onConfirmationClosed = null);
		IAction GetPurchaseResultCancel(PurchaseResult _event);
		IAction GetPurchaseResultDefer(PurchaseResult _event);
		IAction GetPurchaseResultRestore(PurchaseResult _event);
		IAction GetUnlockInProgress(UnlockInProgress _event);
		IAction GetUnlockNotEnoughResources(UnlockNotEnoughResources _event);
		IAction GetUnlockNotAllowed(UnlockNotAllowed _event);
		IAction GetUnlockSuccess(UnlockSuccess _event, IAction _onConfirmationClosed = null);
		IAction GetUnlockFailure(UnlockFailure _event, IAction _onConfirmationClosed = null);
		IAction GetPurchasePointless(PointlessPurchase _event);
		IAction GetConnectionFailureForIAPInfo();
		IAction GetConnectionFailureForIAP();
		IAction GetConnectionFailureForIAPRestore();
		IAction GetCannotPurchaseIAPNotSupported(string _iapID);
	}

	/// <summary>
	/// Whether the store may ask for IAP info and sell IAPs.
	/// </summary>
	public interface IStoreIAPPolicy
	{
		bool EnableIAPInfoRequest { get; }
		bool AllowPurchases { get; }
	}
}
