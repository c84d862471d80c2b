/*
 * Runs the preloader screen while the app starts: a loading bar, spinning gears, a cycling tip
 * panel and a one-line status text. The bar follows loader progress, then an active migration,
 * then synchronization, each phase in turn. Status text flows through a queue. Every 15 ms
 * CheckForNewMessage enqueues at most one candidate, preferring synchronization, then migration,
 * then the loader state. Every 250 ms ShowNextMessage displays one queued entry. Migration errors
 * arrive through notify and replace the migration text for six seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ZENLALIA;
using ZENLALIA.Migration;
using ZENLALIA.Scenes;
using ValleRia;
using ValleRia.Core;
using ValleRia.Tick;
using ValleRia.Events;
using ZENLALIA.Flow;

public class PreloadingScene : GraphicLayer
{
	public UILabel tipTitle;
	public UILabel tipContent;
	public UILabel syncingContent;
	public ProgressBar loadingBar;
	public UIRect logo;
	public UIRect content;
	public AppStart loader;
	
	public UISprite gears;
	
	/// <summary>
	/// Holds translated tip text, not indices, so GetRandomTip checks for repeats by comparing
	/// strings.
	/// </summary>
	List<string> shownTips = new List<string>();

	/// <summary>
	/// Set by notify and cleared by a timeout; while it is non-null, CheckForNewMessage shows it
	/// instead of the generic migration text.
	/// </summary>
	private string m_migrationError = null;

	private int m_touches = 0;
	private TickReceiver m_updateInterval;
	private TickReceiver m_checkingInterval;
	private AppStart.State m_previousState;
	
	void Awake()
	{
		ZENLALIA.HolidayMgr.Instance.UpdatePreloaderScene(gameObject.transform);
		
		// The title starts invisible; the first animation in ShowTip fades it in.
		tipTitle.alpha = 0;
		
		// The queue must exist before CheckAddProgressMsg below runs and before Start sets up the
		// intervals that read it.
		m_messageQueue = new Queue<string>();
		m_lastMsg = null;

		CheckAddProgressMsg ();
	}
	
	void Start()
	{
		OnSceneStarted();

		// Messages are displayed at a slower rate than they are checked, so changes seen every 15
		// ms queue up and are shown one per 250 ms.
		m_updateInterval = TickHelper.SetInterval( TimeSpan.FromMilliseconds(250), dt => {
			ShowNextMessage ();
		} );
		m_checkingInterval = TickHelper.SetInterval( TimeSpan.FromMilliseconds(15), dt => {
			CheckForNewMessage ();
		} );
		
		Anims.Perform( new Anims.FadeTo(0.3f, 0.0f), logo );
		
		loadingBar.Initialize(0.8f, Interpolation.type.Linear);
		
		StartCoroutine(UpdateLoadingBar());
		StartCoroutine(StartShowingProgress());
		
		CheckAndFixForAspectRatioNoBorders();

		// Registering as a listener lets notify receive MigrationError events.
		ZENLALIA.Migration.ZENLALIAMigrationHelper.Instance.AddListener(this);
		Ready();
		ShowNextMessage();
	}
	
	/// <summary>
	/// The interval receivers are removed here so their callbacks stop once the scene is gone.
	/// </summary>
	void OnDestroy() {
		TickHelper.RemoveReceiver(m_updateInterval);
		TickHelper.RemoveReceiver(m_checkingInterval);
	}

	/// <summary>
	/// Start still calls OnSceneStarted; this override makes that call do nothing for this scene.
	/// </summary>
	protected override void OnSceneStarted() {}

	public override void OnKeyBack()
	{
		ValleRia.Logging.Logger.Info("Quitting the game...", null);
		Application.Quit();
	}
	
	/// <summary>
	/// The gears start after 0.3 seconds, and the tip cycle waits until translations are loaded
	/// because tips come from TextManager.
	/// </summary>
	IEnumerator StartShowingProgress()
	{
		yield return new WaitForSeconds(0.3f);
		StartCoroutine(ProcessGears());
		
		while(!TextManager.IsLanguageLoaded())
		{
			yield return null;
		}
		ShowTip();
	}
	
	IEnumerator ProcessGears()
	{
		gears.gameObject.SetActive(true);
		
		float dur = 0.2f;
		float timer = 0;
		
		int index = 0;
		while(gears.gameObject.activeSelf)
		{
			// The timer runs at twice real time, so with dur 0.2 the sprite advances about every
			// 0.1 s, cycling through smallgears1, 2 and 3.
			timer += Time.deltaTime * 2;
			
			if(timer >= dur)
			{
				gears.spriteName = "smallgears" + ((index %3) + 1);
				index++;
				// Keeps the leftover time unless the overshoot exceeds another step: a timer of
				// 0.25 becomes 0.05, while 0.45 (overshoot 0.25 > 0.2) resets to 0, so a long
				// frame never causes catch-up steps.
				timer -= timer - dur > dur? timer : dur;
			}
			
			yield return null;
		}
	}
	
	string GetRandomTip()
	{
		int tipIndex;
		string tip;
		// First runs draw only from the first_launch_tips id list, with no exclusion or repeat
		// checks.
		if (SW.AppHelper.IsFirstRun())
		{
			int[] ids = Vars.i.GetIntArray("first_launch_tips");
			tipIndex = ids[UnityEngine.Random.Range(0, ids.Length)];
			tip = TextManager.Translate("tip_" + tipIndex);
		}
		else
		{
			List<int> excludedTips = new List<int>();
			if (AppCommon.IsPremiumVersion())
			{
				excludedTips.AddRange(Vars.i.GetIntArray("premium_excluded_tips"));
			}
			if (AppCommon.IsFullContentVersion())
			{
				excludedTips.AddRange(Vars.i.GetIntArray("full_content_excluded_tips"));
			}
			excludedTips.AddRange(Vars.i.GetIntArray("current_version_excluded_tips"));
			int tries = 0;
			do {
				int total = Vars.i.GetInt("total_tips");
				// Random.Range with ints excludes its upper bound, so indices run from 1 to total.
				tipIndex = UnityEngine.Random.Range(0, total) + 1;
				tip = TextManager.Translate("tip_" + tipIndex);
				bool isAlreadyShown = shownTips.Contains(tip);
				// Once as many tips have been shown as exist, repeats are allowed.
				if (shownTips.Count == total)
				{
					isAlreadyShown = false;
				}
				tries++;
				// An excluded index goes straight to the next draw; the 40-try cap ends the loop
				// only on a non-excluded draw, accepting a repeat after the 41st try.
				if (excludedTips.Contains(tipIndex))
				{
					continue;
				}
				if (!isAlreadyShown)
				{
					break;
				}
				if (tries > 40)
				{
					break;
				}
			} while (true);
		}
		return tip;
	}
	
	void ShowTip()
	{
		string tip = GetRandomTip();
		if (!string.IsNullOrEmpty(tip))
		{
			shownTips.Add(tip);
		}
		// Tip text holds a title and a body separated by '|'; text that does not split into
		// exactly two parts leaves both labels as they were.
		string[] firstAndSecondParts = tip.Split(new char[]{'|'});
		if (firstAndSecondParts.Length == 2)
		{
			tipContent.text = firstAndSecondParts[1];
			tipTitle.text = firstAndSecondParts[0].ToUpper();
		}
		int averageCharsPerLine = Vars.i.GetInt("preloading_avg_chars_per_line");
		Range tipDuration = Vars.i.GetRange("preloading_tip_duration");
		// Display time is interpolated from the body length over 0 to three average lines; for
		// example, with 40 chars per line a 60-char body falls halfway between the range ends.
		float duration = tipDuration.InterpolateRange(0f, 3 * averageCharsPerLine, tipContent.text.Length);

		float fadeOutDur = Vars.i.GetFloat("preloading_fade_out_dur");
		
		// Fades in, holds for the rest of the duration, then FadeOutTip fades out and calls
		// ShowTip again, so tips cycle until the scene ends.
		Anims.Perform( new Anims.Action[] 
		              {
			new Anims.FadeTo(fadeOutDur, 1.0f),
			new Anims.Delay(duration - fadeOutDur),
			new Anims.Callback(FadeOutTip)
		}, tipTitle );
	}
	
	void FadeOutTip()
	{
		float fadeOutDur = Vars.i.GetFloat("preloading_fade_out_dur");
		Anims.Perform(new Anims.Action[]
		              {
			new Anims.FadeTo(fadeOutDur, 0.0f),
			new Anims.Callback(ShowTip)
		}, tipTitle );
	}
	
	IEnumerator UpdateLoadingBar()
	{
		// The phases run strictly in order: loader progress until the bar reaches 1, then any
		// unfinished migration, then synchronization once the loader exposes it.
		while(loadingBar.GetProgress() < 1)
		{
			loadingBar.UpdateProgress(loader.GetLoadingProgress());
			yield return null;
		}
		
		while (ActiveMigration != null && !ActiveMigration.Finished) {
			loadingBar.UpdateProgress((float)ActiveMigration.Progress);
			yield return null;
		}
		
		while (loader.SynchronizationProgress == null) {
			yield return null;
		}
		while (loader.SynchronizationProgress.Progress < 1) {
			loadingBar.UpdateProgress((float)loader.SynchronizationProgress.Progress);
			yield return null;
		}
	}
	
	private void CheckAddProgressMsg() {
		string stateMsg = GetStateMsg(loader.CurrentState);
		// States with no message return null and add nothing.
		if (stateMsg != null)
		{
			AddMessage(stateMsg);
		}
	}
	
	private void CheckForNewMessage() {
		// Only the first matching source is enqueued per tick; the two translated messages wait
		// for the language to load.
		bool shown = false;
		
		// Synchronization message
		if (!shown
		    && TextManager.IsLanguageLoaded()
		    && loader.SynchronizationProgress != null
		    && loader.SynchronizationProgress.Progress < 1
		    ) {
			int completed = loader.SynchronizationProgress.Completed;
			int total = loader.SynchronizationProgress.Total;
			// Each new completed/total pair forms a new string and is queued once, while an
			// unchanged pair is dropped by AddMessage.
			AddMessage("" + string.Format(TextManager.Translate("synchronization_tip_message"), completed, total));
			shown = true;
		}
		
		if (!shown
		    && TextManager.IsLanguageLoaded()
		    && ActiveMigration != null && !ActiveMigration.Finished) {
			if (m_migrationError == null) {
				AddMessage(TextManager.Translate("migration_message"));
			} else {
				AddMessage(m_migrationError);
			}
			shown = true;
		}

		// Loader progress message
		if (!shown) {
			CheckAddProgressMsg();
		}
	}
	
	private IMigration ActiveMigration {
		get {
			return ZENLALIA.Migration.ZENLALIAMigrationHelper.Instance.ActiveMigration;
		}
	}
	
	void AddMessage(string _msg)
	{
		// Skips text that is already queued or currently on screen, so the 15 ms poll cannot flood
		// the queue with the same message.
		if (!m_messageQueue.Contains(_msg) && _msg != m_lastMsg)
			m_messageQueue.Enqueue(_msg);
	}
	
	void UpdateMessage(string _msg)
	{
		syncingContent.text = _msg.ToUpperInvariant();
	}
	
	void ShowNextMessage()
	{
		// With nothing queued, the previous text stays visible.
		if (m_messageQueue.Count == 0) return;
		
		string msg = m_messageQueue.Dequeue ();
		UpdateMessage (msg);
		m_lastMsg = msg;
	}
	
	private Queue<string> m_messageQueue;
	private string m_lastMsg;
	
	private string GetStateMsg(AppStart.State _state) {
		// NotStarted yields an empty string, which is still queued and shown as a blank line; the
		// offline case falls through to null when the mode is not Offline.
		switch (_state) {
		case AppStart.State.NotStarted:
			return string.Empty;
		case AppStart.State.InitializingCore:
			return "Initializing core...";
		case AppStart.State.LoadingContent:
			return "Loading game content...";
		case AppStart.State.Authenticating:
			return "Authenticating user...";
		case AppStart.State.Authenticated:
			return "Authenticating user... Done!";
		case AppStart.State.NewLuminusConnectionModeApplied:
			if (Brimenex.Core.Luminus.Instance.ConnectionMode == Brimenex.ConnectionMode.AbstractConnectionMode.Mode.Offline) {
				return "Cannot connect to online server. Starting in Offline mode.";
			}
			break;
		case AppStart.State.RetrievingResources:
			return "Loading resources...";
		case AppStart.State.RetrievingUserState:
			return "Loading player state...";
		case AppStart.State.RetrievingMetrics:
			return "Loading player stats...";
		case AppStart.State.UserStateRetrieved:
			return "Loading player state... Done!";
		case AppStart.State.GamingNetworkSignIn:
			return string.Format("Signing in on {0}...", GetGamingNetworkName());
		case AppStart.State.Complete:
			return "Ready to play!";
		}
		return null;
	}
	
	private string GetGamingNetworkName() {
		string serviceID = ValleRia.Unity.Games.Gamification.DefaultPlatformFactory.GetDefaultServiceID();
		return TextManager.Translate("gaming_network_" + serviceID);
	}
	
	#region EventReceiver implementation
	
	public override void notify (ValleRia.Events.Event _event)
	{
		// Without loaded translations the error is dropped. Otherwise the uppercased message is
		// queued at once and kept in m_migrationError for six seconds. After that,
		// CheckForNewMessage falls back to the generic migration text if the migration is still
		// running.
		if (_event.type == "MigrationError") {
			MigrationError error = _event as MigrationError;
			if (!TextManager.IsLanguageLoaded()) {
				// No translations, ignore this
				return;
			}
			string msg;
			if (error.ErrorType == MigrationError.Type.NoConnection) {
				msg = TextManager.Translate("migration_error_alert_msg_no_connection").ToUpper();
			} else {
				msg = TextManager.Translate("migration_error_alert_msg_server_error").ToUpper();
			}
			AddMessage(msg);
			m_migrationError = msg;
			TickHelper.SetTimeout(TimeSpan.FromSeconds(6), _dt => { m_migrationError = null; } );
		}
	}
	
	#endregion
}
