/*
 * Base for weighting heuristics: it stores the weight-config provider passed to the constructor
 * and exposes it to subclasses. Subclasses implement Execute to adjust a candidate minigame's
 * weight in place through the ref parameter.
 */
using System.Collections.Generic;

namespace ZENLALIA.Content.Personalization
{
    public abstract class AbstractHeuristic : IHeuristic
    {
        private IWeightConfigProvider m_weightConfigProvider;

        public abstract void Execute(ref int _currentWeight, MiniGameCurrentInfo _info, IEnumerable<string> _currentList);

        public AbstractHeuristic(IWeightConfigProvider _weightProvider)
        {
            m_weightConfigProvider = _weightProvider;
        }

        protected IWeightConfigProvider WeightConfigProvider
        {
            get
            {
                return m_weightConfigProvider;
            }
        }
    }
}
