/*
 * Shows a translated yes/no prompt panel. Yes closes it, records a convert response and opens the
 * URL stored in Vars under "meet_the_team_url"; No records an abort response and closes it.
 * Initialize must run first, since it looks up the child widgets, attaches the two touch handlers
 * and then calls InitPanel.
 */
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Flow;

public class MeetTheTeamPanel : AbstractPanel 
{
    public override string PanelID { get { return "MeetTheTeamPanel"; } }

    private UILabel m_titleLabel;
    private UILabel m_descrLabel1;
    private UILabel m_descrLabel2;
    private UIButton m_solidBGButton;
    private UIButton m_yesButton;
    private UIButton m_noButton;

    public void Initialize()
    {
        SetupReferences();
        SetupHandlers();
        InitPanel();   
    }

    private void SetupReferences()
    {
        // Each path must exist under this transform, or Find returns null and GetComponent throws.
        m_solidBGButton = transform.Find("solidBlackFullScreenBG").GetComponent<UIButton>();
        m_titleLabel = transform.Find("content_widget").Find("title_lbl").GetComponent<UILabel>();
        m_descrLabel1 = transform.Find("content_widget").Find("desc_lbl_1").GetComponent<UILabel>();
        m_descrLabel2 = transform.Find("content_widget").Find("desc_lbl_2").GetComponent<UILabel>();
        m_yesButton = transform.Find("content_widget").Find("response-yes_btn").GetComponent<UIButton>();
        m_noButton = transform.Find("content_widget").Find("response-no_btn").GetComponent<UIButton>();
    }

    protected override void InitializeCustom()
    {
        // Only the title is upper-cased, using the invariant culture.
        m_titleLabel.text = TextManager.Translate("meet_the_team_panel_title").ToUpperInvariant();
        m_descrLabel1.text = TextManager.Translate("meet_the_team_panel_desc_1");
        m_descrLabel2.text = TextManager.Translate("meet_the_team_panel_desc_2");
    }

    protected override void DisableCustom()
    {

    }

    protected override void OnCloseCustom()
    {

    }

    protected override void EnableCustom()
    {
    }

    protected override PanelActions DefaultActionPack
    {
        get
        {
            // No default Actions
            return new PanelActions();
        }
    }

    private void SetupHandlers()
    {
        // Handlers are bound by method name, so these strings must match the methods below.
        m_yesButton.onTouchOff.Add(new EventDelegate(this, "OnYesBtnTouched"));
        m_noButton.onTouchOff.Add(new EventDelegate(this, "OnNoBtnTouched"));
    }

    private void OnYesBtnTouched()
    {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
        OnClose(); 
        ZENLALIA.ZENLALIAAnalytics.instance.UpsellPanelResponseConvert("MeetTheTeamPanel");
        // The URL is read from Vars on each Yes press.
        Application.OpenURL(Vars.i.GetString("meet_the_team_url"));
    }

    private void OnNoBtnTouched()
    {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
        ZENLALIA.ZENLALIAAnalytics.instance.UpsellPanelResponseAbort("MeetTheTeamPanel");
        OnClose(); 
    }

}
