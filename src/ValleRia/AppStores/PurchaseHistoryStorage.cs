/*
 * Keeps two persistent histories, one of purchases the store completed and one of products the app
 * delivered, and compares them to find purchases still owed to the user. Nothing is cached: each
 * property reads its history again on every access.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using TinyJSON;
using ValleRia.Logging;

using System.Linq;

namespace ValleRia.AppStores
{
	public class PurchaseHistoryStorage : IPurchaseHistoryStorage
	{
		private IPersistentPurchaseHistory m_successfulPurchases;

		private IPersistentPurchaseHistory m_deliveredPurchases;

		public PurchaseHistoryStorage (IPersistentPurchaseHistory _successfulPurchases, IPersistentPurchaseHistory _deliveredPurchases)
		{
			m_successfulPurchases = _successfulPurchases;
			m_deliveredPurchases = _deliveredPurchases;
		}

		public void SaveSuccessfulPurchase(Product _product, bool _restoredPurchase)
		{
			// Append the product to the list of successfully purchased products.
			m_successfulPurchases.StorePurchase (_product, _restoredPurchase);
		}
		
		public void SaveDeliveredPurchase(Product _product)
		{
			// Append the product to the list of delivered products.
			m_deliveredPurchases.StorePurchase(_product, false);
		}

		public IList<PurchaseInfo> CompletedPurchases 
		{ 
			get 
			{
				// Null entries in the history are skipped, so callers never receive them.
				return m_successfulPurchases.AllPurchases.Where (item => item != null).ToList ();
			} 
		}

		public IList<Product> DeliveredPurchases 
		{ 
			get
			{
				return m_deliveredPurchases.AllPurchases.Where (item => item != null).ToList ().ConvertAll(item => item.ProductObj).ToList ();
			} 
		}

		public IList<PurchaseInfo> UndeliveredPurchases
		{
			get
			{
				List<PurchaseInfo> list = new List<PurchaseInfo>();
				foreach(PurchaseInfo completedPurchase in CompletedPurchases)
				{
					if (!HasPurchaseBeenDelivered(completedPurchase.ProductObj))
					{
						list.Add(completedPurchase);
					}
				}
				return list;
			}
		}

		/// <summary>
		/// A delivery matches only when both ProductId and Receipt are equal. So two purchases of
		/// one consumable with receipts r1 and r2 are tracked apart: if only r1 was delivered, the
		/// r2 purchase stays undelivered.
		/// </summary>
		private bool HasPurchaseBeenDelivered(Product _product)
		{
			foreach(Product deliveredPurchase in DeliveredPurchases)
			{
				if (deliveredPurchase.ProductId != _product.ProductId)
					continue;
				if (deliveredPurchase.Receipt != _product.Receipt)
					continue;
				return true;
			}
			return false;
		}
	}
}
