/*
 * Loads the LuckySpin prefab from Resources, adds it under the current scene parent, renames the
 * object LuckySpinPanel, calls Init and finishes. No loading gears are shown.
 */
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
    public class ShowLuckySpinPanel : AbstractAction
    {
        public ShowLuckySpinPanel()
        {
        }

        protected override void ExecuteNow()
        {
            GameObject panelPrefab = Resources.Load<GameObject>("Prefabs/Scenes/LuckySpin");
            GameObject obj = NGUITools.AddChild(SceneUtils.CurrentSceneParent, panelPrefab);
            LuckySpinPanel panel = obj.GetComponent<LuckySpinPanel>();
            panel.name = "LuckySpinPanel";

            panel.Init();

            Finish();
        }
    }
}
