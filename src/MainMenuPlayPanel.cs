/*
 * Runs the main menu's play submenu: a panel that slides between two configured positions and
 * offers daily boost, quick game and workout buttons, each covered by a padlock while its feature
 * is locked. A padlock sprite's enabled flag records the lock state and is set by UpdateLocks from
 * ZENLALIALumHelper. The padlock GameObject's active flag and x position decide whether it is
 * seen. Opening slides the panel in, then enables the buttons and slides the locked padlocks into
 * view; closing slides the locked padlocks out first and the panel after them. Setup must be
 * called with the owning MainMenuScene before any button is touched, since the open, close and
 * feature handlers call back into it.
 */
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Flow;

public class MainMenuPlayPanel : MonoBehaviour
{
    private const string SUB_PANEL_BTN_NORMAL_SPRITE = "sub-panel-btn-grey";
    private const string SUB_PANEL_BTN_HOVER_SPRITE = "sub-panel-btn-grey_d";
    private const string SUB_PANEL_BTN_PRESSED_SPRITE = "sub-panel-btn-grey_d";
    /// <summary>
    /// Locked buttons use this one sprite for normal, hover and pressed states, so they show no
    /// touch feedback.
    /// </summary>
    private const string SUB_PANEL_BTN_DISABLED_SPRITE = "sub-panel-btn-back_locked";

    private const string SND_MENU_PANEL_UP = "SND_MENU_PANEL_UP";
    private const string SND_MENU_PANEL_DOWN = "SND_MENU_PANEL_DOWN";

    /// <summary>
    /// Local positions of the panel container, read from Vars in SetupVariables.
    /// </summary>
    private Vector3 m_hidePosition;
    private Vector3 m_showPosition;

    private UIWidget m_panelContainer;
    private UISprite m_subPanelTop;
    private UIButton m_closeButton;
    private UISprite m_subPanelBottom;
    private UIGrid m_buttonsGrid;
    private UIButton m_dailyBoostButton;
    private UIButton m_quickGameButton;
    private UIButton m_workoutButton;
    private UISprite m_padlockDailyBoost;
    private UISprite m_padlockQuickGame;
    private UISprite m_padlockWorkout;

    /// <summary>
    /// Panel slide settings; SlidePanelOut also hands them to the back panel whatever time and ease
    /// SlideOut received.
    /// </summary>
    private float m_slideTime;
    private Interpolation.type m_slideEase;
    /// <summary>
    /// Local x a padlock moves to when slid into view (enabled) or out of it (disabled); y and z
    /// are left as they are.
    /// </summary>
    private float m_padlockXDisabled;
    private float m_padlockXEnabled;
    private float m_padlockSlideTime;
    private Interpolation.type m_padlockSlideEase;

    private MainMenuScene m_mainMenuScene;

    /// <summary>
    /// Set only when the slide-in finishes and cleared only when the slide-out finishes, so
    /// OnPlayButtonTouched treats a panel that is still moving in as closed.
    /// </summary>
    private bool m_shown = false;

    public bool Shown
    {
        get
        {
            return m_shown;
        }
    }

    private void Awake()
    {
        // Values and references come first because every later step uses them. The panel then
        // starts hidden, with its buttons and padlock touch handlers disabled and the padlocks
        // inactive.
        SetupVariables();
        SetupReferences();
        SetupButtonHandlers();
        EnableButtons(false);
        EnablePadlockColliders(false);
        MoveToHiddenPosition();
        EnablePadlocks(false);
    }

    private void SetupVariables()
    {
        // Each position array needs at least three entries (x, y, z), and each ease string must
        // name an Interpolation.type member or Enum.Parse throws.
        float[] hidePositionArray = Vars.i.GetFloatArray("main_menu_play_panel_hide_position");
        m_hidePosition = new Vector3(hidePositionArray[0], hidePositionArray[1], hidePositionArray[2]);

        float[] showPositionArray = Vars.i.GetFloatArray("main_menu_play_panel_show_position");
        m_showPosition = new Vector3(showPositionArray[0], showPositionArray[1], showPositionArray[2]);

        m_slideTime = Vars.i.GetFloat("main_menu_play_panel_slide_time");
        m_slideEase = (Interpolation.type)System.Enum.Parse(typeof(Interpolation.type), Vars.i.GetString("main_menu_play_panel_slide_ease"));

        m_padlockXDisabled = Vars.i.GetFloat("main_menu_play_padlock_x_disabled");
        m_padlockXEnabled = Vars.i.GetFloat("main_menu_play_padlock_x_enabled");

        m_padlockSlideTime = Vars.i.GetFloat("main_menu_play_padlock_slide_time");
        m_padlockSlideEase = (Interpolation.type)System.Enum.Parse(typeof(Interpolation.type), Vars.i.GetString("main_menu_play_padlock_slide_ease"));
    }

