/*
 * Loads the team upsell prefab from Resources, adds it under the current scene parent, names the
 * object MeetTheTeamPanel and calls Initialize. Unlike the promo panels, it shows no loading
 * gears, and OnLoaded only finishes the action.
 */
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
	public class ShowMeetTheTeamPanel : AbstractAction
	{
        private const string PANEL_PATH = "Prefabs/Panels/UpsellPromo/TeamUpsellPanel";

        public ShowMeetTheTeamPanel()
		{
		}

        protected override void ExecuteNow()
        {
            GameObject panelPrefab = Resources.Load<GameObject>(PANEL_PATH);
            GameObject obj = NGUITools.AddChild(SceneUtils.CurrentSceneParent, panelPrefab);
            MeetTheTeamPanel panel = obj.GetComponent<MeetTheTeamPanel>();
            panel.name = "MeetTheTeamPanel";

            panel.Initialize();

            OnLoaded();
        }

        private void OnLoaded()
        {
            Finish();
        }
	}
}
