/*
 * Keeps the latest activation directive for each decision point. It is filled by listening for
 * result events on the given manager and drained by callers that take a directive once. A newer
 * result for the same decision point replaces the cached one. GrabDirective removes what it
 * returns, while HasDirective only looks.
 */
using System.Collections.Generic;
using ValleRia.Collections;
using ValleRia.Events;
using ValleRia.Logging;

namespace ValleRia.CampaignActivation
{
    public class MemoryPromoCampaignStorage : IPromoCampaignStorage, IEventReceiver
    {
        private ICampaignActivationMgr m_activationMgr;
        private IDictionary<string, CampaignActivationDirective> m_cachedDirectives;

        public MemoryPromoCampaignStorage(ICampaignActivationMgr _activationMgr)
        {
            m_activationMgr = _activationMgr;
            m_cachedDirectives = new Dictionary<string, CampaignActivationDirective>();

            // Registers with priority int.MaxValue, and this is the only subscription made here,
            // so results dispatched before construction are not seen.
            m_activationMgr.AddListener(this, int.MaxValue);
        }

        public bool HasDirective(string _decisionPoint)
        {
            return m_cachedDirectives.ContainsKey(_decisionPoint);
        }

        public CampaignActivationDirective GrabDirective(string _decisionPoint)
        {
            var prompt = null as CampaignActivationDirective;

            if (!m_cachedDirectives.TryGetValue(_decisionPoint, out prompt))
            {
                return null;
            }
            
            // Removing on read means a second GrabDirective for the same decision point returns
            // null until a new result arrives.
            m_cachedDirectives.Remove(_decisionPoint);
            return prompt;
        }
        
        private void HandleResult(CampaignActivationResultEvent _event)
        {
            CacheResult(_event.Result);
        }

        private void CacheResult(CampaignActivationDirective _result)
        {
            m_cachedDirectives[_result.DecisionPoint] = _result;
            Logger.Info("CacheResult [" + _result.DecisionPoint + "] --> " + _result);
        }

        public void notify(Event _event)
        {
            if (_event.type == CampaignActivationResultEvent.EVENT_ID)
            {
                HandleResult(_event as CampaignActivationResultEvent);
            }
        }

    }
}