    private void SetupReferences()
    {
        // Each name below must exist as a direct child of the given parent; a missing one makes
        // GetChildComponent throw during Awake.
        m_panelContainer = this.GetChildComponent<UIWidget>(this, "panel_container");

        m_subPanelTop = this.GetChildComponent<UISprite>(m_panelContainer, "sub-panel-top");
        m_closeButton = this.GetChildComponent<UIButton>(m_subPanelTop, "btn-close");

        m_subPanelBottom = this.GetChildComponent<UISprite>(m_panelContainer, "sub-panel-bottom");
        m_buttonsGrid = this.GetChildComponent<UIGrid>(m_panelContainer, "buttons-grid");
        m_dailyBoostButton = this.GetChildComponent<UIButton>(m_buttonsGrid, "btn-daily_boost");
        m_quickGameButton = this.GetChildComponent<UIButton>(m_buttonsGrid, "btn-quick_game");
        m_workoutButton = this.GetChildComponent<UIButton>(m_buttonsGrid, "btn-workout");

        m_padlockDailyBoost = this.GetChildComponent<UISprite>(m_panelContainer, "panel-padlock-cat2");
        m_padlockQuickGame = this.GetChildComponent<UISprite>(m_panelContainer, "panel-padlock-cat1");
        m_padlockWorkout = this.GetChildComponent<UISprite>(m_panelContainer, "panel-padlock-cat3");
    }

    private void SetupButtonHandlers()
    {
        // Handlers are bound by method name, so each string must match a method on this class.
        m_closeButton.onTouchOff.Add(GetBtnDelegate("OnCloseButtonTouched"));
        m_dailyBoostButton.onTouchOff.Add(GetBtnDelegate("OnDailyBoostButtonTouched"));
        m_quickGameButton.onTouchOff.Add(GetBtnDelegate("OnQuickGameButtonTouched"));
        m_workoutButton.onTouchOff.Add(GetBtnDelegate("OnWorkoutButtonTouched"));

        m_padlockDailyBoost.GetComponent<UIButton>().onTouchOff.Add(GetBtnDelegate("OnDailyBoostPadlockTouched"));
        m_padlockQuickGame.GetComponent<UIButton>().onTouchOff.Add(GetBtnDelegate("OnQuickGamePadlockTouched"));
        m_padlockWorkout.GetComponent<UIButton>().onTouchOff.Add(GetBtnDelegate("OnWorkoutPadlockTouched"));
    }

    public void Setup(MainMenuScene _mainMenuScene)
    {
        // The lock state is applied here rather than in Awake, so padlocks and button sprites
        // reflect the unlock flags at the time the scene sets the panel up.
        m_mainMenuScene = _mainMenuScene;

        UpdateLocks();
    }

    private void MoveToHiddenPosition()
    {
        m_panelContainer.transform.localPosition = m_hidePosition;
    }

    private void MoveToShowPosition()
    {
        m_panelContainer.transform.localPosition = m_showPosition;
    }

    public void EnableButtons(bool _enable)
    {
        m_closeButton.enabled = _enable;
        m_dailyBoostButton.enabled = _enable;
        m_quickGameButton.enabled = _enable;
        m_workoutButton.enabled = _enable;
    }

    public void EnablePadlocks(bool _enable)
    {
        m_padlockDailyBoost.gameObject.SetActive(_enable);
        m_padlockQuickGame.gameObject.SetActive(_enable);
        m_padlockWorkout.gameObject.SetActive(_enable);
    }
    
