/*
 * Shows a daily boost panel in one of three variants; InitializeCustom's setup steps read that
 * variant to pick which buttons are visible and which translated title, description and button
 * labels are shown. Button handlers are bound to callbacks by method name. A successful Facebook
 * or Google sign-in takes the same path as the yes button: it starts the daily boost at once, then
 * closes the panel. The shared m_closing flag marks that the panel's own buttons asked to close,
 * which lets CanClose allow a close it would otherwise refuse in the PlayTodaysBoost and
 * TryDailyBoost variants.
 */
using ZENLALIA;
using ZENLALIA.Flow;
using ValleRia.Actions;
using UnityEngine;

/// <summary>
/// Panel is responsible for activating daily boost with connect to social network.
/// </summary>
public class DBTryPanel : AbstractPanel {
    #region Private members
    private const string SND_WOODEN_PANEL_OPEN = "SND_WOODEN_PANEL_OPEN";
    private const string SND_WOODEN_PANEL_CLOSE = "SND_WOODEN_PANEL_CLOSE";
    
    private UITable         m_footerTable;
    private UIButton        m_fbBtn;                                        //Connect to FB button.
    private UIButton        m_googleBtn;                                    //Google+ button.
    private UIButton        m_yesBtn;                                       //Activate DB at once button.
    private UIButton        m_noBtn;                                        //Close (cancel) panel button.
    private UIButton        m_solidBGButton;                                //Close panel on solid background tap button.
    private UILabel         m_title;                                        //Panel title.
    private UILabel         m_descr;                                        //Panel description.
    private Variant         m_variant;                                      //Variant of the panel.
    /// <summary>
    /// Captured once in SetupReferences and passed to RepositionTableElements on every table
    /// reposition, so the original position stays the reference point.
    /// </summary>
    private Vector3         m_initialFooterPos;                             //Footer elements table initial transform.position.
    /// <summary>
    /// Set only by CloseNow and never cleared here; once true, CanClose returns true whatever the
    /// variant is.
    /// </summary>
    private bool            m_closing;                                      //Whether is closing or not. If, last state - need to force ignore close restrictions.

    public enum Variant {TryDailyBoost,                                     //User thinks that he've been blocked, but it's only signing out. He can sign in and try DB again.
                  SignInToPlayDB,                                           //User never signed in but activated DB. He must sign in to use it.
                  PlayTodaysBoost}                                          //User activated DB for this day and just forgot about that. He can sign in and kick it off at once.
    #endregion
    
    #region Public methods
    /// <summary>
    /// The variant is stored before InitPanel because UpdateControls switches on m_variant.
    /// </summary>
    public void Initialize(Variant _variant) {
        m_variant = _variant;
        SoundManager.instance.PlaySoundOnce(SND_WOODEN_PANEL_OPEN);
        InitPanel();
    }
    #endregion

