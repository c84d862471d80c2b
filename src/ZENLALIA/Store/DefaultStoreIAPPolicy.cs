/*
 * Policy that allows both IAP info requests and purchases.
 */
namespace ZENLALIA.Store {
    public class DefaultStoreIAPPolicy : SimpleStoreIAPPolicy {
        public DefaultStoreIAPPolicy() : base(true, true) {
        }
    }
}
