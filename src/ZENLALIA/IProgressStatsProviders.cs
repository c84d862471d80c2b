using System.Collections.Generic;
using ZENLALIA.Content;
using Brimenex.GameMetrics;
using Brimenex.State;

namespace ZENLALIA
{
    /// <summary>
    /// The real provider reads live data; the dry-run provider computes from the metrics and state
    /// passed in.
    /// </summary>
    public interface IProgressStatsProviderFactory
    {
        IProgressStatsProvider CreateRealProvider();

        /// <summary>
        /// Creates a provider with dry run values
        /// </summary>
        /// <param name="_metrics">Object storing original metrics, containing flags)</param>
        /// <param name="_state">Object storing values for variables</param>
        /// <returns>The desired provider</returns>
        IProgressStatsProvider CreateDryRunProvider(MetricsContainer _metrics, IResourceCollection _state);
    }

    /// <summary>
    /// Read-only level, XP and skill figures.
    /// </summary>
    public interface IProgressStatsProvider
    {
        int Level { get; }

        int MaxLevel { get; }

        int XP { get; }

        int GetMinigameSkillIndex(string _minigame);
        int GetCategorySkillIndex(string _category);
        int GetOverallPerformanceIndex();

        SkillRank GetMinigameSkillRank(string _minigame);
    }

    /// <summary>
    /// Maps a skill rank to starting and ending difficulty factors; the three lists line up entry
    /// by entry.
    /// </summary>
    public interface ISkillRankDifficultyPercentProvider
    {
        float GetStartingDifficultyFactor(SkillRank _rank);
        float GetEndingDifficultyFactor(SkillRank _rank);

        IList<float> Thresholds { get; }
        IList<float> StartingFactors { get; }
        IList<float> EndingFactors { get; }
    }
}
