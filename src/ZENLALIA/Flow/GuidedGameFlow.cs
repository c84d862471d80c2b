/*
 * Decides which guided step, prompt, promo or ad to run at each hook of the game, such as main
 * menu readiness, opening quick game, game results, level-up rewards and petbot panels. Many hooks
 * pass straight to an FTUE provider fetched from the service locator. The hub hooks instead walk a
 * fixed priority chain of checks and return the first action that is not null. Every result is an
 * action tree (sequential, predicate-based or metric-based) that the caller executes later.
 * Tutorial, per-user and per-device flags plus a stored timestamp keep steps from repeating, and
 * panel open or close events hide the tutorial hand.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia;
using ValleRia.Core;
using ValleRia.Actions;
using ValleRia.PersistentStorage;
using Brimenex.Core;
using Brimenex.GameMetrics;
using ZENLALIA.Perks;
using ZENLALIA.PromoCampaigns;
using ZENLALIA.Exceptions;
using ZENLALIA.Utils;
using Application = ValleRia.Application;

namespace ZENLALIA.Flow
{
    /// <summary>
    /// Also acts as an event receiver, so the panel manager can call notify once the main-menu hook
    /// has registered this instance as a listener.
    /// </summary>
    public class GuidedGameFlow : IGuidedGameFlow, ValleRia.Events.IEventReceiver
    {
        /// <summary>
        /// Supplies the minimum quick-game counts used by the UserPlayedEnough checks. It is
        /// created once in the constructor and only read afterwards.
        /// </summary>
        private GuidedGameFlowConditionProvider m_condProvider;
        /// <summary>
        /// These three formats take a perk ID, so each promo variant gets its own flag for each
        /// perk. The flags go to the per-user flag manager, so a promo shown to one user on a
        /// device can still be shown to another user.
        /// </summary>
        private const string PETBOT_PROMO_JUST_UNLOCKED = "petbot_promo_just_unlocked_{0}";
        private const string PETBOT_PROMO_UNLOCK_NEXT_LEVEL_FORMAT = "petbot_promo_unlock_next_level_{0}";
        private const string PETBOT_PROMO_UNLOCK_LATER_FORMAT = "petbot_promo_unlock_later_{0}";
        /// <summary>
        /// Storage key for the UNIX time of the last petbot promo shown. All three promo paths
        /// write it when their action runs, and CheckGetFuturePetbotPromo reads it for its
        /// three-minute cool-down.
        /// </summary>
        private const string kLastTimeFuturePetbotPromoShown = "last_time_future_petbot_promo_shown";

		#region FTUE

        public GuidedGameFlow() : base()
        {
            m_condProvider = new GuidedGameFlowConditionProvider();
        }

        /// <summary>
        /// Becomes true once the listener is added, so later main menu visits do not add the same
        /// listener again.
        /// </summary>
        private bool m_registeredForPanelNotif = false;
        private void RegisterForPanelNotifications()
        {
            // Registers at priority int.MaxValue, then marks the registration as done.
            GenericPanelMgr.AddListener(this, int.MaxValue);
            m_registeredForPanelNotif = true;
        }

        /// <summary>
        /// Puts the one-time listener registration ahead of the FTUE's own main menu action. The
        /// predicate is passed as a lambda, so it reads the flag as it stands when the decorator is
        /// evaluated.
        /// </summary>
        public IAction OnMainMenuReady()
        {
            // Register for panel notifications (once)
            return new SequencialCompositeAction(
                new PredicateBasedDecorator(new DelegateAction(RegisterForPanelNotifications), () => !m_registeredForPanelNotif),

                FTUE.OnMainMenuReady()
                );

        }

        public IAction OnMainMenuAnimsComplete(MainMenuPlayPanel _panel)
        {
            return FTUE.OnMainMenuSprocketGreetingComplete(_panel);
        }

		public IAction OnMainMenuSubmenuAnimsComplete(MainMenuPlayPanel _panel)
        {
			return FTUE.OnMainMenuSubmenuAnimsComplete(_panel);
		}

        public IAction OnDangerousButtonPressed(DangerousFTUEButton _button)
        {
            return FTUE.OnDangerousButtonPressed(_button);
        }

		/// <summary>
		/// Priority chain for the quick game hub. The FTUE goes first, then the account or daily
		/// boost prompt, promo offers, the future petbot promo, promo events, and the lucky spin,
		/// profile, stats and survey prompts, then an ad. The first action that is not null is
		/// returned, and checks further down the chain are not evaluated at all. That matters
		/// because some checks set flags while they run.
		/// </summary>
		public IAction OnQuickGameOpened(IScrollableScene _scrollable)
        {
			IAction action = FTUE.OnQuickGameOpened(_scrollable);

			if(!NullAction.ActionIsNull(action))
				return action;

            IAction dailyBoostComparisonAction = null;

            // The first account prompt is offered here only to users who have never had Facebook
            // as an active or past sign-in method. If the prompt comes back null, the chain
            // carries on.
            if (ShouldShowPromptForAccountOrDailyBoost1() && !WasEverConnectedOnFacebook)
            {
                IAction promptForAccount = GetPromptForAccountOrDailyBoost1();
                if (!NullAction.ActionIsNull(promptForAccount)) return promptForAccount;
            }

            dailyBoostComparisonAction = ZENLALIAPromoCampaigns.Instance.GetCheckShowFirstActiveOffer();
            if (!NullAction.ActionIsNull(dailyBoostComparisonAction))
            {
                return dailyBoostComparisonAction;
            }

            IAction getFuturePetbotPromo = CheckGetFuturePetbotPromo();
            if (!NullAction.ActionIsNull(getFuturePetbotPromo))
            {
                return getFuturePetbotPromo;
            }

            IAction promoEventAction = ZENLALIAPromoCampaigns.Instance.GetCheckShowFirstPromoEvent();

            if (!NullAction.ActionIsNull(promoEventAction))
            {
                return promoEventAction;
            }

            IAction checkGetLuckySpinTutorial = CheckGetLuckySpinTutorial();

            if (!NullAction.ActionIsNull(checkGetLuckySpinTutorial))
            {
                return checkGetLuckySpinTutorial;
            }

            IAction checkGetProfileTutorial = CheckGetProfileTutorial();

            if (!NullAction.ActionIsNull(checkGetProfileTutorial))
            {
                return checkGetProfileTutorial;
            }

            IAction checkGetStatsTutorial = CheckGetStatsTutorial();

            if (!NullAction.ActionIsNull(checkGetStatsTutorial))
            {
                return checkGetStatsTutorial;
            }

            IAction checkGetSurveyPrompt = CheckGetSurveyPrompt();

            if (!NullAction.ActionIsNull(checkGetSurveyPrompt))
            {
                return checkGetSurveyPrompt;
            }

            IAction displayQuickGameAd = CheckDisplayQuickGameAd();

            if (!NullAction.ActionIsNull(displayQuickGameAd))
            {
                return displayQuickGameAd;
            }

            return new NullAction();
        }

        public IAction OnInstructionsOpened(string _minigame)
        {
            return FTUE.OnInstructionsOpened(_minigame);
        }

        public IAction OnInstructionsModeBtnClicked(PlayDifficultyType _mode)
        {
            return FTUE.OnInstructionsModeBtnClicked(_mode);
        }

        public IAction OnInstructionsPlayBtnShown(PlaySessionMode _mode)
        {
            return FTUE.OnInstructionsPlayBtnShown(_mode);
        }

        /// <summary>
        /// Ignores the session mode and passes the caller's default action back unchanged.
        /// </summary>
        public IAction OnSessionComplete(PlaySessionMode _sessionMode, IAction _defaultAction)
        {
            return _defaultAction;
        }

        /// <summary>
        /// Shows the duplicator focus overlay for the shop. The dual action compares the metric
        /// with 1 to choose between the empty action and the overlay sequence. The sequence's first
        /// step writes 1 into that same metric.
        /// </summary>
        public IAction OnReadyForDuplicatorBtnPressedInShop()
        {
            var emptyAction = new NullAction();
            var txActions = new SequencialCompositeAction(
                new DelegateAction(() => {
                   ZENLALIALumHelper.Instance.UpdateMetric(
                       MetricModifyAction.REPLACE,
                       "tut_shop_duplicator_focus",
                       "1"
                    );
                }),

                ActionFactory.CreateShowBlockingOverlay(FlowConsts.TIER_ID_DUPLICATOR, true, false, Interpolation.type.SineOut),
                new Delay(2f),
                ActionFactory.CreateHideBlockingOverlay()
            );


            return new MetricBasedDualAction<int>(
                Luminus.Instance.GameMetricsMgr,
                "tut_shop_duplicator_focus",
                1,
                emptyAction,
                txActions
            );
        }

        public IAction OnQuickGameMinigameFocus(string _minigame)
        {
            return new NullAction();
        }

        public IAction OnSingleGameResultsWillBegin(IPlaySessionInfoProvider _sessionInfo, GameResultInfo _results)
        {
            return FTUE.OnSingleGameResultsWillBegin(_sessionInfo, _results);
        }

        /// <summary>
        /// Results hook for a single game. An FTUE action wins outright. Otherwise the checks run
        /// in this order: level up, the current-level petbot promo, account prompt 1, account
        /// prompt 2, the monthly pass after energy runs out, the energy upsell, and finally rate
        /// app. Each later check runs only while actionToReturn is still empty by
        /// NullAction.ActionIsNull.
        /// </summary>
        public IAction OnSingleGameResults(IPlaySessionInfoProvider _sessionInfo, GameResultInfo _results)
        {
            IAction actionToReturn;

            IAction actionFTUE = FTUE.OnSingleGameResults(_sessionInfo, _results);

            if (!NullAction.ActionIsNull(actionFTUE))
                return actionFTUE;

            // Starts from null, and every later step tests it through NullAction.ActionIsNull
            // rather than a plain null check.
            actionToReturn = null;

            int levelAccquired;

            // OnLevelUp
            if (NullAction.ActionIsNull(actionToReturn) && ShouldShowLevelUp(_sessionInfo, _results, out levelAccquired)) 
            {
                // The level-up panel carries the rate app check as its follow-up action.
                actionToReturn = ActionFactory.CreateShowLevelUp(levelAccquired, ActionFactory.CreateCheckShowRateApp());
            }

            if (NullAction.ActionIsNull(actionToReturn) && _sessionInfo.CurrentState == PlaySessionState.Complete)
            {
                // The current-level petbot promo is considered only for completed sessions, and
                // only when no level-up panel was chosen.
                IAction getCurrentPetbotPromo = GetCurrentLevelPetbotPromo();

                if (!NullAction.ActionIsNull(getCurrentPetbotPromo))
                {
                    actionToReturn = getCurrentPetbotPromo;
                }
            }

            // OnPromptForAccount
            if (NullAction.ActionIsNull(actionToReturn) && ShouldShowPromptForAccountOrDailyBoost1()) 
            {
                actionToReturn = GetPromptForAccountOrDailyBoost1();
            }

            // OnPromptForDailyBoostSecondChance
            if (NullAction.ActionIsNull(actionToReturn) && ShouldShowPromptForAccountOrDailyBoost2(_sessionInfo)) 
            {
                // Unlike the other branches, this one returns at once. It hides the blocking
                // overlay first itself and skips the wrapper at the end of the method.
                return new SequencialCompositeAction (ActionFactory.CreateHideBlockingOverlay(), GetPromptForAccountOrDailyBoost2());
            }

            if (NullAction.ActionIsNull(actionToReturn))
            { 
                // ShowMonthlyPassAfterEnergyReachesZero
                if (NullAction.ActionIsNull(actionToReturn) &&
                    _sessionInfo.CurrentState == PlaySessionState.Complete && HasJustReachedZeroAfterJustPurchasingEnergyRefill)
                {
                    // Offered only when the session is complete and energy has just hit zero right
                    // after an energy refill was bought.
                    actionToReturn = ShopActionFactory.CreateShowMonthlyPassUpsellPanel(null, "guided_flow", null);
                }

                if (NullAction.ActionIsNull(actionToReturn)) 
                {
                    // Handles the case where energy has reached zero a configured number of times.
                    IAction checkGetEnergyPromoUpsell = CheckGetEnergyPromoUpsell(_sessionInfo);
                    if (checkGetEnergyPromoUpsell != null)
                    {
                        actionToReturn = checkGetEnergyPromoUpsell;
                    }
                }

                // OnCheckRateApp
                if (NullAction.ActionIsNull(actionToReturn) && _sessionInfo.CurrentState == PlaySessionState.Complete)
                {
                    // Rate app is the last fallback, used only for completed sessions.
                    actionToReturn = ActionFactory.CreateCheckShowRateApp();
                }
            }

            if (NullAction.ActionIsNull(actionToReturn))
            {
                actionToReturn = new NullAction();
            }
                
            // Asks the FTUE for its results-will-begin action a second time, purely to learn
            // whether one exists. The action built by this call is discarded.
            bool desireToHideBlockingOnResultsClicked = ! NullAction.ActionIsNull(FTUE.OnSingleGameResultsWillBegin(_sessionInfo, _results));

            if (desireToHideBlockingOnResultsClicked)
            {
                // Hide the Blocking, below results and transparent btnResultsClick: this is because singlegamemgr does not remove the blocking before the results scene loads

                return new SequencialCompositeAction(
                        ActionFactory.CreateHideBlockingOverlay(),
                        actionToReturn
                    );
            }

            return actionToReturn;
        }

        public IAction OnResultsBtnShown(IPlaySessionInfoProvider _sessionInfo)
        {
            var action = FTUE.OnResultsBtnShown(_sessionInfo);

            if (action != null)
                return action;

            return new NullAction();
        }

        /// <summary>
        /// For composite sessions, the order is the reverse of the single-game order: a pending
        /// petbot promo comes before the level-up panel.
        /// </summary>
        public IAction OnCompositeGameResults(IPlaySessionInfoProvider _sessionInfo, IList<GameResultInfo> _results)
        {
            // OnPerkUnlocked
            IAction currentPetbotPromo = GetCurrentLevelPetbotPromo();

            if (!NullAction.ActionIsNull(currentPetbotPromo))
            {
                return currentPetbotPromo;
            }
            
            int levelAccquired;

            // OnLevelUp
            if (ShouldShowLevelUp(_results, out levelAccquired))
            {
                // The level comes from the first result in the list that reports a new level.
                return ActionFactory.CreateShowLevelUp(levelAccquired, ActionFactory.CreateCheckShowRateApp());
            }

            return new NullAction();
        }

        public IAction OnFBConnectInDailyBoostUpsellSuccess()
        {
            return GetGotoMainMenu();
        }

        /// <summary>
        /// The FTUE gets first say. If it returns nothing, a Just Unlocked petbot promo is shown
        /// for the next newly unlocked perk that passes ValidatePerkReward. Unlike
        /// GetCurrentLevelPetbotPromo, this path neither reads nor sets a per-user flag.
        /// </summary>
        public IAction OnLevelUpRewardCollected(int _level)
        {
            // The play session provider is looked up from the service locator here, because this
            // hook receives only the level.
            IPlaySessionInfoProvider sessionInfo = Application.ServicesByType.GetService<IPlaySessionInfoProvider>();
            IAction action;

            action = FTUE.OnLevelUpRewardCollected(_level, sessionInfo);

            if (!NullAction.ActionIsNull(action))
                return action;

            IPerkAvailabilityProvider availabilityProvider = Application.ServicesByType.GetService<IPerkAvailabilityProvider>();
            PerkRewardInfo reward = ValidatePerkReward(availabilityProvider.GetNextNewUnlockedPerk());

            if (reward != null)
            {
                return ActionFactory.CreateShowPetbotPromoPanel(PetbotPromoPanel.Variant.JustUnlocked, reward);
            }

            return new NullAction();
        }

        public IAction OnPetbotPanelOpened()
        {
            // The petbot intro is used only while the user owns the reference petbot and the panel
            // prompt flag is still unset.
            if (!UserShouldSeePetbotIntro) return new NullAction();

            return FTUE.OnPetbotPanelOpened();
        }

        /// <summary>
        /// The unlock tutorial takes precedence. The inventory tutorial is offered only when the
        /// unlock tutorial does not apply.
        /// </summary>
        public IAction OnPetbotInfoPanelOpened(string _perkID, int _currentRank)
        {
            if (UserShouldUnlockPetbot(_perkID))
            {
                return FTUE.GetPetbotUnlockTutorial();
            }
            else if (UserShouldAddPetbotToInventory(_perkID))
            {
                return FTUE.GetPetbotInventoryTutorial();
            }

            return new NullAction();
        }

        public IAction OnPetbotUnlocked(string _perkID)
        {
            // Closes the unlock tutorial step: it sets the flag, then hides the overlay, the hand
            // and the sprocket.
            SequencialCompositeAction tutorial = new SequencialCompositeAction(
                ActionFactory.CreateUpdateTutorialFlag(TutorialSection.PetbotUnlock),
                ActionFactory.CreateHideBlockingOverlay(),
                TutorialHandActionFactory.GetHideHand(),
                SprocketActionFactory.CreateHideTutorialSprocket()
            );

            if (UserShouldAddPetbotToInventory(_perkID))
            {
                // Chains the inventory tutorial straight on when the perk is now owned and that
                // tutorial has not been seen.
                tutorial.Add(FTUE.GetPetbotInventoryTutorial());
            }

            return tutorial;
        }

        public IAction OnPetbotAddedToInventory(string _perkID)
        {
            // Marks the inventory tutorial done and hides the overlay. The outro is appended only
            // if its flag is unset.
            SequencialCompositeAction outro = new SequencialCompositeAction(
                ActionFactory.CreateUpdateTutorialFlag(TutorialSection.PetbotInventory),
                ActionFactory.CreateHideBlockingOverlay()
            );

            if (UserShouldSeePetbotOutro)
            {
                outro.Add(FTUE.GetPetbotOutro());
            }

            return outro;
        }

        public IAction OnPetbotPromoShown(PetbotPromoPanel.Variant _variant, PerkRewardInfo _reward)
        {
            return FTUE.OnPetbotPromoShown(_variant, _reward);
        }

        public IAction OnPetbotPromoClosing(PetbotPromoPanel.Variant _variant, PerkRewardInfo _reward)
        {
            // Ignores the variant and the reward. It only hides the blocking overlay.
            return ActionFactory.CreateHideBlockingOverlay();
        }

        public IAction OnLuckySpinPanelOpened()
        {
            return FTUE.OnLuckySpinPanelOpened();
        }

        #endregion FTUE

        #region Actions

        /// <summary>
        /// Builds the Just Unlocked promo for the next newly unlocked perk once ValidatePerkReward
        /// accepts it. The flag is keyed by perk ID; for example, perk Foo gives
        /// petbot_promo_just_unlocked_Foo. The sequence runs the FTUE's will-show action, records
        /// the time, sets the flag, then opens the panel with the FTUE's closing action attached.
        /// </summary>
        private IAction GetCurrentLevelPetbotPromo()
        {
            PetbotPromoPanel.Variant unlockType = PetbotPromoPanel.Variant.JustUnlocked;

            IPerkAvailabilityProvider availabilityProvider = Application.ServicesByType.GetService<IPerkAvailabilityProvider>();
            PerkRewardInfo reward = ValidatePerkReward(availabilityProvider.GetNextNewUnlockedPerk());
            IPerUserFlagMgr flagMgr = Application.ServicesByType.GetService<IPerUserFlagMgr>();

            // Important: we use a PER-USER FLAG Manager! Each petbot promo should be flagged per user in the device, not for the device in general.
            if (reward != null)
            {
                string flag = string.Format(PETBOT_PROMO_JUST_UNLOCKED, reward.PerkID);

                if (!flagMgr.GetFlag(flag))
                {
                    return new SequencialCompositeAction(
                        FTUE.OnPetbotPromoWillShow(unlockType, reward),

                        // Store UTC
                        new DelegateAction(() => {
                            // Writes the timestamp when the action runs, not when it is built.
                            // This also starts the cool-down that CheckGetFuturePetbotPromo
                            // checks.
                            IPersistentStorage storage = SW.Storage;
                            storage.Set(kLastTimeFuturePetbotPromoShown, ValleRia.Utils.Date.DateUtils.GetUNIXTimestamp());
                        }),

                        ActionFactory.SetUserFlagTrue(flag),
                        ActionFactory.CreateShowPetbotPromoPanel(unlockType, reward, FTUE.OnPetbotPromoClosing(unlockType, reward))
                    );
                }
            }

            return new NullAction();
        }

        /// <summary>
        /// Both prompts auto-start the daily boost. They differ only in the tutorial flag they set
        /// and the try-panel variant shown when the user does not connect.
        /// </summary>
        private IAction GetPromptForAccountOrDailyBoost1()
        {
            return GetPromptForAccountOrDailyBoost(TutorialSection.CreateAccountPrompt1, true, DBTryPanel.Variant.TryDailyBoost);
        }

        private IAction GetPromptForAccountOrDailyBoost2()
        {
            return GetPromptForAccountOrDailyBoost(TutorialSection.CreateAccountPrompt2, true, DBTryPanel.Variant.PlayTodaysBoost);
        }

        /// <summary>
        /// When the user is already connected, the sprocket is hidden and, after half a second, the
        /// flag is set and the Play Todays Boost try prompt is shown. In this branch
        /// _variantIfUserDoesNotConnect is not used. Otherwise the screen is blocked and the create
        /// account panel opens. Two of its follow-up actions are gated on auto-start being
        /// requested and no daily boost having been finished yet. After the panel, the overlay is
        /// hidden and the flag is set.
        /// </summary>
        private IAction GetPromptForAccountOrDailyBoost(TutorialSection _tutSection, bool _autoStartDailyBoost, DBTryPanel.Variant _variantIfUserDoesNotConnect)
        {
            return new PredicateBasedDualAction(
                () => ZENLALIASocialUtils.IsConnected,
                new SequencialCompositeAction(
                    SprocketActionFactory.HideSprocket(),
                    new Delay(TimeSpan.FromSeconds(0.5)),
                    ActionFactory.CreateUpdateTutorialFlag(_tutSection),
                    ActionFactory.CreateShowDailyBoostTryPrompt(DBTryPanel.Variant.PlayTodaysBoost)
                ),
                new SequencialCompositeAction(
                    ActionFactory.CreateInvisibleBlocking(),
                    SprocketActionFactory.HideSprocket(),
                    new Delay(TimeSpan.FromSeconds(0.5)),

                    ActionFactory.CreateShowCreateAccountPanel(
                            new PredicateBasedDecorator(
                                ActionFactory.CreateCheckPromptToStartDailyBoost(), 
                                () => (_autoStartDailyBoost && !UserHasFinishedAtLeastOneDailyBoost)
                            ),
                            null,
                            new PredicateBasedDecorator(
                                ActionFactory.CreateShowDailyBoostTryPrompt(_variantIfUserDoesNotConnect),
                                () => (_autoStartDailyBoost && !UserHasFinishedAtLeastOneDailyBoost)
                            ),
                            true
                        ),

                     ActionFactory.CreateHideBlockingOverlay(),
                     ActionFactory.CreateUpdateTutorialFlag(_tutSection)
                )
            );
        }

        /// <summary>
        /// Returns null when there is no reward, when the user already owns that perk at that rank,
        /// or when the rank is above 1. For example, a rank 2 reward is dropped even if it is not
        /// owned. Any other reward is passed back unchanged.
        /// </summary>
        private PerkRewardInfo ValidatePerkReward(PerkRewardInfo _reward)
        {
            //Validate reward has not been previously unlocked
            if (_reward == null)
            {
                return null;
            }

            if (UserOwnsPetbotRank(_reward.PerkID, _reward.Rank))
            {
                return null;
            }

            // Only view petbot promo if reward is on lv1
            if (_reward.Rank > 1)
            {
                return null;
            }
            return _reward;
        }

        /// <summary>
        /// Future petbot promo, under a three-minute cool-down measured from the stored timestamp
        /// against DateTime.Now. When nothing has been stored, the default 0 gives a date far in
        /// the past, so the check passes. The perk at the next level is tried first, then the next
        /// available perk.
        /// </summary>
        private IAction CheckGetFuturePetbotPromo()
        {
            IPerUserFlagMgr flagMgr = Application.ServicesByType.GetService<IPerUserFlagMgr>();

            IPersistentStorage storage = SW.Storage;
            long storedUNIXTimestamp = storage.Get<long>(kLastTimeFuturePetbotPromoShown, 0);
            TimeSpan timeToWait = TimeSpan.FromMinutes(3);

            if ((DateTime.Now - ValleRia.Utils.Date.DateUtils.dateFromUNIXTimestamp(storedUNIXTimestamp)) < timeToWait)
            {
                return new NullAction();
            }

            IPerkAvailabilityProvider availabilityProvider = Application.ServicesByType.GetService<IPerkAvailabilityProvider>();
            PerkRewardInfo reward;
            string flag = null;

            //Trigger after perk popup dismissed
            reward = ValidatePerkReward(availabilityProvider.GetPerkAtNextLevel());
            if (reward != null)
            {
                // Next-level flag for this perk. It stays null when there is no valid next-level
                // reward.
                flag = string.Format(PETBOT_PROMO_UNLOCK_NEXT_LEVEL_FORMAT, reward.PerkID);

                if (!flagMgr.GetFlag(flag))
                {
                    return new SequencialCompositeAction(
                        // Store UTC
                        new DelegateAction(() => {
                            IPersistentStorage storageAux = SW.Storage;
                            storageAux.Set(kLastTimeFuturePetbotPromoShown, ValleRia.Utils.Date.DateUtils.GetUNIXTimestamp());
                        }),

                        ActionFactory.SetUserFlagTrue(flag),
                        ActionFactory.CreateShowPetbotPromoPanel(PetbotPromoPanel.Variant.UnlockNextLevel, reward)
                    );
                }
            }

            // The current player level feeds the five-level window below.
            int currLevel = Application.ServicesByType.GetService<IProgressStatsProvider>().Level;

            // Future petbot promo: unlock later
            reward = ValidatePerkReward(availabilityProvider.GetNextAvailablePerk());
            // Show only if within the next 5 levels
            if (reward != null && (reward.Level - currLevel) < 5)
            {
                string flagLater = string.Format(PETBOT_PROMO_UNLOCK_LATER_FORMAT, reward.PerkID);

                // Besides its own unlock-later flag, this also reads the next-level flag computed
                // in the first branch.
                if (!flagMgr.GetFlag(flagLater) && !flagMgr.GetFlag(flag))
                {
                    return new SequencialCompositeAction(
                        // Store UTC
                        new DelegateAction(() => {
                            IPersistentStorage storageAux = SW.Storage;
                            storageAux.Set(kLastTimeFuturePetbotPromoShown, ValleRia.Utils.Date.DateUtils.GetUNIXTimestamp());
                        }),

                        ActionFactory.SetUserFlagTrue(flagLater),
                        ActionFactory.CreateShowPetbotPromoPanel(PetbotPromoPanel.Variant.UnlockLater, reward)
                    );
                }
            }

            // Returns null here, whereas the cool-down path returns a NullAction. The caller tests
            // both through NullAction.ActionIsNull.
            return null;
        }

        /// <summary>
        /// The stats tutorial needs four things: the prompt flag unset, access to stats, enough
        /// quick games played, and the stats panel not already marked as shown in the storage
        /// flags.
        /// </summary>
        private IAction CheckGetStatsTutorial()
        {
            if (GetTutorialMgr().GetFlag(TutorialSection.StatsPanelPrompt))
            {
                return null;
            }

            if (ZENLALIALumHelper.Instance.UserHasAccessToStats()
                    && UserPlayedEnoughToLearnAboutStats()
                    && !UserHasCompletedAction("minigame_stats_panel_shown"))
            {
                return GetStatsPanelTutorial();
            }

            return null;
        }

        /// <summary>
        /// Survey prompt, at most once per device. The device flag is set as soon as the check
        /// passes, before the returned panel action is run.
        /// </summary>
        private IAction CheckGetSurveyPrompt()
        {
            IPerDeviceFlagMgr flags = Application.ServicesByType.GetService<IPerDeviceFlagMgr>();
            bool wasSurveyShownBefore = flags.GetFlag("show_survey_prompt");
            if (wasSurveyShownBefore)
            {
                return null;
            }

            if (UserPlayedEnoughToPromptSurvey())
            {
                flags.SetFlagTrue("show_survey_prompt");
                return ActionFactory.CreateShowSurveyUpsellPanel("guided_flow");
            }

            return null;
        }

        /// <summary>
        /// Picks a placement at random from a shared Random service. For example, with non-rewarded
        /// odds of 0.3, a roll of 0.25 gives the interstitial and a roll of 0.5 gives the rewarded
        /// video.
        /// </summary>
        private string GetRandomAdTypeForQuickGame()
        {
            var random = Application.ServicesByID.GetService<System.Random>("random");
            double oddsForNonRewarded = StandardAdSetup.GetOddsForNonRewardedInterstitials();
            double number = random.NextDouble();

            if (number < oddsForNonRewarded)
                return "QuickGameMenuInterstitial"; 

            return "ForcedVideoEnergyReward";
        }

        /// <summary>
        /// Swaps between the two quick game placements. Any other input maps to the interstitial.
        /// </summary>
        private string GetAlternateAdType(string _type)
        {
            if (_type == "QuickGameMenuInterstitial")
                return "ForcedVideoEnergyReward";

            return "QuickGameMenuInterstitial";
        }

        /// <summary>
        /// Ads are shown only on return from a free play or challenge results scene. The chosen
        /// placement falls back to the other one when it has no ads. If neither has ads, or the
        /// global filter rejects the placement, nothing is shown.
        /// </summary>
        private IAction CheckDisplayQuickGameAd()
        {
            string previousScene = ZENLALIA.Scenes.Scenes.Instance.PreviousLevelName;

            // Condition 1: only if comes from quick game
            if (previousScene != "FreePlayResultsScene" &&
                previousScene != "ChallengeResultsScene")
            {
                // Not returning quick game so no ads
                return new NullAction();
            }

            var adPublisher = Application.ServicesByType.GetService<ValleRia.Ads.IAdPublisher>();
            string placementID = GetRandomAdTypeForQuickGame();
            bool isAdEmpty = adPublisher.GetAvailableAdsAtPlacement(placementID) <= 0;

            ValleRia.Logging.Logger.Debug("Is there an ad for placement: " + placementID + " to display: " + !isAdEmpty);

            if (isAdEmpty)
            {
                placementID = GetAlternateAdType(placementID);

                ValleRia.Logging.Logger.Debug("No ads for: " + placementID + ". Will now attempt for: " + placementID);
             
                isAdEmpty = adPublisher.GetAvailableAdsAtPlacement(placementID) <= 0;
                
                ValleRia.Logging.Logger.Debug("Is there an ad for placement: " + placementID + " to display: " + !isAdEmpty);

                if (isAdEmpty)
                {
                    return new NullAction();
                }
            }

            var adPlacement = adPublisher.GetAdPlacement(placementID);
            var filter = new StandardGlobalAdFilter();

            if (!filter.AllowAds(adPlacement))
            {
                ValleRia.Logging.Logger.Info("The global ad filter did not allow the ad at " + placementID + " to play.");
                return new NullAction();
            }

            // The placement is decided at this point, and the lambda below captures both it and
            // isRewarded.
            bool isRewarded = placementID == "ForcedVideoEnergyReward";

            // Runs the ad only when a connection is found. Otherwise it logs a debug message.
            return ActionFactory.CreateSilentConnectionBasedAction(
                new DelegateAction( () => {

                    if (!isRewarded) 
                    {
                        // Non-rewarded placements are displayed directly through the publisher,
                        // while the rewarded one goes through a RewardedAdPlayer.
                        adPublisher.DisplayAdAtPlacement(placementID);
                    } else 
                    {
                        RewardedAdPlayer adPlayer = new RewardedAdPlayer(1, placementID, "ForcedVideoEnergyReward", 2);
                        adPlayer.StartShowing();
                    }
                }),
                new Print("No Internet connection found. Will not display ad: " + placementID, ValleRia.Logging.LogLevel.Debug),
                null
            );

        }

        private IAction GiveFirstGameReward()
        {
            // When executed, collects the InitialInventoryReward resource through the helper.
            return new DelegateAction<string>(ZENLALIALumHelper.Instance.CollectResource, "InitialInventoryReward");
        }

        /// <summary>
        /// Lucky spin tutorial. Each guard logs its reason and returns null: prizes already
        /// collected, a first install older than 2.8.0, the tutorial already seen, too few games
        /// played, or the wheel not spinnable now.
        /// </summary>
        private IAction CheckGetLuckySpinTutorial()
        {
            if (LuckySpinUtils.TotalPrizesCollected > 0)
            {
                ValleRia.Logging.Logger.Debug("LuckySpin tutorial won't play: User has already collected prizes.");
                return null;
            }

            // Don't play the tutorial for players whose first installed version predates the release of LuckySpin
            if (new Version(SW.AppHelper.FirstVersion) < new Version("2.8.0"))
            {
                ValleRia.Logging.Logger.Debug("LuckySpin tutorial won't play: First installed version (" + SW.AppHelper.FirstVersion + ") is lower than 2.8.0");
                return null;
            }

            if (GetTutorialMgr().GetFlag(TutorialSection.LuckySpinPrompt))
            {
                ValleRia.Logging.Logger.Debug("LuckySpin tutorial won't play: User has already seen it.");
                return null;
            }

            if (!UserPlayedEnoughToLearnAboutLuckySpin())
            {
                ValleRia.Logging.Logger.Debug("LuckySpin tutorial won't play: Not enough games played");
                return null;
            }

            var luckySpinStateProvider = Application.ServicesByType.GetService<LuckySpinStateMgr>();

            if (!luckySpinStateProvider.CanSpinNow)
            {
                ValleRia.Logging.Logger.Debug("LuckySpin tutorial won't play: The wheel is not availble to spin now");
                return null;
            }

            return GetLuckySpinTutorial();
        }

        private IAction CheckGetProfileTutorial()
        {
            // The profile tutorial is offered once, after enough quick games.
            if (GetTutorialMgr().GetFlag(TutorialSection.ProfilePanelPrompt))
            {
                return null;
            }

            if (UserPlayedEnoughToLearnAboutProfilePanel())
            {
                return GetProfilePanelTutorial();
            }

            return null;
        }

        /// <summary>
        /// Energy upsell shown when the count of times energy reached zero matches one of the
        /// configured counts and that count's per-user flag is unset. For example, with configured
        /// counts 1, 2 and 4, a counter of 2 tries the generator upsell first and a counter of 1
        /// tries the monthly pass first. Whichever promo is used, the flag for that count is set
        /// before it is shown.
        /// </summary>
        private IAction CheckGetEnergyPromoUpsell(IPlaySessionInfoProvider _sessionInfo)
        {
            if (_sessionInfo.CurrentState != PlaySessionState.Complete)
            {
                return new NullAction();
            }

            Vars vars = Vars.i;
            List<int> atEmptyCountList = new List<int>(vars.GetIntArray("energy_purchase_upsell_show_after_energy_empty"));

            IEnergyStatsProvider energyStatsProvider = Application.ServicesByType.GetService<IEnergyStatsProvider>();
            int counter = energyStatsProvider.TimesEnergyReachedZero;

            string flag = String.Format("times_energy_reached_zero_{0}", counter);

            IPerUserFlagMgr flagMgr = Application.ServicesByType.GetService<IPerUserFlagMgr>();

            // The flag name embeds the counter, so each configured count can trigger at most once
            // per user.
            if (atEmptyCountList.Contains(counter) && !flagMgr.GetFlag(flag))
            {
                // Invert: 2, 4... Generator, 1, 3, 5 Monthly pass, and the opossite one if suitable candidate is available
                bool showGeneratorUpsell = (counter % 2) == 0;
                // If the preferred upsell yields nothing, the other kind is tried.
                IAction energyPromo = GetEnergyPromo(showGeneratorUpsell);

                if (NullAction.ActionIsNull(energyPromo)) 
                {
                    energyPromo = GetEnergyPromo(!showGeneratorUpsell);
                }

                if (NullAction.ActionIsNull(energyPromo)) 
                {
                    return energyPromo;
                }

                return new SequencialCompositeAction(
                    ActionFactory.SetUserFlagTrue(flag),
                    energyPromo
                );
            }

            return new NullAction();
        }

        /// <summary>
        /// Both upsell panels use the guided_flow source.
        /// </summary>
        private IAction GetEnergyPromo(bool _showGenerator)
        {
            if (_showGenerator)
            {
                return ShopActionFactory.CreateShowEnergyGeneratorUpsellPanel(null, "guided_flow", null);
            }

            return ShopActionFactory.CreateShowMonthlyPassUpsellPanel(null, "guided_flow", null);
        }

        #endregion Actions

        #region StandardFTUE

        /// <summary>
        /// Stats panel tutorial. A one-time action pack makes the stats panel hide the blocking
        /// overlay when it becomes ready. The screen is blocked while the sprocket speaks for three
        /// seconds. The hand then moves to the stats icon, a transparent block leaves that icon
        /// reachable, and the tap hint shows before the flag is set.
        /// </summary>
        private IAction GetStatsPanelTutorial()
        {
            var action = new SequencialCompositeAction(
                ActionFactory.CreateSetActionPackOnce( "MinigameStats",
                    new PanelActions() {
                       OnReady = new SequencialCompositeAction(
                                ActionFactory.CreateHideBlockingOverlay()
                        )
                    }
                ),
            
                ActionFactory.CreateInvisibleBlocking(),

                TutorialHandActionFactory.GetCreateHand(),


                SprocketActionFactory.CreateShowTutorialSprocket("tutorial_stats_panel_prompt", false),

                new Delay(3f),

                TutorialHandActionFactory.GetShowHand("StatsIconSprite"),

                SprocketActionFactory.CreateHideTutorialSprocket(),

                ActionFactory.CreateHideBlockingOverlay(),
                GetTransparentBlock("StatsIconSprite"),

                TutorialHandActionFactory.GetShowTap(),

                ActionFactory.CreateUpdateTutorialFlag(TutorialSection.StatsPanelPrompt)
            );

            return action;
        }

        private IAction GetLuckySpinTutorial()
        {
            // Lucky spin tutorial. The panel's one-time OnReady hides the blocking overlay 0.2 s
            // after the panel is ready. The sprocket speaks for four seconds, the hand points at
            // the wheel, and after the focus step the hand is hidden after a further 1.5 s.
            var action = new SequencialCompositeAction(
                // Adds the "OnReady" actions to the predefined panel, for when the panel is actually opened
                ActionFactory.CreateSetActionPackOnce( "LuckySpinPanel", 
                        new PanelActions() {
                            OnReady = DelayedActions.Create(
                                ActionFactory.CreateHideBlockingOverlay(),
                                0.2f
                            )
                    }
                ),
                ActionFactory.CreateInvisibleBlocking(),

                TutorialHandActionFactory.GetCreateHand(TutorialHand.Orientation.Right, 0f, default(Vector3), null),

                SprocketActionFactory.CreateShowTutorialSprocket("tutorial_lucky_spin_prompt", false),
                new Delay(4f),

                TutorialHandActionFactory.GetShowHand("wheel", 0.2f, 0.3f),
                TutorialHandActionFactory.GetShowTap(),

                SprocketActionFactory.CreateHideTutorialSprocket(),

                ActionFactory.CreateHideBlockingOverlay(),

                // UpdateTutorialFlag should be executed when the hand is shown and properly placed, not before because if the user clicks quickly (before the hand is shown) the wheel won't spin
                ActionFactory.CreateUpdateTutorialFlag(TutorialSection.LuckySpinPrompt),

                // Should be *after* UpdateTutorialFlag, so the sprocket displays properly (after the previous dialog has closed)
                StandardFTUE.GetFocusOnLuckySpinButton(),

                new Delay(1.5f),

                TutorialHandActionFactory.GetHideHand(),

                ActionFactory.CreateHideBlockingOverlay()
            );

            return action;
        }

        private IAction GetProfilePanelTutorial()
        {
            // Profile tutorial with the same shape as the stats one. The panel's ready action
            // hides the overlay, and the sprocket speaks for four seconds before the hand points
            // at the player frame. The flag is set last, after the profile button focus and the
            // tap hint.
            var action = new SequencialCompositeAction(
                ActionFactory.CreateSetActionPackOnce("ProfilePanel",
                        new PanelActions() {
                            OnReady = ActionFactory.CreateHideBlockingOverlay()
                    }
                ),

                ActionFactory.CreateInvisibleBlocking(),

                TutorialHandActionFactory.GetCreateHand(),

                SprocketActionFactory.CreateShowTutorialSprocket("tutorial_profile_panel_prompt", false),

                new Delay(4f),

                TutorialHandActionFactory.GetShowHand("PlayerFrameSprite"),

                SprocketActionFactory.CreateHideTutorialSprocket(),


                ActionFactory.CreateHideBlockingOverlay(),

                StandardFTUE.GetFocusOnProfileButton(),

                TutorialHandActionFactory.GetShowTap(),

                ActionFactory.CreateUpdateTutorialFlag(TutorialSection.ProfilePanelPrompt)
            );

            return action;
        }
        

        private IAction GetGotoMainMenu()
        {
            // Opens the MainMenu scene. Used after a successful Facebook connect from the daily
            // boost upsell.
            return ActionFactory.CreateOpenScene("MainMenu");
        }

        private IAction GetTransparentBlock(string _item)
        {
            // Same overlay call as the duplicator focus, but with its third argument true.
            return ActionFactory.CreateShowBlockingOverlay(_item, true, true, Interpolation.type.SineOut);
        }
        #endregion StandardFTUE

        #region Validations

        private bool UserHasFinishedAtLeastOneDailyBoost
        {
            get
            {
                // True once the first daily boost session is no longer flagged as the first ever.
                return !Application.ServicesByType.GetService<ILastDailyBoostDateProvider>().IsFirstDailyBoostSessionEver;
            }
        }

        private bool UserHasUnlockedQuickGame
        {
            get { return ZENLALIALumHelper.Instance.IsFeatureUnlocked("SingleGameMode"); }
        }

        private bool UserCanUnlockQuickGame
        {
            get
            {
                // Tokens equal to the cost count as affordable.
                return (ZENLALIALumHelper.Instance.GetPlayerTokens() >= ZENLALIALumHelper.Instance.GetUnlockCost("SingleGameMode"));
            }
        }

        private bool UserShouldUnlockQuickGame
        {
            get
            {
                // True only when a daily boost has been finished, quick game is still locked, and
                // the user can afford to unlock it.
                var hasFinishedAtLeastOneDailyBoost = UserHasFinishedAtLeastOneDailyBoost;
                var hasNotUnlockedQuickGame = !UserHasUnlockedQuickGame;
                var canUnlockQuickGame = UserCanUnlockQuickGame;

                if (hasFinishedAtLeastOneDailyBoost && hasNotUnlockedQuickGame && canUnlockQuickGame)
                    return true;

                return false;
            }
        }

        private bool UserShouldSeePetbotIntro
        {
            get
            {
                return UserOwnsPetbotForTutorial && !GetTutorialMgr().GetFlag(TutorialSection.PetbotPanelPrompt);
            }
        }

        // Only 1 petbot is used as reference for the tutorial
        private bool UserOwnsPetbotForTutorial
        {
            get
            {

                // Checks ownership of the single reference petbot ID from FTUEConsts.
                return Luminus.Instance.UserHasResource(FTUEConsts.TUTORIAL_PETBOT_FULL_ID);
            }
        }

        private bool UserOwnsPetbotRank(string _perkID, int _rank)
        {
            // Converts the perk and rank into the resource name used for ownership.
            string rankName = PerkUtils.GetPerkNameByRank(_perkID, _rank);
            return Luminus.Instance.UserHasResource(rankName);
        }

        private bool UserShouldUnlockPetbot(string _perkID)
        {
            // Only the TimeExtraSecondsEnd perk gets the unlock tutorial. Every other perk returns
            // false.
            if (_perkID != "TimeExtraSecondsEnd")
            {
                return false;
            }

            PerkStateHelper helper = Application.ServicesByType.GetService<PerkStateHelper>();
            // Also requires that the perk is available to unlock manually and that the unlock
            // tutorial flag is unset.
            return helper.IsPerkAvailableToUnlockManually(_perkID) && !GetTutorialMgr().GetFlag(TutorialSection.PetbotUnlock);
        }

        private bool UserShouldAddPetbotToInventory(string _perkID)
        {
            // Needs the inventory tutorial flag unset and an owned rank above 0 for the perk.
            return !GetTutorialMgr().GetFlag(TutorialSection.PetbotInventory) && StateProvider.GetOwnedPerkRank(_perkID) > 0;
        }

        private bool UserShouldSeePetbotOutro
        {
            get
            {
                return !GetTutorialMgr().GetFlag(TutorialSection.PetbotOutro);
            }
        }

		private int TotalQuickGameSessions {
			get {
				// Both this and TotalQuickGamesPlayed read QuickGameSessionsComplete from the
				// historical metrics provider.
				return Application.ServicesByType.GetService<IHistoricalMetricsProvider>().QuickGameSessionsComplete;
			}
		}

		private int TotalQuickGamesPlayed {
			get
            {
				return Application.ServicesByType.GetService<IHistoricalMetricsProvider>().QuickGameSessionsComplete;
            }
		}

		private bool IsCurrentPlaySessionComplete {
			get {
				// Reads the session state from the service locator instead of taking a session
				// argument.
				return Application.ServicesByType.GetService<IPlaySessionInfoProvider>().CurrentState == PlaySessionState.Complete;
			}
		}

        /// <summary>
        /// Returns true only for a completed session whose results report a new level above 1. For
        /// example, going from level 1 to 2 gives _level = 2 and true. In every other case, _level
        /// is -1 or the reached level and the result is false.
        /// </summary>
        private bool ShouldShowLevelUp(IPlaySessionInfoProvider _sessionInfo, GameResultInfo _results, out int _level)
        {
            _level = -1;

            if (_sessionInfo.CurrentState == PlaySessionState.Complete)
            {
                if (_results.HasNewLevel)
                {
                    _level = _results.LevelDevelopment.Second;
                    return (_level > 1); // Starting at level 2, level up is possible
                }
            }

            return false;
        }

        /// <summary>
        /// No completion check here. The first result with a new level wins, and its level is
        /// returned. For example, results where only the second one levels up to 5 give 5.
        /// </summary>
        private bool ShouldShowLevelUp(IList<GameResultInfo> _results, out int _newLevel)
        {
            foreach (GameResultInfo result in _results)
            {
                if (result.HasNewLevel)
                {
                    _newLevel = result.LevelDevelopment.Second;
                    return true;
                }
            }

            _newLevel = -1;
            return false;
        }

        /// <summary>
        /// Account prompt 1 needs its flag unset, a daily boost available, and at least 9 completed
        /// quick games. For example, 8 games gives false.
        /// </summary>
        private bool ShouldShowPromptForAccountOrDailyBoost1()
        {
            if (GetTutorialMgr().GetFlag(TutorialSection.CreateAccountPrompt1))
            {
                return false;
            }

            if (!Application.ServicesByType.GetService<IDailyBoostAvailabilityProvider>().IsDailyBoostAvailable)
            {
                return false;
            }

            if (TotalQuickGamesPlayed < 9)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Account prompt 2 needs its flag unset, a completed session, and at least 30 completed
        /// quick games. Daily boost availability is not checked.
        /// </summary>
        private bool ShouldShowPromptForAccountOrDailyBoost2(IPlaySessionInfoProvider _sessionInfo)
        {
            if (GetFlag(TutorialSection.CreateAccountPrompt2))
            {
                return false;
            }

            if (_sessionInfo.CurrentState != PlaySessionState.Complete)
            {
                return false;
            }

            if (TotalQuickGamesPlayed < 30)
            {
                return false;
            }

            return true;
        }

        private bool IsConnectedOnFacebook
        {
            get
            {
                // Asks Luminus whether the facebook auth method is active right now.
                return Luminus.Instance.IsAuthMethodActive("facebook");
            }
        }

        private bool WasEverConnectedOnFacebook
        {
            get
            {
                // Connected now or at some point in the past
                return IsConnectedOnFacebook || Luminus.Instance.GetPastAuthMethods().Any(item => item.Method == "facebook");
            }
        }

        private bool HasJustReachedZeroAfterJustPurchasingEnergyRefill
        {
            get
            {
                // Reads the flag straight from the energy stats provider each time.
                IEnergyStatsProvider statsProvider = Application.ServicesByType.GetService<IEnergyStatsProvider>();

                return statsProvider.HasJustReachedZeroAfterJustPurchasingEnergyRefill;
            }
        }

        /// <summary>
        /// Targets players whose first install was between 2.0.0 and 2.0.2 inclusive and who have
        /// not yet seen the notice. For example, 2.0.1 gives true and 2.1.0 gives false.
        /// </summary>
        public bool ShouldShowDailyBoostUpsellNoticeForOldPlayers
        {
            get
            {
                if (GetTutorialMgr().GetFlag(TutorialSection.DailyBoostUpsellNoticeForOldPlayers))
                {
                    return false;
                }

                Version minVersion = new Version("2.0.0");
                Version maxVersion = new Version("2.0.2");

                Version firstVersion = new Version(SW.AppHelper.FirstVersion);
                return (firstVersion >= minVersion && firstVersion <= maxVersion);
            }
        }

        // BEGIN VALIDATION METHODS

        private bool UserPlayedEnoughToLearnAboutStats()
        {
            // Thresholds come from the condition provider. Each check uses >=, so reaching the
            // minimum exactly is enough.
            return TotalQuickGamesPlayed >= m_condProvider.MinGamesForStatsTutorial;
        }

        private bool UserPlayedEnoughToLearnAboutLuckySpin()
        {
            return TotalQuickGamesPlayed >= m_condProvider.MinGamesForLuckySpinPrompt;
        }

        private bool UserPlayedEnoughToLearnAboutProfilePanel()
        {
            return TotalQuickGamesPlayed >= m_condProvider.MinGamesForProfileTutorial;
        }

        private bool UserPlayedEnoughToPromptSurvey()
        {
            return TotalQuickGamesPlayed >= m_condProvider.MinGamesForSurveyPrompt;
        }

        private bool UserHasCompletedAction(string _actionID)
        {
            // Checks an action ID against the storage flag helper.
            StorageFlagHelper helper = Application.ServicesByType.GetService<StorageFlagHelper>();
            return helper.CheckFlag(_actionID);
        }

        // END VALIDATION METHODS

        #endregion Validations

        #region Helpers

        private IPerkStateProvider StateProvider
        {
            get
            {
                // The perk providers are looked up from the service locator on every access.
                return Application.ServicesByType.GetService<IPerkStateProvider>();
            }
        }

        private IPerkInfoProvider InfoProvider
        {
            get
            {
                return Application.ServicesByType.GetService<IPerkInfoProvider>();
            }
        }

        private bool GetFlag(TutorialSection _section)
        {
            // Shorthand for a tutorial flag read through the tutorial manager.
            return GetTutorialMgr().GetFlag(_section);
        }

        private ITutorialMgr GetTutorialMgr()
        {
            return Application.ServicesByType.GetService<ITutorialMgr>();
        }

        private IFTUEProvider FTUE
        {
            get
            {
                // Fetched fresh on every use, so the FTUE provider must be registered before any
                // hook runs.
                return Application.ServicesByType.GetService<IFTUEProvider>();
            }
        }

        #endregion Helpers

        #region IEventReceiver

        /// <summary>
        /// Fired for panel events once the listener is registered. Any panel opening or closing
        /// hides the tutorial hand by executing the action immediately rather than returning it.
        /// </summary>
        public void notify(ValleRia.Events.Event _event)
        {
            if (_event.type == "PanelClosed" || _event.type == "PanelOpened")
            {
                TutorialHandActionFactory.GetHideHand().Execute();
            }
        }

        #endregion
    }
}
