/*
 * Reports player metrics as plain numbers. The parameterless overloads give totals across all
 * play, and the string overloads give the same kind of figure for one minigame. Best stars come
 * back as a SkillRank and float pair.
 */
using ValleRia.Utils;

namespace ZENLALIA.Content
{
    public interface IBasicMetrics
    {
        int GetTotalItemsUnlocked();
        int GetTotalIAPsBought();
        int GetGamesPlayed();
        int GetFlawless();
        int GetTotalDuration();
        int GetGamesPlayed(string _minigame);
        int GetFlawless(string _minigame);
        int GetBestScore(string _minigame);
        IPair<SkillRank, float> GetBestStars(string _minigame);
        int GetAvgScore(string _minigame);
        float GetAvgAccuracy(string _minigame);
        int GetTotalInsaneRoundsReached(string _minigame);
        int GetTotalDuration(string _minigame);
    }
}
