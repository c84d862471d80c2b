/*
 * Names nodes and fields in player history data: three node names and field keys for score,
 * indexes, rank, level and XP.
 */
namespace ZENLALIA.History
{
    public static class HistoryConsts
    {
        public const string kNodeMinigames = "minigames";
        public const string kNodeCategories = "categories";
        public const string kNodeGlobal = "global";
        public const string kMinigameScore = "score";
        public const string kMinigameSkillIndex = "skill_index";
        public const string kMinigameSkillRank = "skill_rank";
        /// <summary>
        /// Shares the value "skill_index" with kMinigameSkillIndex, so the key alone does not
        /// distinguish the two.
        /// </summary>
        public const string kCategorySkillIndex = "skill_index";
        public const string kLevel = "level";
        public const string kXP = "xp";
        public const string kOverallIndex = "overall_index";
    }
}
