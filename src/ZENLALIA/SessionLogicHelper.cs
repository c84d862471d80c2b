/*
 * Prepares and submits the parameters for play sessions and minigame results.
 * SessionResourceHelper captures the metrics, the user state and a dry-run stats provider when it
 * is built, and previews each game through DryRunUpdateWithMinigameResults.
 * UpdateStateWithSessionResults then sends every result as one game-score rule and dispatches
 * CompositeResourcesUpdated, carrying the real diff, the state and the bonus beyond the previewed
 * diffs. SessionState and its two SessionMetricsSnapshot objects keep skill indices per category
 * and per minigame, at session start and as the session goes on. UpdateResults and
 * SessionStateChange only hold results.
 */
using System;
using System.Collections.Generic;
using ZENLALIA.Content;
using ZENLALIA.Perks;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.GameMetrics;
using Brimenex.State;
using Brimenex.Extensions;
using ValleRia;
using ValleRia.Application;
using ValleRia.Events;
using ValleRia.Utils;
using UnityEngine;

namespace ZENLALIA
{
	/**
	 * Centralizes logic regarding parameters that need to be passed to Lum on Play Sessions and Minigame results.
	 */ 
	public class SessionResourceHelper : EventDispatcher
	{
		/// <summary>
		/// Computes minigame results against copies of the user state and metrics taken when the
		/// session begins, so each preview sees the effects of the games before it in the session.
		/// </summary>
		private GameScoreAgent 					m_agent;
		/// <summary>
		/// Metrics are fetched once in the constructor, and both the dry runs and
		/// UpdateDryRunIndices work on this same object.
		/// </summary>
		private MetricsContainer 				m_metrics;
		private IResourceCollection 			m_selectedState;
		/// <summary>
		/// Holds each minigame's rank from when the helper was built. TranslateResults sends it as
		/// the difficulty, so it stays fixed even as dry runs move the provider's rank.
		/// </summary>
		private IDictionary<string, SkillRank>	m_currentSkillRankByMinigame;
		/// <summary>
		/// Built over m_metrics and m_selectedState. Each dry run reads its rank and level before
		/// and after the update to record how they developed.
		/// </summary>
		private IProgressStatsProvider 			m_dryRunStatsProvider;
		private SessionConfig					m_sessionConfig;
		
		public SessionResourceHelper(SessionConfig _sessionConfig)
		{
			m_sessionConfig						= _sessionConfig;
			m_agent                             = new GameScoreAgent(Luminus.Instance.ResourceMgr,Luminus.Instance.RuntimeEnvMgr,new MetricModifyHelper());
            m_metrics                           = Luminus.Instance.GameMetricsMgr.Metrics;
            m_selectedState                     = Luminus.Instance.UserStateMgr.GetUserState();
			m_dryRunStatsProvider				= ServicesByType.GetService<IProgressStatsProviderFactory>().CreateDryRunProvider(m_metrics,m_selectedState);
			m_currentSkillRankByMinigame        = new SortedDictionary<string, SkillRank>();
			// Every name in MiniGameTypes.AllMiniGames is added before any dry run, and a
			// duplicate name in that list would make Add throw.
			PopulateSkillRank();
		}

		private void PopulateSkillRank()
		{
            foreach (var minigame in MiniGameTypes.AllMiniGames)
            {
				var rank = m_dryRunStatsProvider.GetMinigameSkillRank(minigame);
            	m_currentSkillRankByMinigame.Add(minigame,rank);
            }
		}

