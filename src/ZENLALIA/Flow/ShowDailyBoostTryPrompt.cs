/*
 * Shows the daily-boost trial prompt for a given variant, reports that same variant to analytics
 * and finishes immediately. The prompt is built from a prefab in the upsell folder and added under
 * the current scene's parent. When the scene has no parent, it goes under the scene object itself.
 */
using Brimenex.Resources;
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
	public class ShowDailyBoostTryPrompt : AbstractAction
	{
		public const string UPSELL_PANEL_ID = "DBTryPanel";
		private const string PANELS_PATH = "Prefabs/Panels/UpsellPromo/";
		
		private DBTryPanel.Variant m_variant;

		public ShowDailyBoostTryPrompt(DBTryPanel.Variant _variant)
		{
			m_variant = _variant;
		}
		
		protected override void ExecuteNow()
		{
			CreateUpsellPanel();
			ZENLALIAAnalytics.instance.ShowDailyBoostTryPrompt(m_variant);
			Finish();
		}
		
		private void CreateUpsellPanel()
		{
			GameObject panelPrefab = Resources.Load<GameObject>(PANELS_PATH + UPSELL_PANEL_ID);
			
			GameObject sceneObj = GetCurrentScene();
			GameObject parentObj = GetSceneParentObject(sceneObj);
			
			DBTryPanel panel = NGUITools.AddChild(parentObj, panelPrefab).GetComponent<DBTryPanel>();
			panel.name = ShowDailyBoostTryPrompt.UPSELL_PANEL_ID;
			panel.Initialize(m_variant);
		}
		
		private GameObject GetCurrentScene()
		{
			MonoBehaviour currentScene = Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
			GameObject sceneObj = currentScene.gameObject;
			return sceneObj;
		}
		
		private GameObject GetSceneParentObject(GameObject _sceneObject)
		{
			// A scene at the hierarchy root has no parent, so the panel is added to the scene
			// object instead.
			if (_sceneObject.transform.parent != null)
			{
				return _sceneObject.transform.parent.gameObject;
			}
			return _sceneObject;
		}
	}
}
