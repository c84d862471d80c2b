/*
 * Builds the string-to-string parameter dictionaries and event ID strings that analytics calls are
 * made with, and exposes player-context readings (location, energy, tokens, XP, session counts,
 * equipped perks) used to fill them. Most builders start from a fresh dictionary; retention-style
 * events start from GetStandardRetentionParams and layer extra keys on top, with MergeDictionaries
 * letting caller values overwrite the common ones. Context values come from singletons such as
 * ZENLALIAMetrics, SW.AppHelper and Luminus, or from ServicesByType lookups, several of which are
 * wrapped so a failed lookup reads as 0 or false instead of throwing. Event IDs are string.Format
 * patterns joining a fixed prefix with a mode, game ID or count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZENLALIA;
using Brimenex.Core;
using Brimenex.ConnectionMode;
using ZENLALIA.Perks;
using ZENLALIA.Scenes;
using ZENLALIA.Content;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.RateApp;
using UnityEngine;

namespace ZENLALIA
{
public static class AnalyticsHelper
{
    /// <summary>
    /// Wraps one name/value pair in a new dictionary, for events that carry a single parameter.
    /// </summary>
    public static Dictionary<string, string> GetSimpleDic(string _paramName, string _paramValue)
    {
        return new Dictionary<string, string> {{_paramName, _paramValue}};
    }

    /// <summary>
    /// Builds minigame parameters from the live session; _session must be non-null, while a null
    /// _statsProvider only causes skill_index to be left out.
    /// </summary>
    public static Dictionary<string, string> GetMinigameParams(IPlaySessionInfoProvider _session, IProgressStatsProvider _statsProvider)
    {
        var mode = _session.SessionMode;
        // Number of sessions completed so far in this mode, or -1 when no history provider is
        // available (see GetSessionIndex).
        int sessionIndex = GetSessionIndex(mode);
        var diff = _session.DifficultyConfig;

        var parms = new Dictionary<string, string>
                        {
                            { "game", _session.CurrentGame },
                            { "starting_skill_rank", _session.DifficultyConfig.DifficultySkillRank.ToString() },
                            { "game_diff_mode", GetDifficultyMode(diff) },
                            { "minigame_order_in_session", _session.CurrentGameIndex.ToString() },
                            { "play_session_index", sessionIndex.ToString()}, // i.e. if casual, # of casual sessions played so far
                        };

        if (_statsProvider != null) 
        {
            parms.Add("skill_index", _statsProvider.GetMinigameSkillIndex(_session.CurrentGame).ToString());
        }
        
        return parms;
    }

    /// <summary>
    /// Generate GameResult params for a share action.
    /// </summary>
    /// <param name="_gameResult">Result of the game that was shared.</param>
    /// <returns>Dictionary of parameters for share result.</returns>
    public static IDictionary<string, string> GetShareInfo(GameResultInfo _gameResult)
    {
        //NOTE: Variables below are calculated using data prior to the session completing, since the aggregate metrics
        //  don't update until after the session is completed and the session info is cleared. 
        float gameAvgScore = ZENLALIAMetrics.Instance.GetAvgScore(_gameResult.gameId);
        // Compares this score with the stored average as it stood before this session counts; a
        // zero average yields 0 rather than dividing by zero. Example: totalScore 1500 against an
        // average of 1000 gives 1.5, written as "1.5" by the "0.0" format.
        float scoreToAvgRatio = gameAvgScore != 0 ? _gameResult.totalScore / gameAvgScore : 0;

        float gameBestScore = ZENLALIAMetrics.Instance.GetBestScore(_gameResult.gameId);
        // Same zero guard for the best score: 720 against a best of 1200 gives 0.6, written "0.6".
        float scoreToBestRatio = gameBestScore != 0 ? _gameResult.totalScore / gameBestScore : 0;

        // score_approx here is the raw totalScore, unlike GetMinigameResultParams which buckets
        // the score; bonus_level_to_avg_ratio is the fixed text "0.0".
        return new Dictionary<string,string>() 
                        {
                            { "game", _gameResult.gameId },
                            { "score_approx", _gameResult.totalScore.ToString() }, 
                            { "mode", _gameResult.mode.ToString() }, 
                            { "insane_levels", _gameResult.insaneRoundLevel.ToString() }, 
                            { "stars_float", _gameResult.starProgress.ToString("0.0") }, 
                            { "flawless", (_gameResult.flawless) ? "yes" : "no" }, 
                            { "score_to_avg_ratio", scoreToAvgRatio.ToString("0.0") }, 
                            { "score_to_best_ratio", scoreToBestRatio.ToString("0.0") }, 
                            { "bonus_level_to_avg_ratio", "0.0" }, 
                        };
    }
    
    /// <summary>
    /// Generate RateApp params for an enjoy event.
    /// </summary>
    public static Dictionary<string, string> GetRateAppParams(ICommonValueProvider _provider)
    {
        // total_sessions reports the current session ID as the session count, and duration_minutes
        // is cumulative app time rounded to whole minutes by the "0" format (90.6 minutes gives
        // "91").
        return new Dictionary<string, string>() 
                        {
                            { "total_prompts", _provider.GetTotalPrompts().ToString() }, 
                            { "significance_points", _provider.GetTotalSignificanceOfCustomEvents().ToString() }, 
                            { "total_versions_rated", _provider.GetRatedVersions().Count.ToString() }, 
                            { "total_sessions", SW.AppHelper.SessionID.ToString() }, 
                            { "duration_minutes", SW.AppHelper.GetAppDurationCumulative().TotalMinutes.ToString("0") }, 
                            { "total_games", ZENLALIAMetrics.Instance.GetGamesPlayed().ToString() }, 
                        };
    }

    /// <summary>
    /// Ad event parameters; a null _reward leaves the reward key out, so the result then matches
    /// the two-argument overload.
    /// </summary>
    public static Dictionary<string, string> GetAdParams(string _placement, string _network, string _reward)
    {
        var x = new Dictionary<string, string>() 
                        {
                            { "placement", _placement }, 
                            { "network", _network }, 
                            { "current_scene", CurrentLocationName }, 
                        };
        if (_reward != null)
        {
            x["reward"] = _reward;
        }
        return x;
    }

    /// <summary>
    /// Same three keys as the three-argument overload, with no reward.
    /// </summary>
    public static Dictionary<string, string> GetAdParams(string _placement, string _network)
    {
        return new Dictionary<string, string>() 
                        {
                            { "placement", _placement }, 
                            { "network", _network }, 
                            { "current_scene", CurrentLocationName }, 
                        };
    }

    /// <summary>
    /// Generates a copy of the dictionary of params common to analytics events related to retention (i.e. player availability)
    /// These common parameters are the following:
    /// Duration seconds: how long it took for the event to occur
    /// Session count: session index for the current event
    /// Total plays: total minigames played
    /// Day span: days since app installation date
    /// </summary>
    public static Dictionary<string, string> GetStandardRetentionParams(IDictionary<string, string> _other = null)
    {
        var total = new Dictionary<string, string>() 
                        {
                            { "duration_sec", ZENLALIAMetrics.Instance.GetTotalDuration().ToString() }, 
                            { "session", SW.AppHelper.SessionID.ToString() }, 
                            { "times_played_any_minigame", TotalGamesPlayed.ToString() }, 
                            { "day_span", DaysSinceLaunch.ToString() }, 
                        };

        // Caller-supplied keys are merged last, so any that share a name with a common key (such
        // as session) replace the common value; a null _other adds nothing.
        MergeDictionaries(total, _other);
        return total;
    }

    /// <summary>
    /// Copies every entry of _dic2 into _dic1 in place, overwriting duplicate keys, and returns
    /// _dic1 itself rather than a new dictionary. A null _dic2 leaves _dic1 unchanged; _dic1 is
    /// only dereferenced when _dic2 has entries.
    /// </summary>
    public static IDictionary<string, string> MergeDictionaries(IDictionary<string, string> _dic1, IDictionary<string, string> _dic2)
    {
        if (_dic2 != null)
        {
            foreach (var kvp in _dic2)
            {
                _dic1[kvp.Key] = kvp.Value;
            }
        }

        return _dic1;
    }

    /// <summary>
    /// Generates a copy of the params for GameComplete analytics events as of the latest requirements.
    /// </summary>
    public static Dictionary<string, string> GetMinigameResultParams(GameResultInfo _gameResult, IProgressStatsProvider _statsProvider)
    {
        // _statsProvider must be non-null here, unlike in GetMinigameParams; xp and tokens are
        // read from the result's difficulty state.
        int tokens = _gameResult.diffState.GetResourceCount("tokens");
        int xp = _gameResult.diffState.GetResourceCount("xp");
        int skillIndex = _statsProvider.GetMinigameSkillIndex(_gameResult.gameId);
        // score_approx is the bucketed value from GetScoreRangeString, so nearby scores report the
        // same string.
        return new Dictionary<string, string>
                        {
                            { "game", _gameResult.gameId },
                            { "game_diff_mode", GetDifficultyMode(_gameResult) },
                            { "starting_skill_rank", _gameResult.difficultyConfig.DifficultySkillRank.ToString() },
                            { "score_approx", GetScoreRangeString(_gameResult.score) },
                            { "stars_float", _gameResult.starProgress.ToString("0.0")},
                            { "skill_index", skillIndex.ToString() },
                            { "insane_levels", _gameResult.insaneRoundLevel.ToString() },
                            { "xp", xp.ToString() },
                            { "tokens", tokens.ToString() },
                        };
    }
    
    /// <summary>Same params as GetMinigameResultParams, plus the game mode.</summary>
    public static Dictionary<string, string> GetMinigameResultParamsWithMode(GameResultInfo _gameResult, IProgressStatsProvider _statsProvider)
    {
        var paramsNoMode = GetMinigameResultParams(_gameResult, _statsProvider);
        // game_mode is not among the base keys, so this Add cannot collide.
        paramsNoMode.Add("game_mode", _gameResult.mode.ToString());
        return paramsNoMode;
    }

    /// <summary>
    /// Sums score, xp and tokens over every result but takes game_mode and game_diff_mode from the
    /// first result only, so the list must hold at least one entry and the modes of later entries
    /// are not reported.
    /// </summary>
    public static Dictionary<string, string> GetCompositeSessionResultParams(IList<GameResultInfo> _gameResults)
    {
        int tokens = GetAggregatedResourceCount(_gameResults, "tokens");
        int xp = GetAggregatedResourceCount(_gameResults, "xp");

        return new Dictionary<string, string>()
                        {
                            { "game_mode", _gameResults[0].mode.ToString() },
                            { "game_diff_mode", GetDifficultyMode(_gameResults[0]) },
                            { "score_approx", GetAggregatedScore(_gameResults).ToString() },
                            { "xp", xp.ToString() },
                            { "tokens", tokens.ToString() },
                        };
    }

    // ********** Events for minigame rewards, items ********** 

    public static Dictionary<string, string> GetUnlockItem(string _itemID)
    {
        // Starts from the retention parameters; item, current_scene and tokens are not among their
        // keys, so these Add calls do not collide.
        var parms = GetStandardRetentionParams();
        parms.Add("item", _itemID);
        parms.Add("current_scene", CurrentLocationName);
        parms.Add("tokens", CurrentTokens.ToString());
        // Only IDs listed as minigames get a per-game play count.
        if (IsMinigame(_itemID))
        {
            parms.Add("times_played_minigame", GetTotalTimesPlayedMinigame(_itemID).ToString());
        }
        return parms;
    }
    
    public static Dictionary<string, string> GetUnlockItemError(string _itemID, string _status, string _reason)
    {
        // Reuses the unlock-attempt parameters and sets the response fields through the indexer,
        // so an existing key is overwritten rather than throwing.
        var parms = GetUnlockItem(_itemID);
        parms["response_status"] = _status;
        parms["failure_reason"] = _reason;

        return parms;
    }

    public static Dictionary<string, string> GetItemUnlocked(string _itemID)
    {
        // Same shape as GetUnlockItem except that the token balance is stored under tokens_after.
        var parms = GetStandardRetentionParams();
        parms.Add("item", _itemID);
        parms.Add("current_scene", CurrentLocationName);
        parms.Add("tokens_after", CurrentTokens.ToString());
        if (IsMinigame(_itemID))
        {
            parms.Add("times_played_minigame", GetTotalTimesPlayedMinigame(_itemID).ToString());
        }
        return parms;
    }
    
    public static Dictionary<string, string> GetPurchaseItem(string _itemID)
    {
        // Built from GetItemUnlocked with the token balance removed, leaving the retention keys,
        // item, current_scene and, for minigames, times_played_minigame.
        var parms = GetItemUnlocked(_itemID);
        parms.Remove("tokens_after");
        return parms;
    }

    public static Dictionary<string, string> GetItemPurchased(string _itemID)
    {
        // Produces the same dictionary as GetPurchaseItem.
        var parms = GetItemUnlocked(_itemID);
        parms.Remove("tokens_after");
        return parms;
    }
	
    public static Dictionary<string, string> GetEnergyRefillParams(int _shownAds = -1, int _totalAds = -1)
    {

        var parms = new Dictionary<string, string>
        {
            { "energy", CurrentEnergy.ToString() },
            { "max_energy", MaxEnergy.ToString() },
            { "current_scene", CurrentLocationName }
        };
        
        // -1, the default, omits the matching ads key; 0 and above are reported.
        if (_shownAds > -1)
        {
            parms.Add("ads_shown", _shownAds.ToString());
        }
        
        if (_totalAds > -1)
        {
            parms.Add("ads_total", _totalAds.ToString());
        }
        
        // The energy keys are passed as the override set, so the result is a new retention
        // dictionary with them merged in.
        return GetStandardRetentionParams(parms);
    }

    public static Dictionary<string, string> GetTokenRewardParams(string _rewardID, int _shownAds = -1, int _totalAds = -1)
    {
        // Mirrors GetEnergyRefillParams, reporting the reward ID and token balance instead of
        // energy.
        var parms = new Dictionary<string, string>
        {
            { "reward", _rewardID },
            { "tokens", CurrentTokens.ToString() },
            { "current_scene", CurrentLocationName }
        };

        if (_shownAds > -1)
        {
            parms.Add("ads_shown", _shownAds.ToString());
        }

        if (_totalAds > -1)
        {
            parms.Add("ads_total", _totalAds.ToString());
        }
        
        return GetStandardRetentionParams(parms);
    }
    
    
    

    /// <summary>
    /// Totals one resource across results; an empty list yields 0.
    /// </summary>
    private static int GetAggregatedResourceCount(IList<GameResultInfo> _results, string _resourceID)
    {
        int count = 0; 
        foreach (var result in _results)
        {
            count += result.diffState.GetResourceCount(_resourceID);
        }
        return count;
    }

    private static int GetAggregatedScore(IList<GameResultInfo> _results)
    {
        // Plain integer sum of score across results; an empty list yields 0.
        int score = 0;
        foreach (var result in _results)
        {
            score += result.score;
        }
        return score;
    }

    public static string GetDifficultyMode(GameResultInfo _gameResult)
    {
        return GetDifficultyMode(_gameResult.difficultyConfig);
    }
    
    /// <summary>
    /// Joins the two labels with a hyphen, giving one of four values: "timed-normal",
    /// "timed-insane", "untimed-normal" or "untimed-insane".
    /// </summary>
    public static string GetDifficultyMode(IDifficultyConfig _config) 
    {
        string time = GetDifficultyTimeMode(_config);
        string insanity = GetDifficultyInsanityMode(_config);
        return String.Format("{0}-{1}", time, insanity);
    }

    public static string GetDifficultyTimeMode(IDifficultyConfig _config)
    {
        if (_config.IsTimed())
        {
            return "timed";
        }   
        
        return "untimed";
    }
    
    public static string GetDifficultyInsanityMode(IDifficultyConfig _config)
    {
        // Only an initial level of exactly InsaneMode counts as insane; every other level reports
        // "normal".
        if (_config.InitialInsanityLevel == InsanityLevel.InsaneMode)
        {
            return "insane";
        }   
        
        return "normal";
    }

    /// <summary>
    /// Rounds a score up to a bucket boundary whose width grows with the score: 200 up to 10000,
    /// 1000 above 10000, 10000 above 100000.
    /// </summary>
    public static string GetScoreRangeString(int score)
    {
        float divisor = 200f;
        if (score > 100000)
        {
            divisor = 10000f;
        }
        else if (score > 10000)
        {
            divisor = 1000f;
        }
        
        // Examples: 150 gives 0.75, ceiled to 1, so "200"; 12345 gives 12.345, ceiled to 13, so
        // "13000"; exactly 10000 stays in the 200 band and returns "10000"; 0 returns "0".
        var range = score/divisor;
        return (Mathf.Ceil(range)*divisor).ToString("F0");
    }

    public static bool IsMinigame(string _itemID)
    {
        // True only when the ID is in MiniGameTypes.AllMiniGames; this decides whether unlock
        // events carry a per-minigame play count.
        return MiniGameTypes.AllMiniGames.Contains(_itemID);
    }

    public static string GetEventIDForMiniGamePreparedInMode(PlaySessionMode _mode)
    {
        return string.Format("MinigamePreparedIn_{0}", _mode.ToString());
    }

    public static string GetEventIDForMiniGameStartedInMode(PlaySessionMode _mode)
    {
        return string.Format("MinigameStartedIn_{0}", _mode.ToString());
    }

    /// <summary>Minigame X was started using resource Y</summary>
    public static string GetEventIDForEnergyUseInMinigame(PlaySessionMode _mode)
    {
        // Formats the enum value directly, which gives the same name as the ToString calls in the
        // neighbouring event ID builders.
        return string.Format("MinigameStartedWithResource_{0}", _mode);
    }
    
    // ********** Player context info properties ********** 

    public static string CurrentLocationName {
        // Resolves where the player is by checking open UI in a fixed priority: shop panel, upsell
        // panel, generic panel, minigame instructions screen, then the current level; the first
        // non-null source wins.
        get
        {
            var shopPanelName = ShopPanelManager.CurrentPanelName;
            if (shopPanelName != null)
            {
                // Shop panel names get a "Panel" suffix; the other panel names are returned as
                // they are.
                return shopPanelName + "Panel";
            }
            
            string upsellPanelName = UpsellPanelMgr.CurrentPanelNameFull;
            if (upsellPanelName != null)
            {
                return upsellPanelName;
            }

            string genericPanelName = GenericPanelMgr.LatestPanelName;
            if (genericPanelName != null)
            {
                return genericPanelName;
            }
            
            // Searches the loaded scene objects for an InstructionsScreen, so this check costs
            // more than the manager reads above it.
            if (UnityEngine.Object.FindObjectOfType<InstructionsScreen>() != null)
            {
                return "MinigameInstructions";
            }

            // GetPrettyName receives the level name even when it is null, and a null result falls
            // back to "NotAvailable".
            return LevelName.GetPrettyName(Scenes.Scenes.Instance.CurrentLevelName) ?? "NotAvailable";
        }
    }
    
    public static string CurrentSceneName {
        get
        {
            var sceneName = Scenes.Scenes.Instance.CurrentLevelName;
            // Unlike CurrentLocationName, this ignores open panels and checks for a null level
            // name before prettifying it.
            return (sceneName != null) ? LevelName.GetPrettyName(sceneName) : "NotAvailable";
        }
    }

    public static int CurrentEnergy
    {
        get
        {
            // Any exception while resolving or reading the energy service reports 0, so this
            // getter never throws; a real energy of 0 reads the same.
            try
            {
                var energyMgr = ServicesByType.GetService<IEnergyMgr>();
                return energyMgr.Energy;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
    
    public static int MaxEnergy
    {
        get
        {
            // Same fallback to 0 as CurrentEnergy.
            try
            {
                var energyMgr = ServicesByType.GetService<IEnergyMgr>();
                return energyMgr.MaxEnergy;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }

    public static int AppDurationInSession
    {
        get
        {
            // Reported in milliseconds, while AppDurationCumulative below is in seconds; both drop
            // the fractional part when cast to int.
            return (int) SW.AppHelper.GetAppDurationInSession().TotalMilliseconds;
        }
    }

    public static int AppDurationCumulative
    {
        get
        {
            return (int) SW.AppHelper.GetAppDurationCumulative().TotalSeconds;
        }
    }
    
    public static bool IsFacebookConnected
    {
        get
        {
            return ACBFBLumHelper.Instance.IsFbConnected;
        }
    }
    
    public static bool IsLumOnline
    {
        get
        {
            // True only when the connection mode is exactly Online.
            return Luminus.Instance.ConnectionMode == AbstractConnectionMode.Mode.Online;
        }
    }
    
    public static int CurrentLevel
    {
        get
        {
            // Any failure reaching the progress service reads as level 0.
            try
            {
                var progressMgr = ServicesByType.GetService<IProgressStatsProvider>();
                return progressMgr.Level;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
    
    public static int CurrentPetbotCrystals
    {
        get
        {
            // Reads the "perk_points" resource from Luminus with no exception handling, unlike the
            // service-based getters.
            return Luminus.Instance.GetResourceCount("perk_points");
        }
    }
    
    public static int CurrentXP
    {
        get
        {
            // XP falls back to 0 on failure, like CurrentLevel.
            try
            {
                var progressMgr = ServicesByType.GetService<IProgressStatsProvider>();
                return progressMgr.XP;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
    
    public static int GetMinigameSkillIndex(string _minigame)
    {
        // Wrapped like the properties above: any exception gives a skill index of 0.
        try
        {
            var progressMgr = ServicesByType.GetService<IProgressStatsProvider>();
            return progressMgr.GetMinigameSkillIndex(_minigame);
        }
        catch (Exception)
        {
            return 0;
        }
    }
    
    public static int CurrentTokens
    {
        get
        {
            return ZENLALIALumHelper.Instance.GetPlayerTokens();
        }
    }
    
    public static int TotalGamesPlayed
    {
        get
        {
            return ZENLALIAMetrics.Instance.GetGamesPlayed();
        }
    }
    
    public static int DaysSinceLaunch {
        get
        {
            var install = SW.AppHelper.FirstLaunchDate;
            // Whole days since first launch, truncated: 36 hours after install gives 1.
            var daysSpan = (int)(DateTime.Now - install).TotalDays;
            return daysSpan;
        }
    }
    
    public static bool IsDailyBoostPersonalized
    {
        get
        {
            // Falls back to false when the boost generator cannot be resolved or read.
            try
            {
                var boostGenerator = ServicesByType.GetService<IDailyBoostGenerator>();
                return boostGenerator.IsPersonalized;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
    
    // ********** Analytics util ********** 

    public static string GetBoolParamValue(bool _val)
    {
        // Same "yes"/"no" convention as the flawless key in GetShareInfo.
        return _val ? "yes" : "no";
    }
    
    public static int GetTotalTimesPlayedMinigame(string _gameID)
    {
        return ZENLALIAMetrics.Instance.GetGamesPlayed(_gameID);
    }

    public static string GetMinigameStartResourceUsed(string _minigame)
    {
        // The service lookup is not wrapped here, so a failure reaches the caller; the result is
        // the enum name of the availability reason.
        var gameAvailabilityHelper = ServicesByType.GetService<IGameAvailabilityHelper>();
        var availability = gameAvailabilityHelper.GetMinigameAvailabilityReason(_minigame);
        return availability.ToString();
    }

    public static int GetMinigameNominalEnergyCost(string _minigame, PlaySessionMode _mode)
    {
        var calculator = ServicesByType.GetService<INominalEnergyCostProvider>();
        // Prices a single minigame by wrapping it in a one-element list for the session cost
        // calculation.
        return calculator.GetEneryCostForSession(_mode, new List<string>{_minigame});
    }

    public static SkillRank GetSkillRankForMinigame(string _gameID)
    {
        var progressService = ServicesByType.GetService<IProgressStatsProvider>();
        return progressService.GetMinigameSkillRank(_gameID);
    }
    
    /// <summary>
    /// Returns the number of completed sessions in the mode, or -1 when the provider lookup returns
    /// null, so -1 means unknown rather than zero.
    /// </summary>
    public static int GetSessionIndex(PlaySessionMode _mode)
    {
        var historyProvider = ServicesByType.GetService<IHistoricalMetricsProvider>();
        if (historyProvider != null)
        {
            return historyProvider.GetSessionsCompleteInMode(_mode);
        }
        return -1;
    }
    
    /// <summary>
    /// QuickGame, DailyBoost and CustomWorkout totals pass GetSessionIndex through unchanged,
    /// including its -1.
    /// </summary>
    public static int TotalQuickGames {
        get
        {
            return GetSessionIndex(PlaySessionMode.QuickGame);
        }
    }

    public static int TotalDailyBoosts {
        get
        {
            return GetSessionIndex(PlaySessionMode.DailyBoost);
        }
    }

    public static int TotalCustomWorkouts {
        get
        {
            return GetSessionIndex(PlaySessionMode.CustomWorkout);
        }
    }

    public static string GetEventIDForMinigameCompletionInMode(PlaySessionMode _mode)
    {
        return string.Format("MinigameCompleteIn_{0}", _mode.ToString());
    }

    public static string GetEventIDForMinigameCompletionInCompletedComposite(PlaySessionMode _mode)
    {
        return string.Format("MinigameCompleteInCompleted_{0}", _mode.ToString());
    }
    
    public static string GetEventIDForCompositeSessionComplete(PlaySessionMode _mode)
    {
        return string.Format("CompositeSessionComplete_{0}", _mode.ToString());
    }
    
    public static string GetEventIDForMinigameScore(string _gameID)
    {
        return string.Format("Score_{0}", _gameID);
    }
    
    public static string GetEventIDForMinigameInsaneLevels(string _gameID)
    {
        return string.Format("InsaneRoundLevelsReached_{0}", _gameID);
    }

    public static string GetEventIDForMinigameStarsEarned(string _gameID)
    {
        return string.Format("StarsEarned_{0}", _gameID);
    }
    
    public static string GetEventIDForMinigameDuration(string _gameID)
    {
        return string.Format("MiniGameDuration_{0}", _gameID);
    }

    public static string GetEventIDForNthCompletedMinigame(int _totalGames)
    {
        // Example: 5 gives "MinigameCompleteFirst_5".
        return string.Format("MinigameCompleteFirst_{0}", _totalGames);
    }
    
    public static string GetEventIDForNthCompletedCompositeSession(PlaySessionMode _mode, int _totalSessions)
    {
        // The mode name leads: DailyBoost with 3 gives "DailyBoost_CompleteFirst_3".
        return string.Format("{0}_CompleteFirst_{1}", _mode.ToString(), _totalSessions);
    }
    
    public static string GetEventIDForNthUnlockedItem(int _totalUnlocks)
    {
        return string.Format("ItemUnlocked_{0}", _totalUnlocks);
    }
    
    public static string GetEventIDForNthPurchasedItem(int _totalPurchases)
    {
        return string.Format("ItemPurchased_{0}", _totalPurchases);
    }

    // ********** Petbot Inventory stuff ********** 

    public static int TotalPetbotsEquipped {
        get
        {
            var inventory = ServicesByType.GetService<IPerkInventory>();
            // Number of perk IDs currently in the active list.
            return inventory.ActivePerks.Count;
        }
    }
    
    /// <summary>
    /// The dictionary contains the keys petbot_inventory_slot1 - petbot_inventory_slotN (N = max slots), and the value is 
    /// - the perk name by its owned rank: if slot has a perk
    /// - an empty string: if slot hasn't got a perk but it's possible to equip one
    /// - "locked": if slot hasn't got a perk and the player level makes it locked
    /// </summary>
    public static IDictionary<string, string> CurrentPetbotInventory {
        get
        {
            var inventory = ServicesByType.GetService<IPerkInventory>();
            // Equipped perks fill slots from slot 1 in the order of this list.
            IList<string> equippedPerkIDs = inventory.ActivePerks;
            
            var slotManager = ServicesByType.GetService<IPerkInventorySlotProvider>();
            var perkManager = ServicesByType.GetService<IPerkStateProvider>();
            int maxSlots = slotManager.MaxSlots;     
            int availableSlots = slotManager.AvailableSlots;
            
            var result = new Dictionary<string, string>();
            // Slots are numbered from 1; with maxSlots 0 the dictionary stays empty.
            for (int i = 1; i <= maxSlots; i++)
            {
                string state;
                // Equipped perks take precedence over the lock test. Example: maxSlots 4,
                // availableSlots 2 and one equipped perk give slot1 its ranked perk name, slot2
                // "", and slot3 and slot4 "locked"; equipped perks beyond maxSlots are not
                // reported.
                if (equippedPerkIDs.Count >= i) 
                {
                    string perkID = equippedPerkIDs[i-1];
                    state = PerkUtils.GetPerkNameByRank(perkID, perkManager.GetOwnedPerkRank(perkID));
                }
                else if (i <= availableSlots)
                {
                    state = string.Empty;
                }
                else 
                {
                    state = "locked";
                }
                
                string key = string.Format("petbot_inventory_slot{0}", i);
                result.Add(key, state);
            }
            return result;
        }
    }
    
    public static string GetShowPanelEvent(string _panelID)
    {
        // Event names use the panel's short name, while GetPanelLocationInScene keeps the full ID.
        return string.Format("ShowPanel_{0}", PanelName.GetShortName(_panelID));
    }
    
    public static string GetClosePanelEvent(string _panelID)
    {
        return string.Format("HidePanel_{0}", PanelName.GetShortName(_panelID));
    }

    public static string GetPanelLocationInScene(string _panelID)
    {
        // Pretty scene name, a colon, then the panel ID as given.
        return string.Format("{0}:{1}", CurrentSceneName, _panelID);
    }


    public static string GetClosePanelFullReferrer(string _referrer)
    {
        return string.Format("CloseActivePanelToOpen:{0}", _referrer);
    }
    
    public static string GetPlayDifficultyMode(PlayDifficultyType _mode)
    {
        // SkillBased is reported as "Normal"; any value without a case falls back to its enum
        // name.
        switch (_mode)
        {
            case PlayDifficultyType.SkillBased:
                return "Normal";
            case PlayDifficultyType.Relaxed:
                return "Relaxed";
            case PlayDifficultyType.Insane:
                return "Insane";
            default:
                return _mode.ToString();
        }
    }
}

}
