/*
 * Builds the scripted sequences for the on-screen helper character as trees of IAction objects,
 * without running them. The public methods each assemble one screen's sequence: daily boost intro,
 * per-game instructions, single and composite results, and the tutorial helper. The private
 * helpers build the leaf steps: create the prefab, set head and hand sprites, slide or fade by
 * object name, and show translated speech bubbles. Tuning values come from Vars and services, and
 * most of them are read when a sequence is built rather than when it runs, so each build captures
 * the difficulty, history and screen size of that moment.
 */
using UnityEngine;
using ValleRia.Actions;
using ZENLALIA.Scenes;
using ValleRia.Application;
using System;
using System.Collections.Generic;

namespace ZENLALIA.Flow
{
    public static class SprocketActionFactory
    {
        /// <summary>
        /// Sprocket prefab name for instructions.
        /// </summary>
        const string SPROCKET_PREFAB = "Prefabs/Instructions/Sprocket";

        /// <summary>
        /// Sprocket prefab name for tutorial.
        /// </summary>
        const string TUT_SPROCKET_PREFAB = "Prefabs/Tutorial/TutorialSprocket";

        /// <summary>
        /// Hand panel name on the prefab plus the two hand sprite names it can switch between.
        /// </summary>
        const string kSprocketHandPanel = "SprocketHandPanel";
        const string kSprocketHandWatch = "sprocket-hand-stopwatch";
        const string kSprocketHandStick = "sprocket-hand-stick";

        /// <summary>
        /// Head panel name on the prefab plus the two head sprite names: front-facing for talking
        /// to the player, side-facing otherwise.
        /// </summary>
        const string kSprocketHeadPanel = "SprocketHeadPanel";
        const string kSprocketHeadFront = "sprocket-head-front";
        const string kSprocketHeadSide = "sprocket-head-side";

        //Name of the sprocket boble panel on the prefab.
        const string kBubblePanelName = "SprocketInstructionsPanel";

        /// <summary>
        /// Name given to the created instance; CreateMoveTo and CreateMoveBack target this name, so
        /// the instance must keep it for the slides to find it.
        /// </summary>
        const string kSprocketName = "Sprocket";
        /// <summary>
        /// Unity appends "(Clone)" to instantiated objects, so this finds a live instance of the
        /// DailyBoost prefab to use as the parent.
        /// </summary>
        const string kDailyBoostProfabName = "DailyBoost(Clone)";

        /// <summary>
        /// Object names inside the tutorial prefab; the tutorial sequences move the sprite child
        /// and fade the shadow child separately.
        /// </summary>
        const string kTutorialSprocketName = "TutorialSprocket";
        const string kTutorialSprocketSprite = "SprocketSprite";
        const string kTutorialSprocketShadowName = "sprocket_shad";
        const string kTutorialSprocketBubbleName = "sprocket_bubble";

        /// <summary>
        /// Shared slide time in seconds for both ShowSprocket and HideSprocket.
        /// </summary>
        static float s_enterDuration = 0.5f;
        static float s_tutorialSprocketEnterDuration;
        static float s_tutorialSprocketLeaveDuration;

        /// <summary>
        /// Runs once, before the class is first used, so later changes to these two Vars entries
        /// are not seen by the tutorial sequences; the position helpers and CreateMoveBack read
        /// Vars on every call instead.
        /// </summary>
        static SprocketActionFactory()
        {
            s_tutorialSprocketEnterDuration = Vars.i.GetFloat("tutorial_sprocket_enter_duration");
            s_tutorialSprocketLeaveDuration = Vars.i.GetFloat("tutorial_sprocket_leave_duration");
        }

