/*
 * Acts as a singleton bridge between game resources tagged as IAPs and the app store service. At
 * construction it registers itself as a store listener. It then asks the store for product details
 * built from those resources and caches the replies by resource name. A completed transaction is
 * rebuilt as a Product carrying its receipt and saved as delivered, after which
 * CheckForIncompleteIAPs retries the first purchase still pending. A restore shows a progress
 * panel, notify updates it for each restored or failed product, and the panel is replaced by a
 * summary once all are done. Lookups by resource ID return nothing until RequestIAPInfo has run
 * and its ProductInformation event has arrived.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brimenex.Core;
using Brimenex.Events;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.AppStores;
using ValleRia.AppStores.Events;
using ValleRia.Logging;
using ValleRia.Collections;
using Brimenex.Content.Core;
using ZENLALIA.Store;
using ZENLALIA.Flow;
using ValleRia.Actions;
using Brimenex.Resources;
using Brimenex.Commands;
using ValleRia.Application;

namespace ZENLALIA
{
    // Helps other classes interact with IAPs.
    // This is also a good place for code that isn't really flow control and is not Monetizable-dependant.
    //
    public class ACBIAPHelper : IEventReceiver
    {
        /// <summary>
        /// Created when the type is initialized, so the listener registration in the constructor
        /// happens the first time the class is used.
        /// </summary>
        private static ACBIAPHelper instance = new ACBIAPHelper();

        // Content-retrieved IAP products (keyed by resource ID)
        private IDictionary<string, Product> m_iapProductsByResourceID;

        private ACBIAPHelper()
        {
            m_iapProductsByResourceID = new Dictionary<string, Product>();

            // Registers this instance so notify receives ProductInformation and restore events;
            // without it the product cache would never be filled.
            ListenForProductInformation(this);
        }

        public static ACBIAPHelper Instance
        {
            get {
                return instance;
            }
        }

        /// <summary>
        /// Public so other receivers can subscribe to the same store events; a caller that
        /// subscribes should unsubscribe through StopListeningForProductInformation.
        /// </summary>
        public void ListenForProductInformation(IEventReceiver _receiver)
        {
            SW.AppStore.AddListener(_receiver);
        }

        public void StopListeningForProductInformation(IEventReceiver _receiver)
        {
            SW.AppStore.RemoveListener(_receiver);
        }


        /// <summary>
        /// Builds one Product per IAP resource and asks the store for their details; the answer
        /// comes back later through notify, not as a return value.
        /// </summary>
        public void RequestIAPInfo()
        {
            RequestProductInformation(GetIAPsAsProducts());
        }

        public bool IsCurrentlyRestoringPurchases
        {
            get {
                return SW.AppStore.IsCurrentlyRestoringPurchases;
            }
        }

        public IList<FriendlyGameResource> GetIAPResources()
        {
            return GetResourcesByTrait(ContextConsts.kTraitIAP);
        }

        /// <summary>
        /// Returns null when nothing is cached under the ID, for example before the store has
        /// answered or when the resource's IAPID matched no returned product.
        /// </summary>
        public Product GetProductFromResourceID(string _resourceID)
        {
            Product product;
            if (!m_iapProductsByResourceID.TryGetValue(_resourceID, out product)) {
                return null;
            }
            return product;
        }

        public IDictionary<string, Product> GetAllProductsByResourceID()
        {
            // Returns a copy of the map, so callers cannot add or remove cache entries; the
            // Product objects themselves are the cached ones.
            return new Dictionary<string, Product>(m_iapProductsByResourceID);
        }

        public IList<FriendlyGameResource> GetTokensStoreResources()
        {
            return GetResourcesByTrait("tokens-store");
        }

        /// <summary>
        /// The transaction's first resource ID selects the cached product and the receipt comes
        /// from the raw params; if either is missing, nothing is saved. After saving,
        /// CheckForIncompleteIAPs runs so the next pending purchase gets its turn.
        /// </summary>
        public void HandleSuccessfulIAPTransaction(TransactionComplete _event)
        {
            Product product = TransactionParamsToProduct(_event.Results.TransactionParams);
            if (product == null) {
                Logger.Error("Error when trying to save delivered purchase. Could not create Product instance. Purchase info will not be saved.");
                return;
            }
            SW.AppStore.SaveDeliveredPurchase(product);
            CheckForIncompleteIAPs();
        }

        /// <summary>
        /// Handles at most one undelivered purchase per call and returns Finished on every path.
        /// With three pending purchases, only the first is looked at: it is either marked delivered
        /// because the user already owns its resource, or replayed through the buy rule; the other
        /// two wait for a later call.
        /// </summary>
        public PredicateActionResult CheckForIncompleteIAPs()
        {
            // Nothing is retried while a restore is running.
            if (IsCurrentlyRestoringPurchases) {
                return PredicateActionResult.Finished;
            }
            IList<PurchaseInfo> undeliveredPurchases = GetUndeliveredPurchases();
            Logger.Info("Checking for undelivered IAPs. Left to execute: " + undeliveredPurchases.Dump());

            if (undeliveredPurchases.Count == 0) {
                return PredicateActionResult.Finished;
            }

            PurchaseInfo purchaseInfo = undeliveredPurchases[0];
            Product product = purchaseInfo.ProductObj;
            GameResource resource = StoreUtils.GetProductResource(product);
            // The user already holds the resource, so the purchase is only marked delivered and
            // the buy rule is not run a second time.
            if (Luminus.Instance.UserHasResource(resource.Name)) {
                SW.AppStore.SaveDeliveredPurchase(product);
                return PredicateActionResult.Finished;
            }
            // The one-shot listener is registered before the rule executes, so the purchase
            // analytics event is sent only if the resulting TransactionComplete reports success.
            EventReceiver<TransactionComplete>.ListenOnce(LuminusDispatchProxy.Instance, _ev => {
                if (_ev.Success) {
                    ZENLALIAAnalytics.instance.IAPPurchased(resource.Name, product, "", purchaseInfo.IsRestoredPurchase);
                }
            });
            ZENLALIAAnalytics.instance.AttemptingUndeliveredIAPPurchased(resource.Name, product);
            // Replays the purchase through the buy rule, using the stored receipt, price and
            // currency code.
            ZENLALIALumHelper.Instance.ExecuteBuyIAPRule(product.ProductId, product.Receipt, product.Price, "",
                                                     product.CurrencyCode);
            return PredicateActionResult.Finished;
        }

        /// <summary>
        /// The progress panel is shown before the client starts restoring, so the panel already
        /// exists when notify receives the first update events.
        /// </summary>
        public void RestoreIAPs(StoreClient _client)
        {
            ZENLALIAAnalytics.instance.RestoreIAPS();
            ZENLALIAConnection.Instance.EnteringStore();

            ActionFactory.CreateShowProgressPanel(GetFullRestoreMessage(TextManager.Translate("msgIAPRestoreStart")), "GenericProgressPanel").Execute();
            _client.RestoreIAPs();
        }

        /// <summary>
        /// Filters the store's undelivered list. Consumable purchases are always kept, so they are
        /// confirmed again on every startup. Non-consumable purchases are kept only while their
        /// feature is still locked.
        /// </summary>
        private IList<PurchaseInfo> GetUndeliveredPurchases()
        {
            IList<PurchaseInfo> undeliveredPurchases = SW.AppStore.UndeliveredPurchases;
            return undeliveredPurchases.Where(info => {
                GameResource resource = StoreUtils.GetProductResource(info.ProductObj);

                if (!ZENLALIALumHelper.Instance.IsResourceNonConsumable(resource.Name)) {
                    // Execute extra IAP confirmation on every game startup for consumable resources.
                    return true;
                }

                if (ZENLALIALumHelper.Instance.IsFeatureUnlocked(resource.Name)) {
                    // Don't execute extra IAP confirmation on every game
                    // startup for non-consumable resources if the user already has it.
                    return false;
                }

                return true;
            }).ToList();
        }

        /// <summary>
        /// Copies the cached store data for the transaction's first resource into a new Product and
        /// adds the receipt. An empty resource list, a resource with no cached product, or a
        /// missing "receipt-data" key all throw; the exception is caught, logged and turned into
        /// null.
        /// </summary>
        private Product TransactionParamsToProduct(TransactionParams _params)
        {
            try {
                IDictionary<string, string> rawParams = _params.raw_params;

                string resourceID = _params.resourceList[0];
                Product product = GetProductFromResourceID(resourceID);
                string receiptData = rawParams["receipt-data"];
                var result = new Product(product.IsConsumable,
                    product.ProductId,
                    product.Price,
                    product.LocalizedPrice,
                    product.CurrencyCode,
                    receiptData);
                return result;
            } catch (Exception ex) {
                Logger.Error("Caught exception when trying to convert transaction params to a Product instance: " + ex);
                return null;
            }
        }

        /// <summary>
        /// These Products carry only consumability and the IAP ID; price and currency arrive later
        /// in the store's response.
        /// </summary>
        private IList<Product> GetIAPsAsProducts()
        {
            var result = new List<Product>();
            foreach (FriendlyGameResource iapResource in GetIAPResources()) {
                bool isConsumable = iapResource.HasTrait(ContextConsts.kTraitConsumable);
                result.Add(new Product(isConsumable, iapResource.IAPID));
            }
            return result;
        }

        private void RequestProductInformation(IList<Product> _products)
        {
            // When no resource has the IAP trait, the store is not called at all.
            if (_products.Count == 0) {
                Logger.Info("Product list is empty, will not request product information");
                return;
            }

            Logger.Info(this + "<color=#12dd12> Requesting information for the following IAPs: " +
                                 _products.Select(item => item.ProductId).ToList().Dump() + "</color>");
            SW.AppStore.RequestProductInformation(_products);

        }

        private IList<FriendlyGameResource> GetResourcesByTrait(string _trait)
        {
            List<GameResource> resources = Luminus.Instance.ResourceMgr.GetResourcesByTrait(_trait);
            return resources.ConvertAll(item => new FriendlyGameResource(item));
        }

        /// <summary>
        /// For each IAP resource with a non-empty IAPID, stores the first product whose ProductId
        /// matches, under the resource name. Entries are overwritten but never removed, so a
        /// resource missing from a newer response keeps its older data. Example: a resource with
        /// IAPID "p1" and products [p2, p1] gets p1.
        /// </summary>
        private void StoreProductInfo(List<Product> _products)
        {
            foreach (FriendlyGameResource iapResource in GetIAPResources()) {
                if (string.IsNullOrEmpty(iapResource.IAPID)) {
                    continue;
                }
                foreach (Product product in _products) {
                    if (iapResource.IAPID == product.ProductId) {
                        m_iapProductsByResourceID[iapResource.Name] = product;
                        break;
                    }
                }
            }
        }

        private string GetFullRestoreMessage(string _msg)
        {
            // The translated header and the message are separated by a newline; used both for the
            // initial panel and for its updates.
            return TextManager.Translate("msgIAPRestoreHeader") + "\n" + _msg;
        }

        private void HandleProductInfoEvent(ProductInformation _event)
        {
            Logger.Info("<color=#12dd12> Received information for the following IAPs: " +
                        _event.Products.ConvertAll(item => item.ProductId).ToList().Dump() + "</color>");
            StoreProductInfo(_event.Products);
        }

        #region IEventReceiver implementation

        /// <summary>
        /// Dispatches on the event's type string and ignores any other type. IAPRestored and
        /// IAPNotRestored both update the panel with the last product's name and the current
        /// progress, using the success or failure text.
        /// </summary>
        public void notify(ValleRia.Events.Event _event)
        {
            if (_event.type == "ProductInformation") {
                HandleProductInfoEvent((ProductInformation)_event);
            }
            else if (_event.type == "IAPRestored") {
                var evt = _event as IAPRestored;
                ActionFactory.CreateUpdateProgressPanel(GetFullRestoreMessage(
                    string.Format(TextManager.Translate("msgIAPRestoreUpdateSuccess"), StoreUtils.GetProductName(evt.LastProduct))),
                    evt.Progress, "GenericProgressPanel").Execute();
            }
            else if (_event.type == "IAPNotRestored") {
                var evt = _event as IAPNotRestored;
                ActionFactory.CreateUpdateProgressPanel(GetFullRestoreMessage(
                    string.Format(TextManager.Translate("msgIAPRestoreUpdateFailure"), StoreUtils.GetProductName(evt.LastProduct))),
                    evt.Progress, "GenericProgressPanel").Execute();
            }
            else if (_event.type == "AllIAPsRestored") {
                var evt = _event as AllIAPsRestored;
                string message;
                // The "nothing found" text is used only when both lists are empty. Otherwise the
                // restored and failed counts fill format arguments 0 and 1; for example, 2
                // restored and 1 failed gives 2 and 1.
                if (evt.RestoredProducts.Count + evt.FailedProducts.Count == 0) {
                    message = TextManager.Translate("msgIAPRestoreNothingFound");
                } else {
                    message = string.Format(TextManager.Translate("msgIAPRestoreComplete"),
                        evt.RestoredProducts.Count, evt.FailedProducts.Count);
                }
                // The progress panel is hidden before the summary notification is shown.
                ActionFactory.CreateHideProgressPanel("GenericProgressPanel").Execute();
                ActionFactory.CreateShowNotificationPanel(
                    message,
                    TextManager.Translate("btnOK")).Execute();
            }
        }

        #endregion
    }
}