		/**
		 * Performs a dry run of a minigame - this is to check what rewards will be given out, performance of perks
		 */
		public void DryRunUpdateWithMinigameResults(CompletePlayModeConfig _config, GameResultInfo _results)
		{
			// Rank and level are read before the agent update so they can be paired with the
			// values read after it.
			var originalRank					= m_dryRunStatsProvider.GetMinigameSkillRank(_results.gameId);
            var currentLevel                    = m_dryRunStatsProvider.Level;
            var diffState                       = new BasicState();
			// This game's diff goes into a fresh state of its own and is then added into the
			// result's diff.
			m_agent.UpdateWithMinigameResults(TranslateResults(_config,_results),m_metrics,m_selectedState,diffState);
			// Add the dry run diff and user state
            _results.diffState.AddResources(diffState);
            _results.selectedState.AddResources(m_selectedState);
            
            // Record the development
			_results.SetSkillRankDevelopment(originalRank,m_dryRunStatsProvider.GetMinigameSkillRank(_results.gameId));
			_results.SetLevelDevelopment(currentLevel,m_dryRunStatsProvider.Level);
        }

		public void UpdateDryRunIndices(GameResultInfo _results, SessionState _sessionState)
		{
			var game = _results.gameId;
			var category = MinigameInfo.GetPrimarySkill(game);
			// Builds a new stats provider over m_metrics and writes fresh indices for the played
			// game and its primary skill into the intermediate snapshot. Every other entry is left
			// as it was.
			var statsProvider = new LumBasedPlayerStatsFormulaDataProvider(Luminus.Instance.ResourceMgr,Luminus.Instance.RuntimeEnvMgr,m_metrics,new MetricModifyHelper());
			_sessionState.IntermediateSnapshot.SetMinigameIndex(game,statsProvider.GetMinigameSkillIndex(game));
			_sessionState.IntermediateSnapshot.SetCategoryIndex(category,statsProvider.GetCategorySkillIndex(category));
		}
		
		/** 
		 * Update Lum with the total results
		 */
		public void UpdateStateWithSessionResults(IList<GameResultInfo> _results)
		{
			// Both one-time listeners are registered before the rule runs. The change is filled by
			// the UserStateChange listener and sent by the TransactionComplete listener, so the
			// event carries the real diff only if the state change arrives first.
			var change = new SessionStateChange();
			// The summed dry-run diffs are fixed here, before any listener runs.
			var dryRunDiff = GetTotalDiff(_results);
			EventReceiver<UserStateChange>.ListenOnce(Luminus.Instance,(ev) =>
			{
				change.diffState.AddResources(ev.DiffState);
				change.selectedState.AddResources(ev.UserState);
				// The bonus is the real diff minus the dry-run total. For example, a real gain of
				// 50 coins against a previewed 40 records a bonus of 10.
				change.bonus.AddResources(GetBonusDiff(change.diffState,dryRunDiff));
				
			});
			EventReceiver<TransactionComplete>.ListenOnce(Luminus.Instance,(ev) =>
            {
                DispatchEvent(new CompositeResourcesUpdated(change));
            });
			ZENLALIALumHelper.Instance.ExecuteGameScoreRule(GetCompositeResultParams(_results));
		}

		public IProgressStatsProvider DryRunStatsProvider
		{
			get { return m_dryRunStatsProvider; }
		}

		public IMetricsValueProvider Metrics
		{
			get { return m_metrics; }
		}

		private IResourceCollection GetBonusDiff(IResourceCollection _totalDiff, IResourceCollection _dryRunDiff)
		{
			var bonusDiff = new BasicState();
			// Only resources named in the real diff get a bonus entry, so a resource that appears
			// only in the dry-run total is skipped.
			foreach (var resource in _totalDiff.GetAllResourceNames())
			{
				bonusDiff.SetResourceCount(resource,_totalDiff.GetResourceCount(resource)-_dryRunDiff.GetResourceCount(resource));
			}
			return bonusDiff;
		}
		
		private IResourceCollection GetTotalDiff(IList<GameResultInfo> _results)
        {	
				// Adds up each game's dry-run diff, and an empty list yields an empty state.
				var total = new BasicState();
            	foreach (var playerResult in _results)
            	{
               		total.AddResources(playerResult.diffState);
            	}
				return total;
		}