        /// <summary>
        /// A new sequence is built on every get. The pose is set while the character is still off
        /// screen, and then it slides in after a half-second pause. It speaks the first intro line,
        /// records the speech with analytics, turns its head aside and clears the bubble.
        /// </summary>
        public static IAction FirstDailyBoostStartupAction
        {
            get
            {

                // If no instance is found, null is passed on as the parent to CreateSprocket.
                GameObject dailyBoost = GameObject.Find(kDailyBoostProfabName);

                SequencialCompositeAction firstTimeDbAction = new SequencialCompositeAction(CreateSprocketOffScreen(dailyBoost),
                                                                                 CreateSetHandStick(),
                                                                                 CreateSetHeadFront(),
                                                                                 ShowSprocketFirstTimeDailyBoost());

                firstTimeDbAction.Add(CreateDelay(0.1f),
                                      CreateSprocketSay(SprocketSpeechProvider.GetDailyBoostGameIntro(0), -1, SprocketSpeechProvider.GetSprocketSoundDailyBoostGameIntro(0)),
                                      new DelegateAction<string>(ZENLALIAAnalytics.instance.SprocketSpeech, "DailyBoost_FirstGame"),                                     // track speech
                                      CreateSetHeadSide(),
                                      HideBubble(),
                                      CreateDelay(0.1f));

                return firstTimeDbAction;
            }
        }

        /// <summary>
        /// Create action for a Daily Boost or Custom Workout game. 
        /// </summary>
        public static IAction DailyBoostPlayAction(int _gameIndex, string _gameID, PlaySessionMode _playSessionMode = PlaySessionMode.DailyBoost)
        {
            // CustomWorkoutPlayAction also comes through here, so the parent is the daily boost
            // instance in both modes.
            GameObject dailyBoost = GameObject.Find(kDailyBoostProfabName);

            SequencialCompositeAction sprocketAction = new SequencialCompositeAction();

            sprocketAction.Add(HideBubble());//Do not show Sprocket on screen whatever happens before may be tutorial sprocket
            sprocketAction.Add(CreateSprocketOffScreen(dailyBoost));
            sprocketAction.Add(CreateSetHandBySessionMode(_playSessionMode));
            sprocketAction.Add(CreateSetHeadFront());
            // The slide-in comes before the optional intro and the instructions, so both are
            // spoken on screen.
            sprocketAction.Add(CreateMoveTo(s_enterDuration, Vector3.zero));

            // Only the first game of the session gets the intro; later games go straight to the
            // instructions.
            if (_gameIndex == 0)
            {
                sprocketAction.Add(GetSingleGameIntroByDifficultyType(_playSessionMode));
            }

            // Calls the bool overload with true, so the instruction text is used as returned,
            // without translation, and the explicit 0 duration skips CalculateTextDuration.
            sprocketAction.Add(ActionFactory.CreateFFProtect(CreateSprocketSay(SprocketSpeechProvider.GetInstructions(_gameID), true, 0, SprocketSpeechProvider.GetSprocketInstructionSoundName(_gameID), kBubblePanelName)));

            //Hide hands are not needed for this game as the game will show them again. Sprocket out.
            sprocketAction.Add(CreateSetHandStick());
            // Leaves the character in the stick-and-side pose; no slide-out is added here.
            sprocketAction.Add(CreateSetHeadSide());

            return sprocketAction;
        }

        public static IAction CustomWorkoutPlayAction(int _gameIndex, string _gameID)
        {
            // The only difference from the daily boost path is the hand choice:
            // CreateSetHandBySessionMode picks by current difficulty instead of always the stick.
            return DailyBoostPlayAction(_gameIndex, _gameID, PlaySessionMode.CustomWorkout);
        }

        //The following will be called before the first game starts to do the intro to the DailyBoost. 
        //As the difficulty may be set, said intro will contain a different message depending the diffculty type chosen by the player.

        private static IAction GetSingleGameIntroByDifficultyType(PlaySessionMode _playSessionMode)
        {
            // A player with at least one completed daily boost gets no spoken intro, only the
            // neutral pose. With 0 completed, the difficulty-specific line and its sound are used.
            if (CompletedDailyBoosts > 0)
            {
                return new SequencialCompositeAction(CreateSetHandStick(), CreateSetHeadSide());
            }

            // The difficulty provider is queried twice, once for the text and once for the sound,
            // both at build time.
            return new SequencialCompositeAction(CreateSetHeadFront(),
                                                 CreateSetHandBySessionMode(_playSessionMode),
                                                 CreateSprocketSay(SprocketSpeechProvider.GetSingleGameIntro(ServicesByType.GetService<IPlayDifficultyTypeProvider>().CurrentPlayDifficultyType), -1, SprocketSpeechProvider.GetSprocketSoundSingleGameIntro(ServicesByType.GetService<IPlayDifficultyTypeProvider>().CurrentPlayDifficultyType)));
        }