    #region Overriders
    protected override void InitializeCustom() {
        SetupReferences();
        UpdateControls();
        SetupHandlers();
    }
    private void SetupReferences(){
        // The footer table's reposition callback is set before its local position is recorded as
        // m_initialFooterPos.
        var footer = transform.Find("footer_widget/footer_tbl");
        m_footerTable = footer.GetComponent<UITable>();
        m_footerTable.onReposition = RepositionFooterElements;
        m_initialFooterPos = m_footerTable.transform.localPosition;

        m_fbBtn = footer.Find("fb_btn").GetComponent<UIButton>();
        // The Google button comes from SignInPanelUtils rather than a Find call, and the returned
        // button is the one that is later hidden and given a handler.
        m_googleBtn = SignInPanelUtils.UpdateGoogleSignInButton(m_footerTable.transform);
        m_yesBtn = footer.Find("yes_btn").GetComponent<UIButton>();
        m_noBtn = footer.Find("no_btn").GetComponent<UIButton>();
        m_solidBGButton = transform.Find("solidBlackFullScreenBG").GetComponent<UIButton>();
        m_title = transform.Find("bg/title_lbl").GetComponent<UILabel>();
        m_descr = transform.Find("bg/descr_lbl").GetComponent<UILabel>();
    }
    /// <summary>
    /// Worked cases: TryDailyBoost hides Facebook and Google and relabels yes with "btnTry";
    /// SignInToPlayDB hides yes and leaves only the sign-in buttons; PlayTodaysBoost hides the
    /// sign-in buttons and relabels yes with "btnPlay". Titles and button labels are upper-cased
    /// with ToUpperInvariant, so the result does not depend on the device's culture.
    /// </summary>
    private void UpdateControls() {
        switch(m_variant) {
            case Variant.TryDailyBoost:
                m_fbBtn.gameObject.SetActive(false);
                m_googleBtn.gameObject.SetActive(false);
                m_noBtn.gameObject.SetActive(false);
                m_title.text = TextManager.Translate("dailyboost_upsell_panel_title").ToUpperInvariant();
                m_descr.text = TextManager.Translate("dailyboost_upsell_panel_descr");
                m_yesBtn.GetComponentInChildren<UILabel>().text = TextManager.Translate("btnTry").ToUpperInvariant();
                break;
            case Variant.SignInToPlayDB:
                m_yesBtn.gameObject.SetActive(false);
                m_noBtn.gameObject.SetActive(false);
                m_title.text = TextManager.Translate("dailyboost_upsell_panel_title_signInRequired").ToUpperInvariant();
                m_descr.text = TextManager.Translate("dailyboost_upsell_panel_descr_signInRequired");
                break;
            case Variant.PlayTodaysBoost:
                m_noBtn.gameObject.SetActive(false);
                m_fbBtn.gameObject.SetActive(false);
                m_googleBtn.gameObject.SetActive(false);
                m_title.text = TextManager.Translate("dailyboost_upsell_panel_title_playTodaysBoost").ToUpperInvariant();
                m_descr.text = TextManager.Translate("dailyboost_upsell_panel_descr_playTodaysBoost");
                m_yesBtn.GetComponentInChildren<UILabel>().text = TextManager.Translate("btnPlay").ToUpperInvariant();
                break;

        }

        // This check runs after the switch, so it hides the Google button in every variant,
        // including SignInToPlayDB.
        if(!ZENLALIASocialUtils.IsGoogleSignInSupported()) {
           m_googleBtn.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// EventDelegate binds by method-name string, so renaming any of these private callbacks would
    /// silently break its button.
    /// </summary>
    private void SetupHandlers(){
        m_fbBtn.onTouchOff.Add(new EventDelegate(this, "OnFBConnectPressed"));
        m_googleBtn.onTouchOff.Add(new EventDelegate(this, "OnGoogleConnectPressed"));
        m_yesBtn.onTouchOff.Add(new EventDelegate(this, "OnTryPressed"));
        m_noBtn.onTouchOff.Add(new EventDelegate(this, "OnCancelPressed"));
        m_solidBGButton.onTouchOff.Add(new EventDelegate(this, "OnClosePressed"));
    }
    protected override void DisableCustom() {}
    protected override void OnCloseCustom() {}
    protected override void EnableCustom() {}
    protected override PanelActions DefaultActionPack {
        get {
            return new PanelActions();
        }
    }
    public override string PanelID {
        get {
            return "DailyBoostUpsellPanel";
        }
    }
    #endregion
    
    #region Callbacks
    /// <summary>
    /// A background tap closes the panel only in SignInToPlayDB; in the other two variants it does
    /// nothing, and the user must use a shown button.
    /// </summary>
    private void OnClosePressed() {
        if(m_variant == Variant.SignInToPlayDB) {
            SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN); 
            ZENLALIAAnalytics.instance.UpsellPanelResponseAbort("DailyBoostUpsellPanel");
            CloseNow();
        }
    }
    /// <summary>
    /// On success the login helper calls OnConnectSuccess, which runs OnTryPressed, so signing in
    /// both starts the boost and closes the panel.
    /// </summary>
    private void OnFBConnectPressed() {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN); 
        ZENLALIAAnalytics.instance.ConnectToFacebook(string.Format("UpsellPanel:{0}", "FBConnect"));
        ACBFBLumHelper.Instance.Login(OnConnectSuccess, OnFBConnectFailure);
    }   
    private void OnGoogleConnectPressed() {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN); 
        ZENLALIAAnalytics.instance.ConnectToGoogle(string.Format("UpsellPanel:{0}", "GoogleConnect"));
        ZENLALIAGoogleAccountHelper.Instance.Login( OnConnectSuccess, OnGoogleConnectFailure );
    }
    /// <summary>
    /// CloseNow is used instead of a plain Close because CanClose refuses to close in
    /// PlayTodaysBoost and TryDailyBoost unless m_closing is set.
    /// </summary>
    private void OnTryPressed() {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN); 
        ZENLALIAAnalytics.instance.UpsellPanelResponseConvert("DailyBoostUpsellPanel");
        ZENLALIAAnalytics.instance.TryFeatureForFree("DailyBoost");
        ActionFactory.CreateStartDailyBoostAtOnce().Execute();
        CloseNow();
    }
    private void OnCancelPressed() {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN); 
        ZENLALIAAnalytics.instance.UpsellPanelResponseAbort("DailyBoostUpsellPanel");
        CloseNow();
    }
    #endregion
    
    #region Internal methods
    private void OnConnectSuccess() {
        OnTryPressed();     //Just call OK.
    }
    /// <summary>
    /// Only a notification is shown; the panel stays open so the user can try signing in again.
    /// </summary>
    private void OnFBConnectFailure() {
        ActionFactory.CreateShowNotificationPanel(
                        TextManager.Translate("fbConnectionFailure"),
                        TextManager.Translate("btnOK")).Execute();
    }    
    private void OnGoogleConnectFailure( string _error ) {}
    private void CloseNow() {
        m_closing = true;
        Close("auto");
    }
    /// <summary>
    /// Example: a close request in PlayTodaysBoost with m_closing false returns false and the panel
    /// stays open; the same request in SignInToPlayDB returns true.
    /// </summary>
    protected override bool CanClose() {
        if(m_closing) {
            return true;
        } else {
            return !(m_variant == Variant.PlayTodaysBoost || m_variant == Variant.TryDailyBoost);
        }
    }
    /// <summary>
    /// Runs as the footer table's onReposition callback and lays out its elements relative to the
    /// stored initial position, not the table's current one.
    /// </summary>
    private void RepositionFooterElements() {
        RepositionTableElements(m_footerTable, m_initialFooterPos);
    }
    #endregion
}
