/*
 * Sends leaderboard ranking requests to the server through the command runner and keeps the
 * rankings that come back. Requests name leaderboards, leaderboard and score pairs, one
 * leaderboard with the configured best score, or a new score, and a new score may be answered at
 * once from a stored ranking. Answers arrive as RankingsReceived on the injected dispatcher.
 * notify files them as best-score or custom-score rankings by request type, then passes them on to
 * this manager's own listeners, so the lookup methods already see them.
 */
using System;
using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.PersistentStorage;
using ValleRia.Utils;
using Brimenex.Commands;
using Brimenex.Events;

namespace Brimenex.Leaderboards
{
	/// <summary>
	/// Asks the server for leaderboard rankings ("get_leaderboard_rankings" on the Luminus runner) and
	/// keeps what comes back: the rankings of the user's best scores (kept in the persistent storage)
	/// and those of custom scores. Every RankingsReceived is passed on to its own listeners after the
	/// rankings were stored.
	/// </summary>
	public class LeaderboardsMgr : EventDispatcher, ILeaderboardsMgr, IEventReceiver
	{
		private ICommandProcessorRunner m_runner;
		private LeaderboardsConfig m_config;
		private IRankingStorage m_storage;

		public LeaderboardsMgr(ICommandProcessorRunner _runner, LeaderboardsConfig _config, IEventDispatcher _ed, IPersistentStorage _persistentStorage)
		{
			m_runner = _runner;
			m_config = _config;
			// An in-memory RankingStorage wrapped in a decorator built on the persistent storage;
			// every read and write goes through the decorator.
			m_storage = new PersistentStorageBasedRankingStorageDecorator(new RankingStorage(), _persistentStorage);
			// Registering here is what lets notify receive the server's RankingsReceived answers.
			_ed.AddListener(this);
		}

		#region Requests
		public void RequestRankings(IList<string> _leaderboards)
		{
			RunRequest(new LeaderboardRankingParams(_leaderboards));
		}

		public void RequestRankings(IList<Pair<string, float>> _leaderboardParams)
		{
			RunRequest(new LeaderboardRankingParams(_leaderboardParams));
		}

		/// <summary>
		/// The ranking of the user's best score on the leaderboard.
		/// </summary>
		public void RequestRankings(string _leaderboard)
		{
			// For example, with a configured best score of 350 on "daily", this requests the pair
			// ("daily", 350).
			RequestRankings(new List<Pair<string, float>>() {
				new Pair<string, float>(_leaderboard, m_config.BestScoreProvider.GetBestScore(_leaderboard))
			});
		}

		/// <summary>
		/// The ranking of a new score; while a stored ranking is close enough to it, that one answers without asking
		/// again.
		/// </summary>
		public void RequestRankings(string _leaderboard, float _score)
		{
			RankingInfo closest = GetClosestRanking(_leaderboard, _score);
			// The stored ranking goes straight to this manager's listeners and not through notify,
			// so it is not stored a second time.
			if (closest != null && !m_config.RequestOptimizer.ShouldRefreshRankings(_leaderboard, _score, closest.Score)) {
				RankingInfoContainer stored = new RankingInfoContainer();
				stored.Add(closest);
				DispatchEvent(new RankingsReceived(stored, LeaderboardRankingParams.RequestType.NewScoreOnLeaderboard));
				return;
			}
			RunRequest(new LeaderboardRankingParams(_leaderboard, _score));
		}

		private void RunRequest(LeaderboardRankingParams _params)
		{
			m_runner.RunCommand(new BasicCommand("get_leaderboard_rankings", _params));
		}
		#endregion

		#region Stored rankings
		public RankingInfo GetRanking(string _leaderboardID)
		{
			return m_storage.GetRanking(_leaderboardID);
		}

		public RankingInfoContainer GetBestRankings()
		{
			return m_storage.GetBestRankings();
		}

		public RankingInfo GetRanking(string _leaderboardID, float _score)
		{
			return m_storage.GetRanking(_leaderboardID, _score);
		}

		public RankingInfo GetClosestRanking(string _leaderboardID, float _score)
		{
			return m_storage.GetClosestRanking(_leaderboardID, _score);
		}

		/// <summary>
		/// The stored ranking closest to the score, or null when none is close enough to stand for it.
		/// </summary>
		public RankingInfo GetClosestRankingOrNull(string _leaderboardID, float _score)
		{
			RankingInfo closest = GetClosestRanking(_leaderboardID, _score);
			// A ranking that exists but is not close by the optimizer's rule is hidden just as if
			// none were stored.
			if (closest == null || !m_config.RequestOptimizer.ScoresAreClose(_score, closest.Score)) {
				return null;
			}
			return closest;
		}
		#endregion

