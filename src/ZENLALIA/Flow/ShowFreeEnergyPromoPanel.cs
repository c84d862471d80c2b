/*
 * Loads the unlimited energy promo panel prefab from Resources, adds it under the current scene
 * parent, names the object and initializes it with the promo. The loading gears are shown first.
 * OnLoaded, called directly at the end of ExecuteNow, hides the gears and finishes the action.
 */
using ZENLALIA.PromoCampaigns;
using ValleRia.Actions;
using ValleRia.PromoCampaigns;
using UnityEngine;

namespace ZENLALIA.Flow
{
    public class ShowFreeEnergyPromoPanel : AbstractAction
    {
        private const string PANEL_PATH = "Prefabs/Panels/UpsellPromo/UnlimitedEnergyUpsellPanel";

        private PromoEvent m_promo;

        public ShowFreeEnergyPromoPanel(PromoEvent _event)
        {
            m_promo = _event;
        }

        protected override void ExecuteNow()
        {
            ActionFactory.CreateShowLoadingGears().Execute();

            GameObject panelPrefab = Resources.Load<GameObject>(PANEL_PATH);
            GameObject obj = NGUITools.AddChild(SceneUtils.CurrentSceneParent, panelPrefab);
            FreeEnergyPromoPanel panel = obj.GetComponent<FreeEnergyPromoPanel>();
            panel.name = "FreeEnergyPromoPanel";

            panel.Initialize(m_promo);

            OnLoaded();
        }

        private void OnLoaded()
        {
            ActionFactory.CreateHideLoadingGears().Execute();
				
			Finish();
        }
    }
}