        /// <summary>
        /// Used when a game is played on its own.
        /// </summary>
        public static IAction GetMinigameInstructionsAction(string _gameID)
        {
            // Parents the character to the current scene, which must be a MonoBehaviour (see
            // GetCurrentScene).
            GameObject currentScene = GetCurrentScene();

            SequencialCompositeAction sprocketAction = new SequencialCompositeAction();

            sprocketAction.Add(CreateSprocketOffScreen(currentScene));
            // Relaxed difficulty shows the stick and any other difficulty the stopwatch.
            sprocketAction.Add(CreateSetHandByDifficulty(ServicesByType.GetService<IPlayDifficultyTypeProvider>().CurrentPlayDifficultyType));
            sprocketAction.Add(CreateSetHeadSide());
            sprocketAction.Add(ShowSprocket());

            // Same translation and duration handling as the daily boost instructions: no
            // translation and a fixed 0 duration.
            sprocketAction.Add(ActionFactory.CreateFFProtect(CreateSprocketSay(SprocketSpeechProvider.GetInstructions(_gameID), true, 0, SprocketSpeechProvider.GetSprocketInstructionSoundName(_gameID), kBubblePanelName)));

            return sprocketAction;
        }

        public static IAction SingleResultsActionIntro()
        {
            GameObject currentScene = GetCurrentScene();

            SequencialCompositeAction sprocketAction = new SequencialCompositeAction();

            sprocketAction.Add(CreateSprocketOffScreen(currentScene));
            sprocketAction.Add(CreateSetHandStick());
            sprocketAction.Add(CreateSetHeadFront());

            sprocketAction.Add(ShowSprocket());

            // Protected so it will not fast forward if is the first one in the sequence
            int resultIntroIntent = 3;
            // The sound is looked up with a fixed intent value, while the text comes from
            // GetSingleGameResultsIntro without it.
            string sprocketSoundResultIntro = SprocketSpeechProvider.GetSprocketResultsIntroSoundName(resultIntroIntent);

            sprocketAction.Add(ActionFactory.CreateFFProtectIfNotStarted(CreateSprocketSay(SprocketSpeechProvider.GetSingleGameResultsIntro(), -1, sprocketSoundResultIntro)));

            sprocketAction.Add(CreateSetHeadSide());

            return sprocketAction;
        }

        /// <summary>
        /// Returns action based on Sprocket's perceived performance for the game just played. Use during Single Game Result screens.
        /// </summary>
        public static IAction SingleResultsActionPerformance(GameResultInfo _resultInfo, IPlaySessionInfoProvider _sessionInfo)
        {
            // Null means there is nothing to say for this result, and then the method itself
            // returns null rather than an empty action, so callers must check before adding it to
            // a sequence.
            string textID = SprocketSpeechProvider.GetSingleGameResultsPerformance(_resultInfo, _sessionInfo);

            if (textID == null)
            {
                return null;
            }
            else
            {
                // The sound lookup is also given the chosen textID so that sound and text stay
                // paired.
                string soundName = SprocketSpeechProvider.GetSingleGameResultsPerformanceSoundName(_resultInfo, _sessionInfo, textID);

                return new SequencialCompositeAction(CreateSetHeadFront(),
                                                     ActionFactory.CreateFFProtectIfNotStarted(CreateSprocketSay(textID, -1, soundName, kBubblePanelName)));
            }
        }

