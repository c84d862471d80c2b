/* UNLIMITED ENERGY PROMO PANEL
 */

using System;
using ZENLALIA;
using ValleRia.Tick;

/// <summary>
/// Unlimited Energy Promo Panel
/// </summary>
public class FreeEnergyPromoPanel : AbstractResourceCollectingPromoPanel
{
    protected override void InitializeCustom()
    {
        // The title is upper-cased with the invariant culture, so the result does not depend on
        // device locale.
        TitleLabel.text = TextManager.Translate("unlimited_energy_promo_panel_title").ToUpperInvariant();
        DescrLabel1.text = TextManager.Translate("unlimited_energy_promo_panel_desc_1");
        // The second description uses the same special-events key as the double-tokens promo.
        DescrLabel2.text = TextManager.Translate("special_events_promo_panel_desc_2");
    }

    public override string PanelID
    {
        get { return "FreeEnergyPromoPanel"; }
    }
}
