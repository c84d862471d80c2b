/*
 * Base for promo popups built around a PromoEvent. Initialize checks ShouldShow, resolves child
 * widgets by name, binds the background and yes-button handlers, and then hands off to
 * AbstractPanel.InitPanel. Subclasses supply OnYesBtnTouched and reach the resolved widgets
 * through protected properties. An optional expiration widget with a countdown roller may be
 * missing. The footer table is re-centred against its starting position each time it repositions.
 */
using System;
using ZENLALIA;
using ZENLALIA.Flow;
using ValleRia.Logging;
using ValleRia.Localization;
using ValleRia.PromoCampaigns;
using ValleRia.Utils.String;
using UnityEngine;

public abstract class AbstractPromoPanel : AbstractPanel {

    UILabel m_titleLabel;
    UILabel m_descrLabel1;
    UILabel m_descrLabel2;
    UIButton m_solidBGButton;
    UIButton m_btn;
    UITable m_footerTable;
    UIWidget m_expirationWidget;
    LongTimeRollerPanel m_eventCountdown;

    PromoEvent m_promo;
    Vector3 m_initialFooterPos;

    protected abstract void OnYesBtnTouched();

    public void Initialize(PromoEvent _event) {
        SoundManager.instance.PlaySoundOnce("SND_WOODEN_PANEL_OPEN");

        m_promo = _event;

        // When the state is invalid, the panel closes before any reference, handler or InitPanel
        // step runs, so no widget lookup happens.
        if (!ShouldShow) {
            ValleRia.Logging.Logger.Error(string.Format("The promo panel for {0} was shown, but its state is invalid. The panel will now close.", m_promo.EventID));
            Close("auto_invalidState");
            return;
        }

        // References must be resolved first because InitPanel calls EnableCustom, which uses m_btn
        // and m_expirationWidget.
        SetupReferences();
        SetupHandlers();

        InitPanel();
    }

    protected virtual bool ShouldShow {
        get {
            return true;
        }
    }

    #region implemented abstract members of AbstractPanel

    protected override void InitializeCustom() {
        //Not used
    }

    protected override void EnableCustom() {
        // This runs on every enable. The expiration widget starts hidden, and subclasses show it
        // when they need it.
        m_btn.GetComponentInChildren<UILabel>().text = TextManager.Translate("btnGreat").ToUpperInvariant();
        HideElement(m_expirationWidget);
    }

    protected override void DisableCustom() {
    }

    protected override void OnCloseCustom() {
        SoundManager.instance.PlaySoundOnce("SND_WOODEN_PANEL_CLOSE");
    }

    protected override void OnHardwareBtnPressed() {
        // A back press goes through OnClose, so it is ignored while touches are filtered. It also
        // closes with no referrer instead of "back_button".
        OnClose();
    }

    protected override PanelActions DefaultActionPack {
        get {
            return new PanelActions();
        }
    }

    #endregion

    void SetupReferences() {
        m_solidBGButton = transform.Find("solidBlackFullScreenBG").GetComponent<UIButton>();
        Transform contentChild = transform.Find("content_widget");

        m_titleLabel = contentChild.Find("title_lbl").GetComponent<UILabel>();
        m_descrLabel1 = contentChild.Find("desc_lbl_1").GetComponent<UILabel>();
        m_descrLabel2 = contentChild.Find("desc_lbl_2").GetComponent<UILabel>();

        m_footerTable = contentChild.Find("footer_widget").Find("footer_tbl").GetComponent<UITable>();

        m_btn = m_footerTable.transform.Find("btn").GetComponent<UIButton>();

        // Transform.Find returns null for a missing child, and the chained GetComponent then
        // throws, which is caught here. The widget and the countdown can therefore stay null; only
        // the countdown stays null if the widget exists without its roller. ShowElement and
        // HideElement accept null.
        try {
            m_expirationWidget = m_footerTable.transform.Find("event-expiration").GetComponent<UIWidget>();
            m_eventCountdown = m_expirationWidget.transform.Find("time_long_roller_54").GetComponent<LongTimeRollerPanel>();
            m_eventCountdown.Initialize();
        }
        catch (Exception) { //means this child doesn't exist.
        }

        // This is captured before onReposition is hooked, so every reposition is computed from the
        // original footer position and not from an already shifted one.
        m_initialFooterPos = m_footerTable.transform.localPosition;
        m_footerTable.onReposition = RepositionFooter;

        SetupReferencesCustom();
    }

    virtual protected void SetupReferencesCustom() { }

    protected void ShowElement(MonoBehaviour _widget) {
        if (_widget == null)
            return;

        _widget.gameObject.SetActive(true);
    }

    protected void HideElement(MonoBehaviour _widget) {
        if (_widget == null)
            return;

        _widget.gameObject.SetActive(false);
    }

    void SetupHandlers() {
        // EventDelegate binds by method-name string, so renaming OnTouchedOutside or
        // OnYesBtnTouched requires changing these strings too.
        m_solidBGButton.onTouchOff.Add(new EventDelegate(this, "OnTouchedOutside"));
        m_btn.onTouchOff.Add(new EventDelegate(this, "OnYesBtnTouched"));
    }

    protected PromoEvent Promo {
        get {
            return m_promo;
        }
    }

    protected UILabel TitleLabel {
        get {
            return m_titleLabel;
        }
    }

    protected UILabel DescrLabel1 {
        get {
            return m_descrLabel1;
        }
    }

    protected UILabel DescrLabel2 {
        get {
            return m_descrLabel2;
        }
    }

    protected UIButton SolidBgButton {
        get {
            return m_solidBGButton;
        }
    }

    protected UIButton YesButton {
        get {
            return m_btn;
        }
    }

    protected UITable FooterTable {
        get {
            return m_footerTable;
        }
    }

    protected UIWidget ExpirationWidget {
        get {
            return m_expirationWidget;
        }
    }

    protected LongTimeRollerPanel EventCountdownRoller {
        get {
            return m_eventCountdown;
        }
    }

    virtual protected void OnTouchedOutside() {
        OnClose();
    }

    void RepositionFooter() {
        RepositionTableElements(m_footerTable, m_initialFooterPos);
    }
}