        public static IAction GetBeforeCompositeResults()
        {
            // Adds no creation step, so it relies on an instance with the shared name already
            // being present. Shows, speaks the completion line, slides back out, then pauses
            // briefly.
            return new SequencialCompositeAction(CreateSetHandStick(),
                                                 CreateSetHeadFront(),
                                                 ShowSprocket(),
                                                 CreateSprocketSay(SprocketSpeechProvider.GetDailyBoostResultsComplete(), -1, SprocketSpeechProvider.GetSprocketSoundDailyBoostResultsComplete()),
                                                 HideSprocket(),
                                                 new Delay(0.1f));

        }
        /// <summary>
        /// Returns action based on Sprocket's perceived performance for the complete composite game session. Use during Daily Boost Complete screen.
        /// </summary>
        public static IAction GetAfterCompositeResults(IList<GameResultInfo> _compositeResults, IPlaySessionInfoProvider _sessionInfo, IProgressStatsProvider _statsProvider, SessionState _sessionState, PlaySessionMode _sessionMode)
        {
            // Creates a fresh instance off screen with a null parent.
            SequencialCompositeAction textAction = new SequencialCompositeAction(CreateSprocketOffScreen(null),
                                                                                 CreateSetHandStick(),
                                                                                 CreateSetHeadSide());

            IList<string> speeches = SprocketSpeechProvider.GetCompositeResultsPerformance(_compositeResults, _sessionInfo, _statsProvider, _sessionState);
            // A single sound name is computed for the whole speech list; the list overload of
            // CreateSprocketSay attaches it to every message.
            string speechSound =  SprocketSpeechProvider.GetSprocketSoundCompositeResultsPerfomance(_compositeResults, _sessionInfo, _statsProvider, _sessionState);
            // With no speeches, neither the slide-in nor the speech is added.
            if (speeches != null)
            {
                textAction.Add(ShowSprocket());
                textAction.Add(CreateSprocketSay(speeches, -1, speechSound));
            }

            // The outro is added whenever the mode is DailyBoost, whether or not speeches were
            // found. For example, with null speeches in DailyBoost mode the sequence is: create,
            // stick, side, head front, outro.
            if (_sessionMode == PlaySessionMode.DailyBoost)
            {
                textAction.Add(CreateSetHeadFront());
                textAction.Add(CreateSprocketSay(SprocketSpeechProvider.GetDailyBoostOutro(), -1, SprocketSpeechProvider.GetSprocketSoundDailyBoostOutro()));
            }

            // Remove the speech from the action, else the messages will stack
            if (speeches != null)
            {
               textAction.Add(HideSprocket());
            }

            return textAction;
        }

        /// <summary>
        /// Creates the tutorial prefab at the bottom centre, snaps its sprite to the hidden spot,
        /// then slides it up while the shadow fades in over the same time. The message is shown in
        /// the tutorial bubble with a 0 duration and no sound.
        /// </summary>
        public static IAction CreateShowTutorialSprocket(string _msg, bool _alreadyTranslated = false)
        {
            GameObject currentScene = GetCurrentScene();
            // The zero-time MoveTo puts the sprite at the hide position before the slide, so the
            // entrance always starts from the same point wherever the prefab placed it.
            SequencialCompositeAction fullySequencial = new SequencialCompositeAction(CreateSprocketInsideScreen(TUT_SPROCKET_PREFAB, currentScene, kTutorialSprocketName, GetDownPosition()),
                                                                                      new MoveTo(kTutorialSprocketSprite, 0, GetTutorialSprocketHidePosition(), Interpolation.type.Linear),
                                                                                      new ConcurrentCompositeAction(new MoveTo(kTutorialSprocketSprite, s_tutorialSprocketEnterDuration, GetTutorialSprocketShowPosition(), Interpolation.type.Linear),
                                                                                                                    CreateFadeTo(kTutorialSprocketShadowName, s_tutorialSprocketEnterDuration, 1)),
                                                                                      CreateSprocketSay(_msg,//It will translate.
                                                                                                        _alreadyTranslated,
                                                                                                        0,
                                                                                                        null,
                                                                                                        kTutorialSprocketBubbleName));
            return fullySequencial;
        }

        /// <summary>
        /// The bubble is hidden first, then the sprite slides out while the shadow fades to 0. The
        /// whole tutorial object is destroyed by the fade's completion action, so it goes away only
        /// when the shadow fade ends.
        /// </summary>
        public static IAction CreateHideTutorialSprocket()
        {
            SequencialCompositeAction fullySequencial = new SequencialCompositeAction(HideBubble(kTutorialSprocketBubbleName),
                                                                                      new ConcurrentCompositeAction(new MoveTo(kTutorialSprocketSprite, s_tutorialSprocketLeaveDuration, GetTutorialSprocketHidePosition(), Interpolation.type.Linear),
                                                                                                                    CreateFadeTo(kTutorialSprocketShadowName, s_tutorialSprocketLeaveDuration, 0, DestroyTutorialSprocket())));
            return fullySequencial;
        }

