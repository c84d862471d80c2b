/*
 * Provides a fixed insane-mode activation policy type, which is set once at construction and
 * returned unchanged on every read.
 */
namespace ZENLALIA
{
    public class ConstDefaultInsanePolicyProvider : IDefaultInsanePolicyProvider
    {
        private InsaneActivationPolicyType m_policy;


        public ConstDefaultInsanePolicyProvider(InsaneActivationPolicyType _policy)
        {
            m_policy = _policy;
        }



        public InsaneActivationPolicyType InsaneActivationPolicy
        {
            get { return m_policy; }
        }

    }

}
