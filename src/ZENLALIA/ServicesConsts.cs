/*
 * Holds string keys for service implementations, grouped by #region blocks named after the
 * interface each key belongs to. Regions only fold code in the editor and have no effect on the
 * compiled values. Since the keys are const, a changed value reaches other assemblies only after
 * they are rebuilt.
 */
namespace ZENLALIA
{
    // This kind of separation seeks to ease readability
    public static class ServicesConsts
    {
        #region IRandom
        public const string kRandomStartOfDay = "start_of_day";
        public const string kRandom = "random";
        #endregion

        #region IPersistenceProvider
        /// <summary>
        /// Two persistence keys under the same region differ only by scope, per user or per device.
        /// </summary>
        public const string kFileBasedStoragePerUser = "filebased_storage_per_user";
        public const string kFileBasedStoragePerDevice = "filebased_storage_per_device";
        #endregion

        #region IConnectivityDetector
        public const string kLuminusConnectivityDetector = "luminus_connectivity_detector";
        #endregion

        #region IInstantMetricsProvider
        public const string kLuminusInstantMetrics = "luminus_instant_metrics";
        #endregion

        #region INonVoucherConditionalAccessProvider
        public const string kNonVoucherAccessProvider = "non_voucher_access_provider";
        #endregion

        #region IVoucherLogic
        /// <summary>
        /// Two voucher keys share one region, one for memory and one carrying the luminus prefix
        /// used by other keys here.
        /// </summary>
        public const string kMemoryBasedVouchers = "vouchers_in_memory";
        public const string kLumBasedVouchers = "vouchers_in_luminus";
        #endregion
        #region IBroadcastingPromoDisplayFactory
        public const string kBroadcastingPromoDisplayFactory = "broadcasting_promo_display_factory";
        #endregion

        #region IOfferPanelDisplayFilter
        public const string kOfferPanelDisplayFilter = "offer_panel_display_filter";
        #endregion

        #region IOfferBannerDisplayFilter
        public const string kOfferBannerDisplayFilter = "offer_banner_display_filter";
        #endregion

    }
}
