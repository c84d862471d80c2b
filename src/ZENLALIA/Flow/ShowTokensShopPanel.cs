using ValleRia.Actions;

namespace ZENLALIA.Flow
{
  /// <summary>
  /// This action creates and initializes an instance of <see cref="TokenShopPanel"/> and shows it.
  /// </summary>
  public class ShowTokensShopPanel : AbstractShowShopPanel
  {
    public ShowTokensShopPanel(string _referrer, ShopPanelActions _customActions = null) : base(_customActions, _referrer)
    {
    }

    /// <summary>
    /// No extra setup; the factory's panel is returned as is.
    /// </summary>
    protected override ShopPanel CreatePanelCustom(ShopPanelFactory _panelFactory)
    {
      return _panelFactory.CreateTokensShop();
    }

    /// <summary>
    /// Logs the tokens panel view with the referrer only.
    /// </summary>
    protected override void HandlePanelWillBeCreated()
    {
      ZENLALIAAnalytics.instance.ShowTokensPanel(Referrer);
    }
  }
}
