/*
 * Plugs the monthly pass upsell into AbstractShowShopPanel. CreatePanelCustom has the given
 * factory build the panel and passes it the purchase callback, which is null unless given.
 * HandlePanelWillBeCreated reports the referrer to analytics.
 */
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
    public class ShowMonthlyPassUpsellPanel : AbstractShowShopPanel
    {
        private IAction m_onMonthlyPassPurchased;


        public ShowMonthlyPassUpsellPanel(string _referrer, IAction _onMonthlyPassPurchased = null, ShopPanelActions _customActions = null) : 
            base(_customActions, _referrer)
        {
            m_onMonthlyPassPurchased = _onMonthlyPassPurchased;
        }

        protected override ShopPanel CreatePanelCustom(ShopPanelFactory _panelFactory)
        {
            MonthlyPassUpsellPanel panel = _panelFactory.CreateMonthlyPassUpsell();
            panel.Init(m_onMonthlyPassPurchased);
            return panel;
        }

        protected override void HandlePanelWillBeCreated()
        {
            ZENLALIAAnalytics.instance.ShowMonthlyPassUpsellPanel(Referrer);
        }
    }
}
