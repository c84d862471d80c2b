/*
 * Upsell panel for the "FreePass" item whose title and description keys depend on a focus chosen
 * in Init. An optional minigame name extends the full panel ID. Both lemma methods switch on the
 * stored focus, and a value outside the three named members throws ArgumentOutOfRangeException.
 */
using System;
using ValleRia.Actions;
using ZENLALIA;

public class EternalHeartUpsellPanel : AbstractPremiumItemUpsellPanel
{
    public enum UpsellFocus
    {
        Energy,
        Premium,
        
        ExpiringMonthlyPremium
    }

    /// <summary>
    /// Until Init runs, this holds the enum default, Energy.
    /// </summary>
    private UpsellFocus m_upsellFocus;
    private string m_minigame;

    public void Init(UpsellFocus _upsellFocus, IAction _onEternalHeartPurchased, string _minigame)
    {
        Setup("EternalHeartUpsellPanel", ShopPanel.Type.EternalHeartUpsell, AbstractUpsellPanel.Type.EternalHeart
              , "FreePass", _onEternalHeartPurchased, AbstractUpsellPanel.PurchaseType.IAP, AbstractUpsellPanel.DescrFormat.Double);
        m_upsellFocus = _upsellFocus;
        m_minigame = _minigame;
    }

    protected override string GetTitleLemma()
    {
        switch (m_upsellFocus)
        {
            case UpsellFocus.Energy:
                return "eternal_upsell_panel_energy_title";
            case UpsellFocus.Premium:
                return "eternal_upsell_panel_premium_title";
            case UpsellFocus.ExpiringMonthlyPremium:
                return "eternal_upsell_panel_exp_monthly_premium_title";
        }
        
        throw new ArgumentOutOfRangeException();
    }

    protected override ValleRia.Utils.IPair<string, string> GetDescriptionLemmas()
    {
        string lemma1, lemma2;
        switch (m_upsellFocus)
        {
            // Energy and Premium use the same premium description keys; only their titles differ.
            case UpsellFocus.Energy:
                lemma1 = "eternal_upsell_panel_premium_desc_1";
                lemma2 = "eternal_upsell_panel_premium_desc_2";
                break;

            case UpsellFocus.Premium:
                lemma1 = "eternal_upsell_panel_premium_desc_1";
                lemma2 = "eternal_upsell_panel_premium_desc_2";
                break;

            case UpsellFocus.ExpiringMonthlyPremium:
                lemma1 = "eternal_upsell_panel_exp_monthly_premium_desc_1";
                lemma2 = "eternal_upsell_panel_exp_monthly_premium_desc_2";
                break;
            
            default:
                throw new ArgumentOutOfRangeException();
        }

        return new ValleRia.Utils.Pair<string, string>(lemma1, lemma2);
    }

    public override string FullPanelID
    {
        get
        {
            // Example: with minigame "X" the result is PanelID followed by "_X". A null minigame
            // leaves PanelID unchanged.
            return (m_minigame != null) ? PanelID + "_" + m_minigame : PanelID;
        }
    }

    public override IAction GetOpenAction()
    {
        // Reopening passes the stored focus and purchase callback; the remaining arguments are
        // null.
        return ZENLALIA.Flow.ShopActionFactory.CreateShowEternalHeartUpsellPanel
            (m_upsellFocus, OnPurchaseComplete, null, null, null);
    }
}
