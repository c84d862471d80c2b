/*
 * Turns promo-event action IDs and their string parameters into runnable IActions. CreateAction
 * matches the ID to a private builder, and each builder reads its arguments from the parameter
 * list by position. Some builders read parameters when the action is built, and others only when
 * it runs. Each action that is built is wrapped with a delegate that logs the ID and parameters.
 * Empty or unknown IDs yield a NullAction, and the panels opened from here report "promo_event" as
 * their referrer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using ValleRia.Actions;
using ValleRia.Application;
using ValleRia.Collections;
using ValleRia.Logging;
using ValleRia.Utils.String;

using Brimenex.GameMetrics;

namespace ZENLALIA.Flow  {
    /// <summary>
    /// Stateless; every member is static and each call to CreateAction returns a new action graph,
    /// so results can be built and run independently.
    /// </summary>
    public static class PromoEventActionFactory
    {
        #region Constants

        /// <summary>
        /// These IDs are compared in CreateAction by exact, case-sensitive string match; a spelling
        /// or case difference makes the ID unknown and produces a logged NullAction.
        /// </summary>
        public const string ACTION_OPEN_URL = "open_url";

        public const string ACTION_OPEN_SCENE = "open_scene";

        public const string ACTION_SHOW_PANEL = "show_panel";

        public const string ACTION_OPEN_APP_STORE = "open_app_store";

        public const string ACTION_START_QUICK_GAME = "start_quickgame";

        public const string ACTION_START_WORKOUT = "start_workout";

        public const string ACTION_START_DAILYBOOST = "start_dailyboost";

        public const string ACTION_ENABLE_USER_FLAG = "enable_user_flag";

        public const string ACTION_ACTIVATE_OFFER = "activate_offer";

        public const string ACTION_REFILL_ENERGY = "refill_energy";

        public const string ACTION_ADD_ENERGY = "add_energy";

        public const string ACTION_UPDATE_LOCAL_STORAGE = "update_local_storage";

        public const string ACTION_COLLECT_RESOURCE = "collect_resource";

        /// <summary>
        /// The five metric IDs share one builder and differ only in the MetricModifyAction passed
        /// to it; all expect the metric key in the first parameter and the value in the second.
        /// </summary>
        public const string ACTION_LUMINUS_METRIC_ADD = "add_metric";

		public const string ACTION_LUMINUS_METRIC_SUBTRACT = "subtract_metric";

		public const string ACTION_LUMINUS_METRIC_REPLACE = "replace_metric";

        public const string ACTION_LUMINUS_METRIC_REPLACE_GT = "replace_gt_metric";

		public const string ACTION_LUMINUS_METRIC_REPLACE_LT = "replace_lt_metric";

        public const string ACTION_ANALYTICS_FLOW_EVENT = "send_flow_event";

        public const string ACTION_ANALYTICS_IMPORTANT_EVENT = "send_important_user_event";

        #endregion

        #region Helpers

        /// <summary>
        /// Expects a non-empty ID and a parameter list whose length and order depend on the ID.
        /// Returns a NullAction without logging for a blank ID, a NullAction with an error log for
        /// an unknown ID, and otherwise the wrapped action.
        /// </summary>
        public static IAction CreateAction(string _actionID, IList<string> _params)
        {
            // A whitespace-only ID such as "  " trims to empty and is treated like null, so it
            // never reaches the switch.
            if (null == _actionID || _actionID.Trim() == string.Empty)
            {
                return new NullAction();
            }

            // Stays null when no case matches, which is how the unknown-ID branch below is
            // detected.
            IAction action = null;

            switch (_actionID)
            {
                case ACTION_OPEN_URL:
                    action = OpenURL(_params);
                    break;
                case ACTION_OPEN_SCENE:
                    action = OpenScene(_params);
                    break;
                case ACTION_OPEN_APP_STORE:
                    action = OpenAppStore(_params);
                    break;
                case ACTION_SHOW_PANEL:
                    action = ShowPanel(_params);
                    break;
                case ACTION_START_QUICK_GAME:
                    action = StartQuickGame(_params);
                    break;
                case ACTION_START_WORKOUT:
                    action = StartCustomWorkout(_params);
                    break;
                case ACTION_START_DAILYBOOST:
                    action = StartDailyBoostForced(_params);
                    break;
                case ACTION_ENABLE_USER_FLAG:
                    action = EnableUserFlag(_params);
                    break;
                case ACTION_ACTIVATE_OFFER:
                    action = ActivateUserOffer(_params);
                    break;
                case ACTION_REFILL_ENERGY:
                    action = RefillEnergy(_params);
                    break;
                case ACTION_ADD_ENERGY:
                    action = AddEnergy(_params);
                    break;
                case ACTION_COLLECT_RESOURCE:
                    action = CollectResource(_params);
                    break;
                case ACTION_UPDATE_LOCAL_STORAGE:
                    action = UpdateLocalStorage(_params);
                    break;
				case ACTION_LUMINUS_METRIC_ADD:
					action = UpdateMetric(MetricModifyAction.ADD, _params);
					break;
				case ACTION_LUMINUS_METRIC_SUBTRACT:
					action = UpdateMetric(MetricModifyAction.SUBTRACT, _params);
					break;
				case ACTION_LUMINUS_METRIC_REPLACE:
					action = UpdateMetric(MetricModifyAction.REPLACE, _params);
					break;
                case ACTION_LUMINUS_METRIC_REPLACE_GT:
                    action = UpdateMetric(MetricModifyAction.REPLACE_GT, _params);
                    break;
                case ACTION_LUMINUS_METRIC_REPLACE_LT:
                    action = UpdateMetric(MetricModifyAction.REPLACE_LT, _params);
                    break;
                case ACTION_ANALYTICS_FLOW_EVENT:
                    action = SendFlowEvent(_params);
                    break;
                case ACTION_ANALYTICS_IMPORTANT_EVENT:
                    action = SendImportantUserEvent(_params);
                    break;
            }

            // Builders that reject their input, such as ShowPanel with an unknown name or
            // StartCustomWorkout with the wrong count, still return a Print action rather than
            // null, so they pass this check and are wrapped.
            if (null == action)
            {
                Logger.Error("Cannot create action due to invalid ID: " + _actionID);
                return new NullAction();
            }

            // Only matched actions are wrapped; the blank and unknown cases above return before
            // this point.
            return SafeWrap(action, _actionID, _params);
        }

        /// <summary>
        /// Pairs the built action with a second delegate that logs the action ID and its
        /// parameters, printing "-null-" when the list is null, as the error message for a failed
        /// run.
        /// </summary>
        private static IAction SafeWrap(IAction _action, string _actionID, IList<string> _params)
        {
            return new BaseExceptionBasedDualAction(_action, new DelegateAction(
                delegate {
                    Logger.Error(
                        "Error while executing action: " + _actionID +
                        " with params: " + ((null == _params) ? "-null-" : _params.Dump()));
                }));
        }

        private static IAction OpenURL(IList<string> _params)
        {
            // The URL is read from the list only when the action runs, so an empty list fails at
            // run time rather than during CreateAction.
            return new DelegateAction(
                delegate {
                    UnityEngine.Application.OpenURL(_params[0]);
                });
        }

        private static IAction OpenScene(IList<string> _params)
        {
            // The scene name is read immediately, while CreateAction is still building, not when
            // the action runs.
            return ActionFactory.CreateOpenScene(_params[0]);
        }

        private static IAction OpenAppStore(IList<string> _params)
        {
            // Ignores the incoming parameters and takes the URL from the market-specific setting,
            // then reuses OpenURL so the link is opened the same way as a plain open_url action.
            string appStoreAppUrl = AppCommon.GetMarketSpecificVar("appstore_app_url");
            return OpenURL(new List<string> { appStoreAppUrl });
        }

        private static IAction ShowPanel(IList<string> _params)
        {
            // The first parameter selects the panel by exact name; later parameters are only read
            // by the EternalHeart and Relaxed upsell cases.
            string panelName = _params[0];

            switch (panelName)
            {
                case "EnergyPanel":
                    return ActionFactory.CreateShowEnergyPanel(Referrer);

                case "ProfilePanel":
                    return ActionFactory.CreateShowProfilePanel(Referrer);

                case "PetbotsPanel":
                    return ActionFactory.CreateShowPetbotPanel(Referrer);

                case "RateUsUpsellPanel":
                    // Passes whether the player has rated any app version instead of a referrer.
                    return ActionFactory.CreateShowRateUsUpsellPanel(ZENLALIARateApp.Instance.HasRatedAnyVersion());
                
                case "RelaxedUpsellPanel":
                    return ShowRelaxedUpsell(_params);

                case "SurveyUpsellPanel":
                    return ActionFactory.CreateShowSurveyUpsellPanel(Referrer);

                case "TokensPanel":
                    return ActionFactory.CreateShowTokensPanel(Referrer);

                case "UpgradesPanel":
                    return ActionFactory.CreateShowUpgradesPanel(Referrer);

                case "CreateAccountPanel":
                    return ActionFactory.CreateShowCreateAccountPanel();
                
                case "MeetTheTeamPanel":
                    return ActionFactory.CreateShowMeetTheTeamPanel();

                case "EternalHeartUpsellPanel":
                    // The optional second parameter is parsed case-insensitively, so "energy" or
                    // "ENERGY" both give UpsellFocus.Energy; with only the panel name the focus
                    // defaults to Energy. Enum.Parse throws on a name that is not in the enum, and
                    // this happens while CreateAction is building the action.
                    var kind
                        = (_params.Count > 1)
                            ? (EternalHeartUpsellPanel.UpsellFocus)
                                Enum.Parse(typeof(EternalHeartUpsellPanel.UpsellFocus), _params[1], true)
                            : EternalHeartUpsellPanel.UpsellFocus.Energy;
                    return ShopActionFactory.CreateShowEternalHeartUpsellPanel(kind, _referrer: Referrer);

                case "EnergyExpansionUpsellPanel":
                    return ShopActionFactory.CreateShowEnergyExpansionUpsellPanel(_referrer: Referrer);

                case "EnergyGeneratorUpsellPanel":
                    return ShopActionFactory.CreateShowEnergyGeneratorUpsellPanel(_referrer: Referrer);

                case "MonthlyPassUpsellPanel":
                    return ShopActionFactory.CreateShowMonthlyPassUpsellPanel(_referrer: Referrer);

                case "StatsUpsellPanel":
                    return ShopActionFactory.CreateShowStatsUpsellPanel(_referrer: Referrer);

                default:
                    // An unknown panel name yields an action that logs an error when run, instead
                    // of failing during creation.
                    return new Print("Cannot show panel, ID is invalid: " + panelName, LogLevel.Error);
            }
        }

        /// <summary>
        /// Expects the mini-game ID as the first parameter. The start action is built once here and
        /// shared by both branches below.
        /// </summary>
        private static IAction StartQuickGame(IList<string> _params)
        {
            IAction startGame = ActionFactory.CreateStartQuickGame(_params[0]);
            
            // The composite is assembled only when this delegate runs, so the current-scene check
            // reflects the scene at execution time, not at creation time.
            return new DelegateAction(
                delegate {
                    IAction action = StandardActionFactory.CreateSequentialComposite(
                        new DelegateAction(
                            delegate {
                                // Adds one unit of energy before the game starts, in either
                                // branch.
                                ServicesByType.GetService<IEnergyMgr>().Add(1);
                            }),
                        new PredicateBasedDualAction(
                            delegate {
                                // If the free-play menu is already loaded the game starts
                                // directly; otherwise the loading gears show, a 30 ms delay runs,
                                // the menu scene opens, and the shared start action waits for that
                                // scene's ready trigger.
                                return ZENLALIA.Scenes.Scenes.Instance.CurrentLevelName == "FreePlayMenuScene";
                            },
                            startGame,
                            new SequencialCompositeAction(
                                ActionFactory.CreateShowLoadingGears(),
                                new Delay(TimeSpan.FromMilliseconds(30)),
                                ActionFactory.CreateOpenScene("FreePlayMenuScene"),
                                StandardActionFactory.CreateTriggeredAction(
                                    startGame,
                                    TriggerFactory.CreateSceneReady("FreePlayMenuScene")))));
                    // Hands the composite to Flow to run, so the outer delegate completes without
                    // waiting for it.
                    Flow.Instance.RunAction(action);
                });
        }

        private static IAction StartCustomWorkout(IList<string> _params)
        {
            // A null list gets its own message because the count check and Dump below need a list.
            if (null == _params)
            {
                return new Print(
                    "Cannot create action for starting Custom Workout. Expected 4 games but got null",
                    LogLevel.Debug);
            }

            // Exactly four game IDs are required; with them, energy is refilled and then the
            // workout starts.
            if (4 == _params.Count)
            {
                // The IDs are trimmed first, so [" a", "b ", "c", "d"] becomes ["a", "b", "c",
                // "d"] before it is passed to the workout.
                return new SequencialCompositeAction(
                    new DelegateAction(
                        delegate {
                            ServicesByType.GetService<IEnergyMgr>().Refill();
                        }),
                    ActionFactory.CreateStartCustomWorkout(
                        _params
                            .ToList()
                            .ConvertAll(
                                delegate(string item) { return item.Trim(); })));
            }

            // Any other count, including zero or five, logs the received list at debug level
            // instead of starting anything.
            return new Print(
                "Cannot create action for starting Custom Workout. Expected 4 games but got: " + _params.Dump(),
                LogLevel.Debug);
        }

        private static IAction ShowRelaxedUpsell(IList<string> _params)
        {
            // Expects the mini-game ID in the second parameter; the first holds the panel name
            // consumed by ShowPanel.
            string miniGameId = _params[1];
            List<string> startGameParams = new List<string> { miniGameId };

            // The focus is fixed to Trial here, so the switch below follows the Trial branch.
            RelaxedUpsellPanel.UpsellFocus upsellKind = RelaxedUpsellPanel.UpsellFocus.Trial;
            IAction firstButtonAction = new NullAction();
            IAction secondButtonAction = new NullAction();

            switch (upsellKind)
            {
                case RelaxedUpsellPanel.UpsellFocus.Trial:
                    // The free-trial button grants a Relaxed Mode voucher, switches the play
                    // difficulty to Relaxed, waits half a second and then starts the quick game.
                    firstButtonAction = new SequencialCompositeAction(
                        ActionFactory.GetAddVoucher(GameFeature.RelaxedMode),
                        new DelegateAction(
                            delegate
                            {
                                IPlayDifficultyTypeProvider playDifficultyTypeProvider = ServicesByType.GetService<IPlayDifficultyTypeProvider>();
                                playDifficultyTypeProvider.CurrentPlayDifficultyType = PlayDifficultyType.Relaxed;
                            }
                        ),
                        ActionFactory.CreateDelay(0.5d),
                        StartQuickGame(startGameParams)
                    );
                    break;

                default:
                    // Any other focus would instead start the game from the purchase button and
                    // leave the trial button as a NullAction.
                    secondButtonAction = StartQuickGame(startGameParams);
                    break;
            }

            return ShopActionFactory.CreateShowRelaxedUpsellPanel(
                _focus: upsellKind,
                _onPurchase: secondButtonAction,
                _onFreeTrial: firstButtonAction,
                _referrer: Referrer);
        }

        private static IAction StartDailyBoostForced(IList<string> _params)
        {
            // Parameters are ignored; the action always starts the daily boost right away.
            return ActionFactory.CreateStartDailyBoostAtOnce();
        }

        private static IAction EnableUserFlag(IList<string> _params)
        {
            // The flag name is read from the first parameter while the action is being built.
            return ActionFactory.SetUserFlagTrue(_params[0]);
        }

        private static IAction ActivateUserOffer(IList<string> _params)
        {
            // The offer ID is read from the first parameter while the action is being built.
            return ActionFactory.CreateActivateOffer(_params[0]);
        }

        private static IAction RefillEnergy(IList<string> _params)
        {
            // Takes no parameters; the energy manager is looked up from the service registry each
            // time the action runs.
            return new DelegateAction(
                delegate {
                    ServicesByType.GetService<IEnergyMgr>().Refill();
                });
        }

        private static IAction AddEnergy(IList<string> _params)
        {
            return new DelegateAction(
                delegate {
                    // The amount is parsed from the first parameter only when the action runs, so
                    // ["3"] adds 3 energy at that point.
                    ServicesByType.GetService<IEnergyMgr>().Add(Convert.ToInt32(_params[0]));
                });
        }

        private static IAction CollectResource(IList<string> _params)
        {
            // Binds the helper method to the first parameter now; the resource is collected only
            // when the action runs.
            return new DelegateAction<string>(ZENLALIALumHelper.Instance.CollectResource, _params[0]);
        }

        private static IAction UpdateLocalStorage(IList<string> _params)
        {
            return new DelegateAction(
                delegate {
                    // Expects the storage key as the first parameter and the value text as the
                    // second.
                    string key = _params[0];
                    string value = _params[1];

                    // The stored type follows the text: INT is stored as int, DECIMAL as float,
                    // anything else as the raw string. DECIMAL is parsed with the invariant
                    // culture, so the decimal separator is a dot on every device.
                    switch (value.GetNumberType())
                    {
                        case NumberType.INT:
                            // For example, "12" is stored as the int 12 and "1.5" as the float
                            // 1.5, while "abc" is stored as text.
                            ValleRia.Core.SW.Storage.Set(key, Convert.ToInt32(value));
                            break;

                        case NumberType.DECIMAL:
                            ValleRia.Core.SW.Storage.Set(key, Convert.ToSingle(value, CultureInfo.InvariantCulture));
                            break;
                        
                        case NumberType.NOT_A_NUMBER:
                        default:
                            ValleRia.Core.SW.Storage.Set(key, value);
                            break;
                    }
                });
        }

        /// <summary>
        /// Adapts the list form to the key/value overload below: ["coins", "5"] with ADD becomes
        /// UpdateMetric("coins", "5", ADD).
        /// </summary>
        private static IAction UpdateMetric(MetricModifyAction _actionType, IList<string> _params)
        {
            return UpdateMetric(_params[0], _params[1], _actionType);
        }

        private static IAction SendFlowEvent(IList<string> _params)
        {
            return new DelegateAction(
                delegate {
                    // Only the event name is required; a missing second or third parameter becomes
                    // an empty string, so ["evt"] sends empty custom parameter ID and value
                    // fields.
                    string eventName = _params[0];
                    string eventParams = string.Empty;
                    string eventValue = string.Empty;

                    if (2 <= _params.Count)
                    {
                        eventParams = _params[1];
                    }

                    if (3 <= _params.Count)
                    {
                        eventValue = _params[2];
                    }

                    // No UI location is sent for promo-triggered flow events.
                    DDNAAnalytics.FlowEvent(
                        _eventID: eventName,
                        _uiLocation: null,
                        _customParamID: eventParams,
                        _customParamValue: eventValue);
                });
        }

        private static IAction SendImportantUserEvent(IList<string> _params)
        {
            return new DelegateAction(
                delegate {
                    // Expects a key and a value; the value's detected number type decides the
                    // boxed type sent with the event.
                    string key = _params[0];
                    string value = _params[1];

                    object valueCasted;

                    switch (value.GetNumberType())
                    {
                        case NumberType.INT:
                            // For example, "42" is sent as the int 42, while "abc" is sent
                            // unchanged as a string.
                            valueCasted = Convert.ToInt32(value);
                            break;

                        case NumberType.DECIMAL:
                            valueCasted = Convert.ToSingle(value);
                            break;

                        case NumberType.NOT_A_NUMBER:
                        default:
                            valueCasted = value;
                            break;
                    }

                    DDNAAnalytics.ImportantUserEvent(_id: key, _value: valueCasted);
                });
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Shared referrer tag passed to every panel and upsell opened from ShowPanel, except the
        /// rate-us, create-account and meet-the-team panels, which take no referrer.
        /// </summary>
        private static string Referrer
        {
            get { return "promo_event"; }
        }

        /// <summary>
        /// Key, value and modify type are captured now; the metric helper is called only when the
        /// action runs, with the value still as text.
        /// </summary>
        private static IAction UpdateMetric(string _key, string _value, MetricModifyAction _actionType)
        {
            return new DelegateAction(
                delegate {
                    ZENLALIALumHelper.Instance.UpdateMetric(_actionType, _key, _value);
                });
        }

        #endregion
    }
}
