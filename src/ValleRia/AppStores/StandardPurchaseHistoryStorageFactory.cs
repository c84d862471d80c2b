/*
 * Builds a purchase history storage whose completed and delivered records are kept in two separate
 * file-based histories, one per path provider.
 */
using ValleRia.IO;

namespace ValleRia.AppStores
{
    public static class StandardPurchaseHistoryStorageFactory
    {
        public static IPurchaseHistoryStorage CreateStorage(IPathProvider _successfulPathProvider, IPathProvider _deliveredPathProvider)
		{
			return new PurchaseHistoryStorage(new FileBasedPurchaseHistory(_successfulPathProvider), new FileBasedPurchaseHistory(_deliveredPathProvider));
		}
    }
}