        /// <summary>
        /// Zero-length fades of sprite and shadow run alongside hiding the bubble; destruction is
        /// again tied to the shadow fade's completion.
        /// </summary>
        public static IAction CreateHideTutorialSprocketInstantly()
        {
            ConcurrentCompositeAction fullyConcurrent = new ConcurrentCompositeAction(HideBubble(kTutorialSprocketBubbleName),
                                                                                      CreateFadeTo(kTutorialSprocketSprite, 0, 0),
                                                                                      CreateFadeTo(kTutorialSprocketShadowName, 0, 0, DestroyTutorialSprocket()));
            return fullyConcurrent;
        }

        /// <summary>
        /// Destroys by the tutorial instance name, so it affects whatever object carries that name
        /// when it runs.
        /// </summary>
        public static IAction DestroyTutorialSprocket()
        {
            return new DestroyGameObject(kTutorialSprocketName);
        }

        public static IAction CreateHideTutorialBubble()
        {
            return HideBubble(kTutorialSprocketBubbleName);
        }

        /// <summary>
        /// A concurrent wrapper around a single slide to the origin over s_enterDuration with
        /// SineOut easing.
        /// </summary>
        public static IAction ShowSprocket()
        {
            IAction action = new ConcurrentCompositeAction(CreateMoveTo(s_enterDuration, Vector3.zero));
            return action;
        }

        public static IAction ShowSprocketFirstTimeDailyBoost()
        {
            // The half-second delay runs before the slide, so the character appears a moment after
            // the screen.
            IAction action = new SequencialCompositeAction(CreateDelay(0.5f), new ConcurrentCompositeAction(CreateMoveTo(s_enterDuration, Vector3.zero)));
            return action;
        }

        public static IAction HideSprocket()
        {
            // Slides left off screen over s_enterDuration with SineIn easing (see CreateMoveBack
            // for the target).
            return CreateMoveBack(s_enterDuration);
        }

        public static IAction HideSprocketNow()
        {
            // Same target as HideSprocket with zero time, so the character jumps off screen.
            return CreateMoveBack(0);
        }

        public static IAction HideBubble()
        {
            return HideBubble(kBubblePanelName);
        }

        public static IAction HideBubble(string _bubblePanelName)
        {
            // Stops the speech shown on the named bubble panel; the no-argument overload targets
            // the main instructions panel.
            return new SprocketStopSaying(_bubblePanelName);
        }

        public static IAction DestroySprocket(string _sprocketName)
        {
            return new DestroyGameObject(_sprocketName);
        }

        /**
         * PRIVATE
         */
        private static Vector3 GetDownPosition()
        {
            // Example: with a half height of 384 this gives (0, -384, 0), the bottom edge centre.
            return new Vector3(0, -CurrentHalfScreenHeight, 0);
        }

        private static Vector3 GetTutorialSprocketHidePosition()
        {
            // The Vars value is an int, halved into a float. Example: width 200, half width 512,
            // bubble height 150, half height 384 give spriteWidth 100, posX -412 and toPosY -534,
            // which puts the sprite below the screen at the left edge.
            float spriteWidth = Vars.i.GetInt("tutorial_sprocket_width") * 0.5f;
            float posX = (-CurrentHalfScreenWidth) + spriteWidth;
            float toPosY = (-CurrentHalfScreenHeight) - Vars.i.GetInt("tutorial_sprocket_bubble_y_height");
            return new Vector3(posX, toPosY, 0);
        }

        private static Vector3 GetTutorialSprocketShowPosition()
        {
            // Same x as the hide position, with y 0, so entry and exit are purely vertical.
            float spriteWidth = Vars.i.GetInt("tutorial_sprocket_width") * 0.5f;
            float posX = (-CurrentHalfScreenWidth) + spriteWidth;
            return new Vector3(posX, 0, 0);
        }

        private static GameObject GetCurrentScene()
        {
            // If the current scene is not a MonoBehaviour, the as cast yields null and the next
            // line throws NullReferenceException.
            MonoBehaviour currScene = Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
            return currScene.gameObject;
        }

        private static IAction CreateSprocketOffScreen(GameObject _parentObject)
        {
            // Starts left of the screen, so ShowSprocket's slide to the origin brings it in from
            // the left.
            return new CreateSprocket(GetSprocketPrefabName(), _parentObject, CreateSprocket.SprocketInitialPosition.LeftOfScreen, kSprocketName);
        }

