/*
 * Fills the unlucky 13 promo panel from the promo's content each time the panel is enabled,
 * upper-casing the title and button texts. Its two buttons map to the campaign's button-1 and
 * button-2 actions. Both handlers run their action before closing the panel.
 */
using System.Collections.Generic;
using ZENLALIA.PromoCampaigns;

public class Unlucky13PromoPanel: AbstractPromoPanel {
    #region Constructors
    #endregion

    #region IPanel Members
    public override string PanelID {
        get { return "Unlucky13PromoPanel"; }
    }
    #endregion

    #region AbstractPromoPanel
    protected override void EnableCustom() {
        base.EnableCustom();
        TitleLabel.text = PromoContentHelper.GetTitle(Promo, "unlucky13_promo_panel_title").ToUpperInvariant();
        // Two description keys are passed, and the first two returned lines fill the two labels,
        // one per label.
        IList<string> lines = PromoContentHelper.GetDescriptions(Promo, "unlucky13_tokens_promo_panel_desc_1", "unlucky13_tokens_promo_panel_desc_2");
        DescrLabel1.text = lines[0];
        DescrLabel2.text = lines[1];
        YesButton.GetComponentInChildren<UILabel>().text = PromoContentHelper.GetButton1Text(Promo, "btnGo").ToUpperInvariant();
        m_buttonNo.GetComponentInChildren<UILabel>().text = PromoContentHelper.GetButton2Text(Promo, "btnNoThanks").ToUpperInvariant();
    }

    // The no handler is added once with the references, so each touch runs the button-2 action
    // once.
    protected override void SetupReferencesCustom() {
        // The no button is found under the footer table as btn_no, while the yes button comes from
        // the base panel.
        m_buttonNo = FooterTable.transform.Find("btn_no").GetComponent<UIButton>();
        m_buttonNo.onTouchOff.Add(new EventDelegate(this, "OnNoBtnTouched"));
    }

    protected override void OnYesBtnTouched() {
        EventPromoDisplayFactory.GetButton1Action(Promo).Execute();
        OnClose();
    }

    private void OnNoBtnTouched() {
        EventPromoDisplayFactory.GetButton2Action(Promo).Execute();
        OnClose();
    }
    #endregion

    #region members
    private UIButton m_buttonNo;
    #endregion
}
