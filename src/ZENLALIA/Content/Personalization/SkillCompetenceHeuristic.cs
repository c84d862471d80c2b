/*
 * Adds a weight interpolated from the configured category-skill range, passing 1000 and the
 * candidate's category skill index. The result is rounded to the nearest integer, with ties going
 * to the even number.
 */
using System;
using System.Collections.Generic;

namespace ZENLALIA.Content.Personalization
{
    public class SkillCompetenceHeuristic : AbstractHeuristic
    {
        public SkillCompetenceHeuristic(IWeightConfigProvider _weightConfigProvider)
            : base(_weightConfigProvider)
        { }

        public override void Execute(ref int _currentWeight, MiniGameCurrentInfo _info, IEnumerable<string> _currentList)
        {
            Range catSkillIndexWeightsRange = WeightConfigProvider.CategorySkillIndexRangeWeights;
            float catSkillIndex = _info.CategorySkillIndex;
            float weight = catSkillIndexWeightsRange.InterpolateRange(1000f, catSkillIndex);
            _currentWeight += (int)Math.Round(weight);
        }
    }
}
