using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using ZENLALIA;
using ValleRia;
using ValleRia.Events;
using ValleRia.Logging;
using ZENLALIA.ModelLiaison.Events;
using ValleRia.Core;
using ZENLALIA.Model.Events;
using ZENLALIA.Model;
using ZENLALIA.Perks;
using ZENLALIA.Events;

/// <summary>
/// This is the base class for all common Brain training games. It
/// handles common tasks such as timing, scoring, reactions etc.
/// All child classes are expected to report user actions to this
/// base class via the various handlers. </p>
/// The base class itself will handle all common work such as combos, checking game over
/// conditions etc.
/// <p/> Child classes are expected to handle all the game specific tasks such as generating
/// new levels, implementing game rules etc. The base class will call the respective children's
/// method when needed.
/// </summary>
public abstract class MiniGame : EventDispatcher, IGameplayStatsProvider, IEventReceiver, IPolicyRelatedRequestHandler
{
	protected bool newLevelIsReady = false;
	protected ScoreCalcParams scoreDifficultyParams;
	
	private GameStats m_stats;
	/// <summary>
	/// One shared Random is used by all games, so their draws interleave in one sequence.
	/// </summary>
	private static System.Random randomObj = new System.Random();
	
	protected GameplayState levelState;
	
	// How many rows in the grid
	protected int GRID_ROWS;
	
	// How many columns in the grid
	protected int GRID_COLS ;
	
	
	// If the grid fits the screen, this is the horizontal scaled size of the grid items.
	protected float expandHor;
	
	// If the grid fits the screen, this is the vertical scaled size of the grid items.
	protected float expandVert;
	
	// Timers for the whole session and for the current level
	private Stopwatch m_globalStopwatch;
	private Stopwatch m_levelStopwatch;

	// Game over policy
	private GamePolicyLiaison m_policyLiaison;

	// Keeps track of the state of the ticking sound in minigames.
	protected bool tickedSoundActive = false;

	// Keeps values of all the core game vars (such as score calculation, ending warning time, etc)
	private IGameCoreVarProvider m_varProvider;

	// Calculates and saves any bonuses earned during the minigame
	private BonusCalculator m_bonusCalculator;

	// Calculates the various score points
	private ScoreCalculator m_scoreCalculator;

	// Calculates custom combos e.g. :difference in SUDOKU between the 30 seconds gamemode and 45 seconds gamemode
	private CustomComboCalculator m_comboHelper;

	// Difficulty configuration for this instance of the minigame
	private IDifficultyConfig m_difficultyConfig;

	// The sessionMode can influence the Insane perk activation policy
	// If the game was loaded from the store, then we behave differently than if it was
	// a regular play session.
	// E.g. Insane perks shouldn't be activated if we start a game from the store page.
	private PlaySessionMode m_sessionMode;
	
	/// <summary>
	/// The identifier of this minigame.
	/// </summary>
	public abstract string GameID { get; }

	/// <summary>
	/// Should be overridden by derived classes! Should return a LevelParams object for the curret level.
	/// </summary>
	protected abstract LevelParams GetCurrentLevelParamsCustom();

	// Constructor.
	public
	MiniGame(IDifficultyConfig _difficultyConfig, PlaySessionMode _sessionMode, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicy) {
		m_difficultyConfig = _difficultyConfig;
		m_sessionMode = _sessionMode;
		
		// Init the var provider
		m_varProvider = _varProvider;

		// Init the star bonus by asking the var provider
		IList<StarBonusConfig> starBonuses = m_varProvider.StarBonuses;

		// GameID is abstract and is read here inside the base constructor, so a derived override
		// runs before that class's own constructor body; it must not depend on fields set there.
		m_stats = new GameStats(GameID, m_difficultyConfig, m_varProvider, _insanePolicy);
		m_stats.AddListener(this);
		m_globalStopwatch = new Stopwatch();
		m_levelStopwatch = new Stopwatch();
		
		m_bonusCalculator = new BonusCalculator(
			m_varProvider,
			ZENLALIAConsts.GetTimeMode(m_difficultyConfig.IsTimed()));

		m_scoreCalculator = new ScoreCalculator(
			GameID,
			m_difficultyConfig,
			m_varProvider);

		// Score parameters are copied once from the var provider at construction; later changes to
		// the provider are not seen by this instance until a new MiniGame is built.
		this.SetupScoreCalculationParams();

		// The liaison is created last because the policy setup reads the stats object built above;
		// creating it earlier would hand the policy a null stats reference.
		this.CreateLiaison();
	}

