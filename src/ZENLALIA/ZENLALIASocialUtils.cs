/*
 * Coordinates social sign-in and leaderboard ranking fetches through static state shared across
 * the app. Game-network logins go through SW.GameServices, with an Android-only tally of cancelled
 * logins and logouts that turns auto-login off. Luminus auth logins are skipped when the same UUID
 * was sent within a day, and otherwise are guarded by a 10-second in-focus timeout. Luminus login
 * outcomes, a failed auto-login, user switches and stats changes all lead to a request for every
 * minigame's ranking. That request needs Stats access and is throttled to once per three days
 * after a complete set arrives. Helpers also build profile-picture paths under the persistent data
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimenex.Authentication;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.Leaderboards;
using ValleRia.Actions;
using ValleRia.Application;
using ValleRia.Application.AppStateChange;
using static ValleRia.Application.PlatformConsts;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.Games.Gamification;
using ValleRia.IO;
using ValleRia.Logging;
using ValleRia.PersistentStorage;
using ValleRia.Social;
using ValleRia.Utils;
using ValleRia.Utils.Date;
using ValleRia.Utils.Time;
using ValleRia.Utils.Timeout;

namespace ZENLALIA
{
    using ZENLALIA.Content;
    using ZENLALIA.Flow;

    public static class ZENLALIASocialUtils
    {
        /// <summary>
        /// Storage key for the UTC Unix timestamp of the last response that held a ranking for
        /// every minigame; ShouldRequestAllRankings reads it.
        /// </summary>
        private const string kAllRankingsRetrievedLastDate = "all_rankings_retrieved_last";

        /// <summary>
        /// Minimum gap between full ranking requests, measured from the timestamp under
        /// kAllRankingsRetrievedLastDate.
        /// </summary>
        private static TimeSpan m_minDelayToRequstAll = TimeSpan.FromDays(3);

        /// <summary>
        /// Set by the static constructor's first StandardContentLoaded listener; until then
        /// CheckRequestAllMinigameRankings defers its request to the next StandardContentLoaded
        /// event.
        /// </summary>
        private static bool s_standardContentReceived = false;

        /// <summary>
        /// Timeout receiver from the latest LoginWithAuthMethod call, kept so a later
        /// UserTokenApplied can detach it; each new login overwrites it.
        /// </summary>
        private static EventReceiver<StopwatchMilestoneReached> s_timeoutReceiver = null;

        /// <summary>
        /// Set true when Luminus applies a token after LoginWithAuthMethod, and false on that
        /// call's timeout or on Facebook sign-out.
        /// </summary>
        private static bool s_isLuminusLoggedIn = false;

        /// <summary>
        /// Android-only counters; a value of 1 or more in either one makes
        /// ShouldAutoLoginOnGamingNetwork return false.
        /// </summary>
        private const string kNumCancelledLogins = "game_network_num_cancelled_logins";
        private const string kNumLogouts = "game_network_num_logouts";
        private const string kLuminusServerUnavailable = "msgLuminusServerUnavailable";
        /// <summary>
        /// Storage key for the local Unix timestamp of the last token application, used for the
        /// one-day resend window in ShouldSendAuthInfoToLuminus.
        /// </summary>
        private const string kLastTalkedWithLumServer = "account_last_time_talked_with_lum_server";

        /// <summary>
        /// The listeners are registered when the class is first used. The first
        /// StandardContentLoaded event lifts the postponement flag. A user switch arms a ranking
        /// fetch for the next StandardContentLoaded event. A state diff touching Stats requests
        /// rankings at once, still subject to the eligibility checks.
        /// </summary>
        static ZENLALIASocialUtils()
        {
            ListenForStandardContent(() => { s_standardContentReceived = true; });

            LuminusDispatchProxy.Instance.AddListener(new EventReceiver<UserTokenApplied>(ev =>
            {
                if (ev.UserSwitched)
                {
                    ListenForStandardContent(RequestAllMinigameRankingsIfUserEligible);
                }
            }));

            LuminusDispatchProxy.Instance.AddListener(new EventReceiver<UserStateChange>(ev =>
            {
                if (ev.DiffState.HasResource("Stats"))
                {
                    RequestAllMinigameRankingsIfUserEligible();
                }
            }));
        }
        /// <summary>
        /// DoLoginToGameNetwork is run through the action built by
        /// ActionFactory.CreateConnectionBasedAction rather than called directly; the network ID
        /// and both callbacks are forwarded unchanged.
        /// </summary>
        public static void LoginToGameNetwork(string _gamingNetwork, Action _onSuccess, Action _onFailure = null)
        {
            ActionFactory.CreateConnectionBasedAction(new DelegateAction<string, Action, Action>(DoLoginToGameNetwork, _gamingNetwork, _onSuccess, _onFailure)).Execute();
        }

        private static void DoLoginToGameNetwork(string _gamingNetwork, Action _onSuccess, Action _onFailure = null)
        {
            Logger.Debug("[##Login##] ZENLALIASocialUtils.DoLoginToGameNetwork(): " + _gamingNetwork);

            // Declared before it is assigned so the delegate can refer to its own receiver and
            // unregister it after the auth result.
            EventReceiver<Event> eventReceiver = null;
            eventReceiver = new EventReceiver<Event>(delegate(Event _ev)
            {
                Logger.Debug("[##Login##] EventReceiver event=" + _ev);

                // Every game-service event reaches this receiver; only GameServiceAuthResult is
                // handled, and other events leave the listener in place.
                if ((_ev.type == "GameServiceAuthResult"))
                {
                    ActionFactory.CreateHideLoadingGears().Execute();

                    GameServiceAuthResult authEvent = (_ev as GameServiceAuthResult);
                    Logger.Debug("[##Login##] EventReceiver auth result=" + authEvent);

                    if (authEvent.Success)
                    {
                        Logger.Debug("[##Login##] login success!");
                        // Success resets the Android cancelled-login count before the success
                        // callback runs.
                        RecordGamingNetworkLoginResult(authEvent);

                       if (_onSuccess != null) _onSuccess();
                    }
                    else
                    {
                        Logger.Debug("[##Login##] login failure!");

                        // The network ID is looked up as gaming_network_<id> for the error text;
                        // _onFailure is wrapped in the panel's button action rather than called
                        // here.
                        string networkName = TextManager.Translate("gaming_network_" + _gamingNetwork);

                        ActionFactory.CreateShowNotificationPanel(
                            string.Format(TextManager.Translate("msgGamingNetworkLoginError"), networkName),
                            TextManager.Translate("btnOK"),
                            new DelegateAction(delegate()
                                {
                                    if (_onFailure != null) _onFailure();
                                })).Execute();
                    }

                    // Removed after either outcome, so one login attempt handles exactly one auth
                    // result.
                    SW.GameServices.RemoveListener(eventReceiver);
                }
            });

            // The listener is added before AuthenticatePlayer so a result raised during that call
            // is not missed.
            SW.GameServices.AddListener(eventReceiver);
            SW.GameServices.GetManagerByID(_gamingNetwork).AuthenticatePlayer();
        }

        /// <summary>
        /// Android only. Success writes 0 to kNumCancelledLogins; failure reads the count (0 when
        /// unset) and writes it back plus one, so 2 becomes 3. Other platforms record nothing.
        /// </summary>
        public static void RecordGamingNetworkLoginResult(GameServiceAuthResult _event)
        {
            if (SW.CurrentPlatform == Platform.ANDROID)
            {
                StorageFlagHelper storageFlags = ServicesByType.GetService<StorageFlagHelper>();
                if (_event.Success) //If the user logs in, we set the count to 0
                {
                    storageFlags.RecordInt(kNumCancelledLogins, 0);
                }
                else //If not success then we increment the number of cancellations
                {
                    int num = storageFlags.Get<int>(kNumCancelledLogins, 0) + 1;
					storageFlags.RecordInt(kNumCancelledLogins, num);
                }

            }
        }

        /// <summary>
        /// On Android, a single cancelled login or a single recorded logout is enough to stop
        /// auto-login; every other platform returns true.
        /// </summary>
        public static bool ShouldAutoLoginOnGamingNetwork()
        {
            if (SW.CurrentPlatform == Platform.ANDROID)
            {
                StorageFlagHelper storageFlags = ServicesByType.GetService<StorageFlagHelper>();
                if (storageFlags.Get<int>(kNumCancelledLogins, 0) >= 1)
                {
                    return false;
                }

                if (storageFlags.Get<int>(kNumLogouts, 0) >= 1)
                {
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Google is tried only if the Facebook attempt did not auto-login; if neither did,
        /// rankings are requested here directly.
        /// </summary>
        public static bool CheckAutoLogin()
        {
            bool didAutoLogin = false;

            if (Luminus.Instance.IsAuthMethodActive("facebook"))
            {
                didAutoLogin = ACBFBLumHelper.Instance.CheckAutoLogin();
                Logger.Info("Autologin: Facebook");
            }

            if (!didAutoLogin && Luminus.Instance.IsAuthMethodActive("google"))
            {
                didAutoLogin = ZENLALIAGoogleAccountHelper.Instance.CheckAutoLogin();
                Logger.Info("Autologin: Google");
            }

            if (!didAutoLogin)
            {
                RequestAllMinigameRankings();
                Logger.Info("Autologin: None");
            }

            return didAutoLogin;
        }

        /// <summary>
        /// True only when the detected primary connection also has its matching Luminus auth method
        /// active; for example, Facebook connected without an active facebook auth method gives
        /// false.
        /// </summary>
        public static bool IsConnected
        {
            get
            {
                switch (GetSocialConnectionStatus())
                {
                    case PrimarySocialConnection.NoConnection:
                        return false;
                    case PrimarySocialConnection.Facebook:
                        return Luminus.Instance.IsAuthMethodActive("facebook");
                    case PrimarySocialConnection.Google:
                        return Luminus.Instance.IsAuthMethodActive("google");
                }
                return false;
            }
        }

        /// <summary>
        /// Facebook takes priority, so with both Facebook and Google connected this reports
        /// Facebook.
        /// </summary>
        public static PrimarySocialConnection GetSocialConnectionStatus()
        {
            Logger.Info("ZENLALIAGoogleAccountHelper.Instance.IsAuthenticated: " +
                 ZENLALIAGoogleAccountHelper.Instance.IsAuthenticated);

            if (ACBFBLumHelper.Instance.IsFbConnected)
                return PrimarySocialConnection.Facebook;

            if (ZENLALIAGoogleAccountHelper.Instance.IsAuthenticated)
                return PrimarySocialConnection.Google;

            return PrimarySocialConnection.NoConnection;
        }

        /// <summary>
        /// Facebook sign-out clears the Luminus logged-in flag but leaves the logout counter alone.
        /// Google sign-out signs out the helper and SW.GameServices for the available Google
        /// service ID, then increments kNumLogouts, which makes ShouldAutoLoginOnGamingNetwork
        /// return false on Android. NoConnection does nothing.
        /// </summary>
        public static void SignOut(PrimarySocialConnection _type, Action _onLogout)
        {
            switch (_type)
            {
                case PrimarySocialConnection.Facebook:
                    ZENLALIAAnalytics.instance.DisconnectFromFacebook(null);
                    ACBFBLumHelper.Instance.Logout(_onLogout);
                    s_isLuminusLoggedIn = false;
                    break;
                case PrimarySocialConnection.Google:
                    ZENLALIAAnalytics.instance.DisconnectFromGoogle(null);
                    ZENLALIAGoogleAccountHelper.Instance.SignOut();
                    SW.GameServices.GetManagerByID(ZENLALIAGoogleAccountHelper.Instance.AvailableGoogleServiceID).SignOut();
                    StorageFlagHelper storageFlags = ServicesByType.GetService<StorageFlagHelper>();
                    int numLogouts = storageFlags.Get<int>(kNumLogouts, 0);
                    storageFlags.RecordInt(kNumLogouts, ++numLogouts);
                    break;
            }
        }

        /// <summary>
        /// A null ID is replaced by an empty string, so PathUtils.Combine receives an empty last
        /// segment rather than null.
        /// </summary>
        public static string GetProfilePicDir(string _userID)
        {
            Logger.Info("GetProfilePicDir user=" + _userID);

            if (_userID == null)
            {
                _userID = string.Empty;
            }

            return PathUtils.Combine(UnityEngine.Application.persistentDataPath, "social_data", _userID);
        }

        /// <summary>
        /// Joins with a forward slash instead of PathUtils.Combine; for example, folder "x" with
        /// Large gives "x/pic_large.png". Any other PicSize throws ArgumentOutOfRangeException.
        /// </summary>
        public static string GetProfilePicPath(string _folder, PicSize _size)
        {
            switch (_size)
            {
                case PicSize.Normal:
                    return _folder + "/pic.png";
                case PicSize.Large:
                    return _folder + "/pic_large.png";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static bool IsGoogleSignInSupported()
        {
            return !SW.PlatformIsWindowsPhone;
        }

        /// <summary>
        /// Fixed to true on every platform.
        /// </summary>
        public static bool PreferGPGSOverGogleSignIn
        {
            get { return true; }
        }

        /// <summary>
        /// Compares against the active facebook auth info in Luminus. When
        /// ShouldSendAuthInfoToLuminus says no, only the loading gears are hidden and neither
        /// callback runs.
        /// </summary>
        public static void LoginWithAuthMethod(AuthMethodInfo _newInfo, Action _onSuccess, Action<FailureReason> _onFail)
        {
            IReadonlyAuthMethodInfo currentInfo = Luminus.Instance.GetActiveAuthMethodInfo("facebook");
            if (!ShouldSendAuthInfoToLuminus(currentInfo, _newInfo))
            {
                ActionFactory.CreateHideLoadingGears().Execute();

                // We've logged in recently! No need to hit the Luminus server.
                return;
            }

            Logger.Info("Current auth info in Luminus: " + _newInfo + ", New auth info from Facebook: " + currentInfo +
                        " --> Will send request to the server");

            // The same watcher goes to the timeout and to CancelTimeout, so the success path can
            // detach the timeout listener from it.
            StopwatchWatcher watcher = ServicesByType.GetService<AppFocusAwareStopwatch>().GetNewWatcher();

            // On the first UserTokenApplied after this call, the handler marks the user logged in,
            // stamps the contact time used by the one-day check, cancels the timeout, runs
            // _onSuccess and then requests rankings.
            EventReceiver<UserTokenApplied>.ListenOnce(Luminus.Instance, _event =>
                                                                         {
                                                                             s_isLuminusLoggedIn = true;
                                                                             UpdateLastTimeInfoSentToLuminus();
                                                                             CancelTimeout(watcher);

                                                                             _onSuccess();

                                                                             RequestAllMinigameRankings();
                                                                         });
            // If 10 seconds pass first, Facebook is logged out, an alert is shown, _onFail
            // receives FailureReason.Failed and rankings are still requested. Both handlers are
            // registered before the login call so a quick response is caught.
            s_timeoutReceiver = TimeoutUtils.SetTimeoutInFocus(TimeSpan.FromSeconds(10), (ev) =>
                                                    {
                                                        s_isLuminusLoggedIn = false;

                                                        ZENLALIAFacebookHelper.Instance.Logout();

                                                        ActionFactory.CreateShowGenericAlert(TextManager.Translate(kLuminusServerUnavailable)).Execute();
                                                        _onFail(FailureReason.Failed);

                                                        RequestAllMinigameRankings();
                                                    }, watcher);
            Luminus.Instance.LoginWithAuthMethod(_newInfo);
        }

        /// <summary>
        /// Resends when more than one day has passed since the last stamp. Within a day, it skips
        /// only when both infos are non-null with equal UUIDs. Example: last contact 30 hours ago
        /// returns true whatever the UUID; 3 hours ago with matching UUIDs returns false; a null
        /// info returns true.
        /// </summary>
        private static bool ShouldSendAuthInfoToLuminus(IReadonlyAuthMethodInfo _existingInfo, IReadonlyAuthMethodInfo _newInfo)
        {
            DateTime lastTimeHit = LastTimeInfoSentToLuminus;
            Logger.Info("It's been " + (DateTime.Now - lastTimeHit).TotalDays + " days since we last talked with the Luminus server.");
            if (DateTime.Now - lastTimeHit > TimeSpan.FromDays(1))
            {
                Logger.Info("It's been too long. Will send a new auth request.");
                return true;
            }

            Logger.Info("We have recently talked with the server, so we'll not force an update. Let's see if the authentication info matches the one previously used.");

            if (_existingInfo != null && _newInfo != null && _existingInfo.UUID == _newInfo.UUID)
            {
                Logger.Info("Facebook user already authenticated with an identical UUID: " +_existingInfo.UUID + ", no need to send auth request to Luminus.");
                return false;
            }

            Logger.Info("Previous Facebook user was different than the one just received. Previous: " +
                     _existingInfo + " New: " + _newInfo + ", so we will send this to the server");
            return true;
        }

        /// <summary>
        /// Uses the non-UTC DateUtils conversion and is compared with DateTime.Now, while the
        /// ranking stamp uses the UTC variants with DateTime.UtcNow.
        /// </summary>
        private static DateTime LastTimeInfoSentToLuminus
        {
            get
            {
                long lastTime = SW.Storage.Get<long>(kLastTalkedWithLumServer, 0);
                return DateUtils.dateFromUNIXTimestamp(lastTime);
            }
        }

        private static void UpdateLastTimeInfoSentToLuminus()
        {
            SW.Storage.Set(kLastTalkedWithLumServer, DateUtils.GetUNIXTimestamp());
        }

        /// <summary>
        /// Does nothing when no timeout receiver has been set.
        /// </summary>
        private static void CancelTimeout(StopwatchWatcher _watcher)
        {
            if (s_timeoutReceiver != null)
            {
                _watcher.RemoveListener(s_timeoutReceiver);
            }
        }

        /// <summary>
        /// Public entry point with the same effect as CheckRequestAllMinigameRankings.
        /// </summary>
        public static void RequestAllMinigameRankings()
        {
            CheckRequestAllMinigameRankings();
        }

        /// <summary>
        /// A one-shot listener, so each call handles only the next StandardContentLoaded event.
        /// </summary>
        private static void ListenForStandardContent(Action _callback)
        {
            EventReceiver<StandardContentLoaded>.ListenOnce(LuminusDispatchProxy.Instance, ev => { _callback(); });
        }

        /// <summary>
        /// Before standard content has loaded, the request waits for the next StandardContentLoaded
        /// event; after that, eligibility is checked at once. In both cases
        /// ShouldRequestAllRankings decides whether anything is sent.
        /// </summary>
        public static void CheckRequestAllMinigameRankings()
        {
            if (!s_standardContentReceived)
            {
                Logger.Info("The request for all rankings was postponed until the game metrics are populated.");
                ListenForStandardContent(RequestAllMinigameRankingsIfUserEligible);
            }
            else
            {
                RequestAllMinigameRankingsIfUserEligible();
            }
        }

        /// <summary>
        /// Builds one (leaderboard ID, best score) pair per minigame; for example, minigame "m"
        /// with best score 1200 becomes ("m_score", 1200f).
        /// </summary>
        private static void RequestAllMinigameRankingsIfUserEligible()
        {
            if (!ShouldRequestAllRankings)
            {
                Logger.Info("The request for all rankings was blocked.");
                return;
            }

            // The listener is added before the request so a response raised during RequestRankings
            // is caught, letting OnRankingsReceived stamp the time.
            EventReceiver<RankingsReceived>.ListenOnce(Mgr, OnRankingsReceived);
            Mgr.RequestRankings(MiniGameTypes.AllMiniGames.ConvertAll(item =>
                                                                        {
                                                                            float bestScore = Convert.ToSingle(ZENLALIAMetrics.Instance.GetBestScore(item));
                                                                            return new Pair<string, float>(GetMinigameScoreLeaderboardID(item), bestScore);
                                                                        }));
        }

        /// <summary>
        /// Sends the same request as the eligible path but skips the Stats-access and three-day
        /// checks; a complete response still restarts the three-day window.
        /// </summary>
        public static void ForceRequestAllMinigameRankings()
        {
            EventReceiver<RankingsReceived>.ListenOnce(Mgr, OnRankingsReceived);
            Mgr.RequestRankings(MiniGameTypes.AllMiniGames.ConvertAll(item =>
                                                                        {
                                                                            float bestScore = Convert.ToSingle(ZENLALIAMetrics.Instance.GetBestScore(item));
                                                                            return new Pair<string, float>(GetMinigameScoreLeaderboardID(item), bestScore);
                                                                        }));
        }

        /// <summary>
        /// Single-leaderboard requests register no RankingsReceived handler, so they never update
        /// the full-retrieval timestamp.
        /// </summary>
        public static void RequestMinigameRanking(string _minigame)
        {
            Mgr.RequestRankings(GetMinigameScoreLeaderboardID(_minigame));
        }

        public static void RequestMinigameRanking(string _minigame, float _score)
        {
            Mgr.RequestRankings(GetMinigameScoreLeaderboardID(_minigame), _score);
        }

        /// <summary>
        /// For example, "x" maps to "x_score"; OnRankingsReceived uses this same mapping to match
        /// responses.
        /// </summary>
        public static string GetMinigameScoreLeaderboardID(string _minigame)
        {
            return _minigame + "_score";
        }

        /// <summary>
        /// The timestamp is saved only when the returned leaderboard IDs, as a set, exactly equal
        /// the IDs for all minigames. A missing or extra ID leaves the timestamp unchanged, so the
        /// next eligible check asks again. Duplicate IDs collapse in the set.
        /// </summary>
        private static void OnRankingsReceived(RankingsReceived _ev)
        {
            List<string> leaderboardIDs = _ev.Rankings.Rankings.ToList().ConvertAll(item => item.LeaderboardID);
            List<string> allRankingIDs = MiniGameTypes.AllMiniGames.ToList().ConvertAll(GetMinigameScoreLeaderboardID);

            HashSet<string> receivedRankingIDs = new HashSet<string>(leaderboardIDs);

            bool receivedAllRankings = receivedRankingIDs.SetEquals(allRankingIDs);
            if (receivedAllRankings)
            {
                SW.Storage.Set(kAllRankingsRetrievedLastDate, DateUtils.GetUNIXTimestampUTC());
            }
        }

        /// <summary>
        /// Stats access is checked before the delay. With a stamp 2 days old the result is false;
        /// at 3 days or more it is true.
        /// </summary>
        private static bool ShouldRequestAllRankings
        {
            get
            {
                var lastTime = DateUtils.dateFromUNIXTimestampUTC(SW.Storage.Get<long>(kAllRankingsRetrievedLastDate, 0));

                bool hasAccessToStatsPanel = ServicesByType.GetService<IFeatureAccessProvider>().IsStatsAccessible;
                if (!hasAccessToStatsPanel)
                {
                    Logger.Info("Ranking information will not be retrieved, because the user does not have access to the Stats panel");
                    return false;
                }

                bool enoughTimeHasPassed = DateTime.UtcNow - lastTime >= m_minDelayToRequstAll;
                if (!enoughTimeHasPassed)
                {
                    Logger.Info("Ranking information was retrieved too recently: " + lastTime + ". Won't request again until " + (lastTime + m_minDelayToRequstAll));
                    return false;
                }

                Logger.Info("All conditions are met; we will request all rankings");
                return true;
            }
        }

        /// <summary>
        /// Read through Luminus.Instance on every access instead of being cached.
        /// </summary>
        private static LeaderboardsMgr Mgr
        {
            get
            {
                return Luminus.Instance.LeaderboardsMgr;
            }
        }
    }

}
