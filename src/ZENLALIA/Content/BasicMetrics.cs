/*
 * Reads player statistics from an injected metrics provider, passing a fixed key and a zero
 * default for each query. Per-minigame queries build their key by giving a "{0}_..." template and
 * the minigame name to ZENLALIARuleConsts.GetMiniGameSpecificMetric, so each minigame has its own
 * counters. Three results are derived rather than read directly. The flawless total sums the
 * per-minigame counts, games in this version subtracts migrated games from the total, and best
 * stars turns a stored float into a rank and star pair.
 */
using Brimenex.GameMetrics;
using ValleRia.Utils;

namespace ZENLALIA.Content
{
public class BasicMetrics : IBasicMetrics
{
	private IMetricsValueProvider m_metrics;

	public BasicMetrics(IMetricsValueProvider _metrics)
	{
		m_metrics = _metrics;
	}

	public int GetTotalItemsUnlocked()
	{
		return m_metrics.GetMetric("lum_resources_bought_with_virtual_currency", 0);
	}

	public int GetTotalIAPsBought()
	{
		return m_metrics.GetMetric("lum_resources_bought_with_real_currency", 0);

	}

	public int GetGamesPlayed()
	{
		return m_metrics.GetMetric("total_games", 0);
	}

	/// <summary>
	/// Example: total_games 50 and total_games_migrated 20 gives 30; when the migrated counter is
	/// missing, the zero default makes this equal the full total.
	/// </summary>
	public int GetGamesPlayedInThisVersion()
	{
		return GetGamesPlayed() - m_metrics.GetMetric("total_games_migrated", 0);
	}

	public int GetTotalDuration()
	{
		return m_metrics.GetMetric("total_duration", 0);
	}

	/// <summary>
	/// Only minigames listed in MiniGameTypes.AllMiniGames are counted; an empty list returns 0.
	/// </summary>
	public int GetFlawless()
	{
		int numFlawless = 0;
		foreach(string minigame in MiniGameTypes.AllMiniGames)
		{
			numFlawless += GetFlawless(minigame);
		}
		return numFlawless;
	}

	public int GetGamesPlayed(string _minigame)
	{
		return m_metrics.GetMetric(ZENLALIARuleConsts.GetMiniGameSpecificMetric("{0}_total_games", _minigame), 0);
	}

	public int GetFlawless(string _minigame)
	{
		return m_metrics.GetMetric(ZENLALIARuleConsts.GetMiniGameSpecificMetric("{0}_total_flawless", _minigame), 0);
	}

	public int GetBestScore(string _minigame)
	{
		return m_metrics.GetMetric(ZENLALIARuleConsts.GetMiniGameSpecificMetric("{0}_best_score", _minigame), 0);
	}

	public IPair<SkillRank, float> GetBestStars(string _minigame)
	{
		// Read as a float with a 0.0f default, unlike the integer metrics, then converted by
		// SkillRankUtils into the returned pair.
		var stars = m_metrics.GetMetric(ZENLALIARuleConsts.GetMiniGameSpecificMetric("{0}_best_stars", _minigame), 0.0f);
		return SkillRankUtils.GetStarInfoByComboValue(stars);
	}

	public int GetAvgScore(string _minigame)
	{
		return m_metrics.GetMetric(ZENLALIARuleConsts.GetMiniGameSpecificMetric("{0}_avg_score", _minigame), 0);
	}

	public float GetAvgAccuracy(string _minigame)
	{
		return m_metrics.GetMetric(ZENLALIARuleConsts.GetMiniGameSpecificMetric("{0}_avg_accuracy", _minigame), 0.0f);
	}

	public int GetTotalInsaneRoundsReached(string _minigame)
	{
		return m_metrics.GetMetric(ZENLALIARuleConsts.GetMiniGameSpecificMetric("{0}_total_insane", _minigame), 0);
	}

	public int GetTotalDuration(string _minigame)
	{
		return m_metrics.GetMetric(ZENLALIARuleConsts.GetMiniGameSpecificMetric("{0}_total_duration", _minigame), 0);
	}
}
}
