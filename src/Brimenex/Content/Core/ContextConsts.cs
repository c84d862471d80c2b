/*
 * Collects the names of content traits as static string fields, so each trait's text is written in
 * one place.
 */
using TinyJSON;

namespace Brimenex.Content.Core
{
    public static class ContextConsts
    {
        // traits
        public static string kTraitBuyable = "buyable";
        public static string kTraitIAP = "iap";
        public static string kTraitDownloadable = "downloadable";

        public static string kTraitConsumable = "consumable";
        public static string kTraitNonConsumable = "non-consumable";
		
        public static string kTraitValuable = "valuable";

        /// <summary>
        /// Trait values are lowercase, with hyphens between words, as in force-unique and
        /// expiring-access.
        /// </summary>
        public static string kTraitForceUnique = "force-unique";
        public static string kTraitExpiringAccess = "expiring-access";
    }
}
