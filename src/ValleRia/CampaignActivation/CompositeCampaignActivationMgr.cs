/*
 * Sends one campaign request to each manager in AllItems and passes their answers back out through
 * a single dispatcher. Each added child gets this object as a listener, and notify passes on only
 * CampaignActivationResultEvent events. Those events are re-dispatched to whoever registered on
 * the composite, so one request may yield one result per child that answers. Listener registration
 * is delegated to a private EventDispatcher instead of being inherited.
 */
using System.Collections.Generic;
using ValleRia.Collections;
using ValleRia.Events;

namespace ValleRia.CampaignActivation
{
    public class CompositeCampaignActivationMgr : Supervisor<ICampaignActivationMgr>, ICampaignActivationMgr, IEventReceiver
    {
        private IEventDispatcher m_dispatcher;

        public CompositeCampaignActivationMgr(IEnumerable<ICampaignActivationMgr> _managers) :
            base(_managers)
        {
            m_dispatcher = new EventDispatcher();
        }

        public CompositeCampaignActivationMgr() :
            this(new List<ICampaignActivationMgr>())
        {
        }

        public CompositeCampaignActivationMgr(params ICampaignActivationMgr[] _managers) :
            this(new List<ICampaignActivationMgr>(_managers))
        {
        }

        public void RequestCampaign(string _decisionPoint, UserParams _params)
        {
            // Children are called in the order AllItems yields them; with no children, a request
            // produces no result event at all.
            foreach (var manager in AllItems)
            {
                manager.RequestCampaign(_decisionPoint, _params);
            }
        }

        public string GetManagerID()
        {
            return "CompositeCampaignActivationMgr";
        }

        /// <summary>
        /// Subscribes the composite to the child so that the child's result events reach notify.
        /// </summary>
        protected override void OnManagerAdded(ICampaignActivationMgr _manager)
        {
            _manager.AddListener(this);
        }

        public void AddListener(IEventReceiver _listener, int _priority)
        {
            m_dispatcher.AddListener(_listener, _priority);
        }

        public void AddListener(IEventReceiver _listener)
        {
            m_dispatcher.AddListener(_listener);
        }

        public void RemoveListener(IEventReceiver _listener)
        {
            m_dispatcher.RemoveListener(_listener);
        }

        public bool HasListener(IEventReceiver _listener)
        {
            return m_dispatcher.HasListener(_listener);
        }

        public void DispatchEvent(Event _event)
        {
            m_dispatcher.DispatchEvent(_event);
        }

        public void notify(Event _event)
        {
            if (_event.type == CampaignActivationResultEvent.EVENT_ID)
            {
                DispatchEvent(_event);
            }
        }
    }
}