        private static IAction CreateSprocketInsideScreen(GameObject _parentObject)
		{
            // Same prefab and name as the off-screen variant, but it starts on screen.
            return new CreateSprocket(GetSprocketPrefabName(), _parentObject, CreateSprocket.SprocketInitialPosition.OnScreen, kSprocketName);
        }

        private static IAction CreateSprocketInsideScreen(string _sprocketPrefab, GameObject _parentObject, string _sprocketName, Vector3 _position)
        {
            // Used for the tutorial prefab, with an explicit name and start position instead of
            // the shared defaults.
            return new CreateSprocket(_sprocketPrefab, _parentObject, CreateSprocket.SprocketInitialPosition.OnScreen, _sprocketName, _position);
        }
        private static IAction CreateSetHeadFront()
        {
            // Each pose helper passes a sprite name and the panel that shows it; head and hand are
            // set independently.
            return new SetSprocketHead(kSprocketHeadFront, kSprocketHeadPanel);
        }

        private static IAction CreateSetHeadSide()
        {
            return new SetSprocketHead(kSprocketHeadSide, kSprocketHeadPanel);
        }

        private static IAction CreateSetHandWatch()
        {
            return new SetSprocketHand(kSprocketHandWatch, kSprocketHandPanel);
        }

        private static IAction CreateSetHandStick()
        {
            return new SetSprocketHand(kSprocketHandStick, kSprocketHandPanel);
        }

        private static IAction CreateSetHandByDifficulty(PlayDifficultyType _difficultyType)
        {
            IAction action = null;

            // Only Relaxed maps to the stick; every other difficulty value maps to the stopwatch.
            if (_difficultyType == PlayDifficultyType.Relaxed)
            {
                action = CreateSetHandStick();
            }
            else
            {
                action = CreateSetHandWatch();
            }

            return action;
        }

        private static IAction CreateSetHandBySessionMode(PlaySessionMode _playSessionMode)
        {
            IAction action = null;

            // DailyBoost always uses the stick; any other mode falls through to the current
            // difficulty, read at build time.
            if (_playSessionMode == PlaySessionMode.DailyBoost)
            {
                action = CreateSetHandStick();
            }
            else
            {
                action = CreateSetHandByDifficulty(ServicesByType.GetService<IPlayDifficultyTypeProvider>().CurrentPlayDifficultyType);
            }

            return action;
        }

        private static IAction CreateSprocketSay(IList<string> _messageIDs, float _dur = -1, string _soundName = null)
        {
            // Each message becomes its own timed bubble with the same duration and sound, in list
            // order. An empty list gives an empty sequence, and a null list makes the foreach
            // throw NullReferenceException, so callers check for null first.
            SequencialCompositeAction sprocketActionSeq = new SequencialCompositeAction();
            foreach (var _messageID in _messageIDs)
            {
                sprocketActionSeq.Add(CreateSprocketSay(_messageID, _dur, _soundName));

            }
            return sprocketActionSeq;
        }

        private static IAction CreateSprocketSay(string _messageID, float _dur = -1, string _soundName = null, string _bubblePanelName = kBubblePanelName)
        {
            // The float overload always translates, by forwarding false to the bool overload.
            return CreateSprocketSay(_messageID, false, _dur,_soundName,_bubblePanelName);
        }

        private static IAction CreateSprocketSay(string _messageID, bool _alreadyTranslated= false, float _dur = -1, string _soundName = null, string _bubblePanelName = kBubblePanelName)
        {
            // Null IDs from the speech providers turn into a no-op instead of an empty bubble.
            if (_messageID == null)
            {
                return new NullAction();
            }

            string message;
            if (_alreadyTranslated){
                message = _messageID;
            }else{
                message = TextManager.Translate(_messageID);
            }
            TimeSpan textDuration;
            // -1 is the only value that means "compute from the text"; any other value, including
            // 0, is taken as seconds. For example, 2.5 gives a fixed 2.5 s bubble.
            if (_dur == -1)
            {
                textDuration = SprocketSpeechUtils.CalculateTextDuration(message);
            }
            else
            {
                textDuration = TimeSpan.FromSeconds(_dur);
            }

            // The 20 ms delay after each bubble puts a small gap between consecutive speeches in a
            // sequence.
            return new SequencialCompositeAction(new SprocketSay(message, _bubblePanelName, textDuration,0f,_soundName),
                                                 new Delay(TimeSpan.FromMilliseconds(20)));
        }

