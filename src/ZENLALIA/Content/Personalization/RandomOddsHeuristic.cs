/*
 * Adds a random bonus to a candidate's weight on only a fraction of calls; the fraction is the
 * activation odds given at construction.
 */
using System;
using System.Collections.Generic;



namespace ZENLALIA.Content.Personalization
{
    public class RandomOddsHeuristic : AbstractHeuristic
    {
        private Random m_random;
        private float m_activationOdds;

        public RandomOddsHeuristic(IWeightConfigProvider _weightConfigProvider, Random _random, float _activationOdds)
            : base(_weightConfigProvider)
        {
            m_random = _random;
            m_activationOdds = _activationOdds;
        }

        public override void Execute(ref int _currentWeight, MiniGameCurrentInfo _info, IEnumerable<string> _currentList)
        {
            // NextDouble returns a value in [0, 1), so odds of 0.25 activate on roughly a quarter
            // of calls. Random.Next excludes max and needs min ≤ max, and the int casts truncate
            // the float bounds.
            double odds = m_random.NextDouble();
            if (odds <= m_activationOdds)
            {
                Range weightRange = WeightConfigProvider.RandomOddsRangeWeights;

                _currentWeight += m_random.Next((int)weightRange.min, (int)weightRange.max);
            }
        }
    }
}
