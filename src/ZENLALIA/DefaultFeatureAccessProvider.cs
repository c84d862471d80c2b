/*
 * Fixed baseline provider. Only QuickGame and TimedMode are accessible; every other feature is
 * denied, including values added to the enum later.
 */
namespace ZENLALIA
{
    public class DefaultFeatureAccessProvider : BasicFeatureAccessProvider
    {
        public DefaultFeatureAccessProvider()
        {
        }

        public override bool GetFeatureAccessibility(GameFeature _feature)
        {
            switch (_feature)
            {
                case GameFeature.QuickGame:
                case GameFeature.TimedMode:
                    return true;
                default:
                    return false;
            }
        }
    }
}
