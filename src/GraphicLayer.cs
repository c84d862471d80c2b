using ZENLALIA.Flow;
using ZENLALIA.Scenes;
using ValleRia.Events;
using ValleRia.Scenes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Logger = ValleRia.Logging.Logger;
using Event = ValleRia.Events.Event;

public class GraphicLayer : MonoBehaviour, IScene, IEventReceiver, IEventDispatcher
{
    /// <summary>
    /// Names of loaded scenes, newest on top. Every initialize path pushes the active scene, and
    /// nothing here pops. Reading lastSceneLoaded before any push throws, because Stack.Peek throws
    /// on an empty stack.
    /// </summary>
    private static Stack<string> _lastSceneLoaded = new Stack<string>(3);

    private static GraphicLayer instance;
    private static GameObject loadingGears;
    private static GameObject solidBlackFullScreenBG;

    private static GameObject bonusNotification;
    private static GameObject tokenNotification;
    private static GameObject screenBorders;

    private static AudioClip _SND_ID_MENU_BG;
    private static AudioClip _SND_ID_BTN_CLICK;
    private static AudioClip _SND_ID_BTN_CLICK_WOODEN;
    private static AudioClip _SND_DAILY_BOOST;
    private static AudioClip _SND_DAILY_BOOST_VAR;
    private static AudioClip _SND_RESULTS;

    protected bool isTouchEnabled = false;

    private ITouchFilter m_touchFilter = new TouchFilter(true);

    // Object holding the Loading Background (an NGUI Texture)
    private UITexture loadingBG = null;

    // The three gear names in the animation
    protected string[] loadingGearsNames = { "gears1", "gears2", "gears3" };
    protected string[] loadingGearsSmallNames = { "smallgears1", "smallgears2", "smallgears3" };

    // Object holding the loading gears animation.
    private UISprite loadingGearsObject = null;

    // Text to be displayed as WatchItemNotification, if set void
    private string nextBonusNotification = null;

    // Graphiccal instance of the WatchItemNotification
    protected GameObject currentBonusNotification = null;

    // The time that the alert will finish
    private float lastBonusNotificationEndingTime = 0;

    // Text to be displayed as WatchItemNotification, if set void
    private string nextGenericAlert = null;

    // Graphical instance of the WatchItemNotification
    protected GameObject currentGenericAlert = null;

    // The time that the alert will finish
    private float lastGenericAlertEndingTime = 0;

    /// <summary>
    /// Static, so it is shared by every layer. It chooses the prefab for the next alert shown on
    /// any of them.
    /// </summary>
    public static bool isTokenAlert = false;

    // Stack of Object holding the loading scene stack
    private Stack<GameObject> pushedScenes = new Stack<GameObject>(3);

    private EventDispatcher m_eventDispatcher = new EventDispatcher();

    private float notificationDuration = 2f;
    private float alertDuration = 2f;

    /// <summary>
    /// Holds whichever layer last ran InitializeAsync or Initialize. Many helpers below forward to
    /// it when they run on another layer.
    /// </summary>
    public static GraphicLayer ins
    {
        get { return instance; }
    }
    public AudioClip SND_ID_MENU_BG
    {
        get { return _SND_ID_MENU_BG; }
    }
    public AudioClip SND_ID_BTN_CLICK
    {
        get { return _SND_ID_BTN_CLICK; }
    }
    public AudioClip SND_ID_BTN_CLICK_WOODEN
    {
        get { return _SND_ID_BTN_CLICK_WOODEN; }
    }
    public AudioClip SND_DAILY_BOOST
    {
        get { return _SND_DAILY_BOOST; }
    }
    public AudioClip SND_DAILY_BOOST_VAR
    {
        get { return _SND_DAILY_BOOST_VAR; }
    }
    public AudioClip SND_RESULTS
    {
        get { return _SND_RESULTS; }
    }

    protected bool IsTouchFilterEnabled
    {
        get { return m_touchFilter.AreTouchesAllowed; }
    }

    protected void SetTouchFilter(ITouchFilter _filter)
    {
        m_touchFilter = _filter;
    }

