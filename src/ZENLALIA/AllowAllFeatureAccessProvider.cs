/*
 * Provider that reports every GameFeature value as accessible, whatever is passed in.
 */
namespace ZENLALIA
{
    public class AllowAllFeatureAccessProvider : BasicFeatureAccessProvider
    {
        public AllowAllFeatureAccessProvider()
        {
        }

        public override bool GetFeatureAccessibility(GameFeature _feature)
        {
            return true;
        }
    }
}
