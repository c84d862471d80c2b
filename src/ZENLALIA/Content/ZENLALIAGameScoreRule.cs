/*
 * Turns the flat "game_score" transaction parameters into a list of GameResults and hands them,
 * with the metrics and both state collections, to a GameScoreAgent. ExecuteTransaction first calls
 * ParseResults, which reads the session-wide params total_games, mode, time_mode and
 * insanity_mode. ParseResults then calls ParseMinigameResults once per game, and each call pulls
 * its indexed per-game params through GetParamByIndex. A parse error travels back through an out
 * RuleExecutionResult and ends execution before the agent runs, as does a missing "tokens"
 * resource.
 */
using System;
using System.Collections.Generic;
using Brimenex.Resources;
using Brimenex.GameMetrics;
using Brimenex.Transactions;
using Brimenex.Servercomm;
using Brimenex.Offline.Transactions;
using Brimenex.State;
using Brimenex.Commands;

using ValleRia.Utils.String;
using ValleRia.Logging;

namespace ZENLALIA.Content
{
	public class ZENLALIAGameScoreRule : AbstractRuleExecutor
	{
		// Constructor
		public ZENLALIAGameScoreRule (IResourceMgr _resourceMgr, IRuntimeEnvMgr _runtimeVars, MetricModifyHelper _metricModHelper)
			: base(new List<string>() { "game_score" }, _resourceMgr, _runtimeVars, _metricModHelper)
		{
		}
		
		/// <summary>
		/// Returns early on a parse error or a missing tokens resource, so in those cases no state
		/// is changed. Otherwise the agent receives the selected and diff collections, and success
		/// is returned once its call comes back.
		/// </summary>
		public override RuleExecutionResult ExecuteTransaction (TransactionParams _params, IResourceCollection _selectedState, IResourceCollection _diffState, MetricsContainer _metrics)
		{
			RuleExecutionResult error = null;
			// ParseResults can return a partly filled list together with an error, so the error
			// has to be checked before the list is used.
			var gameResultsList = ParseResults(_params, out error);
			if(error != null) return error; // leave ASAP

			// Check our ResourceMgr to see if desired resource (tokens) exists
			var tokensResource = GetResourceMgr().GetResource("tokens");
			
			// The tokens resource is only looked up here and is never passed on. If it is absent,
			// the whole transaction fails even when every param parsed.
			if(tokensResource == null) {
				return new RuleExecutionResult(false, ServerResponseStatus.FAIL, "There is no registered resource by the name tokens", RuleExecutionResult.AdditionalDirective.DIR_NONE);
			}

			// A fresh agent is built on each call from the same managers this rule was constructed
			// with.
			var gameScoreAgent = new GameScoreAgent(GetResourceMgr(), GetRuntimeEnvironment(), GetMetricsModificationHelper());
			gameScoreAgent.UpdateWithSessionResults(gameResultsList, _metrics, _selectedState, _diffState);

			return new RuleExecutionResult(true, ServerResponseStatus.OK, string.Empty, RuleExecutionResult.AdditionalDirective.DIR_NONE);
		}

#region parsing stuff
		/// <summary>
		/// Session-wide params are parsed first; a failure sets _error and returns the list built
		/// so far, which is empty at that point. totalGames then picks either the unindexed
		/// single-game layout (index -1) or the indexed layout 0..totalGames-1.
		/// </summary>
		private IList<GameResults> ParseResults(TransactionParams _params, out RuleExecutionResult _error)
		{
			List<GameResults> gameResultsList = new List<GameResults>();
			_error = null;

			// total number of mini games that we're about to parse
			string totalGamesParam = GetTotalGamesParam(_params);
			Int16 totalGames;
			try
			{
				// Int16.Parse throws on null, on non-numeric text and on values outside
				// -32768..32767, and every one of these lands in the catch as an "invalid" error.
				totalGames = Int16.Parse(totalGamesParam);
			}
			catch (Exception)
			{
				_error = new RuleExecutionResult(false, ServerResponseStatus.FAIL, "Empty or invalid param 'total_games'=" + totalGamesParam, RuleExecutionResult.AdditionalDirective.DIR_NONE);
				return gameResultsList;
			}

			// play session mode
			string modeParam = GetModeParam(_params); 
			PlaySessionMode mode;
			try
			{
				// Any exception from the mode lookup is turned into a FAIL result that quotes the
				// raw value.
				mode = ZENLALIAConsts.GetPlaySessionMode(modeParam);
			}
			catch (Exception)
			{
				_error = new RuleExecutionResult(false, ServerResponseStatus.FAIL, "Empty or invalid param 'mode'=" + modeParam, RuleExecutionResult.AdditionalDirective.DIR_NONE);
				return gameResultsList;
			}

			// play session time mode
			string timeModeStr = GetTimeModeParam(_params);
			// This is an exact, case-sensitive match, so any other value, including a missing
			// (null) one, means untimed.
			bool timedMode = timeModeStr == "timed";

			// play session game mode
			string insanityModeStr = GetInsanityModeParam(_params);
			// Same rule as the time mode: only the exact string "insane" switches the flag on.
			bool insaneGameMode = insanityModeStr == "insane";

			// Example: total_games "1" reads unindexed params through index -1, while "3" reads
			// indices 0, 1 and 2. A value of 0 or below takes the loop branch, runs no iterations
			// and yields an empty list with no error.
			if(totalGames == 1) 
			{
				// single mini game session, only 1 result is expected
				GameResults gameRes = ParseMinigameResults(mode, timedMode, insaneGameMode, _params, -1, out _error);
				// No error check is needed here: on an error gameRes is null, so nothing is added
				// and _error passes straight back to the caller.
				if(gameRes != null) gameResultsList.Add(gameRes);
			}
			else 
			{
				// multiple games, expecting multiple results (indexed)
				for(int paramIdx=0; paramIdx<totalGames; ++paramIdx)
				{
					// Parsing stops at the first game that reports an error, so that error is
					// the one reported.
					GameResults gameRes = ParseMinigameResults(mode, timedMode, insaneGameMode, _params, paramIdx, out _error);
					if(_error != null) break;
					if(gameRes != null) gameResultsList.Add(gameRes);
				}
			}

			return gameResultsList;
		}

