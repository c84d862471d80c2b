/*
 * Supplies tuning values for XP and token calculations and stores player progress. Getters expose
 * XP amounts, insane limits, flawless, workout and daily boost factors, per-skill weights and
 * level milestones. Factors are also selected by time mode, by insane mode or by SkillRank. The
 * Save methods write back the latest XP list, the minigame, category and overall indexes, the
 * level and a serialized history string.
 */
using System.Collections.Generic;
using ValleRia.Utils;

namespace ZENLALIA.Content
{
    public interface IPlayerStatsFormulaDataStorage
    {
        int XPStandard
        {
            get;
        }
        int GetXPForStars(float _level);

        int XPInsaneLow
        {
            get;
        }

        int XPInsaneMid
        {
            get;
        }

        int XPInsaneHigh
        {
            get;
        }
        
        float XPFlawlessFactor { get; }
        
        float XPWorkoutFactor { get; }
        
        float XPDailyBoostFactor { get; }
        
        /// <summary>
        /// Returns a float pair for a bool time mode, whereas the insane-mode and skill-rank token
        /// factors come back as single floats.
        /// </summary>
        IPair<float, float> GetTokenFactorsForTimeMode(bool _timedMode);
        float GetTokenFactorForInsaneMode(bool _insaneMode);
        float GetTokenFactorForSkillRank(SkillRank _rank);
        
        float TokenWorkoutFactor { get; }
        
        float TokenDailyBoostFactor { get; }

        int InsaneLimitLow { get; }

        int InsaneLimitMid { get; }

        int InsaneLimitHigh { get; }
        
        int MaxLevel { get; }
        
        /// <summary>
        /// The XP factor getters follow the same shape as the token factor getters: a pair for the
        /// time mode, and single floats for insane mode and SkillRank.
        /// </summary>
        IPair<float,float> GetXPFactorsForTimeMode(bool _timedMode);
        float GetXPFactorForInsaneMode(bool _insaneMode);
        float GetXPFactorForSkillRank(SkillRank _rank);
        
        int GetMaxXPForMinigame(string _minigame);
        int GetBestXPForSkill(string _category);
        IList<float> GetWeightsForSkillCalculation();
        IList<int> GetLevelXPMilestones();
        int GetXPAtLevel(int _level);
        
        int PlayerLevel { get; }
        
        int GetMinigameSkillIndex(string _minigame);
        int GetCategorySkillIndex(string _category);
        int GetOverallSkillIndex();
        
        /// <summary>
        /// GetLatestXPList pairs with SaveLatestXPList by minigame string. Only whole-list saving
        /// is offered here, so updating one entry means reading, changing and saving the full list.
        /// </summary>
        IList<int> GetLatestXPList(string _minigame);
        void SaveLatestXPList(string _minigame, IList<int> _list);
        void SaveMinigameIndex(string _minigame, int _index);
        void SaveCategoryIndex(string _category, int _index);
        void SaveOverallIndex(int _index);
        
        void SaveLevel(int _level);

        void SaveHistory(string _serialized);
    }

}
