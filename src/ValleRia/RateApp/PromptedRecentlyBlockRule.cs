/*
 * Blocks the prompt while less than the minimum delay has passed since the last prompt, measured
 * against the local DateTime.Now.
 */
using System;

namespace ValleRia.RateApp
{
    public class PromptedRecentlyBlockRule : AbstractBlockRule
    {
        private TimeSpan m_minDelay;

        public PromptedRecentlyBlockRule(ICommonValueProvider _valueProvider, TimeSpan _minDelay) : 
            base(_valueProvider)
        {
            m_minDelay = _minDelay;
        }

        public override bool ShouldBlock()
        {
            DateTime lastPrompt = ValueProvider.GetLastPromptDate();
            TimeSpan timeSinceLastPrompt = DateTime.Now - lastPrompt;

            // Example: with a minimum delay of 3 days and the last prompt 2 days ago, 2 < 3, so
            // the rule blocks.
            return timeSinceLastPrompt < m_minDelay;
        }

        public override string ToString()
        {
            return string.Format("{0} minDelay={1}", GetType().Name, m_minDelay);
        }
    }
}