		private GameResults TranslateResults(CompletePlayModeConfig _config, GameResultInfo _info)
		{
			// The duration becomes an int through Convert.ToInt32. The difficulty comes from the
			// ranks captured at construction, so a game missing from that dictionary throws
			// KeyNotFoundException.
			return new GameResults()
			{
				minigame         = _info.gameId,
				mode             = _config.sessionMode,
				timedMode        = _config.isTimed,
				insanityMode     = _config.isInsane,
				score            = _info.score,
				hits             = _info.correctAnswers,
				misses           = _info.wrongAnswers,
				accuracy         = _info.Accuracy,
				flawless         = _info.flawless,
				bonusLevel       = _info.starsComplete,
                bonusLevelUnlimited = _info.starProgressInternal,
				insaneRounds	 = _info.insaneRoundLevel,
				duration         = Convert.ToInt32(_info.duration),
				difficulty       = m_currentSkillRankByMinigame[_info.gameId],
				maxStreak        = _info.longestStreak,
				reactionFactor   = _info.reactionFactor
			};
		}

		private Dictionary<string, string> GetCompositeResultParams(IList<GameResultInfo> _allResults)
		{
			var action = new Dictionary<string, string>();
			// Session-wide keys come first. Each game then adds its own keys, named by
			// GetParamByIndex from a parameter name and the game's position in the list.
			action["total_games"] = _allResults.Count.ToString();
			action["mode"] = ZENLALIAConsts.GetPlaySessionTypeName(m_sessionConfig.SessionMode);
			action["insanity_mode"] = ZENLALIAConsts.GetPlayInsanityModeName(m_sessionConfig.DifficultyType);
			action["time_mode"] = ZENLALIAConsts.GetPlayTimeModeName(m_sessionConfig.DifficultyType);

			for (int i = 0; i < _allResults.Count; i++)
			{
				var result = _allResults[i];
				action[GetParamByIndex("mini_game", i)] = result.gameId;
				// Fractional values are written with three decimals under the current culture, so
				// an accuracy of 0.8 becomes 0.800.
				action[GetParamByIndex("accuracy", i)] = result.Accuracy.ToString("0.000");
				action[GetParamByIndex("flawless", i)] = result.flawless ? "true" : "false";
				action[GetParamByIndex("score", i)] = result.score.ToString();
				action[GetParamByIndex("hits", i)] = result.correctAnswers.ToString();
				action[GetParamByIndex("misses", i)] = result.wrongAnswers.ToString();
				action[GetParamByIndex("bonus_level", i)] = result.starsComplete.ToString("0.000");
				action[GetParamByIndex("bonus_level_unlimited", i)] = result.starProgressInternal.ToString("0.000");
				action[GetParamByIndex("insane_rounds", i)] = result.insaneRoundLevel.ToString();
				action[GetParamByIndex("duration", i)] = Convert.ToInt32(result.duration).ToString();
				// The difficulty here comes from the result's SkillRankBefore, not from the ranks
				// captured at construction.
				action[GetParamByIndex("difficulty", i)] = SkillRankUtils.GetRankValue(result.SkillRankBefore).ToString();
				action[GetParamByIndex("longest_streak", i)] = result.longestStreak.ToString();
				action[GetParamByIndex("reaction_factor", i)] = result.reactionFactor.ToString("0.000");
				// A game with no calculated end-game perk effects gets an empty string.
				action[GetParamByIndex("perks", i)] = GetSerializedEndGamePerkResults(result.gameId);
			}

			// Only daily boost sessions send the local time, as a UNIX timestamp taken from
			// DateTime.Now.
			if (m_sessionConfig.SessionMode == PlaySessionMode.DailyBoost)
			{
				action["local_time"] = ValleRia.Utils.Date.DateUtils.GetUNIXTimestamp(DateTime.Now).ToString();
			}
			
			return action;
		}

