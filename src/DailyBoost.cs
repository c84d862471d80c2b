/*
 * Runs the daily boost screen: Initialize looks up the scene objects, wires the button handlers,
 * readies the rollers, then builds a startup action from a factory that is given the session,
 * rollers, lit-number sprites and this class's callbacks, and executes it. The callbacks
 * AnimateMinigame, OnMinigameAnimationFinished, SetMinigameLabels and OnAnimsOver are how that
 * action reaches back into this screen. On the first game (CurrentGameIndex 0) OnAnimsOver slides
 * in the buttons and waits for the player; on later games it calls Play by itself after one
 * second. Play hides the buttons and, once the 0.5 s slide ends, runs the play action. Initialize
 * must run first, because every other method uses the fields that SetupReferences fills.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using ValleRia.Actions;
using ValleRia.Logging;
using ZENLALIA;
using ZENLALIA.Flow;

/**
 * Daily boost graphics class
 */
public class DailyBoost : GraphicLayer
{
    /**
     * Monobehaviour & properties
     */
    IAction m_playAction;
    /// <summary>
    /// Optional. When null, no back button is ever shown and GoBack only plays the click sound.
    /// </summary>
    IAction m_backAction;
    bool m_showBackBtn;
    IPlaySessionInfoProvider m_session;

    // Buttons.
    UIButton m_backBtn;
    UIButton m_playBtn;

    /// <summary>
    /// Seconds that each sprite frame stays lit in the label wipe coroutines. For example, a wipe
    /// of 4 frames takes 4 × 0.025 = 0.1 s.
    /// </summary>
    private const float LABEL_FRAME_DUR = 0.025f;

    // Startup animation speed
    private const float INITIAL_ROLLER_SPEED = 0.15f;

    /// <summary>
    /// The number of rollers is the count that CheckGamesRolled waits for before playing the outro.
    /// </summary>
    private MiniGameRoller[] m_miniGameRollers; 
    /// <summary>
    /// The length of this array sets how many entries every per-game frame and label list gets.
    /// Code that indexes those lists by session game index assumes the two counts match.
    /// </summary>
    private UIPanel[] m_litNumberPanels;
    /// <summary>
    /// One array per game index, holding the wipe frames in the order GetComponentsInChildren
    /// returns them. The coroutines light the frames in that order.
    /// </summary>
    private IList<UISprite[]> m_gameFrames;
    private IList<UISprite[]> m_skillFrames;
    private IList<UISprite[]> m_skillColorFrames;
    private IList<UILabel> m_skillLabels;
    private IList<UILabel> m_skillColorLabels;

    /// <summary>
    /// Label scales used during the coloured frame wipe: entry i is applied while frame i+1 lights,
    /// and entry Length-1 is the final scale. The number of colour frames per game must therefore
    /// be at most three.
    /// </summary>
    private Vector3[] m_skillLabelsScale = new Vector3[]
    {
        new Vector3(1, 0.2f, 1),
        new Vector3(1, 0.5f, 1),
        Vector3.one,
    };

    private UISprite[] m_litNumberSprites;

    private UISprite m_gaugeArrowLeft;
    private UISprite m_gaugeArrowRight;

    private bool m_gaugeLeftAnimated;
    private bool m_gaugeRightAnimated;
    private UIPanel m_fbButtonPanel;
    private UISprite m_fbSlidingPanel;
    private UISprite m_fbButtonPressedShad;

    private Transform m_backButton;
    private UISprite m_backButtonCont;

    private Transform m_forwardButton;
    private UILabel m_forwardButtonLabel;
    private UISprite m_forwardButtonCont;

    /// <summary>
    /// Its State decides what the back key does, and FastForward skips it ahead.
    /// </summary>
    private IAction m_startupAction;

    private IList<IAction> m_initialInfiniteRollings;

    /// <summary>
    /// Counts finished roller animations across the life of this component; nothing here resets it.
    /// </summary>
    private int m_gamesRolled;


    private UIButton m_backgroundButton;


