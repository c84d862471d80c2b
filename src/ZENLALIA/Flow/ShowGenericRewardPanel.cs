/*
 * Logs a panel view, then creates a generic reward panel under the current scene parent and passes
 * it the resource's name and count. It finishes without waiting for the player.
 */
using Brimenex.Resources;
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow 
{
	public class ShowGenericRewardPanel : AbstractAction {
		private const string PANELS_PATH = "Prefabs/Panels/GenericRewardPanel";
		
		private ResourceSnip m_resource;
		
		public ShowGenericRewardPanel(ResourceSnip _resource)
		{ 
			m_resource = _resource;
		}

		protected override void ExecuteNow()
		{
			// Analytics runs before the panel exists, so the view is logged even if creating the
			// panel throws.
			ZENLALIAAnalytics.instance.ShowPanel("GenericRewardPanel", "auto", null);
			CreatePanel();
			Finish();
		}

		private void CreatePanel()
		{
			GameObject panelPrefab = Resources.Load<GameObject>(PANELS_PATH);

			RewardPanel panel = NGUITools.AddChild(SceneUtils.CurrentSceneParent, panelPrefab).GetComponent<RewardPanel>();
			panel.name = "GenericRewardPanel";

			panel.Initialize(m_resource.Name, m_resource.Count);
		}
	}
}
