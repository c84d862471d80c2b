using ZENLALIA.Scenes;
using UnityEngine;

public class ProfilePanelFactory
{
    const string PANEL_PATH = "Prefabs/Panels/ProfilePanel";
	private Vector3 m_initialPosition;

    public ProfilePanelFactory() {}

    public ProfilePanel Create() {
        // Find gameObject which will be used as parent for the status panel prefab.
        GameObject resource = Resources.Load<GameObject>(PANEL_PATH);
        // The panel is attached to the scene's parent when one exists, so it sits beside the scene
        // object rather than inside it.
        GameObject currentScene = GetCurrentScene();
        GameObject parent = GetSceneParentObject(currentScene);
        // NGUITools.AddChild also puts the instance on the parent's layer, so the panel renders
        // with the scene's UI camera.
        GameObject instance = NGUITools.AddChild(parent, resource);
        instance.name = "ProfilePanel";

        // Get and return the actual ProfilePanel component to be used by the ProfilePanelManager.
        ProfilePanel panel = instance.GetComponent<ProfilePanel>();

        // Set the position of the panel.
        Vector3 initialPosition = GetInitialPosition();
        // Position is set after parenting, so it is local to the scene parent and the panel lands
        // at that parent's origin.
        PositionPanel(panel.gameObject, initialPosition);

        return panel;
    }

    /// <summary>
    /// Gets the GameObject of the current scene we are in (bakery, candycorn, etc.).
    /// </summary>
    private GameObject GetCurrentScene() {
        var currentScene = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
        return currentScene.gameObject;
    }

    /// <summary>
    /// Returns the current scene's parent GameObject if it exists, otherwise
    /// return the current scene object.
    /// </summary>
    /// <returns>The scene parent object.</returns>
    /// <param name="_sceneObject">Scene object.</param>
    private GameObject GetSceneParentObject(GameObject _sceneObject) {
        // A root-level scene has no parent, so the scene object itself becomes the parent.
        return _sceneObject.transform.parent != null ? _sceneObject.transform.parent.gameObject : _sceneObject;
    }

    private void PositionPanel(GameObject _statusPanel, Vector3 _position) {
        _statusPanel.transform.localPosition = _position;
    }

    private Vector3 GetInitialPosition() {
        return new Vector3(0, 0, 0);
    }
}