		/// <summary>
		/// _index is forwarded to build each param key, and every per-game param is read with
		/// string.Empty as the default.
		/// </summary>
		private GameResults ParseMinigameResults(PlaySessionMode _mode, bool _timedMode, bool _insaneGameMode, TransactionParams _params, int _index, out RuleExecutionResult _error)
		{
			_error = null;

			// collect all params
			string minigameParam = GetMinigameParam(_params, _index);
			string accuracyParam = GetAccuracyParam(_params, _index);
			string flawlessParam = GetFlawlessParam(_params, _index);
			string scoreParam = GetScoreParam(_params, _index);
			string correctAnswersParam = GetCorrectAnswersParam(_params, _index);
			string wrongAnswersParam = GetWrongAnswersParam(_params, _index);
			string bonusLevelParam = GetStarsParam(_params, _index);
			string bonusLevelParamUnlimited = GetStarsUnlimitedParam(_params, _index);
			string insaneRoundsParam = GetInsaneRoundsParam(_params, _index);
			string durationParam = GetDurationParam(_params, _index);
			string difficultyRankParam = GetDifficultyRankParam(_params, _index);
			string streakParam = GetStreakParam(_params, _index);
			string reactionParam = GetReactionFactorParam(_params, _index);

			// ... and also check all of them
			List<string> allParams = new List<string>() { minigameParam, flawlessParam, scoreParam, correctAnswersParam, wrongAnswersParam, bonusLevelParam, insaneRoundsParam, durationParam, difficultyRankParam, streakParam, accuracyParam, reactionParam };
			// The loop starts at 1, so the mini_game name (position 0) may be empty. The reported
			// position counts within allParams, whose order differs from the read order above: pos
			// 1 is flawless and pos 11 is reaction_factor. bonus_level_unlimited is not in this
			// list.
			for(int paramIdx=1; paramIdx<allParams.Count; ++paramIdx) // skip first one
			{
				string param = allParams[paramIdx];
				if (string.IsNullOrEmpty(param)) 
				{
					_error = new RuleExecutionResult(false, ServerResponseStatus.FAIL, "Empty rule param at pos:" + paramIdx, RuleExecutionResult.AdditionalDirective.DIR_NONE);
					return null;
				}
			}

			// The unlimited bonus level is optional and falls back to the required bonus_level
			// string.
			if (string.IsNullOrEmpty(bonusLevelParamUnlimited))
			{
				bonusLevelParamUnlimited = bonusLevelParam;
			}

			// parse params and return the data structure
			float accuracy = Convert.ToSingle(accuracyParam);
			bool flawless = StringUtils.ToBool(flawlessParam, false);
			int score = Convert.ToInt32(scoreParam);
			Int16 correctAnswers = Convert.ToInt16(correctAnswersParam);
			Int16 wrongAnswers = Convert.ToInt16(wrongAnswersParam);
			float bonusLevel = Convert.ToSingle(bonusLevelParam);
			float bonusLevelUnlimited = Convert.ToSingle(bonusLevelParamUnlimited);
			Int16 insaneRounds = Convert.ToInt16(insaneRoundsParam);
			Int16 duration = Convert.ToInt16(durationParam);
			Int16 maxStreak = Convert.ToInt16(streakParam);
			// The difficulty arrives as a number and is mapped to a rank through
			// SkillRankUtils.GetRankByValue when the result is built.
			Int16 difficultyVal = Convert.ToInt16(difficultyRankParam);
			float reactionFactor = Convert.ToSingle(reactionParam);

			// The session-wide mode and flags are copied into every game's result, and hits and
			// misses come from the "hits" and "misses" params.
			return new GameResults { 
				mode = _mode, 
				insanityMode = _insaneGameMode, 
				timedMode = _timedMode, 
				minigame = minigameParam, 
				score = score, 
				hits = correctAnswers, 
				misses = wrongAnswers, 
				accuracy = accuracy, 
				flawless = flawless, 
				bonusLevel = bonusLevel, 
				bonusLevelUnlimited = bonusLevelUnlimited,
				insaneRounds = insaneRounds, 
				duration = duration, 
				difficulty = SkillRankUtils.GetRankByValue(difficultyVal), 
				maxStreak = maxStreak, 
				reactionFactor = reactionFactor,
			};
		}

