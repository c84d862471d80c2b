/*
 * Opens the account-creation upsell panel, logs the upsell view to analytics and finishes at once.
 * The panel comes from the upsell prefab folder and is added under the current scene's parent, or
 * the scene itself at the hierarchy root. It is named with UPSELL_PANEL_ID and given the success,
 * failure and cancel actions and the requireAnswer flag. All of these are optional, and an answer
 * is required by default.
 */
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	public class ShowCreateAccount : AbstractAction
	{
		public const string UPSELL_PANEL_ID = "CreateAccountPanel";
		private const string PANELS_PATH = "Prefabs/Panels/UpsellPromo/";

		private IAction m_onLoginSuccess;
		private IAction m_onLoginFailure;
		private IAction m_onCancel;
		private bool m_requireAnswer;

		public ShowCreateAccount(IAction _onLoginSuccess = null, IAction _onLoginFailure = null, IAction _onCancel = null, bool _requireAnswer = true)
		{
			m_onLoginSuccess = _onLoginSuccess;
			m_onLoginFailure = _onLoginFailure;
			m_onCancel = _onCancel;
			m_requireAnswer = _requireAnswer;
		}

		protected override void ExecuteNow()
		{
			CreateUpsellPanel();
			ZENLALIAAnalytics.instance.ShowFBConnectUpsell();
			Finish();
		}

		private void CreateUpsellPanel()
		{
			GameObject panelPrefab = Resources.Load<GameObject>(PANELS_PATH + UPSELL_PANEL_ID);

			GameObject sceneObj = GetCurrentScene();
			GameObject parentObj = GetSceneParentObject(sceneObj);

			CreateAccountPanel panel = NGUITools.AddChild(parentObj, panelPrefab).GetComponent<CreateAccountPanel>();
			panel.name = ShowCreateAccount.UPSELL_PANEL_ID;
			panel.Initialize(m_onLoginSuccess, m_onLoginFailure, m_onCancel, m_requireAnswer);
		}
		
		private GameObject GetCurrentScene()
		{
			// The cast gives null when the current scene is not a MonoBehaviour, and reading
			// gameObject then throws, so a MonoBehaviour scene is a precondition here.
			MonoBehaviour currentScene = Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
			GameObject sceneObj = currentScene.gameObject;
			return sceneObj;
		}
		
		private GameObject GetSceneParentObject(GameObject _sceneObject)
		{
			if (_sceneObject.transform.parent != null)
			{
				return _sceneObject.transform.parent.gameObject;
			}
			return _sceneObject;
		}
	}
}
