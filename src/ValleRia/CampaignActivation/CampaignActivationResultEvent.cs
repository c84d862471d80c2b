/*
 * Event that carries one CampaignActivationDirective to listeners. Receivers recognise it by
 * comparing the event type with EVENT_ID before casting, as the composite manager and the memory
 * storage do.
 */
using ValleRia.Events;

namespace ValleRia.CampaignActivation
{
    public class CampaignActivationResultEvent : Event
    {
        public const string EVENT_ID = "CampaignActivationResult";

        private CampaignActivationDirective m_result;

        public CampaignActivationResultEvent(CampaignActivationDirective _result) :
            base(EVENT_ID)
        {
            m_result = _result;
        }

        public CampaignActivationDirective Result { get { return m_result; } }
        
        public override string ToString()
        {
            return string.Format("[CampaignActivationResultEvent Result={0}]", Result);
        }
    }
}
