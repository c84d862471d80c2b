/*
 * Works like the fixed-delay rule, but the required gap grows geometrically with the number of
 * prompts so far.
 */
using System;

namespace ValleRia.RateApp
{
    public class PromptedRecentlyMultiplyingBlockRule : AbstractBlockRule
    {
        private TimeSpan m_minDelay;
        private float m_multiFactor;

        public PromptedRecentlyMultiplyingBlockRule(ICommonValueProvider _valueProvider, TimeSpan _minDelay, float _multiFactor) : 
            base(_valueProvider)
        {
            m_minDelay = _minDelay;
            m_multiFactor = _multiFactor;
        }

        public override bool ShouldBlock()
        {
            DateTime lastPrompt = ValueProvider.GetLastPromptDate();
            TimeSpan timeSinceLastPrompt = DateTime.Now - lastPrompt;

            return timeSinceLastPrompt < MinDelay;
        }

        protected virtual TimeSpan MinDelay
        {
            get
            {
                // The exponent is the total number of prompts minus one. Example: a base of 1 day,
                // a factor of 2 and 3 prompts give 1 × 2² = 4 days. After one prompt the delay
                // equals the base, and with zero prompts the exponent of -1 halves it. The tick
                // count is truncated to a long.
                int totalPrompts = ValueProvider.GetTotalPrompts() - 1;
                long finalTicks = (long)(m_minDelay.Ticks * Math.Pow(m_multiFactor, totalPrompts));
                return new TimeSpan(finalTicks);
            }
        }

        public override string ToString()
        {
            return string.Format("{0} minDelay={1} multiFactor={2} finalDelay={3}", GetType().Name, m_minDelay, m_multiFactor, MinDelay);
        }
    }
}
