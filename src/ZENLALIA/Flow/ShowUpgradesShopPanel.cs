using ValleRia.Actions;

namespace ZENLALIA.Flow
{
  /// <summary>
  /// This action creates and initializes an instance of <see cref="UpgradesShopPanel"/> and shows it.
  /// </summary>
  public class ShowUpgradesShopPanel : AbstractShowShopPanel
  {
    public ShowUpgradesShopPanel(string _referrer, ShopPanelActions _customActions = null) : base(_customActions, _referrer)
    {
    }

    /// <summary>
    /// Returns the factory panel with no extra setup.
    /// </summary>
    protected override ShopPanel CreatePanelCustom(ShopPanelFactory _panelFactory)
    {
      return _panelFactory.CreateUpgradesShop();
    }

    /// <summary>
    /// Logs the shop view before the panel is created.
    /// </summary>
    protected override void HandlePanelWillBeCreated()
    {
      ZENLALIAAnalytics.instance.ShowUpgradesShopPanel(Referrer);
    }
  }
}
