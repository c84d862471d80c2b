namespace ZENLALIA.Competition
{
    /// <summary>
    /// Interface for each statistical calculation that could be potentially 
    /// different.
    /// </summary>
    public interface ICompetitionStatsProvider
    {
        /// <summary>
        /// Returns the player's percentile among the population
        /// for the given minigame and score value (as a percentage score).
        /// </summary>
        PercentileInfo GetMinigameScorePercentile(string _gameID, float _score);

        /// <summary>
        /// Return the player's percentile among the population
        /// for the given minigame (whether users score above or.
        /// below the global median).
        /// </summary>
        PercentileInfo GetMinigameScorePercentile(string _gameID);
    }
}
