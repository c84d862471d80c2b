/*
 * Runs the settings screen: music and effects volume sliders backed by SoundManager, a
 * horizontally scrolled strip of flags that picks the word-game language, and a leaderboard button
 * for the gaming network. OnEnable reads the current volumes and language, hooks the scroller
 * callbacks, builds the flags once and turns on multi-target touches. OnDisable restores that
 * camera setting and reports a language change. Dragging the flags darkens all of them, releasing
 * snaps the scroller to the nearest 100-unit step, and the language is applied once movement
 * stops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValleRia.Localization;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.Games.Gamification;
using ZENLALIA;
using ValleRia.Logging;
using ValleRia.Events;
using ZENLALIA.Flow;

public class SettingsScene : MonoBehaviour {

    #region public members

    public UISlider musicSlider;
    public UISlider soundSlider;
    public GameObject flagPremade;

    private UISprite[] flags;

    public AudioClip SND_ID_BTN_CLICK;
    public AudioClip SND_ID_ANSWER_RIGHT;
    public AudioClip SND_ID_SLIDER_MOVED;
    public UIScrollView flagScroller;
    public UIWidget flagContainer;
    public UIGrid flagGrid;

    private float prevMusicValue;
    private float currMusicValue;

    private float prevSndValue;
    private float currSndValue;

    private SoundManager soundManager;

    private string[] wordsLangs;
    private string m_previousWordsLang; //When we close settings, we check if we changed lang or not.

    #endregion

    #region private members

    private bool initializedFlags;
    private float flagW;
    private bool m_dragStarted;
    private Vector3 m_startDragPosition;

    /// <summary>
    /// This is the reference x for index 0; index n sits 100 units to its left in both snapping and
    /// positioning.
    /// </summary>
    private Vector3 m_scrollerInitialPosition;

    private int m_currentIndex;

    /// <summary>
    /// Set when a snap lands on a new index and cleared once OnStoppedMoving applies the language,
    /// so a stop without a new choice changes nothing.
    /// </summary>
    private bool m_changeLang;

    private bool m_cameraMultiTargetEnabled;

    private EventReceiver<ValleRia.Events.Event> m_gameServicesAuthListener;

    //ANRD-8434 :
    private const string kWordLangNoticeShown = "word_lang_notice_shown";
    #endregion

    void OnDisable()
    {
        try
        {
            UICamera.mainCamera.GetComponent<UICamera>().multiTargetTouches = m_cameraMultiTargetEnabled;
        }
        catch (Exception) { } //Components may not be available during app quit        

        // m_previousWordsLang is read in OnEnable, so one event covers every change made during
        // this visit. No event is sent if the language ends where it started.
        if (m_previousWordsLang != TextManager.GetCurrentWordsLanguage()) //Sending event if needed
        {
            ZENLALIA.ZENLALIAAnalytics.instance.WordGamesLangChanged(TextManager.GetCurrentWordsLanguage());
        }
    }

    #region Scroll flags
    void OnDragStarted()
    {
        m_dragStarted = true;
        m_startDragPosition = flagScroller.transform.localPosition;

        //darken all flags
        for (int i = 0; i < flags.Length; i++)
            EnableFlagDarken(i, true);
    }

    void OnDragFinished()
    {
        if (m_dragStarted) {
            m_dragStarted = false;
            OnMomentumMove();
        }
    }

    void OnMomentumMove()
    {
        Vector3 newPos = flagScroller.transform.localPosition;

        int index = 0;
        float dragAmount = 0;

        // Example with five languages and initial x 0. At x -230 the drag is 230, plus 50 gives
        // 280, index 2. At x -260 it rounds up to index 3. At x -40 it is inside the 50 dead zone,
        // stays 0, index 0. Dragging right also gives 0. At x -700 it caps at 500, index 5, which
        // is clamped to 4. Adding 50 before dividing by 100 rounds to the nearest step.
        if (newPos.x > m_scrollerInitialPosition.x)
            dragAmount = 0;
        else
            dragAmount = m_scrollerInitialPosition.x - newPos.x;

        if (dragAmount <= 50f)
            dragAmount = 0f;
        else if (dragAmount > 50f && dragAmount <= wordsLangs.Length * 100f)
            dragAmount += 50f;
        else
            dragAmount = wordsLangs.Length*100f;

        index = (int)(dragAmount / 100f);

        if (index >= wordsLangs.Length)
            index = wordsLangs.Length - 1;

        EnableFlagDarken(index, false);

        PositionScroller(index, 0.25f);

        // The language itself is applied later, in OnStoppedMoving, after the spring settles.
        SoundManager.instance.PlaySoundOnce(SND_ID_SLIDER_MOVED);
        if (m_currentIndex != index){ //New Chosen Language !
            m_currentIndex = index;
            m_changeLang = true;
        }
    }

    void OnStoppedMoving() { //When it stops, change words game language.
        if (m_changeLang) {
            TextManager.SetCurrentWordsLang(CurrentLangID);
            //ANRD-8434 : Display a notice here if the lang is not the default one
            if (!ServicesByType.GetService<ValleRia.PersistentStorage.StorageFlagHelper>().CheckFlag(kWordLangNoticeShown) && CurrentLangID != Vars.i.GetString("default_language")) {
                ActionFactory.CreateShowNotificationPanel(
                    string.Format(TextManager.Translate("msgWordGameLangChanged"), TextManager.Translate("lang_" + CurrentLangID)),
                     TextManager.Translate("btnOK")
                ).Execute();
                // The flag is recorded only after the notice is shown, so the notice appears at
                // most once. Switching to the default language neither shows nor records it.
                ServicesByType.GetService<ValleRia.PersistentStorage.StorageFlagHelper>().RecordFlag(kWordLangNoticeShown);
            }
            m_changeLang = false;
        }
    }

    string CurrentLangID {
        get {
            return wordsLangs[m_currentIndex];
        }
    }

    //enables and disables flag darken image that overlays a flag, thus making it darker
    void EnableFlagDarken(int _index, bool _enable)
    {
        // Each flag sprite's parent is expected to have a child named darken with a UISprite. Its
        // alpha turns the overlay fully on or off.
        var rootGO = flags[_index].transform.parent;
        var darkenSprite = rootGO.FindChild("darken").GetComponent<UISprite>();

        darkenSprite.alpha = _enable ? 1f : 0f;
    }
    #endregion

    #region Create Flags Scroller

    void InitializeScroller()
    {
        flagScroller.onDragStarted = OnDragStarted;
        flagScroller.onDragFinished = OnDragFinished;
        flagScroller.onStoppedMoving = OnStoppedMoving;
        flagScroller.constrainOnDrag = true;

        // Captured only while the flags are not yet built, that is on the first enable. Later
        // enables keep the original reference even if the scroller was left moved.
        if (!initializedFlags)
            m_scrollerInitialPosition = flagScroller.transform.localPosition;
    }

    void InitializeFlags()
    {
        if (!initializedFlags)
        {
            initializedFlags = true;

            // This runs once per instance. flags is parallel to wordsLangs, so index i in each
            // refers to the same language.
            wordsLangs = Vars.i.GetStringArray("supported_languages_word_games_string");
            flags = new UISprite[wordsLangs.Length];

            float offset = 8f; 
            flagW = 94f; 

            flagsWidth = ((wordsLangs.Length * (flagW + offset)) + offset + (offset * 2f)) / 2f;

            //ANRD-6660 : To avoid bugs on very big languages list, we start from 0
            float currX = 0f;

            for (int i = 0; i < wordsLangs.Length; i++)
            {
                GameObject flag = NGUITools.AddChild(flagGrid.gameObject, flagPremade.gameObject);
                // Flags are laid out from x 0 in 102-unit steps (94 wide plus an 8 gap): 0, 102,
                // 204 and so on.
                flag.transform.localPosition = new Vector3(currX, flag.transform.localPosition.y, flag.transform.localPosition.z);

                flag.name = "flag-" + wordsLangs[i];
                flags[i] = flag.GetComponentInChildren<UISprite>();

                if ( (TextManager.GetCurrentWordsLanguage() ) == wordsLangs[i])
                {
                    // Both branches set the same sprite name. Only the current language's flag is
                    // also made pixel-perfect and then divided by the XHDPI multiplier.
                    flags[i].spriteName = "flag-" + wordsLangs[i]; //flags

                    //ANRD-7839  : (XHDPI is the only resolution touchable, so for XHDPI flags should be doubled)
                    flags[i].MakePixelPerfect();
                    flags[i].SetDimensions((int)(flags[i].width / ResolutionHelper.GetSizeMultiplierFromXHDPI()), (int)(flags[i].height / ResolutionHelper.GetSizeMultiplierFromXHDPI()));
                }
                else
                {
                    flags[i].spriteName = "flag-" + wordsLangs[i]; //flags
                }

                currX += flagW + offset;
            }

            flagGrid.Reposition();
            flagScroller.ResetPosition();

            // Uses m_previousWordsLang, which OnEnable sets before calling here. A language
            // missing from the list falls back to index 0.
            m_currentIndex = GetCurrentLangIndex();

            PositionScroller(m_currentIndex, 0.1f); //initial position of scroller

            EnableFlagDarken(m_currentIndex, false);

            flagW = flagW  + (offset * 2f);
        }
    }

    int GetCurrentLangIndex()
    {
        int idx = 0;
        for (int i = 0; i < wordsLangs.Length; i++) {
            if (wordsLangs[i].Equals(m_previousWordsLang)) {
                idx = i;
                break;
            }
        }
        return idx;
    }

    void PositionScroller(int _index, float _time = 0.1f)
    {
        //ANRD-6660 : To avoid bugs on very big languages list, we start from 0
        Vector3 springScrollerFinalPos = new Vector3(m_scrollerInitialPosition.x - (_index * 100f), m_scrollerInitialPosition.y, m_scrollerInitialPosition.z);
        SpringPanel.Begin(flagScroller.gameObject, springScrollerFinalPos, _time);
    }
    #endregion

    #region Settings Methods
    private float flagsWidth;
    void OnEnable()
    {
        soundManager = SoundManager.instance;

        // prev and curr start equal, so no change registers until a slider moves.
        prevMusicValue = currMusicValue = soundManager.GetMasterBGvol();
        prevSndValue = currSndValue = soundManager.GetMasterSFXvol();

        musicSlider.value = currMusicValue;
        soundSlider.value = currSndValue;

        m_previousWordsLang = TextManager.GetCurrentWordsLanguage();

        // InitializeScroller records the reference position that PositionScroller inside
        // InitializeFlags measures from, so it must run first. m_previousWordsLang above must also
        // be set before GetCurrentLangIndex reads it.
        InitializeScroller();
        InitializeFlags();

        // Saved so OnDisable can restore the camera's own setting.
        m_cameraMultiTargetEnabled = UICamera.mainCamera.GetComponent<UICamera>().multiTargetTouches;
        UICamera.mainCamera.GetComponent<UICamera>().multiTargetTouches = true; //To allow slider and flags to be cliked at the same time
    }

    public void FlagTouched(GameObject flag) { //Touch on a flag in the scroll.
        print("FLAG TOUCHED");
        for (int i = 0; i < flags.Length; i++)
        {
            if (flags[i].gameObject == flag)
            {

                // InitializeFlags gives every flag this name, so a matched flag passes this test.
                // Every flag is then resized, the others also get their name reset, and the
                // language is set directly, without the snap, the notice or m_changeLang.
                if (flags[i].spriteName == ("flag-" + wordsLangs[i])) //already selected
                {
                    for (int j = 0; j < flags.Length; j++)
                    {
                        if (flags[i] == flags[j])
                        {
                        }
                        else
                        {
                            flags[j].spriteName = "flag-" + wordsLangs[j];
                        }

                        //ANRD-7839  : (XHDPI is the only resolution touchable, so for XHDPI flags should be doubled)
                        flags[j].MakePixelPerfect();
                        flags[j].SetDimensions((int)(flags[j].width / ResolutionHelper.GetSizeMultiplierFromXHDPI()), (int)(flags[j].height / ResolutionHelper.GetSizeMultiplierFromXHDPI()));
                    }

                    TextManager.SetCurrentWordsLang(wordsLangs[i]);
                }

                break;
            }
        }
    }

    private Vector2 lastTouchPos;
    private float dragVel;


    #region soundManager Volume Sliders

    private bool deltaTouches;
    private bool circleFound;
    void LateUpdate()
    {
        circleFound = false;

        // The first list of recorded touch objects is searched for one carrying a
        // CircleCollider2D. That object's parent name goes to SlidersDragEnded, and all recorded
        // lists are then cleared so each set is handled once.
        if (UICamera.lastTouchObjects.Count > 0)
        {
            try
            {
                List<GameObject> objects = UICamera.lastTouchObjects[0];
                CircleCollider2D circleCol;

                foreach (GameObject go in objects)
                {

                    circleCol = go.GetComponent<CircleCollider2D>();

                    if (circleCol != null)
                    {
                        SlidersDragEnded(go.transform.parent.name);
                        circleFound = true;
                        break;
                    }
                }

                UICamera.lastTouchObjects.Clear();
            }
            catch (Exception e)
            {
                ValleRia.Logging.Logger.Error("Error while handling slider dragging(): " + e);
            }
        }
        // This fires when touches existed last frame, none exist now, and the sound value moved
        // since it was last committed. Example: the value goes from 0.5 to 0.8 with no circle
        // among the touched objects; when the finger lifts, this frame commits 0.8 and plays the
        // confirmation sound.
        if (!circleFound && deltaTouches && Input.touches.Length == 0 && currSndValue != prevSndValue)
        { //If dragging in slider but not touching the cricle 
            SlidersDragEnded("SoundSlider");
        }
        deltaTouches = Input.touches.Length > 0;
    }

    // called by musicSlider onSliderDragged event
    public void OnMusicVolumeChanged()
    {
        currMusicValue = musicSlider.value;

        if (currMusicValue != prevMusicValue)
        {
            // Music commits immediately, so every distinct value is saved and prevMusicValue keeps
            // pace. There is no release sound for music.
            prevMusicValue = currMusicValue;
            soundManager.SetMasterBGvolTmp(musicSlider.value);

            soundManager.SaveNewVolumes();
        }
    }

    // called by soundSlider onSliderDragged event
    public void OnSoundVolumeChanged()
    {
        currSndValue = soundSlider.value;

        if (currSndValue != prevSndValue)
        {
            // prevSndValue is not advanced here, so each change is saved but stays pending until
            // SlidersDragEnded commits it. LateUpdate's fallback depends on that gap.
            soundManager.SetMasterSFXvolTmp(soundSlider.value);

            soundManager.SaveNewVolumes();
        }
    }

    // called on soundSlider/musicSlider mouse up
    public void SlidersDragEnded(string _sliderName = null)
    {
        // Only the name SoundSlider has an effect; any other name, null or empty is ignored.
        if (!string.IsNullOrEmpty(_sliderName) && _sliderName.Equals("SoundSlider"))
        {
            prevSndValue = currSndValue;

            soundManager.PlaySoundOnce(SND_ID_ANSWER_RIGHT); //Make sure we hear something after canceling touch. 
        }
    }
    #endregion
    #endregion

    #region Leaderboard

    /// <summary>
    /// When not authenticated, this registers a listener that reports the auth result, and the
    /// dashboard is not opened. A single listener is kept and removed when the scene is destroyed.
    /// </summary>
    public void LeaderBoardBtnPressed() {
        SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);

        IGameService service = AppCommon.GetDefaultGamingNetwork();

        // This is reported on every press, whether or not the service is authenticated.
        ZENLALIA.ZENLALIAAnalytics.instance.GamingNetworkPressedInSettings(AppCommon.GetDefaultGamingNetworkID());

        bool serviceIsAuthenticated = service.IsAuthenticated();

        if (!serviceIsAuthenticated)
        {
            // Because of the null check, later presses while unauthenticated reuse the listener
            // registered on the first press.
            if (m_gameServicesAuthListener == null)
            SW.GameServices.AddListener(m_gameServicesAuthListener = new EventReceiver<ValleRia.Events.Event>((_ev) =>
           {
               // Other event types reaching the listener are ignored. The cast happens only after
               // the type string matches.
               if (_ev.type == "GameServiceAuthResult")
               {
                   GraphicLayer.ins.HideLoadingBG();
                   GraphicLayer.ins.ClearLoadingGears();
                   bool success = ((GameServiceAuthResult)_ev).Success;
                   string msgID = success ? "msgGamingServicesAuthenticationSuccess" : "msgGamingServicesAuthenticationFailure";

                   GenericPanel.CreateNotificationPanel(TextManager.Translate(msgID), TextManager.Translate("btnOK"), null, gameObject);
               }
           }));
        }
        else
            service.ShowDashboard();
    }

    void OnDestroy()
    {
        if (m_gameServicesAuthListener != null)
            SW.GameServices.RemoveListener(m_gameServicesAuthListener);
    }
    #endregion
}
