/*
 * Drives the results screen shown after a single minigame: it reads the rank, score and
 * skill-index changes for that game and animates them. Awake finds every widget by scene name,
 * wires the back and forward buttons and prepares the rollers and slider. Initialize must come
 * after Awake. It stores the first result, sets up the static visuals for the pre-game rank and
 * passes the widgets to a ResultsActionProvider, which builds the animation sequence and calls
 * back into ShowButtons, Refresh and AnimateInsane. RefreshGauge must run before
 * SetupResultsActionProvider, because the gauge and pointer rotation deltas it computes are copied
 * into the provider as values.
 */
using ZENLALIA;
using ZENLALIA.Competition;
using ZENLALIA.Flow;
using ValleRia.Actions;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SingleResults : MonoBehaviour {
	/// <summary>
	/// Joined with the primary skill's colour to form each skill-colour sprite name, e.g. "skill_"
	/// followed by the colour string.
	/// </summary>
	private const string m_skillColorPrefix = "skill_";

	/// <summary>
	/// Not used here; it is passed unchanged to the action provider for the star animation.
	/// </summary>
	public AudioClip[] starSounds;

	private GameResultInfo m_gameResultInfo;
	private IProgressStatsProvider m_progressStatsProvider;
	private SessionState m_sessionState;
	private IPlaySessionInfoProvider m_sessionInfo;

	private ResultsActionProvider m_actionProvider;
	
	private UISprite[] m_skillColorSprites;
	/// <summary>
	/// Starts as the sprites of the Beginner star container and is replaced in Initialize by the
	/// stars for the pre-game rank.
	/// </summary>
	private UISprite[] m_stars;
	private RollerPanel m_scoreRoller;
	private RollerPanel m_accuracyRoller;
	private RollerPanel m_percentileRoller;
	private RollerPanel m_tokenRoller;
	private RollerPanel m_xpRoller;
	private UISprite[] m_insaneCoverLSprites;
	private UISprite[] m_insaneCoverRSprites;
	private UIWidget[] m_newBestWidgets;
	private UIWidget[] m_perfectWidgets;
	private UISprite m_newBestOnLight;
	private UISprite m_percentileFill;
	private UISprite m_difficultyGaugeBG;
	private UISprite m_difficultyPointer;
	private UISprite[] m_difficultyPointerSprites;
	private UISprite[] m_difficultySprites;
	private UILabel m_difficultyLabel;
	private UILabel m_skillNameLabel;
	private SkillSlider m_skillSlider;
	private RollerPanel m_skillRoller;

	private Transform m_backButton;
	private UISprite m_backButtonCont;
	private Transform m_forwardButton;
	private UILabel m_forwardButtonLabel;
	private UISprite m_forwardButtonCont;

	private IAction m_backAction;
	private IAction m_forwardAction;
	private IAction m_currentAction;
	private IAction m_onResultsShown;
	private IAction m_playAnimsAction;

	/// <summary>
	/// Index of the insane-cover frame currently shown. It starts at the second-to-last sprite, so
	/// the L array needs at least two entries.
	/// </summary>
	private int m_insaneCoverIndex;
	/// <summary>
	/// Set on the first back press and never cleared here, so the back action runs at most once per
	/// screen.
	/// </summary>
	private bool m_backPressed;

	// Gauge
	private float m_previousGaugeRotation;
	private float m_nextGaugeRotation;
	private float m_pointerRotDiff;
	private float m_gaugeRotDiff;
	private float m_pointerAngleStep;
	private float m_gaugeTime;

	/// <summary>
	/// Seconds per frame. It is handed to the action provider in SetupResultsActionProvider.
	/// </summary>
	public float FrameDuration = 0.1f;

	private ResultsHeartPanel m_resultsHeartPanel;

	// Initialization
	private void Awake() {
		// SetupReferences must run before the calls that follow, because each of them uses the
		// widgets it looks up.
		SetupVariables();
		SetupReferences();
		DisableNewBestOnLightOnWindows();
		SetupHandlers();
		InitializeRollers();
		InitializeSliders();

		// Gives OnKeyBack and FastForward an action to use until StartShowingResults replaces it.
		m_playAnimsAction = new NullAction();

		// The hardware back key goes straight to the same guarded handler as the on-screen back
		// button; OnDestroy unregisters it.
		HardKeyInput.instance.AddBackHandler(OnBackButtonTouchedOff);
	}

	private void Destroy() {
		HardKeyInput.instance.RemoveBackHandler(OnBackButtonTouchedOff);
	}

	private void OnDestroy() {
		Destroy();
	}

	/// <summary>
	/// The first back press skips the remaining animations. Once the animation action reports
	/// Complete, the press works as a normal back.
	/// </summary>
	private void OnKeyBack() {
		if (m_playAnimsAction.State == ActionState.Complete) {
			OnBackButtonTouchedOff();
		}
		else {
			FastForward();
		}
	}
	private void OnButtonsShown() {
        // Runs at the end of the ShowButtons sequence, after the forward button has slid in. It
        // asks the guided game flow for an action for this session and executes it.
        ServicesByType.GetService<IGuidedGameFlow>().OnResultsBtnShown(m_sessionInfo).Execute();
	}
	
	// Setter
	public void Initialize(IList<GameResultInfo> _gameResultInfo, IProgressStatsProvider _statsProvider, SessionState _sessionState, 
		                   IPlaySessionInfoProvider _sessionInfo, IAction _backAction, IAction _forwardAction, IAction _onResultsShown) {
		// Only the first result is displayed, so an empty list throws here. The whole list still
		// goes to the action provider below.
		this.m_gameResultInfo = _gameResultInfo[0];
		// Depends on m_skillSlider, which Awake resolves, so Initialize must not run before Awake.
		m_skillSlider.SetSkillColor(this.m_gameResultInfo.gameId);

		this.m_progressStatsProvider = _statsProvider;
		this.m_sessionState = _sessionState;
		this.m_sessionInfo = _sessionInfo;

		m_backAction = _backAction;
		m_forwardAction = _forwardAction;
		m_onResultsShown = _onResultsShown;

		// Swaps in the star container for the pre-game rank. GetStars also makes that container
		// visible.
		m_stars = GetStars(this.m_gameResultInfo.SkillRankBefore);

		if (m_resultsHeartPanel != null) {
			m_resultsHeartPanel.SetMinigame(m_gameResultInfo.gameId);
		}

		// Refresh
		Refresh();

		m_actionProvider = new ResultsActionProvider(_gameResultInfo, _statsProvider, this.m_sessionState);
		SetupResultsActionProvider();
		// Builds and starts the animation before leaderboards and achievements are submitted. Both
		// submissions are fire-and-forget executions.
		StartShowingResults();
		SubmitLeaderboards();
		ProcessAchievements();
	}

	private void SetupVariables() {
		this.m_pointerAngleStep = Vars.i.GetFloat("gameresults_skill_pointer_angle_step");
		this.m_gaugeTime = Vars.i.GetFloat("gameresults_skill_gauge_time");
	}

	private void SetupReferences() {
		// Each lookup uses a scene-wide name search. A missing object makes GetComponent run on
		// null and throws, so the scene must contain every named object.
		this.m_skillColorSprites = GetChildComponents<UISprite>("skill-color-container");
		this.m_stars = GetChildComponents<UISprite>(GetStarContainerName(SkillRank.Beginner));

		this.m_tokenRoller = FindGameObj<RollerPanel>("token_roller_92");
		this.m_xpRoller = FindGameObj<RollerPanel>("xp_roller_92");
		this.m_accuracyRoller = FindGameObj<RollerPanel>("accuracy_roller_92");
		this.m_scoreRoller = FindGameObj<RollerPanel>("score_roller_92");
		this.m_percentileRoller = FindGameObj<RollerPanel>("percentile_roller_54");

		this.m_insaneCoverLSprites = GetChildComponents<UISprite>("insane_cover_L_panel");
		this.m_insaneCoverRSprites = GetChildComponents<UISprite>("insane_cover_R_panel");
		// Makes the insane cover start on the second-to-last frame; AnimateInsane then flips
		// between the last two frames.
		this.m_insaneCoverIndex = m_insaneCoverLSprites.Length - 2;

		this.m_newBestWidgets = GetChildComponents<UIWidget>("new-best_panel");
		this.m_newBestOnLight = transform.FindChild("score_container").FindChild("new-best_panel").FindChild("new-best-on_light").GetComponent<UISprite>();

		this.m_difficultyGaugeBG = this.FindGameObj<UISprite>("difficulty-gauge_bg");
		this.m_difficultyPointer = this.FindGameObj<UISprite>("difficulty_pointer");
		// One sprite per child of the pointer. RefreshGaugeColor indexes this array by rank value,
		// so it needs a child for each rank.
		this.m_difficultyPointerSprites = new UISprite[m_difficultyPointer.transform.childCount];
		for (int i = 0; i < m_difficultyPointer.transform.childCount; ++i) {
			m_difficultyPointerSprites[i] = m_difficultyPointer.transform.GetChild(i).GetComponent<UISprite>();
		}
		this.m_difficultySprites = this.GetChildComponents<UISprite>("difficulty-frames_panel");

		this.m_difficultyLabel = this.FindGameObj<UILabel>("difficulty_lbl");

		Transform skillContainer = transform.FindChild("skill-indicator");

		this.m_skillNameLabel = skillContainer.FindChild("skill-name_lbl").GetComponent<UILabel>();

		this.m_skillSlider = skillContainer.FindChild("skill_slider").GetComponent<SkillSlider>();
		this.m_skillRoller = skillContainer.FindChild("skill_roller").GetComponent<RollerPanel>();

		this.m_percentileFill = this.FindGameObj<UISprite>("percentile-fill");

		this.m_backButton = GameObject.Find("ButtonBack").transform;
		this.m_backButtonCont = m_backButton.transform.FindChild("Arrow").GetComponent<UISprite>();
		this.m_forwardButton = GameObject.Find("ButtonPlay").transform;
		this.m_forwardButtonLabel = m_forwardButton.transform.Find("Label").GetComponent<UILabel>();
		this.m_forwardButtonCont = m_forwardButton.transform.FindChild("Button").GetComponent<UISprite>();

		// The heart panel is optional. It exists only when the parent has a "common-results"
		// child, and Initialize checks it for null before use.
		if (transform.parent != null) {
			Transform t = transform.parent.FindChild("common-results");
			if (t != null) {
				this.m_resultsHeartPanel = t.transform.FindChild("side-panels").FindChild("left-frame-panel").GetComponent<ResultsHeartPanel>();
				m_resultsHeartPanel.Initialize();
			}
		}
	}

	private void SetupResultsActionProvider() {
		// Hands over references so the provider animates the same widgets that Refresh sets up.
		m_actionProvider.Stars = m_stars;
		m_actionProvider.StarSounds = starSounds;
		// The provider can call Refresh to redraw the static items for the pre-game rank.
		m_actionProvider.ShowStaticItemsCallback = Refresh;
		m_actionProvider.ShowButtonsCallback = ShowButtons;
        m_actionProvider.OnResultsShown = m_onResultsShown;
		m_actionProvider.OnInsaneShown = new DelegateAction(AnimateInsane);

		m_actionProvider.XpRoller = m_xpRoller;
		m_actionProvider.ScoreRoller = m_scoreRoller;
		m_actionProvider.AccuracyRoller = m_accuracyRoller;
		m_actionProvider.PercentileRoller = m_percentileRoller;
		m_actionProvider.TokenRoller = m_tokenRoller;

		m_actionProvider.InsaneCoverLSprites = m_insaneCoverLSprites;
		m_actionProvider.InsaneCoverRSprites = m_insaneCoverRSprites;

		m_actionProvider.FrameDuration = FrameDuration;

		m_actionProvider.NewBestWidgets = m_newBestWidgets;

		m_actionProvider.DifficultySprites = m_difficultySprites;
		m_actionProvider.DifficultyPointerSprites = m_difficultyPointerSprites;
		m_actionProvider.DifficultyLabel = m_difficultyLabel;

		m_actionProvider.PercentileFill = m_percentileFill;

		m_actionProvider.SingleSkillRollers = new RollerPanel[] { m_skillRoller };
		m_actionProvider.SingleSkillSliders = new SkillSlider[] { m_skillSlider };

		m_actionProvider.DifficultyPointer = m_difficultyPointer;
		m_actionProvider.DifficultyGauge = m_difficultyGaugeBG;
		// These are float copies taken now, so later changes to the fields do not reach the
		// provider.
		m_actionProvider.PointerRotDiff = this.m_pointerRotDiff;
		m_actionProvider.GaugeRotDiff = this.m_gaugeRotDiff;
		m_actionProvider.GaugeTime = 0.4f;

		m_actionProvider.ResultsHeartPanel = m_resultsHeartPanel;
	}

	private void InitializeRollers() {
		m_tokenRoller.Initialize();
		m_xpRoller.Initialize();
		m_accuracyRoller.Initialize();
		m_percentileRoller.Initialize();
		m_scoreRoller.Initialize();
		m_skillRoller.Initialize();
	}

	private void InitializeSliders() {
		m_skillSlider.Initialize();
	}

	private void DisableNewBestOnLightOnWindows() {
		// On Windows and Windows Phone the glow sprite for a new best is switched off once at
		// startup.
		if (SW.PlatformIsWindows || SW.PlatformIsWindowsPhone) {
			m_newBestOnLight.gameObject.SetActive(false);
		}
	}

	private void SetupHandlers() {
		// NGUI resolves these handlers by method name, so renaming OnBackButtonTouchedOff or
		// OnForwardButtonTouchedOff silently breaks the buttons.
		m_backButtonCont.GetComponent<UIButton>().onTouchOff.Add(new EventDelegate(this, "OnBackButtonTouchedOff"));
		m_forwardButtonCont.GetComponent<UIButton>().onTouchOff.Add(new EventDelegate(this, "OnForwardButtonTouchedOff"));
	}

	private void OnBackButtonTouchedOff() {
		// Both the button and the hardware back key land here; the flag makes repeated presses
		// play no second click and run no second back action.
		if (!m_backPressed) {
			m_backPressed = true;
			SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK);
			m_backAction.Execute();
		}
	}

	private void OnForwardButtonTouchedOff() {
		// Takes the session from the service locator rather than the m_sessionInfo passed to
		// Initialize.
		IPlaySessionInfoProvider sessionInfo = ServicesByType.GetService<ZENLALIA.IPlaySessionInfoProvider>();

		// On the last game of a composite session the forward button slides off screen before the
		// forward action runs.
		if (sessionInfo.SessionType == PlaySessionType.Composite && sessionInfo.IsAtLastGame) {
			HideButtons();
		}

		SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK);
		m_forwardAction.Execute();
		// Reset after Execute lets the same forward action run again on the next press.
		m_forwardAction.Reset();
	}

	/// <summary>
	/// Draws the screen in its pre-game state: skill colour, rank label, pointer colour, gauge and
	/// pointer start angles, and star sprites, all from SkillRankBefore.
	/// </summary>
	public void Refresh() {
		RefreshSkillColorSprites();
		RefreshSkillRank(m_gameResultInfo.SkillRankBefore);
		RefreshGaugeColor(m_gameResultInfo.SkillRankBefore);
		RefreshGauge(m_gameResultInfo.SkillRankBefore, m_gameResultInfo.SkillRankAfter);

		ChooseStarsSpriteNames(m_gameResultInfo.SkillRankBefore);
	}

	private void RefreshSkillColorSprites() {
		string skill = MinigameInfo.GetPrimarySkill(m_gameResultInfo.gameId);
		string skillColorSprite = string.Format("{0}{1}", m_skillColorPrefix, MinigameInfo.GetSkillColor(skill));

		for(int i = 0; i < m_skillColorSprites.Length; ++i)
		{
			m_skillColorSprites[i].spriteName = skillColorSprite;
		}
	}

	/// <summary>
	/// Star sprite names take the form star_{type}_small_{n}. n is 70 when the lower-cased star
	/// type equals the Beginner star type name and 72 otherwise.
	/// </summary>
	private void ChooseStarsSpriteNames(SkillRank _skillRankBefore) {
		StarType starType = SkillRankUtils.GetSkillRankStarType(_skillRankBefore);
		string skillRankNameStr = starType.ToString().ToLowerInvariant();
		int index = 72;
		if (skillRankNameStr == SkillRankUtils.GetSkillRankStarTypeName(SkillRank.Beginner)) {
			index = 70;
		}

        for (int i = 0; i < m_stars.Length; ++i) {
			m_stars[i].spriteName = string.Format("star_{0}_small_{1}", skillRankNameStr, index);
		}
	}

	private void RefreshSkillRank(SkillRank _rankBefore) {
		m_skillNameLabel.text = GetPrimarySkillFirstCapitalized(m_gameResultInfo.gameId);

		// The rank label shows the pre-game rank in upper case; SetupTooltipVars uses
		// SkillRankAfter instead.
		string skillRank = SkillRankUtils.GetName(_rankBefore).ToUpperInvariant();
		m_difficultyLabel.text = skillRank;
	}

	private void RefreshGauge(SkillRank _rankBefore, SkillRank _rankAfter) {
		string gameId = m_gameResultInfo.gameId;
		// The rank parameters and the fields of m_gameResultInfo hold the same ranks here; the
		// angle helpers use the parameters.
		SW.Logger.Debug("Previous rank - Next Rank " + _rankBefore.ToString() + " - " + _rankAfter.ToString());

		SkillRank skillRankBefore = m_gameResultInfo.SkillRankBefore;
		SkillRank skillRankAfter = m_gameResultInfo.SkillRankAfter;

		// Each rank step is 90 degrees, capped at two steps. For example, before and after both
		// rank 1 gives 90 for previous and next, so m_gaugeRotDiff is 0.
		float previousGaugeAngle = GetPreviousGaugeAngle(_rankBefore, _rankAfter, 90f);
		// Transform.Rotate is relative, so the result adds to whatever rotation the gauge already
		// has.
		m_difficultyGaugeBG.transform.Rotate(new Vector3(0f, 0f, previousGaugeAngle));
		float nextGaugeAngle = GetNextGaugeAngle(_rankBefore, _rankAfter, 90f);
		m_gaugeRotDiff = nextGaugeAngle - previousGaugeAngle;

		// The previous pointer angle comes from the pre-game skill index stored in the session's
		// intermediate snapshot. The next angle below comes from the current index in the stats
		// provider.
		float prevPointerAngle = GetPreviousPointerAngle(gameId, _rankBefore, _rankAfter, m_sessionState.IntermediateSnapshot.GameIndices);
		// Angles are applied negated, so the pointer and its stored delta turn opposite to the
		// gauge background.
		m_difficultyPointer.transform.Rotate(new Vector3(0f, 0f, -prevPointerAngle));

		float nextPointerAngle = GetNextPointerAngle(gameId, _rankBefore, _rankAfter);
		float pointerAngleDiff = nextPointerAngle - prevPointerAngle;
		m_pointerRotDiff = -pointerAngleDiff;
	}

	private void RefreshGaugeColor(SkillRank _skillRank) {
		// Hides every pointer sprite, then shows only the one at the rank's value, so exactly one
		// colour is visible.
		for (int i = 0; i < m_difficultyPointerSprites.Length; ++i) {
			m_difficultyPointerSprites[i].alpha = 0f;
		}
		int rankIndex = SkillRankUtils.GetRankValue(_skillRank);
		m_difficultyPointerSprites[rankIndex].alpha = 1f;
	}

	private UISprite GetGlowSprite(UISprite[] _glowSprites, SkillRank _skillRank) {
		int rankIndex = SkillRankUtils.GetRankValue(_skillRank);
		// The array needs an entry for every rank value that can occur.
		return _glowSprites[rankIndex];
	}

	public void StartShowingResults() {
		// Tooltip variables are set before the animation action is built, so the provider's
		// actions can read them.
		SetupTooltipVars();
		// The action is kept so FastForward and OnKeyBack can inspect or skip it.
		m_playAnimsAction = m_actionProvider.GetActionForSingleGameResults(m_sessionInfo);
		m_playAnimsAction.Execute();
	}

	private void SetupTooltipVars() {
		string minigameId = m_gameResultInfo.gameId;

		// Accuracy is a fraction truncated to a whole percent, e.g. 0.876 becomes "87".
		string accuracy = "" + (int)(m_gameResultInfo.Accuracy * 100.0f);
		TooltipMgr.Instance.SetVar("accuracy", accuracy);

		TooltipMgr.Instance.SetVars("minigame", minigameId, "difficulty_level", m_gameResultInfo.SkillRankAfter.ToString());

		string insane = m_gameResultInfo.insaneRound ? "1" : "0";
		TooltipMgr.Instance.SetVar("insane", insane);

		string skillCategory = MinigameInfo.GetPrimarySkill(minigameId);
		Pair<int, int> skillIndexDevelopment = GetSkillIndexDevelopment(skillCategory);
		string skillIndexDevelopmentStr = TooltipConsts.Vars.GetSkillIndexDevelopmentID(skillIndexDevelopment.First, skillIndexDevelopment.Second);
		// The absolute change in category index, e.g. 420 before and 455 after gives 35; a drop
		// from 455 to 420 also gives 35.
		int skillIndexDiff = System.Math.Abs(skillIndexDevelopment.Second - skillIndexDevelopment.First);
		TooltipMgr.Instance.SetVars(
			"skill_category", skillCategory,
			string.Format("skill_index_{0}", skillCategory), skillIndexDevelopment.Second.ToString(),
			string.Format("skill_index_development_{0}", skillCategory), skillIndexDevelopmentStr,
			string.Format("skill_index_diff_{0}", skillCategory), skillIndexDiff.ToString()
		);

		ICompetitionStatsProvider compStats = ServicesByType.GetService<ICompetitionStatsProvider>();
		PercentileInfo percentileInfo = compStats.GetMinigameScorePercentile(m_gameResultInfo.gameId, m_gameResultInfo.score);
		TooltipMgr.Instance.SetVars(
			"percentile", ((int)percentileInfo.Value) + "%", 
			"percentile_status", TooltipConsts.GetBoolString(percentileInfo.IsLive)
		);
	}

	private Pair<int, int> GetSkillIndexDevelopment(string _category) {
		// The dictionary indexer throws if the snapshot lacks the category.
		int prevCategoryIndex = m_sessionState.IntermediateSnapshot.CategoryIndices[_category];
		int newCategoryIndex = m_progressStatsProvider.GetCategorySkillIndex(_category);

		return new Pair<int, int>(prevCategoryIndex, newCategoryIndex);
	}

	public void FastForward() {
		// Reports the skip to analytics before fast-forwarding the running action.
		ZENLALIA.ZENLALIAAnalytics.instance.FastForward(this, m_playAnimsAction);
		m_playAnimsAction.FastForward(true);
	}

	private void ShowButtons() {
		float duration = Vars.i.GetFloat("minigame_instructions_blackboard_anim_dur");
		// Target x is half the screen width, chosen by orientation; the back button mirrors it to
		// the negative side.
		float x = ResolutionHelper.IsLandscape() ? ResolutionHelper.halfScreenWidth : ResolutionHelper.currentScreenWidth / 2f;

		Vector3 forwardButtonPos = new Vector3(x, m_forwardButton.transform.localPosition.y, m_forwardButton.transform.localPosition.z);
		// The button starts one button width beyond its target so the BackIn ease slides it into
		// place.
		m_forwardButton.transform.localPosition = forwardButtonPos + m_forwardButtonCont.CalculateBounds().size.x * Vector3.right;

		// The move, then a wait of the same duration, then OnButtonsShown run in order, so the
		// flow hears about the buttons only after they arrive.
		new SequencialCompositeAction
		(
			new DelegateAction(() => {
				Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(duration, forwardButtonPos), 
				              Interpolation.type.BackIn), m_forwardButton);}),
			new Delay(duration),
			new DelegateAction(OnButtonsShown)
		).Execute();
		// The collider is enabled at once, so the button can be pressed while it is still sliding
		// in.
		m_forwardButtonCont.GetComponent<BoxCollider2D>().enabled = true;

		// The back button is animated and enabled only when a back action was supplied.
		if (m_backAction != null) {
			x = ResolutionHelper.IsLandscape() ? -ResolutionHelper.halfScreenWidth : -ResolutionHelper.currentScreenWidth / 2f;
			Vector3 backButtonPos = new Vector3(x, m_backButton.transform.localPosition.y, m_backButton.transform.localPosition.z);
			m_backButton.transform.localPosition = backButtonPos + m_backButtonCont.CalculateBounds().size.x * Vector3.left;

			Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(duration, backButtonPos), 
			              Interpolation.type.BackIn), m_backButton);
			m_backButtonCont.GetComponent<CircleCollider2D>().enabled = true;
		}
	}

	/// <summary>
	/// Hides the current left and right frames and shows the next, then schedules itself again
	/// after 0.15 s on this object, repeating for the object's lifetime. With 5 frames the index
	/// goes 3, 4, 3, 4 and so on. The R array needs at least as many frames as L.
	/// </summary>
	private void AnimateInsane() {
		UISprite spriteL = m_insaneCoverLSprites[m_insaneCoverIndex];
		UISprite spriteR = m_insaneCoverRSprites[m_insaneCoverIndex];
		spriteL.alpha = 0;
		spriteR.alpha = 0;

		m_insaneCoverIndex = m_insaneCoverIndex == m_insaneCoverLSprites.Length - 1 ? m_insaneCoverIndex - 1 : m_insaneCoverIndex + 1;

		spriteL = m_insaneCoverLSprites[m_insaneCoverIndex];
		spriteR = m_insaneCoverRSprites[m_insaneCoverIndex];
		spriteL.alpha = 1;
		spriteR.alpha = 1;

		Anims.PerformAfterDelay(new Anims.Callback(AnimateInsane), gameObject, 0.15f);

	}

	private void HideButtons() {
		float duration = Vars.i.GetFloat("minigame_instructions_blackboard_anim_dur");

		// Moves the forward button's parent 1.3 button widths further right, relative to wherever
		// it is now.
		Anims.Perform(new Anims.ActionEase(new Anims.MoveBy(duration, 
		              m_forwardButtonCont.CalculateBounds().size.x * Vector3.right * 1.3f), 
		              Interpolation.type.SineIn), m_forwardButtonCont.transform.parent);
	}

	/* Private methods ************************************************************** */
	// NOTE: Possible motive of performance cost
	private T FindGameObj<T>(string _id) where T : Component {
		// Returns the component on the first scene object with this name; a missing object throws
		// a NullReferenceException.
		return GameObject.Find(_id).GetComponent<T>();
	}

	// NOTE: Possible motive of performance cost
	private T[] GetChildComponents<T>(string _id) where T : Component {
		// GetComponentsInChildren also returns the found object's own component and, by default,
		// skips inactive children.
		return GameObject.Find(_id).GetComponentsInChildren<T>();
	}

	// NOTE: Possible motive of performance cost
	private T[] GetChildComponents<T>(Transform _transform, int _first) where T : Component {
		// Returns the first _first components in hierarchy order, or all of them when there are
		// fewer. For example, 5 found with _first 3 gives the first 3.
		T[] components = null;
		T[] allComponents = _transform.GetComponentsInChildren<T>();
		if (_first >= allComponents.Length) {
			return allComponents;
		}
		components = new T[_first];
		for (int i = 0; i < _first; ++i) {
			components[i] = allComponents[i];
		}
		return components;
	}

	private string GetPrimarySkillFirstCapitalized(string _gameId) {
		string cat = MinigameInfo.GetPrimarySkill(_gameId);
		// Upper-cases only the first letter, e.g. "memory" becomes "Memory"; an empty skill name
		// throws.
		return char.ToUpper(cat[0]) + cat.Substring(1);
	}

	private float GetGaugeAngle(SkillRank _skillRank, float _angleStep) {
		int rank = (int)_skillRank;

		// Rank values 3 and above share the 180-degree position when the step is 90.
		if (rank >= 3) {
			rank = 2;
		}
		return rank * _angleStep;
	}

	private float GetPreviousGaugeAngle(SkillRank _skillRankBefore, SkillRank _skillRankAfter, float _angleStep) {
		// If the rank did not drop, the gauge starts at the pre-game rank. After a drop it starts
		// one rank below the pre-game rank.
		if (_skillRankBefore <= _skillRankAfter) {
			return GetGaugeAngle(_skillRankBefore, _angleStep);
		}

		SkillRank previousSkillRank = SkillRankUtils.GetPreviousRank(_skillRankBefore);
		return GetGaugeAngle(previousSkillRank, _angleStep);
	}

	private float GetNextGaugeAngle(SkillRank _skillRankBefore, SkillRank _skillRankAfter, float _angleStep) {
		// After a rise the gauge ends one rank below the new rank. Otherwise it ends at the new
		// rank.
		if (_skillRankBefore < _skillRankAfter) {
			SkillRank previousSkillRank = SkillRankUtils.GetPreviousRank(_skillRankAfter);
			return GetGaugeAngle(previousSkillRank, _angleStep);
		}
		else {
			return GetGaugeAngle(_skillRankAfter, _angleStep);
		}
	}

	/*
        Before - After
          E      C
          E      B
          E      A
          C      B
          C      A
          B      A
          E      E
          C      E
          B      E
          A      E
     */
	private float GetPreviousPointerAngle(string _gameId, SkillRank _previousSkillRank, SkillRank _nextSkillRank, IDictionary<string, int> _previousGameIndices) {
		// Skill indices are stored as integers scaled by 1000, e.g. 450 becomes 0.45.
		float gameIndex = _previousGameIndices[_gameId] / 1000.0f;
		IList<float> thresholds = ServicesByType.GetService<ISkillRankDifficultyPercentProvider>().Thresholds;
		bool firstQuadrant = true;
		// When the index falls outside the band of the rank given, the pointer is parked at 90
		// degrees.
		if (IsActualIndex(gameIndex, _previousSkillRank, thresholds)) {
			return 90.0f;
		}
		
		// A rank that held or rose keeps the pointer in the first 90 degrees; a drop puts it in
		// the second.
		if (_previousSkillRank <= _nextSkillRank) {
			firstQuadrant = true;
		}
		else {
			firstQuadrant = false;
		}
	 
		// An Expert who stays Expert is drawn in the second quadrant.
		if(_previousSkillRank == _nextSkillRank && _previousSkillRank == SkillRank.Expert) {
			firstQuadrant = false;
		}
		
		return GetSkillIndexAngle(gameIndex, _previousSkillRank, thresholds, firstQuadrant);
	}

	/*
        Before   After
          E      C
          E      B
          E      A
          C      B
          C      A
          B      A
          E      E
          C      E
          B      E
          A      E
     */
	private float GetNextPointerAngle(string _gameId, SkillRank _previousSkillRank, SkillRank _nextSkillRank) {
		// Uses the current index from the stats provider, unlike GetPreviousPointerAngle, which
		// reads the snapshot.
		int gameIndex = m_progressStatsProvider.GetMinigameSkillIndex(_gameId);
		float gameIndexF = gameIndex / 1000.0f;
		IList<float> thresholds = ServicesByType.GetService<ISkillRankDifficultyPercentProvider>().Thresholds;
		bool firstQuadrant = true;
		if (IsActualIndex(gameIndexF, _nextSkillRank, thresholds)) {
			return 90.0f;
		}
		
		// The quadrant choice is the reverse of GetPreviousPointerAngle: a rise ends in the second
		// quadrant, a hold or drop in the first, and Expert staying Expert in the second.
		if(_previousSkillRank < _nextSkillRank) {
			firstQuadrant = false;
		}
		else {
			firstQuadrant = true;
		}
		
		if(_previousSkillRank == _nextSkillRank && _previousSkillRank == SkillRank.Expert) {
			firstQuadrant = false;
		}
		
		return GetSkillIndexAngle(gameIndexF, _nextSkillRank, thresholds, firstQuadrant);
	}

	/// <summary>
	/// Maps the index linearly within its rank's band to 0–90 degrees and adds 90 for the second
	/// quadrant. Example: band 0.4 to 0.6, index 0.45 gives 0.05 / 0.2 × 90 = 22.5, or 112.5 in the
	/// second quadrant.
	/// </summary>
	private float GetSkillIndexAngle(float _index, SkillRank _skillRank, IList<float> _thresholds, bool _firstQuadrant) {
		float lowerthreshold = _thresholds[SkillRankUtils.GetRankValue(_skillRank)];
		SkillRank rankUp = SkillRankUtils.GetNextRank(_skillRank);
		// When the next rank is Expert the band ends at 1. When the two bounds are equal, the
		// float division gives infinity or NaN.
		float ceiling = rankUp == SkillRank.Expert ? 1 : _thresholds[SkillRankUtils.GetRankValue(rankUp)];
		
		float angle = ((_index - lowerthreshold) / (ceiling - lowerthreshold)) * 90.0f;
		float pointerAngle = _firstQuadrant ? angle : 90.0f + angle;

		return pointerAngle;
	}

	private SkillRank GetActualSkillRank(float _index, IList<float> _thresholds) {
		int newRank = 0;
		// Scans from the highest threshold down and takes the first one the index reaches.
		// Example: thresholds [0, 0.3, 0.6] with index 0.45 gives rank value 1; an index below all
		// of them gives 0.
		for(int i = _thresholds.Count - 1; i >= 0; --i) {
			if(_index >= _thresholds[i]) {
				newRank = i;
				break;
			}
		}
		return SkillRankUtils.GetRankByValue(newRank);
	}

	private bool IsActualIndex(float _index, SkillRank _skillRank, IList<float> _thresholds) {
		SkillRank actualSkillRank = GetActualSkillRank(_index, _thresholds);
		SW.Logger.Debug("Actual rank - " + actualSkillRank.ToString());
		// Returns true when the index does not match the given rank, which is the case in which
		// the pointer callers fall back to 90 degrees.
		return (actualSkillRank != _skillRank);
	}

	private UISprite[] GetStars(SkillRank _skillRank) {
		Transform startContainer = null;

		int numStars = SkillRankUtils.GetTotalStarsForSkillRank(_skillRank);

		// Use container
		string starsContainerName = GetStarContainerName(_skillRank);
		// The container is looked up as a direct child of this transform; a missing container
		// throws on the next line.
		startContainer = transform.FindChild(starsContainerName);
		startContainer.GetComponent<UIWidget>().alpha = 1;

		// Limits the stars to the total for the rank, so extra sprites in the container are left
		// out.
		UISprite[] stars = GetChildComponents<UISprite>(startContainer, numStars);

		return stars;
	}

	private string GetStarContainerName(SkillRank _rank) {
		// The container name depends on the rank's star type name, so ranks with the same star
		// type share a container.
		return string.Format("stars_container_{0}", SkillRankUtils.GetSkillRankStarTypeName(_rank));
	}

	private void SubmitLeaderboards() {
		// Submits the raw score for this minigame to the leaderboards.
		ActionFactory.CreateSubmitMinigameLeaderboards(m_gameResultInfo.gameId, m_gameResultInfo.score).Execute();
	}

	private void ProcessAchievements() {
		ActionFactory.CreateProcessMinigameAchievements(m_gameResultInfo.gameId).Execute();
	}
}
