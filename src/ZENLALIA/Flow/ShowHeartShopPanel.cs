/*
 * Plugs a heart shop for one game ID into AbstractShowShopPanel. The same ID goes both to the
 * factory and, with the referrer, to analytics. Note that the constructor takes the game ID before
 * the referrer.
 */
namespace ZENLALIA.Flow
{
    public class ShowHeartShopPanel : AbstractShowShopPanel
    {
        private string m_gameID;        


        public ShowHeartShopPanel(string _gameID, string _referrer, ShopPanelActions _customActions = null) : 
            base(_customActions, _referrer)
        {
            m_gameID = _gameID;
        }

        protected override ShopPanel CreatePanelCustom(ShopPanelFactory _panelFactory)
        {
            return _panelFactory.CreateHeartShop(m_gameID);
        }

        protected override void HandlePanelWillBeCreated()
        {
            ZENLALIAAnalytics.instance.ShowHeartShopPanel(m_gameID, Referrer);
        }
    }
}