    // Top of the stack of loaded scene names
    public static string lastSceneLoaded
    {
        get
        {
            // Throws InvalidOperationException until InitializeAsync or Initialize has pushed a
            // name.
            return _lastSceneLoaded.Peek();
        }

        private set
        {
            _lastSceneLoaded.Push(value);
        }
    }

    /* Unity Callbacks */

    protected virtual void AwakeCustom()
    {
    }

    protected void Awake()
    {
        // Runs before AwakeCustom, so subclass setup sees the UIRoot sizes already fitted to the
        // screen.
        CheckAndFixForAspectRatio();
        AwakeCustom();
    }

    public IEnumerator InitializeAsync(System.Action cb)
    {
        // Set before the loads start, so a layer calling in while the loads are pending already
        // reaches this one.
        instance = this;
        // Each load is awaited before the next one starts. All clips and prefabs are assigned
        // before lastSceneLoaded is pushed and cb runs.
        yield return StartCoroutine(LoadSingleResourceAsync("Music/MainTheme", (value) => { _SND_ID_MENU_BG = (AudioClip)value; }));
        yield return StartCoroutine(LoadSingleResourceAsync("Common/Sounds/button-click", (value) => { _SND_ID_BTN_CLICK = (AudioClip)value; }));
        yield return StartCoroutine(LoadSingleResourceAsync("Common/Sounds/button-click-wooden", (value) => { _SND_ID_BTN_CLICK_WOODEN = (AudioClip)value; }));
        yield return StartCoroutine(LoadSingleResourceAsync("Music/DailyBoost", (value) => { _SND_DAILY_BOOST = (AudioClip)value; }));
        yield return StartCoroutine(LoadSingleResourceAsync("Music/DailyBoostVar", (value) => { _SND_DAILY_BOOST_VAR = (AudioClip)value; }));
        yield return StartCoroutine(LoadSingleResourceAsync("Music/Results", (value) => { _SND_RESULTS = (AudioClip)value; }));

        yield return StartCoroutine(LoadSingleResourceAsync("Common/Prefabs/LoadingGears", (value) => { loadingGears = (GameObject)value; }));
        yield return StartCoroutine(LoadSingleResourceAsync("Common/Prefabs/solidBlackFullScreenBG", (value) => { solidBlackFullScreenBG = (GameObject)value; }));
        yield return StartCoroutine(LoadSingleResourceAsync("Common/Prefabs/BonusNotification", (value) => { bonusNotification = (GameObject)value; }));
        yield return StartCoroutine(LoadSingleResourceAsync("Common/Prefabs/TokenNotification", (value) => { tokenNotification = (GameObject)value; }));
        yield return StartCoroutine(LoadSingleResourceAsync("Common/Prefabs/ScreenBorderPrefab", (value) => { screenBorders = (GameObject)value; }));
        // Pushed only after every resource has loaded. cb therefore runs with all shared statics
        // filled.
        lastSceneLoaded = SceneManager.GetActiveScene().name;

        Debug.Log("GraphicLayer singleton created.");
        if (null != cb)
        {
            cb();
        }
    }

    public virtual void Initialize()
    {
        instance = this;
        lastSceneLoaded = SceneManager.GetActiveScene().name;
        Debug.Log("GraphicLayer initialized: " + lastSceneLoaded);
    }

    IEnumerator LoadSingleResourceAsync(string path, System.Action<Object> obj)
    {
        // If the path does not exist, request.asset is null and the matching static stays null.
        ResourceRequest request = Resources.LoadAsync(path);
        yield return request;
        obj(request.asset);
    }

    protected void OnDestroy()
    {
        // The listener was added in OnSceneStarted. Removing it here keeps Flow from notifying a
        // destroyed layer.
        Flow.Instance.RemoveListener(this);
        UnegisterButtonHandlers();
        m_touchFilter.Destroy();
        UIDrawCall.ReleaseInactive();
        // Unloads assets no longer referenced, including those released when this screen's NGUI
        // draw calls were freed just above.
        Resources.UnloadUnusedAssets();
    }

