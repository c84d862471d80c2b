/*
 * Plugs the energy generator upsell into AbstractShowShopPanel. CreatePanelCustom has the given
 * factory build the panel and passes it the purchase callback, which is null unless given.
 * HandlePanelWillBeCreated reports the referrer to analytics.
 */
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
    public class ShowEnergyGeneratorUpsellPanel : AbstractShowShopPanel
    {
        private IAction m_onEnergyGeneratorPurchased;        

        public ShowEnergyGeneratorUpsellPanel(string _referrer, IAction _onEnergyGeneratorPurchased = null, ShopPanelActions _customActions = null) : 
            base(_customActions, _referrer)
        {
            m_onEnergyGeneratorPurchased = _onEnergyGeneratorPurchased;
        }


        protected override ShopPanel CreatePanelCustom(ShopPanelFactory _panelFactory)
        {
            EnergyGeneratorUpsellPanel panel = _panelFactory.CreateEnergyGeneratorUpsell();
            panel.Init(m_onEnergyGeneratorPurchased);
            return panel;
        }

        protected override void HandlePanelWillBeCreated()
        {
            ZENLALIAAnalytics.instance.ShowEnergyGeneratorUpsellPanel(Referrer);
        }
    }
}