    public void SlideIn(float _time, Interpolation.type _ease)
    {
        // move in
        Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(_time, m_showPosition), _ease), m_panelContainer.gameObject);
        // OnSlidedIn runs at the end of the move, so the buttons stay disabled and Shown stays
        // false while the panel travels.
        Anims.PerformAfterDelay(new Anims.Callback(OnSlidedIn), this.gameObject, _time);

        // sound
        ActionFactory.CreatePlaySound(SND_MENU_PANEL_UP).Execute();
    }

    private void OnSlidedIn()
    {
        m_shown = true;
        EnableButtons(true);

        // Only padlocks whose sprite is enabled (feature locked) are activated and slid in; the
        // others stay inactive.
        if (m_padlockDailyBoost.enabled)
        {
            SlideInPadlock(m_padlockDailyBoost.gameObject);
        }

        if (m_padlockQuickGame.enabled)
        {
            SlideInPadlock(m_padlockQuickGame.gameObject);
        }

        if (m_padlockWorkout.enabled)
        {
            SlideInPadlock(m_padlockWorkout.gameObject);
        }
    }

    public void SlideOut(float _time, Interpolation.type _ease)
    {
        // disable buttons
        m_mainMenuScene.DisableButtons();
        // Only the close button is disabled here; the feature buttons stay enabled until
        // OnSlidedOut.
        m_closeButton.enabled = false;

        // check if some padlock is enabled
        bool isPadlockEnabled = m_padlockDailyBoost.enabled || m_padlockQuickGame.enabled || m_padlockWorkout.enabled;

        // slide out padlocks
        if(m_padlockDailyBoost.enabled)
        {
            // Each padlock deactivates itself once its own slide-out ends.
            SlideOutPadlock(m_padlockDailyBoost.gameObject, () => { m_padlockDailyBoost.gameObject.SetActive(false); });
        }

        if (m_padlockQuickGame.enabled)
        {
            SlideOutPadlock(m_padlockQuickGame.gameObject, () => { m_padlockQuickGame.gameObject.SetActive(false); });
        }

        if (m_padlockWorkout.enabled)
        {
            SlideOutPadlock(m_padlockWorkout.gameObject, () => { m_padlockWorkout.gameObject.SetActive(false); });
        }

        // wait for the padlocks only if some padlock is enabled
        if (isPadlockEnabled)
        {
            // The panel waits m_padlockSlideTime so the padlocks leave before it moves, and the
            // down sound is delayed with it.
            Anims.PerformAfterDelay(new Anims.Callback(() => {
                ActionFactory.CreatePlaySound(SND_MENU_PANEL_DOWN).Execute();
                SlidePanelOut(_time, _ease);
            }), this.gameObject, m_padlockSlideTime);
        }
        else
        {
            ActionFactory.CreatePlaySound(SND_MENU_PANEL_DOWN).Execute();
            SlidePanelOut(_time, _ease);
        }
    }

    private void SlidePanelOut(float _time, Interpolation.type _ease)
    {
        // Padlock touch handlers go off before the panel leaves, as in Awake, and stay off until
        // the next open.
        EnablePadlockColliders(false);
        Anims.Perform( new Anims.ActionEase( new Anims.MoveTo(_time, m_hidePosition), _ease ), m_panelContainer.gameObject);
        Anims.PerformAfterDelay(new Anims.Callback(OnSlidedOut), this.gameObject, _time);

        // The back panel uses the configured slide time and ease, not _time and _ease.
        m_mainMenuScene.SlideOutBackPanel(m_slideTime, m_slideEase);
    }

    private void OnSlidedOut()
    {
        m_closeButton.enabled = true;
        m_shown = false;

        EnableButtons(false);
    }

    private void SlidePadlock(GameObject _padlock, bool _in, float _time, Interpolation.type _ease, System.Action _onFinish = null)
    {
        // _in picks the shown x (m_padlockXEnabled); only x changes, so the padlock keeps its row.
        float xPosition = _in ? m_padlockXEnabled : m_padlockXDisabled;
        Vector3 nPadlockPosition = _padlock.transform.localPosition;
        nPadlockPosition.x = xPosition;

        Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(_time, nPadlockPosition), _ease), _padlock.gameObject);

        if(_onFinish != null)
        {
            // The finish callback is scheduled on this panel's GameObject after the same duration
            // as the move.
            Anims.PerformAfterDelay(new Anims.Callback(_onFinish), this.gameObject, _time);
        }
    }

    private void SlideInPadlock(GameObject _padlock, System.Action _onFinish = null)
    {
        // Activation comes first because padlocks are inactive after Awake and after each
        // slide-out.
        _padlock.gameObject.SetActive(true);
        this.SlidePadlock(_padlock, true, m_padlockSlideTime, m_padlockSlideEase, _onFinish);
    }

    private void SlideOutPadlock(GameObject _padlock, System.Action _onFinish = null)
    {
        this.SlidePadlock(_padlock, false, m_padlockSlideTime, m_padlockSlideEase, _onFinish);
    }

    public void UpdateLocks()
    {
        UpdatePadlock(m_padlockDailyBoost, m_dailyBoostButton, ZENLALIALumHelper.Instance.IsDailyBoostUnlocked);
        UpdatePadlock(m_padlockQuickGame, m_quickGameButton, ZENLALIALumHelper.Instance.IsQuickGameUnlocked);
        UpdatePadlock(m_padlockWorkout, m_workoutButton, ZENLALIALumHelper.Instance.IsCustomWorkoutUnlocked);
    }

    private void UpdatePadlock(UISprite _padlock, UIButton _btn, bool _featureAvailable)
    {
        // The sprite's enabled flag is the lock state that the touch handlers and slide methods
        // read later.
        bool prev = _padlock.enabled;
        _padlock.enabled = !_featureAvailable;

        // dir is -1 when a locked feature has just unlocked, 1 whenever it is locked, and 0 when
        // it was and stays unlocked. For example, locked to unlocked moves the padlock to
        // m_padlockXDisabled, and still locked moves it to m_padlockXEnabled.
        int dir = 0;

        if(prev && !_padlock.enabled)
        {
            dir = -1;
        }
        else if(_padlock.enabled)
        {
            dir = 1;
        }

        if(dir != 0)
        {
            // The move is requested with zero duration and no finish callback; the padlock's
            // active state is not changed here.
            SlidePadlock(_padlock.gameObject, dir > 0, 0, m_padlockSlideEase);
        }

        UpdateBtn(_btn, _featureAvailable);
    }

    /// <summary>
    /// Shared open and close entry point; _referrer is passed on to the analytics call.
    /// </summary>
    public void OnPlayButtonTouched(string _referrer = null)
    {
        if (m_shown)
        {
            OnCloseButtonTouched(_referrer);
        }
        else
        {
            OnOpenButtonTouched(_referrer);
        }
    }

    private void OnCloseButtonTouched(string _referrer)
    {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
        SlideOut(m_slideTime, m_slideEase);
        ZENLALIAAnalytics.instance.ClosePanel("PlaySubmenu", _referrer);
    }

    private void OnOpenButtonTouched(string _referrer)
    {
        // Scene buttons are disabled and padlock touches enabled before the slide starts; the
        // panel's own buttons wait for OnSlidedIn.
        m_mainMenuScene.DisableButtons();
        EnablePadlockColliders(true);
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
        SlideIn(m_slideTime, m_slideEase);
        m_mainMenuScene.SlideInBackPanel(m_slideTime, m_slideEase);
        ZENLALIAAnalytics.instance.ShowPanel("PlaySubmenu", _referrer);
    }

    private void OnDailyBoostButtonTouched()
    {
        // A locked feature's button still fires: the scene's Disabled handler gets "press", while
        // a touch on the padlock itself sends "padlock_press".
        if (m_padlockDailyBoost.enabled)
        {
            m_mainMenuScene.btnDailyBoostDisabled("press");
        }
        else
        {
            m_mainMenuScene.btnDailyBoost();
        }
    }

    private void OnQuickGameButtonTouched()
    {
        if (m_padlockQuickGame.enabled)
        {
            m_mainMenuScene.btnFreePlayDisabled("press");
        }
        else
        {
            m_mainMenuScene.btnFreePlay();
        }
    }

    private void OnWorkoutButtonTouched()
    {
        if (m_padlockWorkout.enabled)
        {
            m_mainMenuScene.btnWorkoutDisabled("press");
        }
        else
        {
            m_mainMenuScene.btnWorkout();
        }
    }

    private void OnDailyBoostPadlockTouched()
    {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
        m_mainMenuScene.btnDailyBoostDisabled("padlock_press");
    }

    private void OnQuickGamePadlockTouched()
    {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
        m_mainMenuScene.btnFreePlayDisabled("padlock_press");
    }

    private void OnWorkoutPadlockTouched()
    {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
        m_mainMenuScene.btnWorkoutDisabled("padlock_press");
    }

    private EventDelegate GetBtnDelegate(string _name)
    {
        // EventDelegate resolves _name as a method on this component.
        return new EventDelegate(this, _name);
    }

    private T GetChildComponent<T>(MonoBehaviour _parent, string _name) where T : MonoBehaviour
    {
        // FindChild looks only at the direct children of _parent.
        return _parent.transform.FindChild(_name).GetComponent<T>();
    }

    private void UpdateBtn(UIButton _btn, bool _enabled)
    {
        // Only sprite names change; the button's enabled state is left alone, so locked buttons
        // still reach their handlers.
        if (_enabled)
        {
            _btn.normalSprite = SUB_PANEL_BTN_NORMAL_SPRITE;
            _btn.hoverSprite = SUB_PANEL_BTN_HOVER_SPRITE;
            _btn.pressedSprite = SUB_PANEL_BTN_PRESSED_SPRITE;
        }
        else
        {
            _btn.normalSprite = SUB_PANEL_BTN_DISABLED_SPRITE;
            _btn.hoverSprite = SUB_PANEL_BTN_DISABLED_SPRITE;
            _btn.pressedSprite = SUB_PANEL_BTN_DISABLED_SPRITE;
        }
    }

    private void EnablePadlockColliders(bool _enable)
    {
        // These are the padlocks' UIButton components, which carry the padlock touch handlers; the
        // padlock sprites are untouched.
        m_padlockDailyBoost.GetComponent<UIButton>().enabled = _enable;
        m_padlockQuickGame.GetComponent<UIButton>().enabled = _enable;
        m_padlockWorkout.GetComponent<UIButton>().enabled = _enable;
    }
}