    protected void RegisterButtonHandlers()
    {
        HardKeyInput.instance.AddBackHandler(OnKeyBack);
        HardKeyInput.instance.AddMenuHandler(OnKeyMenu);
    }

    protected void UnegisterButtonHandlers()
    {
        // The singleton and the object carrying AppStart keep their key handlers when destroyed.
        // Only ordinary screen layers remove theirs.
        if (GraphicLayer.instance != this && GetComponent<AppStart>() == null)
        {
            HardKeyInput.instance.RemoveBackHandler(OnKeyBack);
            HardKeyInput.instance.RemoveMenuHandler(OnKeyMenu);
        }

    }

    /*
        Override this one if you want to handle the Android Back button.
        The default behavior only writes a message to the log.
     */
    public virtual void OnKeyBack()
    {
        Logger.Info("No override is handling OnKeyBack(). Message displayed by " + this);
    }

    /*
        Override this one if you want to handle the Android Menu button.
        The default behavior only writes a message to the log.
     */
    public virtual void OnKeyMenu()
    {
        Logger.Info("No override is handling OnKeyMenu(). Message displayed by " + this);
    }


    /// <summary>
    /// Gets game's main menu music as an Audio Clip (AC)
    /// Uses the singleton if available
    /// </summary>
    protected AudioClip GetMainMenuMusic()
    {
        // Requires the singleton to be set. Any other layer returns the singleton's clip.
        if (GraphicLayer.instance != this)
            return GraphicLayer.instance.GetMainMenuMusic();
        return SND_ID_MENU_BG;
    }

    /*
    * Callers of Pause and Resume (individually or en masse) should be cautious to
    * not override the pause behavior of each other
    */
    protected void ResumeSchedulerAndActions() {
        Anims[] a = GetComponentsInChildren<Anims>(); foreach (Anims anim in a)
        {
            anim.paused = false;
        }
    }

    protected void PauseSchedulerAndActions() {
        Anims[] a = GetComponentsInChildren<Anims>();
        foreach (Anims anim in a)
        {
            anim.paused = true;
        }
    }

    protected GameObject GetLoadingGears()
    {
        if (GraphicLayer.instance != this)
            return GraphicLayer.instance.GetLoadingGears();
        return GraphicLayer.loadingGears;
    }

    /// <summary>
    /// Shows the loading background and returns it
    /// </summary>
    public GameObject ShowLoadingBG(float alpha) {

        if (loadingBG == null) {
            // Show the loading backgrond
            loadingBG = GetSolidBlackFullScreenBG();
            // Alpha and depth are applied only when a new background is created. A repeat call
            // returns the existing one unchanged.
            loadingBG.alpha = alpha;  //apply background fading
        }

        return loadingBG.gameObject;
    }

    /// <summary>
    /// Shows the loading background and returns it
    /// </summary>
    public GameObject ShowLoadingBG(float alpha, int depth) {

        if (loadingBG == null) {
            // Show the loading backgrond
            loadingBG = GetSolidBlackFullScreenBG();
            loadingBG.alpha = alpha;  //apply background fading
            loadingBG.depth = depth;
        }

        return loadingBG.gameObject;
    }

    /// <summary>
    /// Only hides the loading background if it is visible
    /// </summary>
    public void HideLoadingBG()
    {
        // Hide the loading backgroun
        if (loadingBG != null)
        {
            // Destroys the parent of the texture, so the whole object made by NGUITools.AddChild
            // goes with it.
            GameObject.Destroy(loadingBG.transform.parent.gameObject);
            loadingBG = null;
        }
    }
    
    /// <summary>
    /// Only hides the loading background if it is visible
    /// </summary>
    public void HideLoadingBGForce() {
        // Hide the loading backgroun
        if (loadingBG != null) {
            // Destroys only the texture's own object, not its parent.
            GameObject.Destroy(loadingBG.gameObject);
            loadingBG = null;
        }
    }

    /// <summary>
    /// Shows the loading gears
    /// </summary>
    public void ShowLoadingGears()
    {
        // Only one gears object is tracked per layer. An earlier one is destroyed first so it is
        // not left on screen.
        if (loadingGearsObject != null) {
            // an old loading gears object hasnt been cleared
            ClearLoadingGears();
        }

        // Place the gears where we want them
        loadingGearsObject = NGUITools.AddChild(this.gameObject, this.GetLoadingGears().gameObject).GetComponentInChildren<UISprite>();
    }

