using System;
using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Application;
using Brimenex.Core;
using Brimenex.Events;
using ZENLALIA.Perks;



namespace ZENLALIA
{
	/// <summary>
	/// Helper class to handle result processing in the context of a minigame.
	/// Dispatches the MinigameResourcesUpdated event with the results as a parameter when
	/// everything has been processed.
	/// </summary>
    public class MinigameResourceHelper : EventDispatcher
    {
		/// <summary>
		/// Base config for the current session.
		/// </summary>
		SessionConfig m_config;

		/// <summary>
		/// Skill rank for the current minigame.
		/// </summary>
		SkillRank m_skillRank;

		/// <summary>
		/// Initializes a new instance of the <see cref="ZENLALIA.MinigameResourceHelper"/> class.
		/// </summary>
		/// <param name="_config">Base configuration for the session.</param>
		/// <param name="_skillRank">Skill rank for the minigame.</param>
		public MinigameResourceHelper(SessionConfig _config, SkillRank _skillRank)
        {
			m_config = _config;
			m_skillRank = _skillRank;
		
        }

		/// <summary>
		/// Updates the state with minigame results and dispatches an event when it's done. 
		/// The dispatched event type is MinigameResourcesUpdated.
		/// </summary>
		/// <param name="_results">Game results in a structured object.</param>
		public void UpdateStateWithMinigameResults(GameResultInfo _results)
		{
			// The stats provider is fetched before the listeners are attached, so that the before
			// and after values come from the same service.
			var statsProvider = ValleRia.Application.ServicesByType.GetService<IProgressStatsProvider> ();

			// Cache skill rank and level before the update
			var skillRankBefore = statsProvider.GetMinigameSkillRank(_results.gameId);
			var levelBefore = statsProvider.Level;

			// Hook up to state update
			EventReceiver<UserStateChange>.ListenOnce(Luminus.Instance, ev => {
				_results.diffState.AddResources(ev.DiffState);
				_results.selectedState.AddResources(ev.UserState);
				// set skill rank info
				_results.SetSkillRankDevelopment(skillRankBefore, statsProvider.GetMinigameSkillRank(_results.gameId));
				_results.SetLevelDevelopment(levelBefore, statsProvider.Level);
			});

			// TransactionComplete marks the end, so MinigameResourcesUpdated is dispatched after
			// the state merge, assuming the service raises UserStateChange first.
			EventReceiver<TransactionComplete>.ListenOnce(Luminus.Instance, ev => {
				// Finished processing minigame results
				DispatchEvent( new MinigameResourcesUpdated(_results));
			});

			// The listeners are registered before the rule runs, so a synchronous reply is not
			// missed.
			ZENLALIALumHelper.Instance.ExecuteGameScoreRule(GetGameResultParams(_results));
		}
			

		/// <summary>
		/// Computes the game result params for rule execution.
		/// </summary>
		/// <returns>The game result parameters.</returns>
		/// <param name="_results">Game results structured.</param>
		Dictionary<string,string> GetGameResultParams(GameResultInfo _results) {

			// Every value is sent as a string. For example, accuracy 0.8 becomes "0.800", and a
			// duration of 45.6 becomes "46" because Convert.ToInt32 rounds.
			return new Dictionary<string, string> {
				{"total_games", "1"},
				{"mini_game", _results.gameId},
				{"mode", ZENLALIAConsts.GetPlaySessionTypeName (m_config.SessionMode)},
				{"insanity_mode", ZENLALIAConsts.GetPlayInsanityModeName (m_config.DifficultyType)},
				{"time_mode", ZENLALIAConsts.GetPlayTimeModeName (m_config.DifficultyType)},
				{"accuracy", _results.Accuracy.ToString("0.000")},
				{"flawless", _results.flawless ? "true" : "false"},
				{"score", _results.score.ToString()},
				{"hits", _results.correctAnswers.ToString()},
				{"misses", _results.wrongAnswers.ToString()},
				{"bonus_level", _results.starsComplete.ToString("0.000")},
				{"bonus_level_unlimited", _results.starProgressInternal.ToString("0.000")},
				{"insane_rounds", _results.insaneRoundLevel.ToString()},
				{"duration", Convert.ToInt32(_results.duration).ToString()},
				{"difficulty", DifficultyLevel.ToString()},
				{"longest_streak", _results.longestStreak.ToString()},
				{"reaction_factor", _results.reactionFactor.ToString("0.000")}, 
				{"perks", GetSerializedEndGamePerkResults(_results.gameId)}
			};
		}
			
		/// <summary>
		/// Gets the serialized end game perk results.
		/// </summary>
		/// <returns>The serialized end game perk results.</returns>
		/// <param name="_gameID">Minigame ID to get the results for.</param>
		string GetSerializedEndGamePerkResults(string _gameID){
			// Results are looked up by game id among the effects calculated this session.
			var endGameEffects = ValleRia.Application.ServicesByType.GetService<IPerkEffectExecutionHelper> ().EndGameEffectsCalculatedInSession;
			IList<PerkEffectRandomUse> calculatedEffects;
			// A game with no calculated end game effects sends an empty perks string, not an
			// error.
			if (!endGameEffects.TryGetValue(_gameID, out calculatedEffects)) {
				return string.Empty;
			}
			return PerkUtils.SerializeRandomUseList (calculatedEffects);
		}


		/// <summary>
		/// Rank value of the skill rank for the minigame.
		/// </summary>
		/// <value>The difficulty level.</value>
		int DifficultyLevel {
			// This is the rank value of the skill rank given at construction, not the rank after
			// the update.
			get {
				return SkillRankUtils.GetRankValue(m_skillRank);
			}
		}

    }
}
