

/*
 * Maps an insane-activation policy type to a new policy object, and passes the stats held by the
 * factory to the two all-stars policies.
 */
namespace ZENLALIA
{
    public class InsaneActivationPolicyFactory
    {
        private IImmutableGameStats m_stats;


        public InsaneActivationPolicyFactory(IImmutableGameStats _stats)
        {
            m_stats = _stats;
        }


        public IInsaneActivationPolicy CreatePolicy(InsaneActivationPolicyType _type)
        {
            switch (_type){

                case InsaneActivationPolicyType.AllStarsBestRank:
                    return new AllStarsBestRanksInsanePolicy(m_stats);

                case InsaneActivationPolicyType.AllStarsAnyRank:
                    return new AllStarsInsanePolicy(m_stats);

                // ForceTrue and any value not listed above fall through to the policy that always
                // enters insane mode.
                case InsaneActivationPolicyType.ForceTrue:
                default:
                    return new ForceTrueInsanePolicy();
            }

        }

    }


}
