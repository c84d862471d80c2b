/*
 * Loads the rate-us panel prefab from Resources, adds an instance under the current scene's parent
 * object and initializes it with the rated flag and the three callbacks. Loading gears are shown
 * before and hidden after, all within ExecuteNow. The action finishes as soon as the panel exists,
 * and the user's choice is handled later through the callbacks passed to the panel.
 */
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
  /// <summary>
  /// This action creates and initializes an instance of <see cref="RateUsUpsellPanel"/> and shows it.
  /// </summary>
  public class ShowRateUsUpsellPanel : AbstractAction
  {
    private const string PANEL_PATH = "Prefabs/Panels/UpsellPromo/RateUsUpsellPanel";
    private bool m_ratedBefore;
    private IAction m_onYesTouched;
    private IAction m_onNoTouched;
    private IAction m_onPanelClosed;

    public ShowRateUsUpsellPanel(bool _ratedBefore, IAction _onYesTouched, IAction _onNoTouched = null, IAction _onPanelClosed = null)
    {
      m_ratedBefore = _ratedBefore;
      m_onYesTouched = _onYesTouched;
      m_onNoTouched = _onNoTouched;
      m_onPanelClosed = _onPanelClosed;
    }

    protected override void ExecuteNow()
    {
      ActionFactory.CreateShowLoadingGears().Execute();
      GameObject panelViewer = Resources.Load<GameObject>(PANEL_PATH);
      GameObject scene = GetCurrentScene();
      GameObject sceneParentObj = GetSceneParentObject(scene);

      GameObject panelInstance = NGUITools.AddChild(sceneParentObj, panelViewer);
      RateUsUpsellPanel panel = panelInstance.GetComponent<RateUsUpsellPanel>();
      panel.name = "RateUsUpsellPanel";
      panel.Initialize(m_ratedBefore, m_onYesTouched, m_onNoTouched, m_onPanelClosed);

      OnLoaded();
    }

    private void OnLoaded()
    {
      ActionFactory.CreateHideLoadingGears().Execute();

      Finish();
    }

    private GameObject GetCurrentScene()
    {
      // The current scene must be a MonoBehaviour; any other type makes the cast null and the next
      // line throws.
      MonoBehaviour scene = Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
      GameObject gameObject = scene.gameObject;
      return gameObject;
    }

    private GameObject GetSceneParentObject(GameObject _sceneObject)
    {
      // A scene at the hierarchy root has no parent, so the panel is added under the scene object
      // itself.
      if (_sceneObject.transform.parent != null)
      {
        return _sceneObject.transform.parent.gameObject;
      }

      return _sceneObject;
    }
  }
}
