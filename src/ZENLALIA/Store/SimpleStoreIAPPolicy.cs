/*
 * Immutable IAP policy: the two flags passed to the constructor are stored once and returned as
 * they are by EnableIAPInfoRequest and AllowPurchases, and no member changes them afterwards.
 */
namespace ZENLALIA.Store {
    public class SimpleStoreIAPPolicy : IStoreIAPPolicy {
        private bool m_enableInfo;
        private bool m_allowPurchases;

        public SimpleStoreIAPPolicy(bool _enableInfo, bool _allowPurchases) {
            m_enableInfo = _enableInfo;
            m_allowPurchases = _allowPurchases;
        }

        #region IStoreIAPPolicy implementation
        public bool EnableIAPInfoRequest {
            get { return m_enableInfo; }
        }

        public bool AllowPurchases {
            get { return m_allowPurchases; }
        }
        #endregion
    }
}
