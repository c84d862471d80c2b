/*
 * Purchase history stored as one serialized entry per purchase in a multi-file persistent storage,
 * each under a freshly generated key. StorePurchase refuses to store when serialization yields
 * null or when a non-consumable product already has an entry. AllPurchases reads every key back
 * and unserializes its value.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using ValleRia.IO;
using ValleRia.PersistentStorage;
using ValleRia.Logging;

namespace ValleRia.AppStores
{
  public class FileBasedPurchaseHistory : IPersistentPurchaseHistory
  {
    public FileBasedPurchaseHistory(IPathProvider _pathProvider)
      : base() {
      m_storage = new MultiFileBasedPersistentStorage(_pathProvider);
    }

    public void StorePurchase(Product _product, bool _restoredPurchase = false) {
      string serializedValue = PurchaseHistoryUtils.SerializePurchaseInfo(_product, _restoredPurchase);
      
      if (serializedValue == null) {
        Logger.Error("Serialization of product failed. Will not store this purchase: " + _product);
        return;
      }

      if (!_product.IsConsumable && EntryExists(_product.ProductId)) {
        Logger.Error("A purchase for " + _product.ProductId + " already exists. Will not store this purchase.");
        return;
      }

      m_storage.Set(GetNewKey(), serializedValue);
    }

    public IList<PurchaseInfo> AllPurchases {
      get {
        return m_storage.AllKeys.ToList().ConvertAll(item => PurchaseHistoryUtils.UnserializePurchaseInfo(m_storage.Get<string>(item)));
      }
    }

    private bool EntryExists(string _productID) {
      // Unserializes every stored entry for each check, so the cost grows with the size of the
      // history.
      return AllPurchases.ToList().ConvertAll(item => item.ProductObj.ProductId).Contains(_productID);      
    }

    private string GetNewKey() {
      // The key is the current tick count plus a static counter, and the counter is incremented
      // only after being read.
      string key = (DateTime.Now.Ticks + s_filenameInt).ToString();
      Interlocked.Increment(ref s_filenameInt);
      return key;
    }

    IPersistentStorage m_storage;

    static int s_filenameInt = 0;
  }
}
