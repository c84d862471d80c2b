/*
 * Sends an engagement request for a decision point through the DDNA singleton. When the response
 * callback runs, it wraps the response and the decision point in a DDNAActivationDirective and
 * passes it to DispatchResponse.
 */
using System.Collections.Generic;
using DeltaDNA;

namespace ValleRia.CampaignActivation
{
    public class DDNACampaignActivationMgr : AbstractCampaignActivationMgr
    {
        #region Create the DDNACampaignActivationMgr

        public DDNACampaignActivationMgr() {}

        #endregion
        #region AbstractCampaignActivationMgr Abstract Overrides

        public override void RequestCampaign(string _decisionPoint, UserParams _params)
        {
            // The as cast gives null for any UserParams that is not a DDNAUserParams, and reading
            // EngageParams on null then throws NullReferenceException.
            DDNA.Instance.RequestEngagement(_decisionPoint, (_params as DDNAUserParams).EngageParams, (Dictionary<string, object> _response)=>
            {
                DispatchResponse(new DDNAActivationDirective(_decisionPoint, _response));
            });
        }

        public override string GetManagerID() {
            return("DDNACampaignActivationMgr");
        }

        #endregion
    }
}
