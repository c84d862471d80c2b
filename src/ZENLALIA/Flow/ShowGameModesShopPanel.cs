/*
 * Plugs the game modes shop into AbstractShowShopPanel: the factory builds the panel with no extra
 * setup, and HandlePanelWillBeCreated reports the referrer to analytics.
 */
namespace ZENLALIA.Flow
{
    public class ShowGameModesShopPanel : AbstractShowShopPanel
    {
        public ShowGameModesShopPanel(string _referrer, ShopPanelActions _customActions = null) : 
            base(_customActions, _referrer)
        {
        }


        protected override ShopPanel CreatePanelCustom(ShopPanelFactory _panelFactory)
        {
            return _panelFactory.CreateGameModesShop();
        }

        protected override void HandlePanelWillBeCreated()
        {
            ZENLALIAAnalytics.instance.ShowGameModesPanel(Referrer);
        }
    }
}
