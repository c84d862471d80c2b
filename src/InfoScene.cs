/*
 * Drives the info screen: it wires six social and support buttons plus a close button to handlers,
 * fills the credits label from a per-language text asset with app, session and user details
 * substituted in, and sends Back or Close to the main menu. Most outward actions go through
 * CallActionWithConnectionCheck, which wraps them in a connection-based action. The Credits
 * handler hides the settings controls until the credits screen reports it has closed. Store setup
 * for restoring purchases is guarded by ShouldActivateRestoreIAPS, and OnDisable destroys that
 * client if one was made.
 */
using UnityEngine;
using System.Collections;
using ZENLALIA;
using ValleRia;
using ValleRia.Core;
using ValleRia.Sharing;
using ZENLALIA.Scenes;
using ValleRia.Logging;

public class InfoScene : GraphicLayer
{	
	public CreditsScene creditsScreen;
	public SettingsScene settingsScreen;
	public GameObject optionsScreen;
	
	public GameObject btnRestoreIAP;

	public UIButton[] buttons;
	public UIButton closeButton;

	private ZENLALIA.Store.StoreClient m_storeClient;
	private int kTagLogout = 1;

	private bool[] enabledButtons = new bool[] { true, true, true, true, true, true, true, true, true, true };
	private string[] GIFT_RESOURCES =
		new string[]{"FacebookLike", "TwitterFollow", "WatchCredits", "RateGame", "FeedbackSurvey"};

	/// <summary>
	/// Values index into buttons, from LikeUs 0 through ReportIssue 5, so buttons needs at least
	/// six entries in this order or SetupButtonHandlers wires the wrong button or throws.
	/// </summary>
	private enum button { LikeUs, SendLove, FollowUs, Credits, GiveFeedback, ReportIssue }

	void Start()
	{
		OnSceneStarted();
		SetupButtonHandlers();
		CheckActivateRestoreIAPsBtn();
		isTouchEnabled = true;

		// The credits text loads asynchronously from a path built from the current language, so
		// language X gives Common/bbcode/X/credits, and it lands in the credits screen's label
		// when the load finishes.
		StartCoroutine(LoadCreditsFile("Common/bbcode/" + TextManager.GetCurrentLanguage() + "/credits",creditsScreen.text));
	}

	/// <summary>
	/// ShouldActivateRestoreIAPS returns false, so as written this block is skipped, the restore
	/// button keeps whatever state the scene gave it and m_storeClient stays null.
	/// </summary>
	void CheckActivateRestoreIAPsBtn() {
		if (ShouldActivateRestoreIAPS) {
			ZENLALIAConnection.Instance.EnteringStore();
			btnRestoreIAP.SetActive(true);
			m_storeClient = new ZENLALIA.Store.StoreClient(ZENLALIA.Store.StoreActionProviderFactory.GetSettingsStoreProvider(gameObject), new ZENLALIA.Store.SimpleStoreIAPPolicy(true, !AppConfig.LuminusOfflineOnly), ValleRia.Application.ServicesByID.GetService<ValleRia.Network.Connectivity.IBroadcastingDetector>("luminus_connectivity_detector"));
			
			m_storeClient.EnableIAPs();
			ACBIAPHelper.Instance.CheckForIncompleteIAPs();
		}
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
		OnSceneDisabled();
		// m_storeClient exists only when CheckActivateRestoreIAPsBtn created it, hence the null
		// check.
		if (m_storeClient != null) {
			m_storeClient.Destroy();
		}
	}

	/// <summary>
	/// Handlers are bound by method name and fire on touch release; each call adds another delegate
	/// to the lists, so this runs once, from Start.
	/// </summary>
	void SetupButtonHandlers()
	{
		EventDelegate action;

		action = new EventDelegate(this, "OnLikeUsPressed");
		buttons[(int)button.LikeUs].onTouchOff.Add(action);

		action = new EventDelegate(this, "OnSendLovePressed");
		buttons[(int)button.SendLove].onTouchOff.Add(action);

		action = new EventDelegate(this, "OnFollowUsPressed");
		buttons[(int)button.FollowUs].onTouchOff.Add(action);

		action = new EventDelegate(this, "OnCreditsPressed");
		buttons[(int)button.Credits].onTouchOff.Add(action);

		action = new EventDelegate(this, "OnGiveFeedbackPressed");
		buttons[(int)button.GiveFeedback].onTouchOff.Add(action);

		action = new EventDelegate(this, "OnReportIssuePressed");
		buttons[(int)button.ReportIssue].onTouchOff.Add(action);

		action = new EventDelegate(this, "OnClosePressed");
		closeButton.onTouchOff.Add(action);
	}

