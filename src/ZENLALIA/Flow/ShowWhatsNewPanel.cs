/*
 * Loads the what's-new panel prefab, adds an instance under the current scene's parent and
 * initializes it with the version and that version's info text from GameVersionInfoProvider. After
 * creation the loading gears are hidden, the provider is told the version was shown, and the
 * action finishes. Closing the panel is handled by the callback given to it.
 */
using UnityEngine;
using ValleRia.Actions;
using ValleRia.Application;

namespace ZENLALIA.Flow
{
  /// <summary>
  /// This action creates and initializes an instance of <see cref="WhatsNewPanel"/> and shows it.
  /// </summary>
  public class ShowWhatsNewPanel : AbstractAction
  {
    private const string PANEL_PATH = "Prefabs/Panels/WhatsNewPanel";
    private string m_version;
    private IAction m_onPanelClosed;

    public ShowWhatsNewPanel(string _version, IAction _onPanelClosed)
    {
      m_version = _version;
      m_onPanelClosed = _onPanelClosed;
    }

    protected override void ExecuteNow()
    {
      ActionFactory.CreateShowLoadingGears().Execute();
      GameObject panelViewer = Resources.Load<GameObject>(PANEL_PATH);
      GameObject scene = GetCurrentScene();
      GameObject sceneParentObj = GetSceneParentObject(scene);

      GameObject panelInstance = NGUITools.AddChild(sceneParentObj, panelViewer);
      WhatsNewPanel panel = panelInstance.GetComponent<WhatsNewPanel>();
      panel.name = "WhatsNewPanel";
      panel.Initialize(m_version, GetContent(m_version), m_onPanelClosed);

      OnLoaded();
    }

    private void OnLoaded()
    {
      ActionFactory.CreateHideLoadingGears().Execute();
      var versionInfoProv = ServicesByType.GetService<GameVersionInfoProvider>();
      // This runs as soon as the panel is created, not when the user closes it.
      versionInfoProv.OnWhatsNewShown(m_version);

      Finish();
    }

    private string GetContent(string _version)
    {
      var versionInfoProv = ServicesByType.GetService<GameVersionInfoProvider>();
      string info = versionInfoProv.GetVersionInfo(_version);

      return info;
    }

    private GameObject GetCurrentScene()
    {
      MonoBehaviour scene = Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
      GameObject gameObject = scene.gameObject;
      return gameObject;
    }

    private GameObject GetSceneParentObject(GameObject _sceneObject)
    {
      // Root-level scenes have no parent, so the scene object itself becomes the panel's parent.
      if (_sceneObject.transform.parent != null)
      {
        return _sceneObject.transform.parent.gameObject;
      }

      return _sceneObject;
    }
  }
}
