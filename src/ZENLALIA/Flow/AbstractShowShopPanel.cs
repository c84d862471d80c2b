/*
 * Builds a shop panel when the action executes and then finishes at once, without waiting for the
 * panel to close. A subclass makes the panel from a fresh factory, and gets one hook just before
 * the panel is initialized with the custom actions and another just after.
 */
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	public abstract class AbstractShowShopPanel : AbstractAction
	{
		private ShopPanelActions m_customActions;
		private ShopPanel m_panel;
		private string m_referrer;

		public AbstractShowShopPanel(ShopPanelActions _customActions, string _referrer)
		{
			m_customActions = _customActions;
			m_referrer = _referrer;
		}

		public AbstractShowShopPanel(ShopPanelActions _customActions)
			: this(_customActions, null)
		{}

		public AbstractShowShopPanel()
			: this(null)
		{}

		protected sealed override void ExecuteNow()
		{	
			CreatePanel();
			Finish();
		}

		private void CreatePanel()
		{
			m_panel = CreatePanelCustom(new ShopPanelFactory());
			// By the time this hook runs, m_panel is already set but has not been initialized.
			HandlePanelWillBeCreated();
			m_panel.Initialize(m_customActions);
			HandlePanelCreated();
		}

		protected virtual void HandlePanelCreated()
		{}
		
		protected abstract ShopPanel CreatePanelCustom(ShopPanelFactory _panelFactory);
		protected abstract void HandlePanelWillBeCreated();

		public ShopPanel ShopPanel
		{
			get { return m_panel; }
		}

		public string Referrer
		{
			get { return m_referrer; }
		}
	}
}
