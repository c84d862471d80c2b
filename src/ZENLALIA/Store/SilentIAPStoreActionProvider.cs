using Brimenex.Core;
using Brimenex.Transactions;
using ValleRia.Actions;
using ValleRia.AppStores.Events;
using ZENLALIA.Flow;
using UnityEngine;


namespace ZENLALIA.Store
{
	/// <summary>
	///     This is intended to be used for the Settings store (we want it to be silent, it just doesn't really make sense in all cases)
	/// </summary>
	public class SilentIAPStoreActionProvider : FullStoreActionProvider
	{
		public SilentIAPStoreActionProvider (GameObject _gameObject) : base (_gameObject)
		{
		}

		public override IAction GetConnectionFailureForIAPInfo ()
		{
			return new NullAction ();
		}

		/// <summary>
		/// Shows no panel, hides no gears and dispatches no UpdateAllElements; it only records the
		/// purchase in analytics.
		/// </summary>
		public override IAction GetIAPSuccess (IAPSuccess _event, IAction _onConfirmationClosed = null)
		{
			return new DelegateAction (delegate {
				IAPSuccess _evtnt = _event;
				ZENLALIAAnalytics.instance.IAPPurchased (
						Luminus.Instance.GetResource (_evtnt.ResourceID).Name,
						_evtnt.ProductInfo,
						string.Empty,
						false
				);
			});
		}

		public override IAction GetIAPFailure (IAPFailure _event, IAction _onConfirmationClosed = null)
		{
			return new NullAction ();
		}

		public override IAction GetPurchaseResultRestore (PurchaseResult _event)
		{
			return new NullAction ();
		}

		/// <summary>
		/// Shows the connection error, then hides the "GenericProgressPanel".
		/// </summary>
		public override IAction GetConnectionFailureForIAPRestore ()
		{
			return new SequencialCompositeAction (
				GetConnectionFailure (),
				ActionFactory.CreateHideProgressPanel ("GenericProgressPanel")
			);
		}
	}
}
