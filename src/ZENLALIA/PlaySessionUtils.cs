/*
 * Static helpers that build play session directors and decide whether a session needs premium
 * vouchers. The Create methods pick a difficulty type per mode, build the session through
 * PlaySessionFactory and wrap it in a director. Every voucher check starts from
 * GetNeededVouchersToPlaySession. CanPlaySession compares that requirement with the user's totals.
 * The confirmation flow shows a panel before consuming vouchers, unless the in-memory voucher
 * manager already covers the need. Services are looked up from the registry on each access rather
 * than cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZENLALIA.Content;
using ZENLALIA.Flow;
using Brimenex.Core;
using ValleRia;
using ValleRia.Actions;
using ValleRia.Logging;
using ValleRia.Utils;
using Application = ValleRia.Application;

namespace ZENLALIA
{
    /// <summary>
    /// Utils to handle <see cref="IPlaySession"/> objects.
    /// </summary>
    public static class PlaySessionUtils
    {
        private static AbstractVoucherMgr VoucherMgr
        {
            get { return Application.ServicesByType.GetService<AbstractVoucherMgr>(); }
        }

        private static IFeatureAccessProvider FeatureAccessProvider
        {
            get { return Application.ServicesByType.GetService<IFeatureAccessProvider>(); }
        }

        /// <summary>
        /// This provider is registered by id, separately from the type-registered feature access
        /// provider, and it is the one used to test whether a mode's feature is accessible.
        /// </summary>
        private static IFeatureAccessProvider NonVoucherFeatureAccessProvider
        {
            get { return Application.ServicesByID.GetService<IFeatureAccessProvider>("non_voucher_access_provider"); }
        }

        #region Creation

        public static IPlaySessionDirector CreateQuickGame(string _minigame, IAction _gobackAction)
        {
            var session = PlaySessionFactory.CreateSingleGameSession(_minigame, GetCurrentDifficultyType(PlaySessionMode.QuickGame), new DefaultResultsButtonActionFactory(_minigame));
            return CreateDirector(session, _gobackAction);
        }

        public static IPlaySessionDirector CreateDailyBoost()
        {
            // A daily boost always asks the generator for four games.
            var games = Application.ServicesByType.GetService<IDailyBoostGenerator>().GetSessionGames(4);

            var session = PlaySessionFactory.CreateCompositeSession(games, PlaySessionMode.DailyBoost, GetCurrentDifficultyType(PlaySessionMode.DailyBoost), new DefaultResultsButtonActionFactory(games));
            // Daily boost and custom workout sessions go back to the MainMenu scene, while a quick
            // game takes its go-back action from the caller.
            return CreateDirector(session, ActionFactory.CreateOpenScene("MainMenu"));
        }

        public static IPlaySessionDirector CreateCustomWorkout(IList<string> _minigames)
        {
            var session = PlaySessionFactory.CreateCompositeSession(_minigames, PlaySessionMode.CustomWorkout, GetCurrentDifficultyType(PlaySessionMode.CustomWorkout), new DefaultResultsButtonActionFactory(_minigames));
            return CreateDirector(session, ActionFactory.CreateOpenScene("MainMenu"));
        }

        #endregion

        #region Difficulty type

        public static PlayDifficultyType GetCurrentDifficultyType(PlaySessionMode _sessionMode)
        {
            // DailyBoost is now a forced SkillBased one
            if (_sessionMode == PlaySessionMode.DailyBoost)
            {
                return PlayDifficultyType.SkillBased;
            }

            // QuickGame and CustomWorkout use the player's stored choice from the registered
            // difficulty type provider.
            return Application.ServicesByType.GetService<IPlayDifficultyTypeProvider>().CurrentPlayDifficultyType;
        }

        private static IPlaySessionDirector CreateDirector(IPlaySession _session, IAction _gobackAction)
        {
            // The factory uses the session's own mode to choose the director.
            var director = PlaySessionDirectorFactory.Create(_session.SessionMode, _session, _gobackAction);

            return director;
        }

        #endregion

        #region Play checks

        /// <summary>
        /// Checks whether we need to consume a premium voucher for the given game mode.
        /// </summary>
        /// <param name="_session"></param>
        public static void CheckConsumeVouchers(IPlaySessionInfoProvider _session)
        {
            CheckConsumeVouchers(_session.AllGames, _session.SessionMode);
        }

        /// <summary>
        /// Checks whether we need to consume a premium voucher for the given game mode.
        /// </summary>
        /// <param name="_minigames"></param>
        /// <param name="_mode"></param>
        public static void CheckConsumeVouchers(IList<string> _minigames, PlaySessionMode _mode)
        {
            // The requirement always contains a PremiumContent key, so that entry is passed to
            // ConsumeVouchers even when its count is 0.
            var requirement = GetNeededVouchersToPlaySession(_minigames, _mode);

            foreach (var voucherAmount in requirement)
            {
                VoucherMgr.ConsumeVouchers(voucherAmount.Key, voucherAmount.Value);
            }
        }

        /// <summary>
        /// Checks whether we need to consume a premium voucher for the given game mode.
        /// </summary>
        public static void CheckConsumeVouchersInWorkout(IList<string> _minigames, PlaySessionMode _mode, IAction _onPlay)
        {
            // In this path only custom workouts go through the confirmation flow; any other mode
            // runs _onPlay directly.
            if (_mode == PlaySessionMode.CustomWorkout)
            {
                CheckConfirmVouchersConsumption(_minigames, _mode, _onPlay);
            }
            else
            {
                _onPlay.Execute();
            }
        }

        public static void CheckConsumeVouchersInQuickGame(IPlaySessionInfoProvider _session, IAction _onPlay)
        {
            // Confirmation applies only to the first game of a quick game (index 0 or below).
            // Later games in the same session play without asking again.
            if (_session.SessionMode == PlaySessionMode.QuickGame && _session.CurrentGameIndex <= 0)
            {
                CheckConfirmVouchersConsumption(_session.AllGames, _session.SessionMode, _onPlay);
            }
            else
            {
                _onPlay.Execute();
            }


        }

        private static void CheckConfirmVouchersConsumption(IList<string> _minigames, PlaySessionMode _mode, IAction _onPlay)
        {
            // Zero counts are dropped, so the PremiumContent entry, which is always present, does
            // not trigger a confirmation on its own.
            var requirement = GetNeededVouchersToPlaySession(_minigames, _mode)
                .Where(item => item.Value > 0)
                .ToDictionary(item => item.Key, item => item.Value);

            var needsToConfirm = requirement.Count > 0;

            if (!needsToConfirm)
            {
                _onPlay.Execute();
            }
            else
            {
                var consumeVouchersAction = new DelegateAction(delegate
                {
                    PlaySessionUtils.CheckConsumeVouchers(_minigames, _mode);
                    _onPlay.Execute();
                });

                // If the in-memory voucher manager holds the whole requirement, the vouchers are
                // consumed and play starts without showing a panel.
                if (Application.ServicesByID.GetService<AbstractVoucherMgr>("vouchers_in_memory").HasVouchers(requirement))
                {
                    Logger.Error("All needed vouchers are in memory, we will not ask the user to confirm!");
                    consumeVouchersAction.Execute();
                }
                else
                {
                    // The translation key carries the number of voucher kinds needed, for example
                    // confirm_voucher_consumption_2 when both PremiumContent and a mode feature
                    // are required. The format string receives the session name followed by one
                    // text per kind.
                    string confirmKey = "confirm_voucher_consumption_" + requirement.Count;
                    string errorMessage;
                    if (requirement.Count == 1)
                    {
                        var firstVoucher = requirement.ToList()[0];
                        errorMessage = string.Format(TextManager.Translate(confirmKey),
                            GetMinigameOrSessionTranslated(_minigames, _mode),
                            GetNeededVoucherTranslated(firstVoucher.Key, firstVoucher.Value)
                            );
                    }
                    else
                    {
                        // The requirement can hold at most PremiumContent plus one mode feature,
                        // so two is the most kinds that can reach this branch.
                        var firstVoucher = requirement.ToList()[0];
                        var secondVoucher = requirement.ToList()[1];
                        errorMessage = string.Format(TextManager.Translate(confirmKey),
                            GetMinigameOrSessionTranslated(_minigames, _mode),
                            GetNeededVoucherTranslated(firstVoucher.Key, firstVoucher.Value),
                            GetNeededVoucherTranslated(secondVoucher.Key, secondVoucher.Value)
                            );

                    }

                    string continueText = TextManager.Translate("btnContinue");
                    string cancelText = TextManager.Translate("btnCancel");

                    string title = string.Empty;
                    // Vouchers are consumed and play starts only when the player accepts;
                    // declining does nothing further.
                    GenericPanel.callbackDel callback = n =>
                    {
                        if (n.accepted)
                        {
                            PlaySessionUtils.CheckConsumeVouchers(_minigames, _mode);

                            _onPlay.Execute();

                        }
                    };
                    // The loading gears are hidden first, and the confirmation panel is shown
                    // after that.
                    new SequentialCompositeAction(
                        ActionFactory.CreateHideLoadingGears(),
                        ActionFactory.CreateShowConfirmationPanel(errorMessage, continueText, cancelText, title, callback)
                    ).Execute();
                }
            }
        }

        public static bool CanPlaySession(IList<string> _games, PlaySessionMode _mode, out GameFeature _blockingFeature)
        {
            // The first feature that needs at least one voucher while the user's total is lower
            // ends the check. For example, needing 3 PremiumContent vouchers while holding 2
            // returns false with PremiumContent as the blocking feature.
            var requirement = GetNeededVouchersToPlaySession(_games, _mode);
            foreach (var item in requirement)
            {
                var feature = item.Key;
                var neededCount = item.Value;
                var userHasVouchers = VoucherMgr.GetTotalVouchers(feature) >= neededCount;
                if (neededCount > 0 && !userHasVouchers)
                {
                    _blockingFeature = feature;
                    if (!userHasVouchers)
                    {
                        Logger.Error("The user cannot play this session, because there are not enough vouchers and '" + _blockingFeature + "' is not available otherwise. User has "
                                    + VoucherMgr.GetTotalVouchers(feature) + " vouchers, but " + neededCount + " are required.");
                    }

                    return false;
                }
            }

            // None is reported when every entry is met, including when all counts are zero.
            _blockingFeature = GameFeature.None;

            return true;
        }

        public static bool CanPlaySession(IPlaySessionInfoProvider _session, out GameFeature _blockingFeature)
        {
            return CanPlaySession(_session.AllGames, _session.SessionMode, out _blockingFeature);
        }

        public static IDictionary<GameFeature, int> GetNeededVouchersToPlaySession(IList<string> _games, PlaySessionMode _mode)
        {
            var playRequirement = new Dictionary<GameFeature, int>();

            // Each minigame whose availability reason is NotAvailable, NotAvailablePremiumOnly or
            // PremiumVoucher adds one PremiumContent voucher. A game listed twice is counted
            // twice.
            int premiumMinigamesCount = 0;
            IGameAvailabilityHelper gameAvailabilityHelper = Application.ServicesByType.GetService<IGameAvailabilityHelper>();
            List<MinigameAvailabilityReason> minigameNotAvailableReasons = new List<MinigameAvailabilityReason>()
            {
                MinigameAvailabilityReason.NotAvailable,
                MinigameAvailabilityReason.NotAvailablePremiumOnly,
                MinigameAvailabilityReason.PremiumVoucher
            };
            foreach (var minigame in _games)
            {
                MinigameAvailabilityReason reason = gameAvailabilityHelper.GetMinigameAvailabilityReason(minigame);
                if (minigameNotAvailableReasons.Contains(reason))
                {
                    premiumMinigamesCount++;
                }
            }
            playRequirement[GameFeature.PremiumContent] = premiumMinigamesCount;

            try
            {
                // The mode feature comes from the difficulty type the mode would use, so a daily
                // boost is always checked as SkillBased. If that feature is not accessible without
                // vouchers, every game needs one voucher of it; for example, a three-game custom
                // workout in a locked mode adds 3. Any exception here leaves only the
                // PremiumContent entry.
                PlayDifficultyType sessionMode = GetCurrentDifficultyType(_mode);
                GameFeature modeFeature = ZENLALIAConsts.GetFeatureByGameMode(sessionMode);
                bool modeFeatureAccessible = NonVoucherFeatureAccessProvider.IsFeatureAccessible(modeFeature);
                if (!modeFeatureAccessible)
                {
                    playRequirement[modeFeature] = _games.Count;
                }
            }
            catch (Exception)
            {
            }
            return playRequirement;
        }

        public static IDictionary<GameFeature, int> GetNeededVouchersToPlaySession(IPlaySessionInfoProvider _session)
        {
            return GetNeededVouchersToPlaySession(_session.AllGames, _session.SessionMode);
        }

        #endregion

        private static string GetNeededVoucherTranslated(GameFeature _feature, int _count)
        {
            string key = string.Empty;
            if (_feature == GameFeature.PremiumContent)
            {
                key = "voucher_consumption_premium";
            }
            else if (_feature == GameFeature.RelaxedMode)
            {
                key = "voucher_consumption_relaxed";
            }
            // The translated text is formatted with the needed count first and the user's current
            // total for that feature second.
            return string.Format(TextManager.Translate(key), _count, Application.ServicesByType.GetService<AbstractVoucherMgr>().GetTotalVouchers(_feature));
        }

        private static string GetMinigameOrSessionTranslated(IList<string> _minigames, PlaySessionMode _mode)
        {
            // A quick game shows the quoted name of its first minigame, and a custom workout uses
            // a translated label. Any other mode throws, but the confirmation flow only calls this
            // for those two modes.
            switch (_mode)
            {
                case PlaySessionMode.QuickGame:
                    return "'" + MinigameInfo.GetName(_minigames[0]) + "'";
                case PlaySessionMode.CustomWorkout:
                    return TextManager.Translate("voucher_session_CustomWorkout");
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
