/*
 * Shows a yes/no prompt whose three outcomes are passed in as actions. Initialize must run before
 * the panel is used, because it also finds the child buttons and wires their handlers. Tapping yes
 * or no plays the wooden click sound, closes the panel and then runs the matching action. Tapping
 * the full-screen background only closes the panel, and closing runs the panel-closed action
 * through OnCloseCustom.
 */
using UnityEngine;
using ZENLALIA.Flow;
using ValleRia.Actions;

public class SurveyUpsellPanel: AbstractPanel {
    #region members
    private UIButton m_solidBGButton;
    private UIButton m_yesButton;
    private UIButton m_noButton;
    private IAction m_onYesTouched;
    private IAction m_onNoTouched;
    private IAction m_onPanelClosed;
    #endregion

    #region Public

    /// <summary>
    /// Any of the three actions may be null. Each place that runs one checks for null and skips it.
    /// </summary>
    public void Initialize(IAction _onYesTouched, IAction _onNoTouched, IAction _onPanelClosed) {
        m_onYesTouched = _onYesTouched;
        m_onNoTouched = _onNoTouched;
        m_onPanelClosed = _onPanelClosed;
        SetupReferences();
        SetupHandlers();
        InitPanel();
    }
    #endregion

    #region Abstract overrides
    protected override void InitializeCustom() {}
    protected override void DisableCustom() {}
    protected override void OnCloseCustom() {
        if(m_onPanelClosed != null)
            m_onPanelClosed.Execute();
    }
    protected override void EnableCustom() {}
    protected override PanelActions DefaultActionPack {
        get { return new PanelActions(); }
    }
    #endregion

    #region Private

    private void SetupReferences() {
        m_solidBGButton = transform.Find("solidBlackFullScreenBG").GetComponent<UIButton>();
        Transform widget = transform.Find("content_widget");
        m_yesButton = widget.Find("response-yes_btn").GetComponent<UIButton>();
        m_noButton = widget.Find("response-no_btn").GetComponent<UIButton>();
    }
    private void SetupHandlers() {
        // EventDelegate binds these handlers by method name, so renaming OnYesBtnTouched,
        // OnNoBtnTouched or OnClose breaks the bindings.
        m_yesButton.onTouchOff.Add(new EventDelegate(this, "OnYesBtnTouched"));
        m_noButton.onTouchOff.Add(new EventDelegate(this, "OnNoBtnTouched"));
        m_solidBGButton.onTouchOff.Add(new EventDelegate(this, "OnClose"));
    }
    private void OnYesBtnTouched() {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
        // The panel is closed first, and the yes action runs after the close.
        OnClose();
        if(m_onYesTouched != null)
            m_onYesTouched.Execute();
    }

    private void OnNoBtnTouched() {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
        OnClose();
        if(m_onNoTouched != null)
            m_onNoTouched.Execute();
    }

    #endregion

    #region IPanel Members

    public override string PanelID {
        get { return "SurveyUpsellPanel"; }
    }
    #endregion
}
