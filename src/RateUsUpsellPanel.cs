/*
 * Shows a rate-us prompt whose description depends on whether the player has rated before, and
 * closes on either answer before running that answer's optional action. Initialize stores the flag
 * and actions, finds the widgets, attaches the handlers and then calls InitPanel; the close action
 * runs from OnCloseCustom.
 */
using UnityEngine;
using ValleRia.Actions;
using ZENLALIA.Flow;
using ZENLALIA;

public class RateUsUpsellPanel : AbstractPanel 
{
	//Components
	private UILabel m_descrLabel;

	private UIButton m_solidBGButton;
	private UIButton m_yesButton;
	private UIButton m_noButton;

	private bool m_ratedBefore;

	private IAction m_onYesTouched;
	private IAction m_onNoTouched;
	private IAction m_onPanelClosed;

	public override string PanelID
	{
		get{ return "RateUsUpsellPanel"; }
	}

	public void Initialize(bool _ratedBefore, IAction _onYesTouched, IAction _onNoTouched, IAction _onPanelClosed)
	{
		m_ratedBefore = _ratedBefore;
		m_onYesTouched = _onYesTouched;
		m_onNoTouched = _onNoTouched;
		m_onPanelClosed = _onPanelClosed;
		// The flag and the description label, which InitializeCustom reads, are both in place
		// before InitPanel runs.
		SetupReferences();
		SetupHandlers();
		InitPanel();
	}

	protected override void InitializeCustom()
	{
		string descriptionTranslationID = m_ratedBefore ? "rate_us_again_upsell_panel_desc" : "rate_us_upsell_panel_desc";
		m_descrLabel.text = TextManager.Translate(descriptionTranslationID);
	}

	protected override void DisableCustom()
	{

	}

	protected override void OnCloseCustom()
	{
		if(m_onPanelClosed != null) m_onPanelClosed.Execute();
	}

	protected override void EnableCustom()
	{

	}

	protected override PanelActions DefaultActionPack
	{
		get 
		{ 
			return new PanelActions();
		}
	}


	private void SetupReferences()
	{
		//background blocker (and permanent parent)
		m_solidBGButton = transform.Find("solidBlackFullScreenBG").GetComponent<UIButton>();
		m_descrLabel = transform.Find("rate-us_widget").Find("desc_lbl").GetComponent<UILabel>();

		m_yesButton = transform.Find("rate-us_widget").Find("response-yes_btn").GetComponent<UIButton>();
		m_noButton = transform.Find("rate-us_widget").Find("response-no_btn").GetComponent<UIButton>();
	}

	private void SetupHandlers(){
		
		// The handlers are bound by method name, so renaming the touch methods breaks them
		// silently.
		m_yesButton.onTouchOff.Add ( new EventDelegate (this, "OnYesBtnTouched"));
		m_noButton.onTouchOff.Add ( new EventDelegate (this, "OnNoBtnTouched"));
	}

	private void OnYesBtnTouched()
	{
		SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
		// Close is requested before the yes action executes, and a null action is skipped.
		OnClose();

		if(m_onYesTouched != null) m_onYesTouched.Execute();
	}

	private void OnNoBtnTouched()
	{
		SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
		OnClose();

		if(m_onNoTouched != null) m_onNoTouched.Execute();
	}
}
