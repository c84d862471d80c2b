/*
 * Wraps another manager so that a request whose answer is late still gets a result.
 * RequestCampaign cancels any pending timer, starts a new one and forwards the request; if the
 * timer fires first, an EmptyActivationDirective for that decision point is dispatched. Any event
 * from the wrapped manager cancels the timer. Soft mode still forwards that event after a timeout,
 * so a late result follows the empty one, while Hard mode drops it.
 */
using System;
using ValleRia.Collections;
using ValleRia.Events;
using ValleRia.Tick;

namespace ValleRia.CampaignActivation
{
    public class TimeoutActivationDecorator : EventDispatcher, ICampaignActivationMgr, IEventReceiver
    {
        private ICampaignActivationMgr m_mgr;
        private TickReceiver m_timeoutReceiver;
        private TimeSpan m_timeout;
        private TimeoutType m_type;
        private bool m_timeoutOver;

        public TimeoutActivationDecorator(ICampaignActivationMgr _mgr, TimeSpan _timeout, TimeoutType _type)
        {
            m_mgr = _mgr;
            m_timeout = _timeout;
            m_type = _type;

            m_mgr.AddListener(this);
        }

        public void RequestCampaign(string _decisionPoint, UserParams _params)
        {
            // Only one timer is tracked, so a second request made before the first answer replaces
            // the first request's timeout.
            m_timeoutOver = false;
            if (m_timeoutReceiver != null)
            {
                TickHelper.RemoveReceiver(m_timeoutReceiver);
            }
            m_timeoutReceiver = TickHelper.SetTimeout(m_timeout, _dt =>
            {
                m_timeoutOver = true;
                DispatchEvent(new CampaignActivationResultEvent(new EmptyActivationDirective(_decisionPoint)));
            });

            m_mgr.RequestCampaign(_decisionPoint, _params);
        }

        public string GetManagerID()
        {
            return "TimeoutActivationDecorator";
        }

        public enum TimeoutType
        {
            Soft,
            Hard,
        }

        public void notify(Event _event)
        {
            TickHelper.RemoveReceiver(m_timeoutReceiver);
            if (TimeoutType.Soft == m_type ||
                !m_timeoutOver)
            {
                DispatchEvent(_event);
            }
        }
    }
}
