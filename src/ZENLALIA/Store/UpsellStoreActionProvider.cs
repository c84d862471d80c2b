/*
 * Reroutes Get More from the not-enough-tokens prompt through a panel swap. The
 * AbstractUpsellPanel on the provider's GameObject is closed and the tokens shop opens. When the
 * shop closes, whether after success, failure or neither, the panel's open action runs to bring it
 * back.
 */
using ValleRia.Actions;
using ZENLALIA.Flow;

namespace ZENLALIA.Store
{
	public class UpsellStoreActionProvider : FullStoreActionProvider
	{
		public UpsellStoreActionProvider (UnityEngine.GameObject _gameObject) : base (_gameObject)
		{
		}

		/// <summary>
		/// The panel component and its open action are fetched when this action is built, so the
		/// GameObject must already carry an AbstractUpsellPanel.
		/// </summary>
		protected override IAction GetNotEnoughResourcesAction (string _referrer)
		{
			IAction onTokensShopClosed = GetUpsellPanelReopen ();
			ShopPanelActions customActions = GetTokensShopCustomActions (onTokensShopClosed);
			AbstractUpsellPanel panel = m_gameObject.GetComponent<AbstractUpsellPanel> ();

			return new SequencialCompositeAction (
				new DelegateAction (delegate {
					panel.Close (_referrer);
				}),
				ActionFactory.CreateShowTokensPanel (_referrer, customActions)
			);
		}

		private IAction GetUpsellPanelReopen ()
		{
			AbstractUpsellPanel panel = m_gameObject.GetComponent<AbstractUpsellPanel> ();
			return panel.GetOpenAction ();
		}
		
		private ShopPanelActions GetTokensShopCustomActions (IAction _onClosed)
		{
			ShopPanelActions customActions = new ShopPanelActions ();
			customActions.OnIAPSuccessComplete = customActions.OnIAPFailureComplete = new DelegateAction (delegate {
				customActions.OnClosed = _onClosed;
			});
			customActions.OnClosed = _onClosed;
			return customActions;
		}

	}
}
