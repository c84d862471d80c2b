/*
 * Plugs the eternal heart upsell into AbstractShowShopPanel, initializing it with an upsell focus
 * (Energy unless given), an optional purchase callback and a minigame name. The same focus and
 * minigame go to analytics along with the referrer, so the logged panel matches the one built.
 */
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
    public class ShowEternalHeartUpsellPanel : AbstractShowShopPanel
    {
        private EternalHeartUpsellPanel.UpsellFocus m_upsellFocus;
		private string m_minigame;
        private IAction m_onEternalHeartBought;        
		private EternalHeartUpsellPanel m_panel;        

        public ShowEternalHeartUpsellPanel(string _referrer, string _minigame, 
            EternalHeartUpsellPanel.UpsellFocus _upsellFocus = EternalHeartUpsellPanel.UpsellFocus.Energy,
            IAction _onEternalHeartBought = null, ShopPanelActions _customActions = null) : 
            base(_customActions, _referrer)
        {
			m_minigame = _minigame;
            m_upsellFocus = _upsellFocus;
            m_onEternalHeartBought = _onEternalHeartBought;
        }

        protected override ShopPanel CreatePanelCustom(ShopPanelFactory _panelFactory)
        {
            // The created panel is also kept in m_panel, which no other shown code writes.
            m_panel = _panelFactory.CreateEternalHeartUpsell();
            m_panel.Init(m_upsellFocus, m_onEternalHeartBought, m_minigame);
            return m_panel;
        }

        protected override void HandlePanelWillBeCreated()
        {
            ZENLALIAAnalytics.instance.ShowEternalHeartUpsellPanel(Referrer, m_minigame, m_upsellFocus);
        }
    }
}
