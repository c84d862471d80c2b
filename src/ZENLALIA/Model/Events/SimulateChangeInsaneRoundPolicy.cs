/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.SimulateChangeInsaneRoundPolicy class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves to simulate a change in the insane round activation policy, *AR02 - Fluent Interface*. */
    public class SimulateChangeInsaneRoundPolicy : Event
    {
        /// <summary>
        /// Must stay equal to the literal passed to the base constructor, or listeners keyed on
        /// this constant never see the event.
        /// </summary>
        public const string EVENT_ID = "SimulateChangeInsaneRoundPolicy";

        private InsaneActivationPolicyType m_policy;

        /*! \brief the only constructor, just setting up the private members. */
        public SimulateChangeInsaneRoundPolicy(InsaneActivationPolicyType _policy)
            : base("SimulateChangeInsaneRoundPolicy")
        {
            // The policy value is stored unchecked; any validation is left to whoever handles the
            // event.
            m_policy = _policy;
        }

        /*! \brief the new policy to simulate. */
        public InsaneActivationPolicyType Policy { get { return m_policy; } }
    }
}
