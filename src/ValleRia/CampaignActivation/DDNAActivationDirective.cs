/*
 * Wraps one engagement response as a campaign activation directive, paired with the decision point
 * it was requested for. The constructor turns a null response into an empty dictionary, so
 * ResponseParams never returns null and ToString can dump it without a check.
 */
using System;
using System.Collections.Generic;
using ValleRia.Collections;

namespace ValleRia.CampaignActivation
{
    public class DDNAActivationDirective : CampaignActivationDirective
    {
        #region Private Fields

        /// <summary>
        /// Response data from the engagement request, stored as given without a copy.
        /// </summary>
        private Dictionary<string, object> m_responseParams;

        #endregion
        #region Constructor

        public DDNAActivationDirective(string _decisionPoint, Dictionary<string, object> _params) : base(_decisionPoint)
        {
            // Replacing null here means callers can read keys without checking for null first.
            if(_params == null) {_params = new Dictionary<string, object>();}

            m_responseParams = _params;
        }

        #endregion
        #region Public Properties

        public Dictionary<string, object> ResponseParams { get { return m_responseParams; }}

        #endregion

        #region Object Overrides

        public override string ToString()
        {
            return string.Format("[DDNAActivationDirective: ResponseParams={0}]", ResponseParams.Dump());
        }

        #endregion
    }
}