	/// <summary>
	/// Returns a reference to the globally shared static random object.
	/// </summary>
	protected static System.Random GetRandom()
	{
		return MiniGame.randomObj;
	}
	/**
	 * To be called when a minigame is destroyed.
	 */
	public void Destroy()
	{
		// Detach from our public listeners
		m_stats.RemoveListener(this);

		// The liaison listens to us and we listen to it, so both links must be removed before it
		// is destroyed.
		m_policyLiaison.RemoveListener(this);
		this.RemoveListener(m_policyLiaison);
		m_policyLiaison.Destroy();

		// Stop the timers for the game and level in case they're still running
		m_globalStopwatch.Stop();
		m_levelStopwatch.Stop();

		// Call the helpers destroy method
		if (m_comboHelper != null)
		{
			m_comboHelper.Destroy();
		}
		
		// This is logged after all timers and listeners are released. Destroy should be called
		// only once, because the liaison is destroyed here.
		Logger.Debug("Minigame [" + this + " Destroy() called.", null);
	}
	
	/**
	 * Initializes the game to its starting state.
	 */
	public void
	Initialize () {
		this.DoInitializeGame();
		this.CheckActivateComboHelper();
		
		// Get the current rank from the service
		SkillRank rank = ValleRia.Application.ServicesByType.GetService<IProgressStatsProvider>().GetMinigameSkillRank(this.GameID);
		StarType starType = SkillRankUtils.GetSkillRankStarType(rank);
		
		// Broadcast an event to the minigame model
		DispatchEvent (new Setup(
			this.GameID,
			m_varProvider.StarBonuses.Count,
			starType,
			m_difficultyConfig.IsTimed()));
	}
	
	/**
	 * Check if we need a helper for this game.
	 */
	private void
	CheckActivateComboHelper ()
	{
		// With no reaction_combo_max_interval var for this game, no combo helper is created and
		// every combo step below is skipped.
		if (!Vars.i.Exists(this.GameID + "_reaction_combo_max_interval")) {
			return;
		}
		
		// Pass array values by int value copy so that later random Shuffle calls for game variety
		// will not polute the combo calculations.
		m_comboHelper = new CustomComboCalculator(
			Vars.i.GetFloat (this.GameID + "_reaction_combo_max_interval"),
			Vars.i.GetIntArray (this.GameID + "_custom_combo_chains"),
			Vars.i.GetIntArray (this.GameID + "_custom_combo_points"),
			Vars.i.GetFloatArray (this.GameID + "_custom_combo_time"),
			this.GetStats (),
			ZENLALIAConsts.GetTimeMode(m_difficultyConfig.IsTimed()),
			AwardComboBonus);
	}
	
	private void
	SetupScoreCalculationParams() {
		
		this.scoreDifficultyParams = new ScoreCalcParams();
		this.scoreDifficultyParams.perfectSpeedFactor = m_varProvider.PerfectSpeedFactor;
		this.scoreDifficultyParams.speedMultiplier = m_varProvider.SpeedMultiplier;
		this.scoreDifficultyParams.minScore = m_varProvider.MinimumScore;
		this.scoreDifficultyParams.avgPenaltyReactionFactor = m_varProvider.PenaltyReactionFactor;
		
	}

	/// <summary>
	/// Creates the game policy objects and hooks it up to the
	/// game model.
	/// </summary>
	private void
	CreateLiaison()
	{
		// The critical ending warning is passed twice, filling two separate slots of the policy
		// setup, followed by the soft warning.
		IGameOverPolicy gopolicy = GameOverPolicyFactory.CreatePolicy(new GameOverPolicySetup(
		                                                        	m_difficultyConfig.IsTimed(),
		                                                        	this.m_varProvider.StartingDuration,
		                                                        	SW.TickAgent,
		                                                        	this.m_varProvider.EndingTimeWarningCritical,
		                                                        	this.m_varProvider.EndingTimeWarningCritical,
		                                                        	this.m_varProvider.EndingTimeWarningSoft,
		                                                        	this.m_varProvider.TotalCorrectAnswersForLastStar,
		                                                        	this.m_varProvider.MaxInsaneRoundsInUntimedMode,
		                                                        	this.GetStats()));

		// This instance is passed both as the owner and as the request handler; the liaison then
		// listens back to us, so game over, time and move events reach notify().
		m_policyLiaison = new GamePolicyLiaison(gopolicy, this, this);

		m_policyLiaison.AddListener (this);
	}