		private string GetParamByIndex(string _paramID, int _index)
		{
			return ZENLALIARuleConsts.GetMinigameRawParamByIndex(_paramID, _index);
		}

		private string GetSerializedEndGamePerkResults(string _gameID)
		{
			var executedEffects = ServicesByType.GetService<IPerkEffectExecutionHelper>().EndGameEffectsCalculatedInSession;			
			IList<PerkEffectRandomUse> randomUseResults;
			if (!executedEffects.TryGetValue(_gameID, out randomUseResults))
			{
				return string.Empty;
			}
			
			return PerkUtils.SerializeRandomUseList(randomUseResults);
		}
	}

	/// <summary>
	/// Holds one update's diff and selected state, together with the cumulative diff, state and
	/// metrics, and offers read-only access to each.
	/// </summary>
	public class UpdateResults 
	{
		private IResourceCollection m_diffState;
		private IResourceCollection m_selectedState;

		private IResourceCollection         m_cumulativeDiffState;
		private IResourceCollection         m_cumulativeSelectedState;
		private MetricsContainer 			m_cumulativeMetrics;
		public UpdateResults(IResourceCollection _diffState, IResourceCollection _selectedState, IResourceCollection _cumulativeDiffState, IResourceCollection _cumulativeSelectedState, MetricsContainer _cumulativeMetrics)
		{	m_diffState = _diffState;
			m_selectedState = _selectedState;
			m_cumulativeDiffState = _cumulativeDiffState;
			m_cumulativeSelectedState = _cumulativeSelectedState;
			m_cumulativeMetrics = _cumulativeMetrics;
		}

		public IResourceCollection DiffState
		{	get{ return m_diffState; }
		}
		public IResourceCollection SelectedState
		{	get{ return m_selectedState; }
		}
		public IResourceCollection CumulativeDiffState
		{
			get { return m_cumulativeDiffState; }
		}

		public IResourceCollection CumulativeSelectedState
		{
			get { return m_cumulativeSelectedState; }
		}

		public MetricsContainer CumulativeMetrics
		{
			get { return m_cumulativeMetrics; }
		}
	}
	

	/// <summary>
	/// Collects the real diff, the resulting user state and the bonus for one session submission.
	/// The fields cannot be reassigned, but the collections they point to are filled by adding
	/// resources.
	/// </summary>
	public class SessionStateChange
	{	
		public readonly   IResourceCollection diffState;
		public readonly   IResourceCollection selectedState;
		public readonly   IResourceCollection bonus;

		public SessionStateChange()
		{
			diffState       = new BasicState();
			selectedState   = new BasicState();
			bonus           = new BasicState();
		}
		
	}

	/**
	 * Contains dynamically updateable game metrics for anything in a session other than minigame
	 */ 
	public class SessionState
	{
		/// <summary>
		/// Only the public constructor writes these indices, while the private constructor used by
		/// Clone takes them as given.
		/// </summary>
		private SessionMetricsSnapshot m_initialSnapshot;
		/// <summary>
		/// Starts with the same values as the initial snapshot, then changes through
		/// SetIntermediate, or one game at a time through UpdateDryRunIndices.
		/// </summary>
		private SessionMetricsSnapshot m_intermediateSnapshot;
		private IMetricsValueProvider m_metrics;

		public SessionState(IProgressStatsProvider _provider, IMetricsValueProvider _metrics)
		{
			m_initialSnapshot = new SessionMetricsSnapshot();
			m_intermediateSnapshot = new SessionMetricsSnapshot();
			m_metrics = _metrics;
			// Both snapshots are filled from the same provider, so they start with equal values
			// held in separate dictionaries.
			SetInitialSnapshot(_provider);
			SetIntermediate(_provider);
		}

		private SessionState(SessionMetricsSnapshot _initialSnapshot,SessionMetricsSnapshot _intermediateSnapshot, IMetricsValueProvider _metrics)
		{
			m_initialSnapshot = _initialSnapshot;
			m_intermediateSnapshot = _intermediateSnapshot;
			m_metrics = _metrics;
		}