        private static IAction CreateSprocketSayPersonalized(string _messageID, string _playerName = null, float _dur = -1, string _soundName = null)
        {
            if (_messageID == null)
            {
                return new NullAction();
            }

            // The translated text is used as a format string with the player name as {0}; an index
            // above {0} in it makes String.Format throw FormatException. With no name, the text
            // stays unformatted.
            string message = TextManager.Translate(_messageID);
            if (!String.IsNullOrEmpty(_playerName))
            {
                message = String.Format(message, _playerName);
            }

            TimeSpan textDuration;
            if (_dur == -1)
            {
                textDuration = SprocketSpeechUtils.CalculateTextDuration(message);
            }
            else
            {
                textDuration = TimeSpan.FromSeconds(_dur);
            }

            // Always uses the main instructions bubble panel, unlike CreateSprocketSay, which
            // takes a panel name.
            return new SequencialCompositeAction(new SprocketSay(message, kBubblePanelName, textDuration,0f, _soundName),
                                                 new Delay(TimeSpan.FromMilliseconds(20)));
        }

        /// <summary>
        /// Moves are by object name and default to SineOut easing; the MoveBy variant moves
        /// relative to the current position.
        /// </summary>
        private static IAction CreateMoveTo(float _time, Vector3 _position, Interpolation.type _easing = Interpolation.type.SineOut)
        {
            return new MoveTo(kSprocketName, _time, _position, _easing);
        }

        private static IAction CreateMoveTo(string _sprocketName, float _time, Vector3 _position, Interpolation.type _easing = Interpolation.type.SineOut)
        {
            return new MoveTo(_sprocketName, _time, _position, _easing);
        }

        private static IAction CreateMoveBy(string _sprocketName, float _time, Vector3 _position, Interpolation.type _easing = Interpolation.type.SineOut)
        {
            return new MoveBy(_sprocketName, _time, _position, _easing);
        }

        private static IAction CreateFadeTo(string _sprocketName, float _time, float _alpha, IAction _onComplete = null, Interpolation.type _easing = Interpolation.type.SineOut)
        {
            // The argument order differs here: FadeTo takes the easing before the completion
            // action.
            return new FadeTo(_sprocketName, _time, _alpha, _easing, _onComplete);
        }

        private static IAction CreateMoveBack(float _time, Interpolation.type _easing = Interpolation.type.SineIn)
        {
            // Example: a half width of 512 and a sprocket_x_offset of 100 give x = -612 with y 0,
            // which is past the left edge by the offset.
            float posX = -(CurrentHalfScreenWidth + Vars.i.GetFloat("sprocket_x_offset"));
            Vector3 toPos = new Vector3(posX, 0.0f, 0.0f);
            return CreateMoveTo(_time, toPos, _easing);
        }

        private static IAction CreateDelay(float _seconds)
        {
            // Converts seconds to a TimeSpan, so 0.1 becomes 100 ms.
            return new Delay(TimeSpan.FromSeconds(_seconds));
        }

        private static PlayDifficultyType CurrentDifficultyType
        {
            // Queries the service on every get, so the value reflects the difficulty at that
            // moment.
            get { return ServicesByType.GetService<IPlayDifficultyTypeProvider>().CurrentPlayDifficultyType; }
        }

        private static int CompletedDailyBoosts
        {
            // Count of completed daily boost sessions; GetSingleGameIntroByDifficultyType only
            // checks whether it is above zero.
            get { return ServicesByType.GetService<IHistoricalMetricsProvider>().DailyBoostSessionsComplete; }
        }

        /// <summary>
        /// The horizontal bound is ResolutionHelper.PlayableDockingWidth, so all x positions in
        /// this class are measured against that value rather than the raw screen width.
        /// </summary>
        private static float CurrentHalfScreenWidth { get { return ResolutionHelper.PlayableDockingWidth; } }
        private static float CurrentHalfScreenHeight { get { return ResolutionHelper.currentHalfScreenHeight; } }

        private static string GetSprocketPrefabName()
        {
            // Passes the default instruction prefab path to HolidayMgr and loads whatever path it
            // returns.
            return HolidayMgr.Instance.GetSprocketPrefabName(SPROCKET_PREFAB);
        }
    }
}
