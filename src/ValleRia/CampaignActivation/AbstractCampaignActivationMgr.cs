/*
 * Base for campaign activation managers. Subclasses implement RequestCampaign and GetManagerID,
 * then report each outcome through DispatchResponse, which wraps the directive in a
 * CampaignActivationResultEvent and dispatches it to the listeners registered on this dispatcher.
 */
using ValleRia.Collections;
using ValleRia.Events;

namespace ValleRia.CampaignActivation
{
    public abstract class AbstractCampaignActivationMgr : EventDispatcher, ICampaignActivationMgr, IMgr
    {
        protected AbstractCampaignActivationMgr()
        {
        }

        protected void DispatchResponse(CampaignActivationDirective _result)
        {
            DispatchEvent(new CampaignActivationResultEvent(_result));
        }

        public abstract void RequestCampaign(string _decisionPoint, UserParams _params);

        public abstract string GetManagerID();

        public override string ToString()
        {
            return string.Format("[AbstractCampaignActivationMgr ID={0}]", GetManagerID());
        }
    }
}