	/**
	 * The current game session ends here. Calculate any
	 * post-game behavior such as combos, idle bonus etc
	 */
	private void
	GameOver ()
	{
		this.levelState = GameplayState.GameOver;

		AwardBonuses(m_bonusCalculator.CalculateSessionBonus(this.GetStats(), m_sessionMode));
	}

	/**
	 * To be called by inheriting game when the level was lost.
	 * This will:
	 * Update internal stats
	 * Trigger the next level
	 * Handle extra time rules
	 */
	private bool LevelLost()
	{
		// When a perk captures the mistake, stats, level and stars are left untouched and only
		// LevelSkipped is raised. The caller then gets false and awards no score.
		bool levelLostWasCaptured = EffectExecutor.ShouldCaptureMistake(m_stats);
		if (!levelLostWasCaptured)
		{
			m_stats.HandleLevelLost();

			// Find out the common state
			if(!m_stats.InsaneRound)
			{
				// Backtrack only applies to normal rounds and the policy states when we backtrack
				if ((BacktrackAfterFails != 0) &&
				    (-GetStats().CurrentStreak >= BacktrackAfterFails))
				{
					// CurrentStreak is negative while the player is losing, so its negation is the
					// count of consecutive fails. Example: with BacktrackAfterFails = 3, a streak
					// of -3 backtracks. A setting of 0 turns backtracking off.
					this.levelState = GameplayState.LostAndBacktrack;
				}
				else
				{
					this.levelState = GameplayState.Lost;
				}
			}
			else
			{
				this.levelState = GameplayState.LostInsaneRound;
			}
			
			// First calc the level difficulty, then start the next level
			this.UpdateLevelDifficulty();

			// Next calc how many stars the player has obtained
			this.UpdateStarProgress();

			// Broadcast app level lost event - so that side effect handler can update itself accordingly
			DispatchEvent (new ModelEvent(ModelEvent.Type.LevelLost));
		}
		else
		{
			// The EffectExecutor captured our input as an event and will make it a WIN event. We must
			// skip the current level!
			DispatchEvent (new ModelEvent(ModelEvent.Type.LevelSkipped));
		}
		// True means the loss really counted. ManageWrongTouch relies on this to decide whether to
		// score.
		return !levelLostWasCaptured;
	}

	/**
	 * To be called by the inheriting game when the level was won
	 * This will:
	 * Update internal stats
	 * Trigger the next level
	 */
	private void 
	LevelWon()
	{
		m_stats.HandleLevelWon();

		// Broadcast app level won event - so that side effect handler can update itself accordingly
		DispatchEvent (new ModelEvent(ModelEvent.Type.LevelWon));
		
		// First calc the level difficulty, then start the next level
		ApplyLevelBonus ();
		// The level bonus is applied before the difficulty update, so its calculation still sees
		// the stats of the level that was just won.
		this.UpdateLevelDifficulty();
		
		// Next calc how many stars the player has obtained
		this.UpdateStarProgress();
	}

	/**
	 * To be called when the user had given any sort of answer that 
	 * was handled by the minigame.
	 */
	private void
	OnAnswerGiven()
	{
		ZENLALIAAnalytics.instance.MinigameAnswerGiven(m_sessionMode, m_difficultyConfig, m_stats, 
		                                       (int)this.m_globalStopwatch.Elapsed.TotalSeconds);
	}
	
	/**
	 * Apply level bonus by handling any number of bonuses such as extra time or score
	 */
	private void
	ApplyLevelBonus ()
	{
		IList<BonusParams> bonuses = this.m_bonusCalculator.CalculateLevelBonus(this.GetStats());
		AwardBonuses(bonuses);
	}
	
	/**
	 * Update the dialog box that shows the star progress, based on the
	 * new state of the game.
	 */
	private void
	UpdateStarProgress()
	{
		// Let the dialogs know the updated stars
		DispatchEvent (new UpdateStars(this.GetStats().StarProgress));
	}
	
	/**
	 * Calls the applications RateApp handler to see whether
	 * we need to display the notification popup.
	 */
	public void FinishSession ()
	{
	    CompleteAndMoveOn ();
		
		// Update the connection to the server
		ZENLALIAConnection.Instance.StoppingMinigame();
	}

