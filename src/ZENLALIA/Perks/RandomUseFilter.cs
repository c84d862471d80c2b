/*
 * Holds a list of probabilities and decides random-use checks against them, each instance drawing
 * from its own Random. Serialize joins the odds with "|", the same separator
 * ContextHelper.ParseOdds splits on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Logging;

namespace ZENLALIA.Perks
{

    /// <summary>
    /// A filter containing a list of probabilities for a random use check. The list is in the order of probabilities.
    /// </summary>
    public class RandomUseFilter : IRandomUseFilter
    {
        private IList<float> m_odds;
        private Random m_random;

        public RandomUseFilter(IList<float> _odds)
        {
            m_odds = _odds;
            m_random = new Random();
        }

        public bool CheckPass(int _index)
        {
            var result = m_random.NextDouble();
            Logger.Debug("CheckPass if is " + result + " <= " + m_odds[_index]);
            // NextDouble lies in [0, 1), so odds of 0.25 pass about a quarter of the time, 1
            // always passes, and 0 passes only on an exact 0.0 draw.
            return result <= m_odds[_index];
        }

        public bool CheckPass()
        {
            return CheckPass(0);
        }

        public float OddsAtIndex(int _index)
        {
            // Indexes past the end give -1 instead of throwing.
            return (_index < m_odds.Count) ? m_odds[_index] : -1;
        }

        public string Serialize()
        {
            return String.Join("|", m_odds.ToList().ConvertAll(item => item.ToString()).ToArray());
        }

        public override string ToString()
        {
            return String.Format("[RandomUseFilter Odds={0}]", Serialize());
        }
    }
}
