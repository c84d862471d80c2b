namespace ZENLALIA
{
    /// <summary>
    /// The difficulty levels a minigame starts at and grows to, and over how many levels.
    /// </summary>
    public interface IMinigameLevelRangeProvider
    {
        int StartingDifficultyLevel { get; }
        int MaxDifficultyLevel { get; }
        int TotalLevelsToReachMaxDifficulty { get; }
    }
}
