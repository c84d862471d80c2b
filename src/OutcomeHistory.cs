/*
 * Records each level's result in order and keeps running totals, the current streak and the
 * longest winning streak; Reset returns all of them to zero for a new session.
 */
using System.Collections.Generic;

namespace ZENLALIA
{
	/// <summary>
	/// The won and lost levels of a session in order, with the streaks they make.
	/// </summary>
	public class OutcomeHistory
	{
		public enum Result
		{
			None,
			Win,
			Loss
		}

		private List<Result> m_results = new List<Result>();
		private int m_totalWon;
		private int m_totalLost;
		// Positive while winning, negative while losing.
		private int m_currentStreak;
		private int m_longestPositiveStreak;

		public OutcomeHistory()
		{
		}

		public void HandleLevelWon()
		{
			m_results.Add(Result.Win);
			m_totalWon++;
			// A win after losses, or at the start, restarts the streak at 1: W, W, L, W gives 1,
			// 2, -1, 1.
			m_currentStreak = m_currentStreak > 0 ? m_currentStreak + 1 : 1;
			// Only wins can raise the longest streak, so losing streaks never count toward it.
			if (m_currentStreak > m_longestPositiveStreak)
			{
				m_longestPositiveStreak = m_currentStreak;
			}
		}

		public void HandleLevelLost()
		{
			m_results.Add(Result.Loss);
			m_totalLost++;
			m_currentStreak = m_currentStreak < 0 ? m_currentStreak - 1 : -1;
		}

		public void Reset()
		{
			m_results.Clear();
			m_totalWon = 0;
			m_totalLost = 0;
			m_currentStreak = 0;
			m_longestPositiveStreak = 0;
		}

		public int TotalWon { get { return m_totalWon; } }
		public int TotalLost { get { return m_totalLost; } }
		public int TotalLevelsPlayed { get { return m_results.Count; } }
		public int CurrentStreak { get { return m_currentStreak; } }
		public int LongestPositiveStreak { get { return m_longestPositiveStreak; } }

		public Result LastResult
		{
			get { return m_results.Count == 0 ? Result.None : m_results[m_results.Count - 1]; }
		}

		public IList<Result> Results
		{
			// Callers get a read-only view of the live list.
			get { return m_results.AsReadOnly(); }
		}
	}
}
