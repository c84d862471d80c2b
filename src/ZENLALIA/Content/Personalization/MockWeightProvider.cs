/*
 * Returns fixed weight tables instead of configured ones; each getter builds a new Range or list
 * on every call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace ZENLALIA.Content.Personalization
{
    public class MockWeightProvider : IWeightConfigProvider
    {
        public MockWeightProvider ()
        {
            
        }

        public Range CategorySkillIndexRangeWeights
        {
            get
            {
                return new Range(0, 40, Interpolation.type.QuadOut);
            }
        }

        /// <summary>
        /// Traced through LastPlayedHeuristic: offset 1 picks -40, offset 3 picks 30, and offset 5,
        /// anything higher or never played picks 75.
        /// </summary>
        public IList<int> LastPlayedOffsetWeights
        {
            get
            {
                return new List<int> {-40, 15, 30, 55, 75};
            }
        }

        public Range MiniGameSatisfactionWeights
        {
            get
            {
                return new Range(-10, 40);
            }
        }

        public IList<int> RepeatingSkillWeights
        {
            get
            {
                return new List<int> {0, -5, -20, -40};
            }
        }

        public Range RandomOddsRangeWeights
        {
            get
            {
                // RandomOddsHeuristic draws from this range with Random.Next, whose upper bound is
                // exclusive, so it adds a value from -5 through 24.
                return new Range(-5, 25);
            }
        }
    }
}
