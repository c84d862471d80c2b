/*
 * Holds the engagement parameter dictionary sent with a DDNA campaign request. The parameterless
 * constructor supplies an empty dictionary, while the other constructor stores whatever it is
 * given, null included.
 */
using System.Collections.Generic;

namespace ValleRia.CampaignActivation
{
    public class DDNAUserParams:UserParams
    {
        #region Private Fields

        private Dictionary<string, object> m_engageParams;

        #endregion
        #region Constructor

        public DDNAUserParams(Dictionary<string, object> _params) 
        {
            m_engageParams = _params;
        }

        public DDNAUserParams():this(new Dictionary<string, object>()){}

        #endregion
        #region Public Properties

        public Dictionary<string, object> EngageParams { get { return m_engageParams; }}
        #endregion
    }
}
