/*
 * Outcome of a rate-app check: whether prompting is allowed, and the ToString text of the rule
 * that decided, or null when no rule decided.
 */
namespace ValleRia.RateApp
{
    public class RateRuleResults
    {
        private bool m_allow;
        private string m_decidingRule;

        public RateRuleResults(bool _allow, string _decidingRule)
        {
            m_allow = _allow;
            m_decidingRule = _decidingRule;
        }

        public RateRuleResults(bool _allow) :
            this(_allow, null)
        {}

        public bool Allow { get { return m_allow; } }
        public string DecidingRule { get { return m_decidingRule; } }

        public override string ToString()
        {
            return string.Format("[RateRuleResults: Allow={0}, DecidingRule={1}]", Allow, DecidingRule);
        }
    }
}
