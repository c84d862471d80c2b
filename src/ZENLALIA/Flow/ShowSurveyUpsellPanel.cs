/*
 * Loads the survey upsell prefab from Resources, adds an instance under the current scene's parent
 * and initializes it with the yes, no and closed callbacks. The panel view is reported to
 * analytics with the optional referrer just before the instance is created. Loading gears are
 * shown and hidden within the same call, and the action finishes once the panel exists.
 */
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
  /// <summary>
  /// This action creates and initializes an instance of <see cref="SurveyUpsellPanel"/> and shows it.
  /// </summary>
  public class ShowSurveyUpsellPanel : AbstractAction
  {
    private const string PANEL_PATH = "Prefabs/Panels/UpsellPromo/SurveyUpsellPanel";
    private IAction m_onYesTouched;
    private IAction m_onNoTouched;
    private IAction m_onPanelClosed;
    private string m_referrer;

    /// <summary>
    /// The referrer sits second so a caller can give it along with only the yes callback.
    /// </summary>
    public ShowSurveyUpsellPanel(IAction _onYesTouched, string _referrer = null, IAction _onNoTouched = null, IAction _onPanelClosed = null)
    {
      m_onYesTouched = _onYesTouched;
      m_onNoTouched = _onNoTouched;
      m_onPanelClosed = _onPanelClosed;
      m_referrer = _referrer;
    }

    protected override void ExecuteNow()
    {
      ActionFactory.CreateShowLoadingGears().Execute();
      GameObject panelViewer = Resources.Load<GameObject>(PANEL_PATH);
      var scene = SceneUtils.CurrentSceneGameObj;
      var sceneParentObj = SceneUtils.CurrentSceneParent;

      ZENLALIAAnalytics.instance.ShowPanel("SurveyUpsellPanel", m_referrer);
      GameObject panelInstance = NGUITools.AddChild(sceneParentObj, panelViewer);
      SurveyUpsellPanel panel = panelInstance.GetComponent<SurveyUpsellPanel>();
      panel.name = "SurveyUpsellPanel";
      panel.Initialize(m_onYesTouched, m_onNoTouched, m_onPanelClosed);

      OnLoaded();
    }

    private void OnLoaded()
    {
      ActionFactory.CreateHideLoadingGears().Execute();

      Finish();
    }
  }
}
