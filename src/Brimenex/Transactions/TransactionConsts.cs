/*
 * Names shared across transaction code: rule names, parameter keys and store values, and metric
 * IDs, which are either fixed totals or per-item IDs built from a format.
 */
namespace Brimenex.Transactions
{
    /*!
     * \~english \brief Useful constants for transaction rules.
     */
    public static class TransactionConsts
    {
        /// <summary>
        /// RuleExecutionMgr matches executors by the exact rule string, so these must equal the
        /// registered names character for character.
        /// </summary>
        public const string kTransactionRule_buy = "buy";
        public const string kTransactionRule_buyIAP = "buy_iap";
        public const string kTransactionRule_collect = "collect";
        public const string kTransactionRule_initSession = "init_session";
        public const string kTransactionRule_activateUserOffer = "activate_user_offer";

        public const string kTransactionRuleParam_iap_receipt = "receipt-data";
        public const string kTransactionRuleParam_iap_store = "store";
        public const string kTransactionRuleParam_iap_price = "price";
        public const string kTransactionRuleParam_iap_locale = "locale";
        public const string kTransactionRuleParam_iap_currency = "currency";

        public const string kTransactionRuleParam_store_iOS = "apple_appstore";
        public const string kTransactionRuleParam_store_Google = "google_play";
        public const string kTransactionRuleParam_store_Amazon = "amazon_appstore";
        public const string kTransactionRuleParam_store_Windows = "windows_store";

        /// <summary>
        /// Totals across all items, unlike the per-item formats below, which append the item ID.
        /// </summary>
        public const string kMetricResourcesBoughtWithVirtualCurrency = "brimenex_resources_bought_with_virtual_currency";
        public const string kMetricResourcesCollectedForFree = "brimenex_resources_collected_for_free";
        public const string kMetricResourcesBoughtWithRealCurrency = "brimenex_resources_bought_with_real_currency";

        /// <summary>
        /// Per-item metric IDs are built by appending the item ID, so "gem" becomes
        /// "brimenex_collected_for_free_gem". Item IDs must stay unique so their metric IDs do not
        /// collide.
        /// </summary>
        private const string kMetricResourceBoughtWithVirtualCurrency_Format = "brimenex_bought_with_virtual_currency_{0}";
        private const string kMetricResourceBoughtWithRealCurrency_Format = "brimenex_bought_with_real_currency_{0}";
        private const string kMetricResourceCollected_Format = "brimenex_collected_for_free_{0}";

        /// <summary>
        /// string.Format places _itemID at {0}, so "gem" gives
        /// "brimenex_bought_with_virtual_currency_gem"; a null ID inserts nothing and gives
        /// "brimenex_bought_with_virtual_currency_".
        /// </summary>
        public static string GetMetricIDResourceBoughtWithVirtualCurrency(string _itemID)
        {
            return string.Format(kMetricResourceBoughtWithVirtualCurrency_Format, _itemID);
        }

        /// <summary>
        /// Same building rule, so "gem" gives "brimenex_bought_with_real_currency_gem".
        /// </summary>
        public static string GetMetricIDResourceBoughtWithRealCurrency(string _itemID)
        {
            return string.Format(kMetricResourceBoughtWithRealCurrency_Format, _itemID);
        }

        public static string GetMetricIDResourceCollected(string _itemID)
        {
            // Same building rule with the collected-for-free format.
            return string.Format(kMetricResourceCollected_Format, _itemID);
        }
    }
}
