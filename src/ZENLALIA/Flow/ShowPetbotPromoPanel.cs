/*
 * Shows the petbot promo panel. With the loading gears up, it loads the prefab from the folder
 * path plus the panel ID, adds it under the current scene's parent object, and initializes it with
 * the variant, reward and optional close callback. OnLoaded then hides the gears, reports to
 * analytics the perk name for the reward's ID and rank together with the variant, and finishes the
 * action.
 */
using ZENLALIA.Perks;
using ZENLALIA.Scenes;
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
    public class ShowPetbotPromoPanel : AbstractAction
    {
        private const string PETBOT_PROMO_ID = "PetbotsUpsellPanel";
        private const string PANEL_PATH = "Prefabs/Panels/UpsellPromo/";

        private PetbotPromoPanel m_petbotPromoPanel;

        private PetbotPromoPanel.Variant m_variant;
        private PerkRewardInfo m_reward;
        private IAction m_onClose;


        public ShowPetbotPromoPanel(PetbotPromoPanel.Variant _variant, PerkRewardInfo _reward, IAction _onClose = null)
        {
            m_variant = _variant;
            m_reward = _reward;
            m_onClose = _onClose;
        }


        protected override void ExecuteNow()
        {
            ActionFactory.CreateShowLoadingGears().Execute();

            GameObject panelPrefab = Resources.Load<GameObject>(PANEL_PATH + PETBOT_PROMO_ID);
            GameObject sceneObject = GetCurrentScene();
            GameObject parent = GetSceneParentObject(sceneObject);
            GameObject obj = NGUITools.AddChild(parent, panelPrefab);
            PetbotPromoPanel panel = obj.GetComponent<PetbotPromoPanel>();
            panel.name = "PetbotPromoPanel";

            panel.Initialize(m_variant, m_reward, m_onClose);

            OnLoaded();
        }

        private void OnLoaded()
        {
            ActionFactory.CreateHideLoadingGears().Execute();
            ZENLALIAAnalytics.instance.ShowPetbotPromoPanel(PerkUtils.GetPerkNameByRank(m_reward.PerkID, m_reward.Rank), m_variant);

            Finish();
        }

        private GameObject GetCurrentScene()
        {
            // Requires the current scene to be a MonoBehaviour; otherwise the as-cast gives null.
            MonoBehaviour currentScene = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
            return currentScene.gameObject;
        }

        private GameObject GetSceneParentObject(GameObject _sceneObject)
        {
            // A scene object with no parent serves as the parent itself. So the panel goes beside
            // the scene when the scene has a parent, and inside it otherwise.
            return (_sceneObject.transform.parent != null ? _sceneObject.transform.parent.gameObject : _sceneObject);
        }
    }
}
