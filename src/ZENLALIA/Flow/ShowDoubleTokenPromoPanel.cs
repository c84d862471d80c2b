/*
 * Loads the double tokens promo panel prefab from Resources, adds it under the current scene
 * parent, names the object and initializes it with the promo event. The loading gears are shown
 * first. OnLoaded, called directly at the end of ExecuteNow, hides the gears and finishes the
 * action.
 */
using ZENLALIA.PromoCampaigns;
using ValleRia.Actions;
using ValleRia.PromoCampaigns;
using UnityEngine;

namespace ZENLALIA.Flow
{
    public class ShowDoubleTokenPromoPanel : AbstractAction
    {
        private const string PANEL_PATH = "Prefabs/Panels/UpsellPromo/DoubleTokensUpsellPanel";

        private PromoEvent m_event;

        public ShowDoubleTokenPromoPanel(PromoEvent _event)
        {
            m_event = _event;
        }

        protected override void ExecuteNow()
        {
            ActionFactory.CreateShowLoadingGears().Execute();

            GameObject panelPrefab = Resources.Load<GameObject>(PANEL_PATH);
            GameObject obj = NGUITools.AddChild(SceneUtils.CurrentSceneParent, panelPrefab);
            DoubleTokensPromoPanel panel = obj.GetComponent<DoubleTokensPromoPanel>();
            panel.name = "DoubleTokensPromoPanel";

            panel.Initialize(m_event);

            OnLoaded();
        }

        private void OnLoaded()
        {
            ActionFactory.CreateHideLoadingGears().Execute();
            
			Finish();
        }
    }
}