	IEnumerator LoadTextFiles(string path, UILabel label)
	{
		ResourceRequest request = Resources.LoadAsync(path, typeof(TextAsset));
		while (!request.isDone)
		{
			yield return null;
		}

		if (request.asset != null) {
			label.text = (request.asset as TextAsset).text;
		}
	}

	/// <summary>
	/// After the asset finishes loading, the placeholders {appName}, {appVersion}, {sessionID},
	/// {userID} and {extra_info} are substituted; a missing asset leaves the label untouched.
	/// </summary>
	IEnumerator LoadCreditsFile(string path, UILabel label)
	{
		ResourceRequest request = Resources.LoadAsync(path, typeof(TextAsset));
		while (!request.isDone)
		{
			yield return null;
		}
		
		if (request.asset != null) {
			string contents = (request.asset as TextAsset).text;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(contents);

			var userID = Brimenex.Core.Luminus.Instance.UserToken;
			// An empty token is shown as "<blank>, last used: " followed by the last-used token,
			// so the credits still identify a user.
			if (userID == string.Empty)
			{
				userID = "<blank>, last used: " + Brimenex.Core.Luminus.Instance.UserTokenOrLastUsed;
			}

			sb.Replace( "{appName}", SW.AppHelper.AppName);
			sb.Replace( "{appVersion}",  SW.AppHelper.Version);
			sb.Replace( "{sessionID}",
				SW.AppHelper.SessionID.ToString() + ", " + SW.AppHelper.SessionUniqueID );
			sb.Replace( "{userID}", userID);
			
			// Starts with a newline, so outside developer mode {extra_info} becomes just that
			// newline, and inside it becomes a newline followed by the diagnostic lines.
			var extended_text = new System.Text.StringBuilder("\n");
			if (SW.AppHelper.DeveloperMode)
			{
				extended_text.AppendLine(" -- visible in dev mode only --");
				extended_text.AppendLine("Developer Mode");
				extended_text.AppendLine("Luminus initial mode: " + ZENLALIALumHelper.Instance.InitialConnectionMode);
				extended_text.AppendLine(", currently " + ZENLALIALumHelper.Instance.ConnectionMode);
				extended_text.AppendLine("Platform: " + SW.CurrentPlatformName + ", " + SW.CurrentPlatformMarketName);
				extended_text.AppendLine(AppCommon.IsPremiumVersion()? "Premium Version" : "Freemium version");
			}
			
			sb.Replace("{extra_info}", extended_text.ToString() );
			
			label.text = sb.ToString ();
		}
	}

	string GetRateGameLemma()
	{
		// When the runtime variable is unset or empty, the key becomes btnRateGame_love; otherwise
		// it is btnRateGame_ plus the suffix.
		var suffix = Brimenex.Core.Luminus.Instance.RuntimeEnvMgr.GetVar("ab_rate_game_lemma_suffix", string.Empty);
		if (string.IsNullOrEmpty(suffix))
			suffix = "love";

		return "btnRateGame_" + suffix;
	}

	void OnSendLovePressed()
	{
		// PlayButtonSound runs unconditionally, right after the connection-wrapped action has been
		// started.
		CallActionWithConnectionCheck(SendLove);
		PlayButtonSound();
	}

	void SendLove() 
	{

		// GetRateURL turns a null setting into an empty string, so the Length test covers both
		// missing and blank URLs.
		string url = GetRateURL();
		if (url.Length > 0) {

			Application.OpenURL(url);
			ZENLALIAAnalytics.instance.RateApp();
			ZENLALIALumHelper.Instance.CollectResource("RateGame");
			
		} else {
			ShowGenericAlert("Error: store page not found for this build");
		}
		
	}

	void OnGiveFeedbackPressed()
	{
		CallActionWithConnectionCheck(GiveFeedBack);
		PlayButtonSound();
	}

	void GiveFeedBack()
	{
		AppCommon.OpenFeedbackSurvey();
	}
	
