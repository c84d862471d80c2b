/*
 * Turns gameplay, menu, shop, ad, tutorial, migration and lifecycle happenings into analytics
 * events through one lazily created shared instance. Most public methods build a string dictionary
 * of parameters, often wrapped with AnalyticsHelper's standard retention params or merged with
 * caller extras, log it through the private LogEvent wrappers to SW.Analytics, and then report the
 * same happening to DDNAAnalytics through a call of its own. Some methods feed only one of the two
 * sinks. Private helpers such as MainMenuBtnPressed, UpsellPanelShown, LogUIAction and the
 * per-result senders, together with ShowPanel's full overload, hold the shared parameter shapes. A
 * few methods return IAction objects so that the events fire later, when a caller runs them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZENLALIA;
using ZENLALIA.Content;
using ZENLALIA.Flow;
using Brimenex.Core;
using ValleRia.Ads;
using ValleRia.Actions;
using ValleRia.AppStores;
using ValleRia.Core;
using ValleRia.Notifications;
using ValleRia.RateApp;

namespace ZENLALIA
{
	/// <summary>
	/// Provides <em>ZENLALIA-specific</em> analytic events, wrapping <see cref="DDNAAnalytics"/>.
	/// Use this when sending Analytic events from ZENLALIA-specific code.
	/// </summary>
	public class ZENLALIAAnalytics
	{
	// The singleton instance
	static ZENLALIAAnalytics _instance;

	/// <summary>
	/// The singleton instance.
	/// </summary>
	public static ZENLALIAAnalytics instance
	{
		get
	    {
			// Created on the first read and reused by every later read; nothing in this class
			// resets it, so all callers of instance share one object.
			if (_instance == null) 
		    {
				_instance = new ZENLALIAAnalytics();
			}
			return _instance;
		}
	}	
	#region Buttons in MainMenu
	
	/// <summary>
	/// Shared path for main-menu buttons: the SW event is always named MenuBtnPressed, with the
	/// button name under ui_name plus the standard retention params, while DDNA gets a UI
	/// interaction under the caller's own event name, with the referrer as its action (null when
	/// not given).
	/// </summary>
	void MainMenuBtnPressed(string _btnName, string _eventName, string _referrer = null)
	{
		LogEvent("MenuBtnPressed", AnalyticsHelper.GetStandardRetentionParams(AnalyticsHelper.GetSimpleDic("ui_name", _btnName)));
		
		DDNAAnalytics.UIInteraction(_eventName, _referrer);
	}
	
	public void MainMenuPlayQuickGame()		
	{
		// PlaySessionMode names double as ui_name values, so renaming a mode changes what the menu
		// event records.
		MainMenuBtnPressed(PlaySessionMode.QuickGame.ToString(), "MenuBtn_PlayQuickGame");
	}
	
	public void MainMenuPlayWorkout()		
	{
		MainMenuBtnPressed(PlaySessionMode.CustomWorkout.ToString(), "MenuBtn_PlayWorkout");
	}
	
	public void MainMenuPlayDailyBoost()	
	{
		MainMenuBtnPressed(PlaySessionMode.DailyBoost.ToString(), "MenuBtn_PlayDailyBoost");
	}

	public void MainMenuPlayDailyBoostLocked(string _referrer)
	{
		// Concatenating the enum with a string uses its name, so ui_name here becomes
		// "DailyBoost_locked"; the two locked variants below follow the same pattern.
		MainMenuBtnPressed(PlaySessionMode.DailyBoost + "_locked",
		                   "MenuBtn_PlayDailyBoostLocked",
		                   _referrer);
	}
	
	public void MainMenuPlayQuickGameLocked(string _referrer)
	{
		MainMenuBtnPressed(PlaySessionMode.QuickGame+"_locked",
		                   "MenuBtn_PlayQuickGameLocked",
		                   _referrer);
	}
	
	public void MainMenuPlayWorkoutLocked(string _referrer)
	{
		MainMenuBtnPressed(PlaySessionMode.CustomWorkout+"_locked",
		                   "MenuBtn_PlayWorkoutLocked",
		                   _referrer);
	}
	
	public void MainMenuOpenUpgrades()		
	{
		MainMenuBtnPressed("Upgrades", "MenuBtn_Upgrades");
	}

	public void BeginDailyBoost()			
	{	
		// Unlike the menu buttons, this reaches DDNA as a plain button press rather than as a UI
		// interaction.
		LogEvent("BeginDailyBoost", AnalyticsHelper.GetStandardRetentionParams());
		DDNAAnalytics.UIButtonPressed("BeginDailyBoost");
	}
	
	public void ContinueDailyBoost(int _index)		
	{	
		// The index is built into the event name itself, e.g. an _index of 2 gives
		// ContinueDailyBoost_2, so each index shows up as a separate event rather than as a
		// parameter.
		string index = string.Format("ContinueDailyBoost_{0}", _index);
		LogEvent(index, AnalyticsHelper.GetStandardRetentionParams());
		DDNAAnalytics.UIButtonPressed(index);
	}
	
	public void ContinueAfterCompletedCompositeSession(PlaySessionMode _mode)	
	{	
		// Only DailyBoost sessions are reported; any other composite mode returns without sending
		// anything.
		if (_mode == PlaySessionMode.DailyBoost)
		{
			LogEvent("ContinueAfterCompleteDailyBoost", AnalyticsHelper.GetStandardRetentionParams());
			DDNAAnalytics.UIButtonPressed("ContinueAfterCompleteDailyBoost");
		}
	}
	
	public void FinishCompositeSession(PlaySessionMode _mode)				
	{
		// Same DailyBoost-only rule as ContinueAfterCompletedCompositeSession.
		if (_mode == PlaySessionMode.DailyBoost)
		{
			LogEvent("FinishCompleteDailyBoost", AnalyticsHelper.GetStandardRetentionParams());
			DDNAAnalytics.UIButtonPressed("FinishCompleteDailyBoost");
		}
	}
	
	public void DailyBoostInitiated()
	{	
		// The session index and personalisation flag are read at call time from AnalyticsHelper;
		// GetBoolParamValue turns the flag into its parameter string form.
		string session_index = AnalyticsHelper.GetSessionIndex(PlaySessionMode.DailyBoost).ToString();
		string personalized	 = AnalyticsHelper.GetBoolParamValue(AnalyticsHelper.IsDailyBoostPersonalized);
		
		LogEvent("DailyBoostInitiated", new Dictionary<string,string> {
			{ "play_session_index", session_index },
			{ "personalized", personalized }
		});
		
		DDNAAnalytics.DailyBoostInitiated();
	}
	
	public void DailyBoostBegan()
	{
		// Same parameters as DailyBoostInitiated, but this one goes only to SW.Analytics; DDNA
		// hears nothing at this point.
		string session_index = AnalyticsHelper.GetSessionIndex(PlaySessionMode.DailyBoost).ToString();
		string personalized = AnalyticsHelper.GetBoolParamValue(AnalyticsHelper.IsDailyBoostPersonalized);
		
		LogEvent("DailyBoostBegan", new Dictionary<string,string> {
			{ "play_session_index", session_index },
			{ "personalized", personalized }
		});
	}
	#endregion
	
	#region Mini-games
	
	public void MinigamePrepared(IPlaySessionInfoProvider _session)
	{	
		// The event id depends on the session mode, so a prepared minigame lands under a
		// mode-specific event name.
		string eventID = AnalyticsHelper.GetEventIDForMiniGamePreparedInMode(_session.SessionMode);
		// No stats provider is passed, so MinigameBefore builds its params with a null provider.
		MinigameBefore(eventID, _session); //<-- LOg event
		// DDNA gets the session object itself after the SW event.
		DDNAAnalytics.MinigamePrepared(_session);
	}
	 
	public void MinigameStarted(IPlaySessionInfoProvider _session, IProgressStatsProvider _statsProvider)
	{	
		// Three reports follow in order: the mode-specific start event, an energy-use event only
		// when the game has a nominal energy cost, then DDNA.
		string eventID = AnalyticsHelper.GetEventIDForMiniGameStartedInMode(_session.SessionMode);
		
		MinigameBefore(eventID, _session, _statsProvider);
		MinigameStartedWithAvailabilityType(_session, _statsProvider);
		DDNAAnalytics.MinigameStarted(_session, _statsProvider);
	}
	
	public void MinigameAnswerGiven(PlaySessionMode _sessionMode, IDifficultyConfig _difficultyConfig, 
	                                IImmutableGameStats _wipStats, int _tempDuration)
	{
		// Answers and in-game actions go to DDNA only; SW.Analytics is not told about them.
		DDNAAnalytics.MinigameAnswerGiven(_sessionMode, _difficultyConfig, _wipStats, _tempDuration);
	}

	public void InGameAction(string _actionID, PlaySessionMode _sessionMode, IDifficultyConfig _difficultyConfig, 
	                                IImmutableGameStats _wipStats, int _tempDuration)
	{
		DDNAAnalytics.InGameAction(_actionID, _sessionMode, _difficultyConfig, _wipStats, _tempDuration);
	}
	
	/// <summary>
	/// Shared by the prepared and started reports; _statsProvider is optional and is handed on as
	/// null when omitted.
	/// </summary>
	void MinigameBefore(string _eventID, IPlaySessionInfoProvider _session, IProgressStatsProvider _statsProvider = null)
	{
		LogEvent(_eventID, AnalyticsHelper.GetMinigameParams(_session, _statsProvider));
	}
	
	void MinigameStartedWithAvailabilityType(IPlaySessionInfoProvider _session, IProgressStatsProvider _statsProvider)
	{
		// A nominal cost of zero for this game and mode means no energy-use event is logged at
		// all.
		int energyCost = AnalyticsHelper.GetMinigameNominalEnergyCost(_session.CurrentGame, _session.SessionMode);
		if (energyCost == 0) 
		{
			return;
		}
		
		Dictionary<string, string> partialParams = AnalyticsHelper.GetMinigameParams(_session, _statsProvider);
		// Dictionary.Add throws if GetMinigameParams already supplied a resource_used key, so that
		// helper must not produce one.
		partialParams.Add("resource_used", AnalyticsHelper.GetMinigameStartResourceUsed(_session.CurrentGame));
		string eventID = AnalyticsHelper.GetEventIDForEnergyUseInMinigame(_session.SessionMode);
		LogEvent(eventID, partialParams);
	}
	
	public void SingleResultsAnimsHalfComplete(GameResultInfo _gameResult, IProgressStatsProvider _statsProvider, 
	                                           IPlaySessionInfoProvider _sessionInfo)
	{
		LogEvent("SingleResultsAnimsHalfComplete", new Dictionary<string, string> { {"game", _gameResult.gameId} });
		// The SW event carries only the game id; DDNA receives the session info.
		DDNAAnalytics.SingleResultsAnimsHalfComplete(_sessionInfo);
	}
	
	public void ButtonsAppearedInSingleResults(GameResultInfo _gameResult, IProgressStatsProvider _statsProvider, 
	                                           IPlaySessionInfoProvider _sessionInfo)
	{
		LogEvent("ButtonsAppearedInSingleResults", new Dictionary<string, string> { {"game", _gameResult.gameId} });
		DDNAAnalytics.ButtonsAppearedInSingleResults(_sessionInfo);
	}
	
	public void ButtonsAppearedInCompositeResults(IList<GameResultInfo> _gameResults)
	{
		// The composite params are built from the whole result list on each call.
		LogEvent("ButtonsAppearedInCompositeResults", AnalyticsHelper.GetCompositeSessionResultParams(_gameResults));
		DDNAAnalytics.ButtonsAppearedInCompositeResults();
	}
	
	public void MinigameCompleted(GameResultInfo _gameResult, IProgressStatsProvider _statsProvider,
	                              IPlaySessionInfoProvider _session)
	{
		// The general MinigameComplete event carries the mode in its params, while the second
		// event below is keyed by mode in its name.
		LogEvent("MinigameComplete", AnalyticsHelper.GetMinigameResultParamsWithMode(_gameResult, _statsProvider)); //<-- LOG EVENT
		
		// Composite sessions skip rank and level changes here because CompositeSessionCompleted
		// reports them per result when the whole session ends.
		if (!_gameResult.IsCompositeSession)
		{
			MiniGameSkillRankDevelopment(_gameResult);
			LevelDevelopment(_gameResult);
		}
		
		string eventID = AnalyticsHelper.GetEventIDForMinigameCompletionInMode(_gameResult.mode);
		LogEvent(eventID, AnalyticsHelper.GetMinigameResultParams(_gameResult, _statsProvider)); //<-- LOG EVENT
		
		// Each of these helpers derives its own event from the same result; Flawless sends only
		// for flawless runs and MiniGameCompleteNth only for the first few games played.
		GameScore(_gameResult); 
		StarsEarned(_gameResult);
		Flawless(_gameResult);
		InsaneRoundLevels(_gameResult);
		MiniGameDuration(_gameResult); 
		MiniGameCompleteNth(_gameResult, _statsProvider);
		
		// DDNA is told last, after every SW event for this result has been logged.
		DDNAAnalytics.MinigameCompleted(_gameResult, _statsProvider, _session);
	}
	
	/// will dispatch a bunch of different events for any game result
	public void CompositeSessionCompleted(IList<GameResultInfo> _gameResults, IProgressStatsProvider _statsProvider,
	                                      IPlaySessionInfoProvider _session)
	{
		// Each result gets its composite-specific completion event, its DDNA results call and any
		// rank or level change, in that order.
		foreach(GameResultInfo result in _gameResults)
		{
			string eventID = AnalyticsHelper.GetEventIDForMinigameCompletionInCompletedComposite(result.mode);
			LogEvent(eventID, AnalyticsHelper.GetMinigameResultParams(result, _statsProvider)); //<-- LOG EVENT

			// DDNA gets a per-result call here rather than MinigameCompleted.
			DDNAAnalytics.MinigameResultsInFinishedComposite(result, _statsProvider, _session);
			
			MiniGameSkillRankDevelopment(result);
			LevelDevelopment(result);
		}
		// The whole session's event id comes from the first result's mode, so the list must hold
		// at least one result; an empty list fails at this index after nothing has been sent.
		LogEvent(AnalyticsHelper.GetEventIDForCompositeSessionComplete(_gameResults[0].mode),
		         AnalyticsHelper.GetCompositeSessionResultParams(_gameResults)); // LOG EVENT
	}
	
	void GameScore(GameResultInfo _gameResult)
	{	
		// The raw score is turned into a range string by GetScoreRangeString and sent as
		// score_approx under a per-game event id.
		LogEvent(AnalyticsHelper.GetEventIDForMinigameScore(_gameResult.gameId), "score_approx",
		         AnalyticsHelper.GetScoreRangeString(_gameResult.score)); //<-- LOG EVENT
	}
	
	void StarsEarned(GameResultInfo _gameResult)
	{
		// stars is the whole-star count and stars_float the progress to one decimal place, e.g.
		// 2.46 becomes "2.5"; the decimal mark follows the current culture.
		LogEvent(AnalyticsHelper.GetEventIDForMinigameStarsEarned(_gameResult.gameId),
		new Dictionary<string, string> {
			{ "stars", _gameResult.starsComplete.ToString() },
			{ "stars_float", _gameResult.starProgress.ToString("0.0") }
		}); // LOG EVENT
	}
	
	void Flawless(GameResultInfo _gameResult)
	{
		if (_gameResult.flawless)
		{
			LogEvent("Flawless", "game", _gameResult.gameId); // LOG EVENT
		}
	}
	
	void InsaneRoundLevels(GameResultInfo _gameResult)
	{
		LogEvent(AnalyticsHelper.GetEventIDForMinigameInsaneLevels(_gameResult.gameId), 
		         "insane_levels", _gameResult.insaneRoundLevel.ToString()); // LOG EVENT
	}
	
	void MiniGameDuration(GameResultInfo _gameResult)
	{
		// Duration is formatted with the "0" pattern, so any fraction is rounded away, e.g. 61.6
		// gives "62".
		LogEvent(AnalyticsHelper.GetEventIDForMinigameDuration(_gameResult.gameId),
		         new Dictionary<string, string> { {"duration_sec", _gameResult.duration.ToString("0")} }); // LOG EVENT
	}
	
	void MiniGameCompleteNth(GameResultInfo _gameResult, IProgressStatsProvider _statsProvider)
	{
		// The Nth event only fires while the played-games count is five or less; e.g. a count of 3
		// gives the event id for the third game, and from 6 onward the method returns early.
		int gamesPlayed = ZENLALIAMetrics.Instance.GetGamesPlayed();
		if (gamesPlayed > 5)
		{
			return;
		}
		// The full result params with mode are reused, so the Nth event repeats MinigameComplete's
		// fields under a count-specific id.
		LogEvent(AnalyticsHelper.GetEventIDForNthCompletedMinigame(gamesPlayed),  
		         AnalyticsHelper.GetMinigameResultParamsWithMode(_gameResult, _statsProvider)); //<-- LOG EVENT
	}
	
	void MiniGameSkillRankDevelopment(GameResultInfo _gameResult)
	{
		// First is the rank before this game and Second the rank after; equal ranks mean no change
		// and no event in either sink.
		SkillRank oldRank = _gameResult.SkillRankDevelopment.First;
		SkillRank newRank = _gameResult.SkillRankDevelopment.Second;
		
		if (oldRank == newRank)
		{
			return;
		}
		
		string eventName;
		
		// Direction follows the rank type's ordering: a higher new rank logs SkillRankIncreased,
		// and any other difference logs SkillRankDecreased.
		if (newRank > oldRank)
		{
			eventName = "SkillRankIncreased";
		}
		
		else
		{
			eventName = "SkillRankDecreased";
		}
		
		LogEvent(eventName, AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string, string> {
			{ "game", _gameResult.gameId },
			{ "previous_value", oldRank.ToString() },
			{ "new_value", newRank.ToString() }
		}));
		
		// DDNA gets the game id with both ranks.
		DDNAAnalytics.MinigameSkillRankChanged(_gameResult.gameId, oldRank, newRank);
	}
	
	void LevelDevelopment(GameResultInfo _gameResult)
	{
		// First and Second hold the level before and after the game, e.g. 4 and 5 give
		// LevelIncreased with previous_value 4 and new_value 5; the level and xp params are read
		// separately from AnalyticsHelper's current values.
		int oldValue = _gameResult.LevelDevelopment.First;
		int newValue = _gameResult.LevelDevelopment.Second;
		
		if (oldValue == newValue)
		{
			return;
		}
		
		string eventName;
		
		if (newValue > oldValue)
		{
			eventName = "LevelIncreased";
		}
		
		else
		{
			eventName = "LevelDecreased";
		}
		
		LogEvent(eventName, AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string, string> {
			{ "level", AnalyticsHelper.CurrentLevel.ToString() },
			{ "xp", AnalyticsHelper.CurrentXP.ToString() },
			{ "previous_value", oldValue.ToString() },
			{ "new_value", newValue.ToString() }
		}));
		
		// DDNA gets both level values, not the current level and xp.
		DDNAAnalytics.LevelUp(oldValue, newValue);
	}
	
	public void LevelUpReward(int _level)
	{
		// previous_value is derived rather than passed in: a _level of 7 is logged as going from 6
		// to 7.
		LogEvent("LevelRewardsCollected", AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string,string> {
			{ "level", AnalyticsHelper.CurrentLevel.ToString() },
			{ "xp", AnalyticsHelper.CurrentXP.ToString() },
			{ "previous_value", (_level-1).ToString() },
			{ "new_value", _level.ToString() }
		}));

		DDNAAnalytics.LevelUpRewards(_level);
	}

	public void PlayAgain(IPlaySessionInfoProvider _sessionInfo)
	{
		// The energy cost comes from the registered IRealEnergyCostProvider service, worked out
		// for the session mode and its full game list.
		int energyCost = ValleRia.Application.ServicesByType.GetService<IRealEnergyCostProvider>().GetEneryCostForSession(_sessionInfo.SessionMode, _sessionInfo.AllGames);

		// context lists every game of the session joined with commas, e.g. games A and B give
		// "A,B".
		var eventParams = new Dictionary<string,string> {
			{ "game_mode", _sessionInfo.SessionMode.ToString() },
			{ "total_games", _sessionInfo.AllGames.Count.ToString() },
			{ "difficulty_type", _sessionInfo.DifficultyType.ToString() },
			{ "context", string.Join(",", _sessionInfo.AllGames.ToArray()) },
			{ "current_scene", AnalyticsHelper.CurrentLocationName },
			{ "energy_cost", energyCost.ToString()}
		};

		// Energy levels are only attached when the replay costs energy; free replays log
		// energy_cost 0 without them.
		if (energyCost > 0)
		{
			eventParams.Add("energy", AnalyticsHelper.CurrentEnergy.ToString());
			eventParams.Add("max_energy", AnalyticsHelper.MaxEnergy.ToString());
		}

		LogEvent("PlayAgain", eventParams);

		// DDNA receives only the session info, not the energy cost computed above.
		DDNAAnalytics.PlayAgain(_sessionInfo);
	}
	
	/// <summary>
	/// Sends an event triggered when a player chooses to "resume" the game after pausing it.
	/// </summary>
	/// <param name='_showingInstructions'>
	/// Whether the instructions are being shown.
	/// </param>
	
	public void ResumeGame(bool _showingInstructions)
	{
		LogEvent("ResumeGame");
		// The instruction overlay state travels as a custom param encoded as "1" or "0", with
		// PauseMenu as the location.
		DDNAAnalytics.UIButtonPressed("ResumeGame", null, "PauseMenu", "show_instructions", _showingInstructions ? "1" : "0");
	}
	
	/// <summary>
	/// Sends an event triggered when a player chooses to exit a game in progress.
	/// </summary>
	/// <param name='game'>
	/// The minigame.
	/// </param>
	/// <param name='_showingInstructions'>
	/// Whether the instructions are being shown.
	/// </param>
	
	public void ConfirmExitGame(string game, bool _showingInstructions)
	{
		// ConfirmExitGame, ExitGame and RestartGame pass the game as the DDNA ui type, with
		// PauseMenu as the location.
		LogEvent("ConfirmExitGame", "game", game);
		DDNAAnalytics.UIButtonPressed("ConfirmExitGame", game, "PauseMenu", "show_instructions", _showingInstructions ? "1" : "0");
	}
	
	/// <summary>
	/// Sends an event triggered when a player chooses whether to confirm exit.
	/// </summary>
	/// <param name='game'>
	/// Name of minigame.
	/// </param>
	/// <param name='_doExit'>
	/// Whether they have confirmed they want to exit.
	/// </param>
	/// <param name='_showingInstructions'>
	/// Whether the instructions are being shown.
	/// </param>
	
	public void ConfirmExitGameResults(string game, bool _doExit, bool _showingInstructions)
	{
		// The choice is sent as a result string in both sinks rather than as two separate events.
		string result = _doExit ? "ConfirmQuit" : "CancelQuit";
		LogEvent("ConfirmExitGameResult", new Dictionary<string, string> { {"game", game}, {"result", result} }); //<-- logged as part of the event
		DDNAAnalytics.UIButtonPressed("ConfirmExitGameResult", game, "PauseMenu", "result", result);
	}
	
	/// <summary>
	/// Sends an event triggered when a playerhas confirmed he wants to exit a game.
	/// </summary>
	/// <param name='game'>
	/// The minigame.
	/// </param>
	/// <param name='_showingInstructions'>
	/// Whether the instructions are being shown.
	/// </param>
	
	public void ExitGame(string game, bool _showingInstructions)
	{
		LogEvent("ExitGame", "game", game);
		DDNAAnalytics.UIButtonPressed("ExitGame", game, "PauseMenu", "show_instructions", _showingInstructions ? "1" : "0");
	}
	
	/// <summary>
	/// Sends an event triggered when a player chooses to restart the game after pausing it.
	/// </summary>
	
	public void RestartGame(string game, bool _showingInstructions)
	{
		LogEvent("RestartGame", "game", game);
		DDNAAnalytics.UIButtonPressed("RestartGame", game, "PauseMenu", "show_instructions", _showingInstructions ? "1" : "0");
	}
	#endregion

	#region InGame panels

	public void InGameMenu(bool _showingInstructions)
	{
		LogEvent("InGameMenu");
		// No location is given here, unlike the pause-menu buttons.
		DDNAAnalytics.UIButtonPressed("InGameMenu", null, null, "show_instructions", _showingInstructions ? "1" : "0");
	}

	public void GenericPanelButtonPressed(GenericPanel.Notification _notification)
	{
		// Passes the panel's notification straight to DDNA; no SW event is logged.
		DDNAAnalytics.GenericPanelButtonPressed(_notification);
	}

	#endregion
	
	#region Hints
	
	public void MoreComingSoonPressed()
	{
		// LogUIAction sends the generic UIAction SW event with this name as ui_name.
		LogUIAction("ShowMoreComingSoonConfirmation");
		DDNAAnalytics.UIButtonPressed("ShowMoreComingSoonConfirmation");
	}

	public void MoreComingSoonConfirmationResult(bool _accept)
	{
		string result = _accept ? "Confirm" : "Cancel";
		
		// Confirm or Cancel goes into the SW params and becomes the DDNA ui type.
		LogEvent("MoreComingSoonConfirmationResult", AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string, string> {
			{ "result", result }
		}));
		DDNAAnalytics.UIButtonPressed("MoreComingSoonConfirmationResult", result);
	}
	#endregion
	
	#region UpsellPanels
	
	public void ShowEnergyPanel(string _referrer)
	{
		// Energy and max energy are read when the panel opens and passed to ShowPanel as extra
		// params.
		ShowPanel("EnergyPanel", _referrer, new Dictionary<string, string> {
			{ "energy", AnalyticsHelper.CurrentEnergy.ToString() },
			{ "max_energy", AnalyticsHelper.MaxEnergy.ToString() }
		});
	}

	public void ShowTokensPanel(string _referrer)
	{
		ShowPanel("TokensPanel", _referrer, new Dictionary<string, string> {
			{ "tokens", AnalyticsHelper.CurrentTokens.ToString() }
		});
	}
	
	public void ShowGameModesPanel(string _referrer)
	{
		ShowPanel("GameModesPanel", _referrer);
	}

	public void ShowHeartShopPanel(string _gameID, string _referrer)
	{
		// The referrer appears twice: as the DDNA action and inside the SW extra params.
		ShowPanel("HeartsPanel", _referrer, new Dictionary<string,string> {
			{ "game", _gameID },
			{ "referrer", _referrer }
		});
	}
	
	public void ShowUpgradesShopPanel(string _referrer)
	{
		ShowPanel("UpgradesPanel", _referrer);
	}

	public void ShowStatsPanel(string _gameID, string _referrer = null)
	{
		// Whether this user can reach stats is read at show time and sent to DDNA as a custom
		// param.
		string unlockStatus = ZENLALIALumHelper.Instance.UserHasAccessToStats() ? "unlocked" : "locked";
		
		// The extra arguments select the full ShowPanel overload, and the game id goes out as the
		// DDNA ui type.
		ShowPanel("MinigameStats", _referrer, _gameID, new Dictionary<string, string> {
			{ "game", _gameID },
			{ "level", AnalyticsHelper.CurrentLevel.ToString() }
		}, "stats_unlock_status", unlockStatus);
	}
	
	public void ShowProfilePanel(string _referrer = null)
	{
		ShowPanel("ProfilePanel", _referrer, new Dictionary<string, string> {
			{ "level", AnalyticsHelper.CurrentLevel.ToString() }
		});
	}
	
	public void ShowPetbotPanel(string _referrer = null)
	{
		ShowPanel("PetbotsPanel", _referrer, new Dictionary<string, string> {
			{ "level", AnalyticsHelper.CurrentLevel.ToString() }
		});
	}

	public void ShowSocialPanel(string _referrer = null)
	{
		ShowPanel("SocialPanel", _referrer,  new Dictionary<string, string>
		{
			{"level", AnalyticsHelper.CurrentLevel.ToString()}
		});
	}
	
	public void ShowPetbotInfoPanel(string _perkID, string _referrer = null)
	{
		// Passing null as the third of six arguments selects the full ShowPanel overload while
		// leaving the DDNA ui type empty.
		ShowPanel("PetbotInfoPanel", _referrer, null, new Dictionary<string, string> {
			{ "level", AnalyticsHelper.CurrentLevel.ToString() }
		}, "petbot_id", _perkID);
	}
	
	public void ShowRelaxedUpsellPanel(string _referrer, string _minigame)
	{
		// The game id is sent twice: in the SW params and as the DDNA custom param.
		ShowPanel("RelaxedUpsellPanel", _referrer, null, new Dictionary<string, string> {
			{ "game", _minigame }
		}, "game", _minigame);
	}
	
	public void ShowStatsUpsellPanel(string _referrer, string _minigame)
	{
		ShowPanel("StatsUpsellPanel", _referrer, null, new Dictionary<string, string> {
			{ "game", _minigame }
		}, "game", _minigame);
	}
	
	public void ShowEnergyExtensionUpsellPanel(string _referrer)
	{
		ShowPanel("EnergyExpansionUpsellPanel", _referrer);
	}
	
	public void ShowMonthlyPassUpsellPanel(string _referrer)
	{
		ShowPanel("MonthlyPassUpsellPanel", _referrer);
	}
	
	public void ShowEnergyGeneratorUpsellPanel(string _referrer)
	{
		ShowPanel("EnergyGeneratorUpsellPanel", _referrer);
	}
	
	public void ShowEternalHeartUpsellPanel(string _referrer, string _minigame, EternalHeartUpsellPanel.UpsellFocus _upsellFocus)
	{
		// The upsell focus becomes the DDNA ui type, e.g. a focus named X gives "UpsellFocus_X".
		ShowPanel("EternalHeartUpsellPanel", _referrer, string.Format("UpsellFocus_{0}", _upsellFocus.ToString()), new Dictionary<string, string> {
			{ "game", _minigame }
		}, "game", _minigame);
	}
	
	public void ShowStarterPackOfferPanel(string _referrer)
	{
		ShowPanel("StarterPackOfferPanel", _referrer);
	}
	
	public void ShowPetbotPromoPanel(string _fullPerkID, PetbotPromoPanel.Variant _variant)
	{
		// Referrer and ui type are both fixed to "auto"; the DDNA context joins the perk id and
		// variant with a colon.
		ShowPanel("PetbotPromoPanel", "auto", "auto", new Dictionary<string, string> {
			{ "variant", _variant.ToString() },
			{ "petbot_id", _fullPerkID }
		}, "context", _fullPerkID + ":" + _variant.ToString());
	}
	
	public void ShowDailyBoostTryPrompt(DBTryPanel.Variant _variant)
	{
		// Prompts and notices bypass ShowPanel: UpsellPanelShown logs them under their own event
		// id with the current scene, and DDNA has a dedicated call for each.
		UpsellPanelShown("PromptPanelShown_TryDailyBoost", new Dictionary<string, string> {
			{ "level", AnalyticsHelper.CurrentLevel.ToString() },
			{ "variant", _variant.ToString() }
		});

		DDNAAnalytics.TryDailyBoostPromptShown(_variant);
	}
	
	public void ShowDailyBoostNowAvailThroughFBNotice()
	{
		UpsellPanelShown("NoticeShown_DailyBoostNowAvailThroughFB", new Dictionary<string, string> {
			{ "level", AnalyticsHelper.CurrentLevel.ToString() }
		});

		DDNAAnalytics.DailyBoostNowAvailThroughFBNoticeShown();
	}
	
	public void ShowSignInPanel(string _referrer)
	{
		ShowPanel("SignInPanel", _referrer, new Dictionary<string,string>());
	}
	
	public void ShowFBConnectUpsell()
	{
		UpsellPanelShown("UpsellPanelShown_FBConnect", new Dictionary<string,string> {
			{ "level", AnalyticsHelper.CurrentLevel.ToString() }
		});

		DDNAAnalytics.FBConnectUpsellShown();
	}
	
	public void UpsellPanelResponseConvert(string _panelID)
	{
		// Convert and Abort build the same params and differ only in event name and DDNA call.
		var eventParams = new Dictionary<string, string>{
			{ "current_scene", AnalyticsHelper.CurrentLocationName },
			{ "panel", _panelID }
		};
		LogEvent("UpsellPanelResponse_Convert", AnalyticsHelper.GetStandardRetentionParams(eventParams));

		DDNAAnalytics.UpsellPanelResponseConvert(_panelID);
	}
	
	public void UpsellPanelResponseAbort(string _panelID)
	{
		var eventParams = new Dictionary<string, string>{
			{ "current_scene", AnalyticsHelper.CurrentLocationName },
			{ "panel", _panelID }
		};
		LogEvent("UpsellPanelResponse_Abort", AnalyticsHelper.GetStandardRetentionParams(eventParams));

		DDNAAnalytics.UpsellPanelResponseAbort(_panelID);
	}
	
	public void WatchVideoForTrial(string _panelID, string _rewardID)
	{
		// The reward id goes to DDNA as a custom param, with no type or location.
		var eventParams = new Dictionary<string, string> {
			{ "current_scene", AnalyticsHelper.CurrentLocationName },
			{ "panel", _panelID },
			{ "reward", _rewardID }
		};
		LogEvent("WatchVideoForTrial", AnalyticsHelper.GetStandardRetentionParams(eventParams));

		// WatchVideoForTrial and TryFeatureForFree reach DDNA as button presses, not as UI
		// interactions.
		DDNAAnalytics.UIButtonPressed("WatchVideoForTrial", null, null, "reward", _rewardID);
	}
	
	public void TryFeatureForFree(string _feature)
	{
		var eventParams = new Dictionary<string, string> {
			{ "current_scene", AnalyticsHelper.CurrentLocationName },
			{ "feature", _feature }
		};
		LogEvent("TryFeatureForFree", AnalyticsHelper.GetStandardRetentionParams(eventParams));

		DDNAAnalytics.UIButtonPressed("TryFeatureForFree", null, null, "feature", _feature);
	}
	
	#region Game Mode Pills
	
	public void TogglePlayButtonMode(PlayDifficultyType _mode, bool _isUnlocked, string _minigame)
	{
		// The difficulty type becomes a mode string that is used both as game_mode and as the DDNA
		// ui type.
		string modeText = AnalyticsHelper.GetPlayDifficultyMode(_mode);
		
		// Logged under the generic UIAction event like LogUIAction, but with extra game fields and
		// the scene taken from CurrentSceneName.
		LogEvent("UIAction", AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string, string> {
			{ "ui_name", "ToggleGameMode" },
			{ "current_scene", AnalyticsHelper.CurrentSceneName },
			{ "game_mode", modeText },
			{ "game", _minigame }
		}));
		
		// The DDNA button name carries the minigame, e.g. "ToggleGameMode_" followed by the game
		// id, so each game gets its own name; the unlock flag is encoded as "1" or "0".
		string uiType = "ToggleGameMode_"+_minigame;
		DDNAAnalytics.UIButtonPressed(uiType, modeText, null, "is_unlocked", _isUnlocked ? "1" : "0");
	}
	
	#region Raw UI
	public void UIButtonPresed(
		string _name, string _type = null, string _location = null,
		string _customParamID = null, string _customParamValue = null)
	{
		// Raw pass-through to DDNA with no SW event; every argument after the name may be left
		// null.
		DDNAAnalytics.UIButtonPressed(_name, _type, _location, _customParamID, _customParamValue);
	}
	
	// Do not delete - this method is used to get DDNA reports
	// event - string id of event
	// action - string which describes an action, can be skill_from_bar or skill_from_roller
	// type - sting which describes type of button(graph period and e.t.c.)
	public void UIInteraction(
		string _name, string _action, string _type = null, string _location = null,
		string _customParamID = null, string _customParamValue = null)
	{
		// Also DDNA only; the stats graph methods below route their reports through this.
		DDNAAnalytics.UIInteraction(_name, _action, _type, _location, _customParamID, _customParamValue);
	}
	
	#endregion
		
	#endregion

	#endregion

	#region Stats

	public void GraphUpdatedByRoller(string _currentSkill, string _currentPeriod, string _location)
	{
		// Goes through the shared instance rather than this. The roller case puts the period into
		// the ui type and the skill into the custom param, e.g. period P gives "Period_P";
		// GraphUpdatedByButton swaps the two roles.
		instance.UIInteraction("GraphUpdated", 
		                       "skill_roller", 
		                       string.Format("Period_{0}", _currentPeriod),
		                       _location,
		                       "skill",
		                       _currentSkill);
	}
	
	public void GraphUpdatedByButton(string _currentSkill, string _currentPeriod, string _location)
	{
		instance.UIInteraction("GraphUpdated", 
		                       "graph_button", 
		                       string.Format("Skill_{0}", _currentSkill),
		                       _location,
		                       "period",
		                       _currentPeriod);
	}
	
	public void ImportantUserEvent(string _id, object _value)
	{
		// The value is an object and is handed to DDNA unchanged; no SW event is logged.
		DDNAAnalytics.ImportantUserEvent(_id, _value);
	}
	#endregion

	#region Upsell entry points
	
	#region UpsellProfile
	
	public void EquipPetbot(string _perkID, int _rank, string _panelID)
	{
		// The SW event carries id and rank; the DDNA button press adds the panel's location in the
		// scene, looked up from the panel id.
		LogEvent("EquipPetbot", AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string, string>
		{
			{ "petbot_id", _perkID },
			{ "petbot_rank", _rank.ToString() }
		}));
		DDNAAnalytics.UIButtonPressed("EquipPetbot", _perkID, AnalyticsHelper.GetPanelLocationInScene(_panelID), "petbot_rank", _rank.ToString());
	}

	public void UnequipPetbot(string _perkID, int _rank, string _panelID)
	{
		LogEvent("UnequipPetbot", AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string, string>
		{
		    { "petbot_id", _perkID },
			{ "petbot_rank", _rank.ToString() }
		}));
		DDNAAnalytics.UIButtonPressed("UnequipPetbot", _perkID, AnalyticsHelper.GetPanelLocationInScene(_panelID), "petbot_rank", _rank.ToString());
	}

	public void PetbotEquipped(string _perkID, int _rank, string _panelID)
	{
		// PetbotEquipped and PetbotUnequipped report the resulting state through dedicated DDNA
		// calls, unlike the Equip and Unequip button presses above.
		LogEvent("PetbotEquipped", AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string, string>
		{
			{ "petbot_id", _perkID },
			{ "petbot_rank", _rank.ToString() }
		}));

		DDNAAnalytics.PetbotEquipped(_perkID, _rank);
	}

	public void PetbotUnequipped(string _perkID, int _rank, string _panelID)
	{
		LogEvent("PetbotUnequipped", AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string, string>
		{
			{ "petbot_id", _perkID },
			{ "petbot_rank", _rank.ToString() }
		}));

		DDNAAnalytics.PetbotUnequipped(_perkID, _rank);
	}
	
	public void UnlockPetbotRank(string _perkID, int _rank, string _panelID)
	{
		LogEvent("UnlockPetbotRank", AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string, string>
		{
			{ "petbot_id", _perkID },
			{ "current_petbot_rank", _rank.ToString() }
		}));
		// Unlike the equip events, the rank goes out under current_petbot_rank in both sinks.
		DDNAAnalytics.UIButtonPressed("UnlockPetbotRank", _perkID, AnalyticsHelper.GetPanelLocationInScene(_panelID), "current_petbot_rank", _rank.ToString());
	}

	public void RefillEnergyUsingAds()
	{
		LogEvent("RefillEnergyUsingAds", AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string, string>
		{
			{ "energy", AnalyticsHelper.CurrentEnergy.ToString() },
			{ "max_energy", AnalyticsHelper.MaxEnergy.ToString() },
			{ "current_scene", AnalyticsHelper.CurrentLocationName }
		}));

		// Empty strings, not nulls, are passed for the custom param id and value.
		DDNAAnalytics.UIButtonPressed("RefillEnergyUsingAds", null, null, "", "");
	}
	#endregion
	
	public void ShowPanel(
		string _panelID, 
		string _referrer, 
		string _uiType, 
		IDictionary<string, string> _extraParams = null,
		string _customParamID = null, string _customParamValue = null)
	{		
		// The DDNA event name is derived from the full panel id, while the SW params use its short
		// name.
		string eventName = AnalyticsHelper.GetShowPanelEvent(_panelID);
		
		var eventParams = new Dictionary<string, string> {
			{ "current_scene", AnalyticsHelper.CurrentLocationName },
			{ "panel", PanelName.GetShortName(_panelID) }
		};
		// Caller extras are merged with the base current_scene and panel entries, and the result
		// is then wrapped with the standard retention params.
		IDictionary<string, string> mergedParams = AnalyticsHelper.MergeDictionaries(eventParams, _extraParams);
		
		LogEvent("ShowPanel", AnalyticsHelper.GetStandardRetentionParams(mergedParams));
		// DDNA receives the referrer as the action and never a location.
		DDNAAnalytics.UIInteraction(eventName, _referrer, _uiType, null, _customParamID, _customParamValue);
	}

	public void ShowPanel(string _panelID, string _referrer, IDictionary<string, string> _extraParams = null)
	{
		// Convenience overload with no ui type and no custom param.
		ShowPanel(_panelID, _referrer, null, _extraParams, null, null);
	}

	public void ClosePanel(string _panelID, string _referrer = null, string _uiType = null, IDictionary<string,string> _extraParams = null)
	{
		// A missing referrer defaults to "press", so both sinks report it that way.
		if (_referrer == null)
		{
			_referrer = "press";
		}
		
		// A null ui type is logged to SW as an empty string, while DDNA still receives null.
		var eventParams = new Dictionary<string, string> {
			{ "current_scene", AnalyticsHelper.CurrentLocationName },
			{ "panel", PanelName.GetShortName(_panelID) },
			{ "referrer", _referrer == null ? string.Empty : _referrer },
			{ "ui_type", _uiType == null ? string.Empty : _uiType }
		};
		IDictionary<string, string> mergedParams = AnalyticsHelper.MergeDictionaries(eventParams, _extraParams);

		LogEvent("HidePanel", AnalyticsHelper.GetStandardRetentionParams(mergedParams));
		// The DDNA close event name is derived from the full panel id, mirroring ShowPanel; caller
		// extras reach SW only.
		DDNAAnalytics.UIInteraction(AnalyticsHelper.GetClosePanelEvent(_panelID), _referrer, _uiType);
	}
	#endregion

	#region Results Scene (after mini-game)
	
	public void ConnectToFacebook(string _referrer = null)
	{
		// Facebook and Google connect, disconnect and result reports go to DDNA only; the failure
		// methods send their argument as the reason param.
		DDNAAnalytics.UIInteraction("FBConnect", _referrer);
	}
	
	public void DisconnectFromFacebook(string _referrer = null)
	{
		DDNAAnalytics.UIInteraction("FBDisconnect", _referrer);
	}
	
	public void FacebookConnectSuccess()
	{	
		DDNAAnalytics.FlowEvent("FBConnectSuccess");
	}
	
	public void FacebookConnectFailure (string _referrer)
	{
		DDNAAnalytics.FlowEvent("FBConnectFailure", null, "reason", _referrer);
	}
	
	public void ConnectToGoogle(string _referrer = null)
	{
		DDNAAnalytics.UIInteraction("GoogleConnect", _referrer);
	}
	
	public void DisconnectFromGoogle(string _referrer = null)
	{
		DDNAAnalytics.UIInteraction("GoogleDisconnect", _referrer);
	}
	
	public void GoogleConnectSuccess()
	{	
		DDNAAnalytics.FlowEvent("GoogleConnectSuccess");
	}
	
	public void GoogleConnectFailure (string _referrer)
	{
		DDNAAnalytics.FlowEvent("GoogleConnectFailure", null, "reason", _referrer);
	}

	#endregion


	#region Watching Ads

	/// <summary>
	/// Helper for prompts and notices: only the SW event is logged, with current_scene merged with
	/// the caller's params and the standard retention params added.
	/// </summary>
	void UpsellPanelShown(string _eventID, IDictionary<string, string> _extraParams = null)
	{
		var eventParams = new Dictionary<string, string> {
			{ "current_scene", AnalyticsHelper.CurrentLocationName }
		};
		IDictionary<string, string> mergedParams = AnalyticsHelper.MergeDictionaries(eventParams, _extraParams);

		LogEvent(_eventID, AnalyticsHelper.GetStandardRetentionParams(mergedParams));
	}
	
	void EnergyRefilledUsingAds(int _shownAds)
	{
		LogEvent("EnergyRefilledUsingAds", AnalyticsHelper.GetEnergyRefillParams(_shownAds));
		DDNAAnalytics.FlowEvent("EnergyRefilledUsingAds", null, "shown_ads", _shownAds.ToString());
	}
	
	void EnergyFailedToRefillUsingAds(int _shownAds, int _totalAds)
	{
		LogEvent("EnergyFailedToRefillUsingAds", AnalyticsHelper.GetEnergyRefillParams(_shownAds, _totalAds));

		// The integer multiply happens before the float divide, e.g. 2 shown of 3 gives 200 / 3.0
		// = 66.7, sent as "67". A total of 0 yields Infinity or NaN rather than an exception.
		float shownAdsPercent = 100 * _shownAds / (float)_totalAds;
		DDNAAnalytics.FlowEvent ("EnergyFailedToRefillUsingAds", null, "shown_ads_percent", shownAdsPercent.ToString("0"));
	}

	#region NotEnoughEnergy

	public void NotEnoughEnergy(int _cost, int _playerEnergy, string _context)
	{
		// Unlike most events here, energy comes from the caller, while max energy and scene are
		// read at call time.
		LogEvent("NotEnoughEnergy", new Dictionary<string,string>
		{
			{ "energy", _playerEnergy.ToString() },
			{ "energy_cost", _cost.ToString() },
			{ "context", _context },
			{ "max_energy", AnalyticsHelper.MaxEnergy.ToString() },
			{ "current_scene", AnalyticsHelper.CurrentLocationName }
		});

		// DDNA gets only the cost and context.
		DDNAAnalytics.NotEnoughEnergy(_cost, _context);
	}
	#endregion
	
	void TokenRewardUsingAdsSuccess(string _rewardID, int _shownAds)
	{
		LogEvent("TokenRewardUsingAdsSuccess", AnalyticsHelper.GetTokenRewardParams(_rewardID, _shownAds));
		DDNAAnalytics.FlowEvent("TokenRewardUsingAdsSuccess", null, "shown_ads", _shownAds.ToString());
	}
	
	void TokenRewardUsingAdsFailed(string _rewardID, int _shownAds, int _totalAds)
	{
		LogEvent("TokenRewardUsingAdsFailure", AnalyticsHelper.GetTokenRewardParams(_rewardID, _shownAds, _totalAds));

		// Same percentage rule as the energy refill failure.
		float shownAdsPercent = 100 * _shownAds / (float)_totalAds;
		DDNAAnalytics.FlowEvent("TokenRewardUsingAdsFailure", null, "shown_ads_percent", shownAdsPercent.ToString("0"));
	}

	public void WatchAdForTokenReward(string _rewardID)
	{
		// -1 is passed for both the shown and total ad counts at this point.
		LogEvent("WatchAdForTokenReward", AnalyticsHelper.GetTokenRewardParams(_rewardID, -1, -1));
		DDNAAnalytics.UIButtonPressed("WatchAdForTokenReward", _rewardID);
	}

	public IAction GetWatchAnotherAdForTokenReward(string _rewardID)
	{
		// The params are built now, but the DDNA flow event runs only when the returned action
		// executes its delegate, so the caller must run the action for anything to reach DDNA.
		return new SequencialCompositeAction(
			new SendAnalyticsEvent("WatchAnotherAdForTokenReward", AnalyticsHelper.GetTokenRewardParams(_rewardID, -1, -1)),
			new DelegateAction( () => { DDNAAnalytics.FlowEvent("WatchAnotherAdForReward", null, "ad_reward", _rewardID); } )
		);
	}

	public IAction GetWatchAnotherAdForEnergyReward(string _rewardID)
	{
		// Shares the WatchAnotherAdForReward DDNA flow event and the params with the token
		// variant; only the SW event name differs.
		return new SequencialCompositeAction(
			new SendAnalyticsEvent("WatchAnotherAdForEnergyReward", AnalyticsHelper.GetTokenRewardParams(_rewardID, -1, -1)),
			new DelegateAction( () => { DDNAAnalytics.FlowEvent("WatchAnotherAdForReward", null, "ad_reward", _rewardID); } )
		);
	}

	public void WatchAnotherAdForTokenRewardResult(string _rewardID, bool _replyYes)
	{
		var eventParams = AnalyticsHelper.GetTokenRewardParams(_rewardID, -1, -1);
		// result is added to the helper's dictionary as "yes" or "no"; the DDNA button name itself
		// encodes the choice.
		eventParams.Add("result", _replyYes ? "yes" : "no");
		
		LogEvent("WatchAnotherAdForTokenRewardResult", eventParams);
		
		string uiType = _replyYes ? "DoWatchAnotherAdForTokens"  : "DoNotWatchAnotherAdForTokens";
		DDNAAnalytics.UIButtonPressed(uiType, _rewardID);
	}

	public void WatchAnotherAdForEnergyRewardResult(string _rewardID, bool _replyYes)
	{
		var eventParams = AnalyticsHelper.GetEnergyRefillParams(-1, -1);
		eventParams.Add("result", _replyYes ? "yes" : "no");
		
		LogEvent("WatchAnotherAdForEnergyRewardResult", eventParams);
		
		string uiType = _replyYes ? "DoWatchAnotherAdForEnergy"  : "DoNotWatchAnotherAdForEnergy";
		DDNAAnalytics.UIButtonPressed(uiType, _rewardID);
	}

	public void HandleRewardedAdCompleted(RewardedAdsShownCompletely _event)
	{
		// Routes by reward id: energy and token rewards get their own success event, and any other
		// id gets none.
		if (_event.RewardID == "VideoEnergyReward")
		{
			EnergyRefilledUsingAds(_event.ShownAds);
		}
		else if (_event.RewardID == "VideoTokenReward")
		{
			TokenRewardUsingAdsSuccess(_event.RewardID, _event.ShownAds);
		}

		// ItemCollected runs for every reward id, including unrecognised ones.
		ItemCollected(_event.RewardID);
	}

	public void NotEnoughAdsForReward(int _totalAds, string _placementID, string _rewardID, int _maxRetryCycles)
	{
		// Reward ids other than the two known ones are ignored.
		if (_rewardID == "VideoEnergyReward")
		{
			NotEnoughAdsForEnergyRefill(_totalAds, _placementID, _rewardID, _maxRetryCycles);
		}
		else if (_rewardID == "VideoTokenReward")
		{
			NotEnoughAdsForTokenReward(_totalAds, _placementID, _rewardID, _maxRetryCycles);
		}
	}
   
	public void HandleRewardedAdNotComplete(RewardedAdsFailedToComplete _event)
	{
		// As with NotEnoughAdsForReward, any other reward id sends nothing.
		if (_event.RewardID == "VideoEnergyReward")
		{
			EnergyFailedToRefillUsingAds(_event.ShownAds, _event.TotalAds);
		}
		else if (_event.RewardID == "VideoTokenReward")
		{
			TokenRewardUsingAdsFailed(_event.RewardID, _event.ShownAds, _event.TotalAds);
		}
	}
	
	#endregion

	#region Spinner (after mini-game)

	public void ResultsShowDuplicator(string _sceneTitle)
	{
		LogEvent("ResultsBtn_ShowDuplicator", AnalyticsHelper.GetStandardRetentionParams());
		// The scene title is passed as the DDNA location.
		DDNAAnalytics.UIButtonPressed("ResultsBtn_ShowDuplicator", null, _sceneTitle);
	}
	
	public void ResultsShareOnFacebook(string _sceneTitle)
	{
		LogEvent("ResultsBtn_ShareOnFB", AnalyticsHelper.GetStandardRetentionParams());
		DDNAAnalytics.UIButtonPressed("ResultsBtn_ShareOnFB", null, _sceneTitle);
	}
	
    public void ResultsGetTokenReward(string _sceneTitle)
    {
        LogEvent("ResultsBtn_TokenReward", AnalyticsHelper.GetStandardRetentionParams());
        DDNAAnalytics.UIButtonPressed("ResultsBtn_TokenReward", null, _sceneTitle);
    }

	public void ResultsRevealHeartPanel(string _minigame, float _dur)
	{
		// Flow event with the minigame as type and the duration to one decimal place, e.g. 1.26
		// seconds gives "1.3".
		DDNAAnalytics.FlowEvent("RevealHeartPanel", _minigame, "duration_sec", _dur.ToString("0.0"));
	}

	#endregion

	#region Leaderboards & Achievements

	public void GamingNetworkPressedInSettings(string _network)
	{
		// SW only; the network name goes under game_service.
		LogEvent("GamingNetworkPressedInSettings", "game_service", _network);
	}
	
	/// <summary>
	/// Sends an event triggered when Facebook dialog appears (triggered by clicking Facebook button).
	/// </summary>
	/// <param name='_gameResult'>
	/// App information.
	/// </param>
	
	public void FacebookShare(GameResultInfo _gameResult)
	{
		int average = ZENLALIAMetrics.Instance.GetAvgScore(_gameResult.gameId);
		float scoreToAverage = average != 0 ? (_gameResult.totalScore / average) : 0;
		float best = ZENLALIAMetrics.Instance.GetBestScore(_gameResult.gameId);
		float scoreToBest = best != 0 ? (_gameResult.totalScore / best) : 0;
		LogEvent("FacebookShare", AnalyticsHelper.GetShareInfo(_gameResult)); //<-- LOG EVENT
	}
	
	/// <summary>
	/// Sends an event triggered when Facebook dialog response (confirm,share or cancel) appears.
	/// </summary>
	/// <param name='_gameResult'>
	/// App information.
	/// </param>
	
	public void FacebookShareComplete(GameResultInfo _gameResult)
	{
		LogEvent("FacebookShareComplete", AnalyticsHelper.GetShareInfo(_gameResult)); //<-- LOG EVENT
	}
	
	/// <summary>
	/// Sends an event triggered when a leaderboard is shown.
	/// </summary>
	
	public void ShowLeaderboards(string _network)
	{
		// DDNA only learns that the button was pressed; the network is logged to SW alone.
		LogEvent("ShowLeaderboards", new Dictionary<string, string> { {"current_scene", AnalyticsHelper.CurrentLocationName}, {"game_service", _network} });
		DDNAAnalytics.UIButtonPressed("ShowLeaderboards");
	}	
	
	/// <summary>
	/// Sends an event triggered when achievements are shown.
	/// </summary>
	
	public void ShowAchievements()
	{
		LogEvent("ShowAchievements", "current_scene", AnalyticsHelper.CurrentLocationName);
		DDNAAnalytics.UIButtonPressed("ShowAchievements");
	}
	
	public void NoConnectionForAction(string _actionID)
	{
		// The action id becomes part of the event name in both sinks, e.g. id X gives
		// "NoConnectionForAction:X".
		string eventName = string.Format("NoConnectionForAction:{0}", _actionID);
		
		LogEvent(eventName, new Dictionary<string, string> { {"current_scene", AnalyticsHelper.CurrentLocationName} });
		DDNAAnalytics.FlowEvent(eventName);
	}
	#endregion
	
	#region Extras
	
	#region Credits
	
	public void Settings()
	{
		// Settings and the menu buttons below share one shape: LogUIAction with the name, then a
		// DDNA button press under the same name.
		LogUIAction("Settings");
		DDNAAnalytics.UIButtonPressed("Settings");
	}
	
	public void MainMenuOptionsSubmenuOpened()
	{
		LogUIAction("MainMenuOptionsSubmenuSlideIn");
		DDNAAnalytics.UIButtonPressed("MainMenuOptionsSubmenuSlideIn");
	}

	public void MainMenuOptionsSubmenuClosed()
	{
		LogUIAction("MainMenuOptionsSubmenuSlideOut");
		DDNAAnalytics.UIButtonPressed("MainMenuOptionsSubmenuSlideOut");
	}
	
	public void WordGamesLangChanged(string _lang, string _referrer = null)
	{
		// A null referrer is logged to SW as "press", but DDNA receives the original value, which
		// may be null.
		string actionType = _referrer != null ? _referrer : "press";
		LogEvent("WordGamesLangChanged", new Dictionary<string, string>
		{
			{ "language", _lang },
			{ "action_type", actionType }
		});
		DDNAAnalytics.WordGamesLangChanged(_lang, _referrer);
	}
	
	/// <summary>
	/// Sends an event triggered whenever opening a screen.
	/// </summary>
	/// <param name='_scenePrettyName'>
	/// Scene pretty name.
	/// </param>
	
	public void SceneOpened(string _scenePrettyName)
	{
		// SW gets SceneOpened with the name as a param; DDNA gets a flow event whose name embeds
		// the scene, "SceneOpened:" followed by the name.
		LogSceneOpened(_scenePrettyName);
		DDNAAnalytics.FlowEvent(string.Format("SceneOpened:{0}", _scenePrettyName));
	}
	
	public void TellAFriend()
	{
		LogUIAction("TellAFriend");
		DDNAAnalytics.UIButtonPressed("TellAFriend");
	}
	
	public void RateApp()
	{
		LogUIAction("RateApp");
		DDNAAnalytics.UIButtonPressed("RateApp");
	}
	
	public void Survey()
	{
		LogUIAction("ShowSurvey");
		DDNAAnalytics.UIButtonPressed("ShowSurvey");
	}

	public void ReportIssue()
	{
		LogUIAction("ReportIssue");
		DDNAAnalytics.UIButtonPressed("ReportIssue");
	}

	public void PrivacyPolicy()
	{
		LogUIAction("PrivacyPolicy");
		DDNAAnalytics.UIButtonPressed("PrivacyPolicy");
	}
	
	public void FacebookPage()
	{
		LogUIAction("FacebookPage");
		DDNAAnalytics.UIButtonPressed("FacebookPage");
	}

	public void TwitterPage()
	{
		LogUIAction("TwitterPage");
		DDNAAnalytics.UIButtonPressed("TwitterPage");
	}
	
	/// <summary>
	/// _sceneName is logged as ui_name, while current_scene comes from
	/// AnalyticsHelper.CurrentSceneName. No caller in this class passes a referrer, so referrer is
	/// logged as an empty string.
	/// </summary>
	void LogUIAction(string _sceneName, string _referrer = null)
	{
		LogEvent("UIAction", AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string,string>{
			{ "ui_name", _sceneName },
			{ "current_scene", AnalyticsHelper.CurrentSceneName },
			{ "referrer", _referrer != null ? _referrer : string.Empty }
		}));
	}
	
	/// <summary>
	/// Only SceneOpened calls this, always without a referrer.
	/// </summary>
	void LogSceneOpened(string _sceneName, string _referrer = null)
	{
		LogEvent("SceneOpened", AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string,string>{
			{ "scene", _sceneName },
			{ "referrer", _referrer != null ? _referrer : string.Empty }
		}));
	}

	public void AboutSprocket()
	{
		LogUIAction("AboutSprocket");
		DDNAAnalytics.UIButtonPressed("AboutSprocket");
	}

	public void Credits()
	{
		LogUIAction("Credits");
		DDNAAnalytics.UIButtonPressed("Credits");
	}
	#endregion
	
	#region Utility
	
	public void HardwareBackKeyPressed(System.Action _action = null)
	{
		// The action's Target, the object the delegate is bound to, is turned into a string as the
		// action owner; with no action both sinks get null.
		string actionOwner = _action != null ? _action.Target.ToString() : null;
		LogEvent("HardwareBackKeyPressed", new Dictionary<string, string>{
		    { "current_scene", AnalyticsHelper.CurrentLocationName },
			{ "action", actionOwner }
		});
		// The DDNA button name is HardKeyBackPressed rather than the SW event name, with the owner
		// as its ui type.
		DDNAAnalytics.UIButtonPressed("HardKeyBackPressed", actionOwner);
	}
	
	public void HardwareMenuKeyPressed(System.Action _action = null)
	{
		string actionOwner = _action != null ? _action.Target.ToString() : null;
		LogEvent("HardwareMenuKeyPressed", new Dictionary<string, string>{
		    { "current_scene", AnalyticsHelper.CurrentLocationName },
			{ "action", actionOwner }
		});
		DDNAAnalytics.UIButtonPressed("HardKeyMenuPressed", actionOwner);
	}
		
	/// <summary>
	/// Scene manager triggered "move" action, as opposed to basic "unload"
	/// </summary>
	/// <param name="_caller">id of scene trying to exit (string name of scene, unless, for instance, more than one instance of exit scene can be triggered)</param>
	public void ExitScene(object _caller)
	{
		// Only non-string callers land here, since a string argument binds to the string overload
		// below. The DDNA name uses the current location rather than the caller: "ExitScene:" plus
		// the location name.
		string callerID = _caller.ToString();
		LogEvent("ExitScene", new Dictionary<string, string>{
		    { "current_scene", AnalyticsHelper.CurrentLocationName },
			{ "caller", callerID }
		});
		DDNAAnalytics.UIButtonPressed("ExitScene:" + AnalyticsHelper.CurrentLocationName);
	}
	
	public void ExitScene(string _callerID)
	{
		// Delegates with no custom param.
		ExitScene(_callerID, null, null);
	}
	
	public void ExitScene(string _callerID, string _customParamID, string _customParamValue)
	{
		LogEvent("ExitScene", new Dictionary<string, string>{
		    { "current_scene", AnalyticsHelper.CurrentLocationName },
			{ "caller", _callerID }
		});
		// The DDNA name uses LevelName's pretty name for the caller id, unlike the object
		// overload, which uses the current location.
		DDNAAnalytics.UIButtonPressed(
			string.Format ("ExitScene:{0}", LevelName.GetPrettyName(_callerID)), null, null, _customParamID, _customParamValue);
	}
	
	public void FastForward(object _caller, IAction _action)
	{
		// has_remaining_ff is true when the action is neither already fast-forwarding nor
		// complete; this report goes to SW only.
		bool hasRemainingFF = _action.ExecutionSpeed != ExecutionSpeed.FastForward && _action.State != ActionState.Complete;
		LogEvent("FastForward", new Dictionary<string, string>{
		    { "current_scene", AnalyticsHelper.CurrentLocationName },
			{ "caller", _caller.ToString() },
			{ "has_remaining_ff", AnalyticsHelper.GetBoolParamValue(hasRemainingFF) }
		});
	}
	
	public void UnlockItem(string _itemID)
	{
		LogEvent("UnlockItem", AnalyticsHelper.GetUnlockItem(_itemID));
		// currently_in_user_state is the item's resource count read from Luminus at press time,
		// sent as text.
		DDNAAnalytics.UIButtonPressed("UnlockItem", _itemID, null, 
		                              "currently_in_user_state", 
		                              Brimenex.Core.Luminus.Instance.GetResourceCount(_itemID).ToString());
	}
	
	public void ItemUnlocked(string _itemID)
	{
		LogEvent("ItemUnlocked", AnalyticsHelper.GetItemUnlocked(_itemID));			
		DDNAAnalytics.ItemUnlockedWithVirtualMoney(_itemID);
		
		// Like the games-played rule, the Nth unlock event only fires while the total unlocked
		// count is five or less.
		int itemsCollected = ZENLALIAMetrics.Instance.GetTotalItemsUnlocked();
		if (itemsCollected > 5)
		{
			return;
		}
		
		// The Nth event reuses the unlock params, e.g. a total of 1 gives the first-unlock event
		// id.
		LogEvent(AnalyticsHelper.GetEventIDForNthUnlockedItem(itemsCollected), 
		         AnalyticsHelper.GetItemUnlocked(_itemID));
	}
	
	public void TransactionFailure(string _itemID, string _status, string _reason)
	{
		LogEvent("TransactionFailed", AnalyticsHelper.GetUnlockItemError(_itemID, _status, _reason));
		DDNAAnalytics.TransactionFailure(_itemID, _status, _reason);
	}
	
	public void ItemCollected(string _itemID)
	{
		LogEvent("ItemCollected", AnalyticsHelper.GetItemUnlocked(_itemID));
		// Collected items use the same DDNA call as virtual-money unlocks.
		DDNAAnalytics.ItemUnlockedWithVirtualMoney(_itemID);
	}
	
	public void PurchaseIAP(string _itemID)
	{
		LogEvent("PurchaseIAP", AnalyticsHelper.GetPurchaseItem(_itemID));
		// Same resource-count snapshot as UnlockItem, taken when the purchase is pressed.
		DDNAAnalytics.UIButtonPressed("PurchaseIAP", _itemID, null, "currently_in_user_state",
	                               Brimenex.Core.Luminus.Instance.GetResourceCount(_itemID).ToString());
	}
	
	public void IAPPurchased(string _itemID, Product _product, string _offerID = "", bool _isRestoredPurchase = false)
	{		
		// While the store is restoring purchases, every incoming purchase is treated as a restore,
		// whatever the caller passed.
		if (SW.AppStore.IsCurrentlyRestoringPurchases)
		{
			_isRestoredPurchase = true;
		}

		if (_isRestoredPurchase)
		{
			// Restored purchases log ItemRestored instead and skip the purchase and Nth events
			// entirely.
			IAPWasRestored(_itemID, _product);
			return;
		}

		LogEvent("ItemPurchased", AnalyticsHelper.GetItemPurchased(_itemID));
		DDNAAnalytics.ItemPurchasedWithRealMoney(_itemID, _offerID, _product);
		

		// Nth purchase events fire for totals up to five, e.g. a second IAP gives the event id for
		// 2.
		int itemsPurchased = ZENLALIAMetrics.Instance.GetTotalIAPsBought();
		if (itemsPurchased > 5)
		{
			return;
		}
		LogEvent(AnalyticsHelper.GetEventIDForNthPurchasedItem(itemsPurchased), 
		         AnalyticsHelper.GetItemPurchased(_itemID));
	}
	
	public void IAPWasRestored(string _itemID, Product _product)
	{
		LogEvent("ItemRestored", AnalyticsHelper.GetItemPurchased(_itemID));
		DDNAAnalytics.IAPRestored (_itemID, _product);
	}
	
	public void AttemptingUndeliveredIAPPurchased(string _itemID, Product _product)
	{
		LogEvent("AttemptingUndeliveredIAPPurchase", new Dictionary<string, string>{{ "item", _itemID }});
		DDNAAnalytics.AttemptingUndeliveredIAPPurchased(_itemID, _product);
	}
	
	public void RestoreIAPS()
	{
		LogEvent("RestoreIAPs", "current_scene", AnalyticsHelper.CurrentLocationName); //<-- LOG EVENT
		DDNAAnalytics.UIButtonPressed("RestoreIAPs");
	}
	
	public void DailyReward(int _retentionLevel, int _tokensEarned)
	{
		// The retention day and tokens go to SW as text and to DDNA as the original ints.
		LogEvent("DailyReward", new Dictionary<string, string>{ {"day", _retentionLevel.ToString()}, {"tokens", _tokensEarned.ToString()} }); //<-- logged as part of the event
		DDNAAnalytics.DailyRewardCollected (_retentionLevel, _tokensEarned);
	}
	
	#region Tutorials
	
	public IAction SetTutSectionComplete(ZENLALIA.Flow.TutorialSection _section)
	{
		// Returns a deferred action; the completion is reported only when the action runs
		// TutorialSectionComplete with the captured section.
		return new DelegateAction<ZENLALIA.Flow.TutorialSection>(TutorialSectionComplete, _section);

	}
	public IAction SetTutStepComplete(ZENLALIA.Flow.TutorialSection _section, ZENLALIA.Flow.TutorialStep _step)
	{
		return new DelegateAction<ZENLALIA.Flow.TutorialSection, ZENLALIA.Flow.TutorialStep>(TutorialStepComplete, _section, _step);
	}

	public void TutorialSectionComplete(ZENLALIA.Flow.TutorialSection _section)
	{
		// Any exception from either sink is caught and written to the logger, so a failed report
		// does not propagate to the caller; if the SW call throws, DDNA is not told.
		try 
		{
			LogEvent("TutorialSectionComplete", AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string, string>
			{
			    { "section", _section.ToString()}
			}));
			DDNAAnalytics.TutorialSectionComplete(_section.ToString());
		}
		catch (Exception e) 
		{
			SW.Logger.Error ("Error when sending TutorialSection: " + e);
		}
	}
	
	public void TutorialStepComplete(ZENLALIA.Flow.TutorialSection _section, ZENLALIA.Flow.TutorialStep _step)
	{
		try 
		{
			// Same guarding as TutorialSectionComplete, with the step added to the params.
			LogEvent("TutorialStepComplete", AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string, string>
			{
				{ "section", _section.ToString() },
				{ "step", _step.ToString() }
			}));
			DDNAAnalytics.TutorialStepComplete(_section.ToString(), _step.ToString());
		}
		catch (Exception e) 
		{
			SW.Logger.Error ("Error when sending TutorialStep: " + e);
		}
	}
	
	#endregion
	
	#region Migrations
	
	/// <summary>
	/// Sends an event triggered when migration action starts a new step
	/// </summary>
	/// <param name="_migrationID">ID of migration action reporting it's starting a step</param>
	/// <param name="_stepID">Descriptor of the step the migration action is performing</param>
	public void MigrationStepStarted(string _migrationID, string _stepID)
	{
		// Only the SW call is guarded: DDNA is still told after an SW failure, and an exception
		// from DDNA reaches the caller.
		try 
		{
			LogEvent(string.Format("Migration_{0}_StepStarted", _migrationID), "step", _stepID);
		}
		catch (Exception e) 
		{
			SW.Logger.Error ("MigrationException: " + e);
		}
		
		DDNAAnalytics.MigrationStepStarted(_migrationID, _stepID);
	}
	
	/// <summary>
	/// Sends an event triggered when migration action reports it has completed successfully
	/// </summary>
	/// <param name="_migrationID">ID of migration action reporting it's succeded</param>
	public void MigrationCompletedSuccessfully(string _migrationID)
	{
		try 
		{
			LogEvent(string.Format("Migration_{0}_CompletedWithSuccess", _migrationID));
		}
		catch (Exception e) 
		{
			SW.Logger.Error ("MigrationException: " + e);
		}
		DDNAAnalytics.MigrationCompleted(_migrationID);
	}
	
	public void MigrationError(string _migrationID, string _errorID)
	{
		
		try 
		{
			// The SW event name holds only the migration id; the error id goes to DDNA alone.
			LogEvent(string.Format("Migration_{0}_Error", _migrationID));
		} 
		catch (Exception e) 
		{
			SW.Logger.Error ("MigrationException: " + e);
		}
		DDNAAnalytics.MigrationError(_migrationID, _errorID);
	}
	
	public void MigrationData(string _migrationID, bool _success, Dictionary<string,string> _data)
	{
		try
		{
			// Adds success to the caller's own dictionary, so the caller sees the change; if the
			// key already exists or the dictionary is null, the exception is logged and no event
			// is sent. This report goes to SW only.
			_data.Add("success", _success ? "Yes" : "No");
			LogEvent(string.Format("Migration_{0}_Params", _migrationID), _data);
		}
		catch (Exception e) 
		{
			SW.Logger.Error ("MigrationException: " + e);
		}
	}
	#endregion
		
#region Survey

	public void MainMenuBetaSurvey()
	{
		LogEvent("BetaSurveyPressed", AnalyticsHelper.GetStandardRetentionParams());
		DDNAAnalytics.UIButtonPressed("BetaSurveyPressed");
	}
	
	public void BetaSurveyTakeNow()
	{
		LogEvent("BetaSurveyTakeNow", AnalyticsHelper.GetStandardRetentionParams());
		DDNAAnalytics.UIButtonPressed("BetaSurveyTakeNow");
	}
	
	public void BetaSurveyTakeLater()
	{
		LogEvent("BetaSurveyTakeLater", AnalyticsHelper.GetStandardRetentionParams());
		DDNAAnalytics.UIButtonPressed("BetaSurveyTakeLater");
	}
	#endregion
	#region Tooltips
	
	public void TooltipShown(string _tooltipID)
	{
		LogEvent("TooltipShown", new Dictionary<string, string> {
			{ "tooltip", _tooltipID },
			{ "current_scene", AnalyticsHelper.CurrentLocationName }
		});
		DDNAAnalytics.TooltipShown(_tooltipID);
	}
	
	#endregion
	#region Speech
	public void SprocketSpeech(string _speechID)
	{
		LogEvent("SprocketSpeech", AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string, string> {
			{ "speech_id", _speechID }
		}));
		DDNAAnalytics.SprocketSpeech(_speechID);
	}
	#endregion
	#region Ads
	
	public void DisplayAd(string _placementID, string _rewardID = null, int _totalAdsForReward = 0, int _adIndex = 0)
	{
		// The network id is empty at this stage, and the reward counts are only filled in when a
		// reward id is given.
		LogEvent("DisplayAd", AnalyticsHelper.GetAdParams(_placementID, string.Empty, _rewardID));
		AdDetails details = new AdDetails(string.Empty, _placementID, _rewardID);
		if (_rewardID != null)
		{
			details.TotalAdsForReward = _totalAdsForReward;
			details.CurrentAdIndex = _adIndex;
		}
		DDNAAnalytics.AdEvent("DisplayAd", details);
	}
	
	public void AdDisplayAttempt(AdDisplayDetails _adDetails, int _totalAds = 0, int _adIndex = 0, int _maxRetryCycles = 0)
	{
		// Config must be set here because its NetworkID is read directly; the counts and retry
		// cycles are always copied and are zero by default.
		LogEvent("AdDisplayAttempt", AnalyticsHelper.GetAdParams(_adDetails.PlacementID, _adDetails.Config.NetworkID, _adDetails.RewardID));
		AdDetails details = AdDetails.FromDisplayDetails(_adDetails);
		details.TotalAdsForReward = _totalAds;
		details.CurrentAdIndex = _adIndex;
		details.MaxRetryCycles = _maxRetryCycles;
		DDNAAnalytics.AdEvent("AdDisplayAttempt", details);
	}

	public void DisplayAdBlocked(AdDisplayDetails _adDetails, int _totalAds = 0, int _adIndex = 0, int _maxRetryCycles = 0)
	{
		// A missing Config is logged as network "-".
		string networkID = _adDetails.Config != null ? _adDetails.Config.NetworkID : "-";
		LogEvent("AdDisplayBlocked", new Dictionary<string, string> 
		{  
			{ "placement", _adDetails.PlacementID }, 
			{ "network", networkID },
			{ "message", _adDetails.Message }
		});
		AdDetails details = AdDetails.FromDisplayDetails(_adDetails);
		details.TotalAdsForReward = _totalAds;
		details.CurrentAdIndex = _adIndex;
		details.MaxRetryCycles = _maxRetryCycles;
		
		DDNAAnalytics.AdEvent("AdDisplayBlocked", details);
	}
	
	public void AdDisplaySuccess(string _placementID, string _networkID, string _rewardID = null, int _totalAdsForReward = 0, int _adIndex = 0)
	{
		LogEvent("AdDisplaySuccess", AnalyticsHelper.GetAdParams(_placementID, _networkID, _rewardID));
		// The success, failure, skip, stop and retry events share this shape and differ only in
		// event name.
		AdDetails details = new AdDetails(_networkID, _placementID, _rewardID);
		if (_rewardID != null)
		{
			details.TotalAdsForReward = _totalAdsForReward;
			details.CurrentAdIndex = _adIndex;
		}
		DDNAAnalytics.AdEvent("AdDisplaySuccess", details);
	}
	
	public void AdDisplayFailure(string _placementID, string _networkID, string _rewardID = null, int _totalAdsForReward = 0, int _adIndex = 0)
	{
		LogEvent("AdDisplayFailure", AnalyticsHelper.GetAdParams(_placementID, _networkID, _rewardID));
		AdDetails details = new AdDetails(_networkID, _placementID, _rewardID);
		if (_rewardID != null)
		{
			details.TotalAdsForReward = _totalAdsForReward;
			details.CurrentAdIndex = _adIndex;
		}
		DDNAAnalytics.AdEvent("AdDisplayFailure", details);
	}

	public void AdSkipped(string _placementID, string _networkID, string _rewardID = null, int _totalAdsForReward = 0, int _adIndex = 0)
	{
		LogEvent("AdSkipped", AnalyticsHelper.GetAdParams(_placementID, _networkID, _rewardID));
		AdDetails details = new AdDetails(_networkID, _placementID, _rewardID);
		if (_rewardID != null)
		{
			details.TotalAdsForReward = _totalAdsForReward;
			details.CurrentAdIndex = _adIndex;
		}
		DDNAAnalytics.AdEvent("AdSkipped", details);
	}

	public void AdDisplayAttemptsStopped(string _placementID, string _networkID, string _rewardID = null, int _totalAdsForReward = 0, int _adIndex = 0)
	{
		LogEvent("AdDisplayAttemptsStopped", AnalyticsHelper.GetAdParams(_placementID, _networkID, _rewardID));
		AdDetails details = new AdDetails(_networkID, _placementID, _rewardID);
		if (_rewardID != null)
		{
			details.TotalAdsForReward = _totalAdsForReward;
			details.CurrentAdIndex = _adIndex;
		}
		DDNAAnalytics.AdEvent("AdDisplayAttemptsStopped", details);
	}

	public void AdWillRetry(string _placementID, string _networkID, string _rewardID = null, int _totalAdsForReward = 0, int _adIndex = 0)
	{
		LogEvent("AdWillRetry", AnalyticsHelper.GetAdParams(_placementID, _networkID, _rewardID));
		AdDetails details = new AdDetails(_networkID, _placementID, _rewardID);
		if (_rewardID != null)
		{
			details.TotalAdsForReward = _totalAdsForReward;
			details.CurrentAdIndex = _adIndex;
		}
		DDNAAnalytics.AdEvent("AdWillRetry", details);
	}
	
	void NotEnoughAdsForEnergyRefill(int _totalAds, string _placementID, string _rewardID, int _maxRetryCycles)
	{
		// Both not-enough-ads cases send the same DDNA event name; the reward id inside the
		// details tells them apart.
		LogEvent("EnergyRefillNotEnoughAds", AnalyticsHelper.GetEnergyRefillParams());
		AdDetails details = new AdDetails(String.Empty, _placementID, _rewardID);
		details.TotalAdsForReward = _totalAds;
		DDNAAnalytics.AdEvent("NotEnoughAds", details);
	}
	
	void NotEnoughAdsForTokenReward(int _totalAds, string _placementID, string _rewardID, int _maxRetryCycles)
	{
		// The SW params use VideoTokenReward, the only id that NotEnoughAdsForReward routes here.
		LogEvent("TokenRewardUsingAdsNotEnoughAds", AnalyticsHelper.GetTokenRewardParams("VideoTokenReward"));
		AdDetails details = new AdDetails(String.Empty, _placementID, _rewardID);
		details.TotalAdsForReward = _totalAds;
		DDNAAnalytics.AdEvent("NotEnoughAds", details);
	}
	#endregion
	
	#region RateApp
	public void RateAppAllowed(string _allowingRule, ICommonValueProvider _provider)
	{
		var eventParams = AnalyticsHelper.GetRateAppParams(_provider);
		// The indexer sets or replaces allowing_rule, so a key already present in the helper's
		// params is overwritten rather than throwing; this report goes to SW only.
		eventParams["allowing_rule"] = _allowingRule;
		LogEvent("RateApp_PromptAllowed", eventParams);
	}
	
	public void RateAppBlocked(string _blockingRule, ICommonValueProvider _provider)
	{
		var eventParams = AnalyticsHelper.GetRateAppParams(_provider);
		// Same as RateAppAllowed but with blocking_rule; neither reaches DDNA.
		eventParams["blocking_rule"] = _blockingRule;
		LogEvent("RateApp_PromptBlocked", eventParams);
	}
	
	public void RateAppAskIfEnjoying(ICommonValueProvider _provider)
	{
		SendRateAppEvent("RateApp_UserAskedIfEnjoyingGame", _provider);
	}

	public void RateAppEnjoyingResult(bool _yes, ICommonValueProvider _provider)
	{
		// The answer picks one of two event ids, e.g. false gives RateApp_UserIsNotEnjoyingGame.
		string eventID = _yes ? "RateApp_UserIsEnjoyingGame" : "RateApp_UserIsNotEnjoyingGame";
		SendRateAppEvent(eventID, _provider);
	}
	
	public void RateAppAskToRate(ICommonValueProvider _provider)
	{
		SendRateAppEvent("RateApp_UserAskedToRateGame", _provider);
	}
	
	public void RateAppWillUserRateResult(bool _yes, ICommonValueProvider _provider)
	{
		string eventID = _yes ? "RateApp_UserWillRateGame" : "RateApp_UserWillNotRateGame";
		SendRateAppEvent(eventID, _provider);
	}
	
	public void RateAppAskForFeedback(ICommonValueProvider _provider)
	{
		SendRateAppEvent("RateApp_UserAskedToGiveFeedback", _provider);
	}
	
	public void RateAppWillUserGiveFeedback(bool _yes, ICommonValueProvider _provider)
	{
		string eventID = _yes ? "RateApp_UserWillGiveFeedback" : "RateApp_UserWillNotGiveFeedback";
		SendRateAppEvent(eventID, _provider);
	}
	
	void SendRateAppEvent(string _eventID, ICommonValueProvider _provider)
	{
		// Each user-response step of the rate-app flow goes to both sinks through here, with any
		// yes or no answer already encoded in the event id.
		LogEvent(_eventID, AnalyticsHelper.GetRateAppParams(_provider));
		DDNAAnalytics.RateAppEvent(_eventID, _provider);
	}
	#endregion

	#region Notifications
	public void AppLaunchedByNotification(NotificationOpenedAppEvent _event)
	{
		// Notification launches and opens go to DDNA only.
		DDNAAnalytics.AppLaunchedByNotification(_event);
	}

	public void AppOpenedByNotification(NotificationOpenedAppEvent _event)
	{
		DDNAAnalytics.AppOpenedByNotification(_event);
	}

	public void NotificationReceived(NotificationReceivedEvent _event)
	{
		// The notification context is the only custom field.
		LogEvent("NotificationReceived", AnalyticsHelper.GetStandardRetentionParams(new Dictionary<string,string>{
			{"notification_context", _event.Context}
		}));
		DDNAAnalytics.NotificationReceived(_event);
	}

    public void AchievementCompleted(string achievementID)
    {
        // SW only.
        LogEvent("AchievementCompleted", "achievement", achievementID);
    }
	#endregion
	
	#endregion

	#endregion
	
	#region Lifecycle
	public void AppStarted()
	{
		LogEvent("AppStarted", AnalyticsHelper.GetStandardRetentionParams());
		DDNAAnalytics.AppStarted();
	}
	
	public void AnalyticsInitialized(string _mgrID)
	{	
		// DDNA only, with the manager id as a custom param.
		DDNAAnalytics.FlowEvent("AnalyticsServiceStarted", null, "analytics_service", _mgrID);
	}

	public void PreloadingProgress(string _event, string _customParamID = null, string _customParamValue = null)
	{
		IDictionary<string, string> customParams = new Dictionary<string, string> {
			{"event_type", _event},
		};

		// The custom param is added only when both id and value are present; because the indexer
		// is used, an id of event_type would replace the event name entry. DDNA still receives the
		// pair as given.
		if (_customParamID != null && _customParamValue != null)
		{
			customParams[_customParamID] = _customParamValue;
		}
		LogEvent ("PreloadingProgress", AnalyticsHelper.GetStandardRetentionParams (customParams));
		// The raw event name goes to DDNA, while SW files it under PreloadingProgress with
		// event_type.
		DDNAAnalytics.FlowEvent (_event, null, _customParamID, _customParamValue);
	}

	public void FlowEvent(string _event, string _customParamID = null, string _customParamValue = null)
	{
		IDictionary<string, string> customParams = new Dictionary<string, string> {
			{"event_type", _event},
		};

		if (_customParamID != null && _customParamValue != null)
		{
			customParams[_customParamID] = _customParamValue;
		}
		// Same as PreloadingProgress except for the SW event name.
		LogEvent ("GenericFlowEvent", AnalyticsHelper.GetStandardRetentionParams (customParams));
		DDNAAnalytics.FlowEvent (_event, null, _customParamID, _customParamValue);
	}

	public void AppReady()
	{
		LogEvent("AppReady", AnalyticsHelper.GetStandardRetentionParams());

		DDNAAnalytics.AppReady();

		// When SessionID is 1 and no games have been played, both FirstLaunch and FreshPlayer go
		// out; any other session with zero games sends only FreshPlayer.
		if (SW.AppHelper.SessionID == 1 && AnalyticsHelper.TotalGamesPlayed == 0) 
		{
			LogEvent("FirstLaunch", AnalyticsHelper.GetStandardRetentionParams());
			DDNAAnalytics.FirstLaunch();
		}

		if (AnalyticsHelper.TotalGamesPlayed == 0) 
		{
			LogEvent("FreshPlayer", AnalyticsHelper.GetStandardRetentionParams());
			DDNAAnalytics.FreshPlayer();
		}
	}
	#endregion
	
	#region SDK Wrappers
	/// Starting point for ValleRia.Analytics
	
	void LogEvent(string _id)
	{
		// The object overload below takes every dictionary of params in this class, and the
		// three-string overload takes single key-value events.
		SW.Analytics.LogEvent(_id);
	}
	
	void LogEvent(string _id, object _params)
	{
		SW.Analytics.LogEvent(_id, _params);
	}
	
	void LogEvent(string _id, string _key, string _value)
	{
		SW.Analytics.LogEvent(_id, _key, _value);
	}
#endregion
	}
}