    /// <summary>
    /// Clears the loading gears
    /// </summary>
    public void ClearLoadingGears()
    {
        if (loadingGearsObject != null) {
            // Destroy them
            GameObject.Destroy(loadingGearsObject.transform.parent.gameObject);
            // Force the reference to clear
            loadingGearsObject = null;
        }
    }
    
    /// <summary>
    /// Clears the loading gears
    /// </summary>
    public void ClearLoadingGearsForce()
    {
        if (loadingGearsObject != null) {
            // Destroy them
            GameObject.Destroy(loadingGearsObject.transform.parent.gameObject);
            // Force the reference to clear
            loadingGearsObject = null;
        }
    }

    /*
     * Schedules a in-game (pausable) sound.
     * Schedules a sound that is paused while the current scene is paused.
     */
    protected void SchedulePausableSound(AudioClip audio, bool loop) {
        // The 0.1 second delay runs through Anims on this object, so the sound waits while this
        // scene's animations are paused.
        Anims.PerformAfterDelay(new Anims.PlaySound(audio, loop), gameObject, 0.1f);
    }

    /// <summary>
    /// Gets the solid black BG graphic as an UITexture (NOT PERFORMING NGUI ADD, THIS IS JUST THE REFERENCE)
    /// First tries with Singleton (if the instance is a child) otherwise uses its own resources
    /// </summary>
    public UITexture GetSolidBlackFullScreenBG() {
        // A non-singleton layer adds the background as its own child. The singleton adds it under
        // the NGUI main camera.
        if (GraphicLayer.instance != this)
            return NGUITools.AddChild(this.gameObject, solidBlackFullScreenBG).GetComponentInChildren<UITexture>();
        return NGUITools.AddChild(UICamera.mainCamera.gameObject, solidBlackFullScreenBG).GetComponentInChildren<UITexture>();
    }

    /// <summary>
    /// Disables the inputs related to touch
    /// </summary>
    protected void DisableTouchInput() {
        //Disable Touches
        Camera.main.GetComponent<UICamera>().useTouch = false;
    }

    /// <summary>
    /// Enables the inputs related to touch
    /// </summary>
    protected void EnableTouchInput() {
        //Enable Touches
        Camera.main.GetComponent<UICamera>().useTouch = true;
    }

    /// <summary>
    /// Disables the inputs related to multitouch
    /// </summary>
    protected void DisableMultitouch() {
        Camera.main.GetComponent<UICamera>().allowMultiTouch = false;
    }

    /// <summary>
    /// Enables the inputs related to touch
    /// </summary>
    protected void EnableMultitouch() {
        Camera.main.GetComponent<UICamera>().allowMultiTouch = true;
    }

    /// <summary>
    /// Gets the prefab for sing as WatchItemNotification
    /// </summary>
    /// <returns></returns>
    protected GameObject GetNotificationPrefab() {
        // Chooses the token or the bonus prefab by the static flag. If this layer lacks that
        // prefab, it falls back to the singleton's. Returns null when neither has it.
        if (isTokenAlert && tokenNotification != null) {
            return tokenNotification;
        } else if (!isTokenAlert && bonusNotification != null) {
            return bonusNotification;
        }
        if (GraphicLayer.instance != null && GraphicLayer.instance != this) {
            return GraphicLayer.instance.GetNotificationPrefab();
        }

        return null;
    }

    /// <summary>
    /// Allows to show an in-game "bonus" alert
    /// </summary>
    /// <param name="msg">Message to be shown</param>
    protected void ShowInGameBonusAlert(string msg) {
        // Only the newest message is kept. A second call made while a notice is showing replaces
        // the queued text.
        nextBonusNotification = msg;
        if (this.currentBonusNotification == null) {
            // There is no notification at place, we can show it right now
            ShowScheduledNotification();
        }
    }

