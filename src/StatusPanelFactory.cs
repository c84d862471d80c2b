/*
 * Builds a new StatusPanel from a Resources prefab on every Create call and attaches it beside the
 * current scene object. It goes under that scene's parent, or under the scene itself when the
 * scene has no parent. The panel is placed at the local origin and then pushed to z -1.
 */
using ZENLALIA.Scenes;
using ValleRia.Core;
using UnityEngine;

public class StatusPanelFactory
{
    private const string PANEL_PATH = "Prefabs/GameFlow/StatusPanel";
    private const float NEGATIVE_Z = -1f;

    private Vector3 m_initialPosition;

    public StatusPanel Create()
    {
        GameObject statusPanelPrefab = Resources.Load<GameObject>(PANEL_PATH);

        GameObject sceneObject = GetCurrentScene();
        GameObject sceneParent = GetSceneParentObject(sceneObject);

        StatusPanel statusPanel = NGUITools.AddChild(sceneParent, statusPanelPrefab).GetComponent<StatusPanel>();

        Vector3 position = GetInitialPosition();
        PositionPanel(statusPanel.gameObject, position);
        // Runs after PositionPanel, so the final local position is (0, 0, -1).
        SetZ(statusPanel.transform);

        return statusPanel;
    }

    private GameObject GetCurrentScene()
    {
        // The current scene must be a MonoBehaviour; otherwise the as-cast gives null and reading
        // gameObject throws.
        var scene = Scenes.Instance.CurrentScene as MonoBehaviour;
        return scene.gameObject;
    }

    private GameObject GetSceneParentObject(GameObject _sceneObject)
    {
        if(_sceneObject.transform.parent != null)
        {
            return _sceneObject.transform.parent.gameObject;
        }
        return _sceneObject; //if there's no parent, the scene is the parent
    }

    private void PositionPanel(GameObject _statusPanel, Vector3 _position)
    {
        _statusPanel.transform.localPosition = _position;
    }

    private Vector3 GetInitialPosition()
    {
        return new Vector3(0f, 0f, 0f);
    }

    private void SetZ(Transform _transform)
    {
        Vector3 pos = _transform.localPosition;
        pos.z = NEGATIVE_Z;
        _transform.localPosition = pos;
    }
}