	/**
	 * Prepares and returns an info object about the minigame result
	 */
	private GameResultInfo
	GetResultInfo()
	{
		return new GameResultInfo(m_sessionMode, m_difficultyConfig) {
			score = m_stats.Score,
			bonus = 0,
			correctAnswers = m_stats.CorrectAnswers,
			wrongAnswers = m_stats.WrongAnswers,
			duration = Convert.ToSingle (m_globalStopwatch.Elapsed.TotalSeconds),
			gameId = this.GameID,
			flawless = this.GetStats().Flawless,
			starProgress = m_stats.StarProgress,
			starsComplete = m_stats.StarsComplete,
			starProgressInternal = m_stats.StarProgressInternal,
			insaneRound = this.m_stats.InsaneRound,
			longestStreak = this.GetLongestStreak(),
			insaneRoundLevel = this.GetInsaneRoundsReached(),
			reactionFactor = m_stats.AverageReactionFactor
		};
	}

	/**
	 * Check if we need to check the new rate handler and
	 * notify the application instance that the session is completed.
	 */
	protected void
	CompleteAndMoveOn()
	{
		// Prepare an info with the results of the game for the local
		GameResultInfo info = this.GetResultInfo();
		
		ZENLALIARateApp.Instance.HandleUserCompletedMiniGame ();
		ZENLALIARateApp.Instance.HandleUserBonusLevel ((int)info.starProgress);
		
		// The info is also broadcasted while sending the message so the manager
		// can trigger the transition to the next state (Loading Points)
		DispatchEvent (new MinigameComplete(info));
	}
	
	/**
	 * Returns the number of insane rounds won so far.
	 */
	public int GetInsaneRoundsWon()
	{
		return m_stats.InsaneRoundsWon;
	}
	
	/**
	 * Returns the number of insane rounds reached so far.
	 */
	public int GetInsaneRoundsReached()
	{
		return m_stats.InsaneRoundsReached;
	}
	
	/**
	 * This is called when the user wants to exit the game and go back to the menu.
	 */
	public void AbortGame()
	{
		// We must pause the game first so that we don't have any scenes
		// that try to update after these synchronDestroy() calls
		PauseGame ();

		// Update the connection to the server about the game result	
		ZENLALIAConnection.Instance.StoppingMinigame();

		// Also update the server with the remaining event queue from the event backups
		Brimenex.Core.Luminus.Instance.StopSynchronization();
		
		// The elapsed seconds sent here are frozen, because the pause above already stopped the
		// global stopwatch.
		SendInGameAction("ExitGame");
	}

	/**
	 * Set the state of the game back to its original form for a quick play
	 * situation.
	 */
	public void Restart()
	{
		// Stats, bonuses and both timers are cleared before Restart is dispatched, so listeners
		// see a fresh state. StartGame then builds the first level again.
		m_stats.Reset();
		m_bonusCalculator.Reset();
		m_globalStopwatch.Reset();
		m_levelStopwatch.Reset();

		DispatchEvent(new ModelEvent(ModelEvent.Type.Restart));

		this.StartGame();
	}
	
	/**
	 * Resume the global and level timers. To be called when the scene is activated.
	 */
	private void ResumeGame() {
		m_globalStopwatch.Start();
		m_levelStopwatch.Start();
		
		DispatchEvent (new ModelEvent(ModelEvent.Type.ResumeGame));
	}
	
	/**
	 * Suspend the global and level counters. To be called when the scene is deactivated.
	 */
	private void PauseGame() {
		m_globalStopwatch.Stop();
		m_levelStopwatch.Stop();
		
		DispatchEvent (new ModelEvent(ModelEvent.Type.PauseGame));
	}

	/**
	 * Game must be paused when this event is fired!
	 */
	public void HandleAppResignActive ()
	{
		PauseGame ();
	}
	
	/**
	 * Game can unpause here, but must wait for the user to restart the game or similar
	 * It will not unpause automatically! Let the user do it.
	 */
	public void HandleAppBecomeActive ()
	{
		
	}

	/**
	 * Manage the common score for a "correct score".
	 */
	protected void 
	ManageCorrectTouch() 
	{
		if (m_comboHelper != null)
		{
			// The combo is evaluated before the win is recorded, so a combo bonus is added to the
			// score ahead of the level score.
			m_comboHelper.CalculateComboNow ();	
		}
		
		
		// levelState must be Won before LevelWon runs, because UpdateLevelDifficulty reads it to
		// raise the level.
		this.levelState = GameplayState.Won;
		this.LevelWon ();
		// Score and reaction factor are both read from the level stopwatch, which still holds this
		// level's time; StartLevel resets it only when the next level begins.
		UpdateScore (this.CalculateLevelScore(LevelResult.Won));
		this.StoreLevelReactionFactor();
		this.OnAnswerGiven();
	}
	