    /// <summary>
    /// Shows the scheduled WatchItemNotification
    /// </summary>
    void ShowScheduledNotification() {

        // Scheduling scheme
        GameObject go = GetNotificationPrefab();
        if (go == null) {
            Logger.Error("Unable to execute ShowScheduledNotification(" + nextBonusNotification + "), the notification prefab is null.");
            return;
        }

        // Recorded when the notice starts: duration from now. The two 0.5 second slides are not
        // included.
        this.lastBonusNotificationEndingTime = Time.time + notificationDuration;

        // (Opening) Adding the WatchItemNotification
        this.currentBonusNotification = NGUITools.AddChild(this.gameObject, go.gameObject);

        // (Opening) Set the text
        this.currentBonusNotification.GetComponentInChildren<UILabel>().text = nextBonusNotification;
        // Empty marks "nothing queued". NotificationEnded compares against it before chaining the
        // next notice.
        nextBonusNotification = string.Empty;

        // We move the text offscreen
        Vector3 offset = Vector3.up * currentBonusNotification.GetComponentInChildren<UISprite>().CalculateBounds().size.y;
        // Starts the notice just above the top edge. With a screen height of 1280 and a sprite 100
        // high, y = 640 + 100 + 1 = 741. It then slides down by 100, to 641.
        currentBonusNotification.transform.localPosition = Vector3.up * (ResolutionHelper.currentScreenHeight / 2f + offset.y + 1);

        // Schedule the entire animation sequence
        Anims.Perform(new Anims.Action[] {
            new Anims.MoveBy(0.5f, -offset),
            new Anims.Delay(notificationDuration),
            new Anims.MoveBy(0.5f, offset),
            new Anims.Callback(NotificationEnded)
            }, currentBonusNotification).Unregistred();
    }

    /// <summary>
    /// Called when a WatchItemNotification ends
    /// <seealso cref="ShowInGameBonusAlert(string)"/>
    /// </summary>
    void NotificationEnded() {
        if (currentBonusNotification != null)
            GameObject.Destroy(currentBonusNotification);
        currentBonusNotification = null;

        // Shows the message queued while the previous notice was on screen, if there is one.
        if (nextBonusNotification != string.Empty) {
            ShowScheduledNotification();
        }
    }

    /// <summary>
    /// Allows to forcily hide a Bonus Message
    /// <seealso cref="ShowInGameBonusAlert(string)"/>
    /// </summary>
    public void HideBonusMessage() {
        if (currentBonusNotification != null) {
            // Does not null currentBonusNotification. Clearing the queue stops NotificationEnded
            // from chaining another notice.
            GameObject.Destroy(currentBonusNotification);
        }

        nextBonusNotification = string.Empty;
    }


    // Show an in-game (token) alert.
    public void ShowTokenAlert(string msg) {
        isTokenAlert = true;
        // Token alerts stay on screen for 4 seconds, generic ones for 2. The duration and the flag
        // are read when the alert is built.
        alertDuration = 4;
        nextGenericAlert = msg;
        if (this.currentGenericAlert == null) {
            // There is no notification at place, we can show it right now
            ShowScheduledGenericAlert();
        }
    }

    /// <summary>
    /// Allows to show an in-game "generic" alert
    /// </summary>
    /// <param name="msg">Message towards the user</param>
    public void ShowGenericAlert(string msg) {
        alertDuration = 2;
        isTokenAlert = false;
        nextGenericAlert = msg;
        if (this.currentGenericAlert == null) {
            // There is no notification at place, we can show it right now
            ShowScheduledGenericAlert();
        }
    }

