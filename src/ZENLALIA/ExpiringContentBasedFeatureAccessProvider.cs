/*
 * Answers feature access from an IExpiringAccessProvider by asking whether a named id is currently
 * active. Only PremiumContent, FreeEnergy and Stats are mapped, to "premium", "energy" and
 * "stats". Every other feature is denied by this provider.
 */
using ValleRia.ExpiringAccess;

namespace ZENLALIA
{
    /**
     * Feature access with expiration date.
     * This only applies to Premium Pass (ie. premium content), energy and stats!
     */
    public class ExpiringContentBasedFeatureAccessProvider : BasicFeatureAccessProvider
    {
        private readonly IExpiringAccessProvider m_accessProvider;

        public ExpiringContentBasedFeatureAccessProvider(IExpiringAccessProvider _accessProvider)
        {
            m_accessProvider = _accessProvider;
        }

        public override bool GetFeatureAccessibility(GameFeature _feature)
        {
            switch (_feature)
            {
                case GameFeature.PremiumContent:
                    return IsFeatureActive("premium");
                
                case GameFeature.FreeEnergy:
                    return IsFeatureActive("energy");
                
                case GameFeature.Stats:
                    return IsFeatureActive("stats");
                
                default: 
                    return false;
            }
        }

        /// <summary>
        /// This is the one place where the string ids reach the wrapped provider, which decides
        /// whether an id counts as active.
        /// </summary>
        private bool IsFeatureActive(string _featureID)
        {
            return m_accessProvider.IsFeatureActive(_featureID);
        }
    }
}
