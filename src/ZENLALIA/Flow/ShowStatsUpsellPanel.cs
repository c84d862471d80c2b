/*
 * Creates the stats upsell panel through the shop panel factory, passing the optional minigame and
 * the callback for when stats are unlocked, and reports the referrer with the minigame to
 * analytics. The referrer and custom actions are handled by the base class.
 */
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
  /// <summary>
  /// This action creates and initializes an instance of <see cref="StatsUpsellPanel"/> and shows it.
  /// </summary>
  public class ShowStatsUpsellPanel : AbstractShowShopPanel
  {
    private IAction m_onStatsUnlocked;
    private string m_minigame;

    public ShowStatsUpsellPanel(string _referrer, string _minigame = null, IAction _onStatsUnlocked = null, ShopPanelActions _customActions = null) : base(_customActions, _referrer)
    {
      m_minigame = _minigame;
      m_onStatsUnlocked = _onStatsUnlocked;
    }

    protected override ShopPanel CreatePanelCustom(ShopPanelFactory _panelFactory)
    {
      StatsUpsellPanel upsellPanel = _panelFactory.CreateStatsUpsell();
      upsellPanel.Init(m_minigame, m_onStatsUnlocked);
      return upsellPanel;
    }

    protected override void HandlePanelWillBeCreated()
    {
      ZENLALIAAnalytics.instance.ShowStatsUpsellPanel(Referrer, m_minigame);
    }
  }
}
