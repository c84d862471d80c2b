/*
 * Connects the game to Facebook and to platform game services. The Facebook helper publishes a
 * score to Facebook as a link message. It logs the user in with read permissions and fetches basic
 * profile data, caching the raw JSON in storage under one key. It then downloads two profile
 * picture sizes, announcing each with a ProfilePicReady event. The leaderboard and achievement
 * wrappers each build, once, a dictionary from custom names to market-specific IDs taken from
 * Vars. They then forward scores and progress to SW.GameServices under those IDs. All three
 * classes are lazily created singletons reached through their static accessors.
 */
using System;
using System.Collections.Generic;
using Brimenex.Authentication;
using Brimenex.Core;
using Brimenex.ThirdParty.TinyJSON;
using TinyJSON;
using ZENLALIA;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.Network;
using ValleRia.IO;
using ValleRia.Logging;
using ValleRia.Sharing;
using ValleRia.Social;
using ValleRia.StlAbstraction;
using UnityEngine;
using Logger = ValleRia.Logging.Logger;

/// <summary>
/// This class will replace <see cref="FacebookHelper"/>
/// Handles all initialization and data management concerns relative to Facebook.
/// </summary>
public class ZENLALIAFacebookHelper : EventDispatcher
{
    //
    // Facebook URL
    //
    private const string FB_APP_URL = @"http://www.puzzlegame.example/?utm_source={0}&utm_medium=facebook_app&utm_content={1}&utm_campaign=share";

    /// <summary>
    /// Same placeholders as FB_APP_URL, where {0} is the edition name and {1} is the minigame
    /// display name, plus a redirect_uri parameter. PublishScore uses this template only on the
    /// Windows Store players.
    /// </summary>
    private const string FB_APP_WSA_URL =
            @"http://www.puzzlegame.example/?utm_source={0}&utm_content={1}&utm_campaign=share&redirect_uri=http://www.facebook.com/connect/login_success.html";

    /// <summary>
    /// {0} is filled with the raw result.gameId, not the translated display name used in the link
    /// and description.
    /// </summary>
    private const string FB_ICON_BASE_URL = @"http://cdn.puzzlegame.example/icons/fb/{0}.png";

    //
    // Login methods
    //
    public const string AUTH_AUTO        = "auto";
    /// <summary>
    /// Used as the sharer key, the LocalUserParserMgr and LocalUserRepo key, and the method name in
    /// every AuthMethodInfo built here.
    /// </summary>
    public const string AUTH_FACEBOOK    = "facebook";
    public const string AUTH_GAMECENTER  = "game_center";

    //
    // FB query params
    //
    private const string BASIC_INFO_QUERY           = "me?fields=id,first_name,last_name,age_range,gender,email";
    /// <summary>
    /// redirect=0 makes the Graph API answer with JSON describing the picture instead of the image
    /// bytes. GetPicUrl then reads data.url from that JSON.
    /// </summary>
    private const string PROFILE_PIC_QUERY          = @"me/picture?width=80&height=80&redirect=0";
    private const string PROFILE_PIC_LARGE_QUERY    = @"me/picture?width=200&height=200&redirect=0";

    //
    // Static vars
    //
    private static ZENLALIAFacebookHelper _instance;
    
    /// <summary>
    /// Storage key for the raw JSON returned by BASIC_INFO_QUERY. HandleUserDataSuccess writes it,
    /// Logout removes it and GetLastUserInfo parses it.
    /// </summary>
    private const string kLastFBUserInfo = @"last_fb_user_info";

    /// <summary>
    /// Private so that the only instance is the one created by Instance.
    /// </summary>
    private ZENLALIAFacebookHelper()
    {
    }

