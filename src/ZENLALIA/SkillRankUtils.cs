/*
 * Converts between the SkillRank enum, its integer value, skill-index thresholds and a combined
 * rank-and-stars float, and maps ranks to translated names and star types. Ranks are treated as
 * consecutive integers from Beginner to Expert, and several methods cast by that integer, so
 * StarType and any config array indexed by rank must stay aligned with SkillRank.
 */
using ValleRia.Utils;

namespace ZENLALIA
{
    public static class SkillRankUtils
    {
        private static int MaxSkillIndex => 1000;

        public const float SKILL_RANK_STAR_VALUE_FACTOR = 100;

        public static int GetRankValue(this SkillRank _level)
        {
            return (int)_level;
        }

        public static SkillRank GetRankByValue(int _value)
        {
            return (SkillRank)_value;
        }

        /// <summary>
        /// Scans thresholds from the last index down, scaling each fraction by 1000, and returns
        /// the rank whose value is the first index met. Example: thresholds [0, 0.3, 0.7] with
        /// index 500 skip 700, match 300 and give rank 1; no match or an empty list gives Beginner.
        /// </summary>
        public static SkillRank GetRankBySkillIndex(int _index, ISkillRankDifficultyPercentProvider _provider)
        {
            for(var i=_provider.Thresholds.Count-1;i>=0;i--)
            {
                float percentThreshold = _provider.Thresholds[i];
                float skillThreshold = percentThreshold * MaxSkillIndex;

                if(_index >= skillThreshold)
                {
                    return GetRankByValue(i);
                }
            }

            return SkillRank.Beginner;
        }

        /// <summary>
        /// Stays at Beginner instead of going below it; GetNextRank likewise returns Expert
        /// unchanged.
        /// </summary>
        public static SkillRank GetPreviousRank(SkillRank _rank)
        {
            int rankMin = SkillRankUtils.GetRankValue(SkillRank.Beginner);
            int rankCur = SkillRankUtils.GetRankValue(_rank);

            return rankCur > rankMin ? SkillRankUtils.GetRankByValue(rankCur - 1) : _rank;
        }

        public static SkillRank GetNextRank(this SkillRank _rank)
        {
            int rankMax = SkillRankUtils.GetRankValue(SkillRank.Expert);
            int rankCur = SkillRankUtils.GetRankValue(_rank);

            return rankCur != rankMax ? SkillRankUtils.GetRankByValue(rankCur + 1) : _rank;
        }

        public static SkillRank BestRank => SkillRank.Expert;


        /// <summary>
        /// Builds the text key from the lowercased enum name, so Expert looks up 'rank_expert'.
        /// </summary>
        public static string GetName(SkillRank _rank)
        {
            return TextManager.Translate("rank_" + _rank.ToString().ToLower());
        }

        public static StarType GetSkillRankStarType(SkillRank _skillRank)
        {
            return (StarType)_skillRank;
        }

        public static string GetSkillRankStarTypeName(SkillRank _skillRank)
        {
            return SkillRankUtils.GetSkillRankStarType(_skillRank).ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Inverse of GetStarRankCombo: the whole hundreds give the rank and the remainder gives
        /// the stars, so 250 splits into rank 2 and 50 stars.
        /// </summary>
        public static IPair<SkillRank, float> GetStarInfoByComboValue(float _comboValue)
        {
            var rank = (int)System.Math.Floor(_comboValue / SKILL_RANK_STAR_VALUE_FACTOR);
            var stars = _comboValue % SKILL_RANK_STAR_VALUE_FACTOR;

            return new Pair<SkillRank, float>(SkillRankUtils.GetRankByValue(rank), stars);
        }

        public static float GetStarRankCombo(SkillRank _skillRank, float _starsReached)
        {
            return ((int)_skillRank) * SKILL_RANK_STAR_VALUE_FACTOR + _starsReached;
        }

        /// <summary>
        /// Reads the 'stars_per_rank' config array at the rank's integer value, so the array needs
        /// one entry per rank.
        /// </summary>
        public static int GetTotalStarsForSkillRank(SkillRank _rank)
        {
            int starsIndex = (int)_rank;
            return Vars.i.GetIntArray("stars_per_rank")[starsIndex];
        }
    }
}
