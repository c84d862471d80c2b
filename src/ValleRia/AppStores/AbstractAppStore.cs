/*
 * Base for platform stores. It records purchases in a history storage and keeps a restore helper
 * informed, while subclasses supply buying, product lookup and the platform's own restore call.
 * Subclasses report outcomes through HandleSuccessfulPurchase and HandleFailedPurchase. Every
 * event the helper sends is logged and then re-dispatched to this store's listeners.
 */
using System;
using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.Logging;

namespace ValleRia.AppStores
{
  public abstract class AbstractAppStore : EventDispatcher, IAppStore
  {
    public AbstractAppStore(IPurchaseHistoryStorage _historyStorage, IProductOwnershipProvider _ownershipProvider) {
      m_historyStorage = _historyStorage;
      m_ownershipProvider = _ownershipProvider;
      // The standard helper is wrapped in a timeout decorator that is given 10 and 30 seconds; the
      // store listens to it so that helper events reach the store's listeners.
      m_restoreHelper = new TimeoutIAPRestoreHelperDecorator(new StandardIAPRestoreHelper(_ownershipProvider),
                                                             TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(30));
      m_restoreHelper.AddListener(this);
    }

    public void RestorePurchases() {
      // The helper's restoration handling starts before the subclass issues its platform restore.
      m_restoreHelper.StartRestorationHandling();
      RestorePurchasesCustom();
    }

    public void SaveSuccessfulPurchase(Product _product, bool _restoredPurchase) {
      m_historyStorage.SaveSuccessfulPurchase(_product, _restoredPurchase);
      // Recorded in history first, then reported to the restore helper; delivery below follows the
      // same order.
      m_restoreHelper.HandleProductPurchased(_product);
    }

    public void SaveDeliveredPurchase(Product _product) {
      m_historyStorage.SaveDeliveredPurchase(_product);
      m_restoreHelper.HandleProductDelivered(_product);
    }

    public bool IsCurrentlyRestoringPurchases { get { return m_restoreHelper.IsRestoring; } }
    public IList<PurchaseInfo> CompletedPurchases { get { return m_historyStorage.CompletedPurchases; } }
    public IList<Product> DeliveredPurchases { get { return m_historyStorage.DeliveredPurchases; } }
    public IList<PurchaseInfo> UndeliveredPurchases { get { return m_historyStorage.UndeliveredPurchases; } }

    public abstract void Buy(Product _product, string _developerPayload = "");
    public abstract void RequestProductInformation(IList<Product> _products);
    public abstract void RequestProductInformation(Product _product);
    public abstract void RestorePurchasesCustom();
    public abstract Product GetProductInfo(string _productID);

    protected void HandleSuccessfulPurchase(Product _product) {
      // The restored flag is whatever the helper reports as restoring at the time of this call.
      SaveSuccessfulPurchase(_product, IsCurrentlyRestoringPurchases);
    }

    protected void HandleFailedPurchase(Product _product) {
      // A failed purchase is not written to history; only the restore helper is told.
      m_restoreHelper.HandleProductNotDelivered(_product);
    }

    protected bool UserAlreadyOwnsItem(string _productID) {
      return m_ownershipProvider.UserHasProduct(_productID);
    }

    #region IEventReceiver interface
    public void notify(Event _event) {
      Logger.Debug("AbstractAppStore.notify() received event: " + _event);
      DispatchEvent(_event);
    }
    #endregion


    private IPurchaseHistoryStorage m_historyStorage;
    private IIAPRestoreHelper m_restoreHelper;
    private IProductOwnershipProvider m_ownershipProvider;
  }
}
