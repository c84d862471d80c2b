/*
 * Creates the starter pack offer panel through the shop panel factory, initializes it with the
 * optional purchase callback and reports the referrer to analytics.
 */
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
  /// <summary>
  /// This action creates and initializes an instance of <see cref="StarterPackUpsellPanel"/> and shows it.
  /// </summary>
  public class ShowStarterPackOfferPanel : AbstractShowShopPanel
  {
    private IAction m_onPurchase;
    private StarterPackUpsellPanel m_panel;

    public ShowStarterPackOfferPanel(string _referrer, IAction _onPurchase = null, ShopPanelActions _customActions = null) : base(_customActions, _referrer)
    {
      m_onPurchase = _onPurchase;
    }

    protected override ShopPanel CreatePanelCustom(ShopPanelFactory _panelFactory)
    {
      // The created panel is also kept in m_panel, while the return value goes back to the caller.
      m_panel = _panelFactory.CreateStarterPackOffer();
      m_panel.Init(m_onPurchase);
      return m_panel;
    }

    protected override void HandlePanelWillBeCreated()
    {
      ZENLALIAAnalytics.instance.ShowStarterPackOfferPanel(Referrer);
    }
  }
}
