/*
 * Shows a sign-in prompt with Facebook and Google login buttons and reports the outcome through
 * two actions supplied by the caller. Initialize stores those actions, plays the opening sound and
 * starts the panel's own initialization. InitializeCustom then finds the widgets, fills in their
 * texts and attaches the touch handlers. Each login button starts that provider's login. Every
 * result closes the panel and then runs the success or failure action, and a failure also shows a
 * notification.
 */
using System;
using ZENLALIA;
using ValleRia.Actions;

public class SignInPanel : AbstractPanel {
	// Sound names
	private const string SND_WOODEN_PANEL_OPEN = "SND_WOODEN_PANEL_OPEN";
	private const string SND_WOODEN_PANEL_CLOSE = "SND_WOODEN_PANEL_CLOSE";

	private UITable m_footerTable = null;
	private UIButton m_fbBtn = null;
	private UIButton m_googleBtn = null;

	private UIButton m_solidBGButton = null;
	
	private UILabel m_title;
	private UILabel m_descr;

	private UnityEngine.Vector3 m_initialFooterPos;

	private IAction m_onSuccess;
	private IAction m_onFailure;

	/// <summary>
	/// Call this before the panel is used. The stored actions are later executed without a null
	/// check, so a null action would throw when a login finishes.
	/// </summary>
	public void Initialize(IAction _onSuccess, IAction _onFailure) {
		// Set callbacks
		m_onSuccess = _onSuccess;
		m_onFailure = _onFailure;

		// Play nice effect when opening panel
		SoundManager.instance.PlaySoundOnce(SND_WOODEN_PANEL_OPEN);

		// Call panel internal initialization
		InitPanel();
	}


	/// <summary>
	/// The order matters. UpdateControls and SetupHandlers dereference the widgets that
	/// SetupReferences looks up, so running them earlier would throw.
	/// </summary>
	protected override void InitializeCustom () {
		// Startup steps
		SetupReferences();
		UpdateControls();
		SetupHandlers();
	}

	// Setup references to UI elements being used by this panel
	private void SetupReferences () {
		// Footer
		UnityEngine.Transform footerContainer = transform.Find("footer_widget/footer_tbl");
		m_footerTable = footerContainer.GetComponent<UITable>();
		// The footer's starting local position is saved so that RepositionFooterElements can lay
		// the table out relative to it each time it repositions.
		m_initialFooterPos = footerContainer.localPosition;
		
		m_footerTable.onReposition = RepositionFooterElements;
		
		// Buttons
		m_fbBtn = footerContainer.Find("fb_btn").GetComponent<UIButton>();
		// Which of the two Google buttons is used depends on the GPGS preference; the other button
		// is hidden.
		m_googleBtn = SignInPanelUtils.UpdateGoogleSignInButton(footerContainer);

		m_solidBGButton = transform.Find("solidBlackFullScreenBG").GetComponent<UIButton>();
		
		m_title = transform.Find("bg/title_lbl").GetComponent<UILabel>(); 
		m_descr = transform.Find("bg/descr_lbl").GetComponent<UILabel>();
	}

	// Setup controls with proper values
	private void UpdateControls() {
		m_title.text = TextManager.Translate("SignIn_panel_title").ToUpperInvariant();
		m_descr.text = TextManager.Translate("SignIn_panel_descr");

		// Footer
		m_fbBtn.GetComponentInChildren<UILabel>().text = TextManager.Translate("btnConnect").ToUpperInvariant();
		m_googleBtn.GetComponentInChildren<UILabel>().text = TextManager.Translate("btnSignIn").ToUpperInvariant();

		// When Google sign-in is unsupported, the button is only hidden; SetupHandlers still
		// attaches its handler.
		if (!ZENLALIASocialUtils.IsGoogleSignInSupported()) {
			m_googleBtn.gameObject.SetActive(false);
		}
	}
	
	private void SetupHandlers() {
		m_fbBtn.onTouchOff.Add(new EventDelegate(this, "OnFBConnectPressed"));
		m_googleBtn.onTouchOff.Add(new EventDelegate(this, "OnGoogleSignInPressed"));
		
		// Touching the full-screen background dismisses the panel through OnClose rather than
		// through either login callback.
		m_solidBGButton.onTouchOff.Add(new EventDelegate(this, "OnClose"));
	}


	protected override void DisableCustom() {
	}

	protected override void OnCloseCustom() {}
	protected override void EnableCustom() {}
	protected override ZENLALIA.Flow.PanelActions DefaultActionPack { get { return new ZENLALIA.Flow.PanelActions(); } }
	public override string PanelID { get { return "SignInPanel"; } }

	private void OnFBConnectPressed() {
		SoundManager.instance.PlaySoundOnce( GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN );

		ZENLALIAAnalytics.instance.ConnectToFacebook("SignInPanel");
		ACBFBLumHelper.Instance.Login(OnFBConnectSuccess, OnFBConnectFailure);
	}
	
	private void OnGoogleSignInPressed() {
		SoundManager.instance.PlaySoundOnce( GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN );
		
		ZENLALIAAnalytics.instance.ConnectToGoogle("SignInPanel");
		// On a Google error, the failure action runs first, then a notification shows the
		// translated failure text followed by the raw error string.
		ZENLALIAGoogleAccountHelper.Instance.Login(OnGoogleConnectSuccess, (string error) => {
			OnGoogleConnectFailure();
			ZENLALIA.Flow.ActionFactory.CreateShowNotificationPanel(TextManager.Translate("googleConnectionFailure") + " " + error, TextManager.Translate("btnOK") ).Execute();
		});
	}

	private void OnGoogleConnectSuccess() {
		Close("auto");
		m_onSuccess.Execute();
	}
	
	/// <summary>
	/// This shows no message itself; the Google error lambda shows the notification after calling
	/// it.
	/// </summary>
	private void OnGoogleConnectFailure() {
		Close("auto");
		m_onFailure.Execute();
	}

	private void OnFBConnectSuccess() {
		Close("auto");
		m_onSuccess.Execute();
	}

	/// <summary>
	/// The panel closes before the notification appears, and the failure action runs last.
	/// </summary>
	private void OnFBConnectFailure() {
		Close("auto");
		ZENLALIA.Flow.ActionFactory.CreateShowNotificationPanel(
				TextManager.Translate("fbConnectionFailure"),
				TextManager.Translate("btnOK"))
			.Execute();
		m_onFailure.Execute();
	}

	private void RepositionFooterElements() {
		AbstractPanel.RepositionTableElements(m_footerTable, m_initialFooterPos);
	}
}

public static class SignInPanelUtils {
	/// <summary>
	/// Shows exactly one Google button and returns it. For example, when GPGS is preferred,
	/// gpgs_btn is activated and returned and gsignin_btn is deactivated.
	/// </summary>
	public static UIButton UpdateGoogleSignInButton(UnityEngine.Transform _footerTable)	{
		bool gpgsPref = ZENLALIASocialUtils.PreferGPGSOverGogleSignIn;
		string targetOption = gpgsPref ? "gpgs_btn" : "gsignin_btn";
		UIButton targetGoogleButton = _footerTable.Find(targetOption).GetComponent<UIButton>();

		_footerTable.Find("gpgs_btn").GetComponent<UIButton>().gameObject.SetActive(gpgsPref);
		_footerTable.Find("gsignin_btn").GetComponent<UIButton>().gameObject.SetActive(!gpgsPref);
		return targetGoogleButton;
	}
}
