/*
 * Each property looks up its daily_boost_weights key on Vars.i every time it is read, so no value
 * is kept between calls.
 */
using System;
using System.Collections.Generic;

namespace ZENLALIA.Content.Personalization
{
    public class VarsBasedWeightProvider : IWeightConfigProvider
    {
        public VarsBasedWeightProvider()
        {}

        public Range CategorySkillIndexRangeWeights
        {
            get
            {
                return Vars.i.GetRange("daily_boost_weights_cat_skill_index");
            }
        }

        public IList<int> LastPlayedOffsetWeights
        {
            get
            {
                // The returned int array is copied into a new List<int>, so a caller changing the
                // returned list does not alter the array.
                return new List<int>(Vars.i.GetIntArray("daily_boost_weights_last_played"));
            }
        }

        public Range MiniGameSatisfactionWeights
        {
            get
            {
                return Vars.i.GetRange("daily_boost_weights_minigame_satisfaction");
            }
        }

        public IList<int> RepeatingSkillWeights
        {
            get
            {
                return new List<int>(Vars.i.GetIntArray("daily_boost_weights_repeating_skill"));
            }
        }

        public Range RandomOddsRangeWeights
        {
            get
            {
                return Vars.i.GetRange("daily_boost_weights_random_odds");
            }
        }
    }
}