    public static ZENLALIAFacebookHelper Instance
    {
        get
        {
            // Created on first access and reused afterwards, so listeners added to it stay
            // attached for the life of the process.
            if (_instance == null)
            {
                _instance = new ZENLALIAFacebookHelper();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Builds a Facebook link message for a finished game and hands it to the sharer. onFinished
    /// receives the share result whatever it is. Only a successful share also records analytics and
    /// starts a login through ACBFBLumHelper.
    /// </summary>
    public void PublishScore(GameResultInfo result, Action<ShareEvent.ShareResult> onFinished)
    {
        // gameid is the display name from MinigameInfo and is what appears in the link and
        // description text. The icon URL still uses the raw ID.
        string gameid = MinigameInfo.GetName(result.gameId);
        string icon_fb_url = string.Format(FB_ICON_BASE_URL, result.gameId);

        string appurl;
        // Both Windows Store player types get the template carrying redirect_uri. Every other
        // platform gets the plain link.
        if(Application.platform == RuntimePlatform.MetroPlayerX86 || Application.platform == RuntimePlatform.MetroPlayerARM)
        {
            appurl = string.Format(FB_APP_WSA_URL, AppCommon.IsPremiumVersion() ? @"AClockworkBrainPremium" : @"AClockworkBrain", gameid);
        }
        else
        {
            appurl = string.Format(FB_APP_URL, AppCommon.IsPremiumVersion() ? @"AClockworkBrainPremium" : @"AClockworkBrain", gameid);
        }
        
        // Left empty when the game was not flawless, so the placeholder for it in the translated
        // template disappears from the text.
        string flawless = result.flawless
            ? TextManager.Translate("fbShareMsg_flawless")
            : string.Empty;

        string description = string.Empty;

        // Needs both the flag and a positive level. For example, insaneRound true with
        // insaneRoundLevel 0 falls through to the Challenge or plain score text.
        if (result.insaneRound && result.insaneRoundLevel > 0)
        {
            description = string.Format(
                TextManager.Translate("fbShareMsg_insane"),
                result.insaneRoundLevel,
                result.score,
                flawless,
                gameid);
        }
        else if (result.gameId == "Challenge")
        {
            // Joins the session game IDs with ", " and no trailing separator. For example,
            // ["A","B","C"] gives "A, B, C" and an empty list gives an empty string.
            string sessionGames = string.Empty;
            for (int i = 0; i < result.sessionGamesIds.Count; i++)
            {
                sessionGames += result.sessionGamesIds[i] + (i == result.sessionGamesIds.Count - 1 ? string.Empty : ", ");
            }

            // Arguments fill {0} score, {1} flawless text, {2} game name and {3} session list of
            // the translated template, so the template must use that order.
            description = string.Format(
                TextManager.Translate("fbShareMsg_score_Challenge"),
                result.score,
                flawless,
                gameid, sessionGames);
        }
        else
        {
            description = string.Format(
                TextManager.Translate("fbShareMsg_score"),
                result.score,
                flawless,
                gameid);
        }
        
        // title and descriptioon come from premium-dependent keys. descriptioon is the fixed sub
        // quote placed in link_caption, while description is the score text built above.
        string title        = TextManager.Translate(
            AppCommon.IsPremiumVersion() ? "fbShareTitle_premium" : "fbShareTitle");
        string descriptioon = TextManager.Translate(
            AppCommon.IsPremiumVersion() ? "fbShareSubQuote_premium" : "fbShareSubQuote");
        string caption      = SW.AppHelper.AppName;

        Debug.Log(@"Sending to Facebook:
   " + title + @"
    " + description + @"
    " + descriptioon + @"
    " + icon_fb_url.Replace(@" ", @"%20") + @"
    " + appurl.Replace(@" ", @"%20"));
        
        var sharer = SW.SharerFactory.GetSharer(AUTH_FACEBOOK);
        var message = new Message();
        message["link_name"] = title;
        message["link_caption"] = descriptioon;
        message["description"] = description;
        // Only spaces are percent-escaped, both here and in the link URI. Any other character goes
        // through as is.
        message["picture"] = icon_fb_url.Replace(@" ", @"%20");
        message.AddUri(appurl.Replace(@" ", @"%20"));
        
        // A fresh dispatcher per share means the handler only ever sees events raised for this
        // message.
        EventDispatcher eventDispatcher = new EventDispatcher();
        var handler = new EventReceiver<Event>(_ev =>
        {
            ShareEvent ev = _ev as ShareEvent;
            // onFinished runs before the success follow-up, so the caller learns the outcome even
            // when the follow-up calls do work of their own.
            onFinished(ev.Result);

            if (ev.Success)
            {
                ZENLALIAAnalytics.instance.ConnectToFacebook(@"fb_share");
                ACBFBLumHelper.Instance.Login(null, null);
            }
        });
        eventDispatcher.AddListener(handler);
        sharer.Share(message, eventDispatcher);
    }
    
    /// <summary>
    /// Attempt to login with read permissions, and on success, update artwork information and call _onSuccess
    /// Call _onFailure on failure.
    /// </summary>
    public void LoginBasic(Action<AuthMethodInfo> _onSuccess, Action<IFBResultInfo> _onFailure)
    {
        // With an active session, the method fetches basic user data and then starts both profile
        // picture downloads before calling _onSuccess. Without one, it requests a login and, once
        // a session exists, calls itself again. The second call takes this first branch.
        if (FBHelper.UserIsLoggedIn)
        {
            // RequestUserData calls back even when the data request fails, so _onSuccess runs
            // after any successful login. The picture requests are only started here, and their
            // results arrive later as ProfilePicReady events.
            RequestUserData(
                _info => {
                    RequestProfilePicInfo();
                    _onSuccess(_info);
                },
                new AuthMethodInfo(AUTH_FACEBOOK, FBHelper.UserID)
            );
        }
        else
        {
            FBHelper.LoginWithReadPermissions(
                ReadPermissions,
                _result =>
                {
                    Logger.Info(@"_result=" + _result);
                    
                    // Only Failed and CancelledByUser reach _onFailure. Any other result that
                    // leaves no logged-in user invokes neither callback.
                    if (_result.FailureReason == FailureReason.Failed
                        || _result.FailureReason == FailureReason.CancelledByUser)
                    {
                        _onFailure(_result);
                    }
                    else if (FBHelper.UserIsLoggedIn)
                    {
                        // UserIsLoggedIn is now true, so this call takes the first branch and
                        // recursion stops after one level.
                        LoginBasic(_onSuccess, _onFailure);
                    }
                }
            );
        }
    }

    /// <summary>
    /// Logout user if they are logged in, clear authentication variables.
    /// </summary>
    public void Logout()
    {
        FBHelper.Logout();
        // Removing the cached JSON makes GetLastUserInfo return null until the next successful
        // user data request.
        SW.Storage.Remove(kLastFBUserInfo);
    }

    /// <summary>
    /// Get the last stored profile information (null if not logged in); this
    /// is a shortcut access to the information from the facebook login that is
    /// stored in the user preferences.
    /// </summary>
    public LocalUser GetLastUserInfo()
    {
        // The null default marks that nothing has been stored, which happens before the first
        // successful data request or after Logout.
        var storedJson = SW.Storage.Get<string>(kLastFBUserInfo, null);
        
        if (storedJson == null)
        {
            return null;
        }

        // Uses the same Facebook parser as HandleUserDataSuccess, so the stored JSON is read back
        // the way it was first parsed.
        var deserializer = ServicesByType
                .GetService<LocalUserParserMgr>().GetItem(AUTH_FACEBOOK);
        
        // A stored value that the parser rejects is treated like no stored value at all.
        try
        {
            return deserializer.CreateUser(storedJson);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Pull user meta data from facebook
    /// </summary>
    private void RequestUserData(Action<AuthMethodInfo> _callback, AuthMethodInfo _info)
    {
        // Sends a GET for id, names, age range, gender and email. On NoError the response is
        // passed to HandleUserDataSuccess. In every case _callback receives the same _info that
        // was passed in.
        FBHelper.API(
            BASIC_INFO_QUERY,
            HTTPMethod.GET,
            _result =>
            {
                if (_result.FailureReason == FailureReason.NoError)
                {
                    HandleUserDataSuccess(_info, _result.Data);
                }
                _callback(_info);
            },
            null
        );
    }

    /// <summary>
    /// Starts two independent requests, Normal and Large, each writing to its own file. They may
    /// finish in either order, and each dispatches its own ProfilePicReady.
    /// </summary>
    private void RequestProfilePicInfo()
    {
        // The target path is computed when the request starts, from ProfilePicDir and so from the
        // user ID current at that moment.
        RequestPicInfo(PicSize.Normal, ZENLALIASocialUtils.GetProfilePicPath(ProfilePicDir, PicSize.Normal));
        RequestPicInfo(PicSize.Large, ZENLALIASocialUtils.GetProfilePicPath(ProfilePicDir, PicSize.Large));
    }

    private void RequestPicInfo(PicSize _size, string _profilePicPath)
    {
        // GetPicRequestUrl maps only Normal and Large, and returns null for any other size.
        var requestUrl = GetPicRequestUrl(_size);
        FBHelper.API(requestUrl, HTTPMethod.GET,
            _result =>
            {
                if (_result.FailureReason == FailureReason.NoError)
                {
                    DownloadProfilePic(_size, _result.Data, _profilePicPath);
                }
            }
        );
    }

    /// <summary>
    /// Pushes the raw JSON to the meta updater, stores a parsed LocalUser in the repo, then caches
    /// the JSON. If CreateUser throws, the later steps are skipped and nothing is cached.
    /// </summary>
    private void HandleUserDataSuccess(AuthMethodInfo _info, string _serializedData)
    {
        ServicesByType.GetService<IAuthMetaUpdater>()
                .UpdateMeta(_info, _serializedData);

        var deserializer = ServicesByType
                .GetService<LocalUserParserMgr>().GetItem(AUTH_FACEBOOK);
        ServicesByType.GetService<LocalUserRepo>().Add(AUTH_FACEBOOK, deserializer.CreateUser(_serializedData));

        SW.Storage.Set(kLastFBUserInfo, _serializedData);
    }

    private void DownloadProfilePic(PicSize _size, string _picInfoJson, string _profilePicPath)
    {
        // The directory is created before the download writes the file into it.
        Directory.CreateDirectory(ProfilePicDir);

        var picUrl = GetPicUrl(_picInfoJson);

        // GetPicUrl returns null for any response that lacks an object data holding url. Such a
        // response is logged and no event is sent.
        if (picUrl == null)
        {
            Logger.Error("Cannot parse the url for the Facebook profile picture");
            return;
        }

        try
        {
            // A malformed URL makes the Uri constructor throw, and that exception is caught below
            // together with download errors. ProfilePicReady is sent only when Download returns
            // without throwing.
            FileDownload.Download(
                new Uri(picUrl),
                _profilePicPath
                );
            this.DispatchEvent(new ProfilePicReady(_size));
        }
        catch (Exception _e)
        {
            Logger.Error("Error while downloading Facebook profile picture: " + _e);
        }
    }

    private void LoginWithAuthMethod(string _method, string _uuid)
    {
        // Wraps the method name and UUID in an AuthMethodInfo for Luminus.
        Luminus.Instance.LoginWithAuthMethod(new AuthMethodInfo(_method, _uuid));
    }

    private string GetPicRequestUrl(PicSize _size)
    {
        // Normal maps to the 80-pixel query and Large to the 200-pixel query.
        switch (_size)
        {
            case PicSize.Normal:
                return PROFILE_PIC_QUERY;

            case PicSize.Large:
                return PROFILE_PIC_LARGE_QUERY;

            default:
                return null;
        }
    }

    /// <summary>
    /// Expects the shape {"data": {"url": "…"}}. For example,
    /// {"data":{"url":"p","is_silhouette":false}} gives "p". A top level that is not an object, a
    /// non-object data value, or a missing url each give null.
    /// </summary>
    private string GetPicUrl(string _picInfoJson)
    {
        var data = TinyJSON.JSON.Load(_picInfoJson) as ProxyObject;
        if (data == null)
        {
            return null;
        }
        
        if (data.HasKey("data"))
        {
            var inner = data.GetValue("data") as ProxyObject;
            
            if (inner == null)
            {
                return null;
            }

            if (inner.HasKey("url"))
            {
                return inner.GetValue("url").ToString();
            }
        }

        return null;
    }

    /// <summary>
    /// Follows CurrentUserID, so the directory changes with the user. With no known user, the empty
    /// ID is what gets passed in.
    /// </summary>
    public string ProfilePicDir { get { return ZENLALIASocialUtils.GetProfilePicDir(CurrentUserID); } }

    /// <summary>
    /// Prefers the live Facebook session ID, then the UUID of the active Facebook auth method in
    /// Luminus, and otherwise returns an empty string.
    /// </summary>
    private string CurrentUserID
    {
        get
        {
            if (!string.IsNullOrEmpty(FBHelper.UserID))
            {
                return FBHelper.UserID;
            }

            var fbInfo = Luminus.Instance.GetActiveAuthMethodInfo(AUTH_FACEBOOK);
            if (fbInfo != null)
            {
                return fbInfo.UUID;
            }

            return string.Empty;
        }
    }

    private IList<string> ReadPermissions
    {
        get
        {
            // Compares the first installed version with System.Version. For example, "2.0.3" or
            // "1.9" ask only for public_profile, while "2.1" also asks for email.
            if (new Version(SW.AppHelper.FirstVersion) <= new Version(@"2.0.3"))
            {
                return new List<string> { @"public_profile" };
            }
            
            return new List<string> {@"public_profile", @"email"};
        }
    }
}

namespace ZENLALIA
{
    /// <summary>
    /// A wrapper class of <see cref="SW.GameServices.Instance"/> for leaderboards that's specific to this game
    /// </summary>
    public class ZENLALIALeaderboards
    {
        /// <summary>
        /// Created lazily by the instance property. The constructor fills the leaderboard map once.
        /// </summary>
        private static ZENLALIALeaderboards _instance;

        /// <summary>
        /// String suffix for the leaderboards for each game
        /// </summary>
        private const string kScoreSuffix = @"_score";

        /// <summary>
        /// The score threshold for a score to be considered elite.
        /// </summary>
        private const int kEliteScoreThreshold = 999998;

        /// <summary>
        /// String suffix for the elite score leaderboards for each game
        /// </summary>
        private const string kEliteSuffix = @"_elite";

        //Leaderboards
        private const string ktotal_play_time = @"TotalPlayTime";
        private const string kmax_streak = @"MaxStreak";
        private const string ktotal_games = @"TotalGames";
        private const string ktotal_flawless = @"TotalFlawless";

        /// <summary>
        /// Maps custom names such as "Anagram_score" to the market-specific IDs read from Vars.
        /// Only the constructor writes to it.
        /// </summary>
        private Dictionary<string, string> leaderboards;

        /// <summary>
        /// For each minigame it adds the score board, and on google_play also the elite board, then
        /// adds the Challenge board. Every name is resolved through Vars. Dictionary.Add throws on
        /// a repeated name, so duplicate entries in AllMiniGames, or a minigame named Challenge,
        /// would stop construction.
        /// </summary>
        private ZENLALIALeaderboards()
        {
            // The capacity is only an initial size hint, and the dictionary grows past it as
            // needed.
            leaderboards = new Dictionary<string, string>(18);
            var customLeaderboardIds = new List<string>();

            //Get the IDs that correspond to the Minigames from Vars
            foreach (string minigameId in MiniGameTypes.AllMiniGames)
            {
                customLeaderboardIds.Add(GetScoreLeaderboardName(minigameId));
                // Elite boards exist only on this market, which matches the elite routing in
                // SubmitMinigameScore.
                if (SW.CurrentPlatformMarketName == @"google_play")
                {
                    customLeaderboardIds.Add(GetEliteScoreLeaderboardName(minigameId));
                }
            }

            customLeaderboardIds.Add(GetScoreLeaderboardName(@"Challenge"));

            foreach (var _id in customLeaderboardIds)
            {
                AddMarketSpecificLeaderboard(_id);
            }
        }

        /// <summary>
        /// Get the instance of the ZENLALIALeaderboards
        /// </summary>
        public static ZENLALIALeaderboards instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ZENLALIALeaderboards();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Get the right ID from Vars
        /// </summary>
        /// <param name="_leaderboardName">The custom ID for the Leaderboard</param>
        private void AddMarketSpecificLeaderboard(string _leaderboardName)
        {
            // The Vars key is "leaderboard_" plus the custom name, for example
            // "leaderboard_Anagram_score".
            leaderboards.Add(_leaderboardName, Vars.i.GetMarketSpecificValue<string>(@"leaderboard_" + _leaderboardName));
        }

        private string GetScoreLeaderboardName(string _gameID)
        {
            return _gameID + kScoreSuffix;
        }

        private string GetEliteScoreLeaderboardName(string _gameID)
        {
            // Gives the same text as kScoreSuffix followed by kEliteSuffix. For example, "Anagram"
            // becomes "Anagram_score_elite".
            return _gameID + @"_score_elite";
        }
        
        public void SubmitMinigameLeaderboards(string _gameId, int _score)
        {
            SubmitMinigameScore(_gameId, _score);
        }

        /// <summary>
        /// Submits default game leaderboard values
        /// </summary>
        public void SubmitWorkoutLeaderboard(int _score)
        {
            // Workout scores always go to the board mapped for "Challenge_score". An unmapped name
            // resolves to an empty string.
            var leaderboardId = GetScoreLeaderboardName(@"Challenge");
            SW.GameServices.Leaderboards.SubmitTo(GetLeaderboardID(leaderboardId), _score);
            SW.Logger.Info(@"Workout score: " + _score + @" submitted to: leaderboard[Challenge] --> " + leaderboardId + @" --> " + GetLeaderboardID(leaderboardId));
        }

        /// <summary>
        /// Submits a new high score for the specified Minigame
        /// </summary>
        /// <param name="_gameId">The Minigame ID that we want to update</param>
        /// <param name="_score">The score that may be greater than our record</param>
        private void SubmitMinigameScore(string _gameId, int _score)
        {
            string leaderboardId = string.Empty;
            // Routes to the elite board only on google_play and only at or above the threshold.
            // For example, 999998 goes to elite and 999997 goes to the normal board. Every other
            // market always uses the normal board.
            if (SW.CurrentPlatformMarketName == @"google_play" && _score >= kEliteScoreThreshold)
            {
                
                leaderboardId = GetEliteScoreLeaderboardName(_gameId);
                
            }
            else
            {
                leaderboardId = GetScoreLeaderboardName(_gameId);
            }


            // The score is sent twice: once to the market-specific ID and once to the custom name
            // itself.
            SW.GameServices.Leaderboards.SubmitTo(GetLeaderboardID(leaderboardId), _score);
            SW.GameServices.Leaderboards.SubmitTo(leaderboardId, _score);
            SW.Logger.Info(@"Sending [" + _gameId + @"] --> " + leaderboardId + @" --> : " + _score);
        }

        private void SubmitCommonMinigameLeaderboards()
        {
            // GetTotalDuration is taken as seconds. For example, 3725 becomes 1 h 2 min 5 s.
            var time = new TimeSpan(0, 0, Content.ZENLALIAMetrics.Instance.GetTotalDuration());
            SW.GameServices.Leaderboards.SubmitTo(GetLeaderboardID(ktotal_play_time), time);
            SW.GameServices.Leaderboards.SubmitTo(GetLeaderboardID(ktotal_games), Content.ZENLALIAMetrics.Instance.GetGamesPlayed());
        }
        
        private string GetLeaderboardID(string customId)
        {
            string leaderboardID;

            // An unknown custom name gives an empty string rather than an exception.
            if (leaderboards.TryGetValue(customId, out leaderboardID))
            {
                return leaderboardID;
            }
            else
            {
                return string.Empty;
            }
        }

        public string[] GetAllLeaderboardIDs()
        {
            // Keys and Values of the same unchanged Dictionary enumerate in matching order, so
            // this array lines up index by index with GetAllLeaderboardNames.
            var ids = new string[leaderboards.Values.Count];
            leaderboards.Values.CopyTo(ids, 0);

            return ids;
        }

        public string[] GetAllLeaderboardNames()
        {
            var values = new string[leaderboards.Keys.Count];
            leaderboards.Keys.CopyTo(values, 0);

            return values;
        }

        public string GetLeaderboardIdForGame(string gameId)
        {
            string leaderboardID;

            // Always looks up the normal score board, never the elite one, whatever the market.
            if (leaderboards.TryGetValue(GetScoreLeaderboardName(gameId), out leaderboardID))
            {
                return leaderboardID;
            }
            else
            {
                return string.Empty;
            }
        }
    }
    /// <summary>
    /// A wrapper class of <see cref="SW.GameServices.Instance"/> for achievements that's specific to this game
    /// </summary>
    public class ZENLALIAAchievements
    {
        /// <summary>
        /// String suffix for the achievements for each game
        /// </summary>
        private const string kScoreSuffix = @"_score";

        /// <summary>
        /// The per-game names are a minigame ID plus kScoreSuffix. ProcessAchievementsForMinigame
        /// finds them only when the game ID matches that prefix, for example "Anagram" →
        /// "Anagram_score".
        /// </summary>
        private const string kScrolling_silhouettes_score = @"ScrollingSilhouettes_score";
        private const string kMissing_tiles_score = @"MissingTiles_score";
        private const string kAnagrams_score = @"Anagram_score";
        private const string kChase_the_numbers_score = @"ChaseTheNumbers_score";
        private const string kSize_matters_score = @"SizeMatters_score";
        private const string kWord_length_score = @"WordLength_score";
        private const string kSculpt_away_score = @"Sculpt_score";
        private const string kDirections_score = @"Directions_score";
        private const string kTop_view_score = @"TopView_score";
        private const string kWhat_has_changed_score = @"WhatHasChanged_score";
        private const string kLabel_it_score = @"LabelIt_score";
        private const string kLogic_tiles_score = @"LogicTiles_score";
        private const string kSpeed_match_score = @"SpeedMatch_score";
        private const string kWheelOfColors_score = @"WheelOfColors_score";
        private const string kScrambledWords_score = @"ScrambledWords_score";
        private const string kSolo_score = @"Solo_score";
        private const string kMatchingEnds_score = @"MatchingEnds_score";
    
        /// <summary>
        /// Achievements not tied to one minigame: pack progress, session counts, flawless counts, a
        /// score threshold and feature unlocks.
        /// </summary>
        private const string kPack0_score = @"pack0_score";
        private const string kPlay_sessions_1 = @"play_sessions_1";
        private const string kPlay_sessions_2 = @"play_sessions_2";
        private const string kPlay_sessions_3 = @"play_sessions_3";
        private const string kPractice_0 = @"practice_0";
        private const string kPractice_1 = @"practice_1";
        private const string kFlawless_1 = @"flawless_1";
        private const string kFlawless_2 = @"flawless_2";
        private const string kFlawless_3 = @"flawless_3";
        private const string kAll_item_packs_unlocked = @"all_item_packs_unlocked";
        private const string kPractice_unlocked = @"practice_unlocked";
        private const string kCreate_challenge_unlocked = @"create_challenge_unlocked";
        private const string kSize_compare_unlocked = @"size_compare_unlocked";
        private const string kScore_any_game = @"score_any_game";

        private static ZENLALIAAchievements _instance;

        /// <summary>
        /// Maps custom achievement names to market-specific IDs. The constructor fills it and later
        /// code only reads it.
        /// </summary>
        private Dictionary<string, string> achievements;
    
        private ZENLALIAAchievements()
        {
            achievements = new Dictionary<string, string>();
            const string anagram = kAnagrams_score;
            const string chasethenumbers = kChase_the_numbers_score;
            const string directions = kDirections_score;
            const string labelit = kLabel_it_score;
            const string logictiles = kLogic_tiles_score;
            const string missingtiles = kMissing_tiles_score;
            const string sizematters = kSize_matters_score;
            const string scrollingsilhouettes = kScrolling_silhouettes_score;
            const string sculpt = kSculpt_away_score;
            const string speedmatch = kSpeed_match_score;
            const string topview = kTop_view_score;
            const string whathaschanged = kWhat_has_changed_score;
            const string wordlength = kWord_length_score;
            const string wheelofcolors = kWheelOfColors_score;
            const string scrambled = kScrambledWords_score;
            const string solo = kSolo_score;
            const string matchingends = kMatchingEnds_score;
            const string pack0 = kPack0_score;
            const string play_sessions_1 = kPlay_sessions_1;
            const string play_sessions_2 = kPlay_sessions_2;
            const string play_sessions_3 = kPlay_sessions_3;
            const string practice_0 = kPractice_0;
            const string practice_1 = kPractice_1;
            const string flawless_1 = kFlawless_1;
            const string flawless_2 = kFlawless_2;
            const string flawless_3 = kFlawless_3;
            const string score_any_game = kScore_any_game;
            const string all_item_packs_unlocked = kAll_item_packs_unlocked;
            const string practice_unlocked = kPractice_unlocked;
            const string create_challenge_unlocked = kCreate_challenge_unlocked;
        
            // 30 names in all: 17 per-game score achievements followed by 13 general ones.
            var achievementIds = new List<string>()
            {
                anagram,
                chasethenumbers,
                directions,
                labelit,
                logictiles,
                missingtiles,
                sizematters,
                scrollingsilhouettes,
                sculpt,
                speedmatch,
                topview,
                whathaschanged,
                wordlength,
                wheelofcolors,
                scrambled,
                solo,
                matchingends, 
                pack0,
                play_sessions_1, 
                play_sessions_2, 
                play_sessions_3,
                practice_0, 
                practice_1,
                flawless_1, 
                flawless_2, 
                flawless_3,
                score_any_game,
                all_item_packs_unlocked, 
                practice_unlocked, 
                create_challenge_unlocked,
            };

            // Each name is resolved through Vars once. A repeated name would make Dictionary.Add
            // throw.
            foreach (var _id in achievementIds)
            {
                AddMarketSpecificAchievement(_id);
            }
        }

        /// <summary>
        /// Get the instance of the ZENLALIAAchievements
        /// </summary>
        public static ZENLALIAAchievements instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ZENLALIAAchievements();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Get the right ID from Vars
        /// </summary>
        /// <param name="_achievementName">The custom ID for the achievement</param>
        private void AddMarketSpecificAchievement(string _achievementName)
        {
            // The Vars key is "achievement_" plus the custom name, for example
            // "achievement_flawless_1".
            achievements.Add(_achievementName, Vars.i.GetMarketSpecificValue<string>(@"achievement_" + _achievementName));
        }
        
        /// <summary>
        /// Get the right ID from Vars
        /// </summary>
        /// <param name="_achievementName">The custom ID for the achievement</param>
        private void AddPlatformSpecificAchievement(string _achievementName)
        {
            // Same key shape as AddMarketSpecificAchievement, resolved per platform instead of per
            // market.
            achievements.Add(_achievementName, Vars.i.GetPlatformSpecificValue<string>(@"achievement_" + _achievementName));
        }
    
        /// <summary>
        /// Add the right ID from Vars
        /// </summary>
        /// <param name="_achievementName">The custom ID for the achievement</param>
        /// <param name="_achievementID">The custom Achievement ID</param>
        private void AddAchievement(string _achievementName, string _achievementID)
        {
            achievements.Add(_achievementName, _achievementID);
        }

        /// <summary>
        /// Called each time to player finishes a game session or hits the pause button
        /// </summary>
        /// <param name="_gameId">The Minigame ID</param>
        public void ProcessAchievementsForSingleGame(string _gameId)
        {
            // Runs the per-game checks first (score, pack and flawless), then the quick-game
            // session counts.
            ProcessAchievementsForMinigame(_gameId);
            CheckCommonGamemodeAchievements(@"quick_game");
        }

        /// <summary>
        /// Called when the challenge/workout session is completed
        /// </summary>
        public void ProcessAchievementsOnChallengeCompleted()
        {
            CheckCommonGamemodeAchievements(@"custom_workout");
        }

        /// <summary>
        /// Set the player's achievement progress in percentage.
        /// The new value must be a higher percentage greater than the previously stored value.
        /// If a lower progress value then what's currently stored is specified,
        /// the existing value is not modified.
        /// </summary>
        /// <param name="_id">The Achievement id</param>
        /// <param name="_current">The score that may be greater than our record</param>
        /// <param name="_total">The value needed to complete the achievement</param>
        public void SetAchievementProgress(string _id, uint _current, uint _total)
        {
            SW.GameServices.Achievements.SetProgress(_id, _current, _total);
            // The analytics completion event fires on every call where current reaches total, not
            // only the first time.
            if (_current >= _total)
            {
                ZENLALIAAnalytics.instance.AchievementCompleted(_id);
            }
        }

        /// <summary>
        /// Report an achievement as being unlocked. An achievement can only be unlocked once on each device/account
        /// </summary>
        /// <param name="_id">The custom achievement id</param>
        public void UnlockAchievement(string _id)
        {
            SW.GameServices.Achievements.Unlock(_id);
            // Analytics is told on every call, even if the achievement was unlocked before.
            ZENLALIAAnalytics.instance.AchievementCompleted(_id);
        }

        /// <summary>
        /// Checks the score achievements for the specified Minigame
        /// </summary>
        public void ProcessAchievementsForMinigame(string _gameId)
        {
            // The game's score achievement unlocks once an insane round has been reached at least
            // once in that game. Its name is built as gameId plus "_score".
            if (Content.ZENLALIAMetrics.Instance.GetTotalInsaneRoundsReached(_gameId) > 0)
            {
                UnlockAchievement(GetAchievementID(_gameId + kScoreSuffix));
            }

            // Pack progress is recomputed only after one of the four pack games. It counts those
            // whose best stars are at least 3, so two such games report 2 of 4.
            if (_gameId == @"ScrollingSilhouettes" || _gameId == @"Anagram" || _gameId == @"ChaseTheNumbers" || _gameId == @"MissingTiles")
            {
                float championshipLevelValue = 3.0f;
                int packCompleteCount = (GetBestStarsValue(@"ScrollingSilhouettes") >= championshipLevelValue ? 1 : 0)
                                       + (GetBestStarsValue(@"Anagram") >= championshipLevelValue ? 1 : 0)
                                       + (GetBestStarsValue(@"ChaseTheNumbers") >= championshipLevelValue ? 1 : 0)
                                       + (GetBestStarsValue(@"MissingTiles") >= championshipLevelValue ? 1 : 0);

                SetAchievementProgress(GetAchievementID(kPack0_score),
                        (uint) packCompleteCount,
                        4);
            }

            CheckCommonMinigameAchievements();
        }
        
        private float GetBestStarsValue(string _minigame)
        {
            // Takes the Second element of the pair returned by GetBestStars as the star value.
            return ZENLALIA.Content.ZENLALIAMetrics.Instance.GetBestStars(_minigame).Second;
        }

        /// <summary>
        /// The empty default matches neither branch, so calling without a known mode sends nothing.
        /// </summary>
        private void CheckCommonGamemodeAchievements( string gameMode = "" )
        {
            IHistoricalMetricsProvider metrics = ServicesByType.GetService<IHistoricalMetricsProvider>();
            int totalSessions = 0;
            if( gameMode == "custom_workout" )
            {
                totalSessions = metrics.CustomWorkoutSessionsComplete;
                SW.Logger.Info(@"Sending " + totalSessions + @" workout sessions played in all time");
                // All three tiers receive the same count. For example, 120 sessions completes the
                // 25 and 100 tiers and leaves 250 in progress.
                uint[] counts = { 25, 100, 250 };
                SetAchievementProgress(GetAchievementID(kPlay_sessions_1), (uint)totalSessions, counts[ 0 ]);
                SetAchievementProgress(GetAchievementID(kPlay_sessions_2), (uint)totalSessions, counts[ 1 ]);
                SetAchievementProgress(GetAchievementID(kPlay_sessions_3), (uint)totalSessions, counts[ 2 ]);
            }
            else if( gameMode == "quick_game" )
            {
                totalSessions = metrics.QuickGameSessionsComplete;
                SW.Logger.Info(@"Sending " + totalSessions + @" single games played in all time");
                // Same pattern with two tiers. For example, 60 sessions completes 50 and reports
                // 60 of 100.
                uint[] counts = { 50, 100 };
                SetAchievementProgress(GetAchievementID(kPractice_0), (uint)totalSessions, counts[ 0 ]);
                SetAchievementProgress(GetAchievementID(kPractice_1), (uint)totalSessions, counts[ 1 ]);
            }
        }
    
        /// <summary>
        /// Checks general achievements that should get checked each time the player finishes a round
        /// </summary>
        private void CheckCommonMinigameAchievements()
        {
            // Compares the best score across the owned quick-game minigames against 100000.
            if (GetHighestScore() >= 100000)
            {
                SW.Logger.Info(@"Unlocking achievement for score >= 100.000");
                UnlockAchievement(GetAchievementID(kScore_any_game));
            }

            int flawlessSessions = Content.ZENLALIAMetrics.Instance.GetFlawless();
        
            // Three tiers share one flawless count, in the same way as the session tiers.
            uint[] counts = { 10, 50, 100 };    
            SetAchievementProgress(GetAchievementID(kFlawless_1), (uint)flawlessSessions, counts [ 0 ]);
            SetAchievementProgress(GetAchievementID(kFlawless_2), (uint)flawlessSessions, counts [ 1 ]);
            SetAchievementProgress(GetAchievementID(kFlawless_3), (uint)flawlessSessions, counts [ 2 ]);
        }

        /// <summary>
        /// Checks all achievements when the user reaches the store view.
        /// </summary>
        public void ProcessAchievementsForStore()
        {
            // Pack checks run first, then game mode unlock checks.
            ProcessAchievementsForItempacks();
            ProcessAchievementsForGamemodes();
        }

        /// <summary>
        /// Check if the player has entered all item packs
        /// </summary>
        public void ProcessAchievementsForItempacks()
        {
            // Counts which of the three item pack features are unlocked. Progress is reported only
            // when at least one is unlocked, and 3 of 3 completes the achievement.
            int unlockedPacks = 0;

            if (ZENLALIALumHelper.Instance.IsFeatureUnlocked(@"ItemPack100"))
            {
                unlockedPacks++;
            }
            if (ZENLALIALumHelper.Instance.IsFeatureUnlocked(@"ItemPack200"))
            {
                unlockedPacks++;
            }
            if (ZENLALIALumHelper.Instance.IsFeatureUnlocked(@"ItemPack300"))
            {
                unlockedPacks++;
            }
        
            if (unlockedPacks > 0)
            {
                SetAchievementProgress(GetAchievementID(kAll_item_packs_unlocked), (uint)unlockedPacks, 3);
            }
        }

        /// <summary>
        /// Checks if the player has entered any alternative gamemodes
        /// </summary>
        public void ProcessAchievementsForGamemodes()
        {
            // Each unlocked feature unlocks its own achievement on every call.
            if (ZENLALIALumHelper.Instance.IsFeatureUnlocked(@"CustomWorkout"))
            {
                UnlockAchievement(GetAchievementID(kCreate_challenge_unlocked));
            }
            if (ZENLALIALumHelper.Instance.IsFeatureUnlocked(@"SingleGameMode"))
            {
                UnlockAchievement(GetAchievementID(kPractice_unlocked));
            }
        }

        /// <summary>
        /// Returns the highest score among all Minigames the player has unlocked
        /// </summary>
        private int GetHighestScore()
        {
            // Starts at 0, so an empty list or only negative scores return 0.
            int bestScore = 0;
            int userScore;

            string[] activeMinigames = ZENLALIALumHelper.Instance.GetQuickGameMinigamesOrdered().ToArray();

            foreach (string id in activeMinigames)
            {
                userScore = Content.ZENLALIAMetrics.Instance.GetBestScore(id);
                if (userScore > bestScore)
                {
                    bestScore = userScore;
                }
            }
        
            SW.Logger.Info(@"BestScoreEver: " + bestScore + @", OwnedMinigames: " + activeMinigames.Length);
            return bestScore;
        }
    
        /// <summary>
        /// Get the right ID from Vars
        /// </summary>
        /// <param name="customId">The custom ID for the achievement</param>
        private string GetAchievementID(string customId)
        {
            string achievementID;
        
            // Unknown names give an empty string, which is then passed on to SW.GameServices.
            if (achievements.TryGetValue(customId, out achievementID))
            {
                return achievementID;
            }
            else
            {
                return string.Empty;
            }
        }
    
        /// <summary>
        /// Returns all the achievement IDs for the current game.
        /// </summary>
        /// <returns>An string array of the achievement IDs</returns>
        public string[] GetAllAchievementIDs()
        {
            // Values and Keys of the same Dictionary enumerate in matching order, so this array
            // lines up with GetAllAchievementNames.
            var ids = new string[achievements.Values.Count];
            achievements.Values.CopyTo(ids, 0);
        
            return ids;
        }

        /// <summary>
        /// Returns all the achievement names stored in the database for the current game.
        /// </summary>
        /// <returns>A string array containing the custom achievement names</returns>
        public string[] GetAllAchievementNames()
        {
            var values = new string[achievements.Keys.Count];
            achievements.Keys.CopyTo(values, 0);

            return values;
        }
    }
}