		public void notify(Event _event)
		{
			// Every other event type on the shared dispatcher is ignored.
			if (_event.type != RankingsReceived.EVENT_ID) {
				return;
			}

			RankingsReceived received = _event as RankingsReceived;
			// An answer with null Rankings stores nothing but is still passed on.
			if (received.Rankings != null) {
				// Only ExistingScores answers replace best-score rankings; any other request type,
				// NewScoreOnLeaderboard included, adds custom-score rankings.
				if (received.RequestType == LeaderboardRankingParams.RequestType.ExistingScores) {
					m_storage.AddBestScoreRankings(received.Rankings);
				} else {
					m_storage.AddCustomScoreRankings(received.Rankings);
				}
			}
			// Passed on after storing, so listeners that call GetRanking or GetClosestRanking
			// already see the new rankings.
			DispatchEvent(received);
		}

		/// <summary>
		/// Rankings in memory: the latest best-score ranking per leaderboard and every custom-score
		/// ranking received.
		/// </summary>
		private class RankingStorage : IRankingStorage
		{
			/// <summary>
			/// One best-score ranking per leaderboard; a newer one replaces the older.
			/// </summary>
			private Dictionary<string, RankingInfo> m_best = new Dictionary<string, RankingInfo>();
			/// <summary>
			/// Custom-score rankings per leaderboard, at most one per exact score.
			/// </summary>
			private Dictionary<string, List<RankingInfo>> m_custom = new Dictionary<string, List<RankingInfo>>();

			public void AddBestScoreRanking(RankingInfo _info)
			{
				lock (m_best) {
					m_best[_info.LeaderboardID] = _info;
				}
			}

			public void AddBestScoreRankings(RankingInfoContainer _container)
			{
				foreach (RankingInfo info in _container.Rankings) {
					AddBestScoreRanking(info);
				}
			}

			public void AddCustomScoreRanking(RankingInfo _info)
			{
				lock (m_custom) {
					List<RankingInfo> rankings;
					if (!m_custom.TryGetValue(_info.LeaderboardID, out rankings)) {
						rankings = new List<RankingInfo>();
						m_custom[_info.LeaderboardID] = rankings;
					}
					// A ranking for a score already held replaces it: adding 120 twice keeps only
					// the second ranking for 120.
					rankings.RemoveAll(_r => _r.Score == _info.Score);
					rankings.Add(_info);
				}
			}

			public void AddCustomScoreRankings(RankingInfoContainer _container)
			{
				foreach (RankingInfo info in _container.Rankings) {
					AddCustomScoreRanking(info);
				}
			}

			public RankingInfo GetRanking(string _leaderboardID)
			{
				lock (m_best) {
					RankingInfo info;
					return m_best.TryGetValue(_leaderboardID, out info) ? info : null;
				}
			}

			public RankingInfoContainer GetBestRankings()
			{
				RankingInfoContainer container = new RankingInfoContainer();
				lock (m_best) {
					foreach (RankingInfo info in m_best.Values) {
						container.Add(info);
					}
				}
				return container;
			}

			public RankingInfo GetRanking(string _leaderboardID, float _score)
			{
				// Exact float match, with the best-score ranking checked before the custom ones.
				foreach (RankingInfo info in AllRankings(_leaderboardID)) {
					if (info.Score == _score) {
						return info;
					}
				}
				return null;
			}

			public RankingInfo GetClosestRanking(string _leaderboardID, float _score)
			{
				RankingInfo closest = null;
				foreach (RankingInfo info in AllRankings(_leaderboardID)) {
					// The strict comparison keeps the first of equally close rankings. With best
					// 100 and custom 120, a score of 110 returns the best-score ranking.
					if (closest == null || Math.Abs(info.Score - _score) < Math.Abs(closest.Score - _score)) {
						closest = info;
					}
				}
				return closest;
			}

			private List<RankingInfo> AllRankings(string _leaderboardID)
			{
				List<RankingInfo> all = new List<RankingInfo>();
				// GetRanking takes and releases the m_best lock before m_custom is locked, so the
				// two locks are never held together.
				RankingInfo best = GetRanking(_leaderboardID);
				if (best != null) {
					all.Add(best);
				}
				lock (m_custom) {
					List<RankingInfo> custom;
					if (m_custom.TryGetValue(_leaderboardID, out custom)) {
						all.AddRange(custom);
					}
				}
				// A new list, so callers can iterate it after both locks are released.
				return all;
			}
		}
	}
}
