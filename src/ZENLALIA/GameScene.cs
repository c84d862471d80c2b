/*
 * Acts as the abstract base scene for minigames. It sits between the game logic, the shared TopUI
 * bar, GameSceneHelper pop-ups and the sound manager, and reports progress outward as dispatched
 * SceneEvents. Initialize must run first: it sets the game ID, finds the helper, and through
 * InitUI loads per-game timing values from Vars and picks up the sound manager that later calls
 * use. A typical run is Show321Countdown, then StartGame, then level results via the
 * ShowLevel*WhenReady calls, and finally a game-over, quit or restart path. The flags
 * GAME_IS_OVER, m_interactionsCurrentlyAllowed, isTouchEnabled, m_necessaryAnimsAreOver and
 * handleFocusChanges are shared by these paths and decide which calls still take effect.
 * Subclasses plug in through the virtual Do*, ManageDelayed*, ShowLevel* and ClearSprites hooks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UnityEngine;

using ZENLALIA.Perks;
using ZENLALIA.Perks.Display;

namespace ZENLALIA
{
  using SceneEvent = ZENLALIA.Events.SceneEvent;
  using SingleTouch = ZENLALIA.Events.SingleTouch;
  using MultiTouch = ZENLALIA.Events.MultiTouch;
  
  /// <summary>
  /// Base class for all games.
  /// </summary>
  /// <remarks>Plays the most common animations and just enhances functionality from base class <see cref="GraphicLayer"/></remarks>
  public abstract class GameScene : GraphicLayer, ValleRia.Events.IEventTwoWayComm
  {
    public static readonly string kLevelSnapshot = "level_snapshot";
    public static readonly string kGameScene_TouchedObjIndex = "game_scene_index_of_touched_item";
    /// <summary>
    /// Key under which ManageTouchWithDelay looks for a bool outcome; a missing or non-bool value
    /// is handled as a wrong touch.
    /// </summary>
    public static readonly string kGameScene_Touch_outcome = "game_scene_touch_event_outcome";
    public static readonly string kGameScene_rotation_doRotate = "rotationParams_DoRotate";
    public static readonly string kGameScene_rotation_scale = "rotationParams_spriteScale";
    public static readonly string kGameScene_rotation_sprite = "rotationParams_sprite";
    
    /// <summary>
    /// Sound ID played by PauseEverything when the in-game menu opens.
    /// </summary>
    private const string SND_WOODEN_PANEL_OPEN = "SND_WOODEN_PANEL_OPEN";
    private const string SND_WOODEN_PANEL_CLOSE = "SND_WOODEN_PANEL_CLOSE";
    
    /// <summary>
    /// Hidden by InitUI and shown again by CountDownIsOver; also passed to the base wide-screen
    /// setup in place of the given parent.
    /// </summary>
    public GameObject gameUI;
    public bool avoidPuaseMessage;
    protected GameSceneHelper gsHelper;

    private UILabel gameObscuredLabel;
    private UITexture gameObscuredBG;
    protected TopUI m_topUI;
    /// <summary>
    /// Written only through EnableTouch, DisableTouch and the insane-round methods; EnableTouch
    /// leaves it false once GAME_IS_OVER is set.
    /// </summary>
    private bool m_interactionsCurrentlyAllowed = false;
    /// <summary>
    /// Raised by EnableSkip together with enabling this object's Collider2D, and cleared by
    /// DisableSkip, which disables the collider again.
    /// </summary>
    protected bool waitingForNextPhaseSkip;
    /// <summary>
    /// When true, EndLevelAnimsComplete returns early; EnableControls clears it.
    /// </summary>
    private bool waitingForQuit;
    private bool waitingForTutorialSkip = false;
    private string m_gameID;
    private bool m_isTimed;
    /// <summary>
    /// Set by StartGame; the application focus and pause handlers ignore events until then.
    /// </summary>
    protected bool m_gameStarted = false;
    
    protected float animIntervalsTimeOutFadeOut;
    protected float animsIntervalsWinFadeOut;
    protected float animsIntervalsLostFadeOut;
    protected float animsIntervalsFindItemFadeOut;
    protected float animsIntervalsGameOverItemfadeOut;
    protected float animsIntervalsInitScreenPresentation;
    protected float animsIntervalsInitScreenDisableSkip;
    /// <summary>
    /// Defaults to 0 when the per-game key is missing, so EnableControlsAfterAnims then schedules
    /// EnableControls with no delay.
    /// </summary>
    float animsIntervalsLevelReEnableControls;
    protected float animsIntervalsFadeIn;
    protected float animsIntervalsCrossDelay;
    protected float animsIntervalsFadeOut;
    private float animsIntervalsFlashDuration;
    
    private float animsIntervalsComboFadeIn;
    private float animsIntervalsComboFadeOut;
    
    [HideInInspector]
    public int snapshotIndex = 0;
    /// <summary>
    /// Non-null while the in-game menu is shown; the back and menu keys and Obscure check it so a
    /// second menu is not opened. ResumeGame and PrepareRestartRequest reset it.
    /// </summary>
    private inGameMenu pauseMenu;
    
    private Size2D screenSize;
    protected int GRID_ROWS;
    protected int GRID_COLS;

    private bool  playedIntroSoundOnce;
    /// <summary>
    /// Once true, EnableTouch, EnableControls, EnableSkip and EndLevelAnimsComplete do nothing;
    /// Initialize and Restart are the only places that clear it.
    /// </summary>
    protected bool GAME_IS_OVER;
    /// <summary>
    /// Starts true; subclasses clear it while animations run. CheckIfReadyToEnd waits for it, and
    /// CurrentlyAcceptsInput requires it.
    /// </summary>
    private bool m_necessaryAnimsAreOver;
	/// <summary>
	/// Gates the back and menu keys and the focus and pause handlers. It is cleared during
	/// countdown, game over, quit and restart, and set again by CountDownIsOver.
	/// </summary>
	private bool handleFocusChanges = true;
    protected bool m_isTimeRunning = true;
    protected bool m_playAnswerSound = true;

	protected SoundManager soundManager;
  	private float bgSoundFadeCounter;
  	protected bool firstLevelplayed = false;
  	protected bool restarted = false;

    private UISprite flashSprite;
    private Texture2D prevLevSnapTexture;

    /// <summary>
    /// Seconds to wait before delayed touch handling and before showing a level result; 0 makes
    /// ShowLevelResultWhenReady run the result at once.
    /// </summary>
    protected float manageTouchDelay = 0;
    
    /// <summary>
    /// Holds the payload of the latest ManageTouchWithDelay call.
    /// </summary>
    private Dictionary<string, object> correctWrongData;

    private ZENLALIA.Perks.Display.PerkDisplayHelper m_perkDisplayHelper;
    private BonusDisplayHelper m_bonusDisplayHelper;
    
    /// <summary>
    /// Set by EnableInsaneRound; the next EndLevelAnimsComplete then starts the insane round
    /// instead of dispatching EndLevelAnimsOver, and StartInsaneRound clears it.
    /// </summary>
    private bool showInsaneLevelIntroAfterLevelAnims = false;
    
    private AudioClip musicTheme;
    private bool gameUIActiveStatus;
    
    /// <summary>
    /// Handle of the ticking loop started by SoundTimeWarning; passed by ref to the sound manager's
    /// stop calls.
    /// </summary>
    private int m_tickingSoundIndex;
    
    /// <summary>
    /// Background volume saved before the insane-round message mutes it, and restored by
    /// ResumeAfterInsaneRoundMsg.
    /// </summary>
    private float m_volumeBeforeInsaneMsg;

    /// <summary>
    /// Tells whether the game provides a special gradual answer (some games will do).
    /// </summary>
    public abstract bool AnswerIsGradual { get; }
    
    /// <summary>
    /// When false, ShowLevelLost, SoundCorrect and SoundWrong play no answer sound.
    /// </summary>
    public bool PlayAnswerSound { set { m_playAnswerSound = value; } }
    
    #region standard calls
    
    protected GameScene() : base() {}
    
    /// <summary>
    /// Runs at component wake-up, before Initialize is called by the game.
    /// </summary>
    private void Awake()
    {
      OnSceneStarted();
      CheckAndFixForAspectRatio();
    }
    
    // scene is ready on full startup or restored from suspend/cache
    protected override void OnSceneReady()
    {
      // Handlers are registered again in StartGame.
      UnegisterButtonHandlers();
    }
    #endregion

    #region custom calls from games
    // called only one at the moment of creation of the scene
    // instantiates all internal elements of the parent scene
    public void Initialize(string _gameID, int _maxStars, StarType _starType,  bool _isTimed) {
      // The game ID must be stored before InitUI runs, because InitUI builds its Vars keys from
      // GameID.
      m_gameID = _gameID;
      m_isTimed = _isTimed;
      Initialize();
      
      ValleRia.Logging.Logger.Debug("******* GameScene.Initialize() - ");
      
      // The helper is searched under this object's root; InitUI and most later calls depend on it,
      // so the scene must live under a hierarchy that contains one.
      gsHelper = ((GameSceneHelper)transform.root.GetComponentInChildren(typeof(GameSceneHelper)));
      m_topUI = gsHelper.GetTopUI();
      m_topUI.Setup(_maxStars, _starType, _isTimed);
      // Gives the helper a back-reference to this scene.
      gsHelper.scene = this;
      GAME_IS_OVER = false;	
      
      // setting it by default as actions have not started yet
      m_necessaryAnimsAreOver = true;
      // Clears per-session state so a reused scene starts without a pending snapshot or insane
      // round.
      prevLevSnapTexture = null;
      showInsaneLevelIntroAfterLevelAnims = false;
      
      // InitUI also assigns soundManager, which the pause, sound and game-over methods use.
      InitUI();
      
      // perk display
      GameObject parent = transform.parent.gameObject;
      // The perk helper is created under this object's parent, and this scene listens to it; its
      // events arrive in notify.
      m_perkDisplayHelper = PerkDisplayHelperFactory.CreateMinigameHelper(parent);
      m_perkDisplayHelper.AddListener(this);
      
      // register group
      IQueuedBriefNotificationMgr notifier = ValleRia.Application.ServicesByType.GetService<IQueuedBriefNotificationMgr>();
      
      // clear all before we show any
      notifier.ClearAllNotifications();
      
      // bonus display
      m_bonusDisplayHelper = new BonusDisplayHelper(GameID, notifier, parent);
    }
    
    // destroy the helper
    public void DestroyScene() {
      // Detaches this scene as listener before destroying the helper, mirroring the order used in
      // Initialize.
      m_perkDisplayHelper.RemoveListener(this);
      m_perkDisplayHelper.Destroy();
      
      m_bonusDisplayHelper.Destroy();
      
      ValleRia.Logging.Logger.Debug("GameScene [" + m_gameID + "] Destroy() called.");
    }
    
    public bool NecessaryAnimsOver() {
      return m_necessaryAnimsAreOver;
    }
    
    protected override void SetUpWideScreen(GameObject parent, string levelName = null)
    {
      // Ignores both arguments and always sets up gameUI instead.
      base.SetUpWideScreen(gameUI);
    }
    #endregion

    
    #region Callbacks
    /// <summary>
    /// Opens the pause menu through the TopUI pause button unless a menu is already open or focus
    /// handling is off, for example during the countdown or after game over.
    /// </summary>
    public override void OnKeyBack() {
      // process only if pause menu is not there
      if(pauseMenu == null && handleFocusChanges)
        m_topUI.BtnPausePressed();
    }

    public override void OnKeyMenu() {
      // process only if pause menu is not there
      if(pauseMenu == null && handleFocusChanges)
        m_topUI.BtnPausePressed();
    }
    
    #endregion

    
    #region Simple Interface functions

    /// <summary>
    /// Initialize the UI element
    /// </summary>
    public void InitUI()
    {
      // Assigned here rather than in Initialize, so InitUI must run before any sound call.
      soundManager = SoundManager.instance;
      
      m_topUI = gsHelper.GetTopUI();
      // The TopUI menu button leads to OnPauseMenuBtn, which opens the pause menu.
      m_topUI.SetMenuCallback(OnPauseMenuBtn);
			// anim timings inits
      if( Vars.i.Exists( GameID + "_anims_intervals_find_item_fade_out") )
        animsIntervalsFindItemFadeOut = Vars.i.GetFloat(GameID + "_anims_intervals_find_item_fade_out");
      // Per-game keys are optional. The find-item, win and lose intervals keep their previous
      // values when missing, while the re-enable and touch-delay values fall back to 0.
      if( Vars.i.Exists( GameID + "_anims_intervals_win_fade_out") )
        animsIntervalsWinFadeOut = Vars.i.GetFloat(GameID + "_anims_intervals_win_fade_out");
      if( Vars.i.Exists( GameID + "_anims_intervals_lose_fade_out") )
        animsIntervalsLostFadeOut = Vars.i.GetFloat(GameID + "_anims_intervals_lose_fade_out");
      if( Vars.i.Exists( GameID + "_anims_intervals_reenable_controls") )
        animsIntervalsLevelReEnableControls = Vars.i.GetFloat(GameID + "_anims_intervals_reenable_controls");
      else
        animsIntervalsLevelReEnableControls = 0;
      
      if ( Vars.i.Exists( GameID + "_anims_intervals_touch_delay") )
        manageTouchDelay = Vars.i.GetFloat(GameID + "_anims_intervals_touch_delay");
      else
        manageTouchDelay = 0;

			// These shared minigame keys are read without an Exists check.
			animsIntervalsComboFadeIn = Vars.i.GetFloat("minigame_anim_intervals_combo_fade_in");
			animsIntervalsComboFadeOut = Vars.i.GetFloat("minigame_anim_intervals_combo_fade_out");
			animsIntervalsFlashDuration = Vars.i.GetFloat("minigame_anim_intervals_new_level_flash_dur");
      
			animIntervalsTimeOutFadeOut = Vars.i.GetFloat("minigame_anim_intervals_time_out_fade_out");

      m_topUI.Reset();
			
			// Cleared so the next Show321Countdown shows the countdown.
			firstLevelplayed = false;
      IsTimeRunning = true;
			
			// Game UI and top bar start hidden and are revealed only when the countdown ends.
			if(gameUI) {
				gameUI.SetActive(false);
			}
			
			if(m_topUI) {
				m_topUI.visible = false;
			}
			
			gsHelper.Setup(GameID);
      // Subclass hook, called after the helper is set up.
      InitUICustom();
    }

    protected virtual void InitUICustom() {}
    
    public TopUI GetTopUI()
    {
      return gsHelper.GetTopUI();
    }

    /// <summary>
    /// Default implementation accepts every LevelParams and reports success.
    /// </summary>
    public virtual bool UpdateUI(LevelParams lp)
    {
      return true;
    }

    
    /// <summary>
    /// Returns true if touch is enabled
    /// </summary>
    public bool IsTouchEnabled()
    {
      // isTouchEnabled is inherited and separate from m_interactionsCurrentlyAllowed;
      // CurrentlyAcceptsInput needs both.
      return isTouchEnabled;
    }
    
    public bool AreInteractionsAllowed() {
      return m_interactionsCurrentlyAllowed;
    }
    
    protected bool InteractionsAllowed {
      get { return m_interactionsCurrentlyAllowed; }
    }
    
    protected bool AreNecessaryAnimsOver {
      get { return m_necessaryAnimsAreOver; }
    }
    
    /// <summary>
    /// Simulates a correct answer. Disables interactions and dispatches the result.
    /// </summary>
    public void SimulateCorrectAnswer() {
      // Ignored while input is blocked, so a simulated answer cannot land during animations or a
      // pause.
      if (CurrentlyAcceptsInput) {
        DoSimulateCorrectAnswer();
      }
    }
    
    public void SimulatePartialCorrectAnswer() {
      if (CurrentlyAcceptsInput) {
        // Games without gradual answers treat a partial answer as a full correct one.
        if (AnswerIsGradual) {
          DoSimulatePartialCorrectAnswer();
        }
        else {
          DoSimulateCorrectAnswer();
        }
      }
    }
    
    public void SimulateWrongAnswer() {
      if (CurrentlyAcceptsInput) {
        DoSimulateWrongAnswer();
      }
    }
    
    protected virtual bool CurrentlyAcceptsInput {
      // True only when interactions are allowed, touch is enabled and no required animation is
      // still running.
      get { return AreInteractionsAllowed() && isTouchEnabled && AreNecessaryAnimsOver; }
    }
    
    protected virtual void DoSimulateCorrectAnswer() {}
    
    protected virtual void DoSimulatePartialCorrectAnswer() {}
    
    protected virtual void DoSimulateWrongAnswer() {}

    public void ResumeGameFromManualPause()
    {
      // Loops are resumed before the scene, and GameInterruptionOver is sent last, after touch and
      // time are running again.
      soundManager.ResumeLoops();
      
      ResumeGame();
      // dispatch event
      DispatchEvent(new SceneEvent(SceneEvent.Type.GameInterruptionOver));
    }

    // called when the in-game menu is dismissed (from the OnPauseMenuBtn)
    private void ResumeGame()
    {
      // A failure inside TopUI is logged but does not stop touch, actions and time from being
      // restored below.
      try {
        gsHelper.GetTopUI().SceneGotResumed();
      } catch(Exception ex) {
        ValleRia.Logging.Logger.Error(
          "Error while trying to resume game. TopUI.SceneGotResumed() will not be called. " +
          ex);
      }
      EnableTouch();		// re-enable touch
      ResumeSchedulerAndActions();	// resume gameplay (animations)
      IsTimeRunning = true;		// resume time
      isTouchEnabled = true;		// enable touch
      pauseMenu = null;		// reset
    }

    public void PauseGame()
    {
      // Leaves m_interactionsCurrentlyAllowed alone; callers such as PauseEverything call
      // DisableTouch separately.
      PauseSchedulerAndActions();	// pause gameplay (animations)
      isTouchEnabled = false;		// disable touch
      IsTimeRunning = false;		// pause time
    }

    /// <summary>
    /// Treats the level as lost. Naming convention is legacy, this may be invoked
    /// because we ran out of time without having achieved a victory.
    /// </summary>
    protected virtual void ShowLevelLost()
    {
      // just animate a bit and go for the next one
      Anims.PerformAfterDelay(new Anims.Callback(EndLevelAnimsComplete),
                              gameObject, animsIntervalsLostFadeOut);
      // Touch goes off at once, while EndLevelAnimsComplete runs after the lose fade-out interval.
      DisableTouch();

      if (m_playAnswerSound) {
        soundManager.PlaySoundOnce(gsHelper.SND_ID_ANSWER_WRONG);
      }
    }

    /// <summary>
    /// Executed when we achieve victory.
    /// </summary>
    protected virtual void ShowLevelWon()
    {
      // just animate a bit and go for the next one
      Anims.PerformAfterDelay(new Anims.Callback(EndLevelAnimsComplete),
                              gameObject, animsIntervalsWinFadeOut);
      // Same flow as a loss, but uses the win fade-out interval and the correct-answer sound.
      DisableTouch();
      SoundCorrect();
    }
    
    /// <summary>
    /// Called when we decided to skip the game, likely by invoking GameWithinTimeLimit.Age with large values.
    /// Makes no promises as to the state of the game itself, so proper skipping requires some work.
    /// </summary>
    protected virtual void ShowLevelSkipped() {
      // we reuse the end of the lost animation.
      ShowLevelLost();
    }
    
    public virtual void ShowTimeIsUp()
    {
      // HideGameOverMsg runs when the time-out message is dismissed. The ticking loop is stopped
      // before the time-up sound plays.
      gsHelper.ShowTimeOut(HideGameOverMsg);
      m_topUI.StopBlinking();
      soundManager.StopSound(ref m_tickingSoundIndex);
      soundManager.PlaySoundOnce(gsHelper.SND_ID_TIME_IS_UP);
      
      HandleCommonGameOver();
    }

    public void ShowMovesAreOver()
    {
      gsHelper.ShowMovesOver(HideGameOverMsg);
      
      HandleCommonGameOver();
    }

    public void ShowInsaneWrongAnswer()
    {
      gsHelper.ShowInsaneWrongAnswer(HideGameOverMsg);
      
      HandleCommonGameOver();
    }
    
    /// <summary>
    /// Shared by all three game-over messages: it removes any open pause menu, stops input, sound
    /// and the top bar, and marks the game as over.
    /// </summary>
    private void HandleCommonGameOver()
    {
      // destroy old menu if any
      if(pauseMenu != null)
        Destroy(pauseMenu.gameObject);
      
      DisableTouch();

      // The fade duration comes from Vars.
      soundManager.FadeOutBgVol(Vars.i.GetFloat("sounds_timeout_gametheme_fadeout"));
      m_topUI.StopTickSound();
      m_topUI.SetActive(false);      
      handleFocusChanges = false;
      GAME_IS_OVER = true;
    }
    
    // called when proceed is clicked
    private void HideGameOverMsg()
    {
      // Shows loading gears, then defers the end event until the required animations have
      // finished.
      ShowLoadingGears();
      StartCoroutine(CheckIfReadyToEnd());
    }
    
    /// <summary>
    /// Checks every frame if we are really ready to end the game (all necessary animations are complete),
    /// so that the dispatcher can actually page us out.
    /// </summary>
    /// <returns>The if ready to end.</returns>
    private IEnumerator CheckIfReadyToEnd()
    {
      // Polls once per frame; if m_necessaryAnimsAreOver never turns true, EndSessionAnimsOver is
      // never sent.
      while(!m_necessaryAnimsAreOver) {
        yield return null;
      }
      
      handleFocusChanges = false;
      GAME_IS_OVER = true;
      // Waits the time-out fade interval before telling listeners the session's end animations are
      // over.
      yield return new WaitForSeconds(animIntervalsTimeOutFadeOut);
      DispatchEvent(new SceneEvent(SceneEvent.Type.EndSessionAnimsOver));
    }
    
    private Anims.Action[] GetPopAppearAnim() {
      return GetPopAppearAnimWithOrderInGroup(0, 1.0f);
    }
    
    private Anims.Action[] GetPopAppearAnimWithOrderInGroup(int posIndex, float targetScale) {
      return GetPopAppearAnimWithOrderInGroup(posIndex, targetScale, Vars.i.GetFloat("popup_anim_delay_per_index"), Vars.i.GetFloat("popup_anim_duration"));
    }
    
    private Anims.Action[] GetPopAppearAnimWithOrderInGroup(int posIndex, float targetScale, float delay, float duration) {
      // The pop-in is a wait followed by an eased scale to targetScale on every axis; BackOut
      // easing overshoots slightly before settling.
      return new Anims.Action[] {
        new Anims.Delay(delay),
        new Anims.ActionEase(new Anims.ScaleTo(duration, targetScale * Vector3.one), Interpolation.type.BackOut),
      };
    }
    
    /// <summary>
    /// Update the displayed time.
    /// </summary>
    public void UpdateTime(TimeSpan time) {
      // Null-checked because time updates may arrive before Initialize has set the top bar.
      if(m_topUI != null) {
        m_topUI.UpdateTime(time);
      }
    }

    /// <summary>
    /// Update the score.
    /// </summary>
    public void ShowNewScore(float total)
    {
      m_topUI.UpdateScore(total);
    }
    
    /// <summary>
    /// Update the stars display.
    /// </summary>
    public void UpdateStars(float _starProgress)
    {
      m_topUI.UpdateProgress(_starProgress);
    }

    /// <summary>
    /// Update the moves display.
    /// </summary>
    public void UpdateMoves(int _currentLevel, int _maxLevel)
    {
      m_topUI.UpdateMovesLabel(_currentLevel, _maxLevel);
    }

    protected void DisableTouch()
    {
      // Only clears the interaction flag; isTouchEnabled is not changed here.
      m_interactionsCurrentlyAllowed = false;
    }

    protected void EnableTouch()
    {
      // After game over this is a no-op, so delayed or invoked calls cannot reopen input.
      if (GAME_IS_OVER) {
        return;
      }
      m_interactionsCurrentlyAllowed = true;
    }
    
    protected void DispatchSingleTouch(int _touch) {
      DispatchEvent(new SingleTouch(_touch));
    }
    
    protected void DispatchMultiTouch(IList<int> _touches) {
      DispatchEvent(new MultiTouch(_touches));
    }

    /// <summary>
    /// Will enable touches after the specified amount of seconds. This is useful when we proceed
    /// the current presentations etc. manually and start a new set of animations.
    /// 
    /// Note that calling EnableTouchAfter once could mask certain other consequences of previous call
    /// to EnableTouchAfter with a greater value.
    /// </summary>
    /// <param name="seconds">Seconds.</param>
    private void EnableTouchAfter(float seconds)
    {
      // Invoke looks the method up by its name string, so renaming EnableTouch would make this
      // call silently do nothing.
      Invoke("EnableTouch", seconds);
    }

    protected void EnableSkip()
    {
      if(!GAME_IS_OVER)
      {
        // The Collider2D is switched on together with the flag so taps can reach this object to
        // skip.
        waitingForNextPhaseSkip = true;
        
        // enable the touch
        if(GetComponent<Collider2D>() != null)
          GetComponent<Collider2D>().enabled = true;
      }
    }
    
    public bool IsWaitingForSkip() {
      return waitingForNextPhaseSkip;
    }
    
    public void DisableSkip()
    {
      waitingForNextPhaseSkip = false;

      // disable the touch
      if(GetComponent<Collider2D>() != null)
        GetComponent<Collider2D>().enabled = false;
    }

    protected void EnableControls()
    {
      if (GAME_IS_OVER) {
        return;
      }
      // Restores both touch flags and clears the quit wait; skipped entirely after game over.
      waitingForQuit = false;	
      isTouchEnabled = true;
      EnableTouch();
    }
    
    protected void EnableControlsAfterAnims()
    {
			// Uses the per-game re-enable interval, which is 0 when that key is missing.
			Anims.PerformAfterDelay(new Anims.Callback(EnableControls), gameObject, animsIntervalsLevelReEnableControls);
    }

    protected void EndLevelAnimsComplete()
    {
      // Both guards stop end-level callbacks scheduled earlier from acting after a quit or game
      // over.
      if(waitingForQuit)
        return;

      if (GAME_IS_OVER) {
        return;
      }
	
      // Sprites are cleared before either branch, so the insane round and the next level both
      // start from an empty board.
      ClearSprites();
      
      // check for insane level start
      if(showInsaneLevelIntroAfterLevelAnims) {
        StartInsaneRound();
      }
      else {
        DispatchEvent(new SceneEvent(SceneEvent.Type.EndLevelAnimsOver));
      }
    }
    
    public void SoundTimeWarning()
    {
      m_topUI.StartBlinking();
      // The returned handle is kept so CancelTimeWarning and the game-over paths can stop this
      // loop.
      m_tickingSoundIndex = soundManager.PlaySoundLoop(gsHelper.SND_ID_TIMER_TICKING, -1);
    }
    
    public void CancelTimeWarning()
    {
      m_topUI.StopBlinking();
      soundManager.StopSoundLoop(ref m_tickingSoundIndex);
    }
    
    protected void SoundCorrect() {
      if (m_playAnswerSound) {
        soundManager.PlaySoundOnce(gsHelper.SND_ID_ANSWER_RIGHT);
      }
    }
    
    protected void SoundWrong() {
      if (m_playAnswerSound) {
        soundManager.PlaySoundOnce(gsHelper.SND_ID_ANSWER_WRONG);
      }
    }

    public void QuitGame()
    {
      // Marks the game over and blocks input at once, so nothing scheduled earlier can re-enable
      // touch. ReadyForForcedQuit is scheduled 0.1 s later so running transitions can stop first.
      GAME_IS_OVER = true;
      handleFocusChanges = false;
      isTouchEnabled = false;
      DisableTouch();
      
      // wait a bit to stop current transitions
      Anims.PerformAfterDelay(new Anims.Callback(ReadyForForcedQuit), gameObject, 0.1f);
      
      m_topUI.StopBlinking();
      soundManager.StopSound(ref m_tickingSoundIndex);
      
      GAME_IS_OVER = true;
    }

    private void ReadyForForcedQuit()
    {
      // Covers the screen with gears and a background at 0.7 before AbortGame is dispatched.
      ShowLoadingGears();
      ShowLoadingBG(0.7f);
      DispatchEvent(new SceneEvent(SceneEvent.Type.AbortGame));
    }

    private void ShuffleIntArray(int[] arr)
    {
      AppCommon.ShuffleIntArray(arr);
    }

    /// <summary>
    /// Resets flags and the top bar for a new run. Focus handling stays off until the next
    /// countdown ends, and firstLevelplayed is cleared so that countdown is shown again.
    /// </summary>
    public virtual void Restart()
    {
      ValleRia.Logging.Logger.Warning("Restart");
      
      // setting it by default as actions have not started yet
      m_necessaryAnimsAreOver = true;
      ClearSprites();
      ClearLoadingGears();
      HideLoadingBG();
      handleFocusChanges = false;
      GAME_IS_OVER = false;
      firstLevelplayed = false;
      m_topUI.Reset();
    }

    private void RequestRestart()
    {
      ValleRia.Logging.Logger.Warning("ReadyForForcedRestart");
      DispatchEvent(new SceneEvent(SceneEvent.Type.RequestRestart));
    }

    private void CheckFirstLevelAndCountDown()
    {
      // Runs only once per run: firstLevelplayed is set below, and Restart and InitUI clear it.
      if(!firstLevelplayed) {
        isTouchEnabled = false;
        PauseGame();
        PauseAllAnimations(true);
        
        // Disabling this component and hiding gameUI freezes the scene behind the countdown;
        // CountDownIsOver reverses both.
        this.enabled = false;
        gameUI.SetActive(false);
        handleFocusChanges = false;
        gsHelper.ShowCountdown(CountDownIsOver);

        // The time flag is set back to true before the countdown ends, undoing the PauseGame
        // above.
        IsTimeRunning = true;
        firstLevelplayed = true;
      }
    }

    /// <summary>
    /// Wraps a plain delegate as an Anims callback scheduled on this game object after the given
    /// number of seconds.
    /// </summary>
    protected void CallFunc(System.Action callback, float after)
    {
      Anims.PerformAfterDelay(new Anims.Callback(callback), gameObject, after);
    }
    
    protected void StopAllActions()
    {
      // Searches the whole hierarchy from the root, unlike PauseAllAnimations, which looks only
      // under this object.
      Anims[] actions = transform.root.gameObject.GetComponentsInChildren<Anims>();

      foreach(Anims anim in actions) {
        Anims.Cancel(anim);
      }
    }

    // general calls
    public virtual void PrepareForGame()
    {}

		/// <summary>
		/// Show a countdown 3-2-1 before the game starts
		/// </summary>
		public void Show321Countdown()
		{
		  // show 321 countdown
      CheckFirstLevelAndCountDown();
		}
		
		/// <summary>
		/// Buttons are registered and input resumed here, after the countdown has been shown.
		/// </summary>
		public void StartGame() {
		  m_gameStarted = true;
		  
      RegisterButtonHandlers();
      
      // resume the game
      ResumeGame();
		}

    private void PrepareRestartRequest()
    {
      ValleRia.Logging.Logger.Warning("PrepareRestartGame");
      
      // Locks the game, shows loading, and cancels every Anims in the hierarchy so no pending
      // callback fires during the restart.
      GAME_IS_OVER = true;
      handleFocusChanges = false;

      ShowLoadingGears();
      ShowLoadingBG(0.7f);
      
      StopAllActions();
      
      isTouchEnabled = false;
      DisableTouch();
      ResetUI();
      
      // RequestRestart is dispatched 0.1 s later, after the UI reset below has taken effect.
      CallFunc(RequestRestart, 0.1f);
      m_topUI.StopBlinking();
      m_topUI.EnableButton();
      pauseMenu = null;
      soundManager.StopSound(ref m_tickingSoundIndex);
      
      soundManager.FadeOutBgVol(Vars.i.GetFloat("sounds_timeout_gametheme_fadeout"));
      GAME_IS_OVER = true;
      // Leaves a marker that this scene went through a restart.
      restarted = true;
    }
    #endregion

    protected virtual void ResetUI() {}

  
    // =========
    // Internals
    // =========
    

    protected virtual void CustomFadeOut() {}

    private void RemoveDescription() {}

    // called when countdown is over
    private void CountDownIsOver()
    {
      // Turns input and focus handling back on, starts the theme music, and unfreezes what
      // CheckFirstLevelAndCountDown froze.
      isTouchEnabled = true;
      handleFocusChanges = true;
      
      // The theme name is read from the per-game key GameID plus "_theme".
      string theme_key = GameID + "_theme";
  		string gameTheme = Vars.i.GetString(theme_key);
  		SetMusicThemeAndPlay(gameTheme);
      
      PauseAllAnimations(false);
      this.enabled = true;
      gameUI.SetActive(true);
      
      DispatchEvent(new SceneEvent(SceneEvent.Type.CountdownOver));
    }
    
    private void SetMusicThemeAndPlay(string _gameTheme)
    {      
      // The difficulty type comes from the session info service and picks between the relaxed and
      // timed music variants.
      PlayDifficultyType diffType = ValleRia.Application.ServicesByType.GetService<IPlaySessionInfoProvider>().DifficultyType;
      
      musicTheme = LoadThemeSound(_gameTheme, diffType);
      soundManager.SetNewBgMusic(musicTheme, true, Vars.i.GetFloat("sounds_timeout_gametheme_fadein"));
    }
    
    private string GetThemeSound(string _gameTheme)
    {
      // Any theme other than "victorian" falls back to the tribal music.
      if(_gameTheme.Equals("victorian"))
        return "Victorian";
      else
        return "Tribal";
    }
    
    private string GetSoundPostfix(PlayDifficultyType _diffType)
    {
      // Any difficulty other than Relaxed uses the timed music.
      if(_diffType == PlayDifficultyType.Relaxed)
        return "Relaxed";
      
      return "Timed";
    }
    
    private AudioClip LoadThemeSound(string _gameTheme, PlayDifficultyType _diffType)
    {
    	string theme = GetThemeSound(_gameTheme);
    	string postfix = GetSoundPostfix(_diffType);
    	
    	// For example, theme "victorian" at Relaxed difficulty gives the path
    	// "Music/VictorianRelaxed"; the as-cast yields null if the loaded asset is not an
    	// AudioClip.
    	string name = theme + postfix;
      string path = "Music/" + name;
    	AudioClip music = null;
      music = (Resources.Load(path) as AudioClip);
    	return music;
    }
    
    private float GetThemeLoopTime(string _gameTheme, PlayDifficultyType _diffType)
    {
      // Builds the Vars key in fixed order. For example, Relaxed difficulty with "victorian" gives
      // "in_game_relaxed_victorian_loop_time", and any other difficulty and theme gives
      // "in_game_timed_tribal_loop_time".
      string varName = "in_game_";
      
      if(_diffType == PlayDifficultyType.Relaxed) {
        varName = varName + "relaxed_";
      }
      else {
        varName = varName + "timed_";
      }
      
      if(_gameTheme.Equals("victorian")) {
        varName = varName + "victorian_";
      }
      else {
        varName = varName + "tribal_";
      }
      
      varName = varName + "loop_time";
      return Vars.i.GetFloat(varName);
    }
    
    private void OnPauseMenuBtn() {
      PauseEverything(true);
    }
    
    private void PauseEverything(bool _initiatedByUser) {
      // A pause from the menu button is reported as GameInterruptedByUser, and one from losing
      // focus as GameInterrupted.
      SceneEvent.Type evtType = _initiatedByUser ? SceneEvent.Type.GameInterruptedByUser : SceneEvent.Type.GameInterrupted;
      DispatchEvent(new SceneEvent(evtType));
      
      // pauses everything important
      PauseGame();
      m_topUI.SceneGotPaused(false, false);		// false -> forced - since it's been clicked manually
      
      soundManager.PauseBGmusic();
      soundManager.PauseLoops();
      DisableTouch();
      // The top bar button stays disabled while the menu is open; PrepareRestartRequest re-enables
      // it.
      m_topUI.DisableButton();
      
      SoundManager.instance.PlaySoundOnce(SND_WOODEN_PANEL_OPEN);
      
      // The menu's buttons map to resume, quit and restart request, in that order.
      pauseMenu = gsHelper.ShowInGameMenu();

      pauseMenu.SetupWithGame(GameID);
      pauseMenu.SetButtonCallbacks(ResumeGameFromManualPause, QuitGame, PrepareRestartRequest);
      
      // The help service decides whether instructions appear, and the same answer is sent to
      // analytics.
      bool tutorialExists = ShouldShowInstructionsInPauseMenu;
      if(tutorialExists) pauseMenu.ShowInstructions();
      
      ZENLALIA.ZENLALIAAnalytics.instance.InGameMenu(tutorialExists);
    }

    protected void SetNecessaryAnimsOverFalse()
    {
      m_necessaryAnimsAreOver = false;
    }
    
    protected void SetNecessaryAnimsOverTrue()
    {
      m_necessaryAnimsAreOver = true;
    }

    protected void ScheduleNecessaryAnimsOverTrue(float dur)
    {
      Anims.PerformAfterDelay(new Anims.Callback(SetNecessaryAnimsOverTrue), gameObject, dur);
    }

    public virtual void SkipIntro() {}
    
    #region Insane Level Code
    
    public void EnableInsaneRound() {
      showInsaneLevelIntroAfterLevelAnims = true;
    }
    
    private void StartInsaneRound() {
      // Saves the background volume, then mutes it temporarily while the insane-round message is
      // shown.
      m_volumeBeforeInsaneMsg = SoundManager.instance.GetMasterBGvol();
      SoundManager.instance.SetMasterBGvolTmp(0f);
      
      PauseGame();
      DispatchEvent(new SceneEvent(SceneEvent.Type.GameInterrupted));
      
      soundManager.PlaySoundOnce(gsHelper.SND_ID_INSANE_ROUND_STARTS);
      m_topUI.visible = false;
      
      // Set directly rather than through DisableTouch, so the flag is set again in
      // ResumeAfterInsaneRoundMsg.
      m_interactionsCurrentlyAllowed = false;
      
      gsHelper.ShowInsaneRoundMessage(ResumeAfterInsaneRoundMsg);
      
      // Cleared so the next EndLevelAnimsComplete dispatches the normal event again.
      showInsaneLevelIntroAfterLevelAnims = false;
    }

    private void ResumeAfterInsaneRoundMsg()
    {
      // Clears NGUI's list of last touched objects before interaction is allowed again.
      UICamera.lastTouchObjects.Clear();
      
      m_interactionsCurrentlyAllowed = true;
      m_topUI.visible = true;
      
      ResumeGame();
      DispatchEvent(new SceneEvent(SceneEvent.Type.GameInterruptionOver));
      // Volume comes back after resuming, and EndLevelAnimsOver is dispatched next so the delayed
      // level flow continues.
      SoundManager.instance.SetMasterBGvolTmp(m_volumeBeforeInsaneMsg);
      
      // Display level intro
      DispatchEvent(new SceneEvent(SceneEvent.Type.EndLevelAnimsOver));
    }

    
    #endregion
    
    #region Handling touch

    /// <summary>
    /// A null payload is ignored. Otherwise the outcome decides which subclass hook runs after
    /// manageTouchDelay seconds.
    /// </summary>
    public void ManageTouchWithDelay(Dictionary<string, object> data) {
      if(data == null)
        return;
      
      // The latest touch payload is kept, while each delayed callback receives the data of its
      // own call.
      correctWrongData = data;
      
      object outcome; 
      data.TryGetValue(kGameScene_Touch_outcome, out outcome);
    
      bool corrAns = false;
      if(outcome is bool) {
        corrAns = (bool)outcome;
      }
      
      // Each lambda captures its own data, so quick successive touches each get their own payload
      // even though correctWrongData holds only the latest.
      if (corrAns) {
        CallFunc(() => ManageDelayedCorrectTouch(data), manageTouchDelay);
      }
      else {
        CallFunc(() => ManageDelayedWrongTouch(data), manageTouchDelay);
      }
    }
    
    private void ManageDelayedCorrectTouch_() {
      ManageDelayedCorrectTouch(correctWrongData);
      correctWrongData = null;
    }
    
    private void ManageDelayedWrongTouch_() {
      ManageDelayedWrongTouch(correctWrongData);
      correctWrongData = null;
    }
    
    /// <summary>
    /// Subclass hooks receive the full touch payload after the delay.
    /// </summary>
    protected virtual void ManageDelayedCorrectTouch(Dictionary<string, object> data) {}

    protected virtual void ManageDelayedWrongTouch(Dictionary<string, object> data) {}

    #endregion

    #region End state code
    
    /// <summary>
    /// These three share one path, so the touch delay applies equally to wins, losses and skips.
    /// </summary>
    public void ShowLevelLostWhenReady() {
      ShowLevelResultWhenReady(ShowLevelLost);
    }
    
    public void ShowLevelWonWhenReady() {
      ShowLevelResultWhenReady(ShowLevelWon);
    }
    
    public void ShowLevelSkippedWhenReady() {
      ShowLevelResultWhenReady(ShowLevelSkipped);
    }
    
    private void ShowLevelResultWhenReady(System.Action _action) {
      // Touch is disabled first so no new touches land during the wait. For example, with a 0.3 s
      // delay the result shows 0.3 s later; with 0 it shows at once.
      if (manageTouchDelay > 0) {
        DisableTouch();
        CallFunc(_action, manageTouchDelay);
      }
      else {
        _action();
      }
    }
    #endregion

    #region Handling focus changes

    private void OnApplicationFocus(bool focusStatus)
    {
      // Losing focus after StartGame, while focus handling is on, opens the pause menu.
      if(m_gameStarted && handleFocusChanges && !focusStatus) {
        Obscure();
      }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
      // Acts when pauseStatus is false, which Unity passes as the application resumes, so
      // returning to the game shows the pause menu.
      if(m_gameStarted && handleFocusChanges && !pauseStatus) {
        Obscure();
      }
    }

    private void Obscure()
    {
      // Does nothing if a menu is already open, so repeated focus events do not stack menus.
      if(pauseMenu == null)
      {
        PauseEverything(false);
      }
    }

    private void PauseAllAnimations(bool paused)
    {
      // Only Anims under this object are affected.
      Anims[] anims = GetComponentsInChildren<Anims>();
      foreach(Anims anim in anims) {
        anim.paused = paused;
      }
    }

    #endregion
    
    #region Perk / Bonus display
    
    /// <summary>
    /// Both display helpers are created in Initialize, so these must not be called before it.
    /// </summary>
    public void ShowBonus(BonusParams _bonus) {
      m_bonusDisplayHelper.DisplayBonus(_bonus);
    }
    
    public void ShowAppliedPerk(PerkExecutionEvent _event) {
      ValleRia.Logging.Logger.Debug(" ShowAppliedPerk: " + _event.PerkID + ", " + _event.EffectType);
      
      m_perkDisplayHelper.DisplayAppliedPerk(_event);
    }
    
    #endregion
    
    #region Item utilities
    
    public Vector2 GetTrimmedSizeForItem(Item item, Vector2 nonTrimmedSize)
    {
      // Returns min(width, width × ratio) and min(height, height ÷ ratio). For example, size (100,
      // 50) with ratio 2 gives (100, 25), and with ratio 0.5 gives (50, 50).
      Vector2 trimmedSize = nonTrimmedSize;
      
      float width = nonTrimmedSize.x;
      float height = nonTrimmedSize.y;
      float ratioImage = item.ratioWtH;
      
      // Width
      float w2 = width * ratioImage;
      if(w2 > width)
      {
        trimmedSize.x = width;
      }
      else {
        trimmedSize.x = w2;
      }
      
      // Height
      float h2 = height / ratioImage;
      if(h2 > height)
      {
        trimmedSize.y = height;
      }
      else {
        trimmedSize.y = h2;
      }
      
      return trimmedSize;
    }
    
    // scales item to fit in one grid cell as per various parameters
    public void GetResizedSpriteAndParamsForItem(Item it, Vector2 size, bool handleRetina,
                                out float scale, out bool rotateToFit)
    {
      float width = size.x;
      float height = size.y;

      // The factor enlarges the trimmed size to fill the cell along its tighter dimension.
      float magnificationFactor;

      Vector2 trimmedSize = GetTrimmedSizeForItem(it, size);

      magnificationFactor = 0;


      // For a wide trimmed box, it compares how much of each side is already filled. For example,
      // size (100, 50) with ratio 2 trims to (100, 25): 25/50 = 0.5 is below 100/100 = 1, so the
      // factor is 50/25 = 2.
      if (trimmedSize.y < trimmedSize.x)
      {
        if (trimmedSize.y / height < trimmedSize.x / width)
        {
          magnificationFactor = height / trimmedSize.y;
        }
        else
        {
          magnificationFactor = width / trimmedSize.x;
        }
      }
      else
      {
        // For a tall trimmed box, the comparison uses the swapped cell sides, matching the case
        // where the sprite is later rotated.
        if (trimmedSize.y / width < trimmedSize.x / height)
        {
          magnificationFactor = width / trimmedSize.y;
        }
        else
        {
          magnificationFactor = height / trimmedSize.x;
        }
      }
      
      scale = magnificationFactor;
      // Rotation is requested only for a tall image (ratio below 1) placed in a wide cell.
      rotateToFit = false;
      
      // check for rotate
      if(it.ratioWtH < 1f && size.x > size.y)
      {
        rotateToFit = true;
      }
      
      // check for maximum size limit, we will clip image if too large
      if(scale*128f > size.x) {
      Debug.Log(
        "Size fixed from " + scale +
        " to " + size.x/135f + " ###################################################");
      scale = size.x / 135f;
      }
    }

    /*
    Helper method to scale up a UISprite proportionally to be displayed on the requested screen that we do not place outside its boundaries.
    It scales it up as much as possible according to the screen and then rotates.
    */
    public void GetScaledSpriteForItem(Item it, UISprite spriteToScale, Vector2 size)
    {
      // Delegates to the Transform overload with the sprite's own transform.
      GetScaledSpriteForItem(it, spriteToScale.transform, size);
    }

    /// <summary>
    /// Helper method to scale up a UISprite proportionally to be displayed on the requested screen
    /// that we do not place outside its boundaries.
    /// It scales it up as much as possible according to the screen and then rotates.
    /// </summary>
    /// <param name="it">The item which governs sprite size.</param>
    /// <param name="spriteToScale">Sprite to scale.</param>
    /// <param name="size">Size.</param>
    public void GetScaledSpriteForItem(Item it, Transform spriteToScale, Vector2 size)
    {
      // Gets scale and rotation from GetResizedSpriteAndParamsForItem with handleRetina false. The
      // scale overwrites localScale uniformly, and any rotation is added to the current one.
      float scale;
      bool rotateToFit;
      
      // get scaled size and rotation param
      GetResizedSpriteAndParamsForItem(it, size, false, out scale, out rotateToFit);
      
      // set scaling factor
      spriteToScale.localScale = Vector3.one * scale;

      // rotate
      if (rotateToFit)
      {
        spriteToScale.Rotate(Vector3.forward, -90); //Rotate clockwise by 90 degrees around the Z axis
      }        
    }
    #endregion
    

    #region Misc utilities
    

    /// <summary>
    /// Subclass hook called on level end and restart to remove the level's sprites.
    /// </summary>
    protected virtual void ClearSprites()
    {}

    #endregion

    protected string GameID {
      get { return m_gameID; }
    }
    
    public bool IsTimeRunning {
      get { return m_isTimeRunning; }
      set { m_isTimeRunning = value; }
    }
    
    private bool ShouldShowInstructionsInPauseMenu {
      // Asks the help service on every read, so the answer can change between pauses.
      get { return ValleRia.Application.ServicesByType.GetService<IGameHelpDecisionMaker>().ShouldShowInstructionsInPause(); }
    }

    protected virtual void OnPerkNotificationShown(IPerkNotification _notification) {
      // Only full-screen notifications pause the game; other notification types leave play
      // running.
      if(_notification.SupportedNotificationType == NotificationType.FullScreen) {
        DisableTouch();
        PauseGame();
      }
    }
    
    protected virtual void OnPerkNotificationRemoved(IPerkNotification _notification) {
      // Reverses the pause when a full-screen notification goes away by enabling touch and
      // resuming the scene.
      if(_notification.SupportedNotificationType == NotificationType.FullScreen) {
        EnableTouch();
        ResumeGame();
      }
    } 
    
    public void notify(ValleRia.Events.Event _event) {
      // The event type string picks the handler. After handling, the same event is dispatched from
      // this scene so the scene's own listeners also receive it.
      if(_event.type == "PerkNotificationShown") {
        PerkNotificationEvent perkEvent = _event as PerkNotificationEvent;
        OnPerkNotificationShown(perkEvent.Notification);
        DispatchEvent(_event); // pass it along...
      }
      else if(_event.type == "PerkNotificationRemoved") {
        PerkNotificationEvent perkEvent = _event as PerkNotificationEvent;
        OnPerkNotificationRemoved(perkEvent.Notification);
        DispatchEvent(_event); // pass it along...
      }
    }
  }
}