    /// <summary>
    /// Setup order matters: references first, then the handlers that use them, then the rollers,
    /// which the factory data receives.
    /// </summary>
    public void Initialize(IPlaySessionInfoProvider _session, IAction _playAction, IAction _backAction = null)
    {
        m_playAction  = _playAction;
        m_backAction  = _backAction;
        m_showBackBtn = _backAction != null;
        m_session     = _session;

        SetupReferences();
        SetupHandlers();
        InitRollers();

        var factory = new DailyBoostActionFactory(new ZENLALIA.Flow.DailyBoost.DailyBoostData(
            m_session,
            m_miniGameRollers,
            m_litNumberSprites,
            new List<double>() { 0.0, 0.6, 1.2, 1.8 },
            AnimateMinigame,
            OnMinigameAnimationFinished,
            SetMinigameLabels,
            OnAnimsOver,
            INITIAL_ROLLER_SPEED
        ));

        // Reports the start only when the session is on its first game, matching the first-game
        // branch in Play and OnAnimsOver.
        if (m_session.CurrentGameIndex == 0)
        {
            ZENLALIA.ZENLALIAAnalytics.instance.DailyBoostInitiated();
        }

        m_startupAction  = factory.CreateStartupAction();
        // The startup action is started, and then both button sprites are disabled. This keeps
        // OnKeyBack from taking the GoBack branch until ShowButtons enables m_backButtonCont
        // again.
        m_startupAction.Execute();

        m_backButtonCont.enabled = false;
        m_forwardButtonCont.enabled = false;

        // The gauge arrows loop by rescheduling each other; nothing in this class stops that loop.
        StartGaugeAnimation();
        Ready();
    }


    /// <summary>
    /// Branches are tried in priority order: go back if the back button is visible, else skip the
    /// startup animation while it runs, else quit the app. Quitting happens only on the first game
    /// once startup is complete.
    /// </summary>
    public override void OnKeyBack()
    {
        if (m_backButtonCont.enabled)
        {
            GoBack();
        }
        else if (m_startupAction.State == ActionState.Executing)
        {
            FastForward();
        }
        else if (m_session.CurrentGameIndex == 0 && m_startupAction.State == ActionState.Complete)
        {
            Logger.Info("Quitting the game...");
            Application.Quit();
        }
    }

    /**
     * Sets up scene references
     */
    private void SetupReferences()
    {
        // Every lookup is by a fixed scene object name. A missing object makes Find return null,
        // and the chained GetComponent call then throws.
        m_backgroundButton = transform.FindChild("background").GetComponent<UIButton>();

        m_playBtn = (UIButton)GameObject.Find("ButtonPlay").GetComponentInChildren(typeof(UIButton));
        m_backBtn = (UIButton)GameObject.Find("ButtonBack").GetComponentInChildren(typeof(UIButton));
        m_miniGameRollers = GameObject.Find("mini-games_panel").GetComponentsInChildren<MiniGameRoller>();
        m_litNumberPanels = GameObject.Find("lit-numbers_panel").GetComponentsInChildren<UIPanel>();

        m_gameFrames = new List<UISprite[]>();
        // Suffix i ties each frame group to the game at index i, so the scene names must run from
        // 0 to panel count minus one.
        for (int i = 0; i < m_litNumberPanels.Length; i++)
        {
            string path = string.Format("game_frames_{0}", i); 
            m_gameFrames.Add(GameObject.Find(path).GetComponentsInChildren<UISprite>());
        }

        m_skillFrames = new List<UISprite[]>();
        for (int i = 0; i < m_litNumberPanels.Length; i++)
        {
            string path = string.Format("skill_frames_{0}", i); 
            m_skillFrames.Add(GameObject.Find(path).GetComponentsInChildren<UISprite>());
        }

        m_skillColorFrames = new List<UISprite[]>();
        for (int i = 0; i < m_litNumberPanels.Length; i++)
        {
            string path = string.Format("skill_frames_color_{0}", i); 
            m_skillColorFrames.Add(GameObject.Find(path).GetComponentsInChildren<UISprite>());
        }

        m_litNumberSprites = new UISprite[m_litNumberPanels.Length];
        for (int i = 0; i < m_litNumberPanels.Length; i++)
        {
            // The lit-number sprite is taken from the first child of each panel.
            m_litNumberSprites[i] = m_litNumberPanels[i].transform.GetChild(0).GetComponent<UISprite>();
        }

        m_skillLabels = new List<UILabel>();
        for (int i = 0; i < m_litNumberPanels.Length; i++)
        {
            string path = string.Format("skill_label_{0}", i);
            m_skillLabels.Add(GameObject.Find(path).GetComponent<UILabel>());
        }

        m_skillColorLabels = new List<UILabel>();
        for (int i = 0; i < m_litNumberPanels.Length; i++)
        {
            string path = string.Format("skill_color_label_{0}", i);
            m_skillColorLabels.Add(GameObject.Find(path).GetComponent<UILabel>());
        }

        m_fbButtonPanel = GameObject.Find("fb-sliding-panel").GetComponent<UIPanel>();
        // The same scene object supplies both the panel and the sprite.
        m_fbSlidingPanel = GameObject.Find("fb-sliding-panel").GetComponent<UISprite>();
        m_fbButtonPressedShad = GameObject.Find("fb-button-pressed_shad").GetComponent<UISprite>();

        m_gaugeArrowLeft = GameObject.Find("gauge-arrow_L").GetComponent<UISprite>();
        m_gaugeArrowRight = GameObject.Find("gauge-arrow_R").GetComponent<UISprite>();

        m_backButton = GameObject.Find("ButtonBack").transform;
        m_backButtonCont = m_backButton.transform.FindChild("Arrow").GetComponent<UISprite>();

        m_forwardButton = GameObject.Find("ButtonPlay").transform;
        m_forwardButtonLabel = m_forwardButton.transform.Find("Label").GetComponent<UILabel>();
        m_forwardButtonCont = m_forwardButton.transform.FindChild("Button").GetComponent<UISprite>();
    }


