/*
 * Loads the promo panel prefab from Resources, adds an instance under the current scene's parent
 * and initializes it with the promo event. Loading gears are shown and hidden around the work, and
 * the action finishes in the same call.
 */
using UnityEngine;
using ValleRia.Actions;
using ValleRia.PromoCampaigns;

namespace ZENLALIA.Flow
{
  /// <summary>
  /// This action creates and initializes an instance of <see cref="Unlucky13PromoPanel"/> and shows it.
  /// </summary>
  public class ShowUnlucky13PromoPanel : AbstractAction
  {
    private const string PANEL_PATH = "Prefabs/Panels/UpsellPromo/Unlucky13PromoPanel";
    private PromoEvent m_event;

    public ShowUnlucky13PromoPanel(PromoEvent _event)
    {
      m_event = _event;
    }

    protected override void ExecuteNow()
    {
      ActionFactory.CreateShowLoadingGears().Execute();
      GameObject panelViewer = Resources.Load<GameObject>(PANEL_PATH);

      GameObject panelInstance = NGUITools.AddChild(SceneUtils.CurrentSceneParent, panelViewer);
      Unlucky13PromoPanel panel = panelInstance.GetComponent<Unlucky13PromoPanel>();
      panel.name = "Unlucky13PromoPanel";
      panel.Initialize(m_event);

      ActionFactory.CreateHideLoadingGears().Execute();

      Finish();
    }
  }
}