	/**
	 * Manage the common score for "wrong answer".
	 */
	protected void 
	ManageWrongTouch()
	{
		bool playerLost = this.LevelLost ();
		
		// Calc score only if the player lost for real.
		// If we were saved by the perks, then we get no score
		if (playerLost)
		{
			UpdateScore (this.CalculateLevelScore(LevelResult.Lost));
			this.StoreLevelReactionFactor();
			this.OnAnswerGiven();
		}
	}

	/**
	 * Called when someone interacted with us to bump the combo chain
	 * by another step.
	 * If the combo chain is done, the bonus callback will be called inside
	 * the combo calculator.
	 */
	protected void
	HandlePartialCorrectAnswer()
	{
		// This calls the combo helper without a null check. The helper exists only when the game's
		// reaction_combo_max_interval var is defined, so only such games should call this method.
		m_comboHelper.HandlePartialCorrectAnswer ();
	}

	/**
	 * Check if insane mode is on.
	 */
	public bool InsaneModeState()
	{
		return m_stats.InsaneRound;
	}
	
	/*******************************************************
	 * Overridable methods for derived games.
	 *******************************************************/
	protected virtual void DoInitializeGame()
	{
		
	}
		
	protected virtual void ResetLevelParams()
	{
		
	}
	
	protected virtual void calculateLevelParams()
	{
		
	}
	
	/**
	 * Returns the current level params from the inheriting class
	 */		
	private LevelParams GetCurrentLevelParams()
	{
		// The child's params always get the current stats attached before they are dispatched.
		LevelParams l = this.GetCurrentLevelParamsCustom();
		l.SetStats(GetStats());
		return l;
	}

	/**
	 * The user hits a button to start a game play session. We need
	 * to prepare for a countdown.
	 */
	public void StartGame()
	{
		// Let connections know to prepare
		EffectExecutor.HandleMinigameStart(this.GameID);
		DispatchEvent (new ModelEvent(ModelEvent.Type.PrepareForGame));

		// Prepare and start the first level
		StartLevel();
		
		// Now that the level is ready, start the 3-2-1 countdown
		DispatchEvent (new ModelEvent(ModelEvent.Type.ShowIntroCountdown));

		// Update the connection to the server
		ZENLALIAConnection.Instance.StartingMinigame();
	}

	/// <summary>
	/// Timers start only here, after the countdown, so the 3-2-1 intro never counts toward session
	/// or level time.
	/// </summary>
	public void Handle321CountDownOver()
	{
		DispatchEvent (new ModelEvent(ModelEvent.Type.StartGame));

		// Now can start the timers
		this.ResumeGame();
	}

	/**
	 * The game was interrupted for some reason. We need to set a flag that means
	 * the game is in pause mode. Stop any random state generation and ticking sounds.
	 */
	public void HandleGameInterruption(SceneEvent.Type _type)
	{
		// PAUSE the global and the level timers
		PauseGame ();

		// For manual interruption the action will say so!
		// We need to differentiate between user and system pauses!!
		string actionId = _type == SceneEvent.Type.GameInterruptedByUser ? "PauseGame_Manual" : "PauseGame_Auto";
		SendInGameAction(actionId);
	}

	/**
	 * The game was interrupted and no longer needs to be in pause mode. We restore ticking sounds
	 * and start with a new game level. Yeah.
	 */
	public void HandleGameInterruptionOver()
	{
		ResumeGame();
		SendInGameAction("ResumeGame");
	}

	/**
	 * This method just moves on the the next level.
	 */
	public void MoveToNextLevel ()
	{
		StartLevel();
	}

	/*****************
	 * Perk notification handling
	 *****************/
	public void HandlePerkNotificationShown(ZENLALIA.Perks.Display.IPerkNotification _notification)
	{
		// Pause the game if a full screen perk notification is shown!
		if (_notification.SupportedNotificationType == ZENLALIA.Perks.Display.NotificationType.FullScreen)
		{
			// A full-screen notification pauses play and its removal resumes it. Each show must be
			// paired with a removal, or the timers stay stopped.
			this.PauseGame();
		}
	}
	
	public void HandlePerkNotificationRemoved (ZENLALIA.Perks.Display.IPerkNotification _notification)
	{
		
		// Resume the game if a full screen perk notification is removed!
		if (_notification.SupportedNotificationType == ZENLALIA.Perks.Display.NotificationType.FullScreen)
		{
			this.ResumeGame();
		}
	}
	
