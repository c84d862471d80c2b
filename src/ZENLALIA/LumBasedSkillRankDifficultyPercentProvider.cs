/*
 * Supplies the skill rank thresholds and the starting and ending difficulty factor lists from
 * runtime environment variables. For any list whose variable is not set, it falls back to the
 * Vars-based provider. Each property reads its variable again on every access.
 */
using Brimenex.Core;
using ValleRia.Utils.String;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZENLALIA
{
    public class LumBasedSkillRankDifficultyPercentProvider : AbstractSkillRankDifficultyPercentProvider
    {
        AbstractSkillRankDifficultyPercentProvider m_varBasedProvider;

        public LumBasedSkillRankDifficultyPercentProvider()
            : base()
        {
            m_varBasedProvider = new VarsSkillRankDifficultyPercentProvider();
        }

        public override IList<float> Thresholds
        {
            get { return GetFloatListOrFallback("skill_rank_thresholds", m_varBasedProvider.Thresholds); }
        }

        public override IList<float> StartingFactors
        {
            get { return GetFloatListOrFallback("skill_rank_start_difficulty_factors", m_varBasedProvider.StartingFactors); }
        }

        public override IList<float> EndingFactors
        {
            get { return GetFloatListOrFallback("skill_rank_end_difficulty_factors", m_varBasedProvider.EndingFactors); }
        }

        private IList<float> GetFloatListOrFallback(string _varID, IList<float> _fallback)
        {
            var serialized = Luminus.Instance.RuntimeEnvMgr.GetVar(_varID, null);
            // Only a null value counts as unset, so a variable that is present is always parsed
            // and never replaced by the fallback.
            if (serialized == null)
            {
                return _fallback;
            }
            return SplitToFloats(serialized);
        }

        private IList<float> SplitToFloats(string _serialized)
        {
            // Empty entries are dropped, so "0.2,,0.5" gives [0.2, 0.5] and an empty string gives
            // an empty list rather than the fallback.
            return new List<float>(StringUtils.Split<float>(_serialized, ",", StringSplitOptions.RemoveEmptyEntries).ToList());
        }
    }
}