		/// <summary>
		/// Session-wide getters use a null default, so a missing total_games or mode reaches the
		/// parse attempts above as null and is reported as empty or invalid.
		/// </summary>
		private string GetTotalGamesParam(TransactionParams _params)
		{
			string retVal = _params.GetParam("total_games", null);
			return retVal;
		}

		private string GetModeParam(TransactionParams _params)
		{
			string retVal = _params.GetParam("mode", null);
			return retVal;
		}

		private string GetInsanityModeParam(TransactionParams _params)
		{
			string retVal = _params.GetParam("insanity_mode", null);
			return retVal;
		}

		private string GetTimeModeParam(TransactionParams _params)
		{
			string retVal = _params.GetParam("time_mode", null);
			return retVal;
		}

		/// <summary>
		/// All per-game getters share this helper. ZENLALIARuleConsts derives the key from the base
		/// name and the index, and the empty-string default is what the emptiness check in
		/// ParseMinigameResults catches.
		/// </summary>
		private string GetParamByIndex(TransactionParams _params, string _paramID, int _index)
		{
			string paramVal = _params.GetParam(ZENLALIARuleConsts.GetMinigameRawParamByIndex(_paramID, _index), string.Empty);
			return paramVal;
		}

		private string GetMinigameParam(TransactionParams _params, int _index)
		{
			return GetParamByIndex(_params, "mini_game", _index);
		}

		private string GetWrongAnswersParam(TransactionParams _params, int _index)
		{
			return GetParamByIndex(_params, "misses", _index);
		}


		private string GetCorrectAnswersParam(TransactionParams _params, int _index)
		{
			return GetParamByIndex(_params, "hits", _index);
		}


		private string GetScoreParam(TransactionParams _params, int _index)
		{
			return GetParamByIndex(_params, "score", _index);
		}

		/// <summary>
		/// Despite the Stars name, this getter reads the "bonus_level" key; its twin below reads
		/// "bonus_level_unlimited".
		/// </summary>
		private string GetStarsParam(TransactionParams _params, int _index)
		{
			return GetParamByIndex(_params, "bonus_level", _index);
		}

		private string GetStarsUnlimitedParam(TransactionParams _params, int _index)
		{
			return GetParamByIndex(_params, "bonus_level_unlimited", _index);
		}

		private string GetAccuracyParam(TransactionParams _params, int _index)
		{
			return GetParamByIndex(_params, "accuracy", _index);
		}

		private string GetFlawlessParam(TransactionParams _params, int _index)
		{
			return GetParamByIndex(_params, "flawless", _index);
		}

		private string GetInsaneRoundsParam(TransactionParams _params, int _index)
		{
			return GetParamByIndex(_params, "insane_rounds", _index);
		}

		private string GetDurationParam(TransactionParams _params, int _index)
		{
			return GetParamByIndex(_params, "duration", _index);
		}

		/// <summary>
		/// Reads "longest_streak", which ends up in maxStreak.
		/// </summary>
		private string GetStreakParam(TransactionParams _params, int _index)
		{
			return GetParamByIndex(_params, "longest_streak", _index);
		}

		private string GetReactionFactorParam(TransactionParams _params, int _index)
		{
			return GetParamByIndex(_params, "reaction_factor", _index);
		}

		private string GetDifficultyRankParam(TransactionParams _params, int _index)
		{
			return GetParamByIndex(_params, "difficulty", _index);
		}
#endregion
	}
}