    /**
     * Sets up handlers
     */
    private void SetupHandlers()
    {
        // EventDelegate binds by method-name string, so renaming Forward, GoBack or
        // OnBackgroundClick quietly breaks these handlers.
        m_playBtn.onTouchOff.Add(new EventDelegate(this, "Forward"));
        m_backBtn.onTouchOff.Add(new EventDelegate(this, "GoBack"));
        m_backgroundButton.onClick.Add(new EventDelegate(this, "OnBackgroundClick"));
    }

    private void InitRollers()
    {
        for (int i = 0; i < m_miniGameRollers.Length; i++)
        {
            m_miniGameRollers[i].Initialize();
        }
    }


    /**
     * Step forward in the game (play, close)
     */
    private void Forward()
    {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK);
        Play();
    }


    private void Play()
    {
        // The play button is disabled before anything else so a second touch cannot start the exit
        // again. m_playAction itself runs later, from ClosingAnimOver.
        m_playBtn.enabled = false;
        HideButtons();

        if (m_session.CurrentGameIndex == 0)
        {
            ZENLALIA.ZENLALIAAnalytics.instance.BeginDailyBoost();
        }
        else
        {
            // Later games report a continue along with the game index instead of a begin.
            ZENLALIA.ZENLALIAAnalytics.instance.ContinueDailyBoost(m_session.CurrentGameIndex);
        }
    }


    private void GoBack()
    {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK);
        // GoBack is also reachable through the key-back branch, so the null check keeps a screen
        // with no back action from acting on it.
        if (m_backAction != null)
        {
            ZENLALIA.ZENLALIAAnalytics.instance.ExitScene("DailyBoostScene");
			m_backAction.Execute();
        }
    }


    /**
     * Show the buttons
     */
    private void OnAnimsOver()
    {
        // Only the first game waits for input. Later games chain a one-second Delay into Play, so
        // no buttons are shown.
        if (m_session.CurrentGameIndex == 0)
        {
            ShowButtons();
            ZENLALIA.DDNAAnalytics.FlowEvent("DailyBoostBeginButtonShown", "", "");
        }
        else
        {
            var playAction = StandardActionFactory.CreateSequentialComposite(
                new Delay(System.TimeSpan.FromSeconds(1.0f)),
                new DelegateAction(Play)
            );
            playAction.Execute();
        }
    }

    private void ShowButtons()
    {
        float dur             = Vars.i.GetFloat("minigame_instructions_blackboard_anim_dur");
        float playButtonXOffs = Vars.i.GetFloat("daily_boost_play_button_x_offset");

        Transform playButtonTransform = m_forwardButton.transform;
        // Target x is the screen centre plus the configured offset. For example, with a portrait
        // width of 720 and an offset of 100, x = 360 + 100 = 460; y and z stay unchanged.
        Vector3 toPos = new Vector3(
            ResolutionHelper.IsLandscape() ? ResolutionHelper.halfScreenWidth + playButtonXOffs : ResolutionHelper.currentScreenWidth / 2.0f + playButtonXOffs,
            playButtonTransform.localPosition.y,
            playButtonTransform.localPosition.z
        );
        // The button is placed one button-width to the right of its target and then eased onto it
        // over dur seconds, so it slides in from the right.
        m_forwardButton.transform.localPosition = toPos + m_forwardButtonCont.CalculateBounds().size.x * Vector3.right;
        Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(dur, toPos), Interpolation.type.SineOut), m_forwardButton);
        m_forwardButtonCont.GetComponent<BoxCollider2D>().enabled = true;
        m_forwardButtonCont.enabled = true;

        if (m_showBackBtn)
        {
            Transform backButtonTransform = m_backButton.transform;
            toPos = new Vector3(ResolutionHelper.IsLandscape() ? -ResolutionHelper.halfScreenWidth : -ResolutionHelper.currentScreenWidth / 2.0f, backButtonTransform.localPosition.y, backButtonTransform.localPosition.z);
            // The back button mirrors that: it starts one width left of the left screen edge and
            // slides right into place.
            m_backButton.transform.localPosition = toPos + m_backButtonCont.CalculateBounds().size.x * Vector3.left;
            Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(dur, toPos), Interpolation.type.SineOut), m_backButton);
            m_backButtonCont.GetComponent<CircleCollider2D>().enabled = true;
            m_backButtonCont.enabled = true;
        }
    }

    /// <summary>
    /// Resets one game's display before its wipe: every frame is set to alpha 0, and both labels
    /// get their text but are scaled to zero so the coroutines can grow them.
    /// </summary>
    private void PrepareMinigame(int _index)
    {
        // Set frames wipe
        UISprite[] gameFrames = m_gameFrames[_index];
        UISprite[] skillFrames = m_skillFrames[_index];
        UISprite[] skillColorFrames = m_skillColorFrames[_index];
        for (int i = 0; i < gameFrames.Length; i++)
        {
            gameFrames[i].alpha = 0.0f;
        }
        for (int i = 0; i < skillFrames.Length; i++)
        {
            skillFrames[i].alpha = 0.0f;
        }
        for (int i = 0; i < skillColorFrames.Length; i++)
        {
            skillColorFrames[i].alpha = 0.0f;
        }

        // Set key skill
        string mg = m_session.AllGames[_index];
        m_skillLabels[_index].text = MinigameInfo.GetName(mg).ToUpperInvariant();
        m_skillLabels[_index].alpha = 1.0f;
        m_skillLabels[_index].transform.localScale = Vector3.zero;

        m_skillColorLabels[_index].text = MinigameInfo.GetPrimarySkill(m_session.AllGames[_index]).ToUpperInvariant();
        m_skillColorLabels[_index].alpha = 1.0f;
        m_skillColorLabels[_index].transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Picks each colour frame's sprite by swapping "color" in the GameObject's name for the
    /// skill's colour name. For example, "frame_color_1" with colour "red" becomes the sprite
    /// "frame_red_1".
    /// </summary>
    void SetSkillColor(int _index, string _skill)
    {
        var spriteArray = m_skillColorFrames[_index];
        var primarySkillColor = MinigameInfo.GetSkillColor(_skill);
        for (var i = 0; i < spriteArray.Length; i++ )
        {
            var sprite = spriteArray[i];
            sprite.spriteName = sprite.name.Replace("color", primarySkillColor);
        }
    }


    /// <summary>
    /// The skill comes from the caller here, while the overload below looks up the game's primary
    /// skill itself. Both then start the two wipes side by side.
    /// </summary>
    private void AnimateMinigame(int _index, string _skill)
    {
        PrepareMinigame(_index);
        SetSkillColor(_index, _skill);
        StartCoroutine(AnimateMinigameLabel(_index, LABEL_FRAME_DUR));
        StartCoroutine(AnimateMinigameSkillLabel(_index, LABEL_FRAME_DUR));
    }

    private void AnimateMinigame(int _index)
    {
        var _skill = MinigameInfo.GetPrimarySkill(m_session.AllGames[_index]);
        PrepareMinigame(_index);
        SetSkillColor(_index, _skill);
        StartCoroutine(AnimateMinigameLabel(_index, LABEL_FRAME_DUR));
        StartCoroutine(AnimateMinigameSkillLabel(_index, LABEL_FRAME_DUR));
    }


    /// <summary>
    /// Lights frame 0, then on each step hides frame i and shows frame i+1, so the last frame stays
    /// lit. With 3 frames it runs for 3 × LABEL_FRAME_DUR.
    /// </summary>
    private IEnumerator AnimateMinigameLabel(int _index, float _frameDuration)
    {
        var gameFrames = m_gameFrames[_index];

        gameFrames[0].alpha = 1.0f;

        yield return new WaitForSeconds(_frameDuration);

        for (int i = 0; i < gameFrames.Length - 1; i++)
        {
            gameFrames[i].alpha = 0.0f;
            gameFrames[i + 1].alpha = 1.0f;

            yield return new WaitForSeconds(_frameDuration);
        }
    }


    /// <summary>
    /// Plays the plain skill frames through and hides the last one, then plays the colour frames
    /// and grows both labels in step with them.
    /// </summary>
    private IEnumerator AnimateMinigameSkillLabel(int _index, float _frameDuration)
    {
        var skillFrames = m_skillFrames[_index];
        var skillColorFrames = m_skillColorFrames[_index];

        skillFrames[0].alpha = 1.0f;

        yield return new WaitForSeconds(_frameDuration);

        for (int i = 0; i < skillFrames.Length - 1; i++)
        {
            skillFrames[i].alpha = 0.0f;
            skillFrames[i + 1].alpha = 1.0f;

            yield return new WaitForSeconds(_frameDuration);
        }
        skillFrames[skillFrames.Length - 1].alpha = 0.0f;

        skillColorFrames[0].alpha = 1.0f;

        yield return new WaitForSeconds(_frameDuration);

        for (int i = 0; i < skillColorFrames.Length - 1; i++)
        {
            skillColorFrames[i].alpha = 0.0f;
            skillColorFrames[i + 1].alpha = 1.0f;

            // Tracing 3 colour frames: i=0 sets scale (1,0.2,1) as frame 1 lights, i=1 sets
            // (1,0.5,1) as frame 2 lights, and the lines after the loop set entry 2, full size.
            m_skillLabels[_index].transform.localScale = m_skillLabelsScale[i];
            m_skillColorLabels[_index].transform.localScale = m_skillLabelsScale[i];

            yield return new WaitForSeconds(_frameDuration);
        }

        m_skillLabels[_index].transform.localScale = m_skillLabelsScale[skillColorFrames.Length - 1];
        m_skillColorLabels[_index].transform.localScale = m_skillLabelsScale[skillColorFrames.Length - 1];
    }

    /// <summary>
    /// Sets a game's finished look at once, without the wipe: only the last skill frame is lit, the
    /// colour frames are lit and re-skinned, and the labels get their text at final scale.
    /// </summary>
    private void SetMinigameLabel(int _index)
    {
        var skillFrames = m_skillFrames[_index];
        var skillColorFrames = m_skillColorFrames[_index];
        var game_id = m_session.AllGames[_index];
        var skillLabel = MinigameInfo.GetName(game_id).ToUpperInvariant();
        var skillColor = MinigameInfo.GetPrimarySkill(game_id);
        var skillColorLabel = skillColor.ToUpperInvariant();

        // Set skill label
        for (int i = 0; i < skillFrames.Length; i++)
        {
            skillFrames[i].alpha = 0.0f;
        }
        skillFrames[skillFrames.Length - 1].alpha = 1.0f;

        // Set colour label
        for (int i = 0; i < skillColorFrames.Length; i++)
        {
            skillColorFrames[i].alpha = 1.0f;
            SetSkillColor(_index, skillColor);
        }
        skillColorFrames[skillColorFrames.Length - 1].alpha = 1.0f;

        m_skillLabels[_index].text = skillLabel;
        m_skillLabels[_index].alpha = 1.0f;
        m_skillLabels[_index].transform.localScale = m_skillLabelsScale[skillColorFrames.Length -1];

        m_skillColorLabels[_index].text = skillColorLabel;
        m_skillColorLabels[_index].alpha = 1.0f;
        m_skillColorLabels[_index].transform.localScale = m_skillLabelsScale[skillColorFrames.Length -1];
    }

    private void SetMinigameLabels()
    {
        // Runs over the session's game list, so that list must not be longer than the per-game
        // lists built in SetupReferences.
        for (int i = 0; i < m_session.AllGames.Count; i++)
        {
            SetMinigameLabel(i);
        }
    }

    private void OnMinigameAnimationFinished(int _miniGameIndex)
    {
        m_gamesRolled++;

        CheckGamesRolled();
    }


    /// <summary>
    /// Fires when the count exactly equals the roller count, so any extra callbacks after that do
    /// nothing. It then cancels the Anims work registered on this component and plays the outro.
    /// </summary>
    private void CheckGamesRolled()
    {
        if (m_gamesRolled == m_miniGameRollers.Length)
        {
            Anims.Cancel(this);
            SoundManager.instance.PlayOutro();
        }
    }


    private void HideButtons()
    {
        float dur = 0.5f;
        // Each button's parent moves outward by twice the button's width, which takes it well off
        // screen. The back button moves even when it was never shown.
        Anims.Perform(new Anims.ActionEase(new Anims.MoveBy(dur, m_forwardButtonCont.CalculateBounds().size.x * Vector3.right * 2), Interpolation.type.SineOut), m_forwardButtonCont.transform.parent);
        Anims.Perform(new Anims.ActionEase(new Anims.MoveBy(dur, m_backButtonCont.CalculateBounds().size.x * Vector3.left * 2), Interpolation.type.SineOut), m_backButtonCont.transform.parent);

        // The callback is timed to match the slide, so the play action starts only after both
        // buttons are gone.
        Anims.PerformAfterDelay(new Anims.Callback(ClosingAnimOver), gameObject, dur);
    }

    private void ClosingAnimOver()
    {
        m_playAction.Execute();
    }

    private void StartGaugeAnimation()
    {
        AnimateLeftGaugeUp();
        AnimateRightGaugeUp();
    }

    /// <summary>
    /// One half of the gauge loop: snap to 0°, rotate +15° over INITIAL_ROLLER_SPEED (0.15 s), then
    /// hand off to the down step. A full cycle therefore takes 0.3 s.
    /// </summary>
    private void AnimateLeftGaugeUp()
    {
        Anims.Cancel(m_gaugeArrowLeft);
        m_gaugeArrowLeft.transform.rotation = Quaternion.identity; // Faster than rotating it back through animation

        Anims.Perform(new Anims.ActionEase(new Anims.RotateBy(INITIAL_ROLLER_SPEED, 15), Interpolation.type.BounceOut), m_gaugeArrowLeft);
        Anims.PerformAfterDelay(new Anims.Callback(AnimateLeftGaugeDown), gameObject, INITIAL_ROLLER_SPEED);
    }

    private void AnimateLeftGaugeDown()
    {
        Anims.Cancel(m_gaugeArrowLeft);
        // Snaps to -15° and rotates +15° back to 0°, so the arrow shows a bounce up from 0 and a
        // bounce up from -15 in turn.
        m_gaugeArrowLeft.transform.eulerAngles = Vector3.forward * -15;

        Anims.Perform(new Anims.ActionEase(new Anims.RotateBy(INITIAL_ROLLER_SPEED, 15), Interpolation.type.BounceOut), m_gaugeArrowLeft);
        Anims.PerformAfterDelay(new Anims.Callback(AnimateLeftGaugeUp), gameObject, INITIAL_ROLLER_SPEED);
    }

    private void AnimateRightGaugeUp()
    {
        Anims.Cancel(m_gaugeArrowRight);
        // Same cycle as the left arrow, kept as a separate chain so that cancelling one arrow does
        // not stop the other.
        m_gaugeArrowRight.transform.rotation = Quaternion.identity;

        Anims.Perform(new Anims.ActionEase(new Anims.RotateBy(INITIAL_ROLLER_SPEED, 15), Interpolation.type.BounceOut), m_gaugeArrowRight);
        Anims.PerformAfterDelay(new Anims.Callback(AnimateRightGaugeDown), gameObject, INITIAL_ROLLER_SPEED);
    }

    private void AnimateRightGaugeDown()
    {
        Anims.Cancel(m_gaugeArrowRight);
        m_gaugeArrowRight.transform.eulerAngles = Vector3.forward * -15;

        Anims.Perform(new Anims.ActionEase(new Anims.RotateBy(INITIAL_ROLLER_SPEED, 15), Interpolation.type.BounceOut), m_gaugeArrowRight);
        Anims.PerformAfterDelay(new Anims.Callback(AnimateRightGaugeUp), gameObject, INITIAL_ROLLER_SPEED);
    }


    private void OnBackgroundClick()
    {
        FastForward();
    }

    private void FastForward()
    {
        // The skip is reported to analytics before the startup action is told to fast-forward.
        ZENLALIAAnalytics.instance.FastForward(this, m_startupAction);
        m_startupAction.FastForward(true);
    }

}
