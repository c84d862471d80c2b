/*
 * Energy-expansion upsell panel: Init passes Setup this panel's ID, shop and upsell types, the
 * "EnergyExtension" item, an IAP purchase and the double description format, and the overrides
 * supply the title and two description keys.
 */
using System;
using ValleRia.Actions;
using ZENLALIA;

public class EnergyExpansionUpsellPanel : AbstractUpsellPanel
{
    public void Init(IAction _onPurchaseComplete)
    {
        Setup("EnergyExpansionUpsellPanel", ShopPanel.Type.EnergyExpansion, AbstractUpsellPanel.Type.EnergyExpansion, "EnergyExtension"
              , _onPurchaseComplete, AbstractUpsellPanel.PurchaseType.IAP, AbstractUpsellPanel.DescrFormat.Double);
    }

    protected override string GetTitleLemma()
    {
        return "expansion_upsell_panel_title";
    }

    protected override ValleRia.Utils.IPair<string, string> GetDescriptionLemmas()
    {
        return new ValleRia.Utils.Pair<string, string>("expansion_upsell_panel_desc_1", "expansion_upsell_panel_desc_2");
    }

    public override IAction GetOpenAction()
    {
        // Reopening goes through the shop action factory with the stored purchase callback.
        return ZENLALIA.Flow.ShopActionFactory.CreateShowEnergyExpansionUpsellPanel(OnPurchaseComplete, null, null);
    }
}
