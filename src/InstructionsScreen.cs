/*
 * Runs a pre-game instructions screen. Initialize must run first: it moves the instructions canvas
 * off-screen, hides the play button, labels it with the session's energy cost and tells the guided
 * flow the screen opened. Play slides the canvas in and fades in a black backdrop. 0.7 s later
 * OnProjectorReady starts the projection loop, cycles the instruction sprites and schedules the
 * play button, after which the mode button may appear. A play tap hands off through the play
 * callback, sometimes after a relaxed-mode upsell. Back or close runs HideAndClose, and m_isHiding
 * then blocks further closes, Play and play taps.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

using ZENLALIA;
using ZENLALIA.Content;
using ZENLALIA.Scenes;
using ZENLALIA.Flow;

using ValleRia;
using ValleRia.Actions;
using ValleRia.Application;

using ValleRia.Unity.NGUI;

public class InstructionsScreen : GraphicLayer 
{

    /// <summary>
    /// Frame count, equal to the length of the durations array; UpdateTutorialFrame wraps its index
    /// by this.
    /// </summary>
    private int totalFrames;
    /// <summary>
    /// Counter that only grows; the frame shown is this value modulo totalFrames.
    /// </summary>
    private int tutorialFrameInd;
    /// <summary>
    /// Seconds each instruction sprite stays up, read per game from Vars under the game ID plus
    /// "_instructions_durations".
    /// </summary>
    private float[] instructionsDuration;

    public AudioClip SND_ID_PROJECTION;
    public AudioClip SND_ID_SPROCKET_TIME_NOTICE;
    public AudioClip SND_ID_BTN_CLICK;
    public AudioClip SND_ID_MENU_BG;

    public UISprite instrImg;
    public UIButton backButton;
    public UISprite backButtonCont;
    public UIButton playGameBtn;
    public UISprite playGameBtnCont;
    public UISprite modeButton;
    public UISprite modeButtonCont;
    
    private PlayModeButton m_playModeButton;

    private string kConfirmationPanelQuitChallenge = "QuitChallenge";

    private int m_currentMode = (int)PlayDifficultyType.SkillBased;

    private string m_gameID;
    private PlaySessionMode m_sessionMode;

    /// <summary>
    /// True exactly when a back callback was supplied; read through BackButtonEnabled.
    /// </summary>
    private bool m_showBackBtn;

    /// <summary>
    /// Executed in OnProjectorReady and forwarded by FastForward with no null check, so Initialize
    /// needs a non-null value here.
    /// </summary>
    private IAction m_projectorReadyCallback;
    /// <summary>
    /// Executed by ClosingAnimOver once StartGame runs, handing control to the game.
    /// </summary>
    private IAction m_playCallback;
    /// <summary>
    /// Executed by CloseScene at the end of a back or close exit.
    /// </summary>
    private IAction m_backCallback;

    // new stuff

    private UIPanel m_background;

    private UIPanel m_instructionsCanvas;
    /// <summary>
    /// Designed local position of the canvas, recorded before it is moved away; ShowProjector
    /// slides back to it.
    /// </summary>
    private Vector3 m_canvasRealPos;
    /// <summary>
    /// Start point set in Initialize: y is the panel's view height divided by 100. HideAndClose
    /// multiplies y back by 100 for its exit target, so a view height of 1920 gives 19.2 here and
    /// 1920 on exit.
    /// </summary>
    private Vector3 m_canvasHiddenPos;

    /// <summary>
    /// Set once HideAndClose begins and never cleared.
    /// </summary>
    private bool m_isHiding;
    /// <summary>
    /// Delay-and-slide sequence for the play button, kept so FastForward can skip it and
    /// HideAndClose can abort it.
    /// </summary>
    private IAction m_showButtonAction;

    // SFX

    private int m_projectionSoundIndex;

    public void Initialize(string _gameID, PlaySessionMode _sessionMode, IAction _onProjectorReadyCallback,
        IAction _playCallback, IAction _backCallback)
    {

        // Stops the device screen from sleeping while instructions play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        m_gameID = _gameID;
        m_sessionMode = _sessionMode;
        m_projectorReadyCallback = _onProjectorReadyCallback;
        m_backCallback = _backCallback;
        m_playCallback = _playCallback;

        m_showBackBtn = _backCallback != null;

        m_isHiding = false;

        isTouchEnabled = true;

        // Moves the whole screen onto the camera's current event layer so NGUI routes touches to
        // it.
        var layer = UICamera.GetCurrentSingleEventLayer();
        NGUITools.SetLayer(gameObject, layer);

        instructionsDuration = Vars.i.GetFloatArray(GameID + "_instructions_durations");
        totalFrames = instructionsDuration.Length;

        // Puts the play button's parent at the right edge; ScheduleShowPlayButton later pushes it
        // further right and slides it back in.
        playGameBtnCont.transform.parent.localPosition = new Vector3(ResolutionHelper.currentScreenWidth / 2f,
            playGameBtnCont.transform.parent.localPosition.y, playGameBtnCont.transform.parent.localPosition.z);

        // Portrait anchors the back button at minus half of currentScreenWidth, landscape at minus
        // halfScreenWidth.
        if (!ResolutionHelper.IsLandscape())
            backButtonCont.transform.parent.localPosition = new Vector3(-ResolutionHelper.currentScreenWidth / 2f,
            backButtonCont.transform.parent.localPosition.y, backButtonCont.transform.parent.localPosition.z);
        else
            backButtonCont.transform.parent.localPosition = new Vector3(-ResolutionHelper.halfScreenWidth,
            backButtonCont.transform.parent.localPosition.y, backButtonCont.transform.parent.localPosition.z);

        if (_sessionMode == PlaySessionMode.QuickGame)
        {
            // The mode button is only wired in QuickGame sessions, so m_playModeButton stays null
            // otherwise, and every use of it must be guarded or reached only in QuickGame mode.
            m_playModeButton = modeButton.GetComponent<PlayModeButton>();
        }

        // With no back callback the back button is never shown.
        if (!BackButtonEnabled)
        {
            backButtonCont.transform.parent.gameObject.SetActive(false);
        }
        // Kept hidden until ScheduleShowPlayButton activates it after the canvas lands.
        playGameBtnCont.transform.parent.gameObject.SetActive(false);

        CheckShowEnergyIcon();

        m_background = transform.FindChild("solidBlackFullScreenBG").GetComponent<UIPanel>();
        m_instructionsCanvas = transform.FindChild("InstructionsCanvas").GetComponent<UIPanel>();

        // Read before the canvas is moved, otherwise the hidden position would be stored as the
        // real one.
        m_canvasRealPos = m_instructionsCanvas.gameObject.transform.localPosition;
        m_canvasHiddenPos = new Vector3(0, (m_instructionsCanvas.GetViewSize().y / 100f), 0);
        m_instructionsCanvas.gameObject.transform.position = m_canvasHiddenPos;

        // Transparent until OnProjectorReady fades it in over one second.
        instrImg.alpha = 0;

        ServicesByType.GetService<IGuidedGameFlow>().OnInstructionsOpened(m_gameID).Execute();

        Ready();
    }

    public void Play()
    {
        // Once closing has started, the canvas must not slide back in.
        if (m_isHiding)
        {
            return;
        }

        ShowProjector();
    }

    /// <summary>
    /// Hardware back closes the screen only when a back callback exists; otherwise it just
    /// fast-forwards pending actions.
    /// </summary>
    public override void OnKeyBack()
    {
        if (BackButtonEnabled)
        {
            HideAndClose();
        }
        else
        {
            FastForward();
        }
    }

    private void ShowProjector()
    {
        // The 0.7 s slide, the 0.7 s backdrop fade to 0.65 alpha and the 0.7 s callback delay
        // share one length, so OnProjectorReady fires as the canvas lands.
        Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(0.7f, m_canvasRealPos), Interpolation.type.QuadOut), m_instructionsCanvas.gameObject);

        // Resets the backdrop to transparent so the fade always starts from 0.
        m_background.gameObject.GetComponent<UIRect>().alpha = 0;
        Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(0.7f, 0.65f), Interpolation.type.QuadOut), m_background.gameObject);

        Anims.PerformAfterDelay(new Anims.Callback(OnProjectorReady), gameObject, 0.7f);
    }

    private void HideAndClose()
    {
        if (m_isHiding)
        {
            return;
        }

        m_isHiding = true;

        // Slides the canvas up to the hidden point, with y scaled back by 100, while the backdrop
        // fades out.
        Anims.Perform(new Anims.ActionEase(
            new Anims.MoveTo(0.7f, new Vector3(m_canvasHiddenPos.x, m_canvasHiddenPos.y * 100f, m_canvasHiddenPos.z)),
            Interpolation.type.QuadIn),
            m_instructionsCanvas.gameObject);

        Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(0.7f, 0f), Interpolation.type.QuadOut), m_background.gameObject);

        // Fires at 0.77 s, just after the 0.7 s slide and fade end, so the scene closes once the
        // canvas is gone.
        Anims.PerformAfterDelay(new Anims.Callback(QuitCurrentSession), gameObject, 0.77f);

        new ConcurrentCompositeAction(new DelegateAction(FadeoutSprocketSounds),
            SprocketActionFactory.HideBubble(),
            SprocketActionFactory.HideSprocket()).Execute();

        // Stops a pending play-button slide so it does not appear or notify the guided flow during
        // the exit.
        if (m_showButtonAction != null)
        {
            m_showButtonAction.Abort();
        }
    }

    private void OnProjectorReady()
    {
        ScheduleShowPlayButton();

        tutorialFrameInd = 0;
        NextTutorialFrame();

        Anims.Perform(new Anims.FadeIn(1.0f), instrImg);

        // Loop handle kept so StartGame or QuitCurrentSession can stop it by reference.
        m_projectionSoundIndex = SoundManager.instance.PlaySoundLoop(SND_ID_PROJECTION, -1);

        m_projectorReadyCallback.Execute();
    }

    private void ScheduleShowPlayButton()
    {
        // Players who have never played this game wait 4 s before the play button slides in;
        // others see it at once.
        float delayResult = ShouldDelayShowingPlayButton ? 4.0f : 0;

        float distance = playGameBtnCont.CalculateBounds().size.x;

        const float TIME = 0.5f;

        playGameBtnCont.transform.parent.gameObject.SetActive(true);

        // First pushes the button's parent right by its own width, and only then measures the
        // slide distance from the pushed position.
        playGameBtnCont.transform.parent.localPosition += Vector3.right * distance;
        // In landscape the slide ends at halfScreenWidth: with halfScreenWidth 640, a start x of
        // 640 and a width of 200, the parent moves to 840 and slides left 200. In portrait it
        // slides back by the width.
        distance = GetPlayButtonMoveByDistance();

        // Runs a delay, then the slide wrapped by CreateFFProtect, then waits TIME for the slide
        // to finish before OnPlayButtonShown.
        m_showButtonAction = new SequencialCompositeAction(new Delay(delayResult),
            ActionFactory.CreateFFProtect(StandardActionFactory.CreateDelegate(() =>
            Anims.Perform(playGameBtnCont.transform.parent, new Anims.Action[] {
                new Anims.ActionEase(new Anims.MoveBy(TIME, distance * Vector3.left),Interpolation.type.SineOut)
            }))),
            ActionFactory.CreateDelay(TIME),
            new DelegateAction(OnPlayButtonShown)
        );

        float verticalHalf = ResolutionHelper.halfPlayableWidth;
        float horizontalHalf = ResolutionHelper.halfScreenHeight;

        if (m_showButtonAction != null)
        {
            m_showButtonAction.Execute();
        }
    }

    private float GetPlayButtonMoveByDistance()
    {
        if (ResolutionHelper.IsLandscape())
        {
            return playGameBtnCont.transform.parent.localPosition.x - ResolutionHelper.halfScreenWidth;
        }
        else
        {
            return playGameBtnCont.CalculateBounds().size.x;
        }
    }

    /// <summary>
    /// Forwards both the projector callback and any pending play-button sequence, after logging to
    /// analytics.
    /// </summary>
    public void FastForward()
    {
        ZENLALIAAnalytics.instance.FastForward(this, m_projectorReadyCallback);
        m_projectorReadyCallback.FastForward();

        if (m_showButtonAction != null)
        {
            m_showButtonAction.FastForward();
        }
    }

    private void OnPlayButtonShown()
    {
        // The guided flow is told first; the mode button follows.
        ServicesByType.GetService<IGuidedGameFlow>().OnInstructionsPlayBtnShown(m_sessionMode).Execute();

        ShowModeButton();
    }

    /// <summary>
    /// Shown only in QuickGame sessions when the FTUE provider allows it, so m_playModeButton is
    /// set here. It slides to a Vars x value scaled by the XHDPI size multiplier and is then
    /// enabled.
    /// </summary>
    private void ShowModeButton()
    {
        if (m_sessionMode != PlaySessionMode.QuickGame)
        {
            return;
        }

        if (!ServicesByType.GetService<IFTUEProvider>().ShouldShowGameModeChangeBtnInInstructions())
        {
            return;
        }

        var targetX = Vars.i.GetFloat("minigame_instructions_mode_button_x");
        var targetPos = modeButtonCont.transform.localPosition;
        targetPos.x = targetX * ResolutionHelper.GetSizeMultiplierFromXHDPI();
        Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(0.5f, targetPos), Interpolation.type.QuadOut), modeButtonCont.gameObject);

        m_playModeButton.Enable(true);
    }

    // Tutorial Image / Frames
    private void NextTutorialFrame()
    {
        StartCoroutine(UpdateTutorialFrame());
    }

    /// <summary>
    /// Sprite names are 1-based. With three durations, indices 0, 1, 2, 3 show instr1, instr2,
    /// instr3, instr1, each held for its own duration. This needs at least one duration entry and
    /// loops until the coroutine stops.
    /// </summary>
    private IEnumerator UpdateTutorialFrame()
    {
        while (true)
        {
            instrImg.spriteName = "instr" + ((tutorialFrameInd % totalFrames) + 1);
            yield return new WaitForSeconds(instructionsDuration[(tutorialFrameInd++) % totalFrames]);
        }
    }

    //button events

    public void CloseBtnTapped()
    {
        // Taps are ignored while touch is off, for example after QuitCurrentSession.
        if (isTouchEnabled)
        {
            SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);
            HideAndClose();
        }
    }

    public void ModeBtnTapped()
    {
        if (isTouchEnabled)
        {
            SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);

            m_playModeButton.OnButtonClicked();

            ServicesByType.GetService<IGuidedGameFlow>().OnInstructionsModeBtnClicked(m_playModeButton.CurrentMode).Execute();
        }
    }

    /// <summary>
    /// Shows loading gears, stops the projection loop and fades the music over a Vars duration. It
    /// then fades sounds, runs the play callback and hides the sprocket, in that order.
    /// </summary>
    private void StartGame()
    {
        ActionFactory.CreateShowLoadingGears().Execute();

        SoundManager.instance.StopSound(ref m_projectionSoundIndex);
        SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);
        SoundManager.instance.FadeOutBgVol(Vars.i.GetFloat("sounds_start_game_maintheme_fadeout"));
        new SequencialCompositeAction(
            new DelegateAction(FadeoutSprocketSounds),
            new DelegateAction(ClosingAnimOver),
            SprocketActionFactory.HideSprocketNow()
        ).Execute();
    }

    private void FadeoutSprocketSounds()
    {
        SoundManager.instance.FadeOutSound(0.4f);
    }

    /// <summary>
    /// Builds the play label from "msgStartGame". When the session costs energy, it appends the
    /// formatted cost and a space and activates the label's first child.
    /// </summary>
    private void CheckShowEnergyIcon()
    {
        var cost = GetEnergyCost();

        var textTransform = transform.FindChild("ButtonPlay").transform;
        var label = textTransform.FindChild("Label").GetComponent<UILabel>();
        var origStr = TextManager.Translate("msgStartGame");

        if (cost > 0)
        {
            var costStr = string.Format(TextManager.Translate("cost_postfix"), cost);
            origStr += costStr + " ";
            
            var energy = label.transform.GetChild(0);
            energy.gameObject.SetActive(true);
        }

        label.text = origStr;
    }

    /// <summary>
    /// The cost asked for is that of a session containing only this game.
    /// </summary>
    private int GetEnergyCost()
    {
        return ServicesByType.GetService<IRealEnergyCostProvider>()
            .GetEneryCostForSession(m_sessionMode, new List<string>() { m_gameID });
    }

    public void PlayBtnTapped()
    {
        // Play taps are ignored once the exit has begun.
        if (isTouchEnabled && !m_isHiding)
        {
            PlayIfCurrentModeIsAvailable();
        }
    }

    private void PlayIfCurrentModeIsAvailable()
    {
        GameFeature incompleteFeature;
        bool isPlayAvailable = PlaySessionUtils.CanPlaySession(
            ServicesByType.GetService<IPlaySessionInfoProvider>(),
            out incompleteFeature);

        // Only QuickGame sessions, which have a mode button, get the relaxed-mode upsell; others start
        // straight away even if play is unavailable.
        if (m_playModeButton != null && !isPlayAvailable)
        {
            SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);

            // The first action starts the game directly. The second grants a RelaxedMode voucher
            // and then starts the game.
            ShowRelaxedUpsellPanel(
                new DelegateAction(StartGame),
                new SequentialCompositeAction(
                    ActionFactory.GetAddVoucher(GameFeature.RelaxedMode),
                    DelegateActions.Create(StartGame)
                )
            );
        }
        else
        {
            ZENLALIAAnalytics.instance.UIButtonPresed("PlayMinigame", null, null, "game", GameID);

            StartGame();
        }
    }

    private GameObject GetCurrentScene()
    {
        MonoBehaviour scene = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
        return scene.gameObject;
    }
    
    private GameObject GetSceneParentObject(GameObject _sceneObject)
    {
        if (_sceneObject.transform.parent != null)
        {
            return _sceneObject.transform.parent.gameObject;
        }

        return _sceneObject;
    }

    /// <summary>
    /// Opens the relaxed upsell panel for this game, focused on purchase with a video trial.
    /// </summary>
    public void ShowRelaxedUpsellPanel(IAction _onRelaxedModeUnlocked, IAction _onVideoWatched)
    {
        ShopActionFactory.CreateShowRelaxedUpsellPanel(
            RelaxedUpsellPanel.UpsellFocus.PurchaseWithVideoTrial,
            GameID,
            _onRelaxedModeUnlocked,
            _onVideoWatched,
            null,
            "auto",
            null
        ).Execute();
    }

    //callbacks from anim ready
    private void ClosingAnimOver()
    {
        m_playCallback.Execute();
    }

    private void QuitCurrentSession()
    {
        SoundManager.instance.StopSound(ref m_projectionSoundIndex);

        isTouchEnabled = false; //block touches during closing transition
        CloseScene();
    }

    /// <summary>
    /// Without a back callback, closing only stops the sound and disables touch, and nothing else
    /// runs.
    /// </summary>
    private void CloseScene()
    {
        if (BackButtonEnabled)
        {
            ShowLoadingGears();
            ShowLoadingBG(0.7f);
            ZENLALIAAnalytics.instance.ExitScene("MinigameInstructions", "minigame", m_gameID);
            m_backCallback.Execute();
        }
    }

    private string GameID { get { return m_gameID; } }
    private bool BackButtonEnabled { get { return m_showBackBtn; } }

    /// <summary>
    /// A play count of zero for this game delays the play button by 4 s.
    /// </summary>
    private bool ShouldDelayShowingPlayButton
    {
        get { return ZENLALIAMetrics.Instance.GetGamesPlayed(GameID) == 0; }
    }
}
