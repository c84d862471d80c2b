/*
 * Fills the benefit labels of a premium-item upsell panel through two AbstractUpsellPanel hooks.
 * SetupReferencesCustom looks up three labels under the bg child, and RefreshCustom writes their
 * translated text, passing the number of premium games as the format argument for the premium
 * line.
 */
using ZENLALIA;
using ValleRia.Localization;
using ValleRia.Logging;
using UnityEngine;

public abstract class AbstractPremiumItemUpsellPanel : AbstractUpsellPanel {

    #region References

    UILabel m_premiumLabel;
    UILabel m_energyLabel;
    UILabel m_statsLabel;

    #endregion

    protected override void SetupReferencesCustom() {
        Transform bgChild = transform.Find("bg");

        m_premiumLabel = bgChild.Find("premium_lbl").GetComponent<UILabel>();
        m_energyLabel = bgChild.Find("energy_lbl").GetComponent<UILabel>();
        m_statsLabel = bgChild.Find("stats_lbl").GetComponent<UILabel>();
    }

    protected override void RefreshCustom() {
        int numGames = ZENLALIALumHelper.Instance.AllPremiumGames.Count; 
        m_premiumLabel.text = string.Format(TextManager.Translate("anyPass_upsell_panel_premium_benefit"), numGames);
        m_energyLabel.text = TextManager.Translate("anyPass_upsell_panel_energy_benefit");
        m_statsLabel.text = TextManager.Translate("anyPass_upsell_panel_stats_benefit");
    }
}
