/*
 * Opens the account-creation upsell panel in reward mode, records the upsell view in analytics and
 * sets a per-user flag. It then finishes without waiting for the player. The panel comes from a
 * Resources prefab and is added under the current scene's parent, or under the scene itself when
 * it has no parent, and receives the optional reward action.
 */
using Brimenex.Resources;
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
	public class ShowAccountReward : AbstractAction
	{
		public const string UPSELL_PANEL_ID = "CreateAccountPanel";
		private const string PANELS_PATH = "Prefabs/Panels/UpsellPromo/";
		
		private IAction m_onReward;
		
		public ShowAccountReward(IAction _onReward = null)
		{
			m_onReward = _onReward;
		}
		
		protected override void ExecuteNow()
		{
			CreateUpsellPanel();
			ZENLALIAAnalytics.instance.ShowFBConnectUpsell();
			ValleRia.Application.ServicesByType.GetService<IPerUserFlagMgr>().SetFlagTrue("show_fb_reward_first_time"); 
			Finish();
		}
		
		private void CreateUpsellPanel()
		{
			GameObject panelPrefab = Resources.Load<GameObject>(PANELS_PATH + UPSELL_PANEL_ID);
			
			GameObject sceneObj = GetCurrentScene();
			GameObject parentObj = GetSceneParentObject(sceneObj);
			
			// The instance gets a name distinct from UPSELL_PANEL_ID, so it differs from the plain
			// upsell panel that ShowCreateAccount creates.
			CreateAccountPanel panel = NGUITools.AddChild(parentObj, panelPrefab).GetComponent<CreateAccountPanel>();
			panel.name = "CreateAccountPanel_rewards";
			panel.Initialize(m_onReward);
		}
		
		private GameObject GetCurrentScene()
		{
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
