/*
 * Decides whether the user should be asked to rate the app and records the user's responses.
 * ShouldAllowDetailed walks the blocking rules first, in registration order, and the first rule
 * that blocks ends the check with a refusal. Otherwise, the first allowing rule that allows gives
 * permission; with no match, the answer is no. User actions are forwarded to StorageBasedValueMgr,
 * which holds the stored counters and dates the rules read. The manager is itself an allow rule,
 * so it can be registered inside another manager.
 */
using System;
using System.Collections.Generic;
using ValleRia.Application;
using ValleRia.PersistentStorage;


namespace ValleRia.RateApp
{
    /// <summary>
    /// Manages determination if the user should be prompted to rate the app.
    /// The determination is based on the registered blocking and allowing rules.
    /// </summary>
    public class RateAppMgr : IRateAppAllowRule, IUserActionHandler
    {
        private List<IRateAppAllowRule> m_allowingRules;
        private List<IRateAppBlockRule> m_blockingRules;
        /// <summary>
        /// Significance weight for each registered event id, used by the string overload of
        /// HandleUserDidCompleteSignificantEvent.
        /// </summary>
        private Dictionary<string,  int> m_significantEvents;
        private StorageBasedValueMgr m_valueMgr;
        private bool m_resetSigScoreOnReminder;
        private bool m_resetSigScoreOnRate;

        public RateAppMgr(IPersistentStorage _storage, IVersionProvider _versionProvider) :
            this(new StorageBasedValueMgr(_storage, _versionProvider))
        {
        }

        public RateAppMgr(StorageBasedValueMgr _helper)
        {
            m_allowingRules = new List<IRateAppAllowRule>();
            m_blockingRules = new List<IRateAppBlockRule>();
            m_valueMgr = _helper;
            m_significantEvents = new Dictionary<string, int>();
            
            // Runs the int and float forms of NumberBasedRule once with a stub provider; this
            // changes no state of the manager.
            FixAOT();
        }

        public void RegisterAllowingRule(IRateAppAllowRule _rule)
        {
            m_allowingRules.Add(_rule);
        }

        public bool UnregisterAllowingRule(IRateAppAllowRule _rule)
        {
            return m_allowingRules.Remove(_rule);
        }

        public void RegisterBlockingRule(IRateAppBlockRule _rule)
        {
            m_blockingRules.Add(_rule);
        }

        public bool UnregisterBlockingRule(IRateAppBlockRule _rule)
        {
            return m_blockingRules.Remove(_rule);
        }

        public void RegisterSignificantEvent(string _eventID, int _significance)
        {
            // Registering an id again overwrites its weight.
            m_significantEvents[_eventID] = _significance;
        }

        public bool ResetSignificantScoreOnReminder
        {
            get
            {
                return m_resetSigScoreOnReminder;
            }
            set
            {
                m_resetSigScoreOnReminder = value;
            }
        }

       public bool ResetSignificantScoreOnRate
        {
            get
            {
                return m_resetSigScoreOnRate;
            }
            set
            {
                m_resetSigScoreOnRate = value;
            }
        }

        public bool ShouldAllow()
        {
            return ShouldAllowDetailed().Allow;
        }

        public RateRuleResults ShouldAllowDetailed()
        {
            foreach (IRateAppBlockRule rule in m_blockingRules)
            {
                if (rule.ShouldBlock())
                {
                    // The rule's ToString becomes DecidingRule, so the result shows which rule
                    // decided.
                    return new RateRuleResults(false, rule.ToString());
                }
            }

            foreach (IRateAppAllowRule rule in m_allowingRules)
            {
                if (rule.ShouldAllow())
                {
                    return new RateRuleResults(true, rule.ToString());
                }
            }

            // No blocking or allowing rule fired, which includes the case with no rules
            // registered, so the answer is no with a null DecidingRule.
            return new RateRuleResults(false);
        }

        public StorageBasedValueMgr ValueMgr { get { return m_valueMgr; } }

        public void HandleUserPromptedToRateApp()
        {
            m_valueMgr.HandleUserPromptedToRateApp();
        }

        public void HandleUserAskedForReminder()
        {
            m_valueMgr.HandleUserAskedForReminder();
            // The score reset is optional and follows the value manager's own handling of the
            // reminder.
            if (m_resetSigScoreOnReminder)
            {
                ResetSignificantEventScore();
            }
        }

        public void HandleUserDisabledReminders()
        {
            m_valueMgr.HandleUserDisabledReminders();
        }

        public void HandleUserDidRateApp()
        {
            m_valueMgr.HandleUserDidRateApp();
            if (m_resetSigScoreOnRate)
            {
                ResetSignificantEventScore();
            }
        }

        public void HandleUserDidCompleteSignificantEvent(int _significance)
        {
            m_valueMgr.HandleUserDidCompleteSignificantEvent(_significance);
        }

        public void ResetSignificantEventScore()
        {
            m_valueMgr.ResetSignificantEventScore();
        }

        public void HandleUserDidCompleteSignificantEvent(string _eventID)
        {
            // An unregistered id has significance 0, which is still forwarded to the value
            // manager.
            HandleUserDidCompleteSignificantEvent(GetEventSignificance(_eventID));
        }

        private int GetEventSignificance(string _eventID)
        {
            int val = 0;
            if (!m_significantEvents.TryGetValue(_eventID, out val))
            {
                return 0;
            }
            return val;
        }

        private void FixAOT()
        {
            // The stub returns default(T), so both rules compare 0 with 0 under EqualTo and both
            // IsTrue calls return true; the empty if discards the results.
            var mock = new MockAOTNumericValueProvider();
            mock.GetValue<int>("dummy");
            mock.GetValue<float>("dummy");
            var intRule = new NumberBasedRule<int>(mock, "dummy1", 0, ComparisonRule.EqualTo);
            var flRule = new NumberBasedRule<float>(mock, "dummy2", 0.0f, ComparisonRule.EqualTo);

            if (!intRule.IsTrue() && flRule.IsTrue())
            {
            }
        }

        private class MockAOTNumericValueProvider : INumericValueProvider
        {
            public MockAOTNumericValueProvider()
            {
            }

            public T GetValue<T>(string _id)
            where T : IComparable<T>
            {
                // Boxing default(T) into object and casting back gives 0 for value types and null
                // for reference types.
                object o = default(T);
                return (T)o;
            }
        }
    }
}