	/// <summary>
	/// We are an IPolicyRelatedRequestHandler and we need to route
	/// this request to the policy manager. The result will tell us
	/// if the request has been handled and we do not need to handle this
	/// request normally.
	/// 
	/// E.g. The AddTime request might be handled by the policy manager if
	/// this is not timed mode.
	/// </summary>
	public bool HandleRequest (ZENLALIA.IPolicyRelatedRequest _request)
	{
		return m_policyLiaison.HandleRequest(_request);
	}

	public void HandleInsaneActivationPolicyChangeRequest(InsaneActivationPolicyType _policy) {
		m_stats.SetInsaneActivationPolicy(_policy);
	}
	
	/*
	 * ROUNDS
	 */
	
	/**
	 * Prepare everything for the next level.
	 */
	private void StartLevel()
	{
		// Reset the level stopwatch.
		m_levelStopwatch.Reset ();
		// The level stopwatch starts at once, but during the intro the global one is still
		// stopped; ResumeGame later calls Start again, which a running Stopwatch ignores.
		m_levelStopwatch.Start ();
		
		if (m_comboHelper != null)
		{
			m_comboHelper.Reset ();
		}

		// Call the overriden custom function!
		this.ResetLevelParams ();

		// The child resets its level params before they are fetched, so the UpdateLevel event
		// carries the new level.
		DispatchEvent(new UpdateLevel(this.GetCurrentLevelParams()));
	}
	
	/*
	 * DIFFICULTY
	 */
	
