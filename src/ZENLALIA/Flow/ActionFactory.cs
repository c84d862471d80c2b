/*
 * Builds the game's flow actions: scene changes, audio, speech bubbles, shop and info panels,
 * overlays, energy and rewarded-ad handling, the daily boost prompts, vouchers, offers and
 * connectivity branches. Every public method returns an IAction; nothing runs until the caller
 * executes it. Most methods combine actions with SequencialCompositeAction,
 * PredicateBasedDualAction, ConnectorBasedDualAction and DelegateAction. Some values are read when
 * the factory method is called, such as services, the current scene, energy or a flag. Others are
 * read later, inside lambdas, when the action executes. The class keeps no state of its own; the
 * per-user flag "prompt_try_dailyboost_first" ties the daily boost methods together.
 */
using ZENLALIA.Flow;
using ZENLALIA.PromoCampaigns;
using ZENLALIA.Scenes;
using ZENLALIA.Store;
using ValleRia.Actions;
using ValleRia.Application;
using ValleRia.Logging;
using ValleRia.Network.Connectivity;
using ValleRia.Offers;
using ValleRia.PromoCampaigns;
using ValleRia.Scenes;
using ValleRia.Tick;
using ValleRia.Unity.Actions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace ZENLALIA.Flow
{
	public static class ActionFactory
	{
        public static IAction CreatePrint(string _message, LogLevel _logLevel)
        {
            return new Print(_message, _logLevel);
        }

        /// <summary>
        /// Always targets the Scenes singleton, so a scene name is all the caller provides.
        /// </summary>
        public static OpenScene CreateOpenScene(string _sceneName)
        {
            return new OpenScene(_sceneName, Scenes.Scenes.Instance);
        }

        /// <summary>
        /// The previous level name is read when this method is called, not when the action runs, so
        /// build the action right before it is needed.
        /// </summary>
        public static OpenScene CreateGoBack(ISceneManager _sceneManager)
        {
            return ActionFactory.CreateOpenScene(_sceneManager.PreviousLevelName);
        }
        
        public static IAction CreateSetSceneActions(IAction _back, IAction _forward)
        {
            return new SetSceneButtonActions(_back, _forward);
        }

        /// <summary>
        /// The constructor receives the back text first and the forward text second, the reverse of
        /// this method's parameter order.
        /// </summary>
        public static IAction CreateSetButtonTextsActions(IAction _forwardText, IAction _backText)
		{
			return new SetSceneButtonAttributesActions(_backText, _forwardText);
		}
        
        /// <summary>
        /// Uses the single-argument constructor, so only the forward button's attributes are given.
        /// </summary>
        public static IAction CreateSetFwdButtonAttributesAction
            (IAction                   _forwardText)
        {
            return new SetSceneButtonAttributesActions(_forwardText);
        }
        public static IAction CreateOpenStorePage(string _storePageName)
        {
            return new OpenStorePage(_storePageName);
        }
        
        public static IAction CreateSetActionPack(string _client, IActionPack _pack, int _uses)
        {
            return new SetActionPack(_client, _pack, _uses);
        }
        
        /// <summary>
        /// Passes -1 as the use count; the three-argument overload lets the caller choose the
        /// count.
        /// </summary>
        public static IAction CreateSetActionPack      (string             _client,
                                                        IActionPack        _pack)
        {
            return new SetActionPack(_client, _pack, -1);
        }

        /// <summary>
        /// Builds a separate SetActionPackOnce type instead of SetActionPack with a count of one.
        /// </summary>
        public static IAction CreateSetActionPackOnce(string _client,
                                                        IActionPack _pack)
        {
            return new SetActionPackOnce(_client, _pack);
        }

        public static IAction CreateShowSingleResults(GameResultInfo         _results,          
                                                      IProgressStatsProvider _statsProvider,
                                                      SessionState           _sessionState,
                                                      IPlaySessionInfoProvider _sessionInfo)
        {
            return new ShowSingleResults(_results, _statsProvider, _sessionState, _sessionInfo);
        }

        public static IAction CreateShowCompositeResults(
                IList<GameResultInfo>   _compositeResults, 
                SessionStateChange      _stateChange,
                IProgressStatsProvider _statsProvider, 
                SessionState _sessionState,
                IPlaySessionInfoProvider _sessionInfo)
        {
            return new ShowCompositeResults(_compositeResults, _stateChange, _statsProvider, _sessionState, _sessionInfo);
        }

        public static IAction CreateStoreShowOverlay        (string _storePageName)
        {
            return new StoreShowOverlay(_storePageName);
        }


        public static IAction CreateDelay(TimeSpan _timespan)
        {
            return new Delay(_timespan);
        }

        /*Creates an action (SequencialComposite) that performs action _action after _delay time
         */
        public static IAction CreatePerformAfterDelay(IAction _action, TimeSpan _delay)
        {
            return new SequencialCompositeAction(new Delay(_delay), _action);
        }
        /// <summary>
        /// Converts seconds to a TimeSpan and delegates, so 1.5f becomes a 1500 ms Delay followed
        /// by _action.
        /// </summary>
        public static IAction CreatePerformAfterDelay(IAction _action, float _delaySec)
        {
            return ActionFactory.CreatePerformAfterDelay(_action, TimeSpan.FromSeconds(_delaySec));
        }

        /// <summary>
        /// Seconds as a double, for example 0.3 becomes a 300 ms Delay.
        /// </summary>
        public static IAction CreateDelay(double _seconds)
        {
            return ActionFactory.CreateDelay(TimeSpan.FromSeconds(_seconds));
        }
        
        public static IAction CreateFFProtect(IAction _decoratedAction)
        {
            return new FFProtectByCount(_decoratedAction);
        }

        public static IAction CreateFFProtect(IAction _decoratedAction, int _protectionCount)
        {
            return new FFProtectByCount(_decoratedAction, _protectionCount);
        }
        /// <summary>
        /// Same as CreateFFProtect with an explicit count of 1.
        /// </summary>
        public static IAction CreateFFProtectOnce(IAction _decoratedAction)
        {
            return new FFProtectByCount(_decoratedAction, 1);
        }
        public static IAction CreateFFProtectIfNotStarted(IAction _decoratedAction)
        {
            return new FFProtectByState(_decoratedAction, ActionState.NotStarted);
        }
        /// <summary>
        /// The state-based guard is nested inside the count-based guard with a count of 1, so both
        /// checks apply to the inner action.
        /// </summary>
        public static IAction CreateFFProtectOnceIfNotStarted(IAction _decoratedAction)
        {
            return CreateFFProtectOnce(CreateFFProtectIfNotStarted(_decoratedAction));
        }
        
        public static IAction CreateShowLoadingGears()
        {
            return new ShowLoadingGears();
        }

		public static IAction CreateShowLoadingBG()
		{
			return new ShowLoadingBG();
		}

        public static IAction CreateHideLoadingGears()
        {
            return new HideLoadingGears();
        }

		public static IAction CreateHideLoadingBG()
		{
			return new HideLoadingBG();
		}

		/// <summary>
        /// Creates the say action. If you don't specify a _popDuration number as parameter there will be no pop-in or pop-out (for no blackbell). Just the regular text panel.
        /// </summary>
        /// <returns>The say.</returns>
        /// <param name="_message">Message.</param>
        /// <param name="_bubblePanelName">Bubble panel name.</param>
        /// <param name="_popDuration">Pop duration in seconds.</param>
		public static IAction CreateSprocketSay(string _message, string _bubblePanelName, float _popDuration = 0f)
		{
			// The fourth constructor argument is always 0f here; the float overload of SprocketSay
			// is used, unlike the TimeSpan overload in the bubble methods below.
			return new SprocketSay(_message, _bubblePanelName, _popDuration, 0f);
		}
        
		public static IAction CreateSetSprocketHand(string _handName, string _handPanelName)
        {
            return new SetSprocketHand(_handName, _handPanelName);
        }
        
		public static IAction CreateSetSprocketHead(string _headName, string _headPanelName)
		{
            return new SetSprocketHead(_headName, _headPanelName);
		}

        public static IAction CreateBubbleSay                           
                                                          (IList<string>            _messageIDs,
                                                           float                    _dur = -1f,
                                                           string                   _soundName = null)
        {
            // A null or empty ID list gives a NullAction, so callers can pass optional text
            // without checking it first.
            if (_messageIDs == null || _messageIDs.Count == 0)
            {
                return new NullAction();
            }
            var builder = new StringBuilder();
            // Each translated message gets a trailing space; for example the IDs "a" and "b"
            // translated to "Hi" and "there" give "Hi there " with a final space.
            foreach (var id in _messageIDs)
            {
                var localizedMsg = TextManager.Translate(id);
                builder.Append(localizedMsg + " ");
            }
            
            var text = builder.ToString();

            TimeSpan duration;
            // -1 is the sentinel for "no duration given": the duration is then derived from the
            // text by SprocketSpeechUtils, and any other value is taken as seconds.
            if (_dur == -1f)
            {
                duration = SprocketSpeechUtils.CalculateTextDuration(text);
            }
            else
            {
                duration = TimeSpan.FromSeconds(_dur);
            }
            // The bubble always shows in the "SprocketBubble" panel, and a 20 ms Delay runs after
            // it inside the same sequence.
            return new SequencialCompositeAction(
                new SprocketSay(text, "SprocketBubble", duration, 0, _soundName), 
                new Delay(TimeSpan.FromMilliseconds(20)));
        }

        public static IAction CreateBubbleSayPersonalized               
                                                          (IList<string>            _messageIDs,
                                                           string                   _playerName = null,
                                                           float                    _dur = -1f,
                                                           string                   _soundName = null)
        {
            // Same building steps as CreateBubbleSay; only the player name substitution differs.
            if (_messageIDs == null || _messageIDs.Count == 0)
            {
                return new NullAction();
            }
            var builder = new StringBuilder();
            foreach (var id in _messageIDs)
            {
                var localizedMsg = TextManager.Translate(id);
                builder.Append(localizedMsg + " ");
            }

            var text = builder.ToString();
            // When a name is given, string.Format replaces {0} in the joined text; the translated
            // text must then hold only valid format items, since string.Format throws
            // FormatException on others. A null or empty name leaves the text untouched, braces
            // included.
            if (!string.IsNullOrEmpty(_playerName))
            {
                text = string.Format(text, _playerName);
            }

            TimeSpan duration;
            // Duration is computed after the name is inserted, so a long name lengthens the
            // computed display time.
            if (_dur == -1f)
            {
                duration = SprocketSpeechUtils.CalculateTextDuration(text);
            }
            else
            {
                duration = TimeSpan.FromSeconds(_dur);
            }
            return new SequencialCompositeAction(
                new SprocketSay(text, "SprocketBubble", duration, 0, _soundName),
                new Delay(TimeSpan.FromMilliseconds(20)));
        }

		public static ActivateGameObject CreateActivateObject(GameObject _obj)
		{
			return new ActivateGameObject(_obj);
		}

		public static DeactivateGameObject CreateDeactivateObject(GameObject _obj)
		{
			return new DeactivateGameObject(_obj);
		}
		
		public static IAction CreateHideGameObject(GameObject _obj)
		{
			return new HideGameObject(_obj);
		}
		
		
		public static IAction CreateRewardedAdAction(string _rewardID)
		{
			// The two energy reward IDs grant one energy directly through EnergyIncreaseAction;
			// every other ID is passed on to LumRewardedAdAction.
			if (_rewardID == "VideoEnergyReward" || _rewardID == "ForcedVideoEnergyReward")
			{
				return new EnergyIncreaseAction(1);
			}
			return new LumRewardedAdAction(_rewardID);
		}
		
		/// <summary>
		/// Creates the energy consuming action, which checks if the user has at least energyCost energy and performs the
		/// successAction on success and failureAction on failure 
		/// </summary>
		/// <returns>The energy consuming action.</returns>
		/// <param name="_successAction">Success action.</param>
		/// <param name="_failureAction">Failure action.</param>
		/// <param name="_energyCost">Energy cost.</param>
		/// <param name="_context">Context.</param>
		public static IAction CreateEnergyConsumingAction(IAction _successAction, IAction _failureAction, int _energyCost, string _context)
		{
			//do not create if the energy cost is negative or zero
			if(_energyCost > 0)
				return new EnergyConsumingAction(_energyCost, _successAction, _failureAction, _context);
			
			// With a cost of zero or less the success action is returned unwrapped, so
			// _failureAction and _context are not used at all.
			return _successAction;
		}
		
		/// <summary>
		/// Creates the watch another rewarded ad action, that allows the user to watch another video expedition without
		/// control on whether this is a new video or not
		/// </summary>
		/// <returns>The watch another rewarded ad action.</returns>
		/// <param name="_rewardID">Reward I.</param>
		/// <param name="_watchAgainAction">Watch again action.</param>
		public static IAction CreateWatchAnotherRewardedAd(string _rewardID, IAction _watchAgainAction)
		{
			// Only "VideoEnergyReward" and "VideoTokenReward" have a handler; any other ID,
			// including "ForcedVideoEnergyReward", yields an action that only logs an error.
			if(_rewardID == "VideoEnergyReward")
				return CreateWatchAnotherEnergyAd(_rewardID, _watchAgainAction);
			if(_rewardID == "VideoTokenReward")
				return CreateWatchAnotherTokensAd(_rewardID, _watchAgainAction);
			
			return new Print("No handler found for watching again a video with rewardID=" + _rewardID, LogLevel.Error);
		}
		private static IAction CreateWatchAnotherTokensAd(string _rewardID, IAction _watchAgainAction)
		{
			// The token amount is read from the reward resource's virtual worth when this method
			// runs, and is used both in the message and in the "+N" label.
			var rewardCandyInfo = ShopUtils.GetResource(_rewardID);
			var rewardCandyAmount = rewardCandyInfo.VirtualWorth.GetResourceCount("tokens");
			
			return new SequencialCompositeAction(
				new ShowTokenInfoPanel(
					string.Format(TextManager.Translate("msgVideoAdWatchedSuccess"), rewardCandyAmount),
					"+" + rewardCandyAmount,
					TextManager.Translate("btnYes"),
					TextManager.Translate("btnNo"),
					delegate(GenericPanel.Notification n)
					{
						// The analytics result is sent for both answers; _watchAgainAction runs
						// only when the player accepts.
						ZENLALIAAnalytics.instance.WatchAnotherAdForTokenRewardResult(_rewardID, n.accepted);
						if(n.accepted)
							_watchAgainAction.Execute();
					}),
				ZENLALIAAnalytics.instance.GetWatchAnotherAdForTokenReward(_rewardID));
		}
		private static IAction CreateWatchAnotherEnergyAd(string _rewardID, IAction _watchAgainAction)
		{
			// Energy is sampled now, at creation time, not when the action executes, so a change
			// in energy in between is not seen.
			var energyMgr        = ValleRia.Application.ServicesByType.GetService<IEnergyMgr>();
			var currentEnergy    = energyMgr.Energy;
			var maxEnergy        = energyMgr.MaxEnergy;
			
			// Below max energy the player is offered another ad; at or above max only an
			// information panel is shown, with no watch-again callback and no analytics.
			if(currentEnergy < maxEnergy)
			{
				return new SequencialCompositeAction(
					new ShowConfirmationPanel(TextManager.Translate("msgEnergyVideoAdWatchAnother"), TextManager.Translate("btnYes"), TextManager.Translate("btnNo"),
						delegate(GenericPanel.Notification n)
						{
							ZENLALIAAnalytics.instance.WatchAnotherAdForEnergyRewardResult(_rewardID, n.accepted);
							if(n.accepted)
								_watchAgainAction.Execute();
						}),
					ZENLALIAAnalytics.instance.GetWatchAnotherAdForEnergyReward(_rewardID));
			}
			else
			{
				return new SequencialCompositeAction(
					new ShowNotificationPanel(TextManager.Translate("msgEnergyVideoAdFull"), TextManager.Translate("btnOK"))
				);
			}
		}
		
		public static IAction CreateSendAnalytics(string _id, object _params)
        {
            return new SendAnalyticsEvent(_id, _params);
        }

        public static IAction CreateSendAnalytics(string _id)
        {
            return new SendAnalyticsEvent(_id);
        }

        public static IAction CreateSendAnalytics(string _id, string _key, string _value)
        {
            return new SendAnalyticsEvent(_id, _key, _value);
        }

		public static IAction CreatePlaySound(string _soundName, bool _fade = false)
		{
			return new PlaySoundOnce(_soundName, _fade);
		}

		public static IAction CreatePlaySound(AudioClip _sound)
		{
			// The clip is played through the SoundManager singleton when the action runs, not
			// through PlaySoundOnce as in the string overload.
			return new DelegateAction(() => SoundManager.instance.PlaySoundOnce(_sound));
		}

        public static IAction CreatePlayPetbotSound(string _perkID, bool _fade = false)
        {
            // The perk ID is inserted into a fixed pattern, so perk "x" plays the sound named
            // "petbot_x_sound".
            var audioFilePath = ActionFactory.GetPetbotSoundName(_perkID);
            return CreatePlaySound(audioFilePath, _fade);
        }

		public static IAction CreatePlayIntroLoop(AudioClip _sound, float _loopTime)
		{
			return new PlayIntroLoop(_sound, _loopTime);
		}

		public static IAction CreatePlayIntroOutroLoop(string _introSoundName, string _loopSoundName, string _outroSoundName, float _loopTime)
		{
			// Each clip is loaded from Resources now; the "as AudioClip" cast yields null when the
			// asset is missing or is not an audio clip.
			var intro = Resources.Load(_introSoundName) as AudioClip;
			var loop = Resources.Load(_loopSoundName) as AudioClip;
			var outro = Resources.Load(_outroSoundName) as AudioClip;

			return new PlayIntroLoopOutro(intro, loop, outro, _loopTime);
		}

		public static IAction CreatePlayIntro(AudioClip _sound, bool _rewind, float _crossFadeDur)
		{
			return new PlayBGMusic(_sound, _rewind, _crossFadeDur);
		}

		public static IAction CreatePlayIntro(string _sound, bool _rewind, float _crossFadeDur)
		{
			// Loads the clip by resource name, then uses the AudioClip overload; a missing asset
			// passes null on.
			var audioClip = Resources.Load(_sound) as AudioClip;
			return CreatePlayIntro(audioClip, _rewind, _crossFadeDur);
		}
		
		public static IAction CreateSubmitMinigameLeaderboards(string _gameID, int _score)
		{
			return new Results.SubmitMinigameLeaderboardsAction(_gameID, _score);
		}

		public static IAction CreateProcessMinigameAchievements(string _gameID)
		{
			return new Results.ProcessMinigameAchievementsAction(_gameID);
		}
		
		public static IAction CreateSubmitWorkoutLeaderboards(int _totalScore)
		{
			return new Results.SubmitWorkoutLeaderboardsAction(_totalScore);
		}
		
		public static IAction CreateProcessWorkoutAchievements()
		{
			return new Results.ProcessWorkoutAchievementsAction();
		}
        public static IAction CreateEnergyConsumingPlaySessionAction(PlaySessionMode _mode, IAction _successAction, 
            IList<string> _minigames)
        {
            // The cost depends on the play mode and the selected minigames, as reported by the
            // registered cost provider.
            var realEnergyCostProvider = ValleRia.Application.ServicesByType.GetService<IRealEnergyCostProvider>();
            var energyCost = realEnergyCostProvider.GetEneryCostForSession(_mode, _minigames);

            // Not enough energy leads to the energy shop panel.
            var failureAction = CreateShowEnergyPanel();
            
            // The context string is the comma-joined minigame list, for example ["a","b"] gives
            // "a,b"; if the cost is zero or less, _successAction comes back unwrapped.
            return ActionFactory.CreateEnergyConsumingAction(_successAction, failureAction, energyCost, string.Join(",", _minigames.ToArray()));
        }
		public static IAction CreateStartQuickGame(string _minigame, IAction _goBackAction = null)
		{
			return new StartQuickGameSession(_minigame, _goBackAction);
		}

		public static IAction CreateStartCustomWorkout(IList<string> _minigames)
		{
			return new CheckStartCustomWorkoutSession(_minigames);
		}

		public static IAction CreateStartDailyBoost(IAction _failCustomAction)
		{

			// The failure sequence hides the loading gears, shows the "not available" message,
			// then runs the caller's action. The message text, including the time to the next
			// boost, is built now, when this method runs.
			return new CheckStartDailyBoostSession(new SequencialCompositeAction(
				CreateHideLoadingGears(),
				CreateShowNotificationPanel(GetDailyBoostUnavailableMsg(), TextManager.Translate("btnOK")),
				_failCustomAction
				));
		}
		
		public static IAction CreateShowStatusPanel()
		{
			// A new StatusPanelFactory is made for each action built.
			var factory = new StatusPanelFactory();
			return new ShowStatusPanel(factory);
		}

		public static IAction CreateShowEnergyPanel(string _referrer = null)
		{
            // ShopPanelManager.Open is deferred into the delegate, so the panel opens only when
            // the action executes; _referrer is captured for that moment.
            return new DelegateAction(() =>
                ShopPanelManager.Open(ShopPanel.Type.Energy, _referrer));
		}
		
		public static IAction CreateShowHeartPanel(string _gameID, string _referrer)
		{
            // Opens the hearts shop for the given game, passing the game ID and referrer through.
            return new DelegateAction(() =>
                ShopPanelManager.Open(ShopPanel.Type.Hearts, _gameID, _referrer));
		}
		
		public static IAction CreateShowTokensPanel(string _referrer = null, ShopPanelActions _customActions = null)
		{
            return new DelegateAction(() =>
                ShopPanelManager.Open(ShopPanel.Type.Tokens, _customActions, _referrer));
		}
		
		public static IAction CreateShowGameModesPanel(ShopPanelActions _customActions = null)
		{
            return new DelegateAction(() =>
                ShopPanelManager.Open(ShopPanel.Type.GameModes, _customActions));
		}
		
		public static IAction CreateShowUpgradesPanel(string _referrer = null, ShopPanelActions _customActions = null)
		{
            return new DelegateAction(() =>
                ShopPanelManager.Open(ShopPanel.Type.Upgrades, _customActions, _referrer));
		}

        public static IAction CreateHideShopPanel(string _referrer)
		{
			// Passes true as the second argument together with the referrer.
			return new DelegateAction(() => ShopPanelManager.DestroyCurrentPanel(_referrer, true));
		}

		/// <summary>
		/// Creates a fullscreen blocking overlay with the given parameters. Blocking overlays will disable input to the
		/// panels behind them and other scene objects. When the overlay is not needed anymore object with _objectID 
		/// should destroy it by calling CreateDestroyOverlay.
		/// </summary>
		/// <param name="_objectID">Object ID of the ObjectID component that should be destroyed to fade out the overlay</param>
		/// <param name="_blockTouches">If set to <c>true</c> overlay will block screen touches, if set to <c>false</c> not</param>
		/// <param name="_transparent">If set to <c>true</c> the overlay opacity will be set 0 so it won't be visible</param>
		/// <param name="_easing">Fade easing type.</param>
		public static ShowOverlay CreateShowBlockingOverlay(string _objectID, bool _blockTouches = true, bool _transparent = false, Interpolation.type _easing = Interpolation.type.SineOut)
		{
			// Delegates to the TimeSpan overload with zero delay and default fade settings, then
			// makes the overlay invisible if asked.
			var action = CreateShowBlockingOverlay(_objectID, TimeSpan.Zero, _easing, _blockTouches);

			if(_transparent)
				action.SetOpacity(0f);

			return action;
		}
		
		public static ShowOverlay CreateShowBlockingOverlay(string _objectID, Type _objectType, bool _blockTouches = true, bool _transparent = false, bool _excludeChildrenForBounds = true, Interpolation.type _easing = Interpolation.type.SineOut)
		{
			// Builds the basic overlay first, then adds the object type and the child-bounds
			// setting.
			var action = CreateShowBlockingOverlay(_objectID, _blockTouches, _transparent, _easing);
			action.SetObjectType(_objectType);
			action.SetExcludeObjectChildren(_excludeChildrenForBounds);
			
			return action;
		}
		
		public static ShowOverlay CreateShowBlockingOverlay(string _objectID, TimeSpan _delay, Interpolation.type _easing = Interpolation.type.SineOut, bool _blockTouches = true, float _fadeDurSec = 1f, float _xOffset = 0f, float _yOffset = 0f, float _leftMargin = 0f, float _topMargin = 0f, float _rightMargin = 0f, float _bottomMargin = 0f, bool _transparent = false, bool _excludeChildrenForBounds = true)
		{
			// The fade duration, offsets and margins go to the constructor; blocking, delay,
			// easing and child exclusion are applied through setters afterwards.
			var action = new ShowOverlay(_objectID, _fadeDurSec, _xOffset, _yOffset, _leftMargin, _topMargin, _rightMargin, _bottomMargin);
			action.SetBlockTouches(_blockTouches);
			action.SetFadeInDelay(_delay);
			action.SetFadeInEasing(_easing);
			action.SetExcludeObjectChildren(_excludeChildrenForBounds);

			if(_transparent)
				action.SetOpacity(0f);

			return action;
		}
		
		/// <summary>
		/// Creates a blocking overlay that fades in within the specified _rect
		/// </summary>
		/// <param name="_rect">Normalized rectangle (0 - 1)</param>
		public static IAction CreateShowBlockingOverlay(Rect _rect, bool _transparent = false, bool _blockTouches = true)
		{
			// The rectangle is normalized, so (0, 0, 1, 1) covers the whole screen; the fade
			// duration is 1 second.
			var ov = new ShowOverlay(_rect, 1f);
			ov.SetBlockTouches(_blockTouches);

			if(_transparent)
				ov.SetOpacity(0f);

			return ov;
		}
		
		public static IAction CreateInvisibleBlocking()
		{//Blocks screen with a 0 width*height overlay
			var ov = new ShowOverlay(new Rect(0, 0, 0, 0), 1f);
			ov.SetBlockTouches(true);
			ov.SetOpacity(0f);
			// Zero delay and zero fade duration make the block take effect immediately instead of
			// fading in.
			ov.SetFadeInDelay(TimeSpan.Zero);
			ov.SetFadeInDuration(TimeSpan.Zero);
			return ov;
		}
		public static IAction CreateTempInvisibleBlocking(TimeSpan _duration)
		{
			// Blocks input, waits _duration, then hides the overlay; the three steps run in this
			// order within one sequence.
			return new SequencialCompositeAction(CreateInvisibleBlocking(), CreateDelay(_duration), CreateHideBlockingOverlay());
		}
		
		public static IAction CreateShowBlockingOverlay(string _objectID, double _delay, Interpolation.type _easing = Interpolation.type.SineOut, bool _blockTouches = true)
		{
			// Converts the seconds to a TimeSpan; 0.5 becomes a 500 ms fade-in delay.
			return CreateShowBlockingOverlay(_objectID, TimeSpan.FromSeconds(_delay), _easing, _blockTouches);
		}

		public static IAction CreateEnableStoreTierScroll(string _objectID)
		{
			return new EnableStoreTierScroll(_objectID);
		}

		public static IAction CreateDisableStoreTierScroll(string _objectID)
		{
			return new DisableStoreTierScroll(_objectID);
		}

		public static IAction CreateHideBlockingOverlay()
		{
			return new HideOverlay();
		}
		
		public static IAction CreateSlideMainMenuPlayPanel(bool _wait, string _referrer)
		{
			return new MainMenuSlidePlayPanel(_wait, _referrer);
		}
		
		public static IAction CreateShowProfilePanel(string _referrer = null)
		{
            // All steps are deferred until execution, so the stats panel check and the current
            // shop panel reflect the moment the profile is opened, not when this action was built.
            return new DelegateAction(() =>
            {
            	//hide the stats panel since it is still open in some minigames
	            CreateHideStatsPanel(PanelName.GetShortName("ProfilePanel")).Execute();
	            //clears the current panel customizations to prevent button events that may
	            //not be expected by the user, like coaching dialog next buttons 
	            ShopPanelManager.ClearCurrentPanelCustomActions();
	            //Fadeouts the current open panel as specified in PanelMappingProvider
	            ShopPanelManager.DestroyCurrentPanel(PanelName.GetShortName("ProfilePanel"));
	            
				new SequencialCompositeAction(
                    // crappy fix for weird issue with panel fadeouts
	            	CreateDelay(0.3),
		            new ShowProfilePanel(_referrer)).Execute();
            });
		}
		
		public static IAction CreateShowPetbotPanel(string _referrer = null)
		{
			// Sets the Perks tab as the initial section of the profile panel.
			var customProfileActions = new ShopPanelActions()
			{
				InitialSection = ProfilePanel.Tab.Perks.ToString()
			};

			// The one-time action pack must be registered before the profile panel opens, so the
			// pack comes first in the sequence.
			return new SequencialCompositeAction(
                CreateSetActionPackOnce("ProfilePanel", customProfileActions),
				CreateShowProfilePanel(_referrer));
		}

		public static IAction CreateHideStatsPanel(string _referrer = null)
		{
			var action = (IAction)new NullAction();
			
			// The scene checks run when this method is called. A NullAction is returned unless the
			// current level is "FreePlayMenuScene" and the scene's parent has a direct child named
			// "MinigameStats".
			var currentLevelName = Scenes.Scenes.Instance.CurrentLevelName;
			var currentScene = SceneUtils.CurrentSceneGameObj;
            var sceneScript = currentScene.GetComponent<FreePlayMenuScene>();
            if (currentLevelName.Equals("FreePlayMenuScene") &&
				currentScene.transform.parent.Find("MinigameStats") != null)
			{
				// The FreePlayMenuScene component found above is captured, so the hide call
				// targets the scene that was current at creation.
				action = new DelegateAction(() =>
				    sceneScript.HideStatsPanel(AnalyticsHelper.GetClosePanelFullReferrer(_referrer)));
			}

			return action;
		}
		
		public static IAction CreateShowPetbotPromoPanel(PetbotPromoPanel.Variant _variant, PerkRewardInfo _reward, IAction _onClose = null)
		{
			return new ShowPetbotPromoPanel(_variant, _reward, _onClose);
		}

		public static IAction CreateShowWhatsNewPanel(string _version, IAction _onPanelClosed)
		{
			return new ShowWhatsNewPanel(_version,_onPanelClosed);
		}

		public static IAction CreateShowRateUsUpsellPanel(bool _ratedBefore, IAction _onYesTouched = null, IAction _onNoTouched = null, IAction _onPanelClosed = null)
		{
			return new ShowRateUsUpsellPanel(_ratedBefore, _onYesTouched, _onNoTouched, _onPanelClosed);
		}

		public static IAction CreateShowSurveyUpsellPanel(string _referrer = null, IAction _onPanelClosed = null)
		{
			// The survey panel gets an action that opens the feedback survey and a notification
			// action for when the player declines.
			return new ShowSurveyUpsellPanel(new DelegateAction(() => AppCommon.OpenFeedbackSurvey()), _referrer,
				CreateShowNotificationPanel(TextManager.Translate("survey_prompt_abort_msg"), TextManager.Translate("btnOK")), _onPanelClosed);
		}

		public static IAction CreateShowMeetTheTeamPanel()
		{
			return new ShowMeetTheTeamPanel();
		}

		public static IAction CreateShowDoubleTokensPromoPanel(PromoEvent _event)
		{
			return new ShowDoubleTokenPromoPanel(_event);
		}

		public static IAction CreateFreeEnergyPromoPanel(PromoEvent _event)
		{
			return new ShowFreeEnergyPromoPanel(_event);
		}
		
		public static IAction CreateShowUnlucky13PromoPanel(PromoEvent _event)
		{
			return new ShowUnlucky13PromoPanel(_event);
		}

		public static IAction CreateShowNotificationPanel(string _message, string _btnText, GenericPanel.callbackDel _callback, GameObject _gameObj)
		{
			return new ShowNotificationPanel(_message, _btnText, _callback, _gameObj);
		}
		
		public static IAction CreateShowNotificationPanel(string _message, string _btnText, GameObject _gameObj)
		{
			// The notification overloads all lead to the four-argument version, with null in place
			// of the missing callback or game object.
			return ActionFactory.CreateShowNotificationPanel(_message, _btnText, null, _gameObj);
		}
		
		public static IAction CreateShowNotificationPanel(string _message, string _btnText, GenericPanel.callbackDel _callback)
		{
			return ActionFactory.CreateShowNotificationPanel(_message, _btnText, _callback, null);
		}

		public static IAction CreateShowNotificationPanel(string _message, string _btnText, IAction _callback)
		{
			// Wraps the IAction as a panel callback that ignores the notification, so _callback
			// runs whichever way the panel is dismissed, and it must not be null.
			return ActionFactory.CreateShowNotificationPanel(_message, _btnText, (n) => _callback.Execute(), null);
		}

		public static IAction CreateShowNotificationPanel(string _message, string _btnText)
		{
			return ActionFactory.CreateShowNotificationPanel(_message, _btnText, null, null);
		}

		public static IAction CreateShowConfirmationPanel(string _message, string _okText, string _cancelText, string _context = "", GenericPanel.callbackDel _callback = null, GameObject _gameObj = null)
		{
			return new ShowConfirmationPanel(_message, _okText, _cancelText, _context, _callback, _gameObj);
		}

		public static IAction CreateShowTokenInfoPanel(string _message, string _tokenLabel, string _okText, string _cancelText, GenericPanel.callbackDel _callback = null, GameObject _gameObj = null)
		{
			return new ShowTokenInfoPanel(_message, _tokenLabel, _okText, _cancelText, _callback, _gameObj);
		}

		public static IAction CreateShowTokenInfoPanel(string _message, string _tokenLabel, string _okText, GenericPanel.callbackDel _callback = null, GameObject _gameObj = null)
		{
			return new ShowTokenInfoPanel(_message, _tokenLabel, _okText, _callback, _gameObj);
		}

		public static IAction CreateShowProgressPanel(string _message, string _name = "GenericProgressPanel")
		{
			// The constructor takes the panel name first; the show, update and hide methods share
			// the default name "GenericProgressPanel", so they act on the same panel unless a name
			// is given.
			return new ShowProgressPanel(_name, _message);
		}

		public static IAction CreateHideProgressPanel(string _name = "GenericProgressPanel")
		{
			return new HideProgressPanel(_name);
		}

		public static IAction CreateUpdateProgressPanel(string _message, float _progress, string _name = "GenericProgressPanel")
		{
			return new UpdateProgressPanel(_name, _message, _progress);
		}

		public static IAction CreateUpdateProgressPanel(string _message, string _name = "GenericProgressPanel")
		{
			return new UpdateProgressPanel(_name, _message);
		}

		public static IAction CreateUpdateProgressPanel(float _progress, string _name = "GenericProgressPanel")
		{
			return new UpdateProgressPanel(_name, _progress);
		}
        
        public static IAction CreateShowLevelUp(int _newLevel, IAction _callback = null)
        {
            return new ShowLevelUpPanel(_newLevel, _callback);
        }

		public static IAction CreateShowDailyBoostTryPrompt(DBTryPanel.Variant _variant)
        {
            return new ShowDailyBoostTryPrompt(_variant);
        }

        public static IAction CreateShowLuckySpinPanel()
        {
			// The spin state manager is resolved when this method is called and captured by the
			// request delegate below.
			var spinMgr = ValleRia.Application.ServicesByType.GetService<LuckySpinStateMgr>();            
            
            // With a connection, the lambda checks whether the cached wheel is valid. If it is,
            // the panel shows at once; if not, loading gears appear and a wheel is requested, with
            // its own success and failure sequences.
            var continueOnSuccess = new PredicateBasedDualAction(
                () => LuckySpinUtils.GetWheel().IsValid,
                new SequencialCompositeAction
                (
                    CreateHideBlockingOverlay(),
                    new ShowLuckySpinPanel()
                ),
                new SequencialCompositeAction
                (
                    CreateShowLoadingGears(),
                    new DelegateAction(() =>
					spinMgr.RequestWheel(new SequencialCompositeAction( //success
							 CreateHideBlockingOverlay(),
                             CreateHideLoadingGears(),
                             new ShowLuckySpinPanel()), 
                        
                        new SequencialCompositeAction( //failure
                                CreateHideLoadingGears(),
                                CreateHideBlockingOverlay(),
                                CreateShowNotificationPanel(TextManager.Translate("msgLuminusServerUnavailable"),
                                                             TextManager.Translate("btnOK"))
                                                        )
                            )
					)

				)
            );
                
            // Used when the connectivity detector reports no connection.
            var onError = new SequencialCompositeAction(
                CreateHideBlockingOverlay(),
                CreateShowNotificationPanel(TextManager.Translate("lucky_spin_server_unavailable"), TextManager.Translate("btnOK")));
            
            // The invisible block goes up first, and every branch (valid wheel, request success,
            // request failure, no connection) includes CreateHideBlockingOverlay, so input is
            // blocked only until one branch has run.
            return new SequencialCompositeAction
            (
                CreateInvisibleBlocking(),
                CreateSilentLumConnectionBasedAction(continueOnSuccess, onError)
            );
        }

		public static IAction CreateShowSignInPanel(string _referrer = null, IAction _onSuccess = null, IAction _onFailure = null)
		{
			// Null callbacks are replaced with NullAction, so the panel always receives non-null
			// actions.
			if (_onSuccess == null)
			{
				_onSuccess = new NullAction();
			}

			if (_onFailure == null)
			{
				_onFailure = new NullAction();
			}
			
			return new ShowSignInPanel(_referrer, _onSuccess, _onFailure);
		}

		public static IAction CreateShowCreateAccountPanel(IAction _onLoginSuccess = null, 
			IAction _onLoginFailure = null, IAction _onCancel = null, bool _requireAnswer = true)
		{
			return new ShowCreateAccount(_onLoginSuccess, _onLoginFailure, _onCancel, _requireAnswer);
		}

		public static IAction CreateShowAccountRewardPanel(IAction _onReward = null)
		{
			return new ShowAccountReward(_onReward);
		}
		
		public static IAction CreateShowAccountBenefitsAndPromptToStartDailyBoost()
		{
			return new DelegateAction(() =>
			   {
				   // The flags and boost availability are read when the action executes. The
				   // reward panel appears only if neither flag is set and a boost is available,
				   // and its reward action is the daily boost prompt.
				   var flagMgr = ValleRia.Application.ServicesByType.GetService<IPerUserFlagMgr>();
				   
				   bool isBoostAvailable =
					   ValleRia.Application.ServicesByType.GetService<IDailyBoostAvailabilityProvider>().IsDailyBoostAvailable;
		            
				   if (!flagMgr.GetFlag("prompt_try_dailyboost_first") &&
					   !flagMgr.GetFlag("show_fb_reward_first_time") &&
					   isBoostAvailable)
				   {
					   CreateShowAccountRewardPanel(CreatePromptToStartDailyBoost()).Execute();
				   }
			   }
			);
		}
		public static IAction CreateCheckPromptToStartDailyBoost()
		{
			return new DelegateAction(() =>
					{
						const string flagID = "prompt_try_dailyboost_first";
						var flagMgr = ValleRia.Application.ServicesByType.GetService<IPerUserFlagMgr>();
						bool isBoostAvailable =
							ValleRia.Application.ServicesByType.GetService<IDailyBoostAvailabilityProvider>().IsDailyBoostAvailable;
				
						// Like the account benefits check, but without the
						// "show_fb_reward_first_time" flag and without the reward panel.
						if(!flagMgr.GetFlag(flagID) &&
							   isBoostAvailable)
						{
							CreatePromptToStartDailyBoost().Execute();
						}
					}
			);
		}
		private static IAction CreatePromptToStartDailyBoost()
		{
			// The same flag ID is used by the check methods above and by CreateStartDailyBoost;
			// they must stay in agreement.
			const string flagID = "prompt_try_dailyboost_first";
            
			// The flag is set before the panel is shown, so once the prompt appears it is not
			// offered again by these checks, even if the player picks "Later".
			return new SequencialCompositeAction(
				new DelegateAction(() => ValleRia.Application.ServicesByType.GetService<IPerUserFlagMgr>().SetFlagTrue(flagID)),
				CreateShowConfirmationPanel(TextManager.Translate("msgDailyBoostUnlocked"),
					TextManager.Translate("btnYes"), TextManager.Translate("btnLater"), "",
					 delegate(GenericPanel.Notification n)
					 {
						 if (n.accepted)
						 {
							 StartDailyBoost();
						 }
					 }
					)
			);
		}
		
		public static IAction CreateShowGenericAlert(string _text)
		{
			return new DelegateAction(() =>
				{
					// Does nothing when the current scene is not a GraphicLayer.
					var graphicLayer = Scenes.Scenes.Instance.CurrentScene as GraphicLayer;
					
					if(graphicLayer != null)
						graphicLayer.ShowGenericAlert(_text);
				});
		}

		public static IAction CreateShowMainMenuDailyBoost()
		{
			return CreateShowConfirmationPanel(TextManager.Translate("upgrades_panel_dailyboost_unlocked"),
				TextManager.Translate("btnYes"), TextManager.Translate("btnLater"), "",
				(n) =>
				{
						if (n.accepted)
						{
							// The main menu action is built only after acceptance, so its scene
							// check uses the scene current at that moment.
							GetMainMenuDailyBoostAction().Execute();
						}
				}
			);
		}
        
		public static IAction CreateStartDailyBoost()
		{
			const string flagID = "prompt_try_dailyboost_first";
            
			// The lambda reads the flag and availability each time the action executes; the prompt
			// is shown only when the flag is unset and a boost is available, and otherwise a
			// NullAction runs.
			return new PredicateBasedDualAction(() =>
			   {
				   bool firstTimeBoost = ValleRia.Application.ServicesByType.GetService<IPerUserFlagMgr>().GetFlag(flagID);
                
				   bool isBoostAvailable = 
					   ValleRia.Application.ServicesByType.GetService<IDailyBoostAvailabilityProvider>().IsDailyBoostAvailable;
                
				   return (!firstTimeBoost && isBoostAvailable);
			   },
				new SequencialCompositeAction(
					CreateShowConfirmationPanel(TextManager.Translate("msgDailyBoostUnlocked"),
						TextManager.Translate("btnYes"), TextManager.Translate("btnLater"), "",
						 delegate(GenericPanel.Notification n)
						 {
							 if (n.accepted)
							 {
								 StartDailyBoost();
							 }
						 }),
					SetUserFlagTrue(flagID)),
				new NullAction()
			);
		}

		public static IAction CreateStartDailyBoostAtOnce()
		{
			return new DelegateAction(StartDailyBoost);
		}

		public static IAction WrapDailyBoostUnlock(IAction _unlockSuccess)
		{
			// The unlock state is checked when this method is called. If the boost is already
			// unlocked, the input is returned unchanged, null included.
			if (!ZENLALIALumHelper.Instance.IsDailyBoostUnlocked)
			{
				var dailyBoostStart = ActionFactory.CreateStartDailyBoost();
					
				// A null success action gives just the boost prompt; otherwise the prompt follows
				// the success action after a 1 second delay.
				if (_unlockSuccess == null)
					return dailyBoostStart;

				_unlockSuccess = new SequencialCompositeAction(
					_unlockSuccess,
					CreateDelay(1.0),
					dailyBoostStart);
			}
				
			return _unlockSuccess;
		}
		
		public static IAction SetUserFlagTrue(string _flagID)
		{
			return new SequencialCompositeAction(
				new DelegateAction<string>(ValleRia.Application.ServicesByType.GetService<IPerUserFlagMgr>().SetFlagTrue, _flagID),
				new DelegateAction(() => ZENLALIAAnalytics.instance.FlowEvent("UserFlagSetTrue", "flag_id", _flagID)));
		}
		
		public static IAction GetAddVoucher(GameFeature _feature)
		{
			return new DelegateAction(() => VoucherMgr.AddVoucher(_feature));
		}
		
		public static IAction GetAddVoucherIfNone(GameFeature _feature)
		{
			// The voucher is added only if the feature has none yet, so running this action more
			// than once does not stack vouchers.
			return new PredicateBasedDecorator(
				GetAddVoucher(_feature),
				() => !VoucherMgr.HasVoucher(_feature));
		}
		
		public static IAction GetConsumeVoucher(GameFeature _feature)
		{
			return new DelegateAction(() => VoucherMgr.ConsumeVoucher(_feature));
		}
		
		/// <summary>
		/// Resolves the voucher manager on each access; inside the lambdas above this happens when
		/// the action executes.
		/// </summary>
		private static AbstractVoucherMgr VoucherMgr
		{
			get { return ValleRia.Application.ServicesByType.GetService<AbstractVoucherMgr>(); }
		}

        /// <summary>
        /// This function starts a daily boost and hides the loading gears
        /// </summary>
        private static void StartDailyBoost()
        {
            // Gears are shown first, and the boost session check starts 30 ms later on a tick
            // timeout; its failure path hides the gears again.
            CreateShowLoadingGears().Execute();
            TickHelper.SetTimeout(TimeSpan.FromMilliseconds(30),
                _dt => { CreateStartDailyBoost(CreateHideLoadingGears()).Execute(); });
        }

		public static IAction CreateUpdateTutorialFlag(TutorialSection _section)
		{
			// The completion analytics is sent only while the tutorial flag is still unset. The
			// section is then marked complete on every run, so the check must come before the
			// marking for the analytics to fire on the first completion only.
			return new SequencialCompositeAction(
				new PredicateBasedDecorator(
					ZENLALIAAnalytics.instance.SetTutSectionComplete(_section),
					() => !ValleRia.Application.ServicesByType.GetService<ITutorialMgr>().GetFlag(_section.GetSectionName())),
				new SetTutorialSectionComplete(_section));
		}

		public static IAction CreateCheckShowRateApp()
		{
			return new DelegateAction(() => ZENLALIARateApp.Instance.CheckRateNow());
		}

		public static IAction CheckCreateActivateOffer(String _offerID)
		{
			// Checked when this method is called: an offer that is already active yields a
			// NullAction instead of another activation.
			if(ValleRia.Application.ServicesByType.GetService<IOfferMgr>().IsOfferActive(_offerID))
				return new NullAction();
			
			return CreateActivateOffer(_offerID);
		}
		
		public static IAction CreateActivateOffer(String _offerID)
		{
			return new ActivateOffer(_offerID, ValleRia.Application.ServicesByType.GetService<IOfferMgr>());
		}

		public static IAction CreateShowPromoBanner(AbstractPromotionalItem _offer)
		{
			// Wraps the single item in a list and uses the collection overload.
			return CreateShowPromoBanner(new List<AbstractPromotionalItem>() {_offer});
		}

		public static IAction CreateShowPromoBanner(IEnumerable<AbstractPromotionalItem> _promos)
		{
			// Offline candidates are only ExpiringPromoEvents whose promo resource is already
			// active. Because LINQ Where is deferred, this filter and the next one are evaluated
			// again each time Count() or the banner enumerates them.
			IEnumerable<AbstractPromotionalItem> promoEventsOffline = _promos
				.Where(item => item is ExpiringPromoEvent && 
					ZENLALIAPromoCampaigns.IsResourceAlreadyActive((item as ExpiringPromoEvent).PromoObj));
			
			// Online candidates keep every item that is not an ExpiringPromoEvent, and keep
			// expiring events only when their main resource exists.
			IEnumerable<AbstractPromotionalItem> validPromosOnline = _promos
				.Where(item => {
						ExpiringPromoEvent promoEvent = item as ExpiringPromoEvent;
						if (promoEvent == null)
						{
							return true;
						}
						return ZENLALIAPromoCampaigns.PromoMainResourceExists(promoEvent.PromoObj);
					});

			// Connectivity picks the list: connected uses the online list, not connected uses the
			// offline list. An empty list logs a warning instead of showing the banner.
			return CreateSilentLumConnectionBasedAction(
				new PredicateBasedDualAction(
					() => validPromosOnline.Count() > 0,
					new ShowPromoBanner(validPromosOnline),
					new Print("There are no promo events with valid (existing) resources or any offers to display. The footer banner will not be shown", LogLevel.Warning)),
				new PredicateBasedDualAction(
					() => promoEventsOffline.Count() > 0,
					new ShowPromoBanner(promoEventsOffline),
					new Print("There is no connection to the server and there aren't any promo events to display. The footer banner will not be shown", LogLevel.Warning)));
		}

		public static IAction CreateShowPromoBanner(IEnumerable<Offer> _offers)
		{
			// The converter only upcasts each Offer to AbstractPromotionalItem, so the collection
			// overload can be reused.
			return CreateShowPromoBanner(
				_offers.ToList().
				ConvertAll(new Converter<Offer, AbstractPromotionalItem>(delegate(Offer item)
				           	{
				           		return item;
				           	}))
				);
		}

		public static IAction CreateShowMostSignificantOfferBanner()
		{
			return CreateShowPromoBanner(ZENLALIAPromoCampaigns.Instance.GetMostSignificantOffer());
		}
        
		public static IAction CreateSilentLumConnectionBasedAction(IAction _onSuccess, IAction _onFailure = null)
		{
			// Looks up the detector by its service ID; if that yields null,
			// CreateSilentConnectionBasedAction falls back to the detector registered by type.
			var ld = ValleRia.Application.ServicesByID.GetService<IBroadcastingDetector>("luminus_connectivity_detector");
			return CreateSilentConnectionBasedAction(_onSuccess, _onFailure, ld);
		}
		
		public static IAction CreateSilentConnectionBasedAction(IAction _onSuccess, IAction _onFailure = null,
			IBroadcastingDetector _detector = null)
		{
			// "Silent" means no loading gears and no message: a missing failure action becomes a
			// NullAction, so an offline result simply does nothing.
			if (_onFailure == null)
			{
				_onFailure = new NullAction();
			}
			
			if (_detector == null)
			{
				_detector =  ValleRia.Application.ServicesByType.GetService<IBroadcastingDetector>();
			}
			
			return new ConnectorBasedDualAction(_detector, _onSuccess, _onFailure);
		}

		public static IAction CreateConnectionBasedAction(IAction _onSuccess, IAction _onFailure = null,
			IBroadcastingDetector _detector = null)
		{
			if (_detector == null)
			{
				_detector =  ValleRia.Application.ServicesByType.GetService<IBroadcastingDetector>();
			}
			
            // Loading gears are shown before the connectivity check. On failure they are hidden, a
            // "connection not accessible" notice is shown, then _onFailure runs if given; this
            // method does not hide the gears on the success path.
            return new SequencialCompositeAction
                (
                    CreateShowLoadingGears(),
                    new ConnectorBasedDualAction(
                        _detector,
                        _onSuccess,
                        new DelegateAction(() =>
                            {
                                CreateHideLoadingGears().Execute();
                                CreateShowNotificationPanel(TextManager.Translate("connection_not_accessible"),
                                                            TextManager.Translate("btnOK")).Execute();
								if(_onFailure != null)
									_onFailure.Execute();
                            })
                        )
            );
		}

		private static string GetDailyBoostUnavailableMsg()
        {
            var timeToNext =
                ValleRia.Application.ServicesByType.GetService<IDailyBoostAvailabilityProvider>().TimeToNextDailyBoost;
            // The translated text receives the formatted time as {0} and a newline as {1}.
            return string.Format(TextManager.Translate("sprocket_daily_boost_not_available"),
                GetTimeToNextBoost(timeToNext), "\n");
        }
		
		private static string GetTimeToNextBoost(TimeSpan _timespan)
		{
			// Anything under one minute is rounded up to one minute, so 30 seconds gives "1m".
			if(_timespan.TotalMinutes < 1f)
				_timespan = TimeSpan.FromMinutes(1f);
          
            // With at least one hour and under five extra minutes, the minutes are dropped: 2h03m
            // becomes 2h and gives "2h".
            if(_timespan.Hours > 0 && _timespan.Minutes < 5)
                _timespan = TimeSpan.FromMinutes(_timespan.Hours * 60);
		
		    // Under one hour only whole minutes are shown, for example 45m30s gives "45m".
		    if(_timespan.TotalHours < 1)
				return String.Format("{0}m", (int) _timespan.TotalMinutes);
				
			// Minutes are shown only when non-zero: 1h45m gives "1h 45m", while 3h00m gives "3h".
			var formatString = _timespan.Minutes > 0 ? "{0}h {1}m" : "{0}h";
			return String.Format(formatString, _timespan.Hours, _timespan.Minutes);
		}
        
        private static string GetPetbotSoundName(string _perkID)
        {
            return string.Format("petbot_{0}_sound", _perkID);
        }
		private static IAction GetMainMenuDailyBoostAction()
		{
			var currentLevelName = Scenes.Scenes.Instance.CurrentLevelName;
			var currentLevel = Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
			var sceneScript = currentLevel.GetComponent<FreePlayMenuScene>();
			
			// Already on the main menu: the shop panel closes, then after half a second the play
			// panel opens with the "guided_flow" referrer.
			if(currentLevelName.Equals("MainMenu"))
			{
				return new SequencialCompositeAction(
                    CreateHideShopPanel("guided_flow"),
					CreateDelay(.5),
					new ShowMainMenuPlayPanel("panel_front", "guided_flow"));
			}
			
			// From any other scene, the main menu is opened first, and the play panel sequence is
			// triggered only once the "MainMenu" scene reports ready.
			return new SequencialCompositeAction(
                CreateOpenScene("MainMenu"),
                StandardActionFactory.CreateTriggeredAction(
					
					new SequencialCompositeAction(
						CreateDelay(.5),
						new ShowMainMenuPlayPanel("panel_front", "guided_flow")),
					TriggerFactory.CreateSceneReady("MainMenu"))
				);
		}

	}
}
