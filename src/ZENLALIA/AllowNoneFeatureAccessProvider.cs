namespace ZENLALIA
{
    /**
     * Feature provider that allows no features at all!
     * Useful for testing.
     */
    public class AllowNoneFeatureAccessProvider : BasicFeatureAccessProvider
    {
        public AllowNoneFeatureAccessProvider()
        {
        }

        /// <summary>
        /// Every feature is denied, whatever the state.
        /// </summary>
        public override bool GetFeatureAccessibility(GameFeature _feature)
        {
            return false;
        }
    }
}
