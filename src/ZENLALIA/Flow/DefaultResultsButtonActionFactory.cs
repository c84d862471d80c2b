/*
 * Builds the results-screen button actions for quick games, daily boosts and custom workouts.
 * SetButtonActionConfig must be called before any Create method, because each one reads the
 * session mode and state from m_config. Back, forward, abort and final actions lead either to
 * scene loads or to the config's restart, continue and exit callbacks. The attribute actions set
 * the forward button's label and energy cost. The quick-game replay checks energy, relaxed-mode
 * access and premium vouchers before restarting, and a finished custom workout may show an ad
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Brimenex.Resources;

using ValleRia.Actions;
using ValleRia.Events;

namespace ZENLALIA.Flow
{
    public class DefaultResultsButtonActionFactory : IResultsButtonActionFactory
    {
        /// <summary>
        /// Marks an action that was replaced by a relaxed-mode upsell, so
        /// CheckWrapWithPremiumAccess returns it unchanged instead of stacking a second upsell.
        /// </summary>
        private const string TAG_NOT_ENOUGH_VOUCHERS = "not_enough_vouchers";
        private ButtonActionFactoryConfig m_config;
        private IList<string> m_minigames;
        /// <summary>
        /// Kept apart from the composite filter so that CheckWrapWithAd can report finished ad
        /// attempts to it directly.
        /// </summary>
        private LimitPerSessionAdEligibilityFilter m_adLimitFilter;
        private IAdEligibilityFilter m_adCompositeFilter;
        
        public DefaultResultsButtonActionFactory(IList<string> _minigames)
        {
            m_minigames = _minigames;

            m_adLimitFilter = new LimitPerSessionAdEligibilityFilter(1);
            // An ad is allowed only when both the per-session limit filter and the app-wide
            // IAdEligibilityFilter service allow it.
            m_adCompositeFilter = new AndEligibilityFilter(m_adLimitFilter, ValleRia.Application.ServicesByType.GetService<IAdEligibilityFilter>());
        }

        /// <summary>
        /// Convenience overload for a single minigame, wrapped in a one-element list.
        /// </summary>
        public DefaultResultsButtonActionFactory(string _minigame) : this(new List<string>{ _minigame })
        {
        }

        public void SetButtonActionConfig(ButtonActionFactoryConfig _config)
        {
            m_config = _config;
        }
        
        /// <summary>
        /// A quick game can always go back. Daily boosts and custom workouts get a back action only
        /// once complete and return null while ongoing. Any other mode gets a NullAction rather
        /// than null.
        /// </summary>
        public IAction CreateBackBtnAction()
        {
            switch (m_config.InfoProvider.SessionMode)
            {
                case PlaySessionMode.QuickGame:
                    return CreateAbortBtnAction();
                
                case PlaySessionMode.DailyBoost:
                    if (m_config.InfoProvider.CurrentState == PlaySessionState.Complete)
                        return CreateAbortBtnAction();
                    else
                        return null;

                case PlaySessionMode.CustomWorkout:
                    if (m_config.InfoProvider.CurrentState == PlaySessionState.Complete)
                        return CreateAbortBtnAction();
                    else
                        return null;

                default:
                    return new NullAction();
            }
        }

        /// <summary>
        /// For modes not listed, it falls through to a NullAction.
        /// </summary>
        public IAction CreateForwardBtnAction()
        {
            PlaySessionMode sessionMode = m_config.InfoProvider.SessionMode;
            switch (sessionMode)
            {
                case PlaySessionMode.QuickGame:
                    return GetQuickGameForwardBtnAction(m_config.InfoProvider);

                case PlaySessionMode.DailyBoost:
                    return GetDailyBoostForwardBtnAction(m_config.InfoProvider.CurrentState);

                case PlaySessionMode.CustomWorkout:
                    return GetCustomWorkoutForwardBtnAttrAction(m_config.InfoProvider.CurrentState, sessionMode);
            }

            return new NullAction();
        }
        
        public IAction CreateFinalButtonAction()
        {
            return ActionFactory.CreateOpenScene("MainMenu");
        }

        /// <summary>
        /// The target scene depends on the mode, and loading gears are shown before the scene
        /// opens. An unlisted mode leaves method null and yields a NullAction.
        /// </summary>
        public IAction CreateAbortBtnAction()
        {
            IAction method = null;
            switch (m_config.InfoProvider.SessionMode)
            {
                case PlaySessionMode.QuickGame:
                    method = ActionFactory.CreateOpenScene("FreePlayMenuScene");
                    break;

                case PlaySessionMode.DailyBoost:
                    method = ActionFactory.CreateOpenScene("MainMenu");
                    break;

                case PlaySessionMode.CustomWorkout:
                    method = ActionFactory.CreateOpenScene("MainMenu");
                    break;
            }

            if (method != null) {
                return new SequencialCompositeAction(
                    ActionFactory.CreateShowLoadingGears(),
                    method
                );
            }
            else {
                return new NullAction();
            }
        }

        private IAction GetQuickGameForwardBtnAction(IPlaySessionInfoProvider _sessionInfo)
        {
            // The replay checks are deferred: energy, vouchers and feature access are read when
            // the button is pressed, not when the action is built.
            return new DelegateAction<IPlaySessionInfoProvider>(CheckWrapQuickGameForwardAction, _sessionInfo);
        }

        /// <summary>
        /// Runs at button press. The core retry records play-again analytics and then spends energy
        /// to restart. It is wrapped in voucher consumption, run alongside adding a relaxed-mode
        /// voucher, and then passed through the relaxed-mode and premium checks. m_minigames[0]
        /// needs a non-empty list.
        /// </summary>
        private void CheckWrapQuickGameForwardAction(IPlaySessionInfoProvider _sessionInfo)
        {
            DelegateAction<IPlaySessionInfoProvider> registerRestartAnalyticsAction = new DelegateAction<IPlaySessionInfoProvider>(ZENLALIAAnalytics.instance.PlayAgain, _sessionInfo);
            
            ResourceCollection energyCost = GetEnergyCostForSession(m_minigames);
            int energyToTake = energyCost.GetResourceCount("energy");
            int energy = ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().Energy;

            // If the energy is spent, this runs CreateRestart; otherwise it runs the NullAction.
            // The joined minigame names go in as the last argument.
            EnergyConsumingAction consumeEnergyAction = new EnergyConsumingAction(
                energyToTake,
                CreateRestart(),
                new NullAction(),
                string.Join(",", m_minigames.ToArray())
                );

            IAction retryMethod = new DelegateAction(() => {
                registerRestartAnalyticsAction.Execute();
                consumeEnergyAction.Execute();
            });

            // The relaxed-mode check wraps first, so when it already returns a tagged upsell, the
            // premium check passes that through untouched.
            IAction fullAction = CheckWrapWithPremiumAccess(CheckWrapWithRelaxedMode(new ConcurrentCompositeAction(
                ActionFactory.GetAddVoucher(GameFeature.RelaxedMode),
                WrapWithVoucherConsumption(retryMethod)
            ), m_minigames[0]));

            // With no energy cost the action runs directly. For example, a cost of 3 with 2 energy
            // shows the energy panel and records the play-again event but does not restart.
            if (energyToTake > 0) {
                if (energy < energyToTake) {
                    new SequencialCompositeAction(
                        registerRestartAnalyticsAction,
                        ActionFactory.CreateShowEnergyPanel("PlayAgainNoEnergy:" + m_minigames[0])
                        ).Execute();
                }
                else {
                    fullAction.Execute();
                }
            }
            else {
                fullAction.Execute();
            }
        }

        /// <summary>
        /// An ongoing daily boost continues; in any other state it exits, with no ad check.
        /// </summary>
        private IAction GetDailyBoostForwardBtnAction(PlaySessionState _state)
        {
            if (_state == PlaySessionState.Ongoing) {
                return CreateContinue();
            }
            else {
                return CreateExit();
            }
        }

        /// <summary>
        /// An ongoing workout continues. A finished one exits, possibly after an ad chosen by
        /// CheckWrapWithAd.
        /// </summary>
        private IAction GetCustomWorkoutForwardBtnAttrAction(PlaySessionState _state, PlaySessionMode _mode)
        {
            if (_state == PlaySessionState.Ongoing) {
                return CreateContinue();
            }
            else {
                return CheckWrapWithAd(_mode, CreateExit());
            }
        }
        
        public IAction CreateForwardBtnAttributesAction()
        {
            switch (m_config.InfoProvider.SessionMode)
            {
                case PlaySessionMode.QuickGame:
                    return GetQuickGameForwardBtnAttrAction();
                case PlaySessionMode.DailyBoost:
                    return GetDailyWorkoutForwardBtnAttrAction(m_config.InfoProvider);
                case PlaySessionMode.CustomWorkout:
                    return GetCustomWorkoutForwardBtnAttrAction(m_config.InfoProvider);
            }

            return new NullAction();
        }

        public IAction CreateFinalButtonAttrAction()
        {
            return new SetForwardButtonAttributesAction(TextManager.Translate("msgCompositeResultsComplete"));
        }

        /// <summary>
        /// The label is the replay text, plus the formatted cost_postfix and a space when the
        /// energy cost is above zero. For example, a cost of 5 formats 5 into cost_postfix. The
        /// same cost collection goes to the button.
        /// </summary>
        private IAction GetQuickGameForwardBtnAttrAction()
        {
            string buttonText = TextManager.Translate("msgReplayGame");

            ResourceCollection cost = GetEnergyCostForSession(m_minigames);
            int energyCost = cost.GetResourceCount("energy");
            if (energyCost > 0) {
                string c = string.Format(TextManager.Translate("cost_postfix"), energyCost);
                buttonText += c + " ";
            }

            return new SetForwardButtonAttributesAction(buttonText, cost);
        }

        /// <summary>
        /// The label reads "see results" on the last game and "next game" otherwise. The energy
        /// cost is appended the same way as for a quick game.
        /// </summary>
        private IAction GetDailyWorkoutForwardBtnAttrAction(IPlaySessionInfoProvider _provider)
        {
            string buttonText = _provider.IsAtLastGame ? TextManager.Translate("msgCompositeSeeResults") : TextManager.Translate("msgNextGame");

            ResourceCollection cost = GetEnergyCostForSession(m_minigames);
            int energyCost = cost.GetResourceCount("energy");
            if (energyCost > 0) {
                string c = string.Format(TextManager.Translate("cost_postfix"), energyCost);
                buttonText += c + " ";
            }

            return new SetForwardButtonAttributesAction(buttonText, cost);
        }

        /// <summary>
        /// Custom workouts always report an energy cost of zero without asking the cost provider.
        /// </summary>
        private IAction GetCustomWorkoutForwardBtnAttrAction(IPlaySessionInfoProvider _provider)
        {
            String key = _provider.IsAtLastGame ? "msgCompositeSeeResults" : "msgNextGame";
            string buttonText = TextManager.Translate(key);

            return new SetForwardButtonAttributesAction(buttonText, new ResourceCollection("energy", 0));
        }

        /// <summary>
        /// Eligibility and placement come from the config's current mode and state, and _mode is
        /// used only when reporting completion to the limit filter. The placement is looked up even
        /// when no ad is shown.
        /// </summary>
        private IAction CheckWrapWithAd(PlaySessionMode _mode, IAction _action)
        {
            IAdPlacementProvider adPlacementProvider = ValleRia.Application.ServicesByType.GetService<IAdPlacementProvider>();
            string placementName = adPlacementProvider.GetPlacementBySessionMode(m_config.InfoProvider.SessionMode);

            if (m_adCompositeFilter.AllowAd(m_config.InfoProvider.SessionMode, m_config.InfoProvider.CurrentState))
            {
                ShowAdAction showAdAction = new ShowAdAction(placementName);

                // A one-time listener reports to the limit filter when the ad action completes,
                // which is how the per-session count advances.
                EventReceiver<ActionComplete>.ListenOnce(showAdAction, (ActionComplete) => {
                    m_adLimitFilter.HandleAdAttemptComplete(_mode);
                });

                return StandardActionFactory.CreateSequentialComposite(
                    showAdAction,
                    _action
                    );
            }
            else
            {
                return _action;
            }
        }

        /// <summary>
        /// Only relaxed-difficulty sessions without relaxed-mode access are redirected. The
        /// original action is passed into the upsell panel twice and tagged with
        /// TAG_NOT_ENOUGH_VOUCHERS.
        /// </summary>
        private IAction CheckWrapWithRelaxedMode(IAction _action, string _minigame)
        {
            if (m_config.InfoProvider.DifficultyType == PlayDifficultyType.Relaxed
                && !HasAccessToFeature(GameFeature.RelaxedMode)) {
                return new TagAction(TAG_NOT_ENOUGH_VOUCHERS, ShopActionFactory.CreateShowRelaxedUpsellPanel(
                    RelaxedUpsellPanel.UpsellFocus.PurchaseWithVideoTrial,
                    _minigame,
                    _action,
                    _action, null, null, null
                ));
            }

            return _action;
        }

        /// <summary>
        /// If the session needs premium vouchers and the player owns fewer than needed, the action
        /// is replaced by a tagged premium upsell panel. Otherwise it is returned as is.
        /// </summary>
        private IAction CheckWrapWithPremiumAccess(IAction _action)
        {
            if (TagAction.IsTagAction(_action, TAG_NOT_ENOUGH_VOUCHERS)) {
                return _action;
            }

            IDictionary<GameFeature, int> vouchersToSpend = PlaySessionUtils.GetNeededVouchersToPlaySession(m_config.InfoProvider);
            int vouchersToConsume = vouchersToSpend[GameFeature.PremiumContent];

            if (vouchersToConsume > 0) {
                AbstractVoucherMgr voucherMgr = ValleRia.Application.ServicesByType.GetService<AbstractVoucherMgr>();
                int totalPremiumVouchers = voucherMgr.GetTotalVouchers(GameFeature.PremiumContent);
                if (totalPremiumVouchers < vouchersToConsume) {
                    return new TagAction(TAG_NOT_ENOUGH_VOUCHERS, ShopActionFactory.CreateShowEternalHeartUpsellPanel(
                            EternalHeartUpsellPanel.UpsellFocus.Premium,
                            null,
                            "Results_PlayAgain",
                            null,
                            null
                    ));
                }
            }

            return _action;
        }

        /// <summary>
        /// Defers the voucher check until execution, then lets PlaySessionUtils decide whether to
        /// consume vouchers and run _action.
        /// </summary>
        private IAction WrapWithVoucherConsumption(IAction _action)
        {
            return new DelegateAction(() => {
                PlaySessionUtils.CheckConsumeVouchersInQuickGame(m_config.InfoProvider, _action);
            });
        }

        /// <summary>
        /// Asks the cost service each call, for the config's current mode and the given minigames,
        /// and packs the result as an "energy" resource.
        /// </summary>
        private ResourceCollection GetEnergyCostForSession(IList<string> _minigames)
        {
            int energyCost = ValleRia.Application.ServicesByType.GetService<IRealEnergyCostProvider>().GetEneryCostForSession(m_config.InfoProvider.SessionMode, _minigames);
            return new ResourceCollection("energy", energyCost);
        }

        private bool HasAccessToFeature(GameFeature _feature)
        {
            return ValleRia.Application.ServicesByType.GetService<IFeatureAccessProvider>().IsFeatureAccessible(_feature);
        }
        
        private IAction CreateRestart()
        {
            // Add a small delay to make sure loading gears are visible until the level unloads and loads
            return new SequencialCompositeAction(
                ActionFactory.CreateShowLoadingGears(),
                ActionFactory.CreateDelay(2),
                StandardActionFactory.CreateDelegate(m_config.RestartCallback)
                );
        }

        private IAction CreateContinue()
        {
            return StandardActionFactory.CreateDelegate(m_config.ContinueCallback);
        }

        private IAction CreateExit()
        {
            // Like the continue and restart actions, this only invokes the config callback; the
            // callback decides what happens next.
            return StandardActionFactory.CreateDelegate(m_config.ExitCallback);
        }
    }
}
