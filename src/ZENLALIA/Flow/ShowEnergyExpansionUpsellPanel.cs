/*
 * Plugs the energy expansion upsell into AbstractShowShopPanel. CreatePanelCustom has the given
 * factory build the panel and passes it the purchase callback, which is null unless given.
 * HandlePanelWillBeCreated reports the referrer to analytics.
 */
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
    public class ShowEnergyExpansionUpsellPanel : AbstractShowShopPanel
    {
        private IAction m_onEnergyExtensionPurchased;        
        

        public ShowEnergyExpansionUpsellPanel(string _referrer, IAction _onEnergyExtensionPurchased = null, ShopPanelActions _customActions = null) : 
            base(_customActions, _referrer)
        {
            m_onEnergyExtensionPurchased = _onEnergyExtensionPurchased;
        }

        protected override ShopPanel CreatePanelCustom(ShopPanelFactory _panelFactory)
        {
            EnergyExpansionUpsellPanel panel = _panelFactory.CreateEnergyExpansionUpsell();
            panel.Init(m_onEnergyExtensionPurchased);
            return panel;
        }

        protected override void HandlePanelWillBeCreated()
        {
            ZENLALIAAnalytics.instance.ShowEnergyExtensionUpsellPanel(Referrer);
        }
    }
}
