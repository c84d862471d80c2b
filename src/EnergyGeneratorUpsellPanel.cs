/*
 * Energy-generator upsell panel: Init passes Setup this panel's ID, shop and upsell types, the
 * "EnergyGenerator" item, an IAP purchase and the double description format, and the overrides
 * supply the title and two description keys.
 */
using System;
using ValleRia.Actions;
using ZENLALIA;

public class EnergyGeneratorUpsellPanel : AbstractUpsellPanel
{
    public void Init(IAction _onPurchaseComplete)
    {
        Setup("EnergyGeneratorUpsellPanel", ShopPanel.Type.EnergyGenerator, AbstractUpsellPanel.Type.EnergyGenerator, "EnergyGenerator"
              , _onPurchaseComplete, AbstractUpsellPanel.PurchaseType.IAP, AbstractUpsellPanel.DescrFormat.Double);
    }

    protected override string GetTitleLemma()
    {
        return "generator_upsell_panel_title";
    }

    protected override ValleRia.Utils.IPair<string, string> GetDescriptionLemmas()
    {
        return new ValleRia.Utils.Pair<string, string>("generator_upsell_panel_desc_1", "generator_upsell_panel_desc_2");
    }

    public override IAction GetOpenAction()
    {
        // Reopening goes through the shop action factory with the stored purchase callback.
        return ZENLALIA.Flow.ShopActionFactory.CreateShowEnergyGeneratorUpsellPanel(OnPurchaseComplete, null, null);
    }
}
