/* DOUBLE TOKENS PROMO PANEL
 */

using System;
using ZENLALIA;
using ValleRia.Tick;

/// <summary>
/// Double Tokens Promo Panel
/// </summary>
public class DoubleTokensPromoPanel : AbstractResourceCollectingPromoPanel
{
    protected override void InitializeCustom()
    {
        // The title is upper-cased with the invariant culture, so the result does not depend on
        // device locale.
        TitleLabel.text = TextManager.Translate("double_tokens_promo_panel_title").ToUpperInvariant();
        DescrLabel1.text = TextManager.Translate("double_tokens_promo_panel_desc_1");
        // The second description reuses the shared special-events key, not a panel-specific one.
        DescrLabel2.text = TextManager.Translate("special_events_promo_panel_desc_2");
    }

    public override string PanelID
    {
        get { return "DoubleTokensPromoPanel"; }
    }
}
