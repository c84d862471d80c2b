/*
 * Grants DailyBoost only while the user has an active Luminus auth method named "facebook" or
 * "google"; every other feature is denied. The auth methods are fetched again on each query.
 */
using System.Linq;

namespace ZENLALIA
{
    public class SignInBasedFeatureAccessProvider : BasicFeatureAccessProvider
    {
        public SignInBasedFeatureAccessProvider()
        {
        }

        public override bool GetFeatureAccessibility(GameFeature _feature)
        {
            switch (_feature)
            {
                case GameFeature.DailyBoost:
                    return HasExternalAuthMethod();
                
                default: 
                    return false;
            }
        }

        private bool HasExternalAuthMethod()
        {
            return Brimenex.Core.Luminus.Instance.GetActiveAuthMethods().Any(item => item.Method == "facebook" || item.Method == "google");
        }
    }
}
