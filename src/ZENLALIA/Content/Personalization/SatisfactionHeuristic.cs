/*
 * Adds a weight interpolated from the configured satisfaction range by the candidate's desire
 * ratio. The 0 and 1 arguments match the 0–1 span of ratios that the Lum-based factory produces.
 */
using System;
using System.Collections.Generic;

namespace ZENLALIA.Content.Personalization
{
    public class SatisfactionHeuristic : AbstractHeuristic
    {
        public SatisfactionHeuristic(IWeightConfigProvider _weightConfigProvider)
            : base(_weightConfigProvider)
        {}

        public override void Execute(ref int _currentWeight, MiniGameCurrentInfo _info, IEnumerable<string> _currentList)
        {
            Range satisfactionWeightsRange = WeightConfigProvider.MiniGameSatisfactionWeights;
            float minigameDesireRatio = _info.MinigameSatisfactionIndex;
            float weight = satisfactionWeightsRange.InterpolateRange(0f, 1f, minigameDesireRatio);
            // Math.Round defaults to banker's rounding, so 2.5 becomes 2 and 3.5 becomes 4.
            _currentWeight += (int)Math.Round(weight);
        }
    }
}