	void OnReportIssuePressed()
	{
		CallActionWithConnectionCheck(ReportIssue);
		PlayButtonSound();
	}
	
	void ReportIssue()
	{
		Debug.Log("report issue pressed");

		// If no email sharer is available, the message is skipped but the analytics event is still
		// recorded.
		var email = ValleRia.Core.SW.SharerFactory.GetSharer("email");
		if (email != null) {
			email.Share(AppCommon.instance.GetReportIssueMessage());
		}

		ZENLALIAAnalytics.instance.ReportIssue();
	}

	void OnLikeUsPressed()
	{
		CallActionWithConnectionCheck(LikeUs);
		PlayButtonSound();
	}
	
	void LikeUs()
	{
		Application.OpenURL(Vars.i.GetString("info_te_facebook_url"));
		ZENLALIAAnalytics.instance.FacebookPage();
		ZENLALIALumHelper.Instance.CollectResource("FacebookLike");
	}

	void OnFollowUsPressed()
	{
		CallActionWithConnectionCheck(FollowUs);
		PlayButtonSound();
	}

	void FollowUs()
	{
		Application.OpenURL(Vars.i.GetString("info_te_tweeter_url"));
		ZENLALIAAnalytics.instance.TwitterPage();
		ZENLALIALumHelper.Instance.CollectResource("TwitterFollow");
	}

	void OnCreditsPressed()
	{
		// The settings sliders and the flag container stay hidden while the credits are showing;
		// the callback given to Show turns them back on.
		EnableSettingsControls(false);
		creditsScreen.Show(new ValleRia.Actions.DelegateAction( () => {
			EnableSettingsControls(true);
		} ));
		ZENLALIALumHelper.Instance.CollectResource("WatchCredits");

		PlayButtonSound();
	}

	string GetMoreGamesURL()
	{
		string url = AppCommon.GetMarketSpecificVar("appstore_page_url");
		// Both null and empty map to string.Empty; any other value is returned unchanged.
		return url == null || url == string.Empty? string.Empty : url;
	}

	string GetRateURL()
	{
		string url = AppCommon.GetMarketSpecificVar("appstore_rate_url");
		return url == null? string.Empty : url;
	}

	public void onRestoreButtonPressed()
	{
		PlayButtonSound();
		ACBIAPHelper.Instance.RestoreIAPs(m_storeClient);
	}

	public void PrivacyPolicyButtonPressed()
	{
		Application.OpenURL(Vars.i.GetString("privacy_policy_url"));
		ZENLALIAAnalytics.instance.PrivacyPolicy();

		PlayButtonSound();
	}	

	/// <summary>
	/// Plays the click and leaves for MainMenu only while optionsScreen is active; otherwise Back
	/// does nothing beyond the sound.
	/// </summary>
	public override void OnKeyBack()
	{
		SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);
		
		if (optionsScreen.activeSelf)
		{
			ShowLoadingGears();
			ShowLoadingBG(0.7f);
			ZENLALIAAnalytics.instance.ExitScene(this);
			Scenes.Instance.GoToScene("MainMenu", null);
		}

	}
	
	public override void OnKeyMenu()
	{
	}
	
	void OnClosePressed()
	{
		// Close reuses the Back path, so one press plays both the click from OnKeyBack and the
		// wooden click.
		OnKeyBack();
		PlayButtonSound();
	}

	bool ShouldActivateRestoreIAPS
	{
		get { return false; }
	}

	void PlayButtonSound()
	{
		SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK_WOODEN);
	}

	/// <summary>
	/// Builds a sequence that first hides the loading gears and then runs _action, wraps it in a
	/// connection-based action with both extra arguments null, and executes it at once.
	/// </summary>
	void CallActionWithConnectionCheck(System.Action _action) {
		ZENLALIA.Flow.ActionFactory.CreateConnectionBasedAction(
			new ValleRia.Actions.SequencialCompositeAction(
				ZENLALIA.Flow.ActionFactory.CreateHideLoadingGears(),
				new ValleRia.Actions.DelegateAction(_action)
			), null, null).Execute();
	}

	public void EnableSettingsControls(bool _enable) {
		settingsScreen.musicSlider.gameObject.SetActive(_enable);
		settingsScreen.soundSlider.gameObject.SetActive(_enable);
		settingsScreen.flagContainer.gameObject.SetActive(_enable);
	}
}
