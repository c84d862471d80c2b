/*
 * Plugs the energy shop into AbstractShowShopPanel: the factory builds the panel with no extra
 * setup, and HandlePanelWillBeCreated reports the referrer to analytics.
 */
namespace ZENLALIA.Flow
{
    public class ShowEnergyShopPanel : AbstractShowShopPanel
    {
        public ShowEnergyShopPanel(string _referrer, ShopPanelActions _customActions = null) : 
            base(_customActions, _referrer)
        {
        }

        protected override ShopPanel CreatePanelCustom(ShopPanelFactory _panelFactory)
        {
            return _panelFactory.CreateEnergyShop();
        }

        protected override void HandlePanelWillBeCreated()
        {
            ZENLALIAAnalytics.instance.ShowEnergyPanel(Referrer);
        }
    }
}