	/// <summary>
	/// Applies the calculated difficulty from the last level.
	/// </summary>
	protected virtual void UpdateLevelDifficulty()
	{
		switch (this.levelState) {
		case GameplayState.LostAndBacktrack:
			m_stats.DecreaseLevel();
			break;
		case GameplayState.Won:
			m_stats.IncreaseLevel();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Calculates the difficulty of the next level
	/// </summary>
	public virtual void calculateDifficulty()
	{
		
	}
	
	protected virtual void setDifficulty()
	{
		
	}
	
	protected void checkAdjustDifficultyForInsaneRound()
	{
		if(m_stats.InsaneRound)
		{
			// Adjust the score difficulty accordingly (between a 1.0 and 5.0 multipler for level increase and power)
			scoreDifficultyParams.levelDifficulty = Vars.i.GetFloat("insane_score_multiplier");
			// Use the base difficulty to power up further as configured in the infra vars
			scoreDifficultyParams.levelDifficulty = (float)System.Math.Pow(System.Convert.ToSingle(scoreDifficultyParams.levelDifficulty), Vars.i.GetFloat("insane_power_factor"));
			
			// For each therefore completed insane round
			for (int level = GetInsaneRoundsWon(), count = 0; count < level; count++) {
				// The power is applied once per insane round already won. With a build-up factor
				// of 1.5 and two wins, 2.83 becomes about 4.76 and then about 10.4, so it grows
				// quickly. With zero wins the loop body never runs.
				scoreDifficultyParams.levelDifficulty = (float)System.Math.Pow(System.Convert.ToSingle(scoreDifficultyParams.levelDifficulty), Vars.i.GetFloat("insane_level_build_up_power_factor"));
			}
		}
	}
		
	/**
	 * get a value for parmeter difference calculation for current level.
	 * @param Range r
	 * 	Range min and max boundraries
	 * 
	 * @return float
	 * 	parameter value for current level setting within the specified range.
	 */
	protected float getLvlProgressParam(Range r, int level)
	{
		// The value moves through the range as the level rises and reaches the far end after
		// TotalLevelsToReachMaxDifficulty levels.
		return r.InterpolateRange(TotalLevelsToReachMaxDifficulty, level);
	}
	
	protected float getLvlProgressParam(Range r)
	{
		return this.getLvlProgressParam(r, m_stats.Level);
	}
	
	protected float getLvlProgressParam(Range rMin, Range rMax)
	{
		return this.getLvlProgressParam(rMin, rMax, Interpolation.type.Linear);
	}
		 
	/**
	 * overloading method to include interpolation type.
	 */
	protected float getLvlProgressParam(Range rMin, Range rMax, Interpolation.type iType)
	{
		float calcMin = this.getLvlProgressParam(rMin);
		float calcMax = this.getLvlProgressParam(rMax);
		
		Range r = new Range(calcMin, calcMax, iType);
		
		// The two ranges give bounds for the current level, and a random value is drawn between
		// them, so repeated calls give different results.
		return r.RandomValueFloat();
	}
	
	/*
	 * SCORE CALCULATION
	 */
	/**
	 * Internal function for calculating score.Call this before resetting the reaction timer
	 * @param LevelResult _levelResult
	 * 	Indicates if the player lost or won. Scoring is different.
	 * @return int 
	 * 	Calculated integer amount of the score bonus for this level
	 */
		
	
	private int
	CalculateLevelScore(LevelResult _result)
	{
		return m_scoreCalculator.CalculateLevelScore(_result, LevelReaction, scoreDifficultyParams, this.MultipleChoiceFactor, m_stats);
	}

	/*****
	* INSANE round progress and utilities.
	*/
	private void EnableInsaneRound()
	{
		DispatchEvent(new ModelEvent ( ModelEvent.Type.EnableInsaneRound));
	}

	/// <summary>
	/// Issues the event for a list of bonuses.s
	/// </summary>
	/// <param name="_bonuses">The list of bonuses</param>
	private void AwardBonuses(IList<BonusParams> _bonuses)
	{
		foreach (BonusParams bonus in _bonuses)
		{
			AwardBonus(bonus);
		}
	}

	/// <summary>
	/// Issues the event for a bonus..
	/// </summary>
	/// <param name="_bonus">The bonus parameters</param>
	private void AwardBonus(BonusParams _bonus)
	{
		// Add the score..
		UpdateScore(_bonus.Reward.ScoreBonus);
		AddTime(_bonus.Reward.TimeBonus);
		AddMoves (_bonus.Reward.MovesBonus);

		DispatchEvent(new ShowAwardedBonus(_bonus));
	}

	private IPerkEffectExecutionHelper EffectExecutor {
		get {
			return ValleRia.Application.ServicesByType.GetService<IPerkEffectExecutionHelper>();
		}
	}
	
	/**
	 * returns value to prducer of longest streak of correct answers.
	 */
	public int GetLongestStreak()
	{
		return this.GetStats().LongestPositiveStreak;
	}

	
	/**
	 * returns value to producer of longest streak of correct answers wihtout a single wrong 
	 * answer. resets on level.Reset
	 */
	public int GetFlawlesstreak()
	{
		// A single wrong answer anywhere in the session makes this 0; otherwise it equals the
		// number of correct answers.
		return m_stats.WrongAnswers > 0 ? 0 :  m_stats.CorrectAnswers;
	}

	
	/**
	 * Called by the inherintance class to make multiple elements
	 * in an integer array containing row or col of spawnelements random.
	 */
	public void ShuffleIntArray(int[] arr)
	{
		AppCommon.ShuffleIntArray(arr);
	}
	
	/**
	 * Updates score text label with new value negative or positive
	 */
	private void UpdateScore (int _newScore)
	{
		m_stats.UpdateScore (_newScore);
		
		DispatchEvent (new UpdateScore(m_stats.Score));
	}

	private void StoreLevelReactionFactor()
	{
		// Calculate the difficulty for the level which was just completed
		float reaction = this.m_scoreCalculator.CalculateReactionFactor(this.LevelReaction, this.scoreDifficultyParams, this.MultipleChoiceFactor, this.m_stats);

		// Add the reations to the latest game stats
		m_stats.AddReactionFactor (reaction);
	}
	
	/**
	 * Simulates skipping the intro. Should be overriden by the respective minigames.
	 */
	public virtual void SimulateSkipIntro ()
	{
		
	}
	
	/**
	 * Simulates a correct move.
	 */
	public virtual void SimulateCorrectMove ()
	{
		
	}
	
	/**
	 * Simulates a wrong move
	 */
	public virtual void SimulateWrongMove ()
	{
		
	}
	
	/**
	 * Simulates a correct (or wrong) move with a few static parameters
	 */
	public virtual void 
	SimulateCorrectMoveWithParams (IDictionary dic)
	{
		
	}
	
	/**
	 * Simulates a correct (or wrong) move with a few static parameters
	 */
	public virtual void 
	SimulateWrongMoveWithParams (IDictionary dic)
	{
		
	}

	public int GetScore()
	{
		return this.m_stats.Score;
	}

	protected IImmutableGameStats GetStats()
	{
		return m_stats;
	}

	/**
	 * The current game statistics
	 */
	public IImmutableGameStats Stats{
		get { return this.GetStats(); }
	}

	public TimeSpan SessionDuration {
		get { return this.m_globalStopwatch.Elapsed; }
	}

	public TimeSpan CurrentLevelDuration {
		get { return this.m_levelStopwatch.Elapsed; }
	}

	/// <summary>
	/// Evaluates a time interval and transform it into one of the current
	/// game modes
	/// </summary>
	/// <returns>The time mode by time.</returns>
	/// <param name="_remainingTime">_remaining time.</param>
	private RemainingTimeMode GetTimeModeByTime(TimeSpan _remainingTime)
	{
		RemainingTimeMode result = RemainingTimeMode.Normal;
		
		// Critical is checked first, because a time at or under the critical warning is usually
		// also at or under the soft one. Example: with a 5 s critical and 10 s soft warning, 4 s
		// is Critical, 8 s is Warning and 12 s is Normal.
		if (_remainingTime <= m_varProvider.EndingTimeWarningCritical)
		{
			result = RemainingTimeMode.Critical ;
		}
		else if (_remainingTime <= m_varProvider.EndingTimeWarningSoft)
		{
			result = RemainingTimeMode.Warning;
		}
		
		return result;
	}
	
	///
	// Check if there are any passive bonuses (such as time) to be applied
	//
	private void CheckApplyBonusOnTimeUpdate (UpdateTime _event)
	{
		AwardBonuses(this.EffectExecutor.GetTimeBonus(_event.CountDown));
	}
	
	//
	// Check if there are any passive bonuses (such as extra moves) to be applied
	//
	private void CheckApplyBonusOnMovesUpdate (UpdateMoves _event)
	{
		AwardBonuses(EffectExecutor.GetMovesBonus(_event.CurrentMove, _event.MaxMoves));
	}

	public virtual int MultipleChoiceFactor {
		get { return 0; }
	}
		
	protected int TotalLevelsToReachMaxDifficulty {
		get { return m_difficultyConfig.TotalLevelsToReachMaxDifficulty; }
	}

	protected TimeSpan EndingTimeWarning {
		get { return m_varProvider.EndingTimeWarningCritical; }
	}

	protected int BacktrackAfterFails {
		get{ return this.m_varProvider.BacktrackAfterFails; }
	}

	private TimeSpan LevelReaction {
		get{ return this.m_levelStopwatch.Elapsed; }
	}

	private bool AddTime(TimeSpan _time)
	{
		// The policy may take the request or decline it. In untimed mode, for example, added time
		// may be handled differently, and the result is only reported back to the caller.
		return m_policyLiaison.HandleRequest(PolicyRelatedRequestFactory.GetAddTime(_time));
	}

	private bool AddMoves(int _extraMoves)
	{
		return m_policyLiaison.HandleRequest(PolicyRelatedRequestFactory.GetAddMoves(_extraMoves));
	}

	/// <summary>
	/// Called by the custom combo tracker when a combo has been completed.
	/// </summary>
	/// <param name="_params"></param>
	protected void AwardComboBonus(BonusParams _params)
	{
		UpdateScore(_params.Reward.ScoreBonus);
						
		// A time bonus longer than the ending warning clears the ticking sound flag, because the
		// remaining time should then rise above the warning threshold.
		if (_params.Reward.TimeBonus > EndingTimeWarning && tickedSoundActive)
		{
			tickedSoundActive = false;
		}
		
		// The time is rebuilt from whole milliseconds, so any finer fraction of the bonus is
		// dropped.
		AddTime(TimeSpan.FromMilliseconds(_params.Reward.TimeBonus.TotalSeconds * 1000));
		
		DispatchEvent(new ShowCustomBonus(_params));

	}

	private void SendInGameAction(string _actionID)
	{
		ZENLALIAAnalytics.instance.InGameAction(_actionID,
		                                 m_sessionMode,
		                                 m_difficultyConfig,
		                                 m_stats,
		                                 (int)m_globalStopwatch.Elapsed.TotalSeconds);
	}

	/// <summary>
	/// EventReceiver interface implementation.
	/// </summary>
	/// <param name="_event"></param>
	public void notify(Event _event)
	{
		// Events are matched by their type string. Any type not listed here is ignored.
		if (_event.type == "GameOver") {
			this.GameOver(); 
		} else if (_event.type == "UpdateTime") {
			this.CheckApplyBonusOnTimeUpdate(_event as UpdateTime); 
		}else if (_event.type == "UpdateMoves") {
			this.CheckApplyBonusOnMovesUpdate(_event as UpdateMoves); 
		}else if (_event.type == "InsaneReached") {
			this.EnableInsaneRound(); 
		}
	}

	public override string ToString ()
	{
		return string.Format ("[MiniGame: GameID={0}]", this.GameID);
	}

}