    /// <summary>
    /// Shows the in-game scheduled generic alert
    /// </summary>
    void ShowScheduledGenericAlert() {
        // Scheduling scheme
        GameObject go = GetNotificationPrefab();
        if (go == null) {
            Logger.Error("Unable to execute ShowScheduledGenericAlert(" + nextGenericAlert + "), the notification prefab is null.");
            return;
        }

        // Same layout and timing as the bonus notice, but with its own queue and current object,
        // so both can be on screen together.
        this.lastGenericAlertEndingTime = Time.time + alertDuration;

        // (Opening) Adding the WatchItemNotification
        this.currentGenericAlert = NGUITools.AddChild(this.gameObject, go.gameObject);

        // (Opening) Set the text
        string txt = nextGenericAlert;
        this.currentGenericAlert.GetComponentInChildren<UILabel>().text = txt;
        Logger.Info("Generic alert: " + txt);
        nextGenericAlert = string.Empty;

        // We move the text offscreen
        Vector3 offset = Vector3.up * currentGenericAlert.GetComponentInChildren<UISprite>().CalculateBounds().size.y;
        currentGenericAlert.transform.localPosition = Vector3.up * (ResolutionHelper.currentScreenHeight / 2f + offset.y + 1);

        // Schedule the entire animation sequence
        Anims.Perform(new Anims.Action[] {
            new Anims.MoveBy(0.5f, -offset),
            new Anims.Delay(alertDuration),
            new Anims.MoveBy(0.5f, offset),
            new Anims.Callback(GenericAlertEnded)
            }, currentGenericAlert).Unregistred();
    }

    /// <summary>
    /// Called when a generic alert ends
    /// <seealso cref="ShowGenericAlert(string)"/>
    /// </summary>
    void GenericAlertEnded() {
        if (currentGenericAlert != null)
            GameObject.Destroy(currentGenericAlert);
        currentGenericAlert = null;

        if (nextGenericAlert != string.Empty) {
            ShowScheduledGenericAlert();
        }
    }

    /// <summary>
    /// Sets the flag on every active GraphicLayer in the scene, this one included.
    /// </summary>
    protected void EnableAllControls() {
        isTouchEnabled = true;
        GraphicLayer[] ts = GameObject.FindObjectsOfType<GraphicLayer>();
        foreach (GraphicLayer t in ts) {
            t.isTouchEnabled = true;
        }
    }

    protected void DisableAllControls() {
        isTouchEnabled = false;
        GraphicLayer[] ts = GameObject.FindObjectsOfType<GraphicLayer>();
        foreach (GraphicLayer t in ts) {
            t.isTouchEnabled = false;
        }
    }

    /// <summary>
    /// Checks and fixes the aspect ratio without screen borders.
    ///  </summary>
    protected virtual void CheckAndFixForAspectRatioNoBorders() {
        CheckAndFixForAspectRatio(false);
    }

    /// <summary>
    /// Checks the and fix for aspect ratio.
    /// </summary>
    protected virtual void CheckAndFixForAspectRatio() {
        CheckAndFixForAspectRatio(true);
    }

    private void CheckAndFixForAspectRatio(bool useBorders) {
        // Uses the most recently registered UIRoot and UICamera. The layout is sized for them, not
        // for any earlier root.
        UIRoot ui = UIRoot.list[UIRoot.list.Count - 1];
        ui.fitHeight = false;
        ui.fitWidth = false;
        // Defaults to the playable size. The branches below replace one or both dimensions.
        ui.manualHeight = (int)ResolutionHelper.playableHeight;
        ui.manualWidth = (int)ResolutionHelper.playableWidth;

        float int_aspect = UICamera.list[UICamera.list.size - 1].GetComponent<Camera>().aspect;
        float playableSizeAspect = ResolutionHelper.playableWidth / ResolutionHelper.playableHeight;

        // Within 0.015 of the screen's own aspect ratio, the full screen size is used. Example:
        // 1.78 against 16:9 (1.777…) is a match.
        if (Mathf.Abs(int_aspect - ResolutionHelper.screenWidth / ResolutionHelper.screenHeight) < 0.015f) {
            ui.manualHeight = (int)ResolutionHelper.screenHeight;
            ui.manualWidth = (int)ResolutionHelper.screenWidth;
        } else if (int_aspect < playableSizeAspect) {
            // The screen is narrower than the playable area. Width is kept, and height grows to
            // match the screen's shape. Example: a playable width of 960 at 1536x2048 gives 960 *
            // 0.75 = 720.
            ui.manualHeight = (int)(ResolutionHelper.playableWidth * (Screen.height / (float)Screen.width));

            // Se popolla dalla dimensione del playable (1.5) fino ad un aspect ratio di circa 1.34 (utilizzo bordi schermo)
            if (ui.manualHeight > ResolutionHelper.screenHeight && this != instance && useBorders) {
                SetUpWideScreen(gameObject);
            }
        } else if (int_aspect >= playableSizeAspect) {
            // alza la dimensione del playable marcando il playable con la y nella dimensione dello screen
            ui.manualWidth = (int)(ResolutionHelper.playableHeight * (Screen.width / (float)Screen.height));
        }
    }