		public void SetIntermediate(IProgressStatsProvider _provider)
		{
			SetSnapshot(_provider,m_intermediateSnapshot);
		}

		private void SetInitialSnapshot(IProgressStatsProvider _provider)
		{
			SetSnapshot(_provider,m_initialSnapshot);
		}
		
		private void SetSnapshot(IProgressStatsProvider _provider, SessionMetricsSnapshot _snapshot)
		{
			// Every skill category and every minigame gets an entry, so later lookups for these
			// names do not throw.
			foreach (var category in MinigameInfo.AllSkills)
            {
				_snapshot.SetCategoryIndex(category,_provider.GetCategorySkillIndex(category));
            }

            foreach (var minigame in MiniGameTypes.AllMiniGames)
            {
				_snapshot.SetMinigameIndex(minigame,_provider.GetMinigameSkillIndex(minigame));
			}
		}

		/// <summary>
		/// Only the metrics reference changes, and both snapshots keep their values.
		/// </summary>
		public void ReplaceMetricsProvider(IMetricsValueProvider _provider)
		{
			m_metrics = _provider;
		}

		/// <summary>
		/// Both snapshots get new dictionaries, so changing the clone's indices leaves this state
		/// unchanged, while the same metrics provider is shared.
		/// </summary>
		public SessionState Clone()
		{
			var cln = new SessionState(new SessionMetricsSnapshot(new Dictionary<string,int>(m_initialSnapshot.CategoryIndices),new Dictionary<string, int>(m_initialSnapshot.GameIndices))
									  ,new SessionMetricsSnapshot(new Dictionary<string,int>(m_intermediateSnapshot.CategoryIndices),new Dictionary<string, int>(m_intermediateSnapshot.GameIndices))
									  ,m_metrics
									  );
			return cln;
		}
	
		public SessionMetricsSnapshot InitialSnapshot
		{
			get { return m_initialSnapshot; }
		}

		public SessionMetricsSnapshot IntermediateSnapshot
		{
			get { return m_intermediateSnapshot; }
		}

		public IMetricsValueProvider Metrics
		{	
			get { return m_metrics;}
		}
		
	}


	public class SessionMetricsSnapshot
	{
		private IDictionary<string,int> m_categoryIndices;
		private IDictionary<string, int> m_gameIndices;


		public SessionMetricsSnapshot() : this(new Dictionary<string, int>(),new Dictionary<string, int>())
		{}


		/// <summary>
		/// The dictionaries are kept as given and not copied, so the caller's dictionaries see
		/// every later Set call, which is why Clone passes new ones.
		/// </summary>
		public SessionMetricsSnapshot(IDictionary<string,int> _categoryIndices, IDictionary<string,int> _gameIndices)
		{
			m_categoryIndices = _categoryIndices;
			m_gameIndices = _gameIndices;
		}

		public void SetCategoryIndex(string _category, int _index)
		{
			m_categoryIndices[_category] = _index;
		}

		public void SetMinigameIndex(string _minigame, int _index)
		{
			m_gameIndices[_minigame] = _index;
		}

		/// <summary>
		/// Asking for a name that was never set throws KeyNotFoundException.
		/// </summary>
		public int GetCategoryIndex(string _category)
		{
			return m_categoryIndices[_category];
		}

		public int GetMinigameIndex(string _minigame)
		{
			return m_gameIndices[_minigame];
		}

		/// <summary>
		/// Returns the live dictionary, so changes made through it change this snapshot.
		/// </summary>
		public IDictionary<string,int> CategoryIndices
		{
			get
			{
				return m_categoryIndices;
			}
		}

		public IDictionary<string,int> GameIndices
		{
			get
			{
				return m_gameIndices;
			}
		}
	}
}
