/*
 * Reads the skill rank thresholds and the starting and ending difficulty factors as float arrays
 * from Vars. Each property access copies its array into a new list, so a caller can change the
 * result without touching Vars.
 */
using System.Collections.Generic;

namespace ZENLALIA
{
    public class VarsSkillRankDifficultyPercentProvider : AbstractSkillRankDifficultyPercentProvider
    {
        public VarsSkillRankDifficultyPercentProvider()
        {
        }

        public override IList<float> Thresholds
        {
            get { return new List<float>(Vars.i.GetFloatArray("skill_rank_thresholds")); }
        }

        public override IList<float> StartingFactors
        {
            get { return new List<float>(Vars.i.GetFloatArray("skill_rank_start_difficulty_factors")); }
        }

        public override IList<float> EndingFactors
        {
            get { return new List<float>(Vars.i.GetFloatArray("skill_rank_end_difficulty_factors")); }
        }
    }
}