    protected virtual void SetUpWideScreen(GameObject parent, string levelName = null) {
        // Any exception while placing borders is swallowed, and the screen is shown without them.
        try {
            if (!ZENLALIA.HolidayMgr.Instance.ShouldAdDefaultGameSceneBorders())
                return;
            var border = screenBorders.GetComponent<ScreenBorder>();
            // Looks up borders by this object's name first. If none are found, it uses the given
            // level name, or the current level.
            if (!border.SetBordersFor(this.gameObject.name, parent)) {
                string curLevel = string.IsNullOrEmpty(levelName) ? Scenes.Instance.CurrentLevelName : levelName;
                border.SetBordersFor(curLevel, parent);
            }
        } catch (System.Exception) {
        }

    }

    public void CreateScreenBorders(GameObject _parent, string _atlasPath, int _rotTop, int _rotBot) {
        // Writes onto the shared border prefab's component, not onto an instance.
        screenBorders.GetComponent<ScreenBorder>().SetCustomBordersFor(_atlasPath, _rotTop, _rotBot, _parent);
    }

    public string Name {
        get {
            return this.name;
        }
    }

    public virtual void notify(Event _ev) {
        // NOOP
    }

    public virtual void AddListener(IEventReceiver _listener) {
        if (m_eventDispatcher != null) {
            m_eventDispatcher.AddListener(_listener);
        }
    }

    public virtual void AddListener(IEventReceiver _listener, int _priority) {
        if (m_eventDispatcher != null) {
            m_eventDispatcher.AddListener(_listener, _priority);
        }
    }

    public virtual void RemoveListener(IEventReceiver _listener) {
        if (m_eventDispatcher != null) {
            m_eventDispatcher.RemoveListener(_listener);
        }
    }

    public virtual bool HasListener(IEventReceiver _listener) {
        if (m_eventDispatcher != null) {
            return m_eventDispatcher.HasListener(_listener);
        }
        return false;
    }

    public virtual void DispatchEvent(Event _event) {
        if (m_eventDispatcher != null) {
            m_eventDispatcher.DispatchEvent(_event);
        }
    }

    /// <summary>
    /// Key handlers are registered only once the scene is ready, so Back and Menu do nothing while
    /// the screen loads.
    /// </summary>
    void OnSceneReadyBase() {
        RegisterButtonHandlers();
        OnSceneReady();
    }

    protected virtual void OnSceneReady() {

    }

    protected virtual void OnSceneStarted() {
        ZENLALIA.Flow.Flow.Instance.AddListener(this);
        ShowLoadingGears();
        // 0.7 alpha dims the screen behind the gears. Ready removes both.
        ShowLoadingBG(0.7f);
    }

    public void Ready() {
        ClearLoadingGears();
        HideLoadingBG();
        AddListener(Scenes.Instance);
        OnSceneReadyBase();
    }

    protected virtual void OnSceneDisabled() {
        ClearLoadingGears();
        HideLoadingBG();
    }

    /// <summary>
    /// Unity calls this on deactivation as well as before destruction, so a disabled screen never
    /// keeps its loading overlay.
    /// </summary>
    void OnDisable() {
        OnSceneDisabled();
    }

    public void Enable() {
        // Acts on the root object, so the whole screen hierarchy is switched, not just this layer.
        gameObject.transform.root.gameObject.SetActive(true);
    }

    public void Disable() {
        gameObject.transform.root.gameObject.SetActive(false);
    }

    public void Cleanup() {
        if (gameObject != null && gameObject.transform.root != null) {
            Destroy(gameObject.transform.root.gameObject);
        }
    }
}
