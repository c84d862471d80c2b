/*
 * Builds the relaxed-mode upsell shop panel through the shop panel factory. It initializes the
 * panel with the focus, the optional minigame and the optional callbacks for unlocking, watching a
 * video and starting a free trial. The referrer and custom actions go to the base class, and the
 * analytics hook reports the referrer together with the minigame, which may be null.
 */
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
  /// <summary>
  /// This action creates and initializes an instance of <see cref="RelaxedUpsellPanel"/> and shows it.
  /// </summary>
  public class ShowRelaxedUpsellPanel : AbstractShowShopPanel
  {
    private RelaxedUpsellPanel.UpsellFocus m_focus;
    private string m_minigame;
    private IAction m_onRelaxedModeUnlocked;
    private IAction m_onVideoWatched;
    private IAction m_onFreeTrial;

    public ShowRelaxedUpsellPanel(RelaxedUpsellPanel.UpsellFocus _focus, string _referrer, string _minigame = null, IAction _onRelaxedModeUnlocked = null, IAction _onVideoWatched = null, IAction _onFreeTrial = null, ShopPanelActions _customActions = null) : base(_customActions, _referrer)
    {
      m_focus = _focus;
      m_minigame = _minigame;
      m_onRelaxedModeUnlocked = _onRelaxedModeUnlocked;
      m_onVideoWatched = _onVideoWatched;
      m_onFreeTrial = _onFreeTrial;
    }

    protected override ShopPanel CreatePanelCustom(ShopPanelFactory _panelFactory)
    {
      RelaxedUpsellPanel upsellPanel = _panelFactory.CreateRelaxedUpsell();
      upsellPanel.Init(m_focus, m_minigame, m_onRelaxedModeUnlocked, m_onVideoWatched, m_onFreeTrial);
      return upsellPanel;
    }

    protected override void HandlePanelWillBeCreated()
    {
      ZENLALIAAnalytics.instance.ShowRelaxedUpsellPanel(Referrer, m_minigame);
    }
  }
}
